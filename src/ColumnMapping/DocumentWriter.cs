using System;
using System.Data;
using System.IO;
using Analysis;
using Matching;

namespace ColumnMapping
{
    /// <summary>
    /// Writes any ITableData to an XML document (DataTable.WriteXml, the schema included so that
    /// column types come back) and reads such a document into an IMapper, one AddMapperRow call per
    /// row. Also tells the value type of a column of an ITableData.
    /// </summary>
    public static class DocumentWriter
    {
        // XML is the standard file type of DataTable.WriteXml; SaveFileDialog.Filter form.
        private const string Extension = ".xml";
        private const string Filter = "XML|*.xml";

        public static string GetFilter()
        {
            return Filter;
        }

        public static string GetExtension()
        {
            return Extension;
        }

        /// <summary>
        /// The value type of a column: the type its field declares when the table provides one field
        /// per column,
        /// the DataColumn's type for a DataTable, else the type of the first non-empty value;
        /// string when nothing tells.
        /// </summary>
        public static Type GetColumnType(ITableData table, int column)
        {
            Type result = null;
            IFieldsProvider provider = table as IFieldsProvider;
            if (provider != null && provider.Fields != null && provider.Fields.RecordCount == table.ColumnCount
                && column >= 0 && column < provider.Fields.RecordCount)
            {
                MatchField field = provider.Fields.GetField(column);
                if (field != null)
                {
                    result = field.ValueType;
                }
            }
            DataTable dataTable = table as DataTable;
            if (result == null && dataTable != null && column >= 0 && column < dataTable.Columns.Count)
            {
                result = dataTable.Columns[column].DataType;
            }
            if (result == null)
            {
                for (int row = 0; row < table.RecordCount; row++)
                {
                    object value = table.GetData(row, column);
                    if (value != null && value != DBNull.Value)
                    {
                        result = value.GetType();
                        break;
                    }
                }
            }
            if (result == null || result == typeof(DBNull))
            {
                result = typeof(string);
            }
            return result;
        }

        /// <summary>
        /// A DataTable holding the rows of the table, columns in the same order; names DataTable
        /// would take as equal (it ignores case) get "_" appended.
        /// </summary>
        public static DataTable ToDataTable(ITableData table, string tableName)
        {
            DataTable result = new DataTable(string.IsNullOrEmpty(tableName) ? "Table" : tableName);
            for (int column = 0; column < table.ColumnCount; column++)
            {
                string columnName = table.GetColumnName(column);
                if (string.IsNullOrEmpty(columnName))
                {
                    columnName = "Column" + column.ToString();
                }
                while (result.Columns.Contains(columnName))
                {
                    columnName += "_";
                }
                result.Columns.Add(columnName, GetColumnType(table, column));
            }
            for (int row = 0; row < table.RecordCount; row++)
            {
                DataRow dataRow = result.NewRow();
                for (int column = 0; column < table.ColumnCount; column++)
                {
                    object value = table.GetData(row, column);
                    if (value == null)
                    {
                        value = DBNull.Value;
                    }
                    else if (value != DBNull.Value && !result.Columns[column].DataType.IsInstanceOfType(value))
                    {
                        try
                        {
                            value = Convert.ChangeType(value, result.Columns[column].DataType);
                        }
                        catch (Exception)
                        {
                            // A value of another type in a typed column is written as empty.
                            value = DBNull.Value;
                        }
                    }
                    dataRow[column] = value;
                }
                result.Rows.Add(dataRow);
            }
            return result;
        }

        /// <summary>
        /// Writes the table to fileName as XML with its schema.
        /// </summary>
        public static void ExportToFile(ITableData table, string tableName, string fileName)
        {
            DataTable dataTable = ToDataTable(table, tableName);
            dataTable.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Writes the table as XML under the name given. An empty path means the file name is the
        /// name as given, in the data folder unless it is a full path, and the table is named after
        /// the file. withSchema false writes the rows only. True when written.
        /// </summary>
        public static bool WriteXml(ITableData table, string name, string path, bool withSchema)
        {
            bool result = false;
            if (table != null)
            {
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(StoragePaths.GetDataFolder(), name);
                    name = Path.GetFileNameWithoutExtension(name);
                }
                DataTable dataTable = ToDataTable(table, name);
                dataTable.WriteXml(path, withSchema ? XmlWriteMode.WriteSchema : XmlWriteMode.IgnoreSchema);
                result = true;
            }
            return result;
        }

        public static bool WriteXml(ITableData table, string name, string path)
        {
            return WriteXml(table, name, path, true);
        }

        /// <summary>
        /// Writes the table (e.g. the duplicates found) to path as XML with its schema.
        /// </summary>
        public static bool Write(ITableData table, string name, string path)
        {
            return WriteXml(table, name, path, true);
        }

        /// <summary>
        /// Reads an XML document written here into a DataTable.
        /// </summary>
        public static DataTable Read(string fileName)
        {
            DataSet dataSet = new DataSet();
            dataSet.ReadXml(fileName);
            DataTable result = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
            return result;
        }

        /// <summary>
        /// Fills the mapper from the XML document: it is cleared, then handed each row in order.
        /// Returns the number of rows the mapper took.
        /// </summary>
        public static int OpenItem(IMapper mapper, string fileName)
        {
            DataTable table = Read(fileName);
            mapper.ClearMapper();
            int added = 0;
            foreach (DataRow row in table.Rows)
            {
                bool rowAdded;
                mapper.AddMapperRow(row, out rowAdded);
                if (rowAdded)
                {
                    added++;
                }
            }
            return added;
        }

        /// <summary>
        /// The same as OpenItem (WordsVisualizator.Load calls it by this name).
        /// </summary>
        public static int A(IMapper mapper, string fileName)
        {
            return OpenItem(mapper, fileName);
        }
    }
}
