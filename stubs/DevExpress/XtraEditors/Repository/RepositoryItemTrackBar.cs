// Stand-in for part of the DevExpress WinForms suite: the settings of a track bar (range, ticks, steps).
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Holds the track bar's range, tick and step settings, defaulting to 0..10. CheckValue clamps
    /// a value into Minimum..Maximum, so 12 gives 10.
    /// </summary>
    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int minimum;
        private int maximum = 10;
        private int tickFrequency = 1;
        private int smallChange = 1;
        private int largeChange = 5;
        private Orientation orientation = Orientation.Horizontal;
        private TickStyle tickStyle = TickStyle.BottomRight;

        public override string EditorTypeName { get { return "TrackBarControl"; } }

        public int Minimum { get { return minimum; } set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get { return maximum; } set { maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get { return tickFrequency; } set { tickFrequency = value; OnPropertiesChanged(); } }
        public int SmallChange { get { return smallChange; } set { smallChange = value; OnPropertiesChanged(); } }
        public int LargeChange { get { return largeChange; } set { largeChange = value; OnPropertiesChanged(); } }
        public Orientation Orientation { get { return orientation; } set { orientation = value; OnPropertiesChanged(); } }
        public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; OnPropertiesChanged(); } }

        public int CheckValue(int value)
        {
            if (value < minimum) return minimum;
            if (value > maximum) return maximum;
            return value;
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new TrackBarControl();
        }
    }
}
