using System;
using System.Data;
using Matching;

namespace Dialogs
{
    /// <summary>
    /// A DataTable whose Clone returns a CloneableTable with the same schema and no rows. It also
    /// exposes cells by row and column index through ITableData.
    /// </summary>
    public class CloneableTable : System.Data.DataTable, ITableData
    {
        public CloneableTable(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// Erstellt ein Duplikat (einschliesslich des Schemas) der DataTable.
        /// Diese Methode existiert in der Basisklasse DataTable zwar auch schon, sie erstellt jedoch nur Instanzen von DataTable anstelle von jenen einer abgeleiteten Klasse.
        /// </summary>
        /// <returns></returns>
        public override System.Data.DataTable Clone()
        {
            // The clone starts empty, so CloneSchema adds every column and constraint.
            CloneableTable cln = new CloneableTable(this.TableName);
            this.CloneSchema(cln);
            return cln;
        }

        /// <summary>
        /// Clont das DataTableSchema von src in live.
        /// </summary>
        /// <param name="live"></param>
        /// <remarks>
        /// DataTable.Clone ist fast die exakte Duplikat-Methode, die den Bedarf mit CloneSchema erfllt.
        /// Sie erstellt aber nur Instanzen von DataTable anstelle von jenen einer abgeleiteten Klasse.
        /// </remarks>
        private void CloneSchema(System.Data.DataTable live)
        {
            live.CaseSensitive = this.CaseSensitive;
            live.DisplayExpression = this.DisplayExpression;

            // Extended property keys and values are added as the same object references.
            if (this.ExtendedProperties.Count > 0)
            {
                Array keys = System.Array.CreateInstance(typeof(object), this.ExtendedProperties.Count);
                this.ExtendedProperties.Keys.CopyTo(keys, 0);
                for (int i = 0; i < this.ExtendedProperties.Count; i++)
                {
                    live.ExtendedProperties.Add(keys.GetValue(i), this.ExtendedProperties[keys.GetValue(i)]);
                }
            }
            live.Locale = this.Locale;
            live.MinimumCapacity = this.MinimumCapacity;
            live.Namespace = this.Namespace;
            live.Prefix = this.Prefix;
            live.Site = this.Site;
            live.TableName = this.TableName;
            bool isLiveColumnsCollectionEmpty = live.Columns.Count == 0;
            // Only name, type, expression and mapping type are carried over for each column; other
            // column properties keep their DataColumn defaults. A column whose name already exists
            // in live is left as it is.
            foreach (DataColumn col in this.Columns)
            {                
                // Es werden nur jene Spalten geklont, die im Original mit einem View einhergehenden Spaltenname in der Clone-Instanz nicht existieren,
                // damit dopplelte Spalten in der (Live-)Instanz ausgeschlossen werden können.
                if (isLiveColumnsCollectionEmpty || !live.Columns.Contains(col.ColumnName))
                {
                    DataColumn newCol = new DataColumn(col.ColumnName, col.DataType, col.Expression, col.ColumnMapping);
                    live.Columns.Add(newCol);
                }
            }
            // Constraints are added before the primary key, and every column they name must
            // already exist in live because lookup is by name.
            this.CloneConstraints(live);

            // Key columns are matched by name, so the key refers to live's columns and never to
            // this table's.
            if (this.PrimaryKey.Length > 0)
            {
                DataColumn[] keyColumns = new DataColumn[this.PrimaryKey.Length];
                for (int i = 0; i < keyColumns.Length; i++)
                {
                    keyColumns[i] = live.Columns[this.PrimaryKey[i].ColumnName];
                }
                live.PrimaryKey = keyColumns;
            }
        }

        /// <summary>
        /// Clont die Constraints von src in live.
        /// </summary>
        /// <param name="live"></param>
        /// <remarks>
        /// Diese Methode wird von der von DataTable.Clone verwendenden CloneSchema-Methode aufgerufen.
        /// DataTable.Constraints.Add verursacht implizit einen Aufruf von DataTable.PrimaryKey, falls die übergebene Instanz vom Typ UniqueConstraint ist.
        /// </remarks>
        private void CloneConstraints(System.Data.DataTable live)
        {
            for (int i = 0; i < this.Constraints.Count; i++)
            {
                // Only unique constraints are copied. A constraint whose name live already has is
                // skipped.
                if (this.Constraints[i] is System.Data.UniqueConstraint)
                {
                    if (!live.Constraints.Contains(this.Constraints[i].ConstraintName))
                    {
                        System.Data.UniqueConstraint unq = (System.Data.UniqueConstraint)this.Constraints[i];
                        System.Data.DataColumn[] cols = new System.Data.DataColumn[unq.Columns.Length];
                        for (int j = 0; j < cols.Length; j++)
                        {
                            cols[j] = live.Columns[unq.Columns[j].ColumnName];
                        }
                        // Passing IsPrimaryKey through makes the constraint become live's primary
                        // key when it is added.
                        System.Data.UniqueConstraint liveUnq = new System.Data.UniqueConstraint(unq.ConstraintName, cols, unq.IsPrimaryKey);
                        live.Constraints.Add(liveUnq);
                    }
                }
            }
        }

        public object GetData(int row, int column)
        {
            object ret = null;
            // Row and column must be in range, or the DataRow indexers throw.
            ret = this.Rows[row][column];
            return ret;
        }

        public void SetData(object value, int row, int column)
        {
            this.Rows[row][column] = value;
        }

        public int RecordCount
        {
            get
            {
                return this.Rows.Count;
            }
        }

        public int ColumnCount
        {
            get
            {
                return this.Columns.Count;
            }
        }

        public string GetColumnName(int index)
        {
            string ret = UiText.EmptyText;
            // An index at or past the column count returns the empty text.
            if (this.ColumnCount > 0 && index < this.ColumnCount)
            {
                ret = this.Columns[index].ColumnName.ToString();
            }
            return ret; ;
        }

    }
}
