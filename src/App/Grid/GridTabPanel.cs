/*
 * Shows a project document's data sources as tabbed grids and keeps three preview grids, a
 * structure mapping panel and a free-text format editor in step with whichever source tab is
 * visible. Assigning Source wires the free-text editor, styles the upper tabs and docks one
 * cleaner grid per source into its own page. When a page becomes visible, triggerChanged records
 * its index and ChangeSourceTable rebinds the format, result, preview and output grids to that
 * source. Cell edits write straight back to the model and then go through SetColumnStateResizable,
 * which refreshes the other views. SelectedIndex and ActiveView are the shared state, and most
 * handlers need Source to be set first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraBars;
using Matching;
using App.Index;
using App.Data;
using App.Core;
using App.Editors;
using Analysis;
using ColumnMapping;
using Dialogs;

namespace App.Grid
{
	/// <summary>
	/// Control hosted in the application's grid area that edits the field mapping of every source
	/// in one ProjectDocument.
	/// </summary>
	public class GridTabPanel : DevExpress.XtraEditors.XtraUserControl
	{
        private System.ComponentModel.IContainer components;
        private BarDockControl barDockControl1;
        private BarDockControl barDockControl2;
        private BarDockControl barDockControl3;
        private BarDockControl barDockControl4;
        private Bar bar2;
        private SplitContainerControl splitContainerControl2;
        private XtraTabControl xtraTabControl2;
        private GroupControl groupControl2;
        private GroupControl groupControl1;
        private GroupControl groupControl3;
        private DevExpress.XtraGrid.GridControl gridControlData;
        private ColumnGridView gvData;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repSelCheckEdit;
        private DevExpress.XtraGrid.GridControl gridControlFmt;
        private ColumnGridView gvFmt;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarButtonItem barButtonItem1;

        private DevExpress.XtraGrid.GridControl gridControlOutputData;
        private ColumnGridView gvOutputData;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private XtraTabPage xtraTabPageMain;
        public DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraEditors.LabelControl labelControlFromSource;
        private ColumnLayout ctlResultHeaderData1;
        private XtraTabControl xtraTabControl3;
        private XtraTabPage xtraTabPageTable;
        private XtraTabPage xtraTabPageStructure;
        private MappingPanel ctlUserDataStructure1;
        private DevExpress.XtraGrid.GridControl gridControlRelData;
        private ColumnGridView gvRelData;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit labelEdit;
        private XtraTabPage tabPageDataMatch;
        private FieldFormatEditor usrFreeText;
        private BarCheckItem btnPanelToggle;
        private ProjectDocument _dataMatchIO;

        /// <summary>
        /// The designer code leaves usrFreeText.ActiveSet null, so it is set to this panel only
        /// after InitializeComponent has run. The mapping panel's ColumnChanged event goes to the
        /// two-argument refresh overload, and ActionRequested goes to LoadForRow.
        /// </summary>
        public GridTabPanel()
        {
            InitializeComponent();
            BarLayoutHelper.Apply(bar2);
            ctlUserDataStructure1.ColumnChanged += new MappingPanel.ColumnChangedHandler(SetColumnStateResizable);
            ctlUserDataStructure1.ActionRequested += new MappingPanel.ActionHandler(LoadForRow);
            usrFreeText.ActiveSet = this;
        }

        /// <summary>
        /// Releases the designer-created components container along with the control.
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
        /// Backing document for every grid; index-based handlers read it without a null check, so
        /// it must be set before any source tab is shown.
        /// </summary>
        public ProjectDocument Source
        {
            get { return _dataMatchIO; }
            // The order matters here. The free-text editor gets the project before any tab event
            // can fire. TriggerUserControls hooks the designed pages before ArrangeUserControls
            // adds pages for extra sources, and those added pages hook themselves.
            set
            {
                _dataMatchIO = value;
                usrFreeText.Project = _dataMatchIO;
                usrFreeText.DataChanged += new FieldFormatEditor.ChangedHandler(LoadGridDataControls);
                TabStyler.ApplySkin(xtraTabControl2, this.Source);
                TabStyler.ApplySpriteAlignmentToCaptions(xtraTabControl2, UiText.TabCaptionStyle);
                TriggerUserControls();
                this.ArrangeUserControls();
            }
        }

        /// <summary>
        /// Grid view of the source tab currently shown; usrSampleData_VisibleChanged sets it, and
        /// it may be null.
        /// </summary>
        private GridViewAdapter ctlDataFormatControl;
        public GridViewAdapter ActiveView
        {
            get { return ctlDataFormatControl; }
            // Every new active view reloads the structure panel rows for the selected source.
            set
            {
                ctlDataFormatControl = value;
                LoadForSearchField();
            }
        }

        /// <summary>
        /// Rows are loaded only when an active view exists and SelectedIndex is a valid source
        /// index; with 2 sources, for example, index 2 is skipped. The structure panel then lists
        /// the selected source's cleaner through a new GridDataSource wrapper.
        /// </summary>
        private void LoadForSearchField()
        {
            if (ctlDataFormatControl != null && SelectedIndex >= 0 && Source.SourceCount > SelectedIndex)
            {
                IDataCleaner dmSearchInfo = Source.SourceAt(SelectedIndex).Cleaner;
                ctlUserDataStructure1.SetRows(new global::App.Index.GridDataSource(dmSearchInfo));
            }
        }

        public int SelectedIndex
        {
            get { return iCurrentTableIndex; }
        }

        /// <summary>
        /// No range check is made here; callers such as triggerChanged may store -1 from IndexOf,
        /// and readers check for a value of 0 or more.
        /// </summary>
        public void SetSelectedIndex(int index)
        {
            iCurrentTableIndex = index;
        }

        /// <summary>
        /// The filter text is held as the structure panel's title, so reading it returns whatever
        /// was last shown there.
        /// </summary>
        public string FilterText
        {
            get { return ctlUserDataStructure1.Title(); }
            set { ctlUserDataStructure1.SetTitle(value); }
        }

        /// <summary>
        /// Write-only; the editor is passed straight through to the free-text control.
        /// </summary>
        public cymetix.Data.Format.MergedFieldControl FieldControl
        {
            set { usrFreeText.MergedFieldEditor = value; }
        }

        /// <summary>
        /// Starts at 0 so the first source counts as selected before any tab event fires.
        /// </summary>
        private int iCurrentTableIndex = 0;

        /// <summary>
        /// Rebinds all four grids to source index. A negative index, or a document with no sources,
        /// leaves the grids unchanged.
        /// </summary>
        private void ChangeSourceTable(int index)
        {
            if (index >= 0 && Source.SourceCount > 0)
            {
                SetSelectedIndex(index);

                usrFreeText.SelectedIndex = index;

                // The format grid is bound to the document-wide Menu, so it is the same for every
                // source; only the other three grids follow the index.
                gridControlFmt.DataSource = new global::App.Index.GridDataSource(Source.Menu);
                // add event
                gridControlFmt.SizeChanged += new EventHandler(fixlayout_changed);
                // IsEditable is set before each model is wrapped, so the grid is built over an
                // editable model.
                Source.SourceAt(index).ResultTable.IsEditable = true;
                gridControlRelData.DataSource = new global::App.Index.GridDataSource(Source.SourceAt(index).ResultTable);
                Source.SourceAt(index).Output.Mapper.IsEditable = true;
                // gridControlData and gridControlOutputData each get their own wrapper over the
                // same Output.Mapper, so an edit in one shows in the other after a refresh.
                gridControlData.DataSource = new global::App.Index.GridDataSource(Source.SourceAt(index).Output.Mapper);
                gridControlOutputData.DataSource = new global::App.Index.GridDataSource(Source.SourceAt(index).Output.Mapper);
                // Columns exist only after binding, so hiding columns and setting tooltips must
                // follow the DataSource assignments.
                AdjustColumnViews();
                ChangeColumnTooltips();
                // The button editor for Column17 opens labelEdit_ButtonPressed; gvOutputData does
                // not get it.
                gvFmt.Columns[(int)FieldMapper.Column.Column17].ColumnEdit = labelEdit;
                gvRelData.Columns[(int)FieldMapper.Column.Column17].ColumnEdit = labelEdit;
                gvData.Columns[(int)FieldMapper.Column.Column17].ColumnEdit = labelEdit;

                GridHelper.ScaleColumns(gvRelData);
                GridHelper.ScaleColumns(gvData);
                GridHelper.ScaleColumns(gvOutputData);
                GridHelper.ScaleColumns(gvFmt);

                GridHelper.Scale(gvFmt, 0);
                GridHelper.Scale(gvRelData, 0);
                GridHelper.Scale(gvData, 0);
                GridHelper.Scale(gvOutputData, 0);
                
                // SetScaledOption receives the two-argument refresh overload as its column
                // callback, so scaled column changes refresh the other grids too.
                GridHelper.SetScaledOption(gvFmt, 12, UiText.GridLayoutKey, new GridHelper.ColumnCallback(SetColumnStateResizable));
                GridHelper.SetScaledOption(gvRelData, 12, UiText.GridLayoutKey, new GridHelper.ColumnCallback(SetColumnStateResizable));
                GridHelper.SetScaledOption(gvData, 12, UiText.GridLayoutKey, new GridHelper.ColumnCallback(SetColumnStateResizable));
                GridHelper.Scale(gvData, 12);

                // The first format column is widened after all scaling calls so they cannot
                // override the 150 width.
                gvFmt.Columns[0].Width = 150;

                // The structure panel starts on the first match setting, so the selected source
                // needs at least one.
                ctlUserDataStructure1.SetSource(Source.SourceAt(index).Cleaner.MatchSettings.ValueAt(0));
            }
        }

        /// <summary>
        /// Edits the label info of the focused row in whichever of gvFmt, gvRelData or gvData has
        /// focus, checked in that order. If none has focus, or no row is focused, nothing happens.
        /// </summary>
        private void labelEdit_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = null;
            if (gvFmt.IsFocusedView)
            {
                view = this.gvFmt;
            }
            else if (gvRelData.IsFocusedView)
            {
                view = this.gvRelData;
            }
            else if (gvData.IsFocusedView)
            {
                view = this.gvData;
            }

            if (view != null && view.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
            {
                // The row handle is turned into a data-source index because the model is addressed
                // by source row, not by view position.
                int iViewRow = view.GetDataSourceRowIndex(view.FocusedRowHandle);
                global::App.Index.GridDataSource table = view.GridControl.DataSource as global::App.Index.GridDataSource;
                FieldMapper op = table.TableWindow as FieldMapper;

                string xml = op.GetDataRecordField(iViewRow).LabelInfo;

                //create formatting dialog for the label info
                GridForm edit = new GridForm();
                edit.SetTitle(xml);
                if (edit.ShowDialog() == DialogResult.OK)
                {
                    // The dialog's text replaces the label only on OK; then the grids are rebound
                    // so the new value shows.
                    op.GetDataRecordField(iViewRow).LabelInfo = edit.GetTitle();

                    // rebind data
                    LoadGridDataControls();
                }
            }
        }
        
		#region Component Designer generated code
        /// <summary>
        /// Designer-generated layout: upper split panel with the per-source tab control, lower
        /// panel with the Table, Structure and Advanced tabs.
        /// </summary>
        private void InitializeComponent()
		{
           this.components = new System.ComponentModel.Container();
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridTabPanel));
           this.barManager = new DevExpress.XtraBars.BarManager(this.components);
           this.bar2 = new DevExpress.XtraBars.Bar();
           this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
           this.btnPanelToggle = new DevExpress.XtraBars.BarCheckItem();
           this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
           this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
           this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
           this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
           this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
           this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
           this.xtraTabPageMain = new DevExpress.XtraTab.XtraTabPage();
           this.labelControlFromSource = new DevExpress.XtraEditors.LabelControl();
           this.xtraTabControl3 = new DevExpress.XtraTab.XtraTabControl();
           this.xtraTabPageTable = new DevExpress.XtraTab.XtraTabPage();
           this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
           this.gridControlData = new DevExpress.XtraGrid.GridControl();
           this.gvData = new ColumnGridView();
           this.repSelCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
           this.ctlResultHeaderData1 = new ColumnLayout();
           this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
           this.gridControlRelData = new DevExpress.XtraGrid.GridControl();
           this.gvRelData = new ColumnGridView();
           this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
           this.labelEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
           this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
           this.gridControlFmt = new DevExpress.XtraGrid.GridControl();
           this.gvFmt = new ColumnGridView();
           this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
           this.xtraTabPageStructure = new DevExpress.XtraTab.XtraTabPage();
           this.ctlUserDataStructure1 = new MappingPanel();
           this.gridControlOutputData = new DevExpress.XtraGrid.GridControl();
           this.gvOutputData = new ColumnGridView();
           this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
           this.tabPageDataMatch = new DevExpress.XtraTab.XtraTabPage();
           this.usrFreeText = new FieldFormatEditor();
           ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).BeginInit();
           this.splitContainerControl2.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
           this.xtraTabControl2.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl3)).BeginInit();
           this.xtraTabControl3.SuspendLayout();
           this.xtraTabPageTable.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
           this.groupControl1.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.gridControlData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.repSelCheckEdit)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
           this.groupControl3.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.gridControlRelData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvRelData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
           this.groupControl2.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.gridControlFmt)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvFmt)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
           this.xtraTabPageStructure.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.gridControlOutputData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvOutputData)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
           this.tabPageDataMatch.SuspendLayout();
           this.SuspendLayout();
           // 
           // barManager
           // 
           this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar2});
           this.barManager.DockControls.Add(this.barDockControl1);
           this.barManager.DockControls.Add(this.barDockControl2);
           this.barManager.DockControls.Add(this.barDockControl3);
           this.barManager.DockControls.Add(this.barDockControl4);
           this.barManager.Form = this;
           this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.btnPanelToggle});
           this.barManager.MaxItemId = 2;
           // 
           // bar2
           // 
           this.bar2.BarName = "Main menu";
           this.bar2.DockCol = 0;
           this.bar2.DockRow = 0;
           this.bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
           this.bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnPanelToggle)});
           this.bar2.OptionsBar.AllowRename = true;
           this.bar2.Text = "Main menu";
           // 
           // barButtonItem1
           // 
           this.barButtonItem1.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
           this.barButtonItem1.Caption = "Save DataMatch";
           this.barButtonItem1.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.Glyph")));
           this.barButtonItem1.Hint = "Click here to save current DataMatch settings.";
           this.barButtonItem1.Id = 0;
           this.barButtonItem1.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
           this.barButtonItem1.ItemAppearance.Normal.Options.UseFont = true;
           this.barButtonItem1.Name = "barButtonItem1";
           this.barButtonItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
           this.barButtonItem1.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
           // 
           // btnPanelToggle
           // 
           this.btnPanelToggle.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
           this.btnPanelToggle.Caption = "Show Panel";
           this.btnPanelToggle.Checked = true;
           this.btnPanelToggle.Glyph = ((System.Drawing.Image)(resources.GetObject("btnPanelToggle.Glyph")));
           this.btnPanelToggle.Id = 1;
           this.btnPanelToggle.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
           this.btnPanelToggle.ItemAppearance.Normal.Options.UseFont = true;
           this.btnPanelToggle.Name = "btnPanelToggle";
           this.btnPanelToggle.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
           this.btnPanelToggle.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPanelToggle_CheckedChanged);
           // 
           // barDockControl1
           // 
           this.barDockControl1.CausesValidation = false;
           this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
           this.barDockControl1.Location = new System.Drawing.Point(0, 0);
           this.barDockControl1.Size = new System.Drawing.Size(810, 49);
           // 
           // barDockControl2
           // 
           this.barDockControl2.CausesValidation = false;
           this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
           this.barDockControl2.Location = new System.Drawing.Point(0, 716);
           this.barDockControl2.Size = new System.Drawing.Size(810, 0);
           // 
           // barDockControl3
           // 
           this.barDockControl3.CausesValidation = false;
           this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
           this.barDockControl3.Location = new System.Drawing.Point(0, 49);
           this.barDockControl3.Size = new System.Drawing.Size(0, 667);
           // 
           // barDockControl4
           // 
           this.barDockControl4.CausesValidation = false;
           this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
           this.barDockControl4.Location = new System.Drawing.Point(810, 49);
           this.barDockControl4.Size = new System.Drawing.Size(0, 667);
           // 
           // splitContainerControl2
           // 
           this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
           this.splitContainerControl2.Horizontal = false;
           this.splitContainerControl2.Location = new System.Drawing.Point(0, 49);
           this.splitContainerControl2.Name = "splitContainerControl2";
           this.splitContainerControl2.Panel1.Controls.Add(this.xtraTabControl2);
           this.splitContainerControl2.Panel1.Controls.Add(this.labelControlFromSource);
           this.splitContainerControl2.Panel1.Text = "Panel1";
           this.splitContainerControl2.Panel2.Controls.Add(this.xtraTabControl3);
           this.splitContainerControl2.Panel2.Text = "Panel2";
           this.splitContainerControl2.Size = new System.Drawing.Size(810, 667);
           this.splitContainerControl2.SplitterPosition = 181;
           this.splitContainerControl2.TabIndex = 4;
           this.splitContainerControl2.Text = "splitContainerControl2";
           // 
           // xtraTabControl2
           // 
           this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
           this.xtraTabControl2.Location = new System.Drawing.Point(0, 39);
           this.xtraTabControl2.Name = "xtraTabControl2";
           this.xtraTabControl2.SelectedTabPage = this.xtraTabPageMain;
           this.xtraTabControl2.Size = new System.Drawing.Size(810, 142);
           this.xtraTabControl2.TabIndex = 0;
           this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageMain});
           // 
           // xtraTabPageMain
           // 
           this.xtraTabPageMain.Name = "xtraTabPageMain";
           this.xtraTabPageMain.Size = new System.Drawing.Size(804, 114);
           this.xtraTabPageMain.Text = "Main";
           // 
           // labelControlFromSource
           // 
           this.labelControlFromSource.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
           this.labelControlFromSource.Appearance.ForeColor = System.Drawing.Color.Green;
           this.labelControlFromSource.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("labelControlFromSource.Appearance.Image")));
           this.labelControlFromSource.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
           this.labelControlFromSource.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
           this.labelControlFromSource.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
           this.labelControlFromSource.Dock = System.Windows.Forms.DockStyle.Top;
           this.labelControlFromSource.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
           this.labelControlFromSource.Location = new System.Drawing.Point(0, 0);
           this.labelControlFromSource.Name = "labelControlFromSource";
           this.labelControlFromSource.Size = new System.Drawing.Size(810, 39);
           this.labelControlFromSource.TabIndex = 1;
           this.labelControlFromSource.Text = resources.GetString("labelControlFromSource.Text");
           // 
           // xtraTabControl3
           // 
           this.xtraTabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
           this.xtraTabControl3.Location = new System.Drawing.Point(0, 0);
           this.xtraTabControl3.Name = "xtraTabControl3";
           this.xtraTabControl3.SelectedTabPage = this.xtraTabPageTable;
           this.xtraTabControl3.Size = new System.Drawing.Size(810, 481);
           this.xtraTabControl3.TabIndex = 4;
           this.xtraTabControl3.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageTable,
            this.xtraTabPageStructure,
            this.tabPageDataMatch});
           this.xtraTabControl3.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl3_SelectedPageChanged);
           // 
           // xtraTabPageTable
           // 
           this.xtraTabPageTable.Controls.Add(this.groupControl1);
           this.xtraTabPageTable.Controls.Add(this.groupControl3);
           this.xtraTabPageTable.Controls.Add(this.groupControl2);
           this.xtraTabPageTable.Name = "xtraTabPageTable";
           this.xtraTabPageTable.Size = new System.Drawing.Size(804, 453);
           this.xtraTabPageTable.Text = "Table";
           // 
           // groupControl1
           // 
           this.groupControl1.Controls.Add(this.gridControlData);
           this.groupControl1.Controls.Add(this.ctlResultHeaderData1);
           this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
           this.groupControl1.Location = new System.Drawing.Point(0, 154);
           this.groupControl1.Name = "groupControl1";
           this.groupControl1.Size = new System.Drawing.Size(804, 299);
           this.groupControl1.TabIndex = 3;
           this.groupControl1.Text = "Preview";
           // 
           // gridControlData
           // 
           this.gridControlData.Dock = System.Windows.Forms.DockStyle.Fill;
           this.gridControlData.Location = new System.Drawing.Point(2, 21);
           this.gridControlData.MainView = this.gvData;
           this.gridControlData.Name = "gridControlData";
           this.gridControlData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repSelCheckEdit});
           this.gridControlData.Size = new System.Drawing.Size(800, 251);
           this.gridControlData.TabIndex = 2;
           this.gridControlData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvData});
           // 
           // gvData
           // 
           this.gvData.GridControl = this.gridControlData;
           this.gvData.CopyingResultHeaderRow(this.ctlResultHeaderData1);
           this.gvData.Name = "gvData";
           this.gvData.OptionsView.ShowColumnHeaders = false;
           this.gvData.OptionsView.ShowGroupPanel = false;
           this.gvData.OptionsView.ShowIndicator = false;
           this.gvData.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
           this.gvData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
           this.gvData.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
           this.gvData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
           // 
           // repSelCheckEdit
           // 
           this.repSelCheckEdit.AutoHeight = false;
           this.repSelCheckEdit.Name = "repSelCheckEdit";
           // 
           // ctlResultHeaderData1
           // 
           this.ctlResultHeaderData1.DataSource = ((List<int>)(resources.GetObject("ctlResultHeaderData1.DataSource")));
           this.ctlResultHeaderData1.Dock = System.Windows.Forms.DockStyle.Bottom;
           this.ctlResultHeaderData1.GridView = this.gvData;
           this.ctlResultHeaderData1.Location = new System.Drawing.Point(2, 272);
           this.ctlResultHeaderData1.Name = "ctlResultHeaderData1";
           this.ctlResultHeaderData1.Size = new System.Drawing.Size(800, 25);
           this.ctlResultHeaderData1.TabIndex = 3;
           // 
           // groupControl3
           // 
           this.groupControl3.Controls.Add(this.gridControlRelData);
           this.groupControl3.Dock = System.Windows.Forms.DockStyle.Top;
           this.groupControl3.Location = new System.Drawing.Point(0, 108);
           this.groupControl3.Name = "groupControl3";
           this.groupControl3.Size = new System.Drawing.Size(804, 46);
           this.groupControl3.TabIndex = 2;
           this.groupControl3.Text = "Relevant Result Columns";
           // 
           // gridControlRelData
           // 
           this.gridControlRelData.Dock = System.Windows.Forms.DockStyle.Fill;
           this.gridControlRelData.Location = new System.Drawing.Point(2, 21);
           this.gridControlRelData.MainView = this.gvRelData;
           this.gridControlRelData.Name = "gridControlRelData";
           this.gridControlRelData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3});
           this.gridControlRelData.Size = new System.Drawing.Size(800, 23);
           this.gridControlRelData.TabIndex = 1;
           this.gridControlRelData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvRelData});
           // 
           // gvRelData
           // 
           this.gvRelData.GridControl = this.gridControlRelData;
           this.gvRelData.CopyingResultHeaderRow(null);
           this.gvRelData.Name = "gvRelData";
           this.gvRelData.OptionsView.ShowColumnHeaders = false;
           this.gvRelData.OptionsView.ShowGroupPanel = false;
           this.gvRelData.OptionsView.ShowIndicator = false;
           this.gvRelData.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvRelData_CellValueChanging);
           this.gvRelData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
           // 
           // repositoryItemCheckEdit3
           // 
           this.repositoryItemCheckEdit3.AutoHeight = false;
           this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
           // 
           // labelEdit
           // 
           this.labelEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
           this.labelEdit.Name = "labelEdit";
           this.labelEdit.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.labelEdit_ButtonPressed);
           // 
           // groupControl2
           // 
           this.groupControl2.Controls.Add(this.gridControlFmt);
           this.groupControl2.Dock = System.Windows.Forms.DockStyle.Top;
           this.groupControl2.Location = new System.Drawing.Point(0, 0);
           this.groupControl2.Name = "groupControl2";
           this.groupControl2.Size = new System.Drawing.Size(804, 108);
           this.groupControl2.TabIndex = 0;
           // 
           // gridControlFmt
           // 
           this.gridControlFmt.Dock = System.Windows.Forms.DockStyle.Fill;
           this.gridControlFmt.Location = new System.Drawing.Point(2, 21);
           this.gridControlFmt.MainView = this.gvFmt;
           this.gridControlFmt.Name = "gridControlFmt";
           this.gridControlFmt.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
           this.gridControlFmt.Size = new System.Drawing.Size(800, 85);
           this.gridControlFmt.TabIndex = 0;
           this.gridControlFmt.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvFmt});
           // 
           // gvFmt
           // 
           this.gvFmt.Appearance.HeaderPanel.Options.UseTextOptions = true;
           this.gvFmt.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
           this.gvFmt.ColumnPanelRowHeight = 60;
           this.gvFmt.GridControl = this.gridControlFmt;
           this.gvFmt.CopyingResultHeaderRow(null);
           this.gvFmt.Name = "gvFmt";
           this.gvFmt.OptionsCustomization.AllowFilter = false;
           this.gvFmt.OptionsCustomization.AllowGroup = false;
           this.gvFmt.OptionsCustomization.AllowSort = false;
           this.gvFmt.OptionsView.ShowGroupPanel = false;
           this.gvFmt.OptionsView.ShowIndicator = false;
           this.gvFmt.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvFmt_CellValueChanging);
           this.gvFmt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView_MouseDown);
           // 
           // repositoryItemCheckEdit2
           // 
           this.repositoryItemCheckEdit2.AutoHeight = false;
           this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
           // 
           // xtraTabPageStructure
           // 
           this.xtraTabPageStructure.Controls.Add(this.ctlUserDataStructure1);
           this.xtraTabPageStructure.Controls.Add(this.gridControlOutputData);
           this.xtraTabPageStructure.Name = "xtraTabPageStructure";
           this.xtraTabPageStructure.Size = new System.Drawing.Size(804, 453);
           this.xtraTabPageStructure.Text = "Structure";
           // 
           // ctlUserDataStructure1
           // 
           this.ctlUserDataStructure1.SetIsEditable(false);
           this.ctlUserDataStructure1.SetRows(null);
           this.ctlUserDataStructure1.SetTitle(UiText.NoText);
           this.ctlUserDataStructure1.SetMode(MappingPanel.ViewMode.None);
           this.ctlUserDataStructure1.Dock = System.Windows.Forms.DockStyle.Fill;
           this.ctlUserDataStructure1.SetSource(null);
           this.ctlUserDataStructure1.Location = new System.Drawing.Point(315, 0);
           this.ctlUserDataStructure1.Name = "ctlUserDataStructure1";
           this.ctlUserDataStructure1.Size = new System.Drawing.Size(489, 453);
           this.ctlUserDataStructure1.TabIndex = 4;
           // 
           // gridControlOutputData
           // 
           this.gridControlOutputData.Dock = System.Windows.Forms.DockStyle.Left;
           this.gridControlOutputData.Location = new System.Drawing.Point(0, 0);
           this.gridControlOutputData.MainView = this.gvOutputData;
           this.gridControlOutputData.Name = "gridControlOutputData";
           this.gridControlOutputData.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
           this.gridControlOutputData.Size = new System.Drawing.Size(315, 453);
           this.gridControlOutputData.TabIndex = 3;
           this.gridControlOutputData.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvOutputData});
           // 
           // gvOutputData
           // 
           this.gvOutputData.GridControl = this.gridControlOutputData;
           this.gvOutputData.CopyingResultHeaderRow(null);
           this.gvOutputData.Name = "gvOutputData";
           this.gvOutputData.OptionsCustomization.AllowFilter = false;
           this.gvOutputData.OptionsCustomization.AllowGroup = false;
           this.gvOutputData.OptionsCustomization.AllowSort = false;
           this.gvOutputData.OptionsView.ShowGroupPanel = false;
           this.gvOutputData.OptionsView.ShowIndicator = false;
           this.gvOutputData.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
           this.gvOutputData.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvOutputData_FocusedRowChanged);
           this.gvOutputData.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
           // 
           // repositoryItemCheckEdit1
           // 
           this.repositoryItemCheckEdit1.AutoHeight = false;
           this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
           // 
           // tabPageDataMatch
           // 
           this.tabPageDataMatch.Controls.Add(this.usrFreeText);
           this.tabPageDataMatch.Name = "tabPageDataMatch";
           this.tabPageDataMatch.Size = new System.Drawing.Size(804, 453);
           this.tabPageDataMatch.Text = "Advanced (Free Text)";
           // 
           // usrFreeText
           // 
           this.usrFreeText.ActiveSet = null;
           this.usrFreeText.Dock = System.Windows.Forms.DockStyle.Fill;
           this.usrFreeText.Location = new System.Drawing.Point(0, 0);
           this.usrFreeText.MergedFieldEditor = null;
           this.usrFreeText.Name = "usrFreeText";
           this.usrFreeText.Project = null;
           this.usrFreeText.Size = new System.Drawing.Size(804, 453);
           this.usrFreeText.TabIndex = 0;
           this.usrFreeText.SelectedIndex = 0;
           // 
           // GridTabPanel
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.Controls.Add(this.splitContainerControl2);
           this.Controls.Add(this.barDockControl3);
           this.Controls.Add(this.barDockControl4);
           this.Controls.Add(this.barDockControl2);
           this.Controls.Add(this.barDockControl1);
           this.Name = "GridTabPanel";
           this.Size = new System.Drawing.Size(810, 716);
           ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl2)).EndInit();
           this.splitContainerControl2.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
           this.xtraTabControl2.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl3)).EndInit();
           this.xtraTabControl3.ResumeLayout(false);
           this.xtraTabPageTable.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
           this.groupControl1.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.gridControlData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.repSelCheckEdit)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
           this.groupControl3.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.gridControlRelData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvRelData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
           this.groupControl2.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.gridControlFmt)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvFmt)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
           this.xtraTabPageStructure.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.gridControlOutputData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.gvOutputData)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
           this.tabPageDataMatch.ResumeLayout(false);
           this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Called when the mapping panel asks for an action; passes the focused output row handle
        /// straight to the selected source's cleaner as the row to select.
        /// </summary>
        private void LoadForRow()
        {
            if (gvOutputData.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
            {
                Source.SourceAt(SelectedIndex).Cleaner.Select(gvOutputData.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Each format-grid resize copies its column widths to the preview grids.
        /// </summary>
        private void fixlayout_changed(object sender, EventArgs e)
        {
            ResizeGridViews();
        }

        /// <summary>
        /// Pairs with ResumeDataChanges; each grid control and view is opened for batch changes.
        /// </summary>
        private void SuspendDataChanges()
        {
            gridControlRelData.BeginInit();
            gvRelData.BeginInit();
            gridControlData.BeginInit();
            gvData.BeginInit();
            gridControlOutputData.BeginInit();
            gvOutputData.BeginInit();
            gridControlFmt.BeginInit();
            gvFmt.BeginInit();
        }

        /// <summary>
        /// Ends initialisation view first, then its control, the reverse of SuspendDataChanges for
        /// each pair.
        /// </summary>
        private void ResumeDataChanges()
        {
            gvRelData.EndInit();
            gridControlRelData.EndInit();
            gvData.EndInit();
            gridControlData.EndInit();
            gvOutputData.EndInit();
            gridControlOutputData.EndInit();
            gvFmt.EndInit();
            gridControlFmt.EndInit();
        }

        /// <summary>
        /// The last column of gvData is taken as the result column for all three table views, so
        /// they are expected to have the same column count. With 19 columns, for example, column 18
        /// is hidden in gvFmt, gvRelData and gvData, while gvOutputData hides columns 1 to 17 and
        /// keeps only 0 and 18.
        /// </summary>
        private void AdjustColumnViews()
        {
            // determine result column index
            int iResultCol = gvData.Columns.Count - 1;
            // hide the result column
            gvFmt.Columns[iResultCol].Visible = false;
            gvRelData.Columns[iResultCol].Visible = false;
            gvData.Columns[iResultCol].Visible = false;
            for (int j = 1; j < iResultCol; j++)
            {
                gvOutputData.Columns[j].Visible = false;
            }
        }

        /// <summary>
        /// Uses gvData's column count to index gvFmt and gvOutputData as well. Any column index
        /// without a case here, Column0 included, keeps UiText.NoText as its tooltip.
        /// </summary>
        private void ChangeColumnTooltips()
        {
            for (int i = 0; i < gvData.Columns.Count; i++)
            {
                string sName = UiText.NoText;
                switch ((FieldMapper.Column)i)
                {
                    case FieldMapper.Column.Column1:
                        sName = UiText.Column1Tooltip;
                        break;
                    case FieldMapper.Column.Column2:
                        sName = UiText.Column2Tooltip;
                        break;
                    case FieldMapper.Column.Column3:
                        sName = UiText.Column3Tooltip;
                        break;
                    case FieldMapper.Column.Column4:
                        sName = UiText.Column4Tooltip;
                        break;
                    case FieldMapper.Column.Column5:
                        sName = UiText.Column5Tooltip;
                        break;
                    case FieldMapper.Column.Column6:
                        sName = UiText.Column6Tooltip;
                        break;
                    case FieldMapper.Column.Column7:
                        sName = UiText.Column7Tooltip;
                        break;
                    case FieldMapper.Column.Column8:
                        sName = UiText.Column8Tooltip;
                        break;
                    case FieldMapper.Column.Column9:
                        sName = UiText.Column9Tooltip;
                        break;
                    case FieldMapper.Column.Column10:
                        sName = UiText.Column10Tooltip;
                        break;
                    case FieldMapper.Column.Column11:
                        sName = UiText.Column11Tooltip;
                        break;
                    case FieldMapper.Column.Column13:
                        sName = UiText.Column13Tooltip;
                        break;
                    case FieldMapper.Column.Column14:
                        sName = UiText.Column14Tooltip;
                        break;
                    case FieldMapper.Column.Column15:
                        sName = UiText.Column15Tooltip;
                        break;
                    case FieldMapper.Column.Column16:
                        sName = UiText.Column16Tooltip;
                        break;
                    case FieldMapper.Column.Column17:
                        sName = UiText.Column17Tooltip;
                        break;
                    case FieldMapper.Column.Column18:
                        sName = UiText.Column18Tooltip;
                        break;
                    case FieldMapper.Column.Column0:
                        break;
                }
                gvFmt.Columns[i].ToolTip = sName;
                gvOutputData.Columns[i].ToolTip = sName;
            }
        }

        /// <summary>
        /// Hooks the pages already in the upper tab control so that showing one selects its source.
        /// </summary>
        private void TriggerUserControls()
        {
            foreach (XtraTabPage page in xtraTabControl2.TabPages)
            {
                page.VisibleChanged += new EventHandler(triggerChanged);
            }
        }

        /// <summary>
        /// Source i goes on tab page i of xtraTabControl2; a page is added for each source beyond
        /// the designed one. Every match setting shares the mapping objects of the structure panel.
        /// </summary>
        private void ArrangeUserControls()
        {
            // A null Source leaves the tabs unchanged.
            if (Source != null)
            {
                for (int i = 0; i < Source.SourceCount; i++)
                {
                    DataSource itemIO = Source.SourceAt(i);
                    IDataCleaner usrCtl = Source.SourceAt(i).Cleaner;

                    for (int j = 0; j < usrCtl.MatchSettings.Count; j++)
                    {
                        // Each match setting is given the structure panel's current primary and
                        // secondary mappings, overwriting any it held.
                        usrCtl.MatchSettings.ValueAt(j).PrimaryMapping = ctlUserDataStructure1.PrimaryMapping();
                        usrCtl.MatchSettings.ValueAt(j).SecondaryMapping = ctlUserDataStructure1.SecondaryMapping();
                    }

                    // Pages are created only when more sources exist than pages. Existing pages
                    // are reused, so source i always lands on page i.
                    if (i >= xtraTabControl2.TabPages.Count)
                    {
                        XtraTabPage added = new XtraTabPage();
                        added.VisibleChanged += new EventHandler(triggerChanged);
                        xtraTabControl2.TabPages.Add(added);
                    }
                    XtraTabPage mypage = xtraTabControl2.TabPages[i];

                    usrCtl.GridControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    // When the grid's visibility changes, ActiveView follows this source's grid.
                    usrCtl.GridControl.VisibleChanged += new EventHandler(usrSampleData_VisibleChanged);
                    // set user control index
                    usrCtl.SetIndex(i);
                    // assign main grid view
                    itemIO.ViewHost.GridView = (ColumnGridView)usrCtl.View;
                    // add user control to tab
                    mypage.Controls.Add(usrCtl.GridControl);
                    // set grid view control options
                    usrCtl.View.OptionsView.ColumnAutoWidth = false;
                    usrCtl.View.OptionsView.ShowGroupPanel = false;
                    ExportTarget dmConfig = itemIO.Setup.Target;
                    // Tab captions join the table name and the export target's output name with
                    // UiText.TableSeparator.
                    mypage.Text = itemIO.Setup.TableName + UiText.TableSeparator + dmConfig.OutputName;
                    GridHelper.SetConsequentiveCheckSupport(usrCtl.View);
                    GridHelper.SetCheckSupportResizeColumns(usrCtl.View);
                    usrCtl.GridControl.SizeChanged += new EventHandler(GridHelper.resize_control);
                }
            }
        }

        /// <summary>
        /// Copies each gvFmt column's visible width onto the same column index of view. This keeps
        /// the preview grids aligned under the format grid, and view needs at least as many columns
        /// as gvFmt.
        /// </summary>
        private void CreateGridRowPreview(ColumnGridView view)
        {
            view.GridControl.BeginInit();
            view.BeginInit();
            for (int i = 0; i < gvFmt.Columns.Count; i++)
            {
                view.Columns[i].Width = gvFmt.Columns[i].VisibleWidth;
            }
            view.EndInit();
            view.GridControl.EndInit();
        }

        /// <summary>
        /// gvFmt is the width reference and is not resized itself.
        /// </summary>
        private void ResizeGridViews()
        {
            CreateGridRowPreview(gvRelData);
            CreateGridRowPreview(gvData);
            CreateGridRowPreview(gvOutputData);
        }

        /// <summary>
        /// Single-argument form used by the mapping panel and SetScaledOption; a null sender means
        /// every grid is refreshed.
        /// </summary>
        private void SetColumnStateResizable(GridColumn col)
        {
            SetColumnStateResizable(null, col);
        }

        /// <summary>
        /// bState is true only when the changed column's name equals the Menu's column 1 name, and
        /// it tells the free-text editor how to refresh. A null column or a check-box column counts
        /// as an editor change and refreshes all four grids. Any other column skips the sender; for
        /// example, a text edit in gvFmt refreshes gvRelData, gvData and gvOutputData but not
        /// gvFmt, which is mid-edit.
        /// </summary>
        private void SetColumnStateResizable(object sender, GridColumn col)
        {
            // col is null when the mapping panel reports a column-layout change before any edit.
            bool bState = (col != null && col.Name == Source.Menu.GetColumnName(1));
            usrFreeText.RefreshGrid(bState);
            // refresh data
            bool bEditor = true;
            if (col != null)
            {
                bEditor = (col.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit);
            }
            
            if (bEditor || gvFmt != sender) gvFmt.RefreshData();
            if (bEditor || gvRelData != sender) gvRelData.RefreshData();
            if (bEditor || gvData != sender) gvData.RefreshData();
            if (bEditor || gvOutputData != sender) gvOutputData.RefreshData();
            if (ActiveView != null) ActiveView.RefreshData();
        }

        /// <summary>
        /// Validate pushes the focused control's pending value into its data before the active view
        /// saves; without an active view only the validation runs.
        /// </summary>
        private void saveChanges()
        {
            if (SelectedIndex >= 0)
            {
                Validate();
                if (ctlDataFormatControl != null)
                    ctlDataFormatControl.SaveChanges();
            }
        }

        /// <summary>
        /// Handler for the free-text editor's DataChanged and for label edits. It runs only when
        /// both Source and ActiveView are set, then reloads the structure rows, reformats the
        /// selected source and repaints the preview.
        /// </summary>
        private void LoadGridDataControls()
        {
            if (Source != null && ActiveView != null)
            {
                LoadForSearchField();
                ActiveView.RefreshData();
                cymetix.Data.Format.DataFormatter formatter = Source.SourceAt(SelectedIndex).Formatter;
                formatter.Refresh();
                gvData.RefreshData();
            }
        }

        /// <summary>
        /// Looks up the match setting named sFieldName, shows it in the structure panel and sets
        /// its Enabled flag to bState. When bScales is true, the cleaner also selects that
        /// setting's index. With SelectedIndex below 0, or an unknown name, the panel's source is
        /// set to null and null is returned.
        /// </summary>
        public FieldValue ApplyRecordChange(DataSource dmitem, string sFieldName, bool bScales, bool bState)
        {
            FieldValue retMap = null;
            if (SelectedIndex >= 0)
            {
                retMap = dmitem.Cleaner.MatchSettings.Find(sFieldName);
                if (bScales)
                {
                    dmitem.Cleaner.MatchSettings.IndexOf(sFieldName);
                    int index = dmitem.Cleaner.MatchSettings.IndexOf(sFieldName);
                    dmitem.Cleaner.Select(index);
                }
            }
            // configure control
            
            ctlUserDataStructure1.SetSource(retMap);
            // enable usage
            if (retMap != null)
                retMap.Enabled = bState;
            return retMap;
        }

        /// <summary>
        /// true shows both split panels; false hides the upper source tabs and leaves only the
        /// lower tab control visible.
        /// </summary>
        void mode_changed(bool state)
        {
            if (state)
            {
                splitContainerControl2.PanelVisibility = SplitPanelVisibility.Both;
                btnPanelToggle.Caption = "Show Panel";
            }
            else
            {
                splitContainerControl2.PanelVisibility = SplitPanelVisibility.Panel2;
                btnPanelToggle.Caption = UiText.PanelHiddenCaption;
            }
        }

        /// <summary>
        /// Unbinds every grid and removes its columns, so the next binding builds columns fresh
        /// from the new data source; each source's cleaner grid and the structure panel are cleared
        /// as well.
        /// </summary>
        public void ClearAll()
        {
            gridControlFmt.DataSource = null;
            gvFmt.Columns.Clear();

            gridControlRelData.DataSource = null;
            gvRelData.Columns.Clear();

            gridControlData.DataSource = null;
            gvData.Columns.Clear();

            gridControlOutputData.DataSource = null;
            gvOutputData.Columns.Clear();

            if (Source != null)
            {
                for (int i = 0; i < Source.SourceCount; i++)
                {
                    DevExpress.XtraGrid.GridControl ctrl = Source.SourceAt(i).Cleaner.GridControl;
                    GridViewAdapter view = Source.SourceAt(i).Cleaner.View;
                    ctrl.DataSource = null;
                    view.Columns.Clear();
                }
            }

            ctlUserDataStructure1.ClearGrids();
        }

        /// <summary>
        /// Runs on each upper tab page's VisibleChanged. The page caption moves to the
        /// result-columns group and the page position becomes SelectedIndex; a page not in the tab
        /// control gives -1 and skips the rebind.
        /// </summary>
        private void triggerChanged(object sender, EventArgs e)
        {
            string sText = (sender as XtraTabPage).Text;
            groupControl3.Text = sText;
            SetSelectedIndex(xtraTabControl2.TabPages.IndexOf(sender as XtraTabPage));
            if (SelectedIndex >= 0 && Source.SourceAt(SelectedIndex) != null)
            {
                barButtonItem1.Caption = UiText.SavePrefix + Source.SourceAt(SelectedIndex).DisplayName;
                ChangeSourceTable(SelectedIndex);
            }
        }

        /// <summary>
        /// On entering the Structure tab, focuses the output row most likely to hold an email
        /// field. A column mapped to the Email format mapper's input field wins. Otherwise the last
        /// column whose trimmed lowercase name contains UiText.EmailColumnMarker is used. For
        /// example, if columns 2 and 5 both match by name and no mapper exists, column 5's
        /// SourceIndex is focused.
        /// </summary>
        private void xtraTabControl3_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            if (e.Page == xtraTabPageStructure && SelectedIndex >= 0 && Source.SourceAt(SelectedIndex) != null)
            {
                gvOutputData.RefreshData();
                DataSource item = Source.SourceAt(SelectedIndex);
                cymetix.Data.Format.FieldFormatMappersList mappers = item.Formatter.FieldFormatMappersList;
                cymetix.Data.Format.FieldFormatMapper emailMapper = null;
                // Only the first Email mapper found is used.
                for (int i = 0; i < mappers.Count; i++)
                {
                    cymetix.Data.Format.FieldFormatMapper mapper = mappers[i];
                    if (mapper.SpecType == cymetix.Data.Format.FieldFormatMapper.SpecTypes.Email)
                    {
                        emailMapper = mapper;
                        break;
                    }
                }

                ColumnEntry emailEntry = null;
                int namedRow = -1;
                ColumnMap map = item.Cleaner.ColumnMap;
                for (int i = 0; i < map.EntryCount; i++)
                {
                    ColumnEntry entry = map[i];
                    string columnName = item.Cleaner.GetColumnName(i).Trim().ToLower();
                    if (columnName.Contains(UiText.EmailColumnMarker))
                    {
                        namedRow = item.Cleaner.ColumnMap[i].SourceIndex;
                    }
                    // The match is made by comparing the mapper's input field, mapped through the
                    // cleaner, with the entry's SourceIndex; only the first such entry is kept.
                    if (emailMapper != null && emailEntry == null && item.Cleaner.MapInputField(emailMapper.InputFieldIndex) == entry.SourceIndex)
                    {
                        emailEntry = entry;
                    }
                }

                int row = -1;
                if (emailEntry != null)
                {
                    row = emailEntry.SourceIndex;
                }
                else if (namedRow >= 0)
                {
                    row = namedRow;
                }
                // When no column qualifies, the current focus is left unchanged.
                if (row >= 0)
                {
                    gvOutputData.FocusedRowHandle = row;
                }
            }
        }

        /// <summary>
        /// The first view of the grid becomes ActiveView, or null if the grid has no views; preview
        /// widths are then realigned.
        /// </summary>
        private void usrSampleData_VisibleChanged(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.GridControl grid = sender as DevExpress.XtraGrid.GridControl;
            if (grid.Views.Count > 0)
            {
                ActiveView = grid.Views[0] as GridViewAdapter;
            }
            else
            {
                ActiveView = null;
            }
            ResizeGridViews();
        }

        /// <summary>
        /// Writes the edit into the shared Menu at the row handle and column handle, then refreshes
        /// the other grids.
        /// </summary>
        private void gvFmt_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Source.Menu.SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            SetColumnStateResizable(sender, e.Column);
        }

        /// <summary>
        /// Edits go to the selected source's result table, addressed by row handle and column
        /// handle.
        /// </summary>
        private void gvRelData_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Source.SourceAt(SelectedIndex).ResultTable.SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            SetColumnStateResizable(sender, e.Column);
        }

        /// <summary>
        /// gvData and gvOutputData share this handler and both write into the selected source's
        /// Output.Mapper.
        /// </summary>
        private void gridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Source.SourceAt(SelectedIndex).Output.Mapper.SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            // An edit in column handle 18 carries a bool, which becomes the match setting's
            // Enabled state. The wait cursor is shown meanwhile and the previous cursor is
            // restored after.
            if (e.Column.ColumnHandle == 18)
            {
                System.Windows.Forms.Cursor cursor = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                string sFieldName = Source.SourceAt(SelectedIndex).Output.Mapper.GetDataRecordField(e.RowHandle).FieldName;
                ApplyRecordChange(Source.SourceAt(SelectedIndex), sFieldName, true, (bool)e.Value);
                System.Windows.Forms.Cursor.Current = cursor;
            }
            // An edit in column handle 1 has the document rebuild the grid of the selected source.
            if (e.Column.ColumnHandle == 1)
            {
                Source.RebuildGrid(SelectedIndex);
            }
            SetColumnStateResizable(sender, e.Column);
        }

        /// <summary>
        /// Each newly focused output row becomes the structure panel's subject. Its field name
        /// becomes the filter text, and the match setting at the same data row index takes the
        /// row's selected flag as Enabled. The setting is selected in the cleaner only when the row
        /// is selected and the setting has no primary or secondary records; two zero record counts,
        /// for example, give bScales true.
        /// </summary>
        private void gvOutputData_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle && SelectedIndex >= 0)
            {
                int iRow = gvOutputData.GetDataSourceRowIndex(e.FocusedRowHandle);
                FilterText = Source.SourceAt(SelectedIndex).Output.Mapper.GetDataRecordField(iRow).FieldName;
                bool bSelected = Source.SourceAt(SelectedIndex).Output.Mapper.GetDataRecordField(iRow).IsSelected;
                FieldValue value = null;
                value = Source.SourceAt(SelectedIndex).Cleaner.MatchSettings.ValueAt(iRow);
                value.Enabled = bSelected;
                bool bScales = bSelected && value.PrimaryRecords.RecordCount == 0 && value.SecondaryRecords.RecordCount == 0;
                ApplyRecordChange(Source.SourceAt(SelectedIndex), FilterText, bScales, bSelected);
                // Repaints so CustomDrawCell redraws the highlight for the new focus.
                gvOutputData.LayoutChanged();
            }
        }

        /// <summary>
        /// Rows the mapper reports as active get a green background. The focused active row is
        /// drawn bold yellow on dark green instead, and the early return keeps it from being
        /// overwritten with light green. Inactive rows keep their default look.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            FieldMapper mapper = Source.SourceAt(SelectedIndex).Output.Mapper;
            ColumnGridView view = sender as ColumnGridView;
            if (mapper.IsRowActive(e.RowHandle, view.FocusedRowHandle))
            {
                if (view.FocusedRowHandle == e.RowHandle)
                {
                    e.Appearance.BackColor = Color.DarkGreen;
                    e.Appearance.ForeColor = Color.Yellow;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    return;
                }
                e.Appearance.BackColor = Color.LightGreen;
            }
        }

        /// <summary>
        /// Forces a repaint so CustomDrawCell runs again with the new focused row.
        /// </summary>
        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            (sender as ColumnGridView).LayoutChanged();
        }

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            if (hitInfo.Column != null)
            {
                int rowHandle = hitInfo.RowHandle;
            }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            saveChanges();
        }

        /// <summary>
        /// The check state drives the split panel visibility through mode_changed.
        /// </summary>
        private void btnPanelToggle_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            mode_changed(btnPanelToggle.Checked);
        }
	}
}
