/*
 * Shows a word replacement list in a DevExpress grid, lets the user edit it, and runs a similarity
 * grouping over its words. Assigning Replacements binds the grid to a GridDataSource over its
 * WordsVisualizator and subscribes to its progress events. Cell edits pass through
 * CellValueChanging, which writes into the visualizator and keeps each row's StringFormattedField
 * mapping current through FieldFormatMapper. Changes reach the host through the OnWordsChanged and
 * OnFormatChanged fields, and the changeFormat flag carries a mapping change from the edit step to
 * the raise step. Long operations run on the UI thread and keep the screen alive with
 * Application.DoEvents, while a timer on a worker thread updates the elapsed time through Invoke.
 */
#region usings

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Analysis;
using App.Core;
using App.Data;
using App.Editors;
using App.Grid;
using App.Index;
using Dialogs;
using Matching;

using Application = System.Windows.Forms.Application;
#endregion

namespace cymetix.Data.Format
{
    public class WordReplacementsControl : CommonFormatSubControl
    {
        #region designer fields
        /// <summary>
        /// Holds the BarManager and the image collection, so Dispose releases them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Bar topBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraGrid.GridControl gridControl;
        private GridViewAdapter gridView;
        private DevExpress.XtraBars.BarButtonItem loadBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem refreshBarButtonItem;
        private DevExpress.XtraBars.BarStaticItem noBarStaticItem;
        private DevExpress.XtraBars.BarStaticItem nameBarStaticItem;
        public DevExpress.XtraBars.BarManager BarManager;
        private DevExpress.XtraBars.BarButtonItem clearBarButtonItem;
        private ConnectionDialog multipleSelectionControl;
        private DevExpress.XtraBars.BarButtonItem matchGroupsBarButtonItem;
        private DevExpress.XtraEditors.PanelControl progressPanelControl;
        private DevExpress.XtraEditors.CheckButton cancelCheckButton;
        private DevExpress.XtraEditors.LabelControl timeLabelControl;
        private DevExpress.XtraEditors.LabelControl passCountlabelControl;
        private DevExpress.XtraEditors.LabelControl recordsLabelControl;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl;
        private DevExpress.Utils.ImageCollection gridViewImageCollection;
        private DevExpress.XtraBars.BarCheckItem includeFulltextBarCheckItem;
        private DevExpress.XtraBars.BarButtonItem exportBarButtonItem;
        private DevExpress.XtraBars.BarCheckItem multipleReplacementsBarCheckItem;
        #endregion

        #region private fields


        /// <summary>
        /// This System.Timers.Timer has a 1000 ms interval and no SynchronizingObject, so Elapsed
        /// is raised on a thread-pool thread; showTime has to marshal to the UI thread. It is
        /// enabled only while a refresh or a match-groups run is in progress.
        /// </summary>
        System.Timers.Timer elapsedTimer = new System.Timers.Timer(1000);
        /// <summary>
        /// Set by handleNewField when the mapper reports a field change. It is cleared once
        /// FormatChanged has been raised, either in gridView_CellValueChanged or at the end of
        /// onApplyMultipleSelection, so several row changes produce a single format event.
        /// </summary>
        private bool changeFormat;
        /// <summary>
        /// Used by PercentCompleted: whenever a reported percent is lower than the previous one, a
        /// new pass is counted.
        /// </summary>
        private int passCounter;
        private int lastPercent;
        private WordReplacements replacements;
        /// <summary>
        /// Reference point for the elapsed time that showTime displays; it is set at the start of
        /// each refresh and each match-groups run.
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// Lets showTime re-invoke itself on the UI thread when the timer calls it from a worker
        /// thread.
        /// </summary>
        private delegate void ElapsedTimerCallback();
        /// <summary>
        /// Host-assigned callbacks; the private WordsChanged and FormatChanged wrappers do nothing
        /// when these are null.
        /// </summary>
        public WordsChangedDelegate OnWordsChanged;
        public FormatChangedDelegate OnFormatChanged;
        public FilterChangedDelegate FilterChanged;
        #endregion

