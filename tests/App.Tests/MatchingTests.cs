/*
 * Runs DuplicateFinder the way the program does. Records come from an in-memory IDataSource or
 * from CSV files loaded into a ProjectDocument, and ReadPages, Recalculate and FindDuplicates then
 * run in that order. Results are checked through Groups(), the Duplicates table and the Summary
 * table; the asserts use column 5 for the score, 7 for the master flag and 8 for the excluded
 * flag. Later tests open MainForm and AnalysisForm, reach private handlers and fields by
 * reflection, and answer the modal windows they open from WinForms timers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Analysis;
using App.Grid;
using App.Index;
using Dialogs;
using Matching;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// De-duplication: DuplicateFinder reads the records of a source, indexes their tokens, scores
    /// the candidate pairs, groups them and marks a master per group.
    /// </summary>
    public class MatchingTests
    {
        /// <summary>
        /// Rows in memory, read through IDataSource the way the finder reads a project.
        /// </summary>
        private class MemorySource : IDataSource
        {
            private readonly List<object[]> rows;
            private readonly FieldCollection fields = new FieldCollection();
            /// <summary>
            /// Starts before the first row. Read moves it forward, so Value and DataSourceId are
            /// valid only after a Read that returned true.
            /// </summary>
            private int position = -1;

            public MemorySource(List<object[]> rows, params MatchField[] fields)
            {
                this.rows = rows;
                foreach (MatchField field in fields)
                {
                    this.fields.Add(field);
                }
            }

            public FieldCollection Fields { get { return fields; } }
            /// <summary>
            /// ExecuteReader only rewinds, so the same source can be read again; the connection
            /// string and flag are ignored.
            /// </summary>
            public void ExecuteReader(string connectionString, bool showIndexField) { position = -1; }
            public void MarkFieldsForRead() { }
            public bool Read() { position++; return position < rows.Count; }
            public int FieldCount { get { return fields.RecordCount; } }
            public object Value(int columnNumber) { return rows[position][columnNumber]; }
            /// <summary>
            /// The last element of each row is its source id. The setter discards what it is given.
            /// </summary>
            public int DataSourceId { get { return (int)rows[position][rows[position].Length - 1]; } set { } }
            /// <summary>
            /// The name is built from the id, so id 0 gives "source0", which the first test expects
            /// in column 2.
            /// </summary>
            public string GetDataSourceName(int recordsetId) { return "source" + recordsetId; }
        }

        /// <summary>
        /// A checked field compared with the fuzzy algorithm. Key below checks a field and sets its
        /// flag, which the tests use as the exact key. Plain only names a column, so its values are
        /// carried into the results, like note, without taking part in matching.
        /// </summary>
        private static MatchField Fuzzy(string name)
        {
            MatchField field = new MatchField();
            field.Name = name;
            field.SetCurrentChecked(true);
            field.SetCurrentValue(true);
            field.SetAlgo(MatchField.MatchAlgo.Fuzzy);
            return field;
        }

        private static MatchField Key(string name)
        {
            MatchField field = new MatchField();
            field.Name = name;
            field.SetCurrentChecked(true);
            field.SetCurrentFlag(true);
            return field;
        }

        private static MatchField Plain(string name)
        {
            MatchField field = new MatchField();
            field.Name = name;
            return field;
        }

        private static DuplicateFinder Run(IDataSource source, int count, float threshold)
        {
            // Each run gets a new cache folder, so runs do not share files.
            DataCache.DefaultFolder = FoundationTests.NewFolder();
            RowMergeModel navigator = new ProjectDocument().Navigator();
            // Masters are picked among all rows, not only those of a selected source.
            navigator.SetEnabled(false);
            // count is the number of source rows and threshold the score needed to pair records.
            // Every search here runs the three steps below in this order.
            DuplicateFinder finder = new DuplicateFinder(source, MultiLevelIndex.IndexMode.Direct, count, threshold, 0.6f, navigator);
            finder.ReadPages();
            finder.Recalculate();
            finder.FindDuplicates();
            return finder;
        }

        private static List<List<int>> Groups(DuplicateFinder finder)
        {
            // Each group becomes its record numbers in ascending order, and the groups are ordered
            // by their first record, so comparisons do not depend on the order Groups() yields
            // them.
            return finder.Groups().Values
                .Select(rows => rows.Select(r => (int)r[GridColumn2.Record.ToString()]).OrderBy(i => i).ToList())
                .OrderBy(g => g[0]).ToList();
        }

        /// <summary>
        /// Records 0 and 1 differ by a typo in the name and share London. Records 2 and 3 differ
        /// only by a trailing space and share Paris. Record 4 has no partner.
        /// </summary>
        private static List<object[]> People()
        {
            // name, city, note, source id
            return new List<object[]>
            {
                new object[] { "John Smith", "London", "first", 0 },
                new object[] { "Jon Smith", "London", "", 0 },
                new object[] { "Mary Jones", "Paris", "x", 1 },
                new object[] { "Mary Jones ", "Paris", "y", 0 },
                new object[] { "Peter Pan", "London", "z", 1 },
            };
        }

        [Fact]
        public void ExactKeyAndFuzzyNameGroupDuplicatesAndMarkOneMasterEach()
        {
            MemorySource source = new MemorySource(People(), Fuzzy("name"), Key("city"), Plain("note"));
            DuplicateFinder finder = Run(source, 5, 0.8f);

            Assert.Equal(new[] { new List<int> { 0, 1 }, new List<int> { 2, 3 } }, Groups(finder));
            // Peter Pan is left out, so the duplicates table holds only the 4 rows of the two
            // groups.
            Assert.Equal(4, finder.Duplicates.Rows.Count);
            DataRow john = finder.Duplicates.Rows[0];
            Assert.Equal("John Smith", john["name"]);
            Assert.Equal("first", john["note"]);
            Assert.Equal("source0", john[2]);
            Assert.Equal(1, john[GridColumn2.MatchRec.ToString()]);
            // John Smith is compared with a typo, so the score in column 5 is above the 80
            // threshold but below an exact 100.
            Assert.True((double)john[5] > 80.0 && (double)john[5] < 100.0);
            // The longest row of each group is its master, and each master has a summary line
            // under the group's own key.
            Assert.True((bool)john[7]);
            Assert.False((bool)finder.Duplicates.Rows[1][7]);
            Assert.Equal(2, finder.Summary.Rows.Count);
            foreach (DataRow summary in finder.Summary.Rows)
            {
                // Each summary row holds the group key in column 0 and the member count in column
                // 1, and exactly one live row of that group is master.
                int group = (int)summary[0];
                Assert.Equal(2, (int)summary[1]);
                Assert.Single(finder.GetLiveGroupRows(group), r => (bool)r[7]);
            }
        }

        [Fact]
        public void TheMasterIsTheRowWithTheLongestValuesNotTheLongestScores()
        {
            List<object[]> rows = new List<object[]>
            {
                new object[] { "John Smith", "London", "555", 0 },
                new object[] { "John Smith", "London", "555", 0 },
                new object[] { "Jon Smith", "London", "", 0 },
            };
            // phone is carried without being matched. Its 555 makes the first two rows longer than
            // the typo row, whose phone is empty.
            MatchField phone = Plain("phone");
            phone.SetPending(true);
            DuplicateFinder finder = Run(new MemorySource(rows, Fuzzy("name"), Key("city"), phone), 3, 0.8f);
            // The typo row's score is the longest text, its values the shortest.
            Assert.True((bool)finder.Duplicates.Rows[0][7]);
            Assert.False((bool)finder.Duplicates.Rows[2][7]);
        }

        [Fact]
        public void FuzzyMatchingAloneFindsNamesWithTyposAndKeepsOthersApart()
        {
            List<object[]> rows = new List<object[]>
            {
                new object[] { "Jonathan Livingstone", 0 },
                new object[] { "Jonathon Livingston", 0 },
                new object[] { "Margaret Thatcher", 0 },
                new object[] { "Margret Thatcher", 0 },
                new object[] { "Bob Dylan", 0 },
            };
            // At 0.8 both typo pairs group and Bob Dylan stays alone.
            DuplicateFinder finder = Run(new MemorySource(rows, Fuzzy("name")), 5, 0.8f);
            Assert.Equal(new[] { new List<int> { 0, 1 }, new List<int> { 2, 3 } }, Groups(finder));

            // A stricter threshold keeps the looser pair apart.
            finder = Run(new MemorySource(rows, Fuzzy("name")), 5, 0.88f);
            // So the test expects the Margaret pair to score at least 0.8 but below 0.88, and the
            // Jonathan pair to reach 0.88.
            Assert.Equal(new[] { new List<int> { 0, 1 } }, Groups(finder));
        }

        [Fact]
        public void MasterStaysUniqueAndExcludingHalfAPairExcludesBoth()
        {
            MemorySource source = new MemorySource(People(), Fuzzy("name"), Key("city"), Plain("note"));
            DuplicateFinder finder = Run(source, 5, 0.8f);
            DataRow first = finder.Duplicates.Rows[0];
            DataRow second = finder.Duplicates.Rows[1];

            // Making the second row master clears the first, so a group keeps one master.
            second[7] = true;
            Assert.False((bool)first[7]);

            // Excludes the first row of the John and Jon Smith pair.
            first[8] = true;
            // A single row left is no duplicate, so it is excluded too, and the group has no
            // master any more.
            Assert.True((bool)second[8]);
            Assert.Null(DuplicateFinder.FindPrimaryRow(finder.GetLiveGroupRows((int)first[0])));

            // After UpdateSelectionFlags, the excluded first row has column 6 set.
            finder.UpdateSelectionFlags();
            Assert.True((bool)finder.Duplicates.Rows[0][6]);
        }

        [Fact]
        public void RemovingAMemberOfAPairRemovesTheGroupAndCountsDown()
        {
            List<object[]> rows = People();
            // A third John Smith, from source 1, joins records 0 and 1 in one group of three.
            rows.Add(new object[] { "John Smith", "London", "", 1 });
            MemorySource source = new MemorySource(rows, Fuzzy("name"), Key("city"), Plain("note"));
            DuplicateFinder finder = Run(source, 6, 0.8f);
            Assert.Equal(new[] { new List<int> { 0, 1, 5 }, new List<int> { 2, 3 } }, Groups(finder));

            // Picks a master of the three-row group, and keeps its group key from column 0 for the
            // lookups after the removal.
            DataRow master = finder.Duplicates.Rows.Cast<DataRow>().First(r => (bool)r[7] && (int)r[3] < 2);
            int group = (int)master[0];
            finder.RemoveGroupMember(master);
            // The group keeps a master when its master goes.
            Assert.Equal(2, finder.GetLiveGroupRows(group).Count);
            Assert.Single(finder.GetLiveGroupRows(group), r => (bool)r[7]);
            // The summary count for that group drops from 3 to 2.
            Assert.Equal(2, finder.Summary.Rows.Cast<DataRow>().First(r => (int)r[0] == group)[1]);

            DataRow pairRow = finder.GetLiveGroupRows((int)finder.Duplicates.Rows.Cast<DataRow>().First(r => (int)r[3] == 2)[0])[0];
            int pairGroup = (int)pairRow[0];
            // Removing one row of a pair leaves a single row, which is no duplicate, so the group
            // empties and its summary count falls to 0.
            finder.RemoveGroupMember(pairRow);
            Assert.Empty(finder.GetLiveGroupRows(pairGroup));
            Assert.Equal(0, finder.Summary.Rows.Cast<DataRow>().First(r => (int)r[0] == pairGroup)[1]);
        }

        [Fact]
        public void RefreshCopiesTheMasterValuesAndTheCommentColumnComesAndGoes()
        {
            MemorySource source = new MemorySource(People(), Fuzzy("name"), Key("city"), Plain("note"));
            DuplicateFinder finder = Run(source, 5, 0.8f);
            int columns = finder.Duplicates.Columns.Count;

            // Refresh adds the comment column and copies the master's values into the other rows,
            // so Jon Smith in row 1 becomes John Smith.
            finder.Refresh(true, false);
            Assert.Equal(columns + 1, finder.Duplicates.Columns.Count);
            Assert.Equal("John Smith", finder.Duplicates.Rows[1]["name"]);
            // The excluded column is kept apart from the comment column.
            Assert.Equal(typeof(bool), finder.Duplicates.Columns[8].DataType);

            // Turning the comment column off removes it again and leaves the bool excluded column
            // at index 8.
            finder.SetCommentColumn(false);
            Assert.Equal(columns, finder.Duplicates.Columns.Count);
            Assert.Equal(typeof(bool), finder.Duplicates.Columns[8].DataType);
        }

        /// <summary>
        /// A CSV file becomes a project source the way the program opens one: the factory picks
        /// the reader, the reader takes its field list from the header, the source loads it.
        /// </summary>
        private static DataSource AddCsvSource(ProjectDocument project, string file)
        {
            // The cache folder is set beside the CSV file before its reader is opened.
            DataCache.DefaultFolder = Path.GetDirectoryName(file);
            IMapperDataSource reader = ColumnMapping.SourceFactory.OpenSource(file);
            reader.SetFieldSelected(reader.GetCurrentField(), true);
            DataSource source = new DataSource(project);
            source.A(reader);
            project.AddLoadedSource(source);
            return source;
        }

        /// <summary>
        /// Searches the project's included sources, as Match > Find duplicates does.
        /// </summary>
        private static DuplicateFinder Search(ProjectDocument project)
        {
            // The project's reader is opened and its fields marked for read before the finder is
            // built on it.
            project.ExecuteReader(string.Empty, true);
            project.MarkFieldsForRead();
            // The project itself is the data source. Its layout, total record count and navigator
            // configure the finder, with the same three steps as Run.
            DuplicateFinder finder = new DuplicateFinder(project, project.Layout, project.TotalRecordCount, 0.8f, 0.6f, project.Navigator());
            finder.ReadPages();
            finder.Recalculate();
            finder.FindDuplicates();
            return finder;
        }

        [Fact]
        public void AProjectOfTwoCsvSourcesIsSearchedMergedAndCountedPerSource()
        {
            string folder = FoundationTests.NewFolder();
            string first = Path.Combine(folder, "first.csv");
            string second = Path.Combine(folder, "second.csv");
            // first.csv gives records 0 to 2 and second.csv records 3 and 4. The expected pairs
            // are John Smith (0) with Jon Smith (3), and Mary Jones (1) with Mary Jones (4).
            File.WriteAllText(first, "name,city,phone\r\nJohn Smith,London,\r\nMary Jones,Paris,555\r\nPeter Pan,York,1\r\n");
            File.WriteAllText(second, "name,city,phone\r\nJon Smith,London,777\r\nMary Jones,Paris,\r\n");
            ProjectDocument project = new ProjectDocument();
            DataSource a = AddCsvSource(project, first);
            DataSource b = AddCsvSource(project, second);
            project.SelectSource(a);
            // The second source's fields are mapped onto the first's by name.
            project.Host.Refresh();
            project.Host.ApplyFieldMatches(b, 0.8);
            FieldCollection fields = project.Fields;
            MatchField name = fields.A("name");
            name.SetCurrentChecked(true);
            name.SetCurrentValue(true);
            name.SetAlgo(MatchField.MatchAlgo.Fuzzy);
            MatchField city = fields.A("city");
            city.SetCurrentChecked(true);
            city.SetCurrentFlag(true);
            // The phone is carried into the results to be merged.
            fields.A("phone").SetPending(true);

            DuplicateFinder finder = Search(project);

            Assert.Equal(new[] { new List<int> { 0, 3 }, new List<int> { 1, 4 } }, Groups(finder));
            Assert.Equal(2, finder.Summary.Rows.Count);

            StatisticsDataSource statistics = new StatisticsDataSource(project, finder);
            // One row per source, then the totals.
            Assert.Equal(3, statistics.RecordCount);
            // The source totals are 3 and 2, summing to 5 in the totals row.
            Assert.Equal(3, statistics.GetData(0, (int)StatisticsDataSource.ColumnKind.Total));
            Assert.Equal(2, statistics.GetData(1, (int)StatisticsDataSource.ColumnKind.Total));
            Assert.Equal(5, statistics.GetData(2, (int)StatisticsDataSource.ColumnKind.Total));
            Assert.Equal(5, statistics.GetData(2, (int)StatisticsDataSource.ColumnKind.Unique));
            // Every group mixes the two sources.
            Assert.Equal(2, statistics.GetData(0, (int)StatisticsDataSource.ColumnKind.Rank));
            Assert.Equal(2, statistics.GetData(1, (int)StatisticsDataSource.ColumnKind.Rank));

            // The de-duplicated export keeps the ungrouped records and one master per group.
            project.Catalog().A(ColumnMapping.MappingCatalog.ChoiceKind.B);
            // The three records are Peter Pan, the only ungrouped one, plus one master from each
            // group. The names are sorted before comparing, so row order does not matter.
            App.Core.RecordSource export = finder.CopyPages();
            Assert.Equal(3, export.RecordCount);
            Assert.Equal(new[] { "John Smith", "Mary Jones", "Peter Pan" }, Enumerable.Range(0, 3).Select(i => (string)export.GetData(i, 1)).OrderBy(n => n));

            // Merging fills the blank phone of each group from its other row. The workspace
            // gives the project the merge rules of the finished search first.
            project.Session(new ColumnMapping.ColumnCatalog(finder));
            // Each group starts with one blank phone: John Smith in the first file and Mary Jones
            // in the second. After ApplyOptions no row's phone is blank.
            finder.ApplyOptions(false, false, false, false, false);
            foreach (List<DataRow> group in finder.Groups().Values)
            {
                Assert.All(group, row => Assert.NotEqual(string.Empty, row["phone"].ToString()));
            }
        }

        [Fact]
        public void ALastNameFieldMatchesOnTheNameWithoutItsDigits()
        {
            string file = Path.Combine(FoundationTests.NewFolder(), "people.csv");
            // Smith2 and Smith differ only by a digit. Johnson and Brown have no partner.
            File.WriteAllText(file, "Id,FirstName,LastName\r\n1,John,Smith2\r\n2,Jon,Smith\r\n3,Mary,Johnson\r\n4,Peter,Brown\r\n");
            ProjectDocument project = new ProjectDocument();
            DataSource source = AddCsvSource(project, file);
            project.SelectSource(source);
            // The Fields page gives LastName the type "Last Name", whose profile drops digits.
            source.A("LastName", cymetix.Data.Format.FieldFormatMapper.SpecTypes.LastName, null, null, "Last Name");
            project.Host.Refresh();
            project.Fields.A("LastName").SetCurrentChecked(true);
            project.Fields.A("LastName").SetCurrentFlag(true);
            // Id is carried so that the two result rows can be told apart.
            project.Fields.A("Id").SetPending(true);

            DuplicateFinder finder = Search(project);

            // Records 0 and 1 pair on LastName once the digit is dropped. The stored LastName
            // reads Smith for both, while Id still reads 1 and 2.
            Assert.Equal(new[] { new List<int> { 0, 1 } }, Groups(finder));
            // A field without the option keeps its digits.
            Assert.Equal(new[] { "Smith|1", "Smith|2" }, finder.Duplicates.Rows.Cast<DataRow>().Select(r => r["LastName"] + "|" + r["Id"]).OrderBy(v => v));
        }

        [Fact]
        public void FindDuplicatesFromTheMainWindowShowsTheGroupsAndReportsOnThem()
        {
            App.MainForm main = new App.MainForm();
            System.Reflection.BindingFlags own = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // OnFindClick is private and is invoked by reflection with a null sender, as a menu
            // click would reach it.
            System.Reflection.MethodInfo find = typeof(App.MainForm).GetMethod("OnFindClick", own);
            try
            {
                // Without a source, Match > Find duplicates says so and starts nothing.
                List<string> shown = new List<string>();
                // shown receives the text of the next message box, and exactly one must appear
                // before any source is loaded.
                ScreenTests.AnswerNextMessageBox(shown);
                find.Invoke(main, new object[] { null, EventArgs.Empty });
                Assert.Single(shown);

                string file = Path.Combine(FoundationTests.NewFolder(), "people.csv");
                File.WriteAllText(file, "name,city\r\nJohn Smith,London\r\nJon Smith,London\r\nPeter Pan,York\r\n");
                AddCsvSource(main.Project, file);
                main.Project.SelectSource(main.Project.SourceAt(0));
                // The Sources page hands the loaded project back: the Fields and Format pages are made for it.
                main.SetProject(main.Project);
                System.Windows.Forms.Control format = (System.Windows.Forms.Control)typeof(App.MainForm).GetField("formatPage", own).GetValue(main);
                // Once the project is set, the Format page must hold exactly one control, a
                // FormatControl.
                Assert.IsType<cymetix.Data.Format.FormatControl>(Assert.Single(format.Controls.Cast<System.Windows.Forms.Control>()));
                main.Project.Host.Refresh();
                MatchField name = main.Project.Fields.A("name");
                name.SetCurrentChecked(true);
                name.SetCurrentValue(true);
                name.SetAlgo(MatchField.MatchAlgo.Fuzzy);
                find.Invoke(main, new object[] { null, EventArgs.Empty });

                // The Matching page holds the groups, and the Reports page reports on them.
                AnalysisWorkspace workspace = (AnalysisWorkspace)typeof(App.MainForm).GetField("matchPage", own).GetValue(main);
                // Only the name is matched: John and Jon Smith group, and Peter Pan stays alone.
                Assert.Equal(new[] { new List<int> { 0, 1 } }, Groups(workspace.GetSession()));
                App.Data.ReportBrowser reports = (App.Data.ReportBrowser)typeof(App.MainForm).GetField("reportsPage", own).GetValue(main);
                // The Reports page must hold the very session object the Matching page holds.
                Assert.Same(workspace.GetSession(), reports.DataSource);

                // Match > Merger shows the statistics of the run: the one source, then the totals.
                int statisticsRows = -1;
                // Started before the click. Once an EditorForm appears, the timer reads its
                // statistics grid's row count and closes the window; statisticsRows stays -1 if no
                // window appeared.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    App.Editors.EditorForm merger = System.Windows.Forms.Application.OpenForms.OfType<App.Editors.EditorForm>().FirstOrDefault();
                    if (merger != null)
                    {
                        timer.Stop();
                        System.Windows.Forms.Control page = (System.Windows.Forms.Control)typeof(App.Editors.EditorForm).GetField("statisticsPage", own).GetValue(merger);
                        statisticsRows = ((App.Core.DataGridPanel)page.Controls[0]).DataSource.Count;
                        merger.Close();
                    }
                };
                timer.Start();
                typeof(App.MainForm).GetMethod("OnMergerClick", own).Invoke(main, new object[] { null, EventArgs.Empty });
                // One row for the single source plus the totals row make 2.
                Assert.Equal(2, statisticsRows);
            }
            finally
            {
                main.Dispose();
            }
        }

        /// <summary>
        /// Match > Rule exploration on the main window, and the window it opens.
        /// </summary>
        private static AnalysisForm ExploreRules(App.MainForm main)
        {
            typeof(App.MainForm).GetMethod("OnExploreClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
            // Single fails the test unless exactly one AnalysisForm is open.
            return System.Windows.Forms.Application.OpenForms.OfType<AnalysisForm>().Single();
        }

        [Fact]
        public void RuleExplorationListsTheFieldsOfTheSourceTickedAfterLoading()
        {
            string file = Path.Combine(FoundationTests.NewFolder(), "people.csv");
            File.WriteAllText(file, "name,city\r\nJohn Smith,London\r\n");
            App.MainForm main = new App.MainForm();
            AddCsvSource(main.Project, file);
            // Ticked on the Sources page once loaded, then Match > Rule exploration.
            main.Project.SelectSource(main.Project.SourceAt(0));
            AnalysisForm form = ExploreRules(main);
            try
            {
                // The condition settings control and its grid are private and are reached by field
                // name.
                object settings = typeof(AnalysisForm).GetField("_ConditionColumnControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                DevExpress.XtraGrid.GridControl grid = (DevExpress.XtraGrid.GridControl)settings.GetType().GetField("grid", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(settings);
                // The rule grid: one row per field and the spare row for a new one.
                Assert.Equal(3, ((DevExpress.XtraGrid.Views.Base.ColumnView)grid.MainView).RowCount);

                // Its close button closes the window, and the main window hears of it.
                bool closed = false;
                form.closedCallback += delegate { closed = true; };
                ScreenTests.Field<ViewerToolbar>(form, "pageToolbar1").boq();
                Assert.True(closed);
            }
            finally
            {
                form.Dispose();
                main.Dispose();
            }
        }

        [Fact]
        public void RuleExplorationOnChosenAttributesRunsOnThosePickedOnly()
        {
            string file = Path.Combine(FoundationTests.NewFolder(), "people.csv");
            File.WriteAllText(file, "name,city,country\r\nJohn Smith,London,UK\r\nJon Smith,London,UK\r\nPeter Pan,York,UK\r\n");
            App.MainForm main = new App.MainForm();
            DataSource source = AddCsvSource(main.Project, file);
            main.Project.SelectSource(source);
            // The Fields page gives city and country their types.
            source.A("city", cymetix.Data.Format.FieldFormatMapper.SpecTypes.City, null, null, "City");
            source.A("country", cymetix.Data.Format.FieldFormatMapper.SpecTypes.Country, null, null, "Country");
            AnalysisForm form = ExploreRules(main);
            ScreenTests.Field<DevExpress.XtraEditors.RadioGroup>(form, "rg_dpc_analysis_method").SelectedIndex = 2;
            // Each window opened over it is answered: the attribute picker includes the given rows
            // of its list (name, city, country) and confirms them, or is closed unconfirmed when
            // none are given; anything else (a message) is closed.
            List<System.Windows.Forms.Form> opened = new List<System.Windows.Forms.Form>();
            int[] rows = new int[0];
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                // ToList takes a snapshot first, because closing forms changes
                // Application.OpenForms during the loop.
                foreach (System.Windows.Forms.Form modal in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal && !opened.Contains(f)).ToList())
                {
                    opened.Add(modal);
                    if (!(modal is App.Data.PickerForm))
                    {
                        modal.Close();
                        continue;
                    }
                    foreach (int row in rows)
                    {
                        // Each index in rows focuses that attribute row before the include click.
                        ScreenTests.Field<DevExpress.XtraGrid.Views.Grid.GridView>(modal, "attributeView").FocusedRowHandle = row;
                        ScreenTests.Click(modal, "includeButton");
                    }
                    ScreenTests.Click(modal, rows.Length > 0 ? "mapButton" : "closeButton");
                }
            };
            // The match definitions of the project, as the key sets they hold.
            Func<string[]> definitions = delegate
            {
                // A new SpecGridModel is loaded from the project's host on every call, so it
                // reflects the definitions at that moment.
                App.Editors.SpecGridModel sets = new App.Editors.SpecGridModel();
                ((App.Editors.SessionContext)sets).A(main.Project.Host);
                return Enumerable.Range(0, sets.Count()).Select(i => sets[i].Describe()).ToArray();
            };
            answer.Start();
            try
            {
                ViewerToolbar toolbar = ScreenTests.Field<ViewerToolbar>(form, "pageToolbar1");
                // A picker closed unconfirmed runs nothing and says nothing.
                toolbar.bos();
                Assert.IsType<App.Data.PickerForm>(Assert.Single(opened));
                Assert.Empty(definitions());

                // opened is cleared so that the second run's picker is counted on its own.
                opened.Clear();
                // Rows 1 and 2 are city and country, which come back described as City and
                // Country.
                rows = new[] { 1, 2 };
                toolbar.bos();
                Assert.IsType<App.Data.PickerForm>(Assert.Single(opened));
                Assert.Equal(new[] { "City", "Country" }, definitions());
            }
            finally
            {
                answer.Stop();
                form.Dispose();
                main.Dispose();
            }
        }

        [Fact]
        public void AcronymsMatchTheirFullFormAndNumbersMatchByRatio()
        {
            MatchField company = new MatchField();
            company.Name = "company";
            company.SetCurrentChecked(true);
            company.SetAlgo(MatchField.MatchAlgo.Exact);
            // The acronym option (which also turns the field's algorithm on).
            company.SetCurrentLocked(true);
            List<object[]> rows = new List<object[]>
            {
                new object[] { "IBM", 0 },
                new object[] { "International Business Machines", 0 },
                new object[] { "General Electric", 0 },
            };
            DuplicateFinder finder = Run(new MemorySource(rows, company), 3, 0.8f);
            // IBM pairs with its full form, and General Electric stays alone.
            Assert.Equal(new[] { new List<int> { 0, 1 } }, Groups(finder));

            MatchField amount = new MatchField();
            amount.Name = "amount";
            amount.SetCurrentChecked(true);
            amount.SetCurrentValue(true);
            // The amounts use the phonetic algorithm with the value option set. The test expects
            // only 1000 and 1001 together: their ratio is about 0.999, while 1000 to 2000 gives
            // 0.5, under the 0.8 threshold.
            amount.SetAlgo(MatchField.MatchAlgo.Phonetic);
            rows = new List<object[]>
            {
                new object[] { "1000", 0 },
                new object[] { "2000", 0 },
                new object[] { "1001", 0 },
            };
            finder = Run(new MemorySource(rows, amount), 3, 0.8f);
            Assert.Equal(new[] { new List<int> { 0, 2 } }, Groups(finder));
        }

        [Fact]
        public void AnEmptySourceGivesNoGroupsAndCancelStopsTheRun()
        {
            // Zero rows with a count of 0 give no groups and an empty duplicates table.
            DuplicateFinder finder = Run(new MemorySource(new List<object[]>(), Fuzzy("name")), 0, 0.8f);
            Assert.Empty(finder.Groups());
            Assert.Equal(0, finder.Duplicates.Rows.Count);

            // Cancelling while the tokens are indexed drops the loaded records, and matching
            // then does nothing.
            MemorySource source = new MemorySource(People(), Fuzzy("name"), Key("city"), Plain("note"));
            // Built by hand, not through Run, so the ScoreProgress handler can be attached before
            // reading. The handler requests cancelling on every progress report, so the first
            // report stops the run.
            finder = new DuplicateFinder(source, MultiLevelIndex.IndexMode.Direct, 5, 0.8f, 0.6f, null);
            finder.ScoreProgress += (f, percent) => f.SetCancelRequested(true);
            finder.ReadPages();
            finder.Recalculate();
            finder.FindDuplicates();
            Assert.Equal(DuplicateFinder.ProcessState.Cancelled, finder.State());
            // Cancelling drops the loaded pages, so nothing remains to match and Duplicates stays
            // empty.
            Assert.Empty(finder.Pages.Rows);
            Assert.Equal(0, finder.Duplicates.Rows.Count);
        }
    }
}
