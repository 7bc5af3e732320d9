// Stand-in for part of the DevExpress WinForms suite: the scheduler enumerations.
using System;

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }

    public enum UsedAppointmentType { None, Recurring, NonRecurring, All, Custom }

    public enum SchedulerViewType { Day, Week, Month, WorkWeek, Timeline }

    public enum SchedulerMenuItemId
    {
        Custom, DefaultMenu, AppointmentMenu, RulerMenu, NewAppointment, NewAllDayEvent, NewRecurringAppointment,
        NewRecurringEvent, OpenAppointment, EditSeries, RestoreOccurrence, DeleteAppointment
    }

    public enum RecurrenceType { Daily, Weekly, Monthly, Yearly, Minutely, Hourly }

    public enum RecurrenceRange { NoEndDate, OccurrenceCount, EndByDate }

    [Flags]
    public enum WeekDays
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64,
        WeekendDays = Sunday | Saturday,
        WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        EveryDay = WeekendDays | WorkDays
    }

    public enum WeekOfMonth { None, First, Second, Third, Fourth, Last }
}
