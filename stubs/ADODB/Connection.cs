// Stand-in for the ADO (ADODB) COM interop type Connection, which does not exist off Windows.
// Callers here (OleDbConnectionSettings.PromptConnection) only read the connection string that
// the Data Link prompt produced.
namespace ADODB
{
    public class Connection
    {
        public Connection()
        {
        }

        public Connection(string connectionString)
        {
            this.ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }
    }
}
