// Stand-in for part of the DevExpress WinForms suite: one column of a grid view.
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }

    public class OptionsColumn
    {
        internal GridColumn Owner;
        private bool allowEdit = true;
        private bool readOnly;

        public bool AllowEdit { get { return allowEdit; } set { allowEdit = value; Owner.Changed(); } }
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; Owner.Changed(); } }
    }

    public class GridColumn : Component
    {
        private string caption = string.Empty;
        private string fieldName = string.Empty;
        private int visibleIndex = -1;
        private int width = 75;
        private RepositoryItem columnEdit;
        private ColumnSortOrder sortOrder = ColumnSortOrder.None;
        private int sortIndex = -1;
        private int groupIndex = -1;
        private FixedStyle fixedStyle;

        public GridColumn()
        {
            Name = string.Empty;
            ToolTip = string.Empty;
            OptionsColumn = new OptionsColumn { Owner = this };
            AppearanceHeader = new AppearanceObject();
            AppearanceHeader.Changed += delegate { Changed(); };
            AppearanceCell = new AppearanceObject();
            AppearanceCell.Changed += delegate { Changed(); };
        }

        /// <summary>The view whose Columns hold this column; null while it stands alone.</summary>
        internal ColumnView View { get; set; }

        public string Name { get; set; }
        public string ToolTip { get; set; }
        public OptionsColumn OptionsColumn { get; private set; }
        public AppearanceObject AppearanceHeader { get; private set; }
        public AppearanceObject AppearanceCell { get; private set; }

        /// <summary>The header text; the field name when no caption is set.</summary>
        public string Caption
        {
            get { return caption; }
            set { caption = value ?? string.Empty; Changed(); }
        }

        public string GetCaption()
        {
            return caption.Length > 0 ? caption : fieldName;
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; if (View != null) View.OnColumnFieldChanged(); }
        }

        /// <summary>Position of the column in its view's Columns.</summary>
        public int AbsoluteIndex
        {
            get { return View == null ? -1 : View.Columns.IndexOf(this); }
        }

        /// <summary>Index of the data source field the column shows, -1 when the field is not there.</summary>
        public int ColumnHandle
        {
            get { return View == null ? -1 : View.GetFieldIndex(fieldName); }
        }

        public bool Visible
        {
            get { return visibleIndex >= 0; }
            set
            {
                if (value == Visible) return;
                visibleIndex = value ? (View == null ? 0 : View.Columns.VisibleCount()) : -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return visibleIndex; }
            set { visibleIndex = value < 0 ? -1 : value; Changed(); }
        }

        /// <summary>Takes the place the user dragged the column to, without re-laying out the view.</summary>
        internal void SetVisibleIndexFromHost(int value)
        {
            visibleIndex = value;
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(); }
        }

        /// <summary>The width the column is shown with.</summary>
        public int VisibleWidth
        {
            get { return View == null ? width : View.GetShownWidth(this); }
        }

        /// <summary>Sets the width without re-laying out the view (the shown grid reports a resize).</summary>
        internal void SetWidthFromHost(int value)
        {
            width = value;
        }

        /// <summary>Left: the column stays at the left edge while the others scroll.</summary>
        public FixedStyle Fixed
        {
            get { return fixedStyle; }
            set { fixedStyle = value; Changed(); }
        }

        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set { columnEdit = value; Changed(); }
        }

        public ColumnSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (value == ColumnSortOrder.None) sortIndex = -1;
                else if (sortIndex < 0) sortIndex = View == null ? 0 : View.Columns.SortedCount();
                SortChanged();
            }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set
            {
                sortIndex = value < 0 ? -1 : value;
                if (sortIndex < 0) sortOrder = ColumnSortOrder.None;
                else if (sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending;
                SortChanged();
            }
        }

        /// <summary>Grouping: grouped columns order the rows before the sorted ones.</summary>
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value < 0 ? -1 : value; SortChanged(); }
        }

        internal void Changed()
        {
            if (View != null) View.OnColumnLayoutChanged();
        }

        private void SortChanged()
        {
            if (View != null) View.OnColumnSortChanged();
        }

        public override string ToString()
        {
            return GetCaption();
        }
    }
}
