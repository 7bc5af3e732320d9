// Stand-in for part of the DevExpress WinForms suite: the table view of a grid control.
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Holds a table view's options, appearances and scroll and header settings; setting the header
    /// row height or scroll visibility, or changing the header or row appearance or the
    /// customization options, calls LayoutChanged. Hit testing and cell bounds go through Host when
    /// there is one, and the header custom-draw event is raised only through
    /// RaiseCustomDrawColumnHeader. BestFitColumns measures captions and cell texts with GDI+
    /// MeasureString, adding 20 to a caption's width and 8 to a cell's.
    /// </summary>
    public class GridView : ColumnView
    {
        private int columnPanelRowHeight = -1;
        private ScrollVisibility horzScrollVisibility = ScrollVisibility.Auto;
        private ScrollVisibility vertScrollVisibility = ScrollVisibility.Auto;

        public GridView()
        {
            OptionsCustomization = new GridOptionsCustomization();
            OptionsCustomization.Changed = LayoutChanged;
            OptionsLayout = new GridOptionsLayout();
            OptionsNavigation = new GridOptionsNavigation();
            Appearance = new GridViewAppearances();
            Appearance.HeaderPanel.Changed += delegate { LayoutChanged(); };
            Appearance.Row.Changed += delegate { LayoutChanged(); };
            BestFitMaxRowCount = -1;
        }

        public GridView(GridControl gridControl) : this()
        {
            GridControl = gridControl;
        }

        protected override ColumnViewOptionsView CreateOptionsView()
        {
            return new GridOptionsView();
        }

        public new GridOptionsView OptionsView { get { return (GridOptionsView)base.OptionsView; } }
        public GridOptionsCustomization OptionsCustomization { get; private set; }
        public GridOptionsLayout OptionsLayout { get; private set; }
        public GridOptionsNavigation OptionsNavigation { get; private set; }
        public GridViewAppearances Appearance { get; private set; }

        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;

        /// <summary>Height of the column header row; -1 sizes it to the caption font.</summary>
        public int ColumnPanelRowHeight
        {
            get { return columnPanelRowHeight; }
            set { columnPanelRowHeight = value; LayoutChanged(); }
        }

        public ScrollVisibility HorzScrollVisibility
        {
            get { return horzScrollVisibility; }
            set { horzScrollVisibility = value; LayoutChanged(); }
        }

        public ScrollVisibility VertScrollVisibility
        {
            get { return vertScrollVisibility; }
            set { vertScrollVisibility = value; LayoutChanged(); }
        }

        /// <summary>How many rows BestFitColumns measures; -1 or 0 measures them all.</summary>
        public int BestFitMaxRowCount { get; set; }

        /// <summary>Sizes each shown column to its caption and cell texts.</summary>
        public void BestFitColumns()
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                Font font = Host != null ? Host.Font : System.Windows.Forms.Control.DefaultFont;
                int rowCount = BestFitMaxRowCount > 0 && BestFitMaxRowCount < RowCount ? BestFitMaxRowCount : RowCount;
                BeginUpdate();
                foreach (GridColumn column in Columns.GetVisibleColumns())
                {
                    float width = g.MeasureString(column.GetCaption(), Appearance.HeaderPanel.HasFont ? Appearance.HeaderPanel.Font : font).Width + 20;
                    for (int row = 0; row < rowCount; row++)
                    {
                        object value = GetRowCellValue(row, column);
                        if (value == null) continue;
                        float w = g.MeasureString(value.ToString(), font).Width + 8;
                        if (w > width) width = w;
                    }
                    column.Width = (int)System.Math.Ceiling(width);
                }
                EndUpdate();
            }
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            return Host != null ? Host.CalcHitInfo(point) : new GridHitInfo(null, GridControl.InvalidRowHandle);
        }

        public GridHitInfo CalcHitInfo(int x, int y)
        {
            return CalcHitInfo(new Point(x, y));
        }

        /// <summary>Grouping here only orders the rows (no group rows are made), so every row is already shown.</summary>
        public void ExpandAllGroups()
        {
            RefreshData();
        }

        /// <summary>The data row handle for a handle; all rows here are data rows, so it is the handle itself when valid.</summary>
        public int GetDataRowHandleByGroupRowHandle(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? rowHandle : GridControl.InvalidRowHandle;
        }

        /// <summary>Where the rows and cells are shown right now.</summary>
        public GridViewInfo GetViewInfo()
        {
            return new GridViewInfo(this);
        }

        internal bool HasCustomDrawColumnHeader { get { return CustomDrawColumnHeader != null; } }

        internal void RaiseCustomDrawColumnHeader(ColumnHeaderCustomDrawEventArgs e)
        {
            ColumnHeaderCustomDrawEventHandler handler = CustomDrawColumnHeader;
            if (handler != null) handler(this, e);
        }
    }
}
