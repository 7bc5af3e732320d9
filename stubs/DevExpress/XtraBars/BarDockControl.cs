// Stand-in for part of the DevExpress WinForms suite: the strip of a form's edge that holds docked bars, here a panel.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Holds the tool strips of the bars docked to its side and sizes itself to them. A control that
    /// the form sets over the top bars (a title label) keeps its place: the items start to its right
    /// and the dock is at least as tall as it.
    /// </summary>
    public class BarDockControl : Panel
    {
        private Control layoutParent;

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (layoutParent != null)
            {
                layoutParent.Layout -= OnParentLayout;
            }
            layoutParent = Parent;
            if (layoutParent != null)
            {
                layoutParent.Layout += OnParentLayout;
            }
        }

        private void OnParentLayout(object sender, LayoutEventArgs e)
        {
            if (Dock == DockStyle.Top && Controls.Count > 0)
            {
                FitToBars();
            }
        }

        /// <summary>The bounds of the undocked controls set in front of this dock over the given part of it.</summary>
        private Rectangle CoveredArea(Rectangle part)
        {
            Rectangle covered = Rectangle.Empty;
            if (Parent == null || Dock != DockStyle.Top)
            {
                return covered;
            }
            int own = Parent.Controls.GetChildIndex(this);
            foreach (Control sibling in Parent.Controls)
            {
                if (sibling.Dock == DockStyle.None && sibling.Visible && Parent.Controls.GetChildIndex(sibling) < own
                    && sibling.Bounds.IntersectsWith(part))
                {
                    covered = covered.IsEmpty ? sibling.Bounds : Rectangle.Union(covered, sibling.Bounds);
                }
            }
            return covered;
        }

        internal void FitToBars()
        {
            int extent = 0;
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            foreach (Control child in Controls)
            {
                Bar bar = child.Tag as Bar;
                if (bar != null)
                {
                    Rectangle over = CoveredArea(new Rectangle(Left + child.Left, Top + child.Top, child.Width, child.Height));
                    Padding room = over.IsEmpty ? bar.DefaultPadding : new Padding(over.Right - Left, 0, 0, 0);
                    if (child.Padding != room)
                    {
                        child.Padding = room;
                    }
                }
                if (bar == null || bar.Visible)
                {
                    extent += vertical ? child.PreferredSize.Width : child.PreferredSize.Height;
                }
            }
            Rectangle covered = CoveredArea(new Rectangle(Left, Top, Width, Math.Max(extent, 1)));
            if (!covered.IsEmpty)
            {
                extent = Math.Max(extent, covered.Bottom - Top);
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
