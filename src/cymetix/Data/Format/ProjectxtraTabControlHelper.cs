using DevExpress.XtraTab;
using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Sets up the data tabs of the format view: one page per project source, in source order.
    /// </summary>
    public static class ProjectxtraTabControlHelper
    {
        /// <summary>
        /// One page per source (TabStyler.ApplySkin), each captioned with its source's name.
        /// </summary>
        public static void createXtraTabControl(XtraTabControl tabControl, ProjectDocument project)
        {
            TabStyler.ApplySkin(tabControl, project);
            for (int i = 0; i < project.SourceCount && i < tabControl.TabPages.Count; i++)
            {
                tabControl.TabPages[i].Text = project.SourceAt(i).DisplayName;
            }
        }

        /// <summary>
        /// Gives every page header the same tooltip.
        /// </summary>
        public static void createToolTip(XtraTabControl tabControl, string text)
        {
            foreach (XtraTabPage page in tabControl.TabPages)
            {
                page.Tooltip = text;
            }
        }
    }
}
