// Stand-in for part of the DevExpress WinForms suite: the radio group editor. It keeps the chosen item, so items that
// share a Value stay apart; EditValue set directly selects the first item with that Value.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class RadioGroup : BaseEdit
    {
        private readonly List<RadioButton> buttons = new List<RadioButton>();
        private bool updatingButtons;
        private int lastIndex = -1;
        private int chosenIndex = -1;

        public RadioGroup()
        {
            Size = new Size(100, 96);
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemRadioGroup();
        }

        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public event EventHandler SelectedIndexChanged
        {
            add { Properties.SelectedIndexChanged += value; }
            remove { Properties.SelectedIndexChanged -= value; }
        }

        /// <summary>The chosen item while its Value is EditValue, else the first item whose Value equals EditValue, -1 if none; setting it sets EditValue to that item's Value.</summary>
        public int SelectedIndex
        {
            get
            {
                if (chosenIndex >= 0 && chosenIndex < Properties.Items.Count && Equals(Properties.Items[chosenIndex].Value, EditValue)) return chosenIndex;
                return Properties.Items.GetItemIndexByValue(EditValue);
            }
            set
            {
                int previous = SelectedIndex;
                chosenIndex = value;
                object newValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null;
                if (!Equals(EditValue, newValue)) EditValue = newValue;
                else if (SelectedIndex != previous) OnEditValueChanged();
            }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ShowSelection();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            Properties.RaiseSelectedIndexChanged(this, EventArgs.Empty);
        }

        protected override void OnEditValueRefused()
        {
            ShowSelection();
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (buttons == null) return;
            lastIndex = SelectedIndex;
            BuildButtons();
        }

        private void BuildButtons()
        {
            SuspendLayout();
            foreach (RadioButton b in buttons)
            {
                Controls.Remove(b);
                b.Dispose();
            }
            buttons.Clear();
            for (int i = 0; i < Properties.Items.Count; i++)
            {
                RadioGroupItem item = Properties.Items[i];
                int index = i;
                RadioButton b = new RadioButton { Text = item.Description, Enabled = item.Enabled, AutoCheck = false, UseVisualStyleBackColor = true, TabStop = i == 0 };
                if (Properties.Appearance.Options.UseFont) b.Font = Properties.Appearance.Font;
                if (Properties.Appearance.Options.UseForeColor) b.ForeColor = Properties.Appearance.ForeColor;
                b.Click += delegate { if (!Properties.ReadOnly) SelectedIndex = index; };
                b.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
                b.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
                buttons.Add(b);
                Controls.Add(b);
            }
            ShowSelection();
            ResumeLayout(false);
            PerformLayout();
        }

        private void ShowSelection()
        {
            if (updatingButtons) return;
            updatingButtons = true;
            try
            {
                int selected = SelectedIndex;
                for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == selected;
            }
            finally { updatingButtons = false; }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int count = buttons.Count;
            if (count == 0) return;
            int columns = Properties.Columns;
            if (columns <= 0) columns = Width > Height * 2 ? count : 1;
            int rows = (count + columns - 1) / columns;
            Rectangle area = ClientRectangle;
            area.Inflate(-2, -2);
            int cellWidth = Math.Max(1, area.Width / columns);
            int cellHeight = Math.Max(1, area.Height / rows);
            for (int i = 0; i < count; i++)
            {
                int row = i / columns;
                int col = i % columns;
                buttons[i].SetBounds(area.Left + col * cellWidth, area.Top + row * cellHeight + Math.Max(0, (cellHeight - 20) / 2), cellWidth, Math.Min(cellHeight, 20));
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Properties.ReadOnly || Properties.Items.Count == 0) return;
            if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) { SelectedIndex = Math.Min(SelectedIndex + 1, Properties.Items.Count - 1); e.Handled = true; }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) { SelectedIndex = Math.Max(SelectedIndex - 1, 0); e.Handled = true; }
        }
    }
}