        #region CTR
        /// <summary>
        /// The order matters: controls exist only after InitializeComponent. The bulk-edit panel
        /// stays disabled until more than one row is selected, and the timer stays off until a long
        /// operation starts.
        /// </summary>
        public WordReplacementsControl()
        {
            InitializeComponent();
            BarLayoutHelper.Initialize(topBar);
            multipleSelectionControl.Enabled = false;
            multipleSelectionControl.OnConfirm += new ConnectionDialog.ConfirmHandler(onApplyMultipleSelection);
            this.elapsedTimer.Enabled = false;
            elapsedTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.elapsedTimer_Elapsed);
            // replacements still holds its default null here, so every action button starts
            // disabled until a list is assigned.
            enableDisbleButtons(replacements != null);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Standard designer dispose: the container owns the components created with it, and
        /// base.Dispose handles the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. Bar item Ids are kept below MaxItemId. The "Include full
        /// text" check item is wired to refreshBarButtonItem_ItemClick, so toggling it reruns the
        /// refresh. The grid view allows multi-select, which the bulk-edit panel relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WordReplacementsControl));
            this.BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.topBar = new DevExpress.XtraBars.Bar();
            this.loadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.clearBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.includeFulltextBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.matchGroupsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.multipleReplacementsBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.noBarStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.nameBarStaticItem = new DevExpress.XtraBars.BarStaticItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new GridViewAdapter();
            this.multipleSelectionControl = new ConnectionDialog();
            this.progressPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cancelCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.timeLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.passCountlabelControl = new DevExpress.XtraEditors.LabelControl();
            this.recordsLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.gridViewImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressPanelControl)).BeginInit();
            this.progressPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // BarManager
            // 
            this.BarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.topBar});
            this.BarManager.DockControls.Add(this.barDockControlTop);
            this.BarManager.DockControls.Add(this.barDockControlBottom);
            this.BarManager.DockControls.Add(this.barDockControlLeft);
            this.BarManager.DockControls.Add(this.barDockControlRight);
            this.BarManager.Form = this;
            this.BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.loadBarButtonItem,
            this.saveBarButtonItem,
            this.refreshBarButtonItem,
            this.noBarStaticItem,
            this.nameBarStaticItem,
            this.clearBarButtonItem,
            this.matchGroupsBarButtonItem,
            this.includeFulltextBarCheckItem,
            this.exportBarButtonItem,
            this.multipleReplacementsBarCheckItem});
            this.BarManager.MaxItemId = 15;
            // 
            // topBar
            // 
            this.topBar.BarName = "Actions";
            this.topBar.DockCol = 0;
            this.topBar.DockRow = 0;
            this.topBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.topBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.loadBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.includeFulltextBarCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.matchGroupsBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.multipleReplacementsBarCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.noBarStaticItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.nameBarStaticItem)});
            this.topBar.OptionsBar.AllowRename = true;
            this.topBar.OptionsBar.UseWholeRow = true;
            this.topBar.Text = "Actions";
            // 
            // loadBarButtonItem
            // 
            this.loadBarButtonItem.Caption = "Load";
            this.loadBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("loadBarButtonItem.Glyph")));
            this.loadBarButtonItem.Hint = "Load list from file";
            this.loadBarButtonItem.Id = 2;
            this.loadBarButtonItem.Name = "loadBarButtonItem";
            this.loadBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.loadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.loadBarButtonItem_ItemClick);
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveBarButtonItem.Glyph")));
            this.saveBarButtonItem.Hint = "Save list to file";
            this.saveBarButtonItem.Id = 3;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // exportBarButtonItem
            // 
            this.exportBarButtonItem.Caption = "Export";
            this.exportBarButtonItem.Id = 12;
            this.exportBarButtonItem.Name = "exportBarButtonItem";
            this.exportBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.exportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportBarButtonItem_ItemClick);
            // 
            // clearBarButtonItem
            // 
            this.clearBarButtonItem.Caption = "Clear";
            this.clearBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("clearBarButtonItem.Glyph")));
            this.clearBarButtonItem.Id = 8;
            this.clearBarButtonItem.Name = "clearBarButtonItem";
            this.clearBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.clearBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clearBarButtonItem_ItemClick);
            // 
            // refreshBarButtonItem
            // 
            this.refreshBarButtonItem.Caption = "Refresh";
            this.refreshBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshBarButtonItem.Glyph")));
            this.refreshBarButtonItem.Hint = "RefreshControl list from input data";
            this.refreshBarButtonItem.Id = 4;
            this.refreshBarButtonItem.Name = "refreshBarButtonItem";
            this.refreshBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.refreshBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // includeFulltextBarCheckItem
            // 
            this.includeFulltextBarCheckItem.Caption = "Include full text";
            this.includeFulltextBarCheckItem.Glyph = ((System.Drawing.Image)(resources.GetObject("includeFulltextBarCheckItem.Glyph")));
            this.includeFulltextBarCheckItem.Hint = "Include full input text, even if longer than 3 words";
            this.includeFulltextBarCheckItem.Id = 11;
            this.includeFulltextBarCheckItem.Name = "includeFulltextBarCheckItem";
            this.includeFulltextBarCheckItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.includeFulltextBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshBarButtonItem_ItemClick);
            // 
            // matchGroupsBarButtonItem
            // 
            this.matchGroupsBarButtonItem.Caption = "Match groups";
            this.matchGroupsBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("matchGroupsBarButtonItem.Glyph")));
            this.matchGroupsBarButtonItem.Hint = "Group similiar words together, useful for finding misspellings.";
            this.matchGroupsBarButtonItem.Id = 9;
            this.matchGroupsBarButtonItem.Name = "matchGroupsBarButtonItem";
            this.matchGroupsBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.matchGroupsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.matchGroupsBarButtonItem_ItemClick);
            // 
            // multipleReplacementsBarCheckItem
            // 
            this.multipleReplacementsBarCheckItem.Caption = "multiple replacements";
            this.multipleReplacementsBarCheckItem.Checked = true;
            this.multipleReplacementsBarCheckItem.Id = 14;
            this.multipleReplacementsBarCheckItem.Name = "multipleReplacementsBarCheckItem";
            this.multipleReplacementsBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.multipleReplacementsBarCheckItem_CheckedChanged);
            // 
            // noBarStaticItem
            // 
            this.noBarStaticItem.Caption = "...";
            this.noBarStaticItem.Hint = "Number of items in list";
            this.noBarStaticItem.Id = 5;
            this.noBarStaticItem.Name = "noBarStaticItem";
            this.noBarStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // nameBarStaticItem
            // 
            this.nameBarStaticItem.Caption = "...";
            this.nameBarStaticItem.Hint = "Name of the file (without extension)";
            this.nameBarStaticItem.Id = 7;
            this.nameBarStaticItem.Name = "nameBarStaticItem";
            this.nameBarStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(802, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 412);
            this.barDockControlBottom.Size = new System.Drawing.Size(802, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 381);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(802, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 381);
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 31);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(802, 331);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.gridControl.SizeChanged += new System.EventHandler(this.gridControl_SizeChanged);
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.gridView.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.gridView.ColumnPanelRowHeight = 60;
            this.gridView.GridControl = this.gridControl;
            ((ColumnGridView)this.gridView).Export((ColumnLayout)null);
            this.gridView.Name = "gridView";
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.ColumnWidthChanged += new DevExpress.XtraGrid.Views.Base.ColumnEventHandler(this.gridView_ColumnWidthChanged);
            this.gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView_SelectionChanged);
            this.gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);
            this.gridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanging);
            // 
            // multipleSelectionControl
            // 
            this.multipleSelectionControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.multipleSelectionControl.Location = new System.Drawing.Point(0, 362);
            this.multipleSelectionControl.Name = "multipleSelectionControl";
            this.multipleSelectionControl.Size = new System.Drawing.Size(802, 50);
            this.multipleSelectionControl.TabIndex = 5;
            // 
            // progressPanelControl
            // 
            this.progressPanelControl.Controls.Add(this.cancelCheckButton);
            this.progressPanelControl.Controls.Add(this.timeLabelControl);
            this.progressPanelControl.Controls.Add(this.passCountlabelControl);
            this.progressPanelControl.Controls.Add(this.recordsLabelControl);
            this.progressPanelControl.Controls.Add(this.progressBarControl);
            this.progressPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressPanelControl.Location = new System.Drawing.Point(0, 334);
            this.progressPanelControl.Name = "progressPanelControl";
            this.progressPanelControl.Size = new System.Drawing.Size(802, 28);
            this.progressPanelControl.TabIndex = 6;
            this.progressPanelControl.Visible = false;
            // 
            // cancelCheckButton
            // 
            this.cancelCheckButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelCheckButton.Image = ((System.Drawing.Image)(resources.GetObject("cancelCheckButton.Image")));
            this.cancelCheckButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.cancelCheckButton.Location = new System.Drawing.Point(632, 2);
            this.cancelCheckButton.Name = "cancelCheckButton";
            this.cancelCheckButton.Size = new System.Drawing.Size(75, 23);
            this.cancelCheckButton.TabIndex = 6;
            this.cancelCheckButton.Text = "Cancel";
            // 
            // timeLabelControl
            // 
            this.timeLabelControl.Location = new System.Drawing.Point(142, 7);
            this.timeLabelControl.Name = "timeLabelControl";
            this.timeLabelControl.Size = new System.Drawing.Size(26, 13);
            this.timeLabelControl.TabIndex = 4;
            this.timeLabelControl.Text = "Time:";
            // 
            // passCountlabelControl
            // 
            this.passCountlabelControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.passCountlabelControl.Location = new System.Drawing.Point(734, 7);
            this.passCountlabelControl.Name = "passCountlabelControl";
            this.passCountlabelControl.Size = new System.Drawing.Size(26, 13);
            this.passCountlabelControl.TabIndex = 3;
            this.passCountlabelControl.Text = "Pass:";
            // 
            // recordsLabelControl
            // 
            this.recordsLabelControl.Location = new System.Drawing.Point(5, 7);
            this.recordsLabelControl.Name = "recordsLabelControl";
            this.recordsLabelControl.Size = new System.Drawing.Size(43, 13);
            this.recordsLabelControl.TabIndex = 3;
            this.recordsLabelControl.Text = "Records:";
            // 
            // progressBarControl
            // 
            this.progressBarControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarControl.Location = new System.Drawing.Point(221, 4);
            this.progressBarControl.Name = "progressBarControl";
            this.progressBarControl.Properties.ShowTitle = true;
            this.progressBarControl.Properties.Step = 1;
            this.progressBarControl.Size = new System.Drawing.Size(405, 18);
            this.progressBarControl.TabIndex = 2;
            this.progressBarControl.Visible = false;
            // 
            // gridViewImageCollection
            // 
            this.gridViewImageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.gridViewImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("gridViewImageCollection.ImageStream")));
            // 
            // WordReplacementsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanelControl);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.multipleSelectionControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "WordReplacementsControl";
            this.Size = new System.Drawing.Size(802, 412);
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressPanelControl)).EndInit();
            this.progressPanelControl.ResumeLayout(false);
            this.progressPanelControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewImageCollection)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The word replacement list this control edits; most members dereference it without a null
        /// check, so it must be assigned before the grid or buttons are used.
        /// </summary>
        public WordReplacements Replacements
        {
            get
            {
                return replacements;
            }
            // The grid is rebound before refreshControls because that method formats and locks
            // columns that exist only after binding. Handlers are attached each time a non-null
            // list is assigned. Assigning null leaves the grid as it is and only disables the
            // buttons.
            set
            {
                replacements = value;
                if (this.replacements != null)
                {
                    refreshGrid();
                    this.replacements.OnWordsChanged += new WordReplacements.WordsChangedDelegate(this.WordsChanged);
                    this.replacements.OnRefreshProgress += new WordReplacements.RefreshProgressDelegate(refreshProgress);
                    this.replacements.OnSortingWordsStarted += new WordReplacements.SortingWordsStartedDelegate(sortingWordsStarted);
                    refreshControls();
                }
                enableDisbleButtons(this.replacements != null);
            }
        }

        /// <summary>
        /// Returns true when there is no list or no visualizator; otherwise it returns the
        /// visualizator's flag, which saveBarButtonItem_ItemClick sets after a successful save.
        /// </summary>
        public bool Saved
        {
            get
            {
                bool ret = true;
                if (Replacements != null && Replacements.WordsVisualizator != null)
                {
                    ret = Replacements.WordsVisualizator.Saved;
                }
                return ret;
            }
        }

        public DateTime StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        #endregion

        #region private properties
        /// <summary>
        /// Returns "" when no row is focused (handle Int32.MinValue). Otherwise the row handle is
        /// mapped to its data-source index before reading column 0, because sorting by group id
        /// reorders the visible rows.
        /// </summary>
        private string focusedWord
        {
            get
            {
                string word = "";
                if (gridView.FocusedRowHandle != Int32.MinValue)
                {
                    int rowDataIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                    word = Replacements.WordsVisualizator.GetData(rowDataIndex, 0).ToString();
                }
                return word;
            }
        }

        private bool IncludeFullText
        {
            get
            {
                return includeFulltextBarCheckItem.Checked;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Match groups also needs at least one grid row, so an assigned but empty list keeps that
        /// button disabled while the others are enabled.
        /// </summary>
        private void enableDisbleButtons(bool value)
        {
            loadBarButtonItem.Enabled = value;
            saveBarButtonItem.Enabled = value;
            exportBarButtonItem.Enabled = value;
            refreshBarButtonItem.Enabled = value;
            if (value)
            {
                matchGroupsBarButtonItem.Enabled = (gridView.RowCount > 0);
            }
            else
            {
                matchGroupsBarButtonItem.Enabled = value;
            }
            clearBarButtonItem.Enabled = value;
        }

        /// <summary>
        /// Raises FilterChanged with filtering switched on for the focused word, or for "" when no
        /// row is focused.
        /// </summary>
        private void onFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (FilterChanged != null)
            {
                FilterChanged(true, focusedWord);
            }
        }

        /// <summary>
        /// Progress callback from WordReplacements during Refresh. DoEvents lets the bar and the
        /// label repaint while the work keeps the UI thread busy.
        /// </summary>
        private void refreshProgress(int pass, int records, int percent)
        {
            progressBarControl.Position = percent;
            passCountlabelControl.Text = "Pass: " + pass.ToString();
            Application.DoEvents();
        }

        /// <summary>
        /// Once this text is set, showTime makes the label blink each second for as long as the
        /// visualizator stays in the Sorting state.
        /// </summary>
        private void sortingWordsStarted()
        {
            recordsLabelControl.Text = "Sorting words";
            Application.DoEvents();
        }

        /// <summary>
        /// Clearing the columns lets the view rebuild them from the new data source. populateCombo
        /// runs afterwards because it needs column 6 to exist.
        /// </summary>
        private void refreshGrid()
        {
            gridView.Columns.Clear();
            gridControl.DataSource = new global::App.Index.GridDataSource(Replacements.WordsVisualizator);
            populateCombo();
        }

        /// <summary>
        /// The column indices here follow the visualizator's column order; the same indices (1, 2,
        /// 3, 6, 7) are hard-coded in the edit, bulk-apply, draw and sort code.
        /// </summary>
        private void setTooltipsOnGridView()
        {
            gridView.Columns[1].ToolTip
                = "Type in a replacement for the given text";
            gridView.Columns[2].ToolTip
                = "Name a new column you would like the text extracted to";
            gridView.Columns[3].ToolTip
                = "Check to delete the given text";
            gridView.Columns[4].ToolTip
                = "Number of times this text appears in your data set";
            gridView.Columns[5].ToolTip
                = "Number of words in the identified Text. Wordsmith looks for 1, 2, and 3 word combinations.";
            gridView.Columns[6].ToolTip
                = "Priority for replacement in case of a replacement conflict. For instance you may want \"Coca Cola\" replaced with \"Soda\" marked as a high priority, and \"Coca\" replaced with chocolate as a low priority. This let's WordSmith know you want \"Coca Cola\" replaced before \"Coca\" is replaced";
            gridView.Columns[7].ToolTip
                = "Populated after pressing match groups";
            gridView.Columns[8].ToolTip
                = "Originating Record's Signature. The words: \"one\", \"two\" and \"one two\" which all originate from \"one two three\" have the same original signatures";
        }
          
        /// <summary>
        /// Columns 0, 4, 5, 7 and 8 (the word, its count, its word count, group and signature per
        /// the tooltips) are made read-only, so the only editable columns are replacement, new
        /// field, delete flag and priority. The overlay is re-synced after formatting because
        /// FormatGrid may change column widths. The count shows the grid's RowCount.
        /// </summary>
        private void refreshControls()
        {
            gridView.RefreshData();
            GridHelper.FormatGrid(gridView);
            GridHelper.SetColumnReadOnly(gridView, 4);
            GridHelper.SetColumnReadOnly(gridView, 0);
            GridHelper.SetColumnReadOnly(gridView, 5);
            GridHelper.SetColumnReadOnly(gridView, 7);
            GridHelper.SetColumnReadOnly(gridView, 8);

            noBarStaticItem.Caption = "Count: " + gridView.RowCount.ToString();
            nameBarStaticItem.Caption = Replacements.Name;
            syncMultipleSelectionColumns();
            enableDisbleButtons(this.replacements != null);
        }

        /// <summary>
        /// Requires Replacements to be set. The sequence is: load, rebind, notify with a refresh,
        /// then raise a format change that keeps existing subfields and only refreshes the data
        /// grid, then update the toolbar.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            this.Replacements.Load(fileName);
            this.refreshGrid();
            this.WordsChanged(true);
            this.FormatChanged(false, true, false);
            this.refreshControls();
        }

        /// <summary>
        /// removeUnexistingSubFields is true here, because after clearing the list no subfield is
        /// backed by a word.
        /// </summary>
        public void Clear()
        {
            this.Replacements.Clear();
            this.FormatChanged(true, true, false);
            this.refreshControls();
        }

        /// <summary>
        /// Lines the bulk-edit panel's three editors up under grid columns 1, 2 and 3 by adding up
        /// visible widths from x = 20, with each step overlapping the previous one by one pixel.
        /// For example, if column 0 is 100 wide, the first editor goes at 20 + 100 - 1 = 119, and
        /// if column 1 is 150 wide, the second goes at 119 + 150 - 1 = 268.
        /// </summary>
        private void syncMultipleSelectionColumns()
        {
            int x = 20;
            for (int i = 0; i < gridView.Columns.Count; i++)
            {
                GridColumn column = gridView.Columns[i];
                if (i == 1)
                {
                    multipleSelectionControl.FirstEdit.Left = x;
                    multipleSelectionControl.FirstEdit.Width = column.VisibleWidth;
                }
                if (i == 2)
                {
                    multipleSelectionControl.SecondEdit.Left = x;
                    multipleSelectionControl.SecondEdit.Width = column.VisibleWidth;
                }
                if (i == 3)
                {
                    multipleSelectionControl.FlagCheck.Left = x;
                    multipleSelectionControl.FlagCheck.Width = column.VisibleWidth;
                }
                x = x + column.VisibleWidth - 1;
            }
        }

        /// <summary>
        /// Returns the on-screen bounds of a cell from the view's layout info, or Rectangle.Empty
        /// when the view holds no layout for that cell.
        /// </summary>
        private Rectangle GetCellRect(GridView view, int rowHandle,
            GridColumn column)
        {
            GridViewInfo vi = (GridViewInfo)view.GetViewInfo();
            GridCellInfo cell = vi.GetGridCellInfo(rowHandle, column);
            if (cell != null)
                return cell.Bounds;
            return Rectangle.Empty;
        }

        /// <summary>
        /// Copies the panel's replacement text and flag into every selected row first, then reads
        /// the row back. This means handleNewField sees the new replacement as the row's value and
        /// files the row under it in the named field.
        /// </summary>
        private void onApplyMultipleSelection()
        {
            int[] rows = gridView.GetSelectedRows();
            foreach (int rowHandle in rows)
            {
                int rowIndex = gridView.GetDataSourceRowIndex(rowHandle);
                Replacements.WordsVisualizator.SetData(multipleSelectionControl.GetFirstText(), rowIndex, 1);
                Replacements.WordsVisualizator.SetData(multipleSelectionControl.IsFlagChecked(), rowIndex, 3);


                string fieldOldName;
                string word;
                string value;
                getValuesFromVisualizator(rowIndex, out fieldOldName, out word, out value);
                handleNewField(multipleSelectionControl.GetSecondText(), rowIndex, fieldOldName, value);
            }
            // A single FormatChanged is raised for the whole batch if any row changed the field
            // mapping.
            if (changeFormat)
            {
                FormatChanged(false, true, false);
                changeFormat = false;
            }
            gridView.RefreshData();
            WordsChanged(true);
        }

        /// <summary>
        /// value is the text a row turns into: the replacement when it is non-empty, otherwise the
        /// original word. For example, word "Coca" with replacement "" gives "Coca", and with
        /// replacement "Soda" it gives "Soda".
        /// </summary>
        private void getValuesFromVisualizator(int dataIndex, out string fieldOldName, out string word, out string value)
        {
            fieldOldName = (string)Replacements.WordsVisualizator.GetData(dataIndex, 2);
            string replacementWord = (string)Replacements.WordsVisualizator.GetData(dataIndex, 1);

            word = (string)Replacements.WordsVisualizator.GetData(dataIndex, 0);
            value = !String.IsNullOrEmpty(replacementWord) ? replacementWord : word;
        }

        /// <summary>
        /// The row's field is cleared before the mapper is asked to ensure that fieldName exists,
        /// given the previous name and the row's value. The row then receives whatever field the
        /// mapper returns. Any result other than Unchanged sets changeFormat so that the caller
        /// raises one format event.
        /// </summary>
        private StringFormattedField handleNewField(string  fieldName, int dataIndex, string fieldOldName, string value)
        {
            StringFormattedField stringFormattedField;
            WordsVisualizator.WordsRow row = Replacements.WordsVisualizator[dataIndex];
            row.StringFormattedField = null;
            FieldFormatMapper.FieldActions changed = Replacements.FieldFormatMapper.EnsureStringFormattedFieldExistance(
                fieldName, fieldOldName,
                value,
                out stringFormattedField, row);
            if (changed != FieldFormatMapper.FieldActions.Unchanged)
                changeFormat = true;
            Replacements.WordsVisualizator[dataIndex].StringFormattedField = stringFormattedField;
            return stringFormattedField;
        }

        /// <summary>
        /// Gives the priority column a drop-down with the first three ReplacementPriorityStrings.
        /// It has to run after columns are rebuilt, because it attaches to Columns[6].
        /// </summary>
        private void populateCombo()
        {
            RepositoryItemComboBox cb = new RepositoryItemComboBox();
            gridControl.RepositoryItems.Add(cb);
            gridView.Columns[6].ColumnEdit = cb;
            cb.Items.Add(WordsVisualizator.WordsRow.ReplacementPriorityStrings[0]);
            cb.Items.Add(WordsVisualizator.WordsRow.ReplacementPriorityStrings[1]);
            cb.Items.Add(WordsVisualizator.WordsRow.ReplacementPriorityStrings[2]);
        }
        #endregion

        #region OnEvents
        /// <summary>
        /// Shared by the score and match phases. A percent lower than the previous one is counted
        /// as a new pass; for example, 95 followed by 3 raises passCounter. The cancel toggle is
        /// checked after DoEvents, so a click made during this call is already seen.
        /// </summary>
        public void PercentCompleted(DuplicateFinder resultIndexer, int percent)
        {
            if (percent < lastPercent)
            {
                passCounter++;
            }
            lastPercent = percent;
            passCountlabelControl.Text = "Pass: " + passCounter.ToString();
            progressBarControl.Position = percent;
            Application.DoEvents();
            if (cancelCheckButton.Checked)
            {
                resultIndexer.SetCancelRequested(true);
                XtraMessageBox.Show("User canceled!");
            }
        }

        private void SqlReadBlockCompleted(DuplicateFinder resultIndexer, int recordsCompleted)
        {
            showRecordsNumber(recordsCompleted);
        }

        private void ReadCompleted(DuplicateFinder resultIndexer, int totalRecords)
        {
            showRecordsNumber(totalRecords);
        }

        /// <summary>
        /// Shared by the block-read and read-completed callbacks, so during a read the label shows
        /// the running total and then the final count.
        /// </summary>
        private void showRecordsNumber(int recordsNo)
        {
            recordsLabelControl.Text = "Records read: " + recordsNo.ToString();
            Application.DoEvents();
        }
        /// <summary>
        /// Called from the timer thread. Invoke runs the same method synchronously on the UI
        /// thread, which then takes the else branch. The display uses only the hours, minutes and
        /// seconds fields; for example, 1 h 2 min 5 s shows as "Time: 01:02:05".
        /// </summary>
        private void showTime()
        {
            if (this.InvokeRequired)
            {
                ElapsedTimerCallback d = new ElapsedTimerCallback(showTime);
                this.Invoke(d, new object[] { });
            }
            else
            {
                TimeSpan tsElapsed;
                DateTime timeNow = DateTime.Now;
                tsElapsed = timeNow.Subtract(startTime);
                timeLabelControl.Visible = true;
                timeLabelControl.Text = "Time: " +
                    tsElapsed.Hours.ToString("D2") + ":" +
                    tsElapsed.Minutes.ToString("D2") + ":" +
                    tsElapsed.Seconds.ToString("D2");
                // While the words are being sorted, the records label is flipped each tick so that
                // it blinks once per second.
                if (Replacements.WordsVisualizator.State == WordsVisualizator.StateValues.Sorting)
                {
                    recordsLabelControl.Visible = !recordsLabelControl.Visible;

                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// The finally block hides the panel, restores the saved pass text and stops the timer even
        /// when matching throws. The cancel toggle is reset and focused before the run so that a
        /// stale check does not cancel the new run at the first progress callback.
        /// </summary>
        private void matchGroups()
        {
            string passText = passCountlabelControl.Text;
            try
            {
                StartTime = DateTime.Now;
                elapsedTimer.Enabled = true;
                progressPanelControl.Visible = true;
                recordsLabelControl.Visible = true;
                cancelCheckButton.Checked = false;
                cancelCheckButton.Focus();
                DuplicateFinder resultIndexer = doMatchingPart();
                getGroupsFromIndexer(resultIndexer);
            }
            finally
            {
                progressPanelControl.Visible = false;
                passCountlabelControl.Text = passText;
                elapsedTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Each row of the duplicates table is read as group id in column 0 and word in the column
        /// named like visualizator column 0. Words not found in ReplacementInfoDictionary are
        /// skipped. The grid is then sorted by group id in descending order, so the -1 rows, which
        /// CustomDrawCell leaves blank, end up last.
        /// </summary>
        private void getGroupsFromIndexer(DuplicateFinder indexer)
        {
            string wordColumnName = Replacements.WordsVisualizator.GetColumnName(0);
            for (int i = 0; i < indexer.Duplicates.Rows.Count; i++)
            {
                DataRow row = indexer.Duplicates.Rows[i];
                int groupId = (int)row[0];
                string word = (string)row[wordColumnName];
                ReplacementInfo replacementInfo;
                if (Replacements.ReplacementInfoDictionary.TryGetValue(word, out replacementInfo))
                {
                    replacementInfo.GroupId = groupId;
                    
                    WordsVisualizator.WordsRow wordRow = this.Replacements.WordsVisualizator[word];
                    if (wordRow != null)
                    {
                        wordRow.GroupId = groupId;
                    }
                }
            }
            Replacements.WordsVisualizator.RemoveDerivedWordsFromGroups();
            gridView.RefreshData();
            gridView.Columns[7].SortIndex = 0;
            gridView.Columns[7].SortOrder = ColumnSortOrder.Descending;
            if (gridView.RowCount > 0)
            {
                gridView.TopRowIndex = 0;
            }
        }

        /// <summary>
        /// The visualizator reader is executed before it is handed to DuplicateFinder as its data
        /// source. Pages are read before Recalculate and FindDuplicates. Both ScoreProgress and
        /// MatchProgress feed PercentCompleted, so the percent restarting between phases is counted
        /// as a new pass.
        /// </summary>
        private DuplicateFinder doMatchingPart()
        {
            Replacements.WordsVisualizator.ExecuteReader(string.Empty, false);
            DuplicateFinder resultIndexer = new DuplicateFinder((IDataSource)Replacements.WordsVisualizator, MultiLevelIndex.IndexMode.Direct,
                Replacements.WordsVisualizator.RecordCount, 0.6f, 0.6f, (RowMergeModel)null);
            resultIndexer.SetCheckAllFields(true);
            resultIndexer.SetIgnoreSelf(false);
            resultIndexer.ReadProgress += new DuplicateFinder.ReadProgressHandler(SqlReadBlockCompleted);
            resultIndexer.ReadCompleted += new DuplicateFinder.ReadCompletedHandler(ReadCompleted);
            resultIndexer.ScoreProgress += new DuplicateFinder.ScoreProgressHandler(PercentCompleted);
            resultIndexer.MatchProgress += new DuplicateFinder.ScoreProgressHandler(PercentCompleted);
            resultIndexer.ReadPages();
            progressBarControl.Visible = true;
            resultIndexer.Recalculate();
            resultIndexer.FindDuplicates();
            return resultIndexer;
        }

        private void WordsChanged(bool toRefresh)
        {
            if (OnWordsChanged != null)
            {
                OnWordsChanged(toRefresh);
            }
        }

        private void FormatChanged(bool removeUnexistingSubFields, bool dataGridViewRefreshOnly, bool forced)
        {
            if (OnFormatChanged != null)
            {
                OnFormatChanged(removeUnexistingSubFields, dataGridViewRefreshOnly, forced);
            }
        }

        /// <summary>
        /// Opens in the logs folder and accepts a single file; cancelling the dialog leaves the
        /// list untouched.
        /// </summary>
        void loadBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.RestoreDirectory = false;
            openFileDialog.InitialDirectory = StoragePaths.GetLogsFolder();
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                LoadFromFile(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Validate commits any cell still being edited before the list is written. The name and
        /// the Saved flag change only when Save reports success.
        /// </summary>
        void saveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Validate();
            string path;
            if (Replacements.Save(out path))
            {
                nameBarStaticItem.Caption = Replacements.Name;
                Replacements.WordsVisualizator.Saved = true;
            }
        }

        private void exportBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Committed here for the same reason as in save: a pending cell edit would otherwise
            // be missing from the export.
            this.Validate();
            Replacements.Export();
        }


        /// <summary>
        /// Also handles the "Include full text" toggle. When a list is present, the finally block
        /// refreshes the controls, hides the panel, restores the cursor and stops the timer even if
        /// Refresh throws. The grid is rebound to a new GridDataSource because Refresh rebuilds the
        /// visualizator's data.
        /// </summary>
        void refreshBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            recordsLabelControl.Text = "";
            StartTime = DateTime.Now;
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            if (Replacements != null)
            {
                try
                {
                    elapsedTimer.Enabled = true;
                    progressPanelControl.Visible = true;
                    progressBarControl.Visible = true;
                    Replacements.Refresh(this.IncludeFullText);
                    gridControl.DataSource = new global::App.Index.GridDataSource(Replacements.WordsVisualizator);
                    FormatChanged(false, true, false);
                }
                finally
                {
                    refreshControls();
                    progressPanelControl.Visible = false;
                    Cursor.Current = c;
                    elapsedTimer.Enabled = false;
                }

            }
        }

        void matchGroupsBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            matchGroups();
        }
        
        /// <summary>
        /// Clear already raises a refresh-only format change; this second one requests a full,
        /// forced format update.
        /// </summary>
        void clearBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Clear();
            this.FormatChanged(true, false, true);
        }

        /// <summary>
        /// Raises the format change that CellValueChanging queued, if any. A full refresh is
        /// requested only when the edited column is 2 (the new field name).
        /// </summary>
        void gridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (changeFormat)
            {
                FormatChanged(false, true, false);
                changeFormat = false;
            }
            bool toRefresh = e.Column.AbsoluteIndex == 2;
            WordsChanged(toRefresh);
        }

        /// <summary>
        /// Runs before the grid commits the value, so the row's stored value is still the old one
        /// when it is read here. A change in column 2 only updates the field mapping and returns,
        /// leaving notification to CellValueChanged.
        /// </summary>
        void gridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            int rowIndex = gridView.GetDataSourceRowIndex(e.RowHandle);

            string fieldOldName;
            string word;
            string value;
            getValuesFromVisualizator(rowIndex, out fieldOldName, out word, out value);
            StringFormattedField stringFormattedField;
            if (e.Column.AbsoluteIndex == 2)
            {
                stringFormattedField = handleNewField((string)e.Value, rowIndex, fieldOldName, value);
                return;
            }
            else if (e.Column.AbsoluteIndex == 1)
            {
                WordsVisualizator.WordsRow row = Replacements.WordsVisualizator[rowIndex];
                stringFormattedField = row.StringFormattedField;
                if (stringFormattedField != null)
                {
                    stringFormattedField.StringValues.Remove(value, row);

                    string replacement = (string)e.Value;
                    string keyValue = !String.IsNullOrEmpty(replacement) ? replacement : word;
                    stringFormattedField.StringValues.Add(keyValue, row);
                }
            }
            // Writes into the visualizator using the column handle, which is its column number in
            // the data source.
            Replacements.WordsVisualizator.SetData(e.Value, rowIndex, e.Column.ColumnHandle);
            bool toRefresh = e.Column.AbsoluteIndex == 2;
            WordsChanged(toRefresh);
        }

        /// <summary>
        /// Keeps the bulk-edit editors aligned with their columns whenever the grid is resized.
        /// </summary>
        void gridControl_SizeChanged(object sender, EventArgs e)
        {
            syncMultipleSelectionColumns();
        }

        /// <summary>
        /// Keeps the bulk-edit editors aligned with their columns whenever a column is resized.
        /// </summary>
        void gridView_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            syncMultipleSelectionColumns();
        }

        /// <summary>
        /// Bulk editing is offered only when two or more rows are selected; single rows are edited
        /// in the grid.
        /// </summary>
        void gridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            multipleSelectionControl.Enabled = (gridView.SelectedRowsCount > 1);
        }

        /// <summary>
        /// In the group column, a value of -1 is marked handled so that nothing is drawn for it.
        /// All other cells are tinted by group parity, and only while column 7 is the first sort
        /// column, which is what getGroupsFromIndexer sets. For example, group 3 is drawn green and
        /// group 4 blue, so neighbouring groups differ; -1 rows keep the default look.
        /// </summary>
        void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle != Int32.MinValue)
            {
                if (e.Column.AbsoluteIndex == 7)
                {
                    if (e.CellValue != null)
                    {
                        int value = (int)e.CellValue;
                        if (value == -1) {
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else
                {
                    if (gridView.Columns[7].SortIndex == 0)
                    {

                        object value = gridView.GetRowCellValue(e.RowHandle, gridView.Columns[7]);
                        if (value != null)
                        {
                            if ((int)value == -1)
                            {
                                return;
                            }
                            if ((int)value % 2 == 1)
                            {
                                e.Appearance.BackColor = System.Drawing.Color.LightGreen;
                                e.Appearance.ForeColor = System.Drawing.Color.DarkGreen;
                            }
                            else
                            {
                                e.Appearance.BackColor = System.Drawing.Color.LightBlue;
                                e.Appearance.ForeColor = System.Drawing.Color.DarkBlue;
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread; showTime handles the switch to the UI thread.
        /// </summary>
        private void elapsedTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            showTime();
        }

        /// <summary>
        /// Validate commits a pending cell edit first. The new setting is pushed to the list and a
        /// format change is raised only when a list is assigned.
        /// </summary>
        private void multipleReplacementsBarCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.Validate();
            if (sender is DevExpress.XtraBars.BarCheckItem)
            {
                DevExpress.XtraBars.BarCheckItem barCheckItem = sender as DevExpress.XtraBars.BarCheckItem;
                if (this.replacements != null)
                {
                    this.replacements.MultipleReplacements = barCheckItem.Checked;
                    this.FormatChanged(false, true, false);
                }
            }
        }
        #endregion

        
        #region delegates
        /// <summary>
        /// Signatures of the host callbacks stored in OnWordsChanged, OnFormatChanged and
        /// FilterChanged.
        /// </summary>
        public delegate void WordsChangedDelegate(bool toRefresh);
        public delegate void FormatChangedDelegate(bool removeUnexistingSubFields, bool dataGridViewRefreshOnly, bool forced);
        public delegate void FilterChangedDelegate(bool filterOn, string word);
        #endregion

        
    }
}
