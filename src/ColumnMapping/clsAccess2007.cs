namespace ColumnMapping
{
    /// <summary>
    /// Access 2007 and later database (.accdb) source; the same ODBC Access driver opens it.
    /// </summary>
    public class clsAccess2007 : clsAccess
    {
        public clsAccess2007()
        {
        }

        public clsAccess2007(string file, string password = "") : base(file, password)
        {
        }

        public override string ProviderName
        {
            get { return DataSourceType.Access2007.ToString(); }
        }
    }
}
