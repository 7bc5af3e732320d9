/*
 * Copies up to a requested number of rows from an ItemTable into an in-memory list of cell values
 * when constructed. It then serves that snapshot to a grid through ITableData. Row and column
 * counts and cell values come from the snapshot, while column names are read from Source on each
 * call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using App.Index;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using App.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Layout;
using Matching;
using ADODB;

namespace App.Grid
{
    public class GridDataSource : ITableData
    {
        public readonly ItemTable Source;
        List<List<object>> list = new List<List<object>>();

        public GridDataSource(ItemTable rec, int length)
        {
            Source = rec;
            for (int i = 0; i < length; i++)
            {
                // Stops at the first index i where Source.C(i) is false, so RecordCount can be
                // smaller than length.
                if (!Source.C(i))
                {
                    break;
                }
                List<object> line = new List<object>();
                list.Add(line);

                // Each row holds one value per cell reported by Source.C().c().
                for (int j = 0; j < Source.C().c(); j++)
                {
                    Analysis.Cell x = Source.C().A(j);
                    line.Add(x.b());
                }

            }
        }
        //we implement this function to return the value of the specified cell
        public object GetData(int rowIndex, int columnIndex)
        {
            // Indices outside the snapshot raise ArgumentOutOfRangeException from the list.
            return list[rowIndex][columnIndex];
        }

        public void SetData(object value, int rowIndex, int columnIndex)
        {

        }

        //return how many rows in the grid
        public int RecordCount
        {
            get { return list.Count; }
        }

        //return how many columns in the grid
        public int ColumnCount
        {
            get
            {
                int column = 0;
                // With no rows the count is 0, because it is taken from the first row's length.
                if (list.Count > 0)
                {
                    column = list[0].Count;
                }
                return column;
            }
        }

        public string GetColumnName(int index)
        {
            return Source.C().A(index).A();
        }
    }
}
