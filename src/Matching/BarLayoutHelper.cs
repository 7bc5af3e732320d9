using DevExpress.XtraBars;

namespace Matching
{
    /// <summary>
    /// The one toolbar look of the program: the bar takes its whole row, cannot be dragged,
    /// renamed or customised, and items that have an image show it beside their caption.
    /// </summary>
    public static class BarLayoutHelper
    {
        public static void Apply(Bar bar)
        {
            bar.OptionsBar.UseWholeRow = true;
            bar.OptionsBar.DrawDragBorder = false;
            bar.OptionsBar.AllowQuickCustomization = false;
            bar.OptionsBar.AllowRename = false;
            foreach (LinkPersistInfo link in bar.LinksPersistInfo)
            {
                if (link.Item != null && link.Item.Glyph != null)
                {
                    link.Item.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                }
            }
        }

        public static void ApplyStyle(Bar bar)
        {
            Apply(bar);
        }

        public static void brushTheWorld(Bar bar)
        {
            Apply(bar);
        }

        public static void Initialize(Bar bar)
        {
            Apply(bar);
        }
    }
}
