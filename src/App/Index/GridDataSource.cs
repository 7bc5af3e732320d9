using System;
using System.Collections;
using System.ComponentModel;
using Matching;

namespace App.Index
{
    /// <summary>
    /// Makes any ITableData bindable: grids, reports and the scheduler storage see one item per
    /// record and one property per column, named by GetColumnName. Values are read with GetData
    /// and written back with SetData, so the table itself stays the only store.
    /// </summary>
    public class GridDataSource : IList, ITypedList
    {
        private readonly ITableData table;
        private PropertyDescriptorCollection properties;

        public GridDataSource(ITableData table)
        {
            this.table = table;
        }

        /// <summary>
        /// The wrapped table.
        /// </summary>
        public ITableData TableWindow
        {
            get { return table; }
        }

        /// <summary>
        /// The wrapped table (the same as TableWindow).
        /// </summary>
        public ITableData GetData()
        {
            return table;
        }

        /// <summary>
        /// Reads a cell by data source row index, whatever order a view shows the rows in.
        /// </summary>
        public object GetCellValue(int row, int column)
        {
            return table.GetData(row, column);
        }

        #region ITypedList

        /// <summary>
        /// One descriptor per column. The column names are read once, on first use; a new
        /// GridDataSource is bound whenever the table's columns change.
        /// </summary>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            if (properties == null)
            {
                int count = table == null ? 0 : table.ColumnCount;
                PropertyDescriptor[] columns = new PropertyDescriptor[count];
                for (int i = 0; i < count; i++)
                {
                    columns[i] = new ColumnDescriptor(this, i, table.GetColumnName(i), ColumnType(i));
                }
                properties = new PropertyDescriptorCollection(columns);
            }
            return properties;
        }

        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return string.Empty;
        }

        /// <summary>
        /// The type of the first row's value, so check and number columns get their editors; a
        /// column that is empty or null in that row is typed as object.
        /// </summary>
        private Type ColumnType(int column)
        {
            if (table.RecordCount > 0)
            {
                object value = table.GetData(0, column);
                if (value != null && value != DBNull.Value)
                {
                    return value.GetType();
                }
            }
            return typeof(object);
        }

        #endregion

        #region IList

        /// <summary>
        /// A null table binds as an empty list.
        /// </summary>
        public int Count
        {
            get { return table == null ? 0 : table.RecordCount; }
        }

        public object this[int index]
        {
            get { return new Row(this, index); }
            set { throw new NotSupportedException(); }
        }

        public bool IsFixedSize
        {
            get { return true; }
        }

        /// <summary>
        /// Cells stay editable through the column descriptors; only rows cannot be added or removed.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool Contains(object value)
        {
            return IndexOf(value) >= 0;
        }

        public int IndexOf(object value)
        {
            Row row = value as Row;
            if (row != null && row.Owner == this && row.Index < Count)
            {
                return row.Index;
            }
            return -1;
        }

        public void CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        public int Add(object value)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        public void Remove(object value)
        {
            throw new NotSupportedException();
        }

        public void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// One record of the table, addressed by its index.
        /// </summary>
        public class Row
        {
            internal readonly GridDataSource Owner;
            internal readonly int Index;

            internal Row(GridDataSource owner, int index)
            {
                Owner = owner;
                Index = index;
            }

            public override bool Equals(object obj)
            {
                Row other = obj as Row;
                return other != null && other.Owner == Owner && other.Index == Index;
            }

            public override int GetHashCode()
            {
                return Index;
            }
        }

        /// <summary>
        /// One column of the table: reads with GetData and writes with SetData.
        /// </summary>
        private class ColumnDescriptor : PropertyDescriptor
        {
            private readonly GridDataSource owner;
            private readonly int column;
            private readonly Type type;

            public ColumnDescriptor(GridDataSource owner, int column, string name, Type type)
                : base(name, null)
            {
                this.owner = owner;
                this.column = column;
                this.type = type;
            }

            public override Type ComponentType
            {
                get { return typeof(Row); }
            }

            public override bool IsReadOnly
            {
                get { return false; }
            }

            public override Type PropertyType
            {
                get { return type; }
            }

            public override object GetValue(object component)
            {
                return owner.table.GetData(((Row)component).Index, column);
            }

            public override void SetValue(object component, object value)
            {
                owner.table.SetData(value, ((Row)component).Index, column);
                OnValueChanged(component, EventArgs.Empty);
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }
}
