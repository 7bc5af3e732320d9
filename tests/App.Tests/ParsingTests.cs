using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using Analysis;
using App.Editors;
using cymetix.Data.Format;
using ReguLazy;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The name and address splits (NameParser, AddressParser) and the gender and common-name
    /// look-ups, which read the shipped encrypted tables from the shared data folder.
    /// </summary>
    public class ParsingTests
    {
        /// <summary>
        /// Puts the shipped src/Data/*.archive files where Gender and CommonNames read them.
        /// </summary>
        private static void ProvideArchives()
        {
            string folder = StoragePaths.GetSharedDataFolder();
            Directory.CreateDirectory(folder);
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "src", "Data", "gender.archive")))
            {
                dir = dir.Parent;
            }
            Assert.NotNull(dir);
            foreach (string name in new[] { "gender.archive", "CommonNames.archive" })
            {
                File.Copy(Path.Combine(dir.FullName, "src", "Data", name), Path.Combine(folder, name), true);
            }
        }

        private static NameParser Parse(string name)
        {
            NameParser parser = new NameParser(null);
            parser.SetType(RegExType.FullName);
            parser.ProcessString(name);
            return parser;
        }

        [Fact]
        public void FullNameSplitsIntoPrefixFirstMiddleLastAndSuffix()
        {
            NameParser parser = Parse("Dr. John A. Smith Jr.");
            Assert.Equal("Dr.", parser.PersonalNamePrefix());
            Assert.Equal("John", parser.FirstName());
            Assert.Equal("A", parser.MiddleName());
            Assert.Equal("Smith", parser.LastName());
            Assert.Equal("Jr.", parser.Suffix());

            // The reversed form, and a suffix after the comma.
            parser = Parse("Doe, Mary Ann");
            Assert.Equal("Mary", parser.FirstName());
            Assert.Equal("Ann", parser.MiddleName());
            Assert.Equal("Doe", parser.LastName());
            parser = Parse("Robert Brown, III");
            Assert.Equal("Robert", parser.FirstName());
            Assert.Equal("Brown", parser.LastName());
            Assert.Equal("III", parser.Suffix());

            // A lone word after a title is the last name; a title alone is a name; nothing gives "".
            parser = Parse("Mrs Green");
            Assert.Equal("Mrs", parser.PersonalNamePrefix());
            Assert.Equal("", parser.FirstName());
            Assert.Equal("Green", parser.LastName());
            Assert.Equal("Dean", Parse("Dean").FirstName());
            parser = Parse("  ");
            Assert.Equal("", parser.PersonalNamePrefix() + parser.FirstName() + parser.LastName() + parser.Suffix());
        }

        [Fact]
        public void GenderComesFromTheTitleAndFromTheFirstNameTable()
        {
            Assert.Equal(Gender.Male, NameParser.GetGender("mr."));
            Assert.Equal(Gender.Female, NameParser.GetGender("ms"));
            Assert.Equal(Gender.Undefined, NameParser.GetGender("dr"));
            Assert.Equal(Gender.Undefined, NameParser.GetGender(""));

            ProvideArchives();
            Assert.Equal(Gender.Female, Gender.Get("Mary"));
            Assert.Equal(Gender.Male, Gender.Get("JOHN"));
            Assert.Equal(Gender.MaleAndFemale, Gender.Get("jordan"));
            Assert.Equal(Gender.Undefined, Gender.Get("Zzyzx"));
            // The common-name table (CommonNames, internal) maps a nickname to its common form.
            DataTable common = new DataTable("CommonNames");
            TableLoader.LoadTable(common, Path.Combine(StoragePaths.GetSharedDataFolder(), "CommonNames.archive"));
            Assert.Equal("Robert", common.Select("FirstName = 'Bob'")[0]["Form Of"]);
            Assert.Equal("Elizabeth", common.Select("FirstName = 'Liz'")[0]["Form Of"]);
            Assert.Empty(common.Select("FirstName = 'Robert'"));
        }

        [Fact]
        public void ArchivesReadOnlyWithTheCipherAndAsGzippedXml()
        {
            string plain = Path.GetTempFileName();
            try
            {
                // Not encrypted (an IV and two blocks of plain XML): the padding check fails.
                File.WriteAllText(plain, "<Gender><FirstName>Ann</FirstName><Gender>M</Gender></Gender>".Substring(0, 48));
                Assert.ThrowsAny<CryptographicException>(() => TableLoader.LoadTable(new DataTable("Gender"), plain));
                // Shorter than the IV.
                File.WriteAllBytes(plain, new byte[] { 1, 2, 3 });
                Assert.ThrowsAny<CryptographicException>(() => TableLoader.LoadTable(new DataTable("Gender"), plain));
            }
            finally
            {
                File.Delete(plain);
            }
        }

        /// <summary>
        /// The address tables hold UiText pairs, so the test writes a state, a street type and a
        /// unit word as the keys the tables hold (UiText.Rk(), aAd(), cz()).
        /// </summary>
        [Fact]
        public void AddressSplitsIntoRecipientNumberStreetTypeUnitCityStateAndZip()
        {
            AddressParser parser = new AddressParser();
            parser.setLastTryParseName(4);
            parser.SetItem("Jane Roe 12 Oak " + UiText.aAd() + " " + UiText.cz() + " 4 Springfield " + UiText.Rk() + " 90210");
            Assert.Equal("Jane" + UiText.DV() + "Roe", parser.getRecepinentName());
            Assert.Equal("12", parser.FullName);
            Assert.Equal("Oak", parser.Subcategory);
            Assert.Equal(UiText.aAd(), parser.Prefix);
            Assert.Equal(UiText.cz() + UiText.DV() + "4", parser.Region);
            Assert.Equal("Springfield", parser.StreetAddress);
            Assert.Equal(UiText.RL(), parser.HouseNumber);
            Assert.Equal(UiText.Qb(), parser.Summary);
            Assert.Equal("90210", parser.ZipPrefix);
            Assert.Equal(UiText.RL(), AddressParser.DoStateField("Springfield " + UiText.Rk()));
            Assert.Null(AddressParser.DoStateField("Springfield"));

            // A four-digit zip is no zip; a Canadian postal code is, and names its country.
            parser.SetItem("12 Oak 9021");
            Assert.Equal("", parser.ZipPrefix);
            Assert.Equal("", parser.ZipCode);
            Assert.Equal("12", parser.FullName);
            parser.SetItem("12 Oak Ottawa K1A 0B1");
            Assert.Equal("K1A" + UiText.DV() + "0B1", parser.ZipPrefix);
            Assert.Equal(UiText.mV(), parser.Summary);

            // A leading run longer than the name limit is no recipient.
            parser.SetItems(new System.Collections.Generic.List<string> { "The Very Long Company Name", "12 Oak" });
            Assert.Equal("", parser.getRecepinentName());
            Assert.Equal("12", parser.FullName);
        }
    }
}
