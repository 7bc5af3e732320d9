/*
 * Supplies the OLE DB side of Matching.DbProvider: the connection string lives in the builder bob,
 * connections, commands and adapters are OLE DB types, and schema data comes from
 * GetOleDbSchemaTable. LoadPrimaryKeys refills bnz with the key column names of one table, and
 * GetTables returns the provider's table list pruned by the check a. Failures in both are passed
 * to A.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace App.Index
{
    public abstract class OleDbProviderBase : Matching.DbProvider
    {
        public OleDbProviderBase()
        {
        }

        /// <summary>
        /// Only DataSource is set on the new builder; every other connection option is left unset.
        /// </summary>
        public OleDbProviderBase(string dataSource)
        {
            this.bob = new System.Data.OleDb.OleDbConnectionStringBuilder();
            (this.bob as System.Data.OleDb.OleDbConnectionStringBuilder).DataSource = dataSource;
        }

        public override System.Data.Common.DbConnection CreateConnection()
        {
            return new System.Data.OleDb.OleDbConnection(this.bob.ToString());
        }

        /// <summary>
        /// Unlike CreateConnection, this also keeps the new connection in boa.
        /// </summary>
        public override System.Data.Common.DbConnection GetConnection()
        {
            this.boa = new System.Data.OleDb.OleDbConnection(this.bob.ToString());
            return this.boa;
        }

        protected override System.Data.Common.DbCommand CreateCommand(string commandText, System.Data.Common.DbConnection connection)
        {
            return new System.Data.OleDb.OleDbCommand(commandText, (connection as System.Data.OleDb.OleDbConnection));
        }

        protected override System.Data.Common.DbDataAdapter CreateDataAdapter()
        {
            return new System.Data.OleDb.OleDbDataAdapter();
        }

        /// <summary>
        /// The schema query has no restrictions, so it returns keys for every table, and the loop
        /// filters them with case-sensitive string comparison; rows with a null schema or table
        /// name never match. bnz is cleared only after the query succeeds, so an OleDbException
        /// from Open or the query leaves the previous list. Other exception types are not caught.
        /// </summary>
        protected override void LoadPrimaryKeys(string schemaName, string tableName)
        {
            try
            {
                using (System.Data.Common.DbConnection connection = this.GetConnection())
                {
                    connection.Open();
                    DataTable keys = (connection as System.Data.OleDb.OleDbConnection).GetOleDbSchemaTable(
                            System.Data.OleDb.OleDbSchemaGuid.Primary_Keys, null);
                    this.bnz.Clear();
                    foreach (DataRow row in keys.Rows)
                    {
                        if (row[UiText.du()] != System.DBNull.Value && row[UiText.dV()] != System.DBNull.Value
                            && (string)row[UiText.du()] == schemaName && (string)row[UiText.dV()] == tableName)
                        {
                            bnz.Add((string)row[UiText.fR()]);
                        }
                    }
                }
            }
            catch (System.Data.OleDb.OleDbException exp)
            {
                this.A(exp);
            }
        }

        public override System.Data.DataTable GetTables()
        {
            DataTable table = null;
            try
            {
                using (System.Data.Common.DbConnection conn = this.CreateConnection())
                {
                    conn.Open();
                    table = (conn as System.Data.OleDb.OleDbConnection).GetOleDbSchemaTable(
                            System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                    if (table.Rows.Count > 0)
                    {
                        // Walking backward lets RemoveAt drop a row without shifting the indexes
                        // still to visit; example: with rows 0 to 2, removing row 2 leaves rows 0
                        // and 1 in place.
                        for(int i = table.Rows.Count-1; i>=0; i--)
                        {
                            DataRow row = table.Rows[i];
                            string tableName = (string)row[UiText.dV()];
                            if (!this.a(tableName))
                            {
                                table.Rows.RemoveAt(i);
                            }
                        }
                    }
                    return table;
                }
            }
            catch (System.Exception exp)
            {
                // The result is null if the failure came before the schema query, or a partly
                // pruned table if it came inside the loop, such as a null table name failing the
                // string cast.
                this.A(exp);
            }
            return table;
        }
    }
}
