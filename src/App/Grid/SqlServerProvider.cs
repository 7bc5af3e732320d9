/*
 * Supplies the SQL Server specifics for the shared DbProvider base. It builds SqlClient
 * connections from the connection-string builder held in dbStrConnBuilder, creates commands and
 * data adapters, and formats identifiers, parameter markers and date literals for T-SQL.
 * LoadTableNames gathers the collation names used by one schema's columns into defaultCollations
 * through the base QueryDB. Releasing a connection or closing the provider also empties every
 * SqlClient connection pool in the process.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Matching;
using ColumnMapping;

namespace App.Grid
{
    class SqlServerProvider : DbProvider
    {
        /// <summary>
        /// Starts with an empty builder, so a connection created before any settings are filled in
        /// gets an empty connection string.
        /// </summary>
        public SqlServerProvider() : base() 
        {
            dbStrConnBuilder = new SqlConnectionStringBuilder();
        }
        /// <summary>
        /// The builder parses the text at once, so a badly formed connection string fails here
        /// rather than at CreateConnection.
        /// </summary>
        public SqlServerProvider(string ConnString) : base()
        {
            dbStrConnBuilder = new SqlConnectionStringBuilder(ConnString);
        }
        public override System.Data.Common.DbConnection CreateConnection()
        {
            // The string is rebuilt from the builder on each call, so builder changes made after
            // construction reach every later connection.
            SqlConnection retVal = new SqlConnection(dbStrConnBuilder.ToString());
            return retVal;
        }
        protected override System.Data.Common.DbCommand CreateCommand(string dbCommand, System.Data.Common.DbConnection dbConnection)
        {
            SqlCommand retVal = new SqlCommand(dbCommand, dbConnection as SqlConnection);
            // A timeout of zero makes SqlClient wait without limit, so long merge queries are
            // never cut off by the command.
            retVal.CommandTimeout = 0;
            return retVal;
        }
        protected override System.Data.Common.DbDataAdapter CreateDataAdapter()
        {
            return new SqlDataAdapter();
        }
        protected override string QuoteName(string name)
        {
            // Closing brackets inside the name are doubled so they cannot end the quoted
            // identifier early: "a]b" becomes "[a]]b]".
            return "[" + name.Replace("]", "]]") + "]";
        }
        protected override string ParameterMarker(int index)
        {
            // Named markers built from the index: index 3 gives "@p3", which callers must pair
            // with parameters of that same name.
            return "@p" + index;
        }
        protected override void LoadTableNames(string database, string schemaName)
        {
            // Despite its name, the query returns collation names. It switches to the database,
            // then groups the schema's columns by COLLATION_NAME to get one row per distinct
            // collation, each formatted as "-- DATABASE DEFAULT [name]".
            string Query = @"USE " + QuoteDatabaseName(database) + @"; SELECT '-- DATABASE DEFAULT ['+COLLATION_NAME+']' FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = '" + EscapeLiteral(schemaName) + "' GROUP BY COLLATION_NAME ";
            DataTable dt = QueryDB( Query, true);
            foreach(DataRow dr in dt.Rows)
            {
                defaultCollations.Add((string)dr[0]);
            }
        }
        private static string QuoteDatabaseName(string database)
        {
            // A null or empty name, or one already starting with "[", is returned unchanged, so an
            // already quoted name is not wrapped twice; "my]db" becomes "[my]]db]".
            if (string.IsNullOrEmpty(database) || database.StartsWith("["))
                return database;
            return "[" + database.Replace("]", "]]") + "]";
        }
        private static string EscapeLiteral(string value)
        {
            // Doubles each single quote so the schema name stays inside its T-SQL string literal:
            // O'Neil becomes O''Neil. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }
        protected override string FormatDate(DateTime dateTime)
        {
            // Builds day, "-", three-letter English month, year, "-", then
            // hour:minute:second.millisecond. No part is zero-padded and nothing separates month
            // from year, so 45 ms prints as "45" and 7 minutes as "7".
            StringBuilder sb = new StringBuilder();
            sb.Append(dateTime.Day.ToString() );
            sb.Append("-");
            switch (dateTime.Month)
            {
                case 1:
                    sb.Append( "Jan");
                    break;
                case 2:
                    sb.Append("Feb");
                    break;    
                case 3:
                    sb.Append("Mar");
                    break;    
                case 4:
                    sb.Append("Apr");
                    break;   
                case 5:
                    sb.Append("May");
                    break;  
                case 6:
                    sb.Append("Jun");
                    break;  
                case 7:
                    sb.Append("Jul");
                    break; 
                case 8:
                    sb.Append("Aug");
                    break;
                case 9:
                    sb.Append("Sep");
                    break;
                case 10:
                    sb.Append("Oct");
                    break;
                case 11:
                    sb.Append("Nov");
                    break;
                case 12:
                    sb.Append("Dec");
                    break;
                default:
                    break;
            }
            sb.Append(dateTime.Year.ToString() );
            sb.Append("-");
            sb.Append(dateTime.Hour.ToString());
            sb.Append(":");
            sb.Append(dateTime.Minute.ToString());
            sb.Append(":");
            sb.Append(dateTime.Second.ToString());
            sb.Append(".");
            sb.Append(dateTime.Millisecond.ToString());
            return sb.ToString();
        }
        internal override void ReleaseConnection(DbConnection connection)
        {
            base.ReleaseConnection(connection);
            // Clearing all pools after the base release makes the next connection open a fresh
            // physical connection instead of reusing a pooled one.
            SqlConnection.ClearAllPools();
        }        
        public override DataTable GetSchemaTable()
        {
            // Lists only views from INFORMATION_SCHEMA.VIEWS, one table_name column per row; base
            // tables are not included.
            DataTable dt = QueryDB("select table_name from information_schema.views");
            return dt;
        }
        public override String ProviderName
        {
            get { return DataSourceType.SqlServer.ToString(); }
        }
        public override string Database
        {
            // The getter always returns UiText.Empty() and the setter discards its value, so the
            // database for a query is chosen by the connection string or by USE.
            get { return UiText.Empty(); }
            set { }
        }        
        public override void Close()
        {
            base.Close();            
            SqlConnection.ClearAllPools();
        }        
    }    
}
