// Stand-in for part of the DevExpress WinForms suite: the time editor (Time, shown as the time of day, with up/down buttons).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TimeEdit : ButtonEdit
    {
        private readonly EditorButton[] spinButtons = { new EditorButton(ButtonPredefines.SpinUp), new EditorButton(ButtonPredefines.SpinDown) };

        public TimeEdit()
        {
            EditValue = DateTime.Today;
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemTimeEdit();
        }

        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }

        /// <summary>The value as a date and time; only its time of day is edited.</summary>
        public DateTime Time
        {
            get
            {
                if (EditValue is DateTime) return (DateTime)EditValue;
                if (EditValue is TimeSpan) return DateTime.MinValue + (TimeSpan)EditValue;
                return DateTime.MinValue;
            }
            set { EditValue = value; }
        }

        private string TimeFormat
        {
            get
            {
                string format = Properties.EditFormat.FormatString;
                if (string.IsNullOrEmpty(format)) format = Properties.Mask.EditMask;
                return string.IsNullOrEmpty(format) ? "T" : format;
            }
        }

        protected override string GetEditText(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString(TimeFormat, CultureInfo.CurrentCulture);
            return value == null ? string.Empty : value.ToString();
        }

        protected override object ParseEditText(string text)
        {
            DateTime parsed;
            if (DateTime.TryParseExact(text, TimeFormat, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out parsed)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out parsed))
            {
                return Time.Date + parsed.TimeOfDay;
            }
            return EditValue;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            ShowValue();
        }

        protected override IList<EditorButton> GetShownButtons()
        {
            return spinButtons;
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (Properties.ReadOnly) return;
            if (button.Kind == ButtonPredefines.SpinUp) Time = Time.AddMinutes(1);
            else if (button.Kind == ButtonPredefines.SpinDown) Time = Time.AddMinutes(-1);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly) return;
            if (e.KeyCode == Keys.Up) { Time = Time.AddMinutes(1); e.Handled = true; }
            else if (e.KeyCode == Keys.Down) { Time = Time.AddMinutes(-1); e.Handled = true; }
        }
    }
}
