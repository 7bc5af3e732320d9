/*
 * Shows a grid bound to a ProjectDocument's ActiveTable under a toolbar that holds a title, an
 * export submenu of data source formats and a create-job button. SetDataSource must be called
 * first to bind the grid. Each format button goes through CommandLoadDataSource, which raises
 * formatSelected, then calls TextInputHelper.A with the document and the tab control, and then
 * raises exportCompleted. The create-job button raises jobCreated with a DataSource built from the
 * binding source, then runs the same TextInputHelper.A and exportCompleted steps.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTab;
using App.Core;
using App.Data;
using ColumnMapping;

namespace Matching
{
    public class ExportForm : XtraUserControl 
	{ 

		public ExportForm()
		{
			InitializeComponent();
		}
		
		#region Private Fields

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Public, and it is the grid's DataSource; SetDataSource points it at the document's
        /// ActiveTable.
        /// </summary>
        public BindingSource dataBindingSource;
        private XtraTabControl tabControl;
        private XtraTabPage tabPage;
        private GridControl gridControl;
        private ColumnGridView gridView;
        private GridColumn nameColumn;
        private GridColumn valueColumn;
        private GridColumn checkColumn;
        private RepositoryItemCheckEdit repositoryCheckEdit1;
        private RepositoryItemCheckEdit repositoryCheckEdit2;
        private RepositoryItemCheckEdit repositoryCheckEdit3;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar toolBar;
        private BarSubItem exportSubItem;
        private BarButtonItem excelButton;
        private BarButtonItem excel2007Button;
        private BarButtonItem sqlServerButton;
        private BarButtonItem mySqlButton;
        private BarButtonItem odbcButton;
        private BarButtonItem accessButton;
        private BarButtonItem access2007Button;
        private BarButtonItem dBaseButton;
        private BarButtonItem csvButton;
        private BarButtonItem fixedWidthButton;
        private BarButtonItem oleButton;
        private BarStaticItem titleItem;
        private LabelControl titleLabel;
        private BarButtonItem createJobButton;
        /// <summary>
        /// Stays null until SetDataSource is given a document; GetDataSource returns it as stored.
        /// </summary>
        private ProjectDocument document;

		#endregion //Private Fields
		
		
		#region Events

		/// <summary>
		/// These are public delegate fields rather than events, so a caller that assigns with =
		/// replaces every earlier handler, and any holder can invoke them.
		/// </summary>
		public ExportCompletedHandler exportCompleted;
		public ExportFormatHandler formatSelected;
		public ExportJobHandler jobCreated;

        public delegate void ExportFormatHandler(DataSourceType type);
		public delegate void ExportCompletedHandler(ProjectDocument document);
		public delegate void ExportJobHandler(DataSource source);
		
		#endregion //Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item Ids 1 to 14 are set by hand with MaxItemId at 15. The Excel 2007 button is wired
        /// but has Visibility Never, so it is not shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportForm));
            this.dataBindingSource = new BindingSource(this.components);
            this.tabControl = new XtraTabControl();
            this.tabPage = new XtraTabPage();
            this.gridControl = new GridControl();
            this.gridView = new ColumnGridView();
            this.nameColumn = new GridColumn();
            this.valueColumn = new GridColumn();
            this.checkColumn = new GridColumn();
            this.repositoryCheckEdit1 = new RepositoryItemCheckEdit();
            this.repositoryCheckEdit2 = new RepositoryItemCheckEdit();
            this.repositoryCheckEdit3 = new RepositoryItemCheckEdit();
            this.barManager = new BarManager(this.components);
            this.toolBar = new Bar();
            this.titleItem = new BarStaticItem();
            this.exportSubItem = new BarSubItem();
            this.excelButton = new BarButtonItem();
            this.excel2007Button = new BarButtonItem();
            this.sqlServerButton = new BarButtonItem();
            this.mySqlButton = new BarButtonItem();
            this.odbcButton = new BarButtonItem();
            this.accessButton = new BarButtonItem();
            this.access2007Button = new BarButtonItem();
            this.dBaseButton = new BarButtonItem();
            this.csvButton = new BarButtonItem();
            this.fixedWidthButton = new BarButtonItem();
            this.oleButton = new BarButtonItem();
            this.createJobButton = new BarButtonItem();
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.titleLabel = new LabelControl();
            ((ISupportInitialize)(this.dataBindingSource)).BeginInit();
            ((ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage.SuspendLayout();
            ((ISupportInitialize)(this.gridControl)).BeginInit();
            ((ISupportInitialize)(this.gridView)).BeginInit();
            ((ISupportInitialize)(this.repositoryCheckEdit1)).BeginInit();
            ((ISupportInitialize)(this.repositoryCheckEdit2)).BeginInit();
            ((ISupportInitialize)(this.repositoryCheckEdit3)).BeginInit();
            ((ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 47);
            this.tabControl.Name = UiText.aL();
            this.tabControl.SelectedTabPage = this.tabPage;
            this.tabControl.Size = new Size(760, 335);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new XtraTabPage[] {
            this.tabPage});
            // 
            // tabPage
            // 
            this.tabPage.Controls.Add(this.gridControl);
            this.tabPage.Name = UiText.aK();
            this.tabPage.Size = new Size(754, 309);
            this.tabPage.Text = UiText.al();
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.dataBindingSource;
            this.gridControl.Dock = DockStyle.Fill;
            this.gridControl.Location = new Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = UiText.aM();
            this.gridControl.RepositoryItems.AddRange(new RepositoryItem[] {
            this.repositoryCheckEdit1,
            this.repositoryCheckEdit2,
            this.repositoryCheckEdit3});
            this.gridControl.Size = new Size(754, 309);
            this.gridControl.TabIndex = 6;
            this.gridControl.ViewCollection.AddRange(new BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new GridColumn[] {
            this.nameColumn,
            this.valueColumn,
            this.checkColumn});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Export(null);
            this.gridView.Name = UiText.am();
            this.gridView.OptionsView.ShowGroupPanel = false;
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = UiText.aN();
            // The grid shows ProjectDocument.ActiveTable, so its columns take that table's column names.
            this.nameColumn.FieldName = ProjectDocument.SourceColumns.TitleColumn;
            this.nameColumn.Name = UiText.aO();
            this.nameColumn.OptionsColumn.AllowEdit = false;
            this.nameColumn.OptionsColumn.ReadOnly = true;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            this.nameColumn.Width = 150;
            // 
            // valueColumn
            // 
            this.valueColumn.Caption = UiText.ao();
            this.valueColumn.FieldName = ProjectDocument.SourceColumns.ConnectionColumn;
            this.valueColumn.Name = UiText.aP();
            this.valueColumn.Visible = true;
            this.valueColumn.VisibleIndex = 1;
            this.valueColumn.Width = 246;
            // 
            // checkColumn
            // 
            this.checkColumn.Caption = UiText.ap();
            this.checkColumn.ColumnEdit = this.repositoryCheckEdit1;
            this.checkColumn.FieldName = ProjectDocument.SourceColumns.SelectedColumn;
            this.checkColumn.Name = UiText.aq();
            this.checkColumn.ToolTip = UiText.aR();
            this.checkColumn.Visible = true;
            this.checkColumn.VisibleIndex = 2;
            this.checkColumn.Width = 71;
            // 
            // repositoryCheckEdit1
            // 
            this.repositoryCheckEdit1.AutoHeight = false;
            this.repositoryCheckEdit1.Name = UiText.ar();
            // 
            // repositoryCheckEdit2
            // 
            this.repositoryCheckEdit2.AutoHeight = false;
            this.repositoryCheckEdit2.Name = UiText.aS();
            // 
            // repositoryCheckEdit3
            // 
            this.repositoryCheckEdit3.AutoHeight = false;
            this.repositoryCheckEdit3.Name = UiText.@as();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] {
            this.exportSubItem,
            this.excelButton,
            this.excel2007Button,
            this.sqlServerButton,
            this.mySqlButton,
            this.odbcButton,
            this.accessButton,
            this.access2007Button,
            this.dBaseButton,
            this.csvButton,
            this.fixedWidthButton,
            this.oleButton,
            this.titleItem,
            this.createJobButton});
            this.barManager.MaxItemId = 15;
            // 
            // toolBar
            // 
            this.toolBar.BarName = UiText.aT();
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.titleItem),
            new LinkPersistInfo(this.exportSubItem),
            new LinkPersistInfo(this.createJobButton)});
            this.toolBar.OptionsBar.AllowRename = true;
            this.toolBar.OptionsBar.UseWholeRow = true;
            this.toolBar.Text = UiText.aT();
            // 
            // titleItem
            // 
            this.titleItem.Appearance.Font = new Font(UiText.a(), 22F, FontStyle.Regular, GraphicsUnit.World);
            this.titleItem.Appearance.Options.UseFont = true;
            this.titleItem.Caption = UiText.at();
            this.titleItem.Id = 13;
            this.titleItem.Name = UiText.aU();
            this.titleItem.TextAlignment = StringAlignment.Near;
            // 
            // exportSubItem
            // 
            this.exportSubItem.Caption = UiText.au();
            this.exportSubItem.Glyph = ((Image)(resources.GetObject(UiText.aV())));
            this.exportSubItem.Id = 1;
            this.exportSubItem.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.excelButton),
            new LinkPersistInfo(this.excel2007Button),
            new LinkPersistInfo(this.sqlServerButton),
            new LinkPersistInfo(this.mySqlButton),
            new LinkPersistInfo(this.odbcButton),
            new LinkPersistInfo(this.accessButton),
            new LinkPersistInfo(this.access2007Button),
            new LinkPersistInfo(this.dBaseButton),
            new LinkPersistInfo(this.csvButton),
            new LinkPersistInfo(this.fixedWidthButton),
            new LinkPersistInfo(this.oleButton)});
            this.exportSubItem.Name = UiText.av();
            this.exportSubItem.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            // 
            // excelButton
            // 
            this.excelButton.Caption = UiText.aW();
            this.excelButton.Id = 2;
            this.excelButton.Name = UiText.aw();
            this.excelButton.ItemClick += new ItemClickEventHandler(this.excelButton_ItemClick);
            // 
            // excel2007Button
            // 
            this.excel2007Button.Caption = UiText.aX();
            this.excel2007Button.Id = 3;
            this.excel2007Button.Name = UiText.ax();
            this.excel2007Button.Visibility = BarItemVisibility.Never;
            this.excel2007Button.ItemClick += new ItemClickEventHandler(this.excel2007Button_ItemClick);
            // 
            // sqlServerButton
            // 
            this.sqlServerButton.Caption = UiText.aY();
            this.sqlServerButton.Id = 4;
            this.sqlServerButton.Name = UiText.ay();
            this.sqlServerButton.ItemClick += new ItemClickEventHandler(this.sqlServerButton_ItemClick);
            // 
            // mySqlButton
            // 
            this.mySqlButton.Caption = UiText.aZ();
            this.mySqlButton.Id = 5;
            this.mySqlButton.Name = UiText.az();
            this.mySqlButton.ItemClick += new ItemClickEventHandler(this.mySqlButton_ItemClick);
            // 
            // odbcButton
            // 
            this.odbcButton.Caption = UiText.BA();
            this.odbcButton.Id = 6;
            this.odbcButton.Name = UiText.Ba();
            this.odbcButton.ItemClick += new ItemClickEventHandler(this.odbcButton_ItemClick);
            // 
            // accessButton
            // 
            this.accessButton.Caption = UiText.BB();
            this.accessButton.Id = 7;
            this.accessButton.Name = UiText.Bb();
            this.accessButton.ItemClick += new ItemClickEventHandler(this.accessButton_ItemClick);
            // 
            // access2007Button
            // 
            this.access2007Button.Caption = UiText.BC();
            this.access2007Button.Id = 8;
            this.access2007Button.Name = UiText.Bc();
            this.access2007Button.ItemClick += new ItemClickEventHandler(this.access2007Button_ItemClick);
            // 
            // dBaseButton
            // 
            this.dBaseButton.Caption = UiText.BD();
            this.dBaseButton.Id = 9;
            this.dBaseButton.Name = UiText.Bd();
            this.dBaseButton.ItemClick += new ItemClickEventHandler(this.dBaseButton_ItemClick);
            // 
            // csvButton
            // 
            this.csvButton.Caption = UiText.BE();
            this.csvButton.Id = 10;
            this.csvButton.Name = UiText.Be();
            this.csvButton.ItemClick += new ItemClickEventHandler(this.csvButton_ItemClick);
            // 
            // fixedWidthButton
            // 
            this.fixedWidthButton.Caption = UiText.BF();
            this.fixedWidthButton.Id = 11;
            this.fixedWidthButton.Name = UiText.Bf();
            this.fixedWidthButton.ItemClick += new ItemClickEventHandler(this.fixedWidthButton_ItemClick);
            // 
            // oleButton
            // 
            this.oleButton.Caption = UiText.BG();
            this.oleButton.Id = 12;
            this.oleButton.Name = UiText.Bg();
            this.oleButton.ItemClick += new ItemClickEventHandler(this.oleButton_ItemClick);
            // 
            // createJobButton
            // 
            this.createJobButton.Caption = UiText.BH();
            this.createJobButton.Glyph = ((Image)(resources.GetObject(UiText.Bh())));
            this.createJobButton.Id = 14;
            this.createJobButton.Name = UiText.BI();
            this.createJobButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.createJobButton.ItemClick += new ItemClickEventHandler(this.createJobButton_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Size = new Size(760, 47);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 382);
            this.barDockControlBottom.Size = new Size(760, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 47);
            this.barDockControlLeft.Size = new Size(0, 335);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(760, 47);
            this.barDockControlRight.Size = new Size(0, 335);
            // 
            // titleLabel
            // 
            this.titleLabel.Appearance.Font = new Font(UiText.a(), 12F, FontStyle.Bold);
            this.titleLabel.Appearance.ForeColor = SystemColors.ActiveCaption;
            this.titleLabel.AutoSizeMode = LabelAutoSizeMode.None;
            this.titleLabel.Location = new Point(11, 3);
            this.titleLabel.Name = UiText.j();
            this.titleLabel.Size = new Size(189, 36);
            this.titleLabel.TabIndex = 4;
            this.titleLabel.Text = UiText.Bi();
            // 
            // ExportForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = UiText.BJ();
            this.Size = new Size(760, 382);
            ((ISupportInitialize)(this.dataBindingSource)).EndInit();
            ((ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage.ResumeLayout(false);
            ((ISupportInitialize)(this.gridControl)).EndInit();
            ((ISupportInitialize)(this.gridView)).EndInit();
            ((ISupportInitialize)(this.repositoryCheckEdit1)).EndInit();
            ((ISupportInitialize)(this.repositoryCheckEdit2)).EndInit();
            ((ISupportInitialize)(this.repositoryCheckEdit3)).EndInit();
            ((ISupportInitialize)(this.barManager)).EndInit();
            this.ResumeLayout(false);
        }

        #region Public Methods

        public ProjectDocument GetDataSource()
        {
            return document;
        }

        /// <summary>
        /// A null value clears the stored document but leaves the grid bound. Example: after
        /// SetDataSource(docA) and then SetDataSource(null), the grid still shows docA.ActiveTable
        /// while GetDataSource returns null.
        /// </summary>
        public void SetDataSource(ProjectDocument value)
        {
            document = value;
            if (document != null)
            {
                dataBindingSource.DataSource = document.ActiveTable;
            }
        }

        #endregion //Public Methods
		
		#region Private Methods 

        /// <summary>
        /// Does nothing at all, not even exportCompleted, when no formatSelected handler is set.
        /// GetDataSource is read again after formatSelected, so a handler that calls SetDataSource
        /// makes the later steps use the new document.
        /// </summary>
        private void CommandLoadDataSource(DataSourceType type)
        {
            if (formatSelected != null)
            {
                formatSelected(type);
                TextInputHelper.A(GetDataSource(), tabControl);
                if (exportCompleted != null)
                {
                    exportCompleted(GetDataSource());
                }
            }
        }

        /// <summary>
        /// This and the other ten format handlers differ only in the DataSourceType they pass on.
        /// </summary>
        private void excelButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.Excel);
        }

        private void excel2007Button_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.Excel2007);
        }

        private void sqlServerButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.SqlServer);
        }

        private void mySqlButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.MySql);
        }

        private void odbcButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.Odbc);
        }

        private void accessButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.Access);
        }

        private void access2007Button_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.Access2007);
        }

        private void dBaseButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.DBase);
        }

        private void csvButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.CSV);
        }

        private void fixedWidthButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.FixedWidthTextFile);
        }

        private void oleButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            CommandLoadDataSource(DataSourceType.OleUniversal);
        }

        /// <summary>
        /// Only the jobCreated step depends on a handler being set. The tab control step and
        /// exportCompleted run even when jobCreated is null, unlike the format path.
        /// </summary>
        private void createJobButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (jobCreated != null)
            {
                DataSource s = TextInputHelper.A(GetDataSource(), dataBindingSource);
                jobCreated(s);
            }
            TextInputHelper.A(GetDataSource(), tabControl);
            if (exportCompleted != null)
            {
                exportCompleted(GetDataSource());
            }
        }

        #endregion //Private Methods	
    }
}
