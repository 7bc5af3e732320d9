// Stand-in for part of the DevExpress WinForms suite: one choice of a radio group (value and caption), and the list of them.
using System;
using System.Collections.Generic;

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem() : this(null, string.Empty)
        {
        }

        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description ?? string.Empty;
            Enabled = true;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class RadioGroupItemCollection : List<RadioGroupItem>
    {
        public event EventHandler CollectionChanged;

        public new void Add(RadioGroupItem item)
        {
            base.Add(item);
            OnChanged();
        }

        public void AddRange(RadioGroupItem[] items)
        {
            base.AddRange(items);
            OnChanged();
        }

        public new void Clear()
        {
            base.Clear();
            OnChanged();
        }

        /// <summary>Index of the first item whose Value equals the given value, -1 if none.</summary>
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Equals(this[i].Value, value)) return i;
            }
            return -1;
        }

        private void OnChanged()
        {
            EventHandler handler = CollectionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
