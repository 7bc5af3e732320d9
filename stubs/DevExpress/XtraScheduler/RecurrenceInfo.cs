// Stand-in for part of the DevExpress WinForms suite: the recurrence of a pattern appointment, with the dates it gives and a plain XML form for storing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DevExpress.XtraScheduler
{
    /// <summary>
    /// How a pattern repeats: every Periodicity days, weeks (on WeekDays), months (on DayNumber,
    /// or on WeekDays of WeekOfMonth) or years (in Month), from Start, for ever, OccurrenceCount
    /// times or until End.
    /// </summary>
    public class RecurrenceInfo
    {
        /// <summary>How many years ahead the pattern is followed.</summary>
        private const int YearsAhead = 500;

        public RecurrenceInfo()
        {
            Start = DateTime.Today;
            End = DateTime.Today;
            Periodicity = 1;
            DayNumber = 1;
            Month = 1;
            OccurrenceCount = 1;
            WeekDays = WeekDays.Monday;
        }

        /// <summary>Raised when a setting changes, so that the owner can store it.</summary>
        internal event EventHandler Changed;

        private DateTime start, end;
        private bool allDay;
        private int dayNumber, month, occurrenceCount, periodicity;
        private TimeSpan duration;
        private RecurrenceRange range;
        private RecurrenceType type;
        private WeekDays weekDays;
        private WeekOfMonth weekOfMonth;

        public DateTime Start { get { return start; } set { start = value; OnChanged(); } }
        public DateTime End { get { return end; } set { end = value; OnChanged(); } }
        public bool AllDay { get { return allDay; } set { allDay = value; OnChanged(); } }
        public int DayNumber { get { return dayNumber; } set { dayNumber = value; OnChanged(); } }
        public int Month { get { return month; } set { month = value; OnChanged(); } }
        public int OccurrenceCount { get { return occurrenceCount; } set { occurrenceCount = value; OnChanged(); } }
        public int Periodicity { get { return periodicity; } set { periodicity = value; OnChanged(); } }
        public TimeSpan Duration { get { return duration; } set { duration = value; OnChanged(); } }
        public RecurrenceRange Range { get { return range; } set { range = value; OnChanged(); } }
        public RecurrenceType Type { get { return type; } set { type = value; OnChanged(); } }
        public WeekDays WeekDays { get { return weekDays; } set { weekDays = value; OnChanged(); } }
        public WeekOfMonth WeekOfMonth { get { return weekOfMonth; } set { weekOfMonth = value; OnChanged(); } }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>The start of the index-th occurrence (from 0), or null past the end of the range.</summary>
        public DateTime? GetOccurrenceStart(int index)
        {
            if (index < 0 || (Range == RecurrenceRange.OccurrenceCount && index >= OccurrenceCount))
            {
                return null;
            }
            // Daily patterns here ignore WeekDays; DevExpress also lets a daily pattern fall only
            // on work days, through WeekDays.WorkDays.
            if (Type != RecurrenceType.Weekly && Type != RecurrenceType.Monthly && Type != RecurrenceType.Yearly)
            {
                // Daily: every Periodicity-th day from the start, found without walking the days.
                DateTime dayOf = Start.Date.AddDays((double)index * Math.Max(1, Periodicity));
                return Range == RecurrenceRange.EndByDate && dayOf > End.Date ? (DateTime?)null : dayOf + Start.TimeOfDay;
            }
            int i = 0;
            foreach (DateTime day in Days())
            {
                if (Range == RecurrenceRange.EndByDate && day > End.Date)
                {
                    return null;
                }
                if (i == index)
                {
                    return day + Start.TimeOfDay;
                }
                i++;
            }
            return null;
        }

        /// <summary>The days a weekly, monthly or yearly pattern falls on, in order, from the day of Start.</summary>
        private IEnumerable<DateTime> Days()
        {
            DateTime first = Start.Date;
            int step = Math.Max(1, Periodicity);
            WeekDays days = WeekDays == 0 ? ToWeekDays(first.DayOfWeek) : WeekDays;
            switch (Type)
            {
                case RecurrenceType.Weekly:
                    DateTime weekStart = first.AddDays(-(int)first.DayOfWeek);
                    for (int week = 0; week < 53 * YearsAhead; week += step)
                    {
                        for (int d = 0; d < 7; d++)
                        {
                            DateTime day = weekStart.AddDays(week * 7 + d);
                            if (day >= first && (days & ToWeekDays(day.DayOfWeek)) != 0)
                            {
                                yield return day;
                            }
                        }
                    }
                    break;
                case RecurrenceType.Monthly:
                case RecurrenceType.Yearly:
                    bool yearly = Type == RecurrenceType.Yearly;
                    DateTime period = yearly ? new DateTime(first.Year, 1, 1) : new DateTime(first.Year, first.Month, 1);
                    for (int n = 0; n < (yearly ? 1 : 12) * YearsAhead; n += step)
                    {
                        DateTime monthStart = yearly ? period.AddYears(n).AddMonths(Math.Max(1, Math.Min(12, Month)) - 1) : period.AddMonths(n);
                        DateTime day = DayInMonth(monthStart, days);
                        if (day >= first)
                        {
                            yield return day;
                        }
                    }
                    break;
            }
        }

        /// <summary>The day of a month the pattern picks: DayNumber, or the WeekOfMonth-th of the week days.</summary>
        private DateTime DayInMonth(DateTime monthStart, WeekDays days)
        {
            int length = DateTime.DaysInMonth(monthStart.Year, monthStart.Month);
            if (WeekOfMonth == WeekOfMonth.None)
            {
                return monthStart.AddDays(Math.Max(1, Math.Min(length, DayNumber)) - 1);
            }
            List<DateTime> matches = new List<DateTime>();
            for (int d = 0; d < length; d++)
            {
                DateTime day = monthStart.AddDays(d);
                if ((days & ToWeekDays(day.DayOfWeek)) != 0)
                {
                    matches.Add(day);
                }
            }
            int wanted = WeekOfMonth == WeekOfMonth.Last ? matches.Count - 1 : Math.Min(matches.Count - 1, (int)WeekOfMonth - 1);
            return matches[wanted];
        }

        private static WeekDays ToWeekDays(DayOfWeek day)
        {
            return (WeekDays)(1 << (int)day);
        }

        /// <summary>The settings as one XML element, for a text column.</summary>
        public string ToXml()
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = document.CreateElement("RecurrenceInfo");
            // The attributes are this stub's own and carry no Id; DevExpress's RecurrenceInfo has
            // a Guid Id written into its XML, so a string from DevExpress's ToXml need not parse
            // in FromXml here.
            element.SetAttribute("Start", start.ToString("o", CultureInfo.InvariantCulture));
            element.SetAttribute("End", end.ToString("o", CultureInfo.InvariantCulture));
            element.SetAttribute("AllDay", allDay.ToString());
            element.SetAttribute("DayNumber", dayNumber.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("Month", month.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("OccurrenceCount", occurrenceCount.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("Periodicity", periodicity.ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("Duration", duration.ToString("c", CultureInfo.InvariantCulture));
            element.SetAttribute("Range", range.ToString());
            element.SetAttribute("Type", type.ToString());
            element.SetAttribute("WeekDays", ((int)weekDays).ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("WeekOfMonth", weekOfMonth.ToString());
            return element.OuterXml;
        }

        /// <summary>Reads settings written by ToXml.</summary>
        public void FromXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlElement element = document.DocumentElement;
            start = DateTime.Parse(element.GetAttribute("Start"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            end = DateTime.Parse(element.GetAttribute("End"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            allDay = bool.Parse(element.GetAttribute("AllDay"));
            dayNumber = int.Parse(element.GetAttribute("DayNumber"), CultureInfo.InvariantCulture);
            month = int.Parse(element.GetAttribute("Month"), CultureInfo.InvariantCulture);
            occurrenceCount = int.Parse(element.GetAttribute("OccurrenceCount"), CultureInfo.InvariantCulture);
            periodicity = int.Parse(element.GetAttribute("Periodicity"), CultureInfo.InvariantCulture);
            duration = TimeSpan.ParseExact(element.GetAttribute("Duration"), "c", CultureInfo.InvariantCulture);
            range = (RecurrenceRange)Enum.Parse(typeof(RecurrenceRange), element.GetAttribute("Range"));
            type = (RecurrenceType)Enum.Parse(typeof(RecurrenceType), element.GetAttribute("Type"));
            weekDays = (WeekDays)int.Parse(element.GetAttribute("WeekDays"), CultureInfo.InvariantCulture);
            weekOfMonth = (WeekOfMonth)Enum.Parse(typeof(WeekOfMonth), element.GetAttribute("WeekOfMonth"));
        }
    }
}
