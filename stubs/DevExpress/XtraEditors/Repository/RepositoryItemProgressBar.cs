// Stand-in for part of the DevExpress WinForms suite: the settings of a progress bar (range, step, direction, title).
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Keeps the bar's range and look. CheckValue clamps a position into Minimum..Maximum. The
    /// display text is that position as a truncated percent of the range, with a value that is not
    /// a number counted as Minimum. So 50 in 0..200 shows "25%", and a range of zero or less shows
    /// "0%".
    /// </summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 100;
        private bool showTitle;
        private ProgressKind progressKind;

        public RepositoryItemProgressBar()
        {
            Step = 10;
            PercentView = true;
        }

        public override string EditorTypeName { get { return "ProgressBarControl"; } }

        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get; set; }
        public bool ShowTitle { get { return showTitle; } set { showTitle = value; OnPropertiesChanged(); } }
        public bool PercentView { get; set; }
        public ProgressKind ProgressKind { get { return progressKind; } set { progressKind = value; OnPropertiesChanged(); } }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }

        /// <summary>The position kept within Minimum..Maximum.</summary>
        public int CheckValue(int value)
        {
            if (value < minimum) return minimum;
            if (value > maximum) return maximum;
            return value;
        }

        protected override string FormatDisplayText(object editValue)
        {
            double position;
            if (editValue == null || !double.TryParse(System.Convert.ToString(editValue), out position)) position = minimum;
            if (!PercentView) return position.ToString();
            int range = maximum - minimum;
            return (range <= 0 ? 0 : (int)((position - minimum) * 100 / range)) + "%";
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new ProgressBarControl();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemProgressBar source = item as RepositoryItemProgressBar;
            if (source != null)
            {
                minimum = source.minimum;
                maximum = source.maximum;
                Step = source.Step;
                showTitle = source.showTitle;
                PercentView = source.PercentView;
                progressKind = source.progressKind;
            }
            base.Assign(item);
        }
    }
}
