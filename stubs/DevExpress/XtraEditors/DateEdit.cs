// Stand-in for part of the DevExpress WinForms suite: the date editor; its button drops down a Windows Forms month calendar.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class DateEdit : PopupBaseEdit
    {
        private readonly EditorButton[] comboButtons = { new EditorButton(ButtonPredefines.Combo) };

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemDateEdit();
        }

        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        public event EventHandler DateTimeChanged;

        /// <summary>The value as a date; DateTime.MinValue when there is none.</summary>
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = Properties.CheckValue(value); }
        }

        protected override string GetEditText(object value)
        {
            if (!(value is DateTime)) return value == null ? string.Empty : value.ToString();
            string format = Properties.EditFormat.FormatString;
            if (string.IsNullOrEmpty(format)) format = Properties.Mask.EditMask;
            if (string.IsNullOrEmpty(format)) format = "d";
            return ((DateTime)value).ToString(format, CultureInfo.CurrentCulture);
        }

        protected override object ParseEditText(string text)
        {
            if (string.IsNullOrEmpty(text)) return null;
            DateTime value;
            if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out value)) return Properties.CheckValue(value);
            return EditValue;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            EventHandler handler = DateTimeChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ShowValue();
        }

        protected override IList<EditorButton> GetShownButtons()
        {
            return comboButtons;
        }

        /// <summary>Drops down a calendar; picking a day sets the date (keeping the time of day).</summary>
        public override void ShowPopup()
        {
            if (Properties.ReadOnly || !IsHandleCreated) return;
            ClosePopup();
            // The popup is the Windows Forms MonthCalendar, without the Today and Clear buttons of
            // the suite's own calendar.
            MonthCalendar calendar = new MonthCalendar { MaxSelectionCount = 1 };
            // Mono's calendar draws no days at the default 8.25 pt font; at 8 pt it does.
            calendar.Font = new System.Drawing.Font(calendar.Font.FontFamily, 8f);
            if (Properties.MinValue != DateTime.MinValue) calendar.MinDate = Properties.MinValue;
            if (Properties.MaxValue != DateTime.MinValue) calendar.MaxDate = Properties.MaxValue;
            DateTime current = EditValue is DateTime ? (DateTime)EditValue : DateTime.Today;
            if (current >= calendar.MinDate && current <= calendar.MaxDate) calendar.SetDate(current);
            calendar.DateSelected += delegate(object sender, DateRangeEventArgs e)
            {
                DateTime picked = e.Start.Date + current.TimeOfDay;
                ClosePopup();
                DateTime = picked;
                Focus();
            };
            ShowPopup(new ToolStripControlHost(calendar) { Padding = Padding.Empty, Margin = Padding.Empty });
            calendar.Focus();
        }
    }
}
