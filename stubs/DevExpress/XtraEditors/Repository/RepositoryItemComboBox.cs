// Stand-in for part of the DevExpress WinForms suite: the settings of a combo box editor (its list of choices).
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.CollectionChanged += delegate { OnPropertiesChanged(); };
            DropDownRows = 7;
        }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }

        public ComboBoxItemCollection Items { get; private set; }

        public int DropDownRows { get; set; }

        public bool Sorted { get; set; }

        public event EventHandler SelectedIndexChanged;

        protected internal void RaiseSelectedIndexChanged(object sender, EventArgs e)
        {
            EventHandler handler = SelectedIndexChanged;
            if (handler != null) handler(sender, e);
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new ComboBoxEdit();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemComboBox source = item as RepositoryItemComboBox;
            if (source != null)
            {
                Items.Clear();
                Items.AddRange(source.Items.ToArray());
                DropDownRows = source.DropDownRows;
                Sorted = source.Sorted;
            }
            base.Assign(item);
        }
    }
}
