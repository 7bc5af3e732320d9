using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace Matching
{
    /// <summary>
    /// A ColumnGridView that is also an ITableData over what it shows: records are the view's rows
    /// (row handles, so in the view's sort and filter order) and columns are the view's columns.
    /// Exports and reports that take an ITableData therefore get the table as the user sees it.
    /// </summary>
    public class GridViewAdapter : ColumnGridView, ITableData
    {
        public GridViewAdapter()
        {
        }

        public GridViewAdapter(GridControl grid) : base(grid)
        {
        }

        #region ITableData

        public int RecordCount
        {
            get { return RowCount; }
        }

        public int ColumnCount
        {
            get { return Columns.Count; }
        }

        public string GetColumnName(int column)
        {
            return Columns[column].FieldName;
        }

        public object GetData(int row, int column)
        {
            return GetRowCellValue(row, Columns[column]);
        }

        public void SetData(object value, int row, int column)
        {
            SetRowCellValue(row, Columns[column], value);
        }

        #endregion

        /// <summary>
        /// Field name of the focused column, null when no column is focused.
        /// </summary>
        public string getColumnNameFromSelectCell()
        {
            return FocusedColumn == null ? null : FocusedColumn.FieldName;
        }

        /// <summary>
        /// Focuses the column of that field name again; nothing changes when it is gone.
        /// </summary>
        public void setColumnNameFromSelectCell(string fieldName)
        {
            if (fieldName == null)
            {
                return;
            }
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            if (column != null)
            {
                FocusedColumn = column;
            }
        }

        /// <summary>
        /// Writes an open cell editor's value into the data source and ends the row edit.
        /// </summary>
        public void SaveChanges()
        {
            PostEditor();
            UpdateCurrentRow();
        }

        /// <summary>
        /// Asks for a file and writes the visible columns and rows to it as comma-separated values,
        /// captions first.
        /// </summary>
        public void exportToCsv()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // File-dialog filter in the standard "text|*.ext" form (GridViewAdapter.exportToCsv).
                dialog.Filter = "CSV|*.csv";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    WriteCsv(dialog.FileName);
                }
            }
        }

        private void WriteCsv(string path)
        {
            List<GridColumn> shown = new List<GridColumn>();
            foreach (GridColumn column in Columns)
            {
                if (column.Visible)
                {
                    shown.Add(column);
                }
            }
            shown.Sort((x, y) => x.VisibleIndex.CompareTo(y.VisibleIndex));
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
            {
                List<string> cells = new List<string>();
                foreach (GridColumn column in shown)
                {
                    cells.Add(CsvCell(column.GetCaption()));
                }
                writer.WriteLine(string.Join(",", cells.ToArray()));
                for (int row = 0; row < RowCount; row++)
                {
                    if (!IsDataRow(row))
                    {
                        continue;
                    }
                    cells.Clear();
                    foreach (GridColumn column in shown)
                    {
                        object value = GetRowCellValue(row, column);
                        cells.Add(CsvCell(value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value)));
                    }
                    writer.WriteLine(string.Join(",", cells.ToArray()));
                }
            }
        }

        /// <summary>
        /// Quotes a cell that holds a comma, quote or line break, doubling its quotes.
        /// </summary>
        private static string CsvCell(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }
    }
}
