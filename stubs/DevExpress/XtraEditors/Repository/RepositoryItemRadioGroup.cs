// Stand-in for part of the DevExpress WinForms suite: the settings of a radio group (its items and how many columns they fill).
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Holds the group's items and column count, calling OnPropertiesChanged when either changes.
    /// An edit value shows as its item's Description, and Assign builds new items from the source's
    /// rather than sharing them.
    /// </summary>
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private int columns;

        public RepositoryItemRadioGroup()
        {
            Items = new RadioGroupItemCollection();
            Items.CollectionChanged += delegate { OnPropertiesChanged(); };
        }

        public override string EditorTypeName { get { return "RadioGroup"; } }

        public RadioGroupItemCollection Items { get; private set; }

        /// <summary>Number of columns the items are laid out in; 0 lets the control choose.</summary>
        public int Columns
        {
            get { return columns; }
            set { columns = value; OnPropertiesChanged(); }
        }

        public bool EnableFocusRect { get; set; }

        public event EventHandler SelectedIndexChanged;

        protected internal void RaiseSelectedIndexChanged(object sender, EventArgs e)
        {
            EventHandler handler = SelectedIndexChanged;
            if (handler != null) handler(sender, e);
        }

        protected override string FormatDisplayText(object editValue)
        {
            int index = Items.GetItemIndexByValue(editValue);
            return index < 0 ? base.FormatDisplayText(editValue) : Items[index].Description;
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new RadioGroup();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemRadioGroup source = item as RepositoryItemRadioGroup;
            if (source != null)
            {
                Items.Clear();
                foreach (RadioGroupItem i in source.Items) Items.Add(new RadioGroupItem(i.Value, i.Description) { Enabled = i.Enabled, Tag = i.Tag });
                columns = source.columns;
                EnableFocusRect = source.EnableFocusRect;
            }
            base.Assign(item);
        }
    }
}
