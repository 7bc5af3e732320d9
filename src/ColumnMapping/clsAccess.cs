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
