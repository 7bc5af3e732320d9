// Stand-in for part of the DevExpress WinForms suite: the recurrence editing controls (daily, weekly, monthly, yearly), here plain numeric boxes and check boxes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI
{
    /// <summary>
    /// Edits a RecurrenceInfo of one recurrence type; each box writes its value into
    /// RecurrenceInfo as it changes.
    /// </summary>
    public class RecurrenceControlBase : XtraUserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
        private readonly List<Action> showValues = new List<Action>();
        private RecurrenceInfo recurrenceInfo;

        protected RecurrenceControlBase(RecurrenceType type)
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += delegate { if (Appearance.Options.UseBackColor) BackColor = Appearance.BackColor; };
            recurrenceInfo = new RecurrenceInfo();
            RecurrenceInfo.Type = type;
            RecurrenceInfo.Range = RecurrenceRange.NoEndDate;
            panel.Dock = DockStyle.Fill;
            panel.BackColor = Color.Transparent;
            Controls.Add(panel);
        }

        public AppearanceObject Appearance { get; private set; }

        /// <summary>
        /// The settings the boxes edit. Setting copies the given settings into them and shows
        /// them in the boxes, so editing never changes the given object itself.
        /// </summary>
        public RecurrenceInfo RecurrenceInfo
        {
            get { return recurrenceInfo; }
            set
            {
                recurrenceInfo.FromXml(value.ToXml());
                foreach (Action show in showValues)
                {
                    show();
                }
            }
        }

        /// <summary>
        /// Adds a captioned number box, starting at value, whose value goes to the given setter;
        /// read gives the value to show when RecurrenceInfo is set.
        /// </summary>
        protected void AddNumber(string caption, int value, int minimum, int maximum, Func<int> read, Action<int> apply)
        {
            NumericUpDown box = new NumericUpDown();
            box.Minimum = minimum;
            box.Maximum = maximum;
            box.Value = Math.Max(minimum, Math.Min(maximum, value));
            box.Width = 60;
            box.ValueChanged += delegate { apply((int)box.Value); };
            apply((int)box.Value);
            showValues.Add(delegate { box.Value = Math.Max(minimum, Math.Min(maximum, read())); });
            AddCaption(caption);
            panel.Controls.Add(box);
        }

        /// <summary>Adds a check box per week day; the checked ones make WeekDays.</summary>
        protected void AddWeekDays()
        {
            panel.SetFlowBreak(panel.Controls[panel.Controls.Count - 1], true);
            WeekDays[] days = { WeekDays.Sunday, WeekDays.Monday, WeekDays.Tuesday, WeekDays.Wednesday, WeekDays.Thursday, WeekDays.Friday, WeekDays.Saturday };
            CheckBox[] boxes = new CheckBox[days.Length];
            for (int i = 0; i < days.Length; i++)
            {
                CheckBox box = new CheckBox();
                box.AutoSize = true;
                box.Text = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[i];
                box.Checked = (RecurrenceInfo.WeekDays & days[i]) != 0;
                box.CheckedChanged += delegate
                {
                    WeekDays chosen = 0;
                    for (int j = 0; j < days.Length; j++)
                    {
                        if (boxes[j].Checked)
                        {
                            chosen |= days[j];
                        }
                    }
                    RecurrenceInfo.WeekDays = chosen;
                };
                boxes[i] = box;
                panel.Controls.Add(box);
            }
            showValues.Add(delegate
            {
                // Each box change writes WeekDays again, so the days to show are taken first.
                WeekDays shown = RecurrenceInfo.WeekDays;
                for (int i = 0; i < days.Length; i++)
                {
                    boxes[i].Checked = (shown & days[i]) != 0;
                }
            });
        }

        private void AddCaption(string caption)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Text = caption;
            label.Margin = new Padding(3, 6, 3, 3);
            panel.Controls.Add(label);
        }
    }

    public class DailyRecurrenceControl : RecurrenceControlBase
    {
        public DailyRecurrenceControl() : base(RecurrenceType.Daily)
        {
            AddNumber("Every (days)", 1, 1, 999, () => RecurrenceInfo.Periodicity, v => RecurrenceInfo.Periodicity = v);
        }
    }

    public class WeeklyRecurrenceControl : RecurrenceControlBase
    {
        public WeeklyRecurrenceControl() : base(RecurrenceType.Weekly)
        {
            AddNumber("Every (weeks)", 1, 1, 99, () => RecurrenceInfo.Periodicity, v => RecurrenceInfo.Periodicity = v);
            AddWeekDays();
        }
    }

    public class MonthlyRecurrenceControl : RecurrenceControlBase
    {
        public MonthlyRecurrenceControl() : base(RecurrenceType.Monthly)
        {
            AddNumber("Day", DateTime.Today.Day, 1, 31, () => RecurrenceInfo.DayNumber, v => RecurrenceInfo.DayNumber = v);
            AddNumber("of every (months)", 1, 1, 99, () => RecurrenceInfo.Periodicity, v => RecurrenceInfo.Periodicity = v);
        }
    }

    public class YearlyRecurrenceControl : RecurrenceControlBase
    {
        public YearlyRecurrenceControl() : base(RecurrenceType.Yearly)
        {
            AddNumber("Month", DateTime.Today.Month, 1, 12, () => RecurrenceInfo.Month, v => RecurrenceInfo.Month = v);
            AddNumber("Day", DateTime.Today.Day, 1, 31, () => RecurrenceInfo.DayNumber, v => RecurrenceInfo.DayNumber = v);
        }
    }
}
