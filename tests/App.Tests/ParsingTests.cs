using System;
using System.IO;
using Analysis;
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
        public void FullNameSplitsTheReversedFormASuffixAfterACommaAndLoneWords()
        {
            // The reversed form, and a suffix after the comma.
            NameParser parser = Parse("Doe, Mary Ann");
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

            ProvideArchives();
            Assert.Equal(Gender.Male, Gender.Get("JOHN"));
            Assert.Equal(Gender.MaleAndFemale, Gender.Get("jordan"));
            Assert.Equal(Gender.Undefined, Gender.Get("Zzyzx"));
        }

        [Fact]
        public void FullNameColumnOfTheFormatTabGetsItsPartsAndAPrefixFromTheGender()
        {
            ProvideArchives();
            DataFormatter formatter = FormatTests.NewFormatter("Id,Name\n1,Mr. Bob A. Smith Jr.\n2,Mary Jones\n");
            // As the Format tab sets it, with Shared Settings left ticked: the full name type on the second column.
            FieldFormatMappersList mappers = formatter.FieldFormatMappersList;
            mappers.SetData(FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.FullName), 1, 2);
            formatter.Refresh();
            Func<string, int, object> value = (name, row) => formatter.GetData(row, formatter.OutputFieldsList.GetIndexFromName(name));
            Assert.Equal("Bob", value(FullNameField.FirstNameFieldName, 0));
            // The common-name table gives a nickname's common form.
            Assert.Equal("Robert", value(FirstNameField.CommonName, 0));
            Assert.Equal("A", value(FullNameField.MiddleNameFieldName, 0));
            Assert.Equal("Smith", value(FullNameField.LastNameFieldName, 0));
            Assert.Equal("Jr.", value(FullNameField.SuffixName, 0));
            Assert.Equal("Mr.", value(FullNameField.PrefixName, 0));
            // Mary has no title: the female first name gives one.
            Assert.Equal("Jones", value(FullNameField.LastNameFieldName, 1));
            Assert.Equal("Mrs", value(FullNameField.PrefixName, 1));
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
