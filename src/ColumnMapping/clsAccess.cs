using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.IO;
using App.Index;

namespace ColumnMapping
{
    /// <summary>
    /// Access 97-2003 database (.mdb) source, read through the ODBC Access driver named by
    /// DriverName (Debian's odbc-mdbtools by default; OLE DB/Jet does not exist here). The
    /// password, when given, goes into the connection string.
    /// </summary>
    public class clsAccess : OdbcDataSource
    {
        /// <summary>The ODBC driver that opens Access files on this machine.</summary>
        public static string DriverName = "MDBTools";

        public clsAccess()
        {
        }

        public clsAccess(string file, string password = "")
        {
            OdbcConnectionStringBuilder builder = this.bob as OdbcConnectionStringBuilder;
            builder.Driver = DriverName;
            builder["DBQ"] = file;
            if (!string.IsNullOrEmpty(password))
            {
                builder["PWD"] = password;
            }
        }

        /// <summary>The database file.</summary>
        public override string SourceTitle
        {
            get
            {
                object value;
                return this.bob.TryGetValue("DBQ", out value) ? (string)value : string.Empty;
            }
        }

        public override string Database
        {
            get { return Path.GetFileNameWithoutExtension(this.SourceTitle); }
            set { }
        }

        /// <summary>
        /// The MDBTools driver reads only an upper-case DBQ, which the builder lowers when
        /// SetCurrentField gives it a whole connection string.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            string file = this.SourceTitle;
            this.bob.Remove("DBQ");
            this.bob["DBQ"] = file;
            return base.CreateConnection();
        }

        /// <summary>
        /// The user tables, from the MSysObjects catalog: the driver knows neither the ODBC
        /// catalog that GetSchema needs under Mono nor INFORMATION_SCHEMA.
        /// </summary>
        public override DataTable GetTables()
        {
            DataTable result = new DataTable(UiText.dw());
            result.Columns.Add(UiText.dV(), typeof(string));
            result.Columns.Add(UiText.du(), typeof(string));
            foreach (DataRow row in this.QueryDB("SELECT Name FROM MSysObjects WHERE Type=1 AND Flags=0", true).Rows)
            {
                result.Rows.Add(row[0], string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Mono's OdbcDataReader gets no column names from the MDBTools driver (empty, or cut in
        /// half by its W variant), so the selected table's names come from the driver's DESCRIBE
        /// TABLE, in column order.
        /// </summary>
        protected override List<string> ColumnNames(DbDataReader reader, string sql)
        {
            List<string> names = base.ColumnNames(reader, sql);
            if (names.Contains(string.Empty) && sql == this.SelectText())
            {
                names.Clear();
                foreach (DataRow row in this.QueryDB("DESCRIBE TABLE " + this.QuoteName(this.TableName)).Rows)
                {
                    names.Add(Convert.ToString(row[0]));
                }
            }
            return names;
        }

        protected override string QuoteName(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        public override string ProviderName
        {
            get { return DataSourceType.Access.ToString(); }
        }
    }
}
