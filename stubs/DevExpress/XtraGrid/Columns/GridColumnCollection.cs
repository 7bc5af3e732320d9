// Stand-in for part of the DevExpress WinForms suite: the column list of a grid view.
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly List<GridColumn> items = new List<GridColumn>();
        private readonly ColumnView view;

        public GridColumnCollection(ColumnView view)
        {
            this.view = view;
        }

        public int Count { get { return items.Count; } }

        public GridColumn this[int index] { get { return items[index]; } }

        /// <summary>The column bound to the field, null when none is.</summary>
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in items)
                if (string.Equals(column.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase)) return column;
            return null;
        }

        public int IndexOf(GridColumn column)
        {
            return items.IndexOf(column);
        }

        public void Add(GridColumn column)
        {
            if (column == null || items.Contains(column)) return;
            if (column.View != null && column.View != view) column.View.Columns.Remove(column);
            column.View = view;
            items.Add(column);
            view.OnColumnsChanged();
        }

        public void AddRange(GridColumn[] columns)
        {
            view.BeginUpdate();
            foreach (GridColumn column in columns) Add(column);
            view.EndUpdate();
        }

        /// <summary>Adds a shown column bound to the field.</summary>
        public GridColumn AddField(string fieldName)
        {
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            column.Name = "col" + fieldName;
            Add(column);
            column.Visible = true;
            return column;
        }

        public void Remove(GridColumn column)
        {
            if (!items.Remove(column)) return;
            column.View = null;
            view.OnColumnsChanged();
        }

        public void Clear()
        {
            if (items.Count == 0) return;
            foreach (GridColumn column in items) column.View = null;
            items.Clear();
            view.OnColumnsChanged();
        }

        internal int VisibleCount()
        {
            int n = 0;
            foreach (GridColumn column in items) if (column.Visible) n++;
            return n;
        }

        internal int SortedCount()
        {
            int n = 0;
            foreach (GridColumn column in items) if (column.SortOrder != ColumnSortOrder.None) n++;
            return n;
        }

        /// <summary>The shown columns, in VisibleIndex order (grouped columns are left out).</summary>
        internal List<GridColumn> GetVisibleColumns()
        {
            List<GridColumn> shown = new List<GridColumn>();
            foreach (GridColumn column in items) if (column.Visible && column.GroupIndex < 0) shown.Add(column);
            shown.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : items.IndexOf(a).CompareTo(items.IndexOf(b)));
            return shown;
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
