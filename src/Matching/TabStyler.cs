using System;
using DevExpress.Utils;
using DevExpress.XtraTab;

namespace Matching
{
    /// <summary>
    /// Shapes a tab control for the sources of a project: one page per source, in source order,
    /// each page header in its source colour (the same colours as the grids' source headers).
    /// </summary>
    public static class TabStyler
    {
        /// <summary>
        /// Adds a page for each source that has none and removes pages past the last source; the
        /// first page always stays. New pages are captioned with the source's display name.
        /// </summary>
        public static void ApplySkin(XtraTabControl tabs, ProjectDocument project)
        {
            int count = project == null ? 0 : project.SourceCount;
            tabs.SuspendLayout();
            while (tabs.TabPages.Count > Math.Max(count, 1))
            {
                XtraTabPage last = tabs.TabPages[tabs.TabPages.Count - 1];
                tabs.TabPages.Remove(last);
                last.Dispose();
            }
            for (int i = 0; i < count; i++)
            {
                XtraTabPage page;
                if (i < tabs.TabPages.Count)
                {
                    page = tabs.TabPages[i];
                }
                else
                {
                    page = new XtraTabPage();
                    page.Text = project.SourceAt(i).DisplayName;
                    tabs.TabPages.Add(page);
                }
                Analysis.ColorPalette.ColorEntry colors = Analysis.ColorPalette.GetEntry(i);
                page.Appearance.BackColor = colors.BackColor;
                page.Appearance.BackColor2 = colors.BackColor2;
                page.Appearance.ForeColor = colors.ForeColor;
            }
            tabs.ResumeLayout();
        }

        /// <summary>
        /// Aligns the captions (beside their images) of every page header as the style names it:
        /// Near, Center or Far. A style that names no alignment leaves the default alignment.
        /// </summary>
        public static void ApplySpriteAlignmentToCaptions(XtraTabControl tabs, string style)
        {
            HorzAlignment alignment;
            if (!Enum.TryParse(style, true, out alignment))
            {
                alignment = HorzAlignment.Default;
            }
            foreach (XtraTabPage page in tabs.TabPages)
            {
                page.Appearance.TextOptions.HAlignment = alignment;
            }
        }
    }
}
