// Stand-in for part of the DevExpress WinForms suite: the custom drawing of a grid view's column headers.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);

    /// <summary>What a header shows: its caption, where the caption goes, and the extra parts
    /// (such as the sort glyph) drawn on it.</summary>
    public class GridColumnHeaderInfo
    {
        public GridColumnHeaderInfo(string caption, Rectangle captionRect)
        {
            Caption = caption;
            CaptionRect = captionRect;
            InnerElements = new List<DrawElementInfo>();
        }

        public string Caption { get; private set; }
        public Rectangle CaptionRect { get; private set; }
        public List<DrawElementInfo> InnerElements { get; private set; }
    }

    /// <summary>A column header about to be painted; a handler that paints it sets Handled.</summary>
    public class ColumnHeaderCustomDrawEventArgs : EventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, GridColumn column, AppearanceObject appearance, GridColumnHeaderInfo info)
        {
            Cache = cache;
            Bounds = bounds;
            Column = column;
            Appearance = appearance;
            Info = info;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public GridColumnHeaderInfo Info { get; private set; }
        public bool Handled { get; set; }
    }
}
