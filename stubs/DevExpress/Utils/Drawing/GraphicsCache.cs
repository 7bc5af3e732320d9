// Stand-in for part of the DevExpress WinForms suite: the drawing cache handed to custom-draw handlers (graphics plus reusable brushes).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DevExpress.Utils.Drawing
{
    public class GraphicsCache : IDisposable
    {
        private readonly List<Brush> brushes = new List<Brush>();

        public GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public GraphicsCache(PaintEventArgs e) : this(e.Graphics)
        {
        }

        public Graphics Graphics { get; private set; }

        /// <summary>
        /// Each call makes a new brush and keeps it until Dispose, unlike DevExpress, which hands
        /// back one cached brush per colour.
        /// </summary>
        public Brush GetSolidBrush(Color color)
        {
            Brush brush = new SolidBrush(color);
            brushes.Add(brush);
            return brush;
        }

        public Brush GetGradientBrush(Rectangle bounds, Color color1, Color color2, LinearGradientMode mode)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0) return GetSolidBrush(color1);
            Brush brush = new LinearGradientBrush(bounds, color1, color2, mode);
            brushes.Add(brush);
            return brush;
        }

        public void FillRectangle(Brush brush, Rectangle bounds)
        {
            Graphics.FillRectangle(brush, bounds);
        }

        public void DrawString(string text, Font font, Brush brush, Rectangle bounds, StringFormat format)
        {
            Graphics.DrawString(text, font, brush, bounds, format);
        }

        public void Dispose()
        {
            foreach (Brush brush in brushes) brush.Dispose();
            brushes.Clear();
        }
    }
}
