// Stand-in for part of the DevExpress WinForms suite: a bar (toolbar, main menu or status bar), shown as a Windows Forms tool strip.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarOptions
    {
        public bool AllowRename { get; set; }
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
    }

    /// <summary>
    /// A toolbar: its links become the items of a tool strip that the manager puts into the dock
    /// control of the bar's side (or straight onto the form when there is none).
    /// </summary>
    public class Bar
    {
        private readonly ToolStrip strip = new ToolStrip();
        private readonly Padding defaultPadding;
        private string text = "";
        private bool visible = true;

        public Bar()
        {
            OptionsBar = new BarOptions();
            LinksPersistInfo = new LinksInfo(RefreshItems);
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.Tag = this;
            defaultPadding = strip.Padding;
            strip.SizeChanged += delegate { RefitParent(); };
        }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; strip.Text = text; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; strip.Visible = value; RefitParent(); }
        }

        private void RefitParent()
        {
            BarDockControl dock = strip.Parent as BarDockControl;
            if (dock != null)
            {
                dock.FitToBars();
            }
        }

        /// <summary>The padding the strip has when nothing is set over it.</summary>
        internal Padding DefaultPadding
        {
            get { return defaultPadding; }
        }

        /// <summary>The tool strip that shows this bar.</summary>
        internal ToolStrip Strip
        {
            get { return strip; }
        }

        private void RefreshItems()
        {
            strip.SuspendLayout();
            LinksPersistInfo.FillInto(strip.Items, false);
            strip.ResumeLayout();
        }

        /// <summary>
        /// Sets the strip up for the side it docks to. A MultiLine bar keeps one row too: a flowing
        /// strip does not grow to its rows here, so the items that don't fit go to its overflow menu.
        /// </summary>
        internal void Arrange()
        {
            strip.Name = BarName;
            strip.Stretch = OptionsBar.UseWholeRow;
            switch (DockStyle)
            {
                case BarDockStyle.Left:
                case BarDockStyle.Right:
                    strip.Dock = DockStyle == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Right;
                    strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                    break;
                case BarDockStyle.Bottom:
                    strip.Dock = System.Windows.Forms.DockStyle.Bottom;
                    break;
                default:
                    strip.Dock = System.Windows.Forms.DockStyle.Top;
                    break;
            }
        }
    }
}
