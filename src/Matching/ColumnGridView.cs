using DevExpress.XtraGrid.Views.Grid;

namespace Matching
{
    /// <summary>
    /// The program's grid view: a GridView that can carry a ColumnLayout, the column chooser strip
    /// shown under the grid. The view and its layout know each other, and the layout follows the
    /// view's columns whenever the view's layout changes.
    /// </summary>
    public class ColumnGridView : GridView
    {
        private ColumnLayout layout;

        public ColumnGridView()
        {
        }

        public ColumnGridView(DevExpress.XtraGrid.GridControl grid) : base(grid)
        {
        }

        public ColumnLayout GetLayout()
        {
            return layout;
        }

        /// <summary>
        /// Ties the view to a column layout (null for none); the layout is pointed back at this view.
        /// </summary>
        public void SetLayout(ColumnLayout value)
        {
            if (layout == value)
            {
                return;
            }
            ColumnLayout old = layout;
            layout = value;
            if (old != null && old.GetView() == this)
            {
                old.SetView(null);
            }
            if (layout != null && layout.GetView() != this)
            {
                layout.SetView(this);
            }
        }

        public void A(ColumnLayout value)
        {
            SetLayout(value);
        }

        public void Export(ColumnLayout value)
        {
            SetLayout(value);
        }

        public void CopyingResultHeaderRow(ColumnLayout value)
        {
            SetLayout(value);
        }

        public override void LayoutChanged()
        {
            base.LayoutChanged();
            if (layout != null)
            {
                layout.SyncColumns();
            }
        }
    }
}
