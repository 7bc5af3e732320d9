using Matching;

namespace App.Index
{
    /// <summary>
    /// Script runner of a MySQL export target: the MySQL scripts of SqlScriptRunner run on the
    /// target's connection.
    /// </summary>
    class ConnectionAdapter : SqlScriptRunner
    {
        public ConnectionAdapter(DbProvider aV)
            : base(aV)
        {
        }
    }
}
