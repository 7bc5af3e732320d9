// Stand-in for part of the DevExpress WinForms suite: the date navigator of a scheduler, here a month calendar.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraScheduler
{
    /// <summary>A month calendar; picking a date moves its scheduler's Start there.</summary>
    public class DateNavigator : MonthCalendar, ISupportInitialize
    {
        public DateNavigator()
        {
            // Mono's calendar draws no days at the default 8.25 pt font; at 8 pt it does.
            Font = new System.Drawing.Font(Font.FontFamily, 8f);
            DateSelected += delegate
            {
                if (SchedulerControl != null)
                {
                    SchedulerControl.Start = SelectionStart;
                }
            };
        }

        public SchedulerControl SchedulerControl { get; set; }
        public DateEditCalendarViewType View { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
