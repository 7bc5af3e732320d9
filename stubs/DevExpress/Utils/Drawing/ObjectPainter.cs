// Stand-in for part of the DevExpress WinForms suite: painters of drawn elements (header parts, glyphs) and the element lists custom-draw handlers repaint.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>What a painter needs to draw one element: where, in which state, with which cache.</summary>
    public class ObjectInfoArgs
    {
        public ObjectInfoArgs()
        {
        }

        public ObjectInfoArgs(Rectangle bounds)
        {
            Bounds = bounds;
        }

        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache == null ? null : Cache.Graphics; } }
    }

    /// <summary>Element info with an appearance (colours, font) to draw in.</summary>
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        public StyleObjectInfoArgs()
        {
            Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; set; }
    }

    /// <summary>A header (column header and the like): its caption, where the caption goes, and the inner elements (sort glyph ...).</summary>
    public class HeaderObjectInfoArgs : StyleObjectInfoArgs
    {
        public HeaderObjectInfoArgs()
        {
            Caption = string.Empty;
            InnerElements = new DrawElementInfoCollection();
        }

        public string Caption { get; set; }
        public Rectangle CaptionRect { get; set; }
        public DrawElementInfoCollection InnerElements { get; private set; }
    }

    /// <summary>Draws one kind of element.</summary>
    public abstract class ObjectPainter
    {
        public abstract void DrawObject(ObjectInfoArgs e);

        /// <summary>Draws an element with the given painter on the given cache.</summary>
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null) return;
            GraphicsCache saved = e.Cache;
            e.Cache = cache;
            try { painter.DrawObject(e); }
            finally { e.Cache = saved; }
        }
    }

    /// <summary>One inner element: its painter and what to draw.</summary>
    public class DrawElementInfo
    {
        public DrawElementInfo(ObjectPainter elementPainter, ObjectInfoArgs elementInfo)
        {
            ElementPainter = elementPainter;
            ElementInfo = elementInfo;
            Visible = true;
        }

        public ObjectPainter ElementPainter { get; set; }
        public ObjectInfoArgs ElementInfo { get; set; }
        public bool Visible { get; set; }
    }

    public class DrawElementInfoCollection : List<DrawElementInfo>
    {
    }
}
