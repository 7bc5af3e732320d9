using System;
using System.IO;
using Analysis;
using App.Core;
using ColumnMapping;
using Dialogs;
using Xunit;

namespace App.Tests
{
    public class ModelHelpersTests
    {
        [Fact]
        public void TextCipherRoundTripsTheSecretOfASavedConnectionString()
        {
            // ExportTarget encrypts only the text after the secret marker and keeps the rest.
            string secret = "p@ss;word=ü\\1";
            string saved = TextCipher.Encrypt(secret);
            Assert.NotEqual(secret, saved);
            Assert.DoesNotContain("word", saved);
            Convert.FromBase64String(saved);
            Assert.Equal(secret, TextCipher.Decrypt(saved));
            // A fresh IV each time: the same secret saves differently, and both read back.
            string again = TextCipher.Encrypt(secret);
            Assert.NotEqual(saved, again);
            Assert.Equal(secret, TextCipher.Decrypt(again));
            Assert.Equal("", TextCipher.Decrypt(TextCipher.Encrypt("")));
        }

        [Fact]
        public void KeyValueListSavesAndLoadsEntriesAndPairs()
        {
            var list = new KeyValueList();
            list.AddEntry("plain");
            list.AddEntry("two\r\nlines \\ with backslash");
            list.AddEntry("");
            list.AddEntry("");
            // Pairs: a key at an even position, its value after it (TableCatalog's config).
            list.A("checksum", "abc");
            list.A("checksum", "def");
            string path = Path.Combine(FoundationTests.NewFolder(), "log.txt");
            list.SaveToFile(path);

            var read = new KeyValueList();
            read.LoadFromString(File.ReadAllText(path));
            Assert.Equal(6, read.Count);
            Assert.Equal("two\r\nlines \\ with backslash", read[1]);
            Assert.Equal("", read[2]);
            Assert.Equal("def", read.A("checksum"));
            Assert.Null(read.A("missing"));
            Assert.Equal(list.ToString(), read.ToString());
        }

        [Fact]
        public void FuzzyNormalisingAndInitialsAsTheFinderUsesThem()
        {
            // The finder lower-cases a value before TextHelper; the scorer compares the initials
            // of one value with the other value.
            string value = "International  Business-Machines, Inc.".ToLower();
            Assert.Equal("international business machines inc", TextHelper.A(value, true));
            Assert.Equal("internationalbusinessmachinesinc", TextHelper.A(value, false));
            Assert.Equal("cafe muller", TextHelper.A("café müller", true));
            Assert.Equal("ibmi", CharacterSets.C(TextHelper.A(value, true)));
            Assert.Equal(1, CharacterSets.C("smith").Length);
            Assert.Equal(-1, CharacterSets.FindWholeWord("john smith", "jo"));
            Assert.Equal(5, CharacterSets.FindWholeWord("john jo smith", "jo"));
            Assert.Equal("a_b", CharacterSets.a("a/b"));
            Assert.Equal("straße", CharacterSets.A(CharacterSets.c("straße")));
        }

        [Fact]
        public void CellComparerOrdersEmptyCellsFirstAndNumbersByValue()
        {
            Assert.Equal(-1, CellComparer.Compare(DBNull.Value, "a"));
            Assert.Equal(0, CellComparer.Compare(null, DBNull.Value));
            Assert.Equal(-1, CellComparer.CompareData(9, 10.5));
            Assert.Equal(1, CellComparer.Compare("b", "a"));
            Assert.True(CellComparer.IsDBNullOrEmptyString(""));
            Assert.False(CellComparer.IsNullValue(""));
        }
    }
}
