// Stand-in for part of the DevExpress WinForms suite: the base report control, which holds what is set and writes itself as plain text.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Which settings a control uses itself rather than taking from its style.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextAlignment { get; set; }
    }

    public class XRControlCollection : OwnedCollection<XRControl>
    {
        internal XRControlCollection(XRControl owner) : base(control => control.Parent = owner)
        {
        }
    }

    /// <summary>
    /// A control of a report. When a document is built it raises BeforePrint and then writes
    /// itself as text: inline controls share a line by their X position, block controls
    /// (panels, sub reports, charts) add lines of their own.
    /// </summary>
    public class XRControl : Component
    {
        /// <summary>Width in report units of one character of the text rendering.</summary>
        internal const int CharWidth = 8;

        private Size size = new Size(100, 25);

        public XRControl()
        {
            Controls = new XRControlCollection(this);
            StylePriority = new StylePriority();
            Text = "";
        }

        public event PrintEventHandler BeforePrint;

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public Point Location { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public StylePriority StylePriority { get; private set; }
        public string NavigateUrl { get; set; }
        public XRControl Parent { get; internal set; }
        public XRControlCollection Controls { get; private set; }

        public Size Size
        {
            get { return size; }
            set { size = value; }
        }

        public int Width
        {
            get { return size.Width; }
            set { size = new Size(value, size.Height); }
        }

        public int Height
        {
            get { return size.Height; }
            set { size = new Size(size.Width, value); }
        }

        /// <summary>Raises BeforePrint; false when a handler cancelled printing the control.</summary>
        internal bool RaiseBeforePrint()
        {
            PrintEventArgs e = new PrintEventArgs();
            PrintEventHandler handler = BeforePrint;
            if (handler != null)
            {
                handler(this, e);
            }
            return !e.Cancel;
        }

        /// <summary>True for controls that write lines of their own instead of a piece of a line.</summary>
        internal virtual bool IsBlock
        {
            get { return false; }
        }

        /// <summary>The text an inline control shows on its line.</summary>
        internal virtual string GetPrintText()
        {
            return (Text ?? "").Replace("\r\n", " ").Replace('\n', ' ');
        }

        /// <summary>Writes a block control's lines, indented by the given number of characters.</summary>
        internal virtual void RenderBlock(List<string> lines, int indent)
        {
            RenderChildren(lines, indent);
        }

        /// <summary>Writes the child controls: one line per row of inline controls, then their blocks.</summary>
        internal void RenderChildren(List<string> lines, int indent)
        {
            List<XRControl> printed = new List<XRControl>();
            foreach (XRControl child in Controls)
            {
                if (child.RaiseBeforePrint())
                {
                    printed.Add(child);
                }
            }
            foreach (IGrouping<int, XRControl> row in printed.OrderBy(c => c.Location.Y).ThenBy(c => c.Location.X).GroupBy(c => c.Location.Y))
            {
                StringBuilder line = new StringBuilder();
                foreach (XRControl control in row.Where(c => !c.IsBlock))
                {
                    string text = control.GetPrintText();
                    int column = control.Location.X / CharWidth;
                    if (line.Length < column)
                    {
                        line.Append(' ', column - line.Length);
                    }
                    else if (line.Length > 0 && text.Length > 0)
                    {
                        line.Append(' ');
                    }
                    line.Append(text);
                }
                string done = line.ToString().TrimEnd();
                if (done.Length > 0)
                {
                    lines.Add(new string(' ', indent) + done);
                }
                foreach (XRControl block in row.Where(c => c.IsBlock))
                {
                    block.RenderBlock(lines, indent + block.Location.X / CharWidth);
                }
            }
        }
    }
}
