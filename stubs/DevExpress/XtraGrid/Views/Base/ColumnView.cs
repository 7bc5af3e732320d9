// Stand-in for part of the DevExpress WinForms suite: a view of rows and columns over the grid's data source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class ColumnView : BaseView
    {
        private IList list;
        private PropertyDescriptorCollection fields;
        private IBindingList watchedList;
        private readonly Dictionary<string, int> fieldIndexes = new Dictionary<string, int>();
        private readonly List<int> rows = new List<int>();
        private bool rowsDirty = true;
        private int focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn focusedColumn;
        private string activeFilterString = string.Empty;
        private FilterStringMatcher filter;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            ActiveFilter = new ViewFilter();
            OptionsBehavior = new ColumnViewOptionsBehavior();
            OptionsSelection = new ColumnViewOptionsSelection();
            OptionsBehavior.Changed = LayoutChanged;
            OptionsSelection.Changed = LayoutChanged;
            optionsView = CreateOptionsView();
            optionsView.Changed = LayoutChanged;
        }

        private readonly ColumnViewOptionsView optionsView;

        protected virtual ColumnViewOptionsView CreateOptionsView()
        {
            return new ColumnViewOptionsView();
        }

        public GridColumnCollection Columns { get; private set; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }
        public ColumnViewOptionsSelection OptionsSelection { get; private set; }
        public ColumnViewOptionsView OptionsView { get { return optionsView; } }

        public event CellValueChangedEventHandler CellValueChanging;
        public event CellValueChangedEventHandler CellValueChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event ColumnEventHandler ColumnWidthChanged;

        // ---- data source ----

        internal override void OnDataSourceChanged()
        {
            object source = GridControl == null ? null : GridControl.DataSource;
            if (source is IListSource) list = ((IListSource)source).GetList();
            else list = source as IList;
            ReadFields();
            if (watchedList != null) watchedList.ListChanged -= OnListChanged;
            watchedList = list as IBindingList;
            if (watchedList != null) watchedList.ListChanged += OnListChanged;
            if (Columns.Count == 0 && fields != null) PopulateColumns();
            rowsDirty = true;
            int previous = focusedRowHandle;
            focusedRowHandle = RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            LayoutChanged();
            if (previous != focusedRowHandle) RaiseFocusedRowChanged(previous);
        }

        /// <summary>Reads the field descriptors of the list (they change when its columns change).</summary>
        private void ReadFields()
        {
            if (list is ITypedList) fields = ((ITypedList)list).GetItemProperties(null);
            else if (list != null && IsPlainValue(ListBindingHelper.GetListItemType(list))) fields = new PropertyDescriptorCollection(new PropertyDescriptor[] { new ItemValueDescriptor(ListBindingHelper.GetListItemType(list)) });
            else if (list != null) fields = ListBindingHelper.GetListItemProperties(list);
            else fields = null;
            fieldIndexes.Clear();
        }

        // A list of strings or other plain values shows the values themselves, not their properties (such as Length).
        private static bool IsPlainValue(Type type)
        {
            return type != null && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime));
        }

        private bool PlainValues { get { return fields != null && fields.Count == 1 && fields[0] is ItemValueDescriptor; } }

        /// <summary>The one field of a list of plain values: the item itself.</summary>
        private sealed class ItemValueDescriptor : PropertyDescriptor
        {
            private readonly Type type;
            public ItemValueDescriptor(Type type) : base("Column", null) { this.type = type; }
            public override Type ComponentType { get { return typeof(object); } }
            public override Type PropertyType { get { return type; } }
            public override bool IsReadOnly { get { return true; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return component; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { throw new NotSupportedException(); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }

        protected override void OnGridControlChanged()
        {
            OnDataSourceChanged();
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (Host != null) Host.Invalidate();
                return;
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded || e.ListChangedType == ListChangedType.PropertyDescriptorChanged
                || e.ListChangedType == ListChangedType.PropertyDescriptorDeleted) ReadFields();
            rowsDirty = true;
            if (Host != null) Host.ScheduleRowSync();
        }

        /// <summary>Index of the data source field of this name, -1 when there is none.</summary>
        internal int GetFieldIndex(string fieldName)
        {
            // Any column the caller defines over a list of plain values shows the value.
            if (PlainValues) return 0;
            if (fields == null || string.IsNullOrEmpty(fieldName)) return -1;
            int index;
            if (fieldIndexes.TryGetValue(fieldName, out index)) return index;
            PropertyDescriptor field = fields.Find(fieldName, false) ?? fields.Find(fieldName, true);
            index = field == null ? -1 : fields.IndexOf(field);
            fieldIndexes[fieldName] = index;
            return index;
        }

        internal PropertyDescriptor GetField(GridColumn column)
        {
            int index = column == null ? -1 : GetFieldIndex(column.FieldName);
            return index < 0 ? null : fields[index];
        }

        /// <summary>Type of the column's field, null when the column has no field.</summary>
        internal Type GetFieldType(GridColumn column)
        {
            PropertyDescriptor field = GetField(column);
            return field == null ? null : field.PropertyType;
        }

        /// <summary>Makes one shown column per data source field, in field order.</summary>
        public void PopulateColumns()
        {
            if (fields == null) return;
            BeginUpdate();
            Columns.Clear();
            for (int i = 0; i < fields.Count; i++)
            {
                // Lists (such as a DataView's child relations) are detail levels, not columns.
                if (!fields[i].IsBrowsable || typeof(IList).IsAssignableFrom(fields[i].PropertyType)) continue;
                GridColumn column = new GridColumn();
                column.FieldName = fields[i].Name;
                column.Caption = fields[i].DisplayName;
                column.Name = "col" + fields[i].Name;
                Columns.Add(column);
                column.VisibleIndex = Columns.Count - 1;
            }
            EndUpdate();
        }

        // ---- rows ----

        private void EnsureRows()
        {
            if (!rowsDirty) return;
            rowsDirty = false;
            // The focus stays on the same data row when the rows are re-read.
            int focusedIndex = focusedRowHandle >= 0 && focusedRowHandle < rows.Count ? rows[focusedRowHandle] : -1;
            rows.Clear();
            if (list == null) return;
            int count = list.Count;
            for (int i = 0; i < count; i++)
                if (filter == null || filter.Matches(this, list[i])) rows.Add(i);
            List<GridColumn> keys = GetSortColumns();
            if (keys.Count > 0)
            {
                List<KeyValuePair<int, object[]>> keyed = new List<KeyValuePair<int, object[]>>(rows.Count);
                foreach (int row in rows)
                {
                    object[] values = new object[keys.Count];
                    for (int k = 0; k < keys.Count; k++) values[k] = GetValue(list[row], keys[k]);
                    keyed.Add(new KeyValuePair<int, object[]>(row, values));
                }
                keyed.Sort((a, b) =>
                {
                    for (int k = 0; k < keys.Count; k++)
                    {
                        int c = CompareValues(a.Value[k], b.Value[k]);
                        if (keys[k].SortOrder == ColumnSortOrder.Descending) c = -c;
                        if (c != 0) return c;
                    }
                    return a.Key.CompareTo(b.Key);
                });
                rows.Clear();
                foreach (KeyValuePair<int, object[]> pair in keyed) rows.Add(pair.Key);
            }
            int kept = focusedIndex < 0 ? -1 : rows.IndexOf(focusedIndex);
            if (kept >= 0) focusedRowHandle = kept;
            else if (focusedRowHandle >= rows.Count) focusedRowHandle = rows.Count > 0 ? rows.Count - 1 : GridControl.InvalidRowHandle;
            else if (focusedRowHandle == GridControl.InvalidRowHandle && rows.Count > 0) focusedRowHandle = 0;
        }

        private List<GridColumn> GetSortColumns()
        {
            List<GridColumn> grouped = new List<GridColumn>();
            List<GridColumn> sorted = new List<GridColumn>();
            foreach (GridColumn column in Columns)
            {
                if (column.GroupIndex >= 0) grouped.Add(column);
                else if (column.SortOrder != ColumnSortOrder.None) sorted.Add(column);
            }
            grouped.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            sorted.Sort((a, b) => a.SortIndex.CompareTo(b.SortIndex));
            grouped.AddRange(sorted);
            return grouped;
        }

        internal static int CompareValues(object a, object b)
        {
            bool aNull = a == null || a is DBNull, bNull = b == null || b is DBNull;
            if (aNull || bNull) return aNull == bNull ? 0 : aNull ? -1 : 1;
            if (a.GetType() == b.GetType() && a is IComparable) return ((IComparable)a).CompareTo(b);
            if (a is IConvertible && b is IConvertible && !(a is string) && !(b is string))
            {
                try { return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b)); }
                catch (FormatException) { }
                catch (InvalidCastException) { }
            }
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        internal object GetValue(object item, string fieldName)
        {
            int field = GetFieldIndex(fieldName);
            return field < 0 || item == null ? null : fields[field].GetValue(item);
        }

        private object GetValue(object item, GridColumn column)
        {
            PropertyDescriptor field = GetField(column);
            return field == null || item == null ? null : field.GetValue(item);
        }

        /// <summary>Number of rows shown (after the filter).</summary>
        public int RowCount
        {
            get { EnsureRows(); return rows.Count; }
        }

        public bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < RowCount;
        }

        /// <summary>
        /// Every valid handle counts as a data row here, because columns with a GroupIndex only
        /// sort the rows and no group rows are made. In DevExpress, grouping adds group rows with
        /// negative handles, and IsDataRow is false for them.
        /// </summary>
        public bool IsDataRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle);
        }

        /// <summary>Position in the data source of the row shown at this handle, -1 for no row.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? rows[rowHandle] : GridControl.InvalidRowHandle;
        }

        /// <summary>Handle of the shown row that holds this data source position.</summary>
        private int GetRowHandle(int dataSourceIndex)
        {
            EnsureRows();
            int handle = rows.IndexOf(dataSourceIndex);
            return handle < 0 ? GridControl.InvalidRowHandle : handle;
        }

        /// <summary>The data source object shown at this handle.</summary>
        private object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? list[rows[rowHandle]] : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return IsValidRowHandle(rowHandle) ? GetValue(list[rows[rowHandle]], column) : null;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0) return;
            if (WriteValue(index, column, value)) RaiseCellValueChanged(rowHandle, column, value);
        }

        /// <summary>Writes through the data source's field descriptor; false when the field cannot be written.</summary>
        private bool WriteValue(int dataSourceIndex, GridColumn column, object value)
        {
            PropertyDescriptor field = GetField(column);
            if (field == null || field.IsReadOnly || dataSourceIndex >= list.Count) return false;
            object item = list[dataSourceIndex];
            field.SetValue(item, ConvertValue(value, field.PropertyType));
            IEditableObject editable = item as IEditableObject;
            if (editable != null) editable.EndEdit();
            return true;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || value is DBNull) return value;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(object) || target.IsInstanceOfType(value)) return value;
            if (value is string && ((string)value).Length == 0 && target != typeof(string)) return DBNull.Value;
            try { return Convert.ChangeType(value, target); }
            catch (FormatException) { return value; }
            catch (InvalidCastException) { return value; }
        }

        /// <summary>A value the user entered in a cell: CellValueChanging first, then written and CellValueChanged.</summary>
        internal void PostEditorValue(int rowHandle, GridColumn column, object value)
        {
            int index = GetDataSourceRowIndex(rowHandle);
            if (index < 0) return;
            CellValueChangedEventHandler changing = CellValueChanging;
            // In this stub, CellValueChanging is raised once, just before the posted value is
            // written. In DevExpress it is raised while the user changes the value in the cell
            // editor, before that value is posted.
            if (changing != null) changing(this, new CellValueChangedEventArgs(rowHandle, column, value));
            if (WriteValue(index, column, value)) RaiseCellValueChanged(GetRowHandle(index), column, value);
        }

        private void RaiseCellValueChanged(int rowHandle, GridColumn column, object value)
        {
            CellValueChangedEventHandler changed = CellValueChanged;
            if (changed != null) changed(this, new CellValueChangedEventArgs(rowHandle, column, value));
            if (Host != null) Host.Invalidate();
        }

        public override void RefreshData()
        {
            int previous = focusedRowHandle;
            ReadFields();
            rowsDirty = true;
            EnsureRows();
            if (Host != null) Host.SyncRows();
            if (previous != focusedRowHandle) RaiseFocusedRowChanged(previous);
        }

        public void RefreshRow(int rowHandle)
        {
            if (Host != null) Host.InvalidateRowHandle(rowHandle);
        }

        // ---- filter ----

        /// <summary>A filter such as "[Name] like '%smith%' or [City] = 'Rome'"; empty shows all rows.</summary>
        public string ActiveFilterString
        {
            get { return activeFilterString; }
            set
            {
                activeFilterString = value ?? string.Empty;
                filter = activeFilterString.Trim().Length == 0 ? null : new FilterStringMatcher(activeFilterString);
                RefreshData();
                ActiveFilter.RaiseChanged();
            }
        }

        /// <summary>The view's filter; Changed tells when ActiveFilterString changes.</summary>
        public ViewFilter ActiveFilter { get; private set; }

        // ---- editing ----

        /// <summary>Writes the value of the open cell editor to the data source.</summary>
        public void PostEditor()
        {
            if (Host != null) Host.CommitOpenEditor();
        }

        /// <summary>Ends the edit of the focused row's data object, so its changes are kept.</summary>
        public void UpdateCurrentRow()
        {
            PostEditor();
            IEditableObject row = GetRow(FocusedRowHandle) as IEditableObject;
            if (row != null) row.EndEdit();
        }

        // ---- focus and selection ----

        public int FocusedRowHandle
        {
            get { EnsureRows(); return focusedRowHandle; }
            set
            {
                int target = IsValidRowHandle(value) ? value : (RowCount > 0 && value >= RowCount ? RowCount - 1 : GridControl.InvalidRowHandle);
                if (target == focusedRowHandle) return;
                int previous = focusedRowHandle;
                focusedRowHandle = target;
                if (Host != null) Host.ShowFocus();
                RaiseFocusedRowChanged(previous);
            }
        }

        public GridColumn FocusedColumn
        {
            get
            {
                if (focusedColumn != null && focusedColumn.View == this) return focusedColumn;
                List<GridColumn> shown = Columns.GetVisibleColumns();
                return shown.Count > 0 ? shown[0] : null;
            }
            set
            {
                focusedColumn = value;
                if (Host != null) Host.ShowFocus();
            }
        }

        public int TopRowIndex
        {
            get { return Host != null ? Host.TopRow : 0; }
            set { if (Host != null) Host.TopRow = value; }
        }

        /// <summary>Called by the shown grid when the user moves the current cell.</summary>
        internal void SetFocusFromHost(int rowHandle, GridColumn column)
        {
            focusedColumn = column;
            if (rowHandle == focusedRowHandle) return;
            int previous = focusedRowHandle;
            focusedRowHandle = rowHandle;
            RaiseFocusedRowChanged(previous);
        }

        private void RaiseFocusedRowChanged(int previous)
        {
            FocusedRowChangedEventHandler handler = FocusedRowChanged;
            // The previous handle is passed in but never reaches the handlers, because the event
            // arguments get only the new handle. In DevExpress the arguments also carry
            // PrevFocusedRowHandle.
            if (handler != null) handler(this, new FocusedRowChangedEventArgs(focusedRowHandle));
        }

        /// <summary>Handles of the selected rows; the focused row when none is shown selected.</summary>
        public int[] GetSelectedRows()
        {
            if (Host != null) return Host.GetSelectedRowHandles();
            return IsValidRowHandle(FocusedRowHandle) ? new int[] { FocusedRowHandle } : new int[0];
        }

        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        internal void RaiseSelectionChanged()
        {
            SelectionChangedEventHandler handler = SelectionChanged;
            // The event arguments here carry nothing. In DevExpress they tell the action (add,
            // remove or refresh) and the row handle it concerns.
            if (handler != null) handler(this, new SelectionChangedEventArgs());
        }

        // ---- columns and drawing ----

        internal void OnColumnsChanged()
        {
            LayoutChanged();
        }

        internal void OnColumnLayoutChanged()
        {
            LayoutChanged();
        }

        internal void OnColumnFieldChanged()
        {
            LayoutChanged();
        }

        internal void OnColumnSortChanged()
        {
            if (IsLocked) { rowsDirty = true; return; }
            RefreshData();
        }

        public override void LayoutChanged()
        {
            if (IsLocked) return;
            rowsDirty = true;
            if (Host != null) Host.SyncAll();
        }

        internal int GetShownWidth(GridColumn column)
        {
            return Host != null ? Host.GetShownWidth(column) : column.Width;
        }

        internal void RaiseColumnWidthChanged(GridColumn column)
        {
            ColumnEventHandler handler = ColumnWidthChanged;
            if (handler != null) handler(this, new ColumnEventArgs(column));
        }

        /// <summary>True when a cell of the column may be edited.</summary>
        internal bool CanEdit(GridColumn column)
        {
            if (!OptionsBehavior.Editable || column == null) return false;
            if (!column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return false;
            PropertyDescriptor field = GetField(column);
            return field != null && !field.IsReadOnly;
        }

        internal bool HasCustomDrawCell { get { return CustomDrawCell != null; } }

        internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e)
        {
            RowCellCustomDrawEventHandler handler = CustomDrawCell;
            if (handler != null) handler(this, e);
        }
    }
}
