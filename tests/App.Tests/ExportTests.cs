/*
 * Runs the program's export paths end to end and reads the results back. Most tests build a small
 * people table, hand it to an ExportWorker with a writer for one file kind or a MySQL table, then
 * reopen the output through SourceFactory readers, DocumentWriter or SQL queries and compare
 * values. Each test instance gets its own temp folder, created in the constructor and deleted with
 * its contents by Dispose, so exported files do not carry over between tests. The MySQL tests
 * press the transfer form's button from a timer, because the worker shows that form modally and
 * Run returns only after it closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using App.Core;
using App.Grid;
using App.Index;
using ColumnMapping;
using Dialogs;
using Matching;
using MySql.Data.MySqlClient;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Export and report data: each export kind writes a small table that is read back through the
    /// program's readers, the column type scan, the before/after SQL of a database export, the trial
    /// row limit, cancelling, and the counts the printed summary report shows. The MySQL test uses
    /// the server .ci/run starts (APP_TEST_MYSQL).
    /// </summary>
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// Unique per instance: xUnit creates a new instance for every test, so each test writes
        /// into its own folder.
        /// </summary>
        private readonly string folder;

        public ExportTests()
        {
            this.folder = Path.Combine(Path.GetTempPath(), "exports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes side files an export writes, such as the column
            // layout saved beside a fixed-width file.
            Directory.Delete(this.folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(this.folder, name);
        }

        /// <summary>Id (int), Name (text up to 5 characters), Score (double); rows rows.</summary>
        private static CloneableTable SmallTable(int rows)
        {
            // With rows = 3 the rows are (1, Ann, 1.25), (2, Bob, 2.5) and (3, Carla, 3.75). The
            // names cycle every three rows, so larger tables repeat them, and Carla's 5 characters
            // stay the longest Name.
            CloneableTable table = new CloneableTable("people");
            table.Columns.Add("Id", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Score", typeof(double));
            string[] names = { "Ann", "Bob", "Carla" };
            for (int i = 0; i < rows; i++)
            {
                table.Rows.Add(i + 1, names[i % names.Length], (i + 1) * 1.25);
            }
            return table;
        }

        /// <summary>Runs the export of table into writer as the export dialog does without asking.</summary>
        private static bool Export(IMapperDataSource writer, ITableData table)
        {
            // done is passed by ref to the worker's constructor, but its value is not read
            // afterwards; the outcome comes from GetResult.
            bool done = false;
            using (DevExpress.XtraEditors.ProgressBarControl bar = new DevExpress.XtraEditors.ProgressBarControl())
            {
                ExportWorker worker = new ExportWorker(false, ref done, writer, true, null, table, bar);
                worker.Run();
                return worker.GetResult();
            }
        }

        /// <summary>Every row the reader gives for its current target, as text.</summary>
        private static List<string[]> ReadBack(IMapperDataSource reader, out List<string> names)
        {
            // The reader's current field is marked selected before any row is read, as every
            // reader in these tests is prepared.
            reader.SetFieldSelected(reader.GetCurrentField(), true);
            names = new List<string>();
            for (int i = 0; i < reader.Fields.RecordCount; i++)
            {
                names.Add(reader.Fields[i].Name);
            }
            List<string[]> rows = new List<string[]>();
            while (reader.Read())
            {
                string[] row = new string[reader.FieldCount];
                for (int i = 0; i < row.Length; i++)
                {
                    object value = reader.Value(i);
                    // Formattable values use the invariant culture, so 3.75 reads back as "3.75"
                    // on any machine. Trim strips padding, so values from padded formats compare
                    // equal to the originals.
                    row[i] = value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture) : Convert.ToString(value);
                    row[i] = row[i].Trim();
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>The writer the export dialog prepares for a kind and a file.</summary>
        private static IMapperDataSource Writer(DataSourceType kind, string path)
        {
            // The path is passed by ref. Only the returned writer is used, and the local copy is
            // dropped.
            return Matching.DataSource.PrepareExport(null, kind, ref path, null, true);
        }

        /// <summary>
        /// Exports SmallTable(3) to the given kind and file, reopens the file with the reader
        /// SourceFactory picks for it, and checks the field names and sample values.
        /// </summary>
        private void AssertFileRoundTrip(DataSourceType kind, string fileName)
        {
            string path = PathOf(fileName);
            Assert.True(Export(Writer(kind, path), SmallTable(3)));

            List<string> names;
            List<string[]> rows = ReadBack(SourceFactory.OpenSource(path), out names);
            // A reader may report more fields than the table had, so only the first three names
            // are compared.
            Assert.Equal(new[] { "Id", "Name", "Score" }, names.GetRange(0, 3).ToArray());
            Assert.Equal(3, rows.Count);
            // The expected values follow SmallTable(3): the first Id is 1, the third Name is Carla
            // and the third Score is 3 * 1.25 = 3.75. The Score is parsed as a number rather than
            // compared as text.
            Assert.Equal("1", rows[0][0]);
            Assert.Equal("Carla", rows[2][1]);
            Assert.Equal(3.75, double.Parse(rows[2][2], CultureInfo.InvariantCulture));
        }

        [Fact]
        public void CsvExportReadsBack()
        {
            AssertFileRoundTrip(DataSourceType.CSV, "people.csv");
        }

        [Fact]
        public void FixedWidthExportReadsBack()
        {
            AssertFileRoundTrip(DataSourceType.FixedWidthTextFile, "people.txt");
            // The column layout is saved beside the file so that the reader finds the columns.
            Assert.True(File.Exists(Path.ChangeExtension(PathOf("people.txt"), UiText.DG())));
        }

        [Fact]
        public void XlsxExportReadsBack()
        {
            AssertFileRoundTrip(DataSourceType.Excel2007, "people.xlsx");
        }

        [Fact]
        public void XlsExportReadsBack()
        {
            AssertFileRoundTrip(DataSourceType.Excel, "people.xls");
        }

        [Fact]
        public void PresetTargetExportRunsWithoutDialog()
        {
            // The scheduled backup's path: the target names the kind and the file.
            string path = PathOf("backup.csv");
            // The file does not exist yet. Opening a source on its path gives the target that
            // RunExport writes into, and the export creates the file.
            ExportTarget target = SourceFactory.OpenSource(path).GetCurrentField();
            App.Index.ExportDialog.RunExport(SmallTable(2), target);

            List<string> names;
            Assert.Equal(2, ReadBack(SourceFactory.OpenSource(path), out names).Count);
        }

        [Fact]
        public void TableSavesAsXml()
        {
            // The export dialog writes XML under the name typed, then takes the next export.
            string path = PathOf("people.xml");
            App.Index.ExportDialog dialog = new App.Index.ExportDialog();
            dialog.SetSourceTable(SmallTable(3));
            dialog.Show();
            // The dialog's radio group, path box and export button are private fields, reached by
            // name through reflection, so renaming those fields breaks this test.
            System.Reflection.BindingFlags own = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            ((DevExpress.XtraEditors.RadioGroup)typeof(App.Index.ExportDialog).GetField("exportTypeRadio", own).GetValue(dialog)).SelectedIndex = 6;
            DevExpress.XtraEditors.SimpleButton export = (DevExpress.XtraEditors.SimpleButton)typeof(App.Index.ExportDialog).GetField("simpleButton1", own).GetValue(dialog);
            // Two exports in a row from the same dialog, first.xml and then people.xml. The button
            // must still be enabled after each click for the next export to be possible.
            foreach (string name in new[] { PathOf("first.xml"), path })
            {
                ((Control)typeof(App.Index.ExportDialog).GetField("textEdit1", own).GetValue(dialog)).Text = name;
                export.PerformClick();
                Assert.True(export.Enabled);
            }
            dialog.Close();
            Assert.True(File.Exists(PathOf("first.xml")));
            // DocumentWriter.Read keeps column types, so Id comes back as int rather than text,
            // and row 1 is Bob.
            DataTable read = DocumentWriter.Read(path);
            Assert.Equal(3, read.Rows.Count);
            Assert.Equal(typeof(int), read.Columns["Id"].DataType);
            Assert.Equal("Bob", read.Rows[1]["Name"]);
            // The extension picks no row writer, so the save-as export writes XML.
            Assert.Null(SourceFactory.OpenSource(path));
            Assert.Equal(DataSourceType.XML, SourceFactory.DetectSourceType(path));
        }

        [Fact]
        public void UnregisteredCopyExportsOnlyTrialRows()
        {
            string path = PathOf("many.csv");
            // Fifty rows over TrialRecordLimit make sure the cap is reached. Here the file's own
            // source is the writer, not the one Writer prepares.
            Assert.True(Export(SourceFactory.OpenSource(path), SmallTable(App.Editors.ApplicationState.TrialRecordLimit + 50)));
            List<string> names;
            // The row count read back must equal the limit GetTrialRecordLimit reports, not the
            // 50-plus rows of the table.
            Assert.Equal(App.Editors.ApplicationState.GetTrialRecordLimit(), ReadBack(SourceFactory.OpenSource(path), out names).Count);
        }

        [Fact]
        public void CancelledExportWritesNothing()
        {
            string path = PathOf("cancelled.csv");
            bool done = false;
            ExportWorker worker = new ExportWorker(false, ref done, SourceFactory.OpenSource(path), true, null, SmallTable(3), new DevExpress.XtraEditors.ProgressBarControl());
            // Cancel is requested before Run starts. Run, GetResult and the missing file together
            // show that nothing was written.
            worker.Cancel(true);
            Assert.False(worker.Run());
            Assert.False(worker.GetResult());
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void RowFilterLeavesRowsOut()
        {
            string path = PathOf("filtered.csv");
            bool done = false;
            // The delegate keeps rows whose zero-based number is even. Of five rows, 0, 2 and 4
            // pass, which are Ids 1, 3 and 5, as the assert below expects.
            App.Index.ExportDialog.ContinueCheck evenOnly = delegate(int row) { return row % 2 == 0; };
            ExportWorker worker = new ExportWorker(false, ref done, SourceFactory.OpenSource(path), true, evenOnly, SmallTable(5), new DevExpress.XtraEditors.ProgressBarControl());
            worker.Run();
            List<string> names;
            List<string[]> rows = ReadBack(SourceFactory.OpenSource(path), out names);
            Assert.Equal(new[] { "1", "3", "5" }, rows.ConvertAll(r => r[0]).ToArray());
        }

        private static MySqlDataSource MySqlTarget(string table)
        {
            // The table name travels in the target's DataType. SetCurrentField hands the edited
            // target back to the source before export.
            MySqlDataSource target = new MySqlDataSource(ReaderTests.MySqlConnection());
            ExportTarget field = target.GetCurrentField();
            field.DataType = table;
            target.SetCurrentField(field);
            return target;
        }

        private static object Scalar(string sql)
        {
            // Each statement opens its own connection, so these checks run apart from the
            // connection the exporter uses.
            using (MySqlConnection connection = new MySqlConnection(ReaderTests.MySqlConnection()))
            {
                connection.Open();
                using (MySqlCommand command = new MySqlCommand(sql, connection))
                {
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Shows the transfer form modally, puts the scripts in, and presses its transfer button
        /// once the form is up, as the user does.
        /// </summary>
        private static bool TransferWithScripts(MySqlDataSource target, ITableData table, string before, string after)
        {
            bool done = false;
            // Unlike Export, this worker is built with true first, no row filter and no progress
            // bar, and Run then shows the transfer form.
            ExportWorker worker = new ExportWorker(true, ref done, target, false, null, table, null);
            // SourcePath and TargetPath carry the before-transfer and after-transfer SQL here, not
            // file paths.
            worker.SourcePath = before;
            worker.TargetPath = after;
            // Polls every 50 ms until the form is visible, then stops so the handler runs only
            // once. It calls the private click handler by reflection with null sender and
            // arguments, then closes the form.
            Timer press = new Timer();
            press.Interval = 50;
            press.Tick += delegate
            {
                if (worker.Visible)
                {
                    press.Stop();
                    typeof(ExportWorker).GetMethod("OnTransferItemClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(worker, new object[] { null, null });
                    // A failed transfer leaves the form open.
                    worker.Close();
                }
            };
            press.Start();
            worker.Run();
            // Run has returned, so the form is closed and the timer can go before the result is
            // read.
            press.Dispose();
            return worker.GetResult();
        }

        [Fact]
        public void MySqlExportCreatesThenAddsToTableAndRunsScripts()
        {
            string table = "export_people";
            // Both tables are dropped and the log is recreated, so rows from earlier runs cannot
            // change the counts.
            Scalar("DROP TABLE IF EXISTS " + table);
            Scalar("DROP TABLE IF EXISTS export_log");
            Scalar("CREATE TABLE export_log (step VARCHAR(10))");

            Assert.True(TransferWithScripts(MySqlTarget(table), SmallTable(3),
                "INSERT INTO export_log VALUES ('before')", "INSERT INTO export_log VALUES ('after')"));
            // First run: the table is created and gets 3 rows, and the log holds exactly the
            // before and after rows, 2 in all.
            Assert.Equal(3L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + table)));
            Assert.Equal("Carla", Scalar("SELECT Name FROM " + table + " WHERE Id = 3"));
            Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM export_log")));
            // The table now exists: the rows are added to it, and the before-transfer script
            // runs before any of them is written.
            Scalar("DELETE FROM export_log");
            Assert.True(TransferWithScripts(MySqlTarget(table), SmallTable(2),
                "INSERT INTO export_log SELECT COUNT(*) FROM " + table, "INSERT INTO export_log VALUES ('after')"));
            Assert.Equal(5L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM " + table)));
            // MIN and MAX compare text. "3", the count the before script saw, sorts below "after"
            // because digits come before letters, so each assert pins the row one script wrote.
            Assert.Equal("3", Scalar("SELECT MIN(step) FROM export_log"));
            Assert.Equal("after", Scalar("SELECT MAX(step) FROM export_log"));
        }

        [Fact]
        public void AfterScriptSeesTheWrittenRows()
        {
            string table = "export_seen";
            Scalar("DROP TABLE IF EXISTS " + table);
            Scalar("DROP TABLE IF EXISTS export_log");
            Scalar("CREATE TABLE export_log (step VARCHAR(10))");
            // The table exists, so no CREATE TABLE commits along the way. The script reads it with
            // a short lock wait: it must not wait on rows still held in the writer's transaction.
            // A failure's message box is answered.
            Scalar("CREATE TABLE " + table + " (Id INT, Name VARCHAR(5), Score FLOAT)");
            // Every 200 ms, closes the first modal form that is not the transfer form, so an error
            // message box cannot leave the test waiting.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && !(form is ExportWorker))
                    {
                        form.Close();
                        return;
                    }
                }
            };
            answer.Start();
            // The before script is empty. The after script counts the table into the log, and the
            // log must read 3, so all written rows were visible to it.
            bool done = TransferWithScripts(MySqlTarget(table), SmallTable(3), "",
                "SET SESSION innodb_lock_wait_timeout = 1; INSERT INTO export_log SELECT COUNT(*) FROM " + table);
            answer.Dispose();
            Assert.True(done);
            Assert.Equal("3", Scalar("SELECT step FROM export_log"));
        }

        [Fact]
        public void TypeScanSetsColumnTypesAndLengths()
        {
            string table = "export_types";
            Scalar("DROP TABLE IF EXISTS " + table);
            CloneableTable data = SmallTable(3);
            // The column is added after the rows exist, so every row holds no value in it.
            data.Columns.Add("Empty", typeof(string));
            Assert.True(Export(MySqlTarget(table), data));

            // Reads a column's type from information_schema for the current database, matched by
            // table and column name.
            Func<string, string> type = column => Convert.ToString(Scalar(
                "SELECT COLUMN_TYPE FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '" + table + "' AND COLUMN_NAME = '" + column + "'"));
            Assert.StartsWith("int", type("Id"));
            // Text columns are as long as their longest value; a column with no values is text of length 1.
            Assert.Equal("varchar(5)", type("Name"));
            Assert.Equal("varchar(1)", type("Empty"));
            Assert.Contains("float", type("Score"));
        }

        [Fact]
        public void ReportDataCountsMatchesAndScoreRanges()
        {
            // Any files the finder keeps under DataCache go into this test's folder, which Dispose
            // removes.
            Analysis.DataCache.DefaultFolder = this.folder;
            // No records are read. The finder is built over an empty CsvDataSource with a record
            // count of 0 and no navigator, and its tables are filled by hand below.
            DuplicateFinder finder = new DuplicateFinder(new CsvDataSource(), MultiLevelIndex.IndexMode.Direct, 0, 0.8f, 1f, null);
            DataTable duplicates = finder.Duplicates;
            // Nine columns, c0 to c8, are added. Only c5 is double, and the scores are written
            // there.
            for (int i = 0; i < 9; i++)
            {
                duplicates.Columns.Add("c" + i, i == 5 ? typeof(double) : typeof(object));
            }
            List<DataRow> group1 = new List<DataRow>();
            List<DataRow> group2 = new List<DataRow>();
            // Scores above 90 go to group 1 (100 and 95.5) and the rest to group 2 (82), so the
            // report sees 3 matched rows in 2 groups.
            foreach (double score in new[] { 100.0, 95.5, 82.0 })
            {
                DataRow row = duplicates.NewRow();
                row[5] = score;
                duplicates.Rows.Add(row);
                (score > 90 ? group1 : group2).Add(row);
            }
            // The groups are added under keys 1 and 2 directly, without FindDuplicates.
            finder.Groups().Add(1, group1);
            finder.Groups().Add(2, group2);

            ReportData data = new ReportData(finder);
            Assert.Equal(3, data.MatchedCount);
            Assert.Equal(2, data.GroupCount);
            Assert.Equal(ReportData.RangeCount, data.b().A());
            Assert.Equal(1, data.b().A(8).A());
            Assert.Equal(2, data.b().A(9).A());
            Assert.Equal("90-100", data.b().A(9).B());
            Assert.Equal(0, data.b().A(0).A());
            // No records were read, so the rate is 0 rather than a division by zero.
            Assert.Equal(0.0, data.A());
            Assert.Contains("3 / 0", data.B());
        }
    }
}
