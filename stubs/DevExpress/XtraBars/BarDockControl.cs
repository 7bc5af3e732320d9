// Stand-in for part of the DevExpress WinForms suite: the strip of a form's edge that holds docked bars, here a panel.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Holds the tool strips of the bars docked to its side and sizes itself to them.</summary>
    public class BarDockControl : Panel
    {
        internal void FitToBars()
        {
            int extent = 0;
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            foreach (Control child in Controls)
            {
                Bar bar = child.Tag as Bar;
                if (bar == null || bar.Visible)
                {
                    extent += vertical ? child.PreferredSize.Width : child.PreferredSize.Height;
                }
            }
            if (vertical)
            {
                Width = extent;
            }
            else
            {
                Height = extent;
            }
        }
    }
}
