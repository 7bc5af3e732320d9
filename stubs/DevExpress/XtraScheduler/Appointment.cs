// Stand-in for part of the DevExpress WinForms suite: an appointment (single, recurring pattern or one occurrence of a pattern).
using System;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// An appointment as set. A pattern carries a RecurrenceInfo and gives its occurrences through
    /// GetOccurrence. When it belongs to a bound storage, every change is written to its row.
    /// </summary>
    public class Appointment
    {
        private AppointmentType type;
        private DateTime start, end;
        private bool allDay;
        private string subject = "", description = "", location = "", reminderInfo;
        private int labelId, statusId;
        private object resourceId;
        private RecurrenceInfo recurrenceInfo;

        public Appointment(AppointmentType type, DateTime start, DateTime end)
        {
            this.type = type;
            this.start = start;
            this.end = end;
            if (type == AppointmentType.Pattern)
            {
                RecurrenceInfo info = new RecurrenceInfo();
                info.Start = start;
                info.End = end;
                SetRecurrenceInfo(info);
            }
        }

        /// <summary>The storage the appointment is written to, and its row there.</summary>
        internal AppointmentStorage Owner { get; set; }
        internal System.Data.DataRow Row { get; set; }

        public AppointmentType Type { get { return type; } }

        /// <summary>Moving the start keeps the duration.</summary>
        public DateTime Start
        {
            get { return start; }
            set { end = value + (end - start); start = value; OnChanged(); }
        }

        public DateTime End
        {
            get { return end; }
            set { end = value; OnChanged(); }
        }

        public TimeSpan Duration
        {
            get { return end - start; }
            set { end = start + value; OnChanged(); }
        }

        public bool AllDay { get { return allDay; } set { allDay = value; OnChanged(); } }
        public string Subject { get { return subject; } set { subject = value; OnChanged(); } }
        public string Description { get { return description; } set { description = value; OnChanged(); } }
        public string Location { get { return location; } set { location = value; OnChanged(); } }
        public string ReminderInfo { get { return reminderInfo; } set { reminderInfo = value; OnChanged(); } }
        public int LabelId { get { return labelId; } set { labelId = value; OnChanged(); } }
        public int StatusId { get { return statusId; } set { statusId = value; OnChanged(); } }
        public object ResourceId { get { return resourceId; } set { resourceId = value; OnChanged(); } }

        /// <summary>The recurrence of a pattern; null for other appointments.</summary>
        public RecurrenceInfo RecurrenceInfo
        {
            get { return recurrenceInfo; }
        }

        internal void SetRecurrenceInfo(RecurrenceInfo info)
        {
            if (recurrenceInfo != null)
            {
                recurrenceInfo.Changed -= OnRecurrenceChanged;
            }
            recurrenceInfo = info;
            if (recurrenceInfo != null)
            {
                recurrenceInfo.Changed += OnRecurrenceChanged;
            }
        }

        /// <summary>
        /// The index-th occurrence (from 0) of a pattern: a copy starting at the pattern's date for
        /// that index, lasting as long as the pattern. Null past the end of its range, and for an
        /// appointment that is not a pattern.
        /// </summary>
        public Appointment GetOccurrence(int index)
        {
            if (type != AppointmentType.Pattern || recurrenceInfo == null)
            {
                return null;
            }
            DateTime? occurrenceStart = recurrenceInfo.GetOccurrenceStart(index);
            if (!occurrenceStart.HasValue)
            {
                return null;
            }
            Appointment occurrence = new Appointment(AppointmentType.Occurrence, occurrenceStart.Value, occurrenceStart.Value + Duration);
            occurrence.allDay = allDay;
            occurrence.subject = subject;
            occurrence.description = description;
            occurrence.location = location;
            occurrence.labelId = labelId;
            occurrence.statusId = statusId;
            occurrence.resourceId = resourceId;
            return occurrence;
        }

        private void OnRecurrenceChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        private void OnChanged()
        {
            if (Owner != null)
            {
                Owner.WriteRow(this);
            }
        }
    }
}
