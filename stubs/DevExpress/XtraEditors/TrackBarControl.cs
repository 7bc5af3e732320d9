// Stand-in for part of the DevExpress WinForms suite: the track bar (slider) editor, a Windows Forms track bar inside; Value is its position.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TrackBarControl : BaseEdit
    {
        private readonly TrackBar bar;
        private bool updatingBar;

        public TrackBarControl()
        {
            bar = new TrackBar { Dock = DockStyle.Fill, AutoSize = false };
            bar.ValueChanged += delegate
            {
                if (updatingBar) return;
                if (Properties.ReadOnly) ShowValue();
                else Value = bar.Value;
            };
            bar.GotFocus += delegate { OnGotFocus(EventArgs.Empty); };
            bar.Scroll += delegate { OnScroll(); };
            Controls.Add(bar);
            Size = new Size(104, 45);
            OnPropertiesChanged();
            EditValue = Properties.Minimum;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTrackBar();
        }

        public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }

        public event EventHandler ValueChanged;

        public event EventHandler Scroll;

        public int Value
        {
            get { return EditValue is int ? (int)EditValue : Properties.Minimum; }
            set { EditValue = Properties.CheckValue(value); }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            set { base.EditValue = value == null || value is DBNull ? (object)Properties.Minimum : Properties.CheckValue(Convert.ToInt32(value)); }
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ShowValue();
            EventHandler handler = ValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void OnEditValueRefused()
        {
            ShowValue();
        }

        private void OnScroll()
        {
            EventHandler handler = Scroll;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void ShowValue()
        {
            if (bar == null) return;
            updatingBar = true;
            try { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Value)); }
            finally { updatingBar = false; }
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            if (bar == null) return;
            updatingBar = true;
            try
            {
                RepositoryItemTrackBar p = Properties;
                bar.Minimum = Math.Min(p.Minimum, p.Maximum);
                bar.Maximum = Math.Max(p.Minimum, p.Maximum);
                bar.TickFrequency = Math.Max(1, p.TickFrequency);
                bar.SmallChange = p.SmallChange;
                bar.LargeChange = p.LargeChange;
                bar.Orientation = p.Orientation;
                bar.TickStyle = p.TickStyle;
            }
            finally { updatingBar = false; }
            if (EditValue is int && (int)EditValue != Properties.CheckValue((int)EditValue)) Value = (int)EditValue;
            ShowValue();
        }
    }
}
