// Stand-in for part of the DevExpress WinForms suite: the check box editor, a Windows Forms check box inside; Properties.Caption is its text.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        private readonly CheckBox box;
        private bool updatingBox;
        private bool lastChecked;

        public CheckEdit()
        {
            // This stub shows the value through a hosted Windows Forms CheckBox, whereas the
            // suite's CheckEdit paints its own check mark from the skin, so its look and sizing
            // differ.
            box = new CheckBox { Dock = DockStyle.Fill, AutoSize = false, UseVisualStyleBackColor = true };
            box.CheckedChanged += OnBoxCheckedChanged;
            box.Click += delegate { OnClick(EventArgs.Empty); };
            box.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            box.LostFocus += delegate { OnLostFocus(EventArgs.Empty); };
            box.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
            Controls.Add(box);
            BackColor = Color.Transparent;
            Size = new Size(75, 19);
            EditValue = Properties.ValueUnchecked;
            IsModified = false;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemCheckEdit();
        }

        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public event EventHandler CheckedChanged
        {
            add { Properties.CheckedChanged += value; }
            remove { Properties.CheckedChanged -= value; }
        }

        public event EventHandler CheckStateChanged;

        /// <summary>
        /// Nothing in this stub reads this setting, whereas in the suite it lets a layout control
        /// size the editor to its content.
        /// </summary>
        public bool AutoSizeInLayoutControl { get; set; }

        public bool Checked
        {
            get { return Properties.IsChecked(EditValue); }
            set { EditValue = value ? Properties.ValueChecked : Properties.ValueUnchecked; }
        }

        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : (Properties.AllowGrayed && Equals(EditValue, Properties.ValueGrayed) ? CheckState.Indeterminate : CheckState.Unchecked); }
            set
            {
                if (value == CheckState.Indeterminate && Properties.AllowGrayed) EditValue = Properties.ValueGrayed;
                else Checked = value == CheckState.Checked;
            }
        }

        public override string Text
        {
            get { return Properties == null ? "" : Properties.Caption; } // null while the base constructor asks
            set { Properties.Caption = value; }
        }

        protected override void OnEditValueChanged()
        {
            bool wasChecked = lastChecked;
            lastChecked = Checked;
            ShowValue();
            Properties.RaiseEditValueChanged(this, EventArgs.Empty);
            if (wasChecked != lastChecked) Properties.RaiseCheckedChanged(this, EventArgs.Empty);
            EventHandler handler = CheckStateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void OnEditValueRefused()
        {
            ShowValue();
        }

        private void ShowValue()
        {
            updatingBox = true;
            try { box.CheckState = CheckState; }
            finally { updatingBox = false; }
        }

        private void OnBoxCheckedChanged(object sender, EventArgs e)
        {
            if (updatingBox) return;
            if (Properties.ReadOnly)
            {
                ShowValue();
                return;
            }
            Checked = box.Checked;
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (box == null) return;
            box.Text = Properties.Caption;
            box.AutoCheck = !Properties.ReadOnly;
            if (Properties.Appearance.Options.UseFont) box.Font = Properties.Appearance.Font;
            if (Properties.Appearance.Options.UseForeColor) box.ForeColor = Properties.Appearance.ForeColor;
            ShowValue();
        }
    }
}
