// Stand-in for part of the DevExpress WinForms suite: drawing of the thin frames (borders) around panels.
using System.Drawing;

namespace DevExpress.Utils.Frames
{
    public static class FrameHelper
    {
        /// <summary>Draws a one-pixel frame just inside the bounds.</summary>
        public static void DrawFrame(Graphics graphics, Rectangle bounds, Color color)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            using (Pen pen = new Pen(color))
            {
                graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
        }
    }
}
