/*
 * Shows a grid of BackupRunner job records held by one RecordController, lets the user edit them
 * in place or through dialogs, and shows the focused record's Store in an options panel. The grid
 * reads rows through a GridDataSource that wraps the controller, and cell edits go back through
 * SetData, addressed by data-source row index and column absolute index. Controller state changes
 * are marshalled to the UI thread before the view refreshes. Toolbar buttons add and remove
 * records, and without a license the whole control is disabled behind a banner.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using XtraGridRepository = DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraBars;
using System.Drawing;
using App.Core;
using App.Data;
using App.Editors;
using App.Index;
using Analysis;
using Matching;

namespace App.Grid
{
    public class RecordsControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Returns the document that a new record takes its output path from; RecordProvider may
        /// stay null, and OnAddItemClick then leaves the path unset.
        /// </summary>
        public delegate ProjectDocument RecordFactory();
        public RecordFactory RecordProvider;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar toolsBar;
        private DevExpress.XtraBars.BarButtonItem addButton;
        public DevExpress.XtraBars.BarManager ToolbarManager;
        private DevExpress.XtraGrid.GridControl gridControl;
        private ColumnGridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn timeColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit timeEdit;
        private DevExpress.XtraGrid.Columns.GridColumn dateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn firstCheckColumn;
        private DevExpress.XtraGrid.Columns.GridColumn secondCheckColumn;
        private DevExpress.XtraGrid.Columns.GridColumn thirdCheckColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit spareDateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit dateEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit firstCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit secondCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit thirdCheckEdit;
        private DevExpress.XtraGrid.Columns.GridColumn exportColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit exportButtonEdit;
        private DevExpress.XtraGrid.Columns.GridColumn projectColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit projectButtonEdit;
        private DevExpress.XtraBars.BarButtonItem removeButton;
        private DevExpress.XtraGrid.Columns.GridColumn statusColumn;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraGrid.Columns.GridColumn activeColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit activeCheckEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit spareCheckEdit;
        private DevExpress.XtraEditors.LabelControl demoLabel;
        private DevExpress.XtraGrid.Columns.GridColumn infoColumn;
        private DevExpress.XtraGrid.Columns.GridColumn scheduleColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit scheduleButtonEdit;
        private OptionsPanel optionsPanel;

        /// <summary>
        /// The single controller behind the grid data source and every handler, so row indexes from
        /// the view map straight to its records.
        /// </summary>
        RecordController controller = new RecordController();

        /// <summary>
        /// InitializeComponent must run first because every field used below is created there.
        /// </summary>
        public RecordsControl()
        {
            InitializeComponent();
            if (ApplicationState.IsLicensed)
            {
                demoLabel.Visible = false;
            }
            else
            {
                demoLabel.Visible = true;
                demoLabel.Text = "Disabled in demo version";
                // Disabling the user control also disables its child controls, so the grid,
                // toolbar and options panel cannot be used in the demo.
                Enabled = false;
            }
            BarLayoutHelper.ApplyStyle(toolsBar);
            // The handler is attached before Initialize, so state changes raised during
            // initialization already reach OnStateChanged.
            GetController().StateChanged += new RecordController.RecordChangedHandler(OnStateChanged);
            GetController().Initialize();
            // The data source is assigned only after Initialize, so the grid's first binding sees
            // the initialized controller.
            gridControl.DataSource = new global::App.Index.GridDataSource(GetController());
            exportButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnExportButtonClick);
            projectButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnProjectButtonClick);
            scheduleButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(OnScheduleButtonClick);
        }


        public RecordController GetController()
        {
            return controller;
        }

        private delegate void RefreshHandler(JobState state);
        /// <summary>
        /// May be raised off the UI thread. In that case it re-enters itself through Invoke, which
        /// blocks the caller until the UI thread has run the second call, and that call takes the
        /// RefreshData branch.
        /// </summary>
        void OnStateChanged(JobState state)
        {
            if (gridControl.InvokeRequired)
            {
                RefreshHandler handler = new RefreshHandler(OnStateChanged);
                Invoke(handler, state);
            }
            else
            {
                gridView.RefreshData();
            }
        }
        
        /// <summary>
        /// Runs on each edit, before the grid commits the value, and writes it straight to the
        /// controller. Column absolute indexes follow the Columns.AddRange order, so a third-check
        /// edit is sent as column 8. Check boxes refresh at once so that the highlighted cells
        /// redraw with the new state.
        /// </summary>
        private void OnCellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
            GetController().SetData(e.Value, rowIndex, gridView.FocusedColumn.AbsoluteIndex);
            if (e.Column.ColumnEdit is XtraGridRepository.RepositoryItemCheckEdit)
            {
                gridView.RefreshData();
            }
        }

        /// <summary>
        /// Absolute index 0 is the project column, 9 is the export column and 10 is the status
        /// column. The red colours are applied only when IsReady is false. For example, a record
        /// that is ready but has no output file matches the index-0 test and is still drawn
        /// normally.
        /// </summary>
        private void OnCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            ColumnGridView view = sender as ColumnGridView;
            int rowIndex = view.GetDataSourceRowIndex(e.RowHandle);
            BackupRunner record = GetController().GetRecord(rowIndex);

            bool highlight;
            if ((e.Column.AbsoluteIndex == 0 && !record.Settings.OutputExists())
                || (e.Column.AbsoluteIndex == 9 && !record.Settings.HasTarget())
                || (e.Column.AbsoluteIndex == 10 && !record.Settings.IsReady()))
            {
                highlight = true;
            }
            else
            {
                highlight = false;
            }

            if (highlight)
            {
                if (!record.Settings.IsReady())
                {
                    // The focused row gets a darker red so the focus remains visible over the
                    // highlight.
                    if (view.FocusedRowHandle == e.RowHandle)
                    {
                        e.Appearance.BackColor = Color.DarkRed;
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.Red;
                    }

                    e.Appearance.ForeColor = Color.Yellow;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// int.MinValue is the grid's invalid row handle, meaning no row is focused. The Store is
        /// built lazily with Prepare(false) the first time a row is focused, so the options panel
        /// never receives an unprepared record's null store for it.
        /// </summary>
        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (gridView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                BackupRunner record = GetController().GetRecord(rowIndex);
                if (record.Store == null)
                {
                    record.Prepare(false);
                }
                optionsPanel.SetModel(record.Store);
            }
        }

        /// <summary>
        /// On OK, the exporter's current field becomes the record's Target. The refresh lets the
        /// export-column highlight, which tests HasTarget, redraw. On cancel, nothing changes.
        /// </summary>
        private void OnExportButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (gridView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                BackupRunner record = GetController().GetRecord(rowIndex);
                global::App.Index.ExportDialog dialog = new global::App.Index.ExportDialog();
                dialog.SetBatchMode(true);
                dialog.ShowDialog();
                if (dialog.DialogResult == DialogResult.OK)
                {
                    record.Settings.Target = dialog.GetExporter().GetCurrentField();
                    gridView.RefreshData();
                }
            }
        }

        /// <summary>
        /// An empty result from the prompt, such as a cancel, leaves the record alone. A new
        /// OutputPath is followed by Prepare(false) so the Store matches the path before the
        /// options panel is handed it.
        /// </summary>
        private void OnProjectButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (gridView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                BackupRunner record = GetController().GetRecord(rowIndex);
                string path = TextInputHelper.PromptForPath();
                if (!string.IsNullOrEmpty(path))
                {
                    record.Settings.OutputPath = path;
                    record.Prepare(false);
                    gridView.RefreshData();
                    optionsPanel.SetModel(record.Store);
                }
            }
        }

        /// <summary>
        /// The form starts from the record's current Interval, and the value is written back only
        /// when the dialog returns OK.
        /// </summary>
        private void OnScheduleButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (gridView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                BackupRunner record = GetController().GetRecord(rowIndex);
                SchedulerForm form = new SchedulerForm(record.Settings.Table);
                form.LookAndFeel.Assign(LookAndFeel);
                form.Duration = record.Settings.Interval;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    record.Settings.Interval = form.Duration;
                    gridView.RefreshData();
                }
            }
        }

        /// <summary>
        /// A new record is enabled and first due ten minutes after the click; clicking at 9:00
        /// gives a NextRun of 9:10. It takes the provider document's path only when that path is
        /// non-empty.
        /// </summary>
        private void OnAddItemClick(object sender, ItemClickEventArgs e)
        {
            BackupRunner.JobSettings options = new BackupRunner.JobSettings();
            options.Enabled = true;
            options.NextRun = DateTime.Now + TimeSpan.FromMinutes(10);
            if (RecordProvider != null)
            {
                ProjectDocument document = RecordProvider();
                if (!string.IsNullOrEmpty(document.DocumentPath))
                {
                    options.OutputPath = document.DocumentPath;
                }
            }
            BackupRunner record = new BackupRunner(options);
            GetController().AddRecord(record);
            gridView.RefreshData();
        }

        /// <summary>
        /// Removal happens only after the user confirms. A null record is skipped, but the view is
        /// refreshed either way.
        /// </summary>
        private void OnRemoveItemClick(object sender, ItemClickEventArgs e)
        {
            if (gridView.FocusedRowHandle != int.MinValue)
            {
                DialogResult result = XtraMessageBox.Show(UiText.ConfirmRemoveText(), UiText.ConfirmRemoveCaption(), MessageBoxButtons.OKCancel);
                if (result == DialogResult.OK)
                {
                    int rowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                    BackupRunner record = GetController().GetRecord(rowIndex);
                    if (record != null)
                    {
                        GetController().RemoveRecord(record);
                    }
                    gridView.RefreshData();
                }
            }
        }

        /// <summary>
        /// components owns the toolbar manager and the tooltip controller, so disposing it releases
        /// both.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar, grid, columns and editors between BeginInit and EndInit calls. The
        /// order in Columns.AddRange fixes the absolute indexes that the handlers test, while
        /// VisibleIndex sets the on-screen order, which differs: active is shown fourth, but its
        /// absolute index is 5. Reordering that AddRange call would shift what OnCustomDrawCell and
        /// SetData receive.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordsControl));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this.ToolbarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolsBar = new DevExpress.XtraBars.Bar();
            this.addButton = new DevExpress.XtraBars.BarButtonItem();
            this.removeButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new ColumnGridView();
            this.projectColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.projectButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.dateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.timeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.timeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.infoColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.scheduleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.scheduleButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.activeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.activeCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.firstCheckColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.firstCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.secondCheckColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.secondCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.thirdCheckColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.thirdCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.exportColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.exportButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.statusColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.spareDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.spareCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.demoLabel = new DevExpress.XtraEditors.LabelControl();
            this.optionsPanel = new OptionsPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareDateEdit.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolbarManager
            // 
            this.ToolbarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolsBar});
            this.ToolbarManager.DockControls.Add(this.barDockControlTop);
            this.ToolbarManager.DockControls.Add(this.barDockControlBottom);
            this.ToolbarManager.DockControls.Add(this.barDockControlLeft);
            this.ToolbarManager.DockControls.Add(this.barDockControlRight);
            this.ToolbarManager.Form = this;
            this.ToolbarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addButton,
            this.removeButton});
            this.ToolbarManager.MaxItemId = 4;
            // 
            // toolsBar
            // 
            this.toolsBar.BarName = UiText.ToolsBarName();
            this.toolsBar.DockCol = 0;
            this.toolsBar.DockRow = 0;
            this.toolsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolsBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeButton)});
            this.toolsBar.OptionsBar.AllowRename = true;
            this.toolsBar.Text = UiText.ToolsBarName();
            // 
            // addButton
            // 
            this.addButton.Caption = UiText.AddButtonCaption();
            this.addButton.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.AddButtonGlyphKey())));
            this.addButton.Id = 0;
            this.addButton.Name = UiText.AddButtonName();
            this.addButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem1.Text = UiText.AddButtonTip();
            superToolTip1.Items.Add(toolTipItem1);
            this.addButton.SuperTip = superToolTip1;
            this.addButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddItemClick);
            // 
            // removeButton
            // 
            this.removeButton.Caption = UiText.RemoveButtonCaption();
            this.removeButton.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.RemoveButtonGlyphKey())));
            this.removeButton.Id = 1;
            this.removeButton.Name = UiText.RemoveButtonName();
            this.removeButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipItem2.Text = UiText.RemoveButtonTip();
            superToolTip2.Items.Add(toolTipItem2);
            this.removeButton.SuperTip = superToolTip2;
            this.removeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRemoveItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1032, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 528);
            this.barDockControlBottom.Size = new System.Drawing.Size(1032, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 502);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1032, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 502);
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 46);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = UiText.GridControlName();
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.timeEdit,
            this.spareDateEdit,
            this.dateEdit,
            this.firstCheckEdit,
            this.secondCheckEdit,
            this.thirdCheckEdit,
            this.exportButtonEdit,
            this.projectButtonEdit,
            this.spareCheckEdit,
            this.activeCheckEdit,
            this.scheduleButtonEdit});
            this.gridControl.Size = new System.Drawing.Size(1032, 482);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridView.ColumnPanelRowHeight = 50;
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.projectColumn,
            this.dateColumn,
            this.timeColumn,
            this.infoColumn,
            this.scheduleColumn,
            this.activeColumn,
            this.firstCheckColumn,
            this.secondCheckColumn,
            this.thirdCheckColumn,
            this.exportColumn,
            this.statusColumn});
            this.gridView.GridControl = this.gridControl;
            this.gridView.SetLayout(null);
            this.gridView.Name = UiText.GridViewName();
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.OnFocusedRowChanged);
            this.gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnCellValueChanging);
            // 
            // projectColumn
            // 
            this.projectColumn.Caption = UiText.ProjectColumnCaption();
            this.projectColumn.ColumnEdit = this.projectButtonEdit;
            this.projectColumn.FieldName = UiText.ProjectColumnCaption();
            this.projectColumn.Name = UiText.ProjectColumnName();
            this.projectColumn.ToolTip = UiText.ProjectColumnTip();
            this.projectColumn.Visible = true;
            this.projectColumn.VisibleIndex = 0;
            this.projectColumn.Width = 100;
            // 
            // projectButtonEdit
            // 
            this.projectButtonEdit.AutoHeight = false;
            this.projectButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.projectButtonEdit.Name = UiText.ProjectButtonEditName();
            // 
            // dateColumn
            // 
            this.dateColumn.Caption = UiText.DateColumnCaption();
            this.dateColumn.ColumnEdit = this.dateEdit;
            this.dateColumn.FieldName = UiText.DateColumnCaption();
            this.dateColumn.Name = UiText.DateColumnName();
            this.dateColumn.ToolTip = UiText.DateColumnTip();
            this.dateColumn.Visible = true;
            this.dateColumn.VisibleIndex = 1;
            this.dateColumn.Width = 80;
            // 
            // dateEdit
            // 
            this.dateEdit.AutoHeight = false;
            this.dateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit.Name = UiText.DateEditName();
            this.dateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // timeColumn
            // 
            this.timeColumn.Caption = UiText.TimeColumnCaption();
            this.timeColumn.ColumnEdit = this.timeEdit;
            this.timeColumn.FieldName = UiText.TimeColumnCaption();
            this.timeColumn.Name = UiText.TimeColumnName();
            this.timeColumn.ToolTip = UiText.TimeColumnTip();
            this.timeColumn.Visible = true;
            this.timeColumn.VisibleIndex = 2;
            this.timeColumn.Width = 121;
            // 
            // timeEdit
            // 
            this.timeEdit.AutoHeight = false;
            this.timeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.timeEdit.Name = UiText.TimeEditName();
            // 
            // infoColumn
            // 
            this.infoColumn.Caption = UiText.InfoColumnCaption();
            this.infoColumn.FieldName = UiText.InfoColumnCaption();
            this.infoColumn.Name = UiText.InfoColumnName();
            this.infoColumn.OptionsColumn.ReadOnly = true;
            this.infoColumn.Visible = true;
            this.infoColumn.VisibleIndex = 4;
            this.infoColumn.Width = 103;
            // 
            // scheduleColumn
            // 
            this.scheduleColumn.Caption = UiText.ScheduleColumnCaption();
            this.scheduleColumn.ColumnEdit = this.scheduleButtonEdit;
            this.scheduleColumn.FieldName = UiText.ScheduleColumnField();
            this.scheduleColumn.Name = UiText.ScheduleColumnName();
            this.scheduleColumn.Visible = true;
            this.scheduleColumn.VisibleIndex = 5;
            this.scheduleColumn.Width = 93;
            // 
            // scheduleButtonEdit
            // 
            this.scheduleButtonEdit.AutoHeight = false;
            this.scheduleButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.scheduleButtonEdit.Name = UiText.ScheduleButtonEditName();
            // 
            // activeColumn
            // 
            this.activeColumn.Caption = UiText.ActiveColumnCaption();
            this.activeColumn.ColumnEdit = this.activeCheckEdit;
            this.activeColumn.FieldName = UiText.ActiveColumnField();
            this.activeColumn.Name = UiText.ActiveColumnName();
            this.activeColumn.Visible = true;
            this.activeColumn.VisibleIndex = 3;
            this.activeColumn.Width = 80;
            // 
            // activeCheckEdit
            // 
            this.activeCheckEdit.AutoHeight = false;
            this.activeCheckEdit.Name = UiText.ActiveCheckEditName();
            // 
            // firstCheckColumn
            // 
            this.firstCheckColumn.Caption = UiText.FirstCheckColumnCaption();
            this.firstCheckColumn.ColumnEdit = this.firstCheckEdit;
            this.firstCheckColumn.FieldName = UiText.FirstCheckColumnCaption();
            this.firstCheckColumn.Name = UiText.FirstCheckColumnName();
            this.firstCheckColumn.ToolTip = UiText.CheckColumnTip();
            this.firstCheckColumn.Visible = true;
            this.firstCheckColumn.VisibleIndex = 6;
            this.firstCheckColumn.Width = 53;
            // 
            // firstCheckEdit
            // 
            this.firstCheckEdit.AutoHeight = false;
            this.firstCheckEdit.Name = UiText.FirstCheckEditName();
            // 
            // secondCheckColumn
            // 
            this.secondCheckColumn.Caption = UiText.SecondCheckColumnCaption();
            this.secondCheckColumn.ColumnEdit = this.secondCheckEdit;
            this.secondCheckColumn.FieldName = UiText.SecondCheckColumnCaption();
            this.secondCheckColumn.Name = UiText.SecondCheckColumnName();
            this.secondCheckColumn.ToolTip = UiText.CheckColumnTip();
            this.secondCheckColumn.Visible = true;
            this.secondCheckColumn.VisibleIndex = 7;
            this.secondCheckColumn.Width = 55;
            // 
            // secondCheckEdit
            // 
            this.secondCheckEdit.AutoHeight = false;
            this.secondCheckEdit.Name = UiText.SecondCheckEditName();
            // 
            // thirdCheckColumn
            // 
            this.thirdCheckColumn.Caption = UiText.ThirdCheckColumnCaption();
            this.thirdCheckColumn.ColumnEdit = this.thirdCheckEdit;
            this.thirdCheckColumn.FieldName = UiText.ThirdCheckColumnCaption();
            this.thirdCheckColumn.Name = UiText.ThirdCheckColumnName();
            this.thirdCheckColumn.ToolTip = UiText.CheckColumnTip();
            this.thirdCheckColumn.Visible = true;
            this.thirdCheckColumn.VisibleIndex = 8;
            this.thirdCheckColumn.Width = 63;
            // 
            // thirdCheckEdit
            // 
            this.thirdCheckEdit.AutoHeight = false;
            this.thirdCheckEdit.Name = UiText.ThirdCheckEditName();
            // 
            // exportColumn
            // 
            this.exportColumn.Caption = UiText.ExportColumnCaption();
            this.exportColumn.ColumnEdit = this.exportButtonEdit;
            this.exportColumn.FieldName = UiText.ExportColumnCaption();
            this.exportColumn.Name = UiText.ExportColumnName();
            this.exportColumn.Visible = true;
            this.exportColumn.VisibleIndex = 9;
            this.exportColumn.Width = 191;
            // 
            // exportButtonEdit
            // 
            this.exportButtonEdit.AutoHeight = false;
            this.exportButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.exportButtonEdit.Name = UiText.ExportButtonEditName();
            // 
            // statusColumn
            // 
            this.statusColumn.Caption = UiText.StatusColumnCaption();
            this.statusColumn.FieldName = UiText.StatusColumnCaption();
            this.statusColumn.Name = UiText.StatusColumnName();
            this.statusColumn.Visible = true;
            this.statusColumn.VisibleIndex = 10;
            this.statusColumn.Width = 72;
            // 
            // spareDateEdit
            // 
            this.spareDateEdit.AutoHeight = false;
            this.spareDateEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spareDateEdit.Name = UiText.SpareDateEditName();
            this.spareDateEdit.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // spareCheckEdit
            // 
            this.spareCheckEdit.AutoHeight = false;
            this.spareCheckEdit.Name = UiText.SpareCheckEditName();
            // 
            // demoLabel
            // 
            this.demoLabel.Appearance.Font = new System.Drawing.Font(UiText.LabelFontName(), 8.25F, System.Drawing.FontStyle.Bold);
            this.demoLabel.Appearance.ForeColor = System.Drawing.Color.Green;
            this.demoLabel.Appearance.Image = ((System.Drawing.Image)(resources.GetObject(UiText.DemoLabelImageKey())));
            this.demoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.demoLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.demoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.demoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.demoLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.demoLabel.Location = new System.Drawing.Point(0, 26);
            this.demoLabel.Name = UiText.DemoLabelName();
            this.demoLabel.Size = new System.Drawing.Size(1032, 20);
            this.demoLabel.TabIndex = 9;
            // 
            // optionsPanel
            // 
            this.optionsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.optionsPanel.Location = new System.Drawing.Point(0, 348);
            this.optionsPanel.Name = UiText.OptionsPanelName();
            this.optionsPanel.SetModel(null);
            this.optionsPanel.Size = new System.Drawing.Size(1032, 180);
            this.optionsPanel.TabIndex = 14;
            // 
            // RecordsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.optionsPanel);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.demoLabel);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = UiText.RecordsControlName();
            this.Size = new System.Drawing.Size(1032, 528);
            ((System.ComponentModel.ISupportInitialize)(this.ToolbarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scheduleButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.firstCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thirdCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareDateEdit.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spareCheckEdit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
