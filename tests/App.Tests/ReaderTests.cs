/*
 * Checks each data reader (CSV, fixed width, xlsx, xls, dBase, MySQL, ODBC, Access) by building a
 * small source, either by hand or through Export, then reading it back with ReadAll. Names and
 * rows are compared as invariant strings. Export drives a target in the order ResetMapping,
 * TryMapFields, one MapFieldValues per row, then CommitMapping. ReadAll must select the table
 * before it reads Fields or calls Read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using App.Data;
using App.Index;
using ColumnMapping;
using Matching;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// One test per reader on a small file or table the test makes, through SourceFactory or the
    /// class the program creates, and the error paths the readers check for. The MySQL and ODBC
    /// tests use the server .ci/run starts; APP_TEST_MYSQL (a MySql.Data connection string) and
    /// APP_TEST_ODBC (an ODBC one) point them at it; APP_TEST_MDB names the Access file.
    /// </summary>
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string folder;

        public ReaderTests()
        {
            this.folder = Path.Combine(Path.GetTempPath(), "readers-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
        }

        public void Dispose()
        {
            // The recursive delete removes every file the test wrote, including exported workbooks
            // and dBase files.
            Directory.Delete(this.folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(this.folder, name);
        }

        /// <summary>
        /// Without the environment variable, the test falls back to a local server with fixed test
        /// credentials; the method is internal so other test classes can reach the same server.
        /// </summary>
        internal static string MySqlConnection()
        {
            return Environment.GetEnvironmentVariable("APP_TEST_MYSQL")
                ?? "Server=127.0.0.1;Database=apptest;User ID=apptest;Password=apptest";
        }

        private static string OdbcConnection()
        {
            return Environment.GetEnvironmentVariable("APP_TEST_ODBC")
                ?? "Driver={MariaDB Unicode};Server=127.0.0.1;Database=apptest;User=apptest;Password=apptest";
        }

        /// <summary>Selects the table (sheet) and returns the field names and every row read.</summary>
        private static List<string[]> ReadAll(IMapperDataSource source, string table, out List<string> names)
        {
            // A null table keeps the reader's own default, which for a CSV file is its name
            // without extension ("people").
            ExportTarget target = source.GetCurrentField();
            if (table != null)
            {
                target.DataType = table;
            }
            // Selecting the target is what fills Fields: an unknown xlsx sheet leaves it empty,
            // and an unknown xls sheet throws here.
            source.SetFieldSelected(target, true);
            names = new List<string>();
            // Names are taken in field order, so row[i] lines up with Value(i).
            for (int i = 0; i < source.Fields.RecordCount; i++)
            {
                names.Add(source.Fields.A(i).Name);
            }
            List<string[]> rows = new List<string[]>();
            while (source.Read())
            {
                string[] row = new string[names.Count];
                for (int i = 0; i < names.Count; i++)
                {
                    object value = source.Value(i);
                    // DBNull becomes null, so missing values can be asserted as null. Any other
                    // value is formatted with the invariant culture, so an int 31 reads "31" on
                    // any machine.
                    row[i] = value == DBNull.Value ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                }
                rows.Add(row);
            }
            return rows;
        }

        private static List<MatchField> ExportFields()
        {
            List<MatchField> fields = new List<MatchField>();
            // Each spec is name, value type and the number handed to SetSortOrder.
            foreach (object[] spec in new[] { new object[] { "Name", typeof(string), 12 }, new object[] { "Age", typeof(int), 1 } })
            {
                MatchField field = new MatchField();
                field.Name = (string)spec[0];
                field.SetValueType((Type)spec[1]);
                field.SetSortOrder((int)spec[2]);
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>Writes two rows the way ExportWorker drives a target.</summary>
        private static void Export(IMapperDataSource target, string table)
        {
            List<MatchField> fields = ExportFields();
            target.ResetMapping();
            // Mapping must succeed before any value is written; the empty first argument matches
            // what TableExists receives in the MySQL test.
            Assert.True(target.TryMapFields(string.Empty, table, fields, true));
            // The first Name holds a comma and double quotes so that writers must quote it. The
            // second row's Age is DBNull so that writers must store a null.
            target.MapFieldValues(table, new List<object> { "Ann, \"A\"", 31 }, fields);
            target.MapFieldValues(table, new List<object> { "Bob", DBNull.Value }, fields);
            // Rows are read back only after the commit.
            target.CommitMapping();
        }

        [Fact]
        public void CsvWithHeaderQuotedSeparatorAndEmptyLine()
        {
            string file = PathOf("people.csv");
            // The file has CRLF endings, a comma inside quotes, doubled quotes standing for one
            // quote, a blank line and an empty City.
            File.WriteAllText(file, "Name,City,Note\r\n\"Smith, J\",Paris,\"say \"\"hi\"\"\"\r\n\r\nLee,,x\r\n");

            IMapperDataSource source = SourceFactory.OpenSource(file);
            Assert.IsType<CsvDataSource>(source);
            Assert.Equal("people", source.GetCurrentField().DataType);

            List<string> names;
            List<string[]> rows = ReadAll(source, null, out names);
            Assert.Equal(new[] { "Name", "City", "Note" }, names);
            // The blank line yields no row, so three data lines give two rows.
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "Smith, J", "Paris", "say \"hi\"" }, rows[0]);
            // An empty field reads as "", not null.
            Assert.Equal(new[] { "Lee", "", "x" }, rows[1]);

            // The saved description rebuilds the same reader.
            IMapperDataSource again = SourceFactory.CreateSourceFor(source.GetCurrentField());
            // CreateSourceFor rebuilds a reader from the ExportTarget alone, as a saved project
            // does.
            Assert.Equal(2, ReadAll(again, null, out names).Count);

            // Written with other separator and quote, a value holding both reads back whole.
            string other = PathOf("out.txt");
            // The writer accepts the encoding name "Unicode (UTF-8)" and the reader "utf-8".
            // Semicolon and apostrophe replace comma and double quote.
            Export(new CsvDataSource(other, true, ';', '\'', '\'', '#', "Unicode (UTF-8)"), "out");
            rows = ReadAll(new CsvDataSource(other, true, ';', '\'', '\'', '#', "utf-8"), null, out names);
            Assert.Equal(new[] { "Ann, \"A\"", "31" }, rows[0]);
        }

        [Fact]
        public void FixedWidthWithSavedLayout()
        {
            string file = PathOf("fixed.txt");
            // The rows read begin with Ann, so the file's first line never comes back as data.
            File.WriteAllText(file, "skipped line\r\nAnn  0031\r\nBob  0042\r\n");
            ItemTable table = new ItemTable(file, false, false);
            table.a(1);
            // Name spans the first 5 characters ("Ann  ") and Age the next 4 ("0031"); read as
            // int, "0031" becomes 31.
            table.C().A("Name", typeof(string), 5);
            table.C().A("Age", typeof(int), 4);
            // The layout is saved beside the data file under the same name with another extension,
            // which is where OpenSource looks for it.
            table.C(Path.ChangeExtension(file, UiText.DG()));
            table.Dispose();

            // Opening by file name loads the layout saved beside the file.
            IMapperDataSource source = SourceFactory.OpenSource(file);
            Assert.IsType<ItemTable>(source);
            List<string> names;
            List<string[]> rows = ReadAll(source, null, out names);
            Assert.Equal(new[] { "Name", "Age" }, names);
            Assert.Equal(new[] { "Ann", "31" }, rows[0]);
            Assert.Equal(new[] { "Bob", "42" }, rows[1]);
            // The saved layout keeps Age as int rather than text.
            Assert.Equal(typeof(int), source.Fields.A(1).ValueType);
        }

        [Fact]
        public void XlsxSheetsHeaderAndExport()
        {
            string file = PathOf("book.xlsx");
            // One factory builds an empty workbook, the other loads an existing one from the
            // stream s.
            WorkbookWriter writer = new WorkbookWriter(file, () => new NPOI.XSSF.UserModel.XSSFWorkbook(), s => new NPOI.XSSF.UserModel.XSSFWorkbook(s));
            List<MatchField> fields = ExportFields();
            writer.Open("People", fields, true, true);
            writer.Write(new List<object> { "Ann", 31 });
            writer.Save();

            IMapperDataSource source = SourceFactory.OpenSource(file);
            Assert.IsType<SpreadsheetDataReader>(source);
            // GetTables gives one row per sheet.
            Assert.Equal(1, source.GetTables().Rows.Count);
            List<string> names;
            List<string[]> rows = ReadAll(source, "People", out names);
            Assert.Equal(new[] { "Name", "Age" }, names);
            Assert.Equal(new[] { "Ann", "31" }, Assert.Single(rows));

            // Exporting adds a sheet to the workbook.
            Export(new SpreadsheetDataReader(file), "Second");
            SpreadsheetDataReader reread = new SpreadsheetDataReader(file);
            // The added sheet sits beside "People" rather than replacing it.
            Assert.Equal(2, reread.GetTables().Rows.Count);
            Assert.Equal(2, ReadAll(reread, "Second", out names).Count);

            // Pointed at another workbook, the reader lists and reads that one's sheet alone.
            string other = PathOf("other.xlsx");
            writer = new WorkbookWriter(other, () => new NPOI.XSSF.UserModel.XSSFWorkbook(), s => new NPOI.XSSF.UserModel.XSSFWorkbook(s));
            writer.Open("Others", fields, true, true);
            writer.Write(new List<object> { "Cy", 7 });
            writer.Save();
            // Changing SourceName switches the reader to the other file, so only its single sheet
            // is listed.
            reread.SourceName = other;
            Assert.Equal(1, reread.GetTables().Rows.Count);
            Assert.Equal(new[] { "Cy", "7" }, Assert.Single(ReadAll(reread, "Others", out names)));
        }

        [Fact]
        public void DbaseExportAndRead()
        {
            string file = PathOf("people.dbf");
            Export(new clsDbase(file), "people");

            IMapperDataSource source = SourceFactory.OpenSource(file);
            Assert.IsType<clsDbase>(source);
            List<string> names;
            List<string[]> rows = ReadAll(source, null, out names);
            Assert.Equal(new[] { "Name", "Age" }, names);
            Assert.Equal(new[] { "Ann, \"A\"", "31" }, rows[0]);
            // The DBNull Age is stored as a null and reads back as null.
            Assert.Equal(new[] { "Bob", null }, rows[1]);
            // An int column is written 11 digits wide, which reads back as long.
            Assert.Equal(typeof(long), source.Fields.A(1).ValueType);
        }

        [Fact]
        public void MySqlTable()
        {
            // Eight hex characters of a GUID give each run its own table name on the shared
            // server.
            string table = "readers_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            MySqlDataSource target = new MySqlDataSource(MySqlConnection());
            Export(target, table);
            Assert.True(target.TableExists(string.Empty, table));

            // Rebuilt from its saved description, as a project does.
            ExportTarget saved = target.GetCurrentField();
            // DataType names the exported table, so the rebuilt reader selects it.
            saved.DataType = table;
            IMapperDataSource source = SourceFactory.CreateSourceFor(saved);
            Assert.IsType<MySqlDataSource>(source);
            List<string> names;
            List<string[]> rows = ReadAll(source, table, out names);
            Assert.Equal(new[] { "Name", "Age" }, names);
            Assert.Equal(new[] { "Ann, \"A\"", "31" }, rows[0]);
            Assert.Equal(new[] { "Bob", null }, rows[1]);

            // The connection dialog lists databases through the same class.
            MySqlDataSource query = new MySqlDataSource(MySqlConnection());
            // The reader runs the database-list query from R rather than reading a table, and that
            // list must include the database the connection uses.
            query.ExecuteReader(R.MySql_GetDBName, true);
            List<string> databases = new List<string>();
            while (query.Read())
            {
                databases.Add((string)query.Value(0));
            }
            Assert.Contains(query.Database, databases);
        }

        [Fact]
        public void OdbcTable()
        {
            string table = "readers_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            OdbcDataSource target = new OdbcDataSource(OdbcConnection());
            Export(target, table);

            // The reader is built from the type name alone, empty. SetCurrentField then hands it
            // the exported target's description, table included.
            IMapperDataSource source = SourceFactory.CreateSourceByName(DataSourceType.Odbc.ToString());
            ExportTarget saved = target.GetCurrentField();
            saved.DataType = table;
            source.SetCurrentField(saved);
            List<string> names;
            List<string[]> rows = ReadAll(source, table, out names);
            Assert.Equal(new[] { "Name", "Age" }, names);
            Assert.Equal(new[] { "Bob", null }, rows[1]);
        }

        [Fact]
        public void AccessTablesAndColumnNames()
        {
            // test/fruit.mdb of the npm package mdb 0.1.0, which .ci/run fetches.
            string file = Environment.GetEnvironmentVariable("APP_TEST_MDB");
            IMapperDataSource source = SourceFactory.OpenSource(file);
            Assert.IsType<clsAccess>(source);
            System.Data.DataTable tables = source.GetTables();
            // The file holds five tables, and the second row of the table list names "Fruit Salad"
            // in the UiText.dV() column.
            Assert.Equal(5, tables.Rows.Count);
            Assert.Equal("Fruit Salad", tables.Rows[1][UiText.dV()]);

            // Rebuilt from its saved description, as a chosen table is.
            ExportTarget saved = source.GetCurrentField();
            saved.DataType = "Fruit";
            List<string> names;
            List<string[]> rows = ReadAll(SourceFactory.CreateSourceFor(saved), "Fruit", out names);
            // Only the first three columns are compared.
            Assert.Equal(new[] { "Fruit", "Fiber", "Fat" }, names.GetRange(0, 3));
            Assert.Equal(new[] { "Apple", "2", "0" }, new List<string>(rows[0]).GetRange(0, 3));
        }

        [Fact]
        public void BadPathAndMissingSheet()
        {
            // A missing file fails when the reader opens it.
            IMapperDataSource csv = SourceFactory.OpenSource(PathOf("missing.csv"));
            // Opening does not touch the missing file; the failure comes only when the table is
            // selected.
            Assert.Throws<FileNotFoundException>(() => csv.SetFieldSelected(csv.GetCurrentField(), true));
            // A missing workbook (a new export target) has no sheets to read.
            Assert.Equal(0, SourceFactory.OpenSource(PathOf("missing.xlsx")).GetTables().Rows.Count);

            // An .xls workbook lists its sheets; choosing one it lacks is refused.
            string xls = PathOf("one.xls");
            Export(new NET10Excel(xls), "Only");
            IMapperDataSource book = SourceFactory.OpenSource(xls);
            Assert.Equal("Only", book.GetTables().Rows[0][UiText.dV()]);
            ExportTarget target = book.GetCurrentField();
            target.DataType = "Absent";
            // For .xls, an unknown sheet throws ArgumentException. The .xlsx reader below instead
            // selects nothing.
            Assert.Throws<ArgumentException>(() => book.SetFieldSelected(target, true));

            // An unknown .xlsx sheet selects nothing, so no fields are built.
            string xlsx = PathOf("one.xlsx");
            WorkbookWriter writer = new WorkbookWriter(xlsx, () => new NPOI.XSSF.UserModel.XSSFWorkbook(), s => new NPOI.XSSF.UserModel.XSSFWorkbook(s));
            writer.Open("Only", ExportFields(), true, true);
            writer.Save();
            IMapperDataSource sheetReader = SourceFactory.OpenSource(xlsx);
            ExportTarget sheet = sheetReader.GetCurrentField();
            sheet.DataType = "Absent";
            sheetReader.SetFieldSelected(sheet, true);
            Assert.Equal(0, sheetReader.Fields.RecordCount);

            // Names round-trip through ParseSourceType, Access 2007 included.
            Assert.Equal(DataSourceType.Access2007, SourceFactory.ParseSourceType(new clsAccess2007().SourceName));
            // Detection needs no file on disk, since x.DBF does not exist, and the uppercase
            // extension still maps to DBase.
            Assert.Equal(DataSourceType.DBase, SourceFactory.DetectSourceType(PathOf("x.DBF")));
        }
    }
}
