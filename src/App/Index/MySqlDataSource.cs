/*
 * Connects to MySQL through the MySQL client library, with its settings kept in a
 * MySqlConnectionStringBuilder held in bob. The DbProvider base gets MySQL-specific connections,
 * commands, adapters, quoted names and parameter markers from the overrides here.
 */
using System.Data.Common;
using ColumnMapping;
using Matching;
using MySql.Data.MySqlClient;

namespace App.Index
{
    /// <summary>
    /// MySQL source and export target (MySql.Data). Also runs plain queries for the connection
    /// dialog, which lists the server's databases through ExecuteReader/Read/Value.
    /// </summary>
    public class MySqlDataSource : DbProvider
    {
        public MySqlDataSource()
        {
            this.bob = new MySqlConnectionStringBuilder();
        }

        public MySqlDataSource(string connectionString)
        {
            this.bob = new MySqlConnectionStringBuilder(connectionString);
        }

        public override DbConnection CreateConnection()
        {
            // The string is rebuilt from the builder on each call, so a Database set earlier
            // applies to every connection made afterwards.
            return new MySqlConnection(this.bob.ToString());
        }

        protected override DbCommand CreateCommand(string commandText, DbConnection connection)
        {
            return new MySqlCommand(commandText, connection as MySqlConnection);
        }

        protected override DbDataAdapter CreateDataAdapter()
        {
            return new MySqlDataAdapter();
        }

        protected override string QuoteName(string name)
        {
            // Doubling each backtick keeps it inside the identifier: a`b becomes `a``b`.
            return "`" + name.Replace("`", "``") + "`";
        }

        protected override string ParameterMarker(int index)
        {
            // Index 0 gives @p0, index 1 gives @p1.
            return "@p" + index;
        }

        public override string ProviderName
        {
            get { return DataSourceType.MySql.ToString(); }
        }

        public override string Database
        {
            // The cast succeeds because both constructors store a MySqlConnectionStringBuilder in
            // bob.
            get { return (this.bob as MySqlConnectionStringBuilder).Database; }
            set { (this.bob as MySqlConnectionStringBuilder).Database = value; }
        }

        /// <summary>The table the source reads from and an export writes to.</summary>
        public string GetTableName()
        {
            return this.TableName;
        }
    }
}
