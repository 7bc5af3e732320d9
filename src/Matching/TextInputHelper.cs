using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;

namespace Matching
{
    /// <summary>
    /// Small input helpers of the source and job screens: picking a project file, the source of
    /// the current row of the sources list, and showing the sources list again after it changed.
    /// </summary>
    public static class TextInputHelper
    {
        /// <summary>
        /// Asks for a project file, starting in the projects folder. Null when the user cancels.
        /// </summary>
        public static string PromptForPath()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = Analysis.StoragePaths.GetRootFolder();
                dialog.CheckFileExists = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return null;
        }

        /// <summary>
        /// The source of the row the binding source stands on (rows of the project's source table
        /// are the sources in order); null without a document or a current row.
        /// </summary>
        public static DataSource A(ProjectDocument document, BindingSource rows)
        {
            if (document == null || rows.Position < 0)
            {
                return null;
            }
            return document.SourceAt(rows.Position);
        }

        /// <summary>
        /// Brings the sources page (the first page) to the front and re-reads the grids on it, so a
        /// source just added or changed in the document shows.
        /// </summary>
        public static void A(ProjectDocument document, XtraTabControl tabs)
        {
            if (document == null || tabs.TabPages.Count == 0)
            {
                return;
            }
            XtraTabPage page = tabs.TabPages[0];
            tabs.SelectedTabPage = page;
            foreach (Control control in page.Controls)
            {
                GridControl grid = control as GridControl;
                if (grid != null && grid.MainView != null)
                {
                    grid.MainView.RefreshData();
                }
            }
        }
    }
}
