// Stand-in for part of the DevExpress WinForms suite: the time editor (Time, shown as the time of day, with up/down buttons).
using System;
using System.Globalization;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Time reads a DateTime, or a TimeSpan added to DateTime.MinValue. Text is shown and parsed
    /// with EditFormat, else the edit mask, else "T", and parsing keeps Time's date. Spin adds
    /// direction minutes.
    /// </summary>
    public class TimeEdit : BaseSpinEdit
    {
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

        protected override void Spin(int direction)
        {
            Time = Time.AddMinutes(direction);
        }
    }
}
