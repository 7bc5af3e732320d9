using System.Collections.Generic;
using System.Windows.Forms;
using App.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Matching;

namespace App.Index
{
    /// <summary>
    /// The analysis of a finished session, shown from the workspace: a tab with the printed summary
    /// report of the duplicate search (match rate, score distribution, match definitions) and one
    /// tab per data source with its column analysis, built as the rule-exploration form builds them.
    /// </summary>
    public class SettingsDialog : XtraForm
    {
        private readonly XtraTabControl tabs;
        private readonly PanelControl progressPanel;
        private readonly LabelControl progressLabel;
        private readonly ProgressBarControl progressBar;
        private readonly List<DevExpress.XtraPrinting.Control.PrintControl> printControls = new List<DevExpress.XtraPrinting.Control.PrintControl>();

        public SettingsDialog()
        {
            this.tabs = new XtraTabControl();
            this.progressPanel = new PanelControl();
            this.progressLabel = new LabelControl();
            this.progressBar = new ProgressBarControl();
            this.SuspendLayout();
            this.tabs.Dock = DockStyle.Fill;
            this.progressLabel.Dock = DockStyle.Left;
            this.progressLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.progressLabel.Width = 220;
            this.progressBar.Dock = DockStyle.Fill;
            this.progressPanel.Dock = DockStyle.Bottom;
            this.progressPanel.Height = 22;
            this.progressPanel.Controls.Add(this.progressBar);
            this.progressPanel.Controls.Add(this.progressLabel);
            this.Controls.Add(this.tabs);
            this.Controls.Add(this.progressPanel);
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = App.Editors.ApplicationState.J();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Builds the report tabs of the project and prints the finder's results into them.
        /// </summary>
        public void Initialize(DuplicateFinder finder, ProjectDocument project)
        {
            this.progressPanel.Visible = true;
            AnalysisForm.BuildTabs(this.tabs, project, this.printControls);
            AnalysisForm.PrintAnalysis(finder, project, this.printControls, new cymetix.Data.Format.Analyzer.OnAnalyzerProgressDelegate(this.ShowProgress));
            this.progressPanel.Visible = false;
        }

        private void ShowProgress(string description, int progressPercent)
        {
            this.progressLabel.Text = description;
            this.progressBar.Position = progressPercent;
            Application.DoEvents();
        }
    }
}
