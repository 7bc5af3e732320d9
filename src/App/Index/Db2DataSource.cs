using System.Data.Odbc;
using ColumnMapping;

namespace App.Index
{
    /// <summary>
    /// DB2 source and export target through the IBM DB2 ODBC driver. The connection string
    /// carries the driver, database, host, port and credentials.
    /// </summary>
    public class Db2DataSource : OdbcDataSource
    {
        public Db2DataSource()
        {
            (this.bob as OdbcConnectionStringBuilder).Driver = "IBM DB2 ODBC DRIVER";
        }

        public Db2DataSource(string connectionString) : base(connectionString)
        {
        }

        public override string ProviderName
        {
            get { return DataSourceType.DB2.ToString(); }
        }

        public override string Database
        {
            get
            {
                object value;
                return this.bob.TryGetValue("DATABASE", out value) ? (string)value : string.Empty;
            }
            set { this.bob["DATABASE"] = value; }
        }

        /// <summary>DB2 has no BIT or TEXT column types.</summary>
        protected override string SqlType(System.Type type, int length)
        {
            if (type == typeof(bool)) return "SMALLINT";
            if (type == typeof(double) || type == typeof(float)) return "DOUBLE";
            if (type == typeof(System.DateTime)) return "TIMESTAMP";
            if (type == typeof(byte[])) return "BLOB";
            if (type == typeof(string) || type == null) return length > 32672 ? "CLOB" : "VARCHAR(" + System.Math.Max(1, length) + ")";
            return base.SqlType(type, length);
        }

        /// <summary>The table the source reads from and an export writes to.</summary>
        public string GetTableName()
        {
            return this.TableName;
        }
    }
}
