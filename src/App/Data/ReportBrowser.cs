/*
 * Shows the results of a DuplicateFinder in a grid and opens the report viewer and designer over
 * that grid. It also holds a small topmost message form and a check for whether a file can be
 * opened for writing. A caller first assigns DataSource, which enables the print button and, when
 * the application is not registered, disables the report buttons and marks their tooltips.
 * LoadData then copies the finder's pages into ReportContext, reports progress through
 * eventProgress, binds the grid, and enables the report buttons for registered or debug runs. Cell
 * drawing and ShowPreview read ReportContext, so both depend on LoadData having run first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using Analysis;

using App.Index;
using App.Core;

namespace App.Data
{
    using App.Grid;
    using Matching;
    using App.Editors;

    using DevExpress.XtraBars;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;

    using DevExpress.Utils.Menu;

    using DevExpress.XtraEditors;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Columns;


    public class ReportBrowser : DevExpress.XtraEditors.XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSelectReport;
        private LabelControl labelControl_LoadSecond;
        public DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl_;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReportDesign;
        private DevExpress.XtraBars.BarButtonItem barButtonItemReportView;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private BarButtonItem barButtonItemPreview;
        private GridControl gridControl_;
        private GridViewAdapter gridView_;
        /// <summary>
        /// Backing store for DataSource; the same finder is later asked for pages in LoadData.
        /// </summary>
        private DuplicateFinder analyser;
        /// <summary>
        /// Pages produced by the last successful LoadData; the grid, cell drawing and ShowPreview
        /// all read from this value.
        /// </summary>
        private RecordSource recordSource;

        public ReportBrowser()
        {
            InitializeComponent();

            // Runs after InitializeComponent because bar1 does not exist until that method has
            // created it.
            BarLayoutHelper.Apply(this.bar1);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportBrowser));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItemPreview = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSelectReport = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReportView = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemReportDesign = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.labelControl_LoadSecond = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl_ = new DevExpress.XtraEditors.ProgressBarControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.gridControl_ = new DevExpress.XtraGrid.GridControl();
            this.gridView_ = new GridViewAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemSelectReport,
            this.barButtonItemReportDesign,
            this.barButtonItemReportView,
            this.barButtonItemPreview});
            this.barManager.MaxItemId = 6;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 2";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPreview), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSelectReport), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReportView), new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemReportDesign)});
            this.bar1.OptionsBar.AllowRename = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Custom 2";
            // 
            // barButtonItemPreview
            // 
            this.barButtonItemPreview.Caption = "打印";
            this.barButtonItemPreview.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemPreview.Glyph")));
            this.barButtonItemPreview.Id = 5;
            this.barButtonItemPreview.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.barButtonItemPreview.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemPreview.Name = "barButtonItemPreview";
            this.barButtonItemPreview.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.barButtonItemPreview.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.reportViewWithDataMatch1ToolStripMenuItem_Click);
            // 
            // barButtonItemSelectReport
            // 
            this.barButtonItemSelectReport.Caption = "重新加载报告";
            this.barButtonItemSelectReport.Enabled = false;
            this.barButtonItemSelectReport.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemSelectReport.Glyph")));
            this.barButtonItemSelectReport.Id = 1;
            this.barButtonItemSelectReport.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.barButtonItemSelectReport.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemSelectReport.Name = "barButtonItemSelectReport";
            this.barButtonItemSelectReport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = "重新从数据库加载数据报告";
            superToolTip1.Items.Add(toolTipItem1);
            this.barButtonItemSelectReport.SuperTip = superToolTip1;
            this.barButtonItemSelectReport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSelectReport_ItemClick);
            // 
            // barButtonItemReportView
            // 
            this.barButtonItemReportView.Caption = "报告查看模式...";
            this.barButtonItemReportView.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReportView.Glyph")));
            this.barButtonItemReportView.Id = 3;
            this.barButtonItemReportView.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.barButtonItemReportView.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemReportView.Name = "barButtonItemReportView";
            this.barButtonItemReportView.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.Text = "选择一个报告模版进行查看";
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItemReportView.SuperTip = superToolTip2;
            this.barButtonItemReportView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReportView_ItemClick);
            // 
            // barButtonItemReportDesign
            // 
            this.barButtonItemReportDesign.Caption = "报告设计模式...";
            this.barButtonItemReportDesign.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItemReportDesign.Glyph")));
            this.barButtonItemReportDesign.Id = 4;
            this.barButtonItemReportDesign.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.barButtonItemReportDesign.ItemAppearance.Normal.Options.UseFont = true;
            this.barButtonItemReportDesign.Name = "barButtonItemReportDesign";
            this.barButtonItemReportDesign.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem3.Text = "用于制作数据报告排版的报告模版";
            superToolTip3.Items.Add(toolTipItem3);
            this.barButtonItemReportDesign.SuperTip = superToolTip3;
            this.barButtonItemReportDesign.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemReportDesign_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(913, 47);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 379);
            this.barDockControlBottom.Size = new System.Drawing.Size(913, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 47);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 332);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(913, 47);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 332);
            // 
            // labelControl_LoadSecond
            // 
            this.labelControl_LoadSecond.Appearance.BackColor = System.Drawing.Color.Black;
            this.labelControl_LoadSecond.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl_LoadSecond.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelControl_LoadSecond.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl_LoadSecond.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelControl_LoadSecond.Location = new System.Drawing.Point(0, 24);
            this.labelControl_LoadSecond.Name = "labelControl_LoadSecond";
            this.labelControl_LoadSecond.Size = new System.Drawing.Size(569, 20);
            this.labelControl_LoadSecond.TabIndex = 5;
            this.labelControl_LoadSecond.Text = "::Processing";
            // 
            // progressBarControl_
            // 
            this.progressBarControl_.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarControl_.Location = new System.Drawing.Point(0, 361);
            this.progressBarControl_.Name = "progressBarControl_";
            this.progressBarControl_.Size = new System.Drawing.Size(913, 18);
            this.progressBarControl_.TabIndex = 4;
            this.progressBarControl_.Visible = false;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "repx";
            this.openFileDialog1.Filter = "报告文件|*.repx|Excel(*.xls)|*.xls|WPS表(*.et)|*.et|CSV File(*.csv)|*.csv|Document" +
                " file(*.doc)|*.doc|WPS Document file(*.wps)|*.wps|Image files (*.jpg;*.gif;*.p" +
                "ng;*.bmp;*.tiff)|*.jpg;*.gif;*.png;*.bmp;*.tiff|Text file(*.txt)|*.txt";
            // 
            // gridControl_
            // 
            this.gridControl_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_.Location = new System.Drawing.Point(0, 47);
            this.gridControl_.MainView = this.gridView_;
            this.gridControl_.MenuManager = this.barManager;
            this.gridControl_.Name = "gridControl_";
            this.gridControl_.Size = new System.Drawing.Size(913, 314);
            this.gridControl_.TabIndex = 9;
            this.gridControl_.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView_});
            // 
            // gridView_
            // 
            this.gridView_.GridControl = this.gridControl_;
            this.gridView_.Export((ColumnLayout)null);
            this.gridView_.Name = "gridView_";
            this.gridView_.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            // 
            // ReportBrowser
            // 
            this.Controls.Add(this.gridControl_);
            this.Controls.Add(this.progressBarControl_);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "o";
            this.Size = new System.Drawing.Size(913, 379);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl_.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl_)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView_)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region property 
        public DuplicateFinder DataSource
        {
            get { return this.analyser; }
            // Runs on every assignment, including null, so the enabled state of the print button
            // always follows the current finder.
            set
            {
                this.analyser = value;

                //打印按钮
                this.barButtonItemPreview.Enabled = (this.DataSource != null);
                // Report buttons are disabled on each assignment while unregistered; only LoadData
                // turns them back on, and only for registered or debug runs.
                if (!ApplicationState.IsRegistered)
                {
                    string prefix = UiText.RestrictedFeatureNote();
                    this.barButtonItemSelectReport.Enabled = false;
                    this.barButtonItemReportView.Enabled = false;
                    this.barButtonItemReportDesign.Enabled = false;

                    // The Contains check stops the note from being appended again when DataSource
                    // is set repeatedly. Only the first button's tooltip is tested, so all three
                    // tooltips are assumed to change together. Items[0] exists because
                    // InitializeComponent adds exactly one item to each SuperTip.
                    if (!((this.barButtonItemSelectReport.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text.Contains(prefix)))
                    {
                        (this.barButtonItemSelectReport.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text = (this.barButtonItemSelectReport.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text + prefix;
                        (this.barButtonItemReportView.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text = (this.barButtonItemReportView.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text + prefix;
                        (this.barButtonItemReportDesign.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text = (this.barButtonItemReportDesign.SuperTip.Items[0] as DevExpress.Utils.ToolTipItem).Text + prefix;
                    }

                }
            }
        }

        public RecordSource ReportContext
        {
            get { return this.recordSource; }
            set { this.recordSource = value; }
        }

        public GridViewAdapter GridView
        {
            get { return this.gridView_; }
            set { }
        }
        #endregion

        #region business
        
        /// <summary>
        /// 重新统计数据对比信息，加载数据表
        /// </summary>
        /// <returns></returns>
        public bool LoadData()
        {
            bool t = false;
            if (this.DataSource != null)
            {
                // The current cursor is saved so it can be restored at the end of a successful
                // load.
                System.Windows.Forms.Cursor xC = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                this.progressBarControl_.Visible = true;
                // The grid is unbound and its columns are dropped first, so stale columns from an
                // earlier result never show beside new data. DoEvents lets the progress bar paint
                // before the blocking copy starts.
                this.gridControl_.DataSource = null;
                this.gridView_.Columns.Clear();
                Application.DoEvents();

                // The callback must be attached before CopyPages, otherwise the copy would run
                // without moving the progress bar.
                this.DataSource.CopyProgress = new DuplicateFinder.ScoreProgressHandler(eventProgress);
                this.ReportContext = this.DataSource.CopyPages();
                
                GridHelper.BindDataSource(this.gridControl_, new global::App.Index.GridDataSource(this.ReportContext));


                // Best-fit measures at most 100 rows per column. Turning off auto width keeps the
                // fitted widths instead of squeezing every column into the visible area.
                this.gridView_.BestFitMaxRowCount = 100;
                this.gridView_.OptionsView.ColumnAutoWidth = false;
                this.gridView_.BestFitColumns();
                GridHelper.OrderColumns(this.gridView_);

                GridHelper.CheckColumns(this.gridView_);

                this.progressBarControl_.Visible = false;
                // Unregistered, non-debug runs keep the buttons disabled by the DataSource setter.
                if (ApplicationState.IsRegistered || ApplicationState.IsDebug)
                {
                    this.barButtonItemSelectReport.Enabled = true;
                    this.barButtonItemReportView.Enabled = true;
                    this.barButtonItemReportDesign.Enabled = true;
                }

                Application.DoEvents();
                System.Windows.Forms.Cursor.Current = xC;

                t = true;
            }
            else
            {
                // With no finder, nothing is cleared or rebound; the method only shows the message
                // and returns false.
                DevExpress.XtraEditors.XtraMessageBox.Show("匹配信息为空，请先做【数据匹配】对比。");
                t = false;
            }
            return t;
        }
        #endregion


        /// <summary>
        /// Called from inside CopyPages on the UI thread. DoEvents is what lets the bar repaint
        /// while that call is still blocking.
        /// </summary>
        private void eventProgress(DuplicateFinder finder, int position)
        {
            this.progressBarControl_.Position = position;

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Tests ReportContext rather than DataSource, so an assigned finder that has not been
        /// loaded still gets the message. The cast requires the grid adapter to implement
        /// ITableData.
        /// </summary>
        public void ShowPreview()
        {
            if (this.ReportContext != null)
            {
                App.Index.ExportDialog.OpenForTable((ITableData)this.GridView);
            }
            else
            {
                DevExpress.XtraEditors.XtraMessageBox.Show("匹配信息为空，请先做【数据匹配】对比。");
            }
        }

        private void report2Inital()
        {

            // Resets the grid's docking and layout, then removes every GridControl child so that
            // exactly one grid instance is re-added.
            this.gridControl_.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl_.EmbeddedNavigator.Name = "embeddedNavigator2";
            this.gridControl_.Location = new System.Drawing.Point(0, 42);
            this.gridControl_.Size = new System.Drawing.Size(493, 337);
            this.gridControl_.TabIndex = 4;

            // Remove all previous GridControls.
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                // The loop walks backwards, so removing a control does not shift the indexes still
                // to be visited.
                Control c = this.Controls[i];
                if (c is GridControl)
                {
                    this.Controls.Remove(c);
                }
            }

            this.Controls.Add(this.gridControl_);

        }


        /// <summary>
        /// Only the grid and the three report buttons are reset; DataSource, ReportContext and the
        /// print button keep their state.
        /// </summary>
        public void ClearData()
        {
            this.gridControl_.DataSource = null;
            this.gridView_.Columns.Clear();
            this.barButtonItemSelectReport.Enabled = false;
            this.barButtonItemReportView.Enabled = false;
            this.barButtonItemReportDesign.Enabled = false;
        }
               

        /// <summary>
        /// Sets every command in the list to CommandVisibility.None on the given printing system;
        /// both report handlers call it only when the application is unregistered.
        /// </summary>
        private static void HidePrintingCommands(PrintingSystemBase printingSystem)
        {
            PrintingSystemBase system = printingSystem;
            system.SetCommandVisibility(new PrintingSystemCommand[]
            {
                (PrintingSystemCommand)32,
                (PrintingSystemCommand)27,
                (PrintingSystemCommand)29,
                (PrintingSystemCommand)37,
                (PrintingSystemCommand)33,
                (PrintingSystemCommand)30,
                (PrintingSystemCommand)36,
                (PrintingSystemCommand)31,
                (PrintingSystemCommand)34,
                (PrintingSystemCommand)35,
                (PrintingSystemCommand)38,
                (PrintingSystemCommand)63,
                (PrintingSystemCommand)42,
                (PrintingSystemCommand)28,
                (PrintingSystemCommand)39,
                (PrintingSystemCommand)43,
                (PrintingSystemCommand)40,
                (PrintingSystemCommand)46,
                (PrintingSystemCommand)41,
                (PrintingSystemCommand)44,
                (PrintingSystemCommand)45,
                (PrintingSystemCommand)47,
                (PrintingSystemCommand)6,
                (PrintingSystemCommand)7
            }, CommandVisibility.None);
        }

        private void barButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.LoadData();
        }

        private void barButtonItemReportView_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // When the OS type is 2, a PreviewDialog is shown in place of the report flow.
            if (ApplicationState.GetOsType() == 2)
            {
                PreviewDialog xo = new PreviewDialog();
                xo.ShowDialog();
            }
            else
            {
                // The file dialog starts in the executable's folder.
                openFileDialog1.InitialDirectory = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    DataReport rReport = new DataReport();
                    // The print tool is taken before the preview opens, so commands hidden on its
                    // printing system are already hidden when the dialog appears.
                    ReportPrintTool printTool = rReport.GetPrintTool();

                    rReport.LoadLayout(this.openFileDialog1.FileName);
                    // The report is bound to the current grid view rather than to ReportContext,
                    // so it reflects what the grid currently holds.
                    rReport.DataSource = new global::App.Index.GridDataSource(this.GridView);

                    if (!ApplicationState.IsRegistered)
                    {
                        ReportBrowser.HidePrintingCommands(printTool.PrintingSystem);
                    }

                    rReport.ShowPreviewDialog();

                }

            }
        }

        private void barButtonItemReportDesign_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ApplicationState.GetOsType() == 2)
            {
                PreviewDialog xo = new PreviewDialog();
                xo.ShowDialog();
            }
            else
            {
                // The data goes into the static SharedDataSource rather than onto this instance,
                // so it stays set for any later DataReport too.
                DataReport.SharedDataSource = new global::App.Index.GridDataSource(this.GridView);
                DataReport rReport = new DataReport();
                ReportPrintTool printTool = rReport.GetPrintTool();
                if (!ApplicationState.IsRegistered)
                {
                    ReportBrowser.HidePrintingCommands(printTool.PrintingSystem);
                }
                rReport.ShowDesignerDialog();


            }



        }

        private void barButtonItemSelectReport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ShowPreview();
        }

        private void reportViewWithDataMatch1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.LoadData();
        }

        private void gridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // int.MinValue is the grid's invalid row handle; drawing is skipped while no row can
            // be focused.
            if (this.gridView_.FocusedRowHandle != int.MinValue)
            {
                // Row handles follow the grid's sorted and filtered order, so each handle is
                // mapped back to a list position before ReportContext.Rows is indexed. For
                // example, the first visible row after sorting may be list item 7.
                int dataSourceRowIndex = this.gridView_.GetDataSourceRowIndex(e.RowHandle);
                RecordBase record = this.ReportContext.Rows[dataSourceRowIndex];
                AnalysisWorkspace.ApplyRuleStyle(e, record.GetRowIndex());
            }
        }

    }
}

namespace App.Data
{
    using DevExpress.XtraEditors;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// A small form with no control box that stays on top, centred on screen and out of the
    /// taskbar; Message reads and writes the label's text.
    /// </summary>
    public class WaitDialog : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        #region business 
        public WaitDialog()
        {
            InitializeComponent();
        }

        public string Message
        {
            get { return this.labelControl1.Text; }
            set { this.labelControl1.Text = value; }
        }

        public void A(string message) { this.Message = message; }
        #endregion

        #region component designer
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
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(54, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(9, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "正在加载数据";
            // 
            // frmProgress1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 40);
            this.ControlBox = false;
            this.Controls.Add(this.labelControl1);
            this.Name = "frmProgress1";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        

    }
}  



namespace App.Core
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;

    internal class FileLockChecker
    {
        public FileLockChecker()
        {
        }

        /// <summary>
        /// Returns true only when the file exists and opening it for writing throws. Any exception
        /// counts, whether the file is locked, read-only or access is denied. A missing file yields
        /// false. File.OpenWrite does not truncate an existing file, and the using block closes the
        /// stream at once, so the check leaves the content as it was.
        /// </summary>
        public static bool IsFileLocked(string path)
        {
            bool g = false;
            if (File.Exists(path))
            {
                try
                {
                    using (File.OpenWrite(path))
                    {
                    }
                }
                catch
                {
                    g = true;
                }
            }
            return g;
        }
    }
}
