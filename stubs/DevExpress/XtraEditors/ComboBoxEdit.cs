// Stand-in for part of the DevExpress WinForms suite: the combo box editor; its combo button (or F4/Alt+Down) drops down the list of Properties.Items.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : PopupBaseEdit
    {
        private readonly EditorButton implicitComboButton = new EditorButton(ButtonPredefines.Combo);
        private int lastIndex = -1;

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemComboBox();
        }

        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public event EventHandler SelectedIndexChanged
        {
            add { Properties.SelectedIndexChanged += value; }
            remove { Properties.SelectedIndexChanged -= value; }
        }

        /// <summary>Index in Properties.Items of the current value, -1 when it is not one of them.</summary>
        public int SelectedIndex
        {
            get { return Properties.Items.IndexOf(EditValue); }
            set
            {
                object item = value >= 0 && value < Properties.Items.Count ? Properties.Items[value] : null;
                EditValue = item;
            }
        }

        public object SelectedItem
        {
            get { int index = SelectedIndex; return index < 0 ? null : Properties.Items[index]; }
            set { EditValue = value; }
        }

        protected override object ParseEditText(string text)
        {
            foreach (object item in Properties.Items)
            {
                if (item != null && item.ToString() == text) return item;
            }
            return text;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            lastIndex = SelectedIndex;
        }

        protected override IList<EditorButton> GetShownButtons()
        {
            if (Properties.Buttons.Count > 0) return Properties.Buttons;
            return new EditorButton[] { implicitComboButton };
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Down && Properties.Items.Count > 0 && !Properties.ReadOnly)
            {
                SelectedIndex = Math.Min(SelectedIndex + 1, Properties.Items.Count - 1);
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up && Properties.Items.Count > 0 && !Properties.ReadOnly)
            {
                SelectedIndex = Math.Max(SelectedIndex - 1, 0);
                e.Handled = true;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor && !IsPopupOpen) ShowPopup();
        }

        /// <summary>Drops down the list of items under the editor.</summary>
        public override void ShowPopup()
        {
            if (Properties.ReadOnly || !IsHandleCreated) return;
            ClosePopup();
            // The drop-down here is a plain Windows Forms ListBox in a tool-strip host, not the
            // suite's own skinned popup form.
            ListBox list = new ListBox { IntegralHeight = true, BorderStyle = BorderStyle.None, Font = Font };
            foreach (object item in Properties.Items) list.Items.Add(item ?? string.Empty);
            list.SelectedIndex = SelectedIndex;
            list.Width = Width;
            list.Height = Math.Max(1, Math.Min(Properties.Items.Count, Properties.DropDownRows)) * list.ItemHeight + 4;
            list.MouseClick += delegate { Pick(list.SelectedIndex); };
            list.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter) Pick(list.SelectedIndex);
                else if (e.KeyCode == Keys.Escape) ClosePopup();
            };
            ShowPopup(new ToolStripControlHost(list) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false, Size = list.Size });
            list.Focus();
        }

        private void Pick(int index)
        {
            ClosePopup();
            if (index >= 0) SelectedIndex = index;
            Focus();
        }
    }
}
