/*
 * Hosts an item merger bound to a project document on a "Match Details" tab and a statistics grid
 * on a "Statistics" tab. When the window closes, every entry is removed from the document's Pages.
 */
namespace App.Editors
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class EditorForm : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage detailsPage;
        private DevExpress.XtraTab.XtraTabPage statisticsPage;
        private Dialogs.ItemMerger merger;

        public EditorForm(global::Matching.ProjectDocument document)
        {
            this.InitializeComponent();
            if (document != null)
            {
                // When the document is null, the merger keeps the null document it was given
                // during InitializeComponent.
                this.merger.SetDocument(document);
            }
        }

        /// <summary>
        /// Shows the per-source statistics of a finished run on the Statistics page; null leaves it empty.
        /// </summary>
        public void SetStatistics(global::Analysis.StatisticsDataSource statistics)
        {
            // Each call adds a further fill-docked panel to the page rather than replacing an
            // earlier one.
            App.Core.DataGridPanel panel = new App.Core.DataGridPanel();
            panel.Dock = DockStyle.Fill;
            panel.DataSource = statistics == null ? null : new App.Index.GridDataSource(statistics);
            this.statisticsPage.Controls.Add(panel);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditorForm));
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.detailsPage = new DevExpress.XtraTab.XtraTabPage();
            this.merger = new Dialogs.ItemMerger();
            this.statisticsPage = new DevExpress.XtraTab.XtraTabPage();
            ((ISupportInitialize)this.tabControl).BeginInit();
            this.tabControl.SuspendLayout();
            this.detailsPage.SuspendLayout();
            base.SuspendLayout();
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Name = "xtraTabControl1";
            this.tabControl.SelectedTabPage = this.detailsPage;
            this.tabControl.Size = new Size(1119, 0x2c5);
            this.tabControl.TabIndex = 0;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.detailsPage, this.statisticsPage });
            this.detailsPage.Controls.Add(this.merger);
            this.detailsPage.Name = "xtraTabPage1";
            this.detailsPage.Size = new Size(1110, 678);
            this.detailsPage.Text = "Match Details";
            this.merger.Dock = DockStyle.Fill;
            this.merger.Location = new Point(0, 0);
            this.merger.Name = "itemMerger1";
            this.merger.SetDocument(null);
            this.merger.Size = new Size(1110, 678);
            this.merger.TabIndex = 0;
            this.statisticsPage.Name = "xtraTabPage2";
            this.statisticsPage.Size = new Size(1110, 678);
            this.statisticsPage.Text = "Statistics";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(1119, 0x2c5);
            base.Controls.Add(this.tabControl);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "MergerForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Merger";
            this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
            ((ISupportInitialize)this.tabControl).EndInit();
            this.tabControl.ResumeLayout(false);
            this.detailsPage.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes entry 0 until RecordCount reaches zero, so RemoveEntry must lower the count
            // each time.
            if (this.merger.GetDocument() != null)
            {
                while (this.merger.GetDocument().Pages.RecordCount > 0) this.merger.GetDocument().Pages.RemoveEntry(0);
            }
        }
    }
}
