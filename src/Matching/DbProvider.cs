/*
 * Wraps an ADO.NET database behind the import and export interfaces. On import, a table or query
 * is opened on its own connection with a data reader. The field list can be rebuilt from the
 * result's columns, and Read and Value walk the rows until the reader closes itself at the end. On
 * export, CreateTable, UpdateTable or CascadeUpdateTable open one writing connection, with a
 * transaction where the driver allows it, and record the target table and update mode.
 * MapFieldValues then sends each row as a parameterized INSERT or UPDATE keyed on the primary key
 * columns, and CommitMapping commits and releases it. Subclasses supply connections, commands and
 * adapters, and may override quoting, parameter markers and column type names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using App.Index;
using ColumnMapping;

namespace Matching
{
    /// <summary>
    /// ADO.NET base of the database sources (SQL Server, OLE DB, ODBC, MySQL, DB2, Access). The
    /// import side lists tables, selects one and reads its rows; the export side creates or fills
    /// a table with the mapped fields. Subclasses supply the connection, command and adapter.
    /// </summary>
    public abstract class DbProvider : IMapperDataSource, IDataSource, IFieldsProvider, IDisposable
    {
        /// <summary>Connection string builder of the source.</summary>
        protected DbConnectionStringBuilder bob;

        /// <summary>The connection GetConnection last handed out.</summary>
        protected DbConnection boa;

        /// <summary>Primary key column names filled by LoadPrimaryKeys.</summary>
        protected List<string> bnz = new List<string>();

        protected List<string> defaultCollations = new List<string>();

        /// <summary>
        /// One field list serves both sides: OpenReader rebuilds it from result columns, and
        /// GetCurrentField and SetCurrentField carry it in and out of an ExportTarget.
        /// </summary>
        private readonly FieldCollection fields = new FieldCollection();
        private int dataSourceId;
        private string tableName = string.Empty;
        private string queryText = string.Empty;
        /// <summary>
        /// Only carried through GetCurrentField and SetCurrentField; nothing else here reads it.
        /// </summary>
        private bool hasHeader;

        // reader state
        private DbConnection readConnection;
        /// <summary>
        /// Non-null only between OpenReader and the end of the rows (or CloseReader); Read and
        /// FieldCount test it.
        /// </summary>
        private DbDataReader reader;

        // export state
        private DbConnection writeConnection;
        /// <summary>
        /// Null when no writer is open, or when the driver refused BeginTransaction; writer
        /// commands then run with a null transaction.
        /// </summary>
        private DbTransaction writeTransaction;
        /// <summary>
        /// Null until a mapping method runs; MapFieldValues then falls back to its fieldName
        /// argument.
        /// </summary>
        private string mappedTable;
        private UpdateMode updateMode = UpdateMode.Insert;

        /// <summary>
        /// Insert always adds the row; UpdateOnly updates by key and never adds; UpdateOrInsert
        /// adds the row only when the update touched zero rows.
        /// </summary>
        private enum UpdateMode
        {
            Insert,
            UpdateOnly,
            UpdateOrInsert
        }

        protected DbProvider()
        {
        }

        /// <summary>Same builder as bob, under the name the SQL Server provider uses.</summary>
        protected DbConnectionStringBuilder dbStrConnBuilder
        {
            get { return this.bob; }
            set { this.bob = value; }
        }

        #region connection

        /// <summary>A new connection the caller owns, of the provider's own connection type.</summary>
        public abstract DbConnection CreateConnection();

        /// <summary>
        /// Each call replaces boa, and Close releases only the connection stored here, so the
        /// caller owns any connection an earlier call returned.
        /// </summary>
        public virtual DbConnection GetConnection()
        {
            this.boa = this.CreateConnection();
            return this.boa;
        }

        protected abstract DbCommand CreateCommand(string commandText, DbConnection connection);

        protected abstract DbDataAdapter CreateDataAdapter();

        /// <summary>
        /// Every connection this class opens for queries, reading and writing ends here; a null
        /// connection is ignored.
        /// </summary>
        internal virtual void ReleaseConnection(DbConnection connection)
        {
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
            }
        }

        /// <summary>
        /// The getter tolerates a missing builder, but the setter writes to bob directly, so a
        /// builder must exist first.
        /// </summary>
        public string ConnectionString
        {
            get { return this.bob == null ? string.Empty : this.bob.ToString(); }
            set { this.bob.ConnectionString = value; }
        }

        /// <summary>The DataSourceType name of the provider; Odbc where a provider names none.</summary>
        public virtual string ProviderName
        {
            get { return DataSourceType.Odbc.ToString(); }
        }

        /// <summary>The database named in the connection string, empty when none is.</summary>
        public virtual string Database
        {
            get
            {
                object value;
                // "Database" is tried before "Initial Catalog"; e.g. "Server=x;Initial
                // Catalog=Sales" yields "Sales", and a string with neither key yields empty.
                if (this.bob != null && (this.bob.TryGetValue("Database", out value) || this.bob.TryGetValue("Initial Catalog", out value)))
                {
                    return Convert.ToString(value);
                }
                return string.Empty;
            }
            set
            {
                this.bob["Database"] = value;
            }
        }

        /// <summary>
        /// Reader first, then the writer with a rollback, so rows not yet committed through
        /// CommitMapping are discarded; last comes the connection GetConnection handed out.
        /// </summary>
        public virtual void Close()
        {
            this.CloseReader();
            this.CloseWriter(false);
            if (this.boa != null)
            {
                this.ReleaseConnection(this.boa);
                this.boa = null;
            }
        }

        public void Dispose()
        {
            this.Close();
        }

        #endregion

        #region helpers for subclasses

        /// <summary>Reports a provider error; the caller goes on with what it has.</summary>
        protected void A(Exception exp)
        {
            // Only the latest error is kept; each call overwrites LastError.
            this.LastError = exp;
            System.Diagnostics.Trace.WriteLine(exp.Message);
        }

        public Exception LastError { get; private set; }

        /// <summary>
        /// Table filter for GetTables: system tables (Access MSys*, SQL Server sys*, dtproperties)
        /// and temporary names are left out.
        /// </summary>
        protected bool a(string tableName)
        {
            // Empty or null names return false, so they are filtered out. Matching is by prefix on
            // the lowered name: "MSysObjects" and "~TMP1" are dropped, and so is any user table
            // whose name starts with "sys", e.g. "SystemLog".
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            string lower = tableName.ToLowerInvariant();
            return !(lower.StartsWith("msys") || lower.StartsWith("~") || lower.StartsWith("sys") || lower == "dtproperties");
        }

        /// <summary>Runs one statement on the given (open) connection.</summary>
        public void a(string sql, DbConnection connection)
        {
            // The connection must already be open; only the command is disposed here, and the
            // connection stays open for the caller.
            using (DbCommand command = this.CreateCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
        }

        protected DataTable QueryDB(string query)
        {
            return this.QueryDB(query, false);
        }

        /// <summary>
        /// Fills a table with the result of the query. With ignoreErrors a failing query gives an
        /// empty table instead of throwing.
        /// </summary>
        protected DataTable QueryDB(string query, bool ignoreErrors)
        {
            // Each call opens and releases its own connection, so it does not disturb an open
            // reader or writer.
            DataTable table = new DataTable();
            DbConnection connection = this.CreateConnection();
            try
            {
                connection.Open();
                using (DbCommand command = this.CreateCommand(query, connection))
                {
                    DbDataAdapter adapter = this.CreateDataAdapter();
                    adapter.SelectCommand = command;
                    adapter.Fill(table);
                }
            }
            catch (Exception exp)
            {
                if (!ignoreErrors)
                {
                    // The rethrow keeps the original stack; the finally block still releases the
                    // connection.
                    throw;
                }
                this.A(exp);
            }
            finally
            {
                this.ReleaseConnection(connection);
            }
            return table;
        }

        /// <summary>The names of the tables the source has, as in GetTables.</summary>
        protected List<string> tableNames = new List<string>();

        /// <summary>
        /// Names come from GetTables, so the system-table filter applies here too.
        /// </summary>
        protected virtual void LoadTableNames(string database, string schemaName)
        {
            this.tableNames.Clear();
            DataTable tables = this.GetTables();
            if (tables != null)
            {
                foreach (DataRow row in tables.Rows)
                {
                    // A row is kept when no schema filter is given, when the schema column is
                    // missing or null, or when it equals schemaName exactly (case-sensitive). E.g.
                    // with "dbo", rows of schema "dbo" are kept and rows of schema "sales" are
                    // dropped.
                    if (schemaName == null || !tables.Columns.Contains(UiText.du()) || row[UiText.du()] == DBNull.Value
                        || string.IsNullOrEmpty(schemaName) || (string)row[UiText.du()] == schemaName)
                    {
                        this.tableNames.Add(Convert.ToString(row[UiText.dV()]));
                    }
                }
            }
        }

        /// <summary>Reads the key columns of the table from the adapter's schema.</summary>
        protected virtual void LoadPrimaryKeys(string schemaName, string tableName)
        {
            // FillSchema with SchemaType.Source asks the provider for key information without
            // fetching rows.
            DbConnection connection = this.CreateConnection();
            try
            {
                connection.Open();
                DataTable schema = new DataTable();
                DbDataAdapter adapter = this.CreateDataAdapter();
                adapter.SelectCommand = this.CreateCommand("SELECT * FROM " + this.QuoteName(tableName), connection);
                adapter.FillSchema(schema, SchemaType.Source);
                // The list is cleared only after FillSchema succeeds, so on a DbException the keys
                // of the previous table remain; other exception types propagate after the
                // connection is released.
                this.bnz.Clear();
                foreach (DataColumn column in schema.PrimaryKey)
                {
                    this.bnz.Add(column.ColumnName);
                }
            }
            catch (DbException exp)
            {
                this.A(exp);
            }
            finally
            {
                this.ReleaseConnection(connection);
            }
        }

        protected virtual string FormatDate(DateTime dateTime)
        {
            // Invariant culture and a fixed pattern keep the text independent of the machine's
            // locale: 24-hour clock, seconds precision.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>Quotes a table or column name for this provider's SQL.</summary>
        protected virtual string QuoteName(string name)
        {
            // Embedded quotes are doubled, e.g. my"tab becomes "my""tab".
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Parameter marker for the index-th value of a statement.</summary>
        protected virtual string ParameterMarker(int index)
        {
            // A positional "?" marker means the order parameters are added must match the order of
            // markers in the SQL; AddParameter relies on this.
            return "?";
        }

        /// <summary>The SQL column type for values of the given .NET type and text length.</summary>
        protected virtual string SqlType(Type type, int length)
        {
            // In CreateTable the length comes from the field's GetSortOrder. Examples: a string of
            // length 0 gives VARCHAR(1), length 5000 gives TEXT, and byte[] stays VARBINARY at any
            // length. Unlisted types such as Guid or TimeSpan fall through to text columns.
            if (type == typeof(bool)) return "BIT";
            if (type == typeof(byte) || type == typeof(short)) return "SMALLINT";
            if (type == typeof(int)) return "INT";
            if (type == typeof(long)) return "BIGINT";
            if (type == typeof(float) || type == typeof(double)) return "FLOAT";
            if (type == typeof(decimal)) return "DECIMAL(28,8)";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(byte[])) return "VARBINARY(" + Math.Max(1, length) + ")";
            return length > 4000 ? "TEXT" : "VARCHAR(" + Math.Max(1, length) + ")";
        }

        #endregion

        #region converter

        /// <summary>
        /// Converts a cell value to the column type of a DataTable: null, DBNull and blank text
        /// become DBNull, as does a value that does not convert.
        /// </summary>
        public static object A(object value, Type type)
        {
            // Checks run in order: null, then a value already of the type, then string targets,
            // blank text, and special parsers. Examples: ("  ", int) gives DBNull; ("1", bool)
            // gives true; ("yes", bool) fails in ChangeType and gives DBNull; ("300", byte)
            // overflows and gives DBNull. Exceptions other than the three caught types propagate.
            if (value == null || value == DBNull.Value)
            {
                return DBNull.Value;
            }
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value))
            {
                return value;
            }
            // Current culture applies, so 1.5 becomes "1,5" under a comma-decimal culture. A blank
            // string kept as a string target stays blank rather than DBNull.
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            string text = value as string;
            if (text != null && text.Trim().Length == 0)
            {
                return DBNull.Value;
            }
            try
            {
                // "1" and "0" are handled here because Convert.ChangeType accepts only "True" and
                // "False" for bool.
                if (type == typeof(bool) && text != null)
                {
                    string t = text.Trim();
                    if (t == "1") return true;
                    if (t == "0") return false;
                }
                if (type == typeof(Guid))
                {
                    // A malformed Guid text throws FormatException and so yields DBNull.
                    return new Guid(Convert.ToString(value));
                }
                if (type == typeof(TimeSpan))
                {
                    return TimeSpan.Parse(Convert.ToString(value), CultureInfo.CurrentCulture);
                }
                return Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                return DBNull.Value;
            }
            catch (InvalidCastException)
            {
                return DBNull.Value;
            }
            catch (OverflowException)
            {
                return DBNull.Value;
            }
        }

        #endregion

        #region tables

        /// <summary>
        /// The tables of the source with a name (UiText.dV) and schema (UiText.du) column, as
        /// SpreadsheetDataReader lists its sheets.
        /// </summary>
        public virtual DataTable GetTables()
        {
            // Errors while listing are recorded through A rather than thrown, so callers always
            // get a table with the two columns, possibly empty or partly filled.
            DataTable result = new DataTable(UiText.dw());
            result.Columns.Add(new DataColumn(UiText.dV(), typeof(string)));
            result.Columns.Add(new DataColumn(UiText.du(), typeof(string)));
            DbConnection connection = this.CreateConnection();
            try
            {
                connection.Open();
                // Column names of the "Tables" schema collection differ between providers, hence
                // the lookups that tolerate a missing column.
                DataTable schema = connection.GetSchema("Tables");
                foreach (DataRow row in schema.Rows)
                {
                    string name = SchemaValue(row, "TABLE_NAME");
                    string type = SchemaValue(row, "TABLE_TYPE");
                    // Rows whose type mentions neither TABLE nor VIEW are skipped (e.g.
                    // "SYNONYM"), while a row without a type column passes.
                    if (type != null && type.IndexOf("TABLE", StringComparison.OrdinalIgnoreCase) < 0 && type.IndexOf("VIEW", StringComparison.OrdinalIgnoreCase) < 0)
                    {
                        continue;
                    }
                    // Drops "SYSTEM TABLE" and "SYSTEM VIEW" types before the name filter runs.
                    if (type != null && type.IndexOf("SYSTEM", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        continue;
                    }
                    if (!this.a(name))
                    {
                        continue;
                    }
                    DataRow newRow = result.NewRow();
                    newRow[UiText.dV()] = name;
                    // ODBC reports the schema as TABLE_SCHEM, other providers as TABLE_SCHEMA;
                    // when neither is present the cell holds an empty string.
                    newRow[UiText.du()] = SchemaValue(row, "TABLE_SCHEM") ?? SchemaValue(row, "TABLE_SCHEMA") ?? string.Empty;
                    result.Rows.Add(newRow);
                }
            }
            catch (Exception exp)
            {
                this.A(exp);
            }
            finally
            {
                this.ReleaseConnection(connection);
            }
            return result;
        }

        /// <summary>
        /// Returns null rather than an empty string, so the ?? chain in GetTables can fall through
        /// to the next column.
        /// </summary>
        private static string SchemaValue(DataRow row, string column)
        {
            if (!row.Table.Columns.Contains(column) || row[column] == DBNull.Value)
            {
                return null;
            }
            return Convert.ToString(row[column]);
        }

        /// <summary>The views of the source.</summary>
        public virtual DataTable GetSchemaTable()
        {
            // Unlike GetTables, errors here propagate; the finally block still releases the
            // connection after the returned table has been filled.
            DbConnection connection = this.CreateConnection();
            try
            {
                connection.Open();
                return connection.GetSchema("Views");
            }
            finally
            {
                this.ReleaseConnection(connection);
            }
        }

        public bool TableExists(string table, string provider)
        {
            // Each call lists all tables over a fresh connection. The comparison ignores case and
            // schema, so a same-named table in any schema counts, and a failed listing reads as
            // "does not exist".
            string name = TargetTable(table, provider);
            DataTable tables = this.GetTables();
            foreach (DataRow row in tables.Rows)
            {
                if (string.Equals(Convert.ToString(row[UiText.dV()]), name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The table a transfer writes to: the target name, else the selected table.</summary>
        private static string TargetTable(string table, string provider)
        {
            // A non-empty provider wins: ("Orders", "") gives "Orders", and ("Orders", "Orders2")
            // gives "Orders2".
            return string.IsNullOrEmpty(provider) ? table : provider;
        }

        #endregion

        #region import side

        public FieldCollection Fields
        {
            get { return this.fields; }
        }

        public int DataSourceId
        {
            get { return this.dataSourceId; }
            set { this.dataSourceId = value; }
        }

        /// <summary>
        /// The same selected table is returned for any recordsetId.
        /// </summary>
        public string GetDataSourceName(int recordsetId)
        {
            return this.tableName;
        }

        /// <summary>
        /// The DataSourceType name, so that SourceFactory.ParseSourceType rebuilds this provider.
        /// </summary>
        public virtual string SourceName
        {
            // The setter discards its value, so the name always follows ProviderName.
            get { return this.ProviderName; }
            set { }
        }

        public virtual string SourceTitle
        {
            get { return this.Database; }
        }

        /// <summary>The selected table.</summary>
        public string TableName
        {
            get { return this.tableName; }
        }

        public ExportTarget GetCurrentField()
        {
            // State travels in ExportTarget slots whose names differ from their contents: Prefix
            // holds the connection string, DataType the table and DefaultValue the query.
            // SetCurrentField reads those same slots back but not Suffix or ReplaceText.
            return new ExportTarget
            {
                Position = this.DataSourceId,
                Name = this.SourceName,
                Prefix = this.ConnectionString,
                Suffix = this.Database,
                DataType = this.tableName,
                ReplaceText = this.SourceTitle,
                DefaultValue = this.queryText,
                Table = this.Fields.byf(),
                HasHeader = this.hasHeader
            };
        }

        public void SetCurrentField(ExportTarget target)
        {
            this.dataSourceId = target.Position;
            // An empty Prefix keeps the current connection string; otherwise bob must exist.
            if (!string.IsNullOrEmpty(target.Prefix))
            {
                this.bob.ConnectionString = target.Prefix;
            }
            this.tableName = target.DataType ?? string.Empty;
            this.queryText = target.DefaultValue ?? string.Empty;
            this.hasHeader = target.HasHeader;
            if (target.Table != null)
            {
                this.Fields.A(target.Table);
            }
        }

        /// <summary>
        /// Selects the table named by target.DataType. With rebuildFields the field list is
        /// rebuilt from the table's columns, and the reader is positioned before its first row.
        /// </summary>
        public void SetFieldSelected(ExportTarget target, bool rebuildFields)
        {
            // A null DataType becomes an empty table name, and the SELECT is sent as built.
            this.tableName = target.DataType ?? string.Empty;
            this.OpenReader(this.SelectText(), rebuildFields);
        }

        protected virtual string SelectText()
        {
            // E.g. table Orders gives SELECT * FROM "Orders" with the default quoting.
            return "SELECT * FROM " + this.QuoteName(this.tableName);
        }

        /// <summary>
        /// Runs the query; an empty query reads the selected table. With showIndexField the field
        /// list is rebuilt from the result's columns.
        /// </summary>
        public void ExecuteReader(string query, bool showIndexField)
        {
            this.OpenReader(string.IsNullOrEmpty(query) ? this.SelectText() : query, showIndexField);
        }

        /// <summary>
        /// Any earlier reader is closed first, so at most one is open. The connection stays open
        /// for the reader's whole life. If Open or ExecuteReader throws, readConnection stays
        /// assigned and the next CloseReader releases it.
        /// </summary>
        private void OpenReader(string sql, bool rebuildFields)
        {
            this.CloseReader();
            this.readConnection = this.CreateConnection();
            this.readConnection.Open();
            DbCommand command = this.CreateCommand(sql, this.readConnection);
            this.reader = command.ExecuteReader();
            // An empty field list forces a rebuild, so the first open always yields fields even
            // when the flag is false.
            if (rebuildFields || this.Fields.RecordCount == 0)
            {
                this.Fields.D();
                List<string> names = this.ColumnNames(this.reader, sql);
                // One field per result column, in ordinal order. Names come from ColumnNames, so
                // overrides can rename them; that list must hold at least FieldCount entries.
                for (int i = 0; i < this.reader.FieldCount; i++)
                {
                    MatchField field = new MatchField();
                    field.Name = names[i];
                    field.SetValueType(this.reader.GetFieldType(i));
                    this.Fields.A(field);
                }
            }
        }

        /// <summary>The names of the columns the reader of sql returns.</summary>
        protected virtual List<string> ColumnNames(DbDataReader reader, string sql)
        {
            // The base uses only the reader; sql is there for overrides.
            List<string> names = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                names.Add(reader.GetName(i));
            }
            return names;
        }

        private void CloseReader()
        {
            // The reader is disposed before its connection is released, because a reader needs its
            // connection until it is done.
            if (this.reader != null)
            {
                // OdbcDataReader.Close throws where the driver refuses SQLMoreResults (MDBTools); Dispose does not.
                this.reader.Dispose();
                this.reader = null;
            }
            if (this.readConnection != null)
            {
                this.ReleaseConnection(this.readConnection);
                this.readConnection = null;
            }
        }

        public void MarkFieldsForRead()
        {
            this.Fields.A(false);
        }

        /// <summary>
        /// At the end of the rows the reader and its connection are released at once, so later
        /// calls also return false and FieldCount falls back to the field list.
        /// </summary>
        public bool Read()
        {
            if (this.reader == null)
            {
                return false;
            }
            if (this.reader.Read())
            {
                return true;
            }
            this.CloseReader();
            return false;
        }

        public int FieldCount
        {
            get { return this.reader != null ? this.reader.FieldCount : this.Fields.RecordCount; }
        }

        public object Value(int columnNumber)
        {
            // Valid only after Read returned true; once Read returned false the reader is null.
            return this.reader.GetValue(columnNumber);
        }

        #endregion

        #region export side

        /// <summary>Forgets the mapping of an earlier transfer and closes its connection.</summary>
        public void ResetMapping()
        {
            // Uncommitted rows of the earlier transfer are rolled back, not committed.
            this.CloseReader();
            this.CloseWriter(false);
            this.mappedTable = null;
            this.updateMode = UpdateMode.Insert;
        }

        /// <summary>
        /// Maps the fields onto the table targetName (or sourceName when that is empty). The table
        /// is created when it is missing, and dropped and created anew when overwrite is set.
        /// </summary>
        public bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            // Returns true whenever CreateTable returns; its exceptions reach the caller.
            // sourceName and targetName go to CreateTable's table and provider.
            this.CreateTable(sourceName, targetName, fields, overwrite);
            return true;
        }

        /// <summary>
        /// Creates the export table with one column per field. With createNew an existing table of
        /// that name is dropped first; without it an existing table is kept and filled.
        /// </summary>
        public void CreateTable(string table, string provider, List<MatchField> fields, bool createNew)
        {
            // Existence is checked over a separate connection before the writer opens. The DROP
            // and CREATE then run through the writer's transaction where there is one.
            string name = TargetTable(table, provider);
            bool exists = this.TableExists(table, provider);
            this.OpenWriter();
            if (exists && createNew)
            {
                this.Execute("DROP TABLE " + this.QuoteName(name));
                exists = false;
            }
            if (!exists)
            {
                StringBuilder sql = new StringBuilder();
                sql.Append("CREATE TABLE ").Append(this.QuoteName(name)).Append(" (");
                for (int i = 0; i < fields.Count; i++)
                {
                    if (i > 0)
                    {
                        sql.Append(", ");
                    }
                    // E.g. fields Name (string, length 50) and Age (int) give CREATE TABLE
                    // "People" ("Name" VARCHAR(50), "Age" INT).
                    sql.Append(this.QuoteName(fields[i].Name)).Append(' ').Append(this.SqlType(fields[i].ValueType, fields[i].GetSortOrder()));
                }
                sql.Append(")");
                this.Execute(sql.ToString());
            }
            // Insert mode is set whether the table was created or kept, so every later row is
            // added.
            this.SetMapping(name, UpdateMode.Insert);
        }

        /// <summary>Later rows update the rows with the same primary key and add no rows.</summary>
        public void UpdateTable(string table, string provider)
        {
            string name = TargetTable(table, provider);
            // The keys are looked up with Database as the schema name. If none are found,
            // MapFieldValues writes nothing in UpdateOnly mode.
            this.LoadPrimaryKeys(this.Database, name);
            this.OpenWriter();
            this.SetMapping(name, UpdateMode.UpdateOnly);
        }

        /// <summary>Later rows update the rows with the same primary key and add the others.</summary>
        public void CascadeUpdateTable(string table, string provider)
        {
            string name = TargetTable(table, provider);
            // With no keys found, every later row is inserted, because no update is tried.
            this.LoadPrimaryKeys(this.Database, name);
            this.OpenWriter();
            this.SetMapping(name, UpdateMode.UpdateOrInsert);
        }

        private void SetMapping(string table, UpdateMode mode)
        {
            this.mappedTable = table;
            this.updateMode = mode;
        }

        /// <summary>Writes one row of values, in the order of fields, to the mapped table.</summary>
        public void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            // Without an earlier mapping call, fieldName becomes the target table and rows are
            // inserted.
            if (this.mappedTable == null)
            {
                this.SetMapping(fieldName, UpdateMode.Insert);
            }
            // Reuses the open writer; only the first row of a transfer opens a connection and
            // transaction.
            this.OpenWriter();
            List<string> columns = new List<string>();
            foreach (MatchField field in fields)
            {
                columns.Add(field.Name);
            }
            int updated = 0;
            // Updates need keys; with an empty key list, updated stays 0.
            if (this.updateMode != UpdateMode.Insert && this.bnz.Count > 0)
            {
                updated = this.UpdateRow(columns, values);
            }
            // E.g. UpdateOrInsert where the update matched no row inserts it; UpdateOnly with 0
            // updated adds nothing.
            if (this.updateMode == UpdateMode.Insert || (this.updateMode == UpdateMode.UpdateOrInsert && updated == 0))
            {
                this.InsertRow(columns, values);
            }
        }

        /// <summary>
        /// E.g. columns Id and Name give INSERT INTO "T" ("Id", "Name") VALUES (?, ?), with
        /// parameters p0 and p1. Values beyond the columns are ignored, and missing ones become
        /// DBNull.
        /// </summary>
        private void InsertRow(List<string> columns, List<object> values)
        {
            StringBuilder sql = new StringBuilder();
            StringBuilder marks = new StringBuilder();
            sql.Append("INSERT INTO ").Append(this.QuoteName(this.mappedTable)).Append(" (");
            for (int i = 0; i < columns.Count; i++)
            {
                if (i > 0)
                {
                    sql.Append(", ");
                    marks.Append(", ");
                }
                sql.Append(this.QuoteName(columns[i]));
                marks.Append(this.ParameterMarker(i));
            }
            sql.Append(") VALUES (").Append(marks).Append(")");
            using (DbCommand command = this.WriterCommand(sql.ToString()))
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    this.AddParameter(command, i, i < values.Count ? values[i] : null);
                }
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// SET parameters come before WHERE parameters, matching marker order. E.g. key Id with
        /// columns Id, Name, City and values 7, "Ann", "Oslo" gives UPDATE "T" SET "Name" = ?,
        /// "City" = ? WHERE "Id" = ? with args "Ann", "Oslo", 7. The result is the affected row
        /// count.
        /// </summary>
        private int UpdateRow(List<string> columns, List<object> values)
        {
            StringBuilder sql = new StringBuilder();
            List<object> args = new List<object>();
            sql.Append("UPDATE ").Append(this.QuoteName(this.mappedTable)).Append(" SET ");
            bool first = true;
            for (int i = 0; i < columns.Count; i++)
            {
                if (this.IsKey(columns[i]))
                {
                    continue;
                }
                if (!first)
                {
                    sql.Append(", ");
                }
                first = false;
                sql.Append(this.QuoteName(columns[i])).Append(" = ").Append(this.ParameterMarker(args.Count));
                args.Add(i < values.Count ? values[i] : null);
            }
            // When every column is a key there is nothing to set; 0 is returned without running
            // SQL, so UpdateOrInsert inserts.
            if (first)
            {
                return 0;
            }
            sql.Append(" WHERE ");
            bool firstKey = true;
            foreach (string key in this.bnz)
            {
                int index = columns.FindIndex(c => string.Equals(c, key, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    // A key column missing from the row makes the WHERE unbuildable; 0 is returned
                    // without running SQL, after the SET part was already built.
                    return 0;
                }
                if (!firstKey)
                {
                    sql.Append(" AND ");
                }
                firstKey = false;
                sql.Append(this.QuoteName(key)).Append(" = ").Append(this.ParameterMarker(args.Count));
                args.Add(index < values.Count ? values[index] : null);
            }
            using (DbCommand command = this.WriterCommand(sql.ToString()))
            {
                for (int i = 0; i < args.Count; i++)
                {
                    this.AddParameter(command, i, args[i]);
                }
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Key names match case-insensitively, as in the WHERE lookup.
        /// </summary>
        private bool IsKey(string column)
        {
            foreach (string key in this.bnz)
            {
                if (string.Equals(key, column, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        private void AddParameter(DbCommand command, int index, object value)
        {
            DbParameter parameter = command.CreateParameter();
            // "?" markers get names p0, p1 and so on, and any other marker is used as the name
            // itself. The provider infers the type from the value, and null is sent as DBNull.
            parameter.ParameterName = this.ParameterMarker(index) == "?" ? "p" + index : this.ParameterMarker(index);
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>Commits the rows written since the last commit and closes the connection.</summary>
        public void CommitMapping()
        {
            // Without a transaction the rows were already written one by one, and this only
            // releases the connection. The next write opens a fresh connection and transaction.
            this.CloseReader();
            this.CloseWriter(true);
        }

        private void OpenWriter()
        {
            // Opens only once per transfer; later calls reuse the connection and transaction until
            // CloseWriter.
            if (this.writeConnection == null)
            {
                this.writeConnection = this.CreateConnection();
                this.writeConnection.Open();
                try
                {
                    this.writeTransaction = this.writeConnection.BeginTransaction();
                }
                catch (Exception exp)
                {
                    // Drivers without transactions (mdbtools, dBase ODBC) write row by row.
                    this.A(exp);
                    // The connection stays open, and commands run with a null transaction.
                    this.writeTransaction = null;
                }
            }
        }

        private void CloseWriter(bool commit)
        {
            // The transaction ends before its connection is released.
            if (this.writeTransaction != null)
            {
                if (commit)
                {
                    this.writeTransaction.Commit();
                }
                else
                {
                    this.writeTransaction.Rollback();
                }
                this.writeTransaction = null;
            }
            if (this.writeConnection != null)
            {
                this.ReleaseConnection(this.writeConnection);
                this.writeConnection = null;
            }
        }

        private DbCommand WriterCommand(string sql)
        {
            DbCommand command = this.CreateCommand(sql, this.writeConnection);
            // Commands must carry the pending transaction; some providers refuse a command on a
            // connection that has one when this is not set. Requires OpenWriter to have run.
            command.Transaction = this.writeTransaction;
            return command;
        }

        /// <summary>
        /// Uses the writer's connection and transaction, unlike the public a(sql, connection),
        /// which takes any open connection.
        /// </summary>
        private void Execute(string sql)
        {
            using (DbCommand command = this.WriterCommand(sql))
            {
                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
