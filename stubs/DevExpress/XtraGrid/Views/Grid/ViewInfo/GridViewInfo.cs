// Stand-in for part of the DevExpress WinForms suite: where a grid view shows its cells.
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridCellInfo
    {
        public GridCellInfo(Rectangle bounds)
        {
            Bounds = bounds;
        }

        /// <summary>The cell's rectangle in grid control coordinates.</summary>
        public Rectangle Bounds { get; private set; }
    }

    public class GridViewInfo
    {
        private readonly GridView view;

        public GridViewInfo(GridView view)
        {
            this.view = view;
        }

        /// <summary>The shown cell of that row and column; null when it is not on screen.</summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            GridControlHost host = view.Host;
            if (host == null) return null;
            Rectangle bounds = host.GetCellBounds(rowHandle, column);
            return bounds.IsEmpty ? null : new GridCellInfo(bounds);
        }
    }
}
