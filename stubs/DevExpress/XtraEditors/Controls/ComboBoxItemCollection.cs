// Stand-in for part of the DevExpress WinForms suite: the list of choices of a combo box editor.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : List<object>
    {
        public event EventHandler CollectionChanged;

        public new int Add(object item)
        {
            base.Add(item);
            OnChanged();
            return Count - 1;
        }

        public void AddRange(object[] items)
        {
            base.AddRange(items);
            OnChanged();
        }

        public new void Insert(int index, object item)
        {
            base.Insert(index, item);
            OnChanged();
        }

        public new bool Remove(object item)
        {
            bool removed = base.Remove(item);
            OnChanged();
            return removed;
        }

        public new void RemoveAt(int index)
        {
            base.RemoveAt(index);
            OnChanged();
        }

        public new void Clear()
        {
            base.Clear();
            OnChanged();
        }

        /// <summary>
        /// BeginUpdate does nothing in this stub: each change still raises CollectionChanged at
        /// once, and EndUpdate raises it one more time, whereas the suite holds notifications back
        /// until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            OnChanged();
        }

        private void OnChanged()
        {
            EventHandler handler = CollectionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
