/*
 * Reads tables from, and exports to, a database reached through an ODBC driver, with its
 * connection string held in the builder bob that both constructors set up. The base DbProvider
 * builds its connections, commands and adapters through the ODBC overrides here. QuoteName opens
 * one connection on its first call to learn the driver's identifier quotes, then reuses them.
 * GetTables keeps the base listing unless it came back empty with an error recorded, and then
 * queries INFORMATION_SCHEMA instead.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using ColumnMapping;
using Matching;

namespace App.Index
{
    /// <summary>
    /// Source and export target reached through an ODBC driver (System.Data.Odbc); the connection
    /// string names the driver or DSN.
    /// </summary>
    public class OdbcDataSource : DbProvider
    {
        public OdbcDataSource()
        {
            this.bob = new OdbcConnectionStringBuilder();
        }

        public OdbcDataSource(string connectionString)
        {
            this.bob = new OdbcConnectionStringBuilder(connectionString);
        }

        public override DbConnection CreateConnection()
        {
            return new OdbcConnection(this.bob.ToString());
        }

        protected override DbCommand CreateCommand(string commandText, DbConnection connection)
        {
            // The as-cast turns a connection from another provider into null rather than throwing.
            return new OdbcCommand(commandText, connection as OdbcConnection);
        }

        protected override DbDataAdapter CreateDataAdapter()
        {
            return new OdbcDataAdapter();
        }

        /// <summary>
        /// Both are null until the first QuoteName call sets them together; a null prefix means the
        /// quotes are not known yet.
        /// </summary>
        private string quotePrefix;
        private string quoteSuffix;

        /// <summary>
        /// Quotes with the identifier quote the driver reports (a backquote for MySQL, brackets
        /// or double quotes elsewhere).
        /// </summary>
        protected override string QuoteName(string name)
        {
            if (this.quotePrefix == null)
            {
                OdbcConnection connection = this.CreateConnection() as OdbcConnection;
                try
                {
                    connection.Open();
                    // The driver quotes the placeholder "x", and the text on each side of it gives
                    // the quotes: "[x]" yields "[" and "]", and "`x`" yields a backquote on both
                    // sides.
                    string quoted = new OdbcCommandBuilder().QuoteIdentifier("x", connection);
                    int at = quoted.IndexOf('x');
                    this.quotePrefix = quoted.Substring(0, at);
                    this.quoteSuffix = quoted.Substring(at + 1);
                }
                finally
                {
                    // Runs even when Open fails; the prefix then stays null, so the next call
                    // tries again.
                    this.ReleaseConnection(connection);
                }
            }
            // A driver with no identifier quote returns a bare "x", which leaves an empty prefix,
            // so names go out unquoted.
            if (this.quotePrefix.Length == 0)
            {
                return name;
            }
            // A closing quote inside the name is doubled, so with brackets "a]b" becomes "[a]]b]".
            return this.quotePrefix + name.Replace(this.quoteSuffix, this.quoteSuffix + this.quoteSuffix) + this.quoteSuffix;
        }

        /// <summary>
        /// Mono's ODBC has no GetSchema (its metadata file is missing), so when that fails the tables
        /// come from the standard INFORMATION_SCHEMA.TABLES of the current database.
        /// </summary>
        public override DataTable GetTables()
        {
            DataTable result = base.GetTables();
            if (result.Rows.Count > 0 || this.LastError == null)
            {
                return result;
            }
            OdbcConnection connection = this.CreateConnection() as OdbcConnection;
            try
            {
                connection.Open();
                using (OdbcCommand command = new OdbcCommand("SELECT TABLE_NAME, TABLE_SCHEMA FROM INFORMATION_SCHEMA.TABLES WHERE (TABLE_SCHEMA = ? OR TABLE_CATALOG = ?) AND TABLE_TYPE IN ('BASE TABLE', 'VIEW') AND TABLE_SCHEMA NOT IN ('information_schema', 'pg_catalog')", connection))
                {
                    // ODBC parameters bind by position, not by name; the database name fills both
                    // places so rows match whether the driver reports it as schema or catalog.
                    command.Parameters.AddWithValue("@schema", connection.Database);
                    command.Parameters.AddWithValue("@catalog", connection.Database);
                    using (OdbcDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (this.a(reader.GetString(0)))
                            {
                                result.Rows.Add(reader.GetString(0), reader.GetString(1));
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors go to A, and the rows added before the failure are still returned.
                this.A(exp);
            }
            finally
            {
                this.ReleaseConnection(connection);
            }
            return result;
        }

        public override string ProviderName
        {
            get { return DataSourceType.Odbc.ToString(); }
        }
    }
}
