using System.Data.OleDb;
using ColumnMapping;

namespace App.Index
{
    /// <summary>
    /// Source reached through any OLE DB provider named in its connection string (the
    /// "universal" source). OLE DB exists only on Windows.
    /// </summary>
    public class OleDbSource : OleDbProviderBase
    {
        public OleDbSource()
        {
            this.bob = new OleDbConnectionStringBuilder();
        }

        public OleDbSource(string connectionString)
        {
            this.bob = new OleDbConnectionStringBuilder(connectionString);
        }

        public override string ProviderName
        {
            get { return DataSourceType.OleUniversal.ToString(); }
        }
    }
}
