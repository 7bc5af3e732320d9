// Stand-in for part of the DevExpress WinForms suite: what lies under a point of a grid view.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(GridColumn column, int rowHandle)
        {
            Column = column;
            RowHandle = rowHandle;
        }

        /// <summary>The column under the point (a header or a cell), or null.</summary>
        public GridColumn Column { get; private set; }

        /// <summary>The row under the point, or GridControl.InvalidRowHandle.</summary>
        public int RowHandle { get; private set; }
    }
}
