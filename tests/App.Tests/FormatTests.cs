/*
 * Builds small CSV-backed projects in new folders and checks, by asserting on output cells and
 * counts, how word replacements, unit-stripping numeric fields, address and zip types, calculated
 * fields, regex steps and column analysis shape what a DataFormatter gives back. Each test gets
 * its formatter from NewFormatter, or from AddCsv followed by SelectSource, so no two tests read
 * the same CSV file. AddCsv does set the static DataCache.DefaultFolder each time, though, so that
 * setting always points at the newest folder. Output columns are looked up by name through
 * OutputFieldsList.GetIndexFromName, because calculated and split fields add columns to the
 * output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using cymetix.Aids;
using cymetix.Data.Format;
using Dialogs;
using Matching;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The cleaning layer (cymetix.Data.Format) on small CSV sources: the formatter's rules, the
    /// calculated fields, the regex steps, the column analysis and the error paths they check.
    /// </summary>
    public class FormatTests
    {
        /// <summary>
        /// Writes the CSV text to folder/name and points the data cache at that folder before
        /// ProjectDocumentTests.AddCsv registers the file as a source of doc; returns that source.
        /// </summary>
        private static DataSource AddCsv(ProjectDocument doc, string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            // A static setting: it stays at this folder after the method returns, for any later
            // code in the same process.
            Analysis.DataCache.DefaultFolder = folder;
            return ProjectDocumentTests.AddCsv(doc, path);
        }

        /// <summary>
        /// A one-source project over the given CSV text; the source is selected before its
        /// formatter is returned, as the analysis tests also do before reading it.
        /// </summary>
        internal static DataFormatter NewFormatter(string csvText)
        {
            ProjectDocument doc = new ProjectDocument();
            DataSource ds = AddCsv(doc, FoundationTests.NewFolder(), "people.csv", csvText);
            doc.SelectSource(ds);
            return ds.Data;
        }

        /// <summary>
        /// Row of the word list whose column 0 equals word exactly (ordinal, case-sensitive string
        /// equality), found by scanning every record; -1 when no row has it, which the caller
        /// checks with smyth &gt;= 0.
        /// </summary>
        private static int WordRow(WordsVisualizator words, string word)
        {
            for (int i = 0; i < words.RecordCount; i++)
            {
                if ((string)words.GetData(i, 0) == word)
                {
                    return i;
                }
            }
            return -1;
        }

        [Fact]
        public void WordReplacementsReplaceAndDeleteWholeWords()
        {
            // Two rows sharing the word Smyth, so one replacement must change both.
            DataFormatter formatter = NewFormatter("Name,City\nBob Smyth,Oslo\nAnn Smyth,Rome\n");
            int column = formatter.OutputFieldsList.GetIndexFromName("Name");
            Assert.Equal("Bob Smyth", formatter.GetData(0, column));

            FieldFormatMapper mapper = formatter.FieldFormatMappersList["Name"];
            // The mapper's own settings are used, not its parent's, before its word list is built.
            mapper.UseParentMapper = false;
            WordReplacements replacements = mapper.WordReplacements;
            replacements.Refresh(false);
            WordsVisualizator words = replacements.WordsVisualizator;
            // Words are counted lower-cased; "smyth" is in both rows.
            int smyth = WordRow(words, "smyth");
            Assert.True(smyth >= 0);
            // Column 4 of the word list is the count of rows holding the word: "smyth" appears in
            // both rows, so 2.
            Assert.Equal(2, Convert.ToInt32(words.GetData(smyth, 4)));

            // Column 1 holds the replacement; the cells read below change with no Refresh in
            // between.
            words.SetData("Smith", smyth, 1);
            Assert.Equal("Bob Smith", formatter.GetData(0, column));
            Assert.Equal("Ann Smith", formatter.GetData(1, column));

            // A word marked for deletion is only removed.
            words.SetData(true, WordRow(words, "bob"), 3);
            // Trimmed, since taking out "bob" may leave the separating space behind.
            Assert.Equal("Smith", ((string)formatter.GetData(0, column)).Trim());
            Assert.Equal("Ann Smith", formatter.GetData(1, column));

            // A saved replacement list, loaded back, replaces as it did.
            string list = Path.Combine(FoundationTests.NewFolder(), "list.xml");
            replacements.Save(list);
            // Changed after the save, so the Load below must bring "Smith" back to show that the
            // file was read.
            words.SetData("Smythe", smyth, 1);
            Assert.Equal("Ann Smythe", formatter.GetData(1, column));
            replacements.Load(list);
            Assert.Equal("Ann Smith", formatter.GetData(1, column));

            // Combined words go up to three words; "Branch & Buckle" gives six.
            char[] separator = mapper.Separator.ToCharArray();
            Assert.Equal(6, WordReplacements.GetCombinedWords("Branch & Buckle", 3, ref separator, false).Length);
            // With the last argument true, a single word gives exactly one entry.
            Assert.Single(WordReplacements.GetCombinedWords("Branch", 3, ref separator, true));
        }

        [Fact]
        public void NumericFieldTakesTheUnitOffItsSide()
        {
            // A unit after the number ("12 kg") and a unit before it ("$5").
            DataFormatter formatter = NewFormatter("Weight,Price\n12 kg,$5\n");
            NumericFormattedField weight = new NumericFormattedField(formatter.FieldFormatMappersList["Weight"]);
            weight.Format = "# kg";
            // With "# kg" the number sits left of the unit; with "$#" below it sits right of it.
            Assert.Equal(NumericFormattedField.ValueSides.Left, weight.ValueSide);
            Assert.Equal(12.0, weight.ExtractNumber("12 kg"));
            // Surrounding spaces and the thousands comma are dropped: " 1,234.5 kg " gives 1234.5.
            Assert.Equal(1234.5, weight.ExtractNumber(" 1,234.5 kg "));
            // Text with no number comes back unchanged, and DBNull comes back as DBNull.
            Assert.Equal("heavy", weight.ExtractNumber("heavy"));
            Assert.Equal(DBNull.Value, weight.ExtractNumber(DBNull.Value));

            NumericFormattedField price = new NumericFormattedField(formatter.FieldFormatMappersList["Price"]);
            price.Format = "$#";
            Assert.Equal(NumericFormattedField.ValueSides.Right, price.ValueSide);
            // FormatValue reads its row from InputData, so that is set first; row 0 holds "$5",
            // giving 5.0.
            price.InputData = formatter.InputData;
            Assert.Equal(5.0, price.FormatValue(0));
        }

        [Fact]
        public void AddressSplitsIntoPartsWithEachRowsOwnZip()
        {
            // The same street on both rows with different zips.
            DataFormatter formatter = NewFormatter("Address,Zip\n12 Main Street,12345\n12 Main Street,67890\n");
            formatter.FieldFormatMappersList["Zip"].SpecType = FieldFormatMapper.SpecTypes.Zip;
            formatter.FieldFormatMappersList["Address"].SpecType = FieldFormatMapper.SpecTypes.Address;
            // The refresh turns the typed Address into split output columns named with an "A "
            // prefix, such as "A Street" and "A Zip".
            formatter.Refresh();
            int street = formatter.OutputFieldsList.GetIndexFromName("A Street");
            int zip = formatter.OutputFieldsList.GetIndexFromName("A Zip");
            Assert.Equal("Main Street", formatter.GetData(0, street));
            // Read through Convert.ToString so the check holds whatever type the zip cell comes
            // back as.
            Assert.Equal("12345", Convert.ToString(formatter.GetData(0, zip)));
            // The same address on the next row takes that row's zip.
            Assert.Equal("67890", Convert.ToString(formatter.GetData(1, zip)));
        }

        [Fact]
        public void CalculatedFieldsConcatenateFillAndShift()
        {
            DataFormatter formatter = NewFormatter("First,Last,Nick\nAnn,Lee,\nBen,,Bo\n");
            // The concatenated output column is named from its fields joined by "_", here
            // "First_Last".
            formatter.CalculatedFieldsManager.Add(new ConcatenatedField(new List<string> { "First", "Last" }));
            formatter.CalculatedFieldsManager.Add(new ShiftedFields(new List<string> { "Last", "Nick" }));
            formatter.Refresh();

            int concatenated = formatter.OutputFieldsList.GetIndexFromName("First_Last");
            Assert.Equal("Ann Lee", formatter.GetData(0, concatenated));
            // Ben has an empty Last, yet the joining space stays: "Ben ".
            Assert.Equal("Ben ", formatter.GetData(1, concatenated));

            // Shift moves "Bo" into the empty Last and leaves Nick empty.
            int last = formatter.OutputFieldsList.GetIndexFromName("Last");
            int nick = formatter.OutputFieldsList.GetIndexFromName("Nick");
            Assert.Equal("Bo", formatter.GetData(1, last));
            Assert.True(App.Core.CellComparer.IsDBNullOrEmptyString(formatter.GetData(1, nick)));
            // Row 0 already has a Last, so nothing shifts into it.
            Assert.Equal("Lee", formatter.GetData(0, last));

            // The manager lists them as a table, and they survive a save and load.
            Assert.Equal(2, formatter.CalculatedFieldsManager.RecordCount);
            CalculatedFieldsManager loaded = new CalculatedFieldsManager();
            // SaveToTable and FromTable round-trip the list; column 0 of each record holds the
            // calculated field's name.
            loaded.FromTable(formatter.CalculatedFieldsManager.SaveToTable());
            Assert.Equal(2, loaded.RecordCount);
            Assert.Equal("First_Last", loaded.GetData(0, 0));

            // Fill-if-empty puts the first value there into an empty field and keeps a filled one.
            formatter = NewFormatter("First,Nick\nAnn,\nBen,Bo\n");
            // Nick is listed first and First second; row 0 has an empty Nick and gets "Ann" from
            // First.
            formatter.CalculatedFieldsManager.Add(new FillIfNullFields(new List<string> { "Nick", "First" }));
            formatter.Refresh();
            nick = formatter.OutputFieldsList.GetIndexFromName("Nick");
            Assert.Equal("Ann", formatter.GetData(0, nick));
            Assert.Equal("Bo", formatter.GetData(1, nick));
        }

        [Fact]
        public void RegexStepsSplitAValueIntoNamedParts()
        {
            // The name given here becomes the first output name, the one for the whole value.
            RegexSteps steps = new RegexSteps("phone");
            Entry entry = new Entry();
            entry.Pattern = @"(?<area>\d{3})-(?<number>\d{4})";
            steps.AddRule(entry);
            steps.Rebuild();
            Assert.Equal(1, steps.RuleCount);

            string[] names;
            bool satisfactory;
            // names and values line up by index: the whole input first, then one entry per named
            // group.
            List<string> values = steps.Apply("555-1234", out names, out satisfactory);
            Assert.True(satisfactory);
            Assert.Equal(new[] { "phone", "area", "number" }, names);
            Assert.Equal("555-1234", values[0]);
            Assert.Equal("555", values[Array.IndexOf(names, "area")]);
            Assert.Equal("1234", values[Array.IndexOf(names, "number")]);

            // A value the pattern does not match is reported as not satisfactory.
            steps.Apply("no digits", out names, out satisfactory);
            Assert.False(satisfactory);

            // The steps go through a table and back.
            RegexSteps copy = new RegexSteps("copy");
            // A copy loaded from ToDataTable keeps the rule's pattern.
            copy.LoadTable(steps.ToDataTable());
            Assert.Equal(entry.Pattern, copy[0].Pattern);
        }

        [Fact]
        public void RegexFieldShowsTheErrorOfABadPattern()
        {
            DataFormatter formatter = NewFormatter("Phone\n555-1234\n");
            FieldFormatMapper mapper = formatter.FieldFormatMappersList["Phone"];
            // Built from the mapper, so the whole-match part is named after the field, "Phone".
            RegExField field = new RegExField(mapper);
            RegexSteps steps = new RegexSteps(mapper);
            Entry good = new Entry();
            good.Pattern = @"(?<area>\d{3})-(?<number>\d{4})";
            steps.AddRule(good);
            steps.Rebuild();
            field.RegexStepList = steps;
            // An empty message, not null, means the pattern parsed.
            Assert.Equal("", field.ParsingErrorMessage);
            // One part per group; the whole match is named after the field.
            Assert.Equal(3, field.Count);
            Assert.Equal("Phone", field[0].Name);
            Assert.Equal("area", field[1].Name);

            RegexSteps bad = new RegexSteps(mapper);
            Entry broken = new Entry();
            // An unclosed group is not a valid regex; assigning it does not throw, it sets the
            // message and leaves no parts.
            broken.Pattern = "(unclosed";
            bad.AddRule(broken);
            field.RegexStepList = bad;
            Assert.False(string.IsNullOrEmpty(field.ParsingErrorMessage));
            Assert.Equal(0, field.Count);
        }

        [Fact]
        public void AnalysisCountsEmptyAndFilledValues()
        {
            ProjectDocument doc = new ProjectDocument();
            // Name column holds Ann, an empty value and Bob: one empty and two filled over three
            // rows.
            DataSource ds = AddCsv(doc, FoundationTests.NewFolder(), "people.csv", "Name,City\nAnn,Oslo\n,Rome\nBob,\n");
            doc.SelectSource(ds);
            Analyzer analyzer = new Analyzer(ds);
            analyzer.Analyze();
            OrdinaryFieldAnalyzer name = null;
            foreach (ColumnAnalyzer columnAnalyzer in analyzer.OutputColumnAnalyzersList)
            {
                if (columnAnalyzer.Name == "Name")
                {
                    name = columnAnalyzer as OrdinaryFieldAnalyzer;
                }
            }
            Assert.NotNull(name);
            Assert.Equal(1, name.Empty.Count);
            Assert.Equal(2, name.Filled.Count);

            // Analyzing again starts from zero.
            analyzer.Analyze();
            // Still 2 and not 4, so counts from the first run are not added to.
            Assert.Equal(2, name.Filled.Count);

            // The printed report has a row per counted value, with its share of the rows.
            SummaryReport report = new SummaryReport(analyzer.OutputColumnAnalyzersList);
            DataRow[] rows = report.Table.Select("Column = 'Name' AND Value = 'Filled'");
            Assert.Single(rows);
            Assert.Equal(2, (int)rows[0][SummaryReport.CountColumnName]);
            // Two filled of three rows: 2 / 3 × 100 = 66.666…, stored rounded to two decimals as
            // 66.67.
            Assert.Equal(66.67, (double)rows[0][SummaryReport.PercentColumnName]);

        }

        [Fact]
        public void AnalysisListsEachColumnOnceAndCountsABadZipAsInvalid()
        {
            ProjectDocument doc = new ProjectDocument();
            // Zip holds one valid value (12345), one invalid (ABCDE) and one blank, so each count
            // below is 1.
            DataSource ds = AddCsv(doc, FoundationTests.NewFolder(), "people.csv", "Zip,Phone,Middle,Last\n12345,555-1234,A,Lee\nABCDE,555-9876,,Roe\n,,B,\n");
            doc.SelectSource(ds);
            DataFormatter formatter = ds.Data;
            // As the Format tab sets them: own settings, a zip type, regex steps; then a shift.
            FieldFormatMappersList mappers = formatter.FieldFormatMappersList;
            mappers.SetData(false, 0, 1);
            mappers.SetData("Zip", 0, 2);
            mappers.SetData(false, 1, 1);
            // Row 1 of the mapper list is Phone; its steps go into column 6 below.
            RegexSteps steps = new RegexSteps(mappers[1]);
            Entry entry = new Entry();
            entry.Pattern = @"(?<area>\d{3})-(?<number>\d{4})";
            steps.AddRule(entry);
            steps.Rebuild();
            mappers.SetData(steps, 1, 6);
            // A shift over Middle and Last, since row 3 has a Middle and no Last.
            formatter.CalculatedFieldsManager.Add(new ShiftedFields(new List<string> { "Middle", "Last" }));
            // A refresh from outside the Format tab asks its preview grid for a rebuild.
            formatter.DataCleaner.getDataCleanerConfiguration().regExChanged = false;
            formatter.Refresh();
            Assert.True(formatter.DataCleaner.getDataCleanerConfiguration().regExChanged);

            Analyzer analyzer = new Analyzer(ds);
            analyzer.Analyze();
            List<string> top = new List<string>();
            foreach (ColumnAnalyzer columnAnalyzer in analyzer.OutputColumnAnalyzersList)
            {
                if (columnAnalyzer.ParentColumnAnalyzer == null)
                {
                    top.Add(columnAnalyzer.Name);
                }
            }
            // The regex field right after the zip's parts is kept, and no column comes twice.
            Assert.Equal(new List<string> { "Zip", "Phone", "Middle", "Last" }, top);
            SummaryReport report = new SummaryReport(analyzer.OutputColumnAnalyzersList);
            Assert.Equal(1, (int)report.Table.Select("Column = 'Zip' AND Value = 'Valid'")[0][SummaryReport.CountColumnName]);
            Assert.Equal(1, (int)report.Table.Select("Column = 'Zip' AND Value = 'Invalid'")[0][SummaryReport.CountColumnName]);
            Assert.Equal(1, (int)report.Table.Select("Column = 'Zip' AND Value = 'Blank Zip Codes'")[0][SummaryReport.CountColumnName]);
        }

        [Fact]
        public void FieldTypesAreGuessedFromNamesAndValues()
        {
            // "Phone" pairs with "phone" at distance 0, so case does not count; City and Zip find
            // no partner, leaving one pair.
            List<MatchResult> pairs = MatchHelper.FindSimilarFields(new List<string> { "Phone", "City" }, new List<string> { "phone", "Zip" });
            Assert.Single(pairs);
            Assert.Equal("phone", pairs[0].I2Name);
            Assert.Equal(0.0, pairs[0].Distance, 6);

            // The finder is built with no sources; GuessFromValues only looks at the values it is
            // handed.
            MatchingFinder finder = new MatchingFinder(null, null, 10);
            Assert.Equal(FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.Email),
                finder.GuessFromValues(new List<string> { "a@b.com", "c@d.org" }));
            Assert.Equal(FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.Zip),
                finder.GuessFromValues(new List<string> { "12345", "12345-6789" }));
            // Values fitting no type, and an empty list, both give the empty string instead of a
            // type name.
            Assert.Equal("", finder.GuessFromValues(new List<string> { "red", "blue" }));
            Assert.Equal("", finder.GuessFromValues(new List<string>()));
        }
    }
}
