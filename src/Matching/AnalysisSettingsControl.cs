using System;
using System.Windows.Forms;
using Analysis;
using App.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Matching
{
    /// <summary>
    /// The match-rule page of the rule-exploration form: the match definitions of a project (its
    /// FieldMatcher, one row per field of the primary source) in an editable grid, and a button
    /// that opens another project file and reports it to the host through bah.
    /// </summary>
    public class AnalysisSettingsControl : XtraUserControl
    {
        /// <summary>Called with the project opened through the open button.</summary>
        public AnalysisCallback bah;

        public AnalyzerSettingsData bai;

        public OutputSettings baj;

        private readonly PanelControl buttonPanel;
        private readonly SimpleButton openButton;
        private readonly GridControl grid;
        private readonly GridView view;

        public AnalysisSettingsControl()
        {
            this.buttonPanel = new PanelControl();
            this.openButton = new SimpleButton();
            this.grid = new GridControl();
            this.view = new GridView();
            this.SuspendLayout();
            this.openButton.Dock = DockStyle.Left;
            this.openButton.Text = "...";
            this.openButton.Click += new EventHandler(this.OnOpenClick);
            this.buttonPanel.Dock = DockStyle.Top;
            this.buttonPanel.Height = 27;
            this.buttonPanel.Controls.Add(this.openButton);
            this.grid.Dock = DockStyle.Fill;
            this.grid.MainView = this.view;
            this.view.GridControl = this.grid;
            this.view.OptionsBehavior.Editable = true;
            this.Controls.Add(this.grid);
            this.Controls.Add(this.buttonPanel);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the match definitions of the project; null empties the grid.
        /// </summary>
        public void A(ProjectDocument value)
        {
            if (value != null && value.Host != null)
            {
                GridHelper.BindDataSource(this.grid, new global::App.Index.GridDataSource(value.Host));
            }
            else
            {
                this.grid.DataSource = null;
                this.view.Columns.Clear();
            }
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // file-dialog filter of the project files ProjectDocument.SaveToFile writes (XML)
                dialog.Filter = "XML|*" + PathBuilder.DefaultExtension;
                dialog.InitialDirectory = StoragePaths.GetUserDataFolder();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ProjectDocument opened = new ProjectDocument();
                    if (opened.Open(dialog.FileName) && this.bah != null)
                    {
                        this.bah(opened);
                    }
                }
            }
        }
    }
}
