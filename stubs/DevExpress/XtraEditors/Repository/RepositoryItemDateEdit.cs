// Stand-in for part of the DevExpress WinForms suite: the settings of a date editor (range, calendar view, time part).
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemDateEdit()
        {
            MinValue = DateTime.MinValue;
            MaxValue = DateTime.MinValue;
            VistaTimeProperties = new RepositoryItemTimeEdit();
        }

        public override string EditorTypeName { get { return "DateEdit"; } }

        /// <summary>Bounds of the date; DateTime.MinValue means none.</summary>
        public DateTime MinValue { get; set; }
        public DateTime MaxValue { get; set; }

        public DateEditCalendarViewType CalendarView { get; set; }

        public DevExpress.Utils.DefaultBoolean VistaDisplayMode { get; set; }

        public DevExpress.Utils.DefaultBoolean VistaEditTime { get; set; }

        public bool ShowClear { get; set; }

        /// <summary>Settings of the time part shown beside the calendar.</summary>
        public RepositoryItemTimeEdit VistaTimeProperties { get; private set; }

        public DateTime CheckValue(DateTime value)
        {
            if (MinValue != DateTime.MinValue && value < MinValue) value = MinValue;
            if (MaxValue != DateTime.MinValue && value > MaxValue) value = MaxValue;
            return value;
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new DateEdit();
        }

        /// <summary>
        /// Copies only the date range and calendar view here, leaving ShowClear, the Vista settings
        /// and the time part as they were, unlike DevExpress, whose item copies all its settings.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            RepositoryItemDateEdit source = item as RepositoryItemDateEdit;
            if (source != null)
            {
                MinValue = source.MinValue;
                MaxValue = source.MaxValue;
                CalendarView = source.CalendarView;
            }
            base.Assign(item);
        }
    }
}
