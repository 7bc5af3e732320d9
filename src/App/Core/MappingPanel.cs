/*
 * Hosts a two-tab comparison screen built on DevExpress grids. The first tab stacks a read-only
 * rows grid and a read-only primary grid above an editable detail grid with a column layout strip,
 * and the second tab holds a mapping editor. SetSource loads a FieldValue's primary and detail
 * tables. Focusing a row in either table reads that item's IndexList and rebinds the rows grid to
 * a RowFilter over the Rows() data, limited to those indexes; it also records which table made the
 * choice, so the rows grid paints green or yellow. Edits in the detail grid are written straight
 * into the source's detail table and, while the column layout has a selection mode, raise
 * ColumnChanged and redo the selection. SetRows must supply a row source before SetSource or any
 * focus change, because every rebinding reads Rows().
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Analysis;
using App.Data;
using App.Index;
using Dialogs;
using Matching;

namespace App.Core
{
    /// <summary>
    /// Сводный UserControl
    /// </summary>
    public class MappingPanel : XtraUserControl
    {
        /// <summary>
        /// Column of the most recent detail-cell change, set by both cell-value handlers; it stays
        /// null until a detail cell has been edited, and Клик forwards it as is.
        /// </summary>
        private GridColumn lastColumn;

        #region Делегаты
        /// <summary>
        /// Срабатывает при обновлении правой таблицы
        /// </summary>
        /// <param name="column"></param>
        public delegate void ColumnChangedHandler (GridColumn column);
        #endregion

        #region Перечисления
        /// <summary>
        /// Режим выделения строки
        /// </summary>
        public enum ViewMode
        {
            /// <summary>
            /// Совпадение
            /// </summary>
            None,
            /// <summary>
            /// Отсутствия
            /// </summary>
            Primary,
            /// <summary>
            /// Корректировка
            /// </summary>
            Detail
        };
        #endregion

        /// <summary>
        /// Событие апдейтом правой таблицы
        /// </summary>
        public ColumnChangedHandler ColumnChanged;
        /// <summary>
        /// Запрос действия с панели инструментов
        /// </summary>
        public ActionHandler ActionRequested;

        /// <summary>
        /// Parameterless callback type of ActionRequested; after a subscriber returns,
        /// НажатиеКнопки reloads the primary and detail views so they show whatever the action
        /// changed in the source.
        /// </summary>
        public delegate void ActionHandler();

        /// <summary>
        /// Результаты сравнения
        /// </summary>
        private FieldValue source = null;
        /// <summary>
        /// Редактируем ли мы данные
        /// </summary>
        private bool isEditable;
        /// <summary>
        /// Источник строк
        /// </summary>
        private GridDataSource rows;

        /// <summary>
        /// Режим выделения строки
        /// </summary>
        private ViewMode mode = ViewMode.None;
        /// <summary>
        /// Заголовок
        /// </summary>
        private string title = "";

        /// <summary>
        /// Owns barManager, which is constructed with it, and is disposed together with it in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private PanelControl panelControl;
        private XtraTabControl tabControl;
        private XtraTabPage comparisonPage;
        private XtraTabPage mappingPage;
        private MappingEditor mappingEditor;
        private SplitContainerControl splitContainer;
        private GroupControl primaryGroup;
        /// <summary>
        /// Read-only grid of the source's primary table; focusing one of its rows selects the
        /// matching rows in rowsGrid and sets the Primary mode.
        /// </summary>
        private GridControl primaryGrid;
        private ColumnGridView primaryView;
        private GroupControl detailGroup;
        /// <summary>
        /// Editable grid of the source's detail table; its cell edits go back into the source
        /// through the cell-value handlers.
        /// </summary>
        private GridControl detailGrid;
        private ColumnGridView detailView;
        private BarManager barManager;
        private Bar toolBar;
        private BarButtonItem actionButton;
        private BarDockControl barDockTop;
        private BarDockControl barDockBottom;
        private BarDockControl barDockLeft;
        private BarDockControl barDockRight;
        /// <summary>
        /// Column strip docked under detailGrid; it is linked both ways with detailView, and its
        /// SelectionChanged event drives Клик.
        /// </summary>
        private ColumnLayout columnLayout;
        private GroupControl rowsGroup;
        /// <summary>
        /// Read-only grid that shows only the Rows() entries whose indexes belong to the focused
        /// primary or detail item.
        /// </summary>
        private GridControl rowsGrid;
        private ColumnGridView rowsView;

        public MappingPanel ()
        {
            // The handler is attached after InitializeComponent because columnLayout is created
            // there.
            InitializeComponent();
            // A change of column selection in the strip is handled like a fresh selection in the
            // detail table.
            columnLayout.SelectionChanged += new ColumnLayout.SelectionChangedHandler(Клик);
        }

        /// <summary>
        /// При клике на Header колонки левой таблицы
        /// </summary>
        private void Клик ()
        {
            // ColumnChanged is a public delegate field rather than an event, so it can be null,
            // and any caller can replace the whole invocation list.
            if (ColumnChanged != null)
            {
                // Passes lastColumn, which is null if no detail cell has changed yet.
                ColumnChanged (this.lastColumn);
            }
            // Re-runs the selection against detailView; with a focused detail row this switches
            // the mode to Detail and rebinds rowsGrid.
            Выделяем (detailView);
        }

        /// <summary>
        /// Выделяем строку
        /// </summary>
        /// <param name="obj"></param>
        private void Выделяем (object obj)
        {
            // Receives the view that raised the event, so one routine serves primaryView and
            // detailView.
            GridView grid = obj as GridView;
            // int.MinValue is the grid's invalid row handle, meaning no row is focused (an empty
            // grid, for example); rowsGrid is then given an empty index list.
            if (grid.FocusedRowHandle == int.MinValue)
            {
                Привязываем (new List<int>());
            }
            else
            {
                // Converts the view's row handle to a data-source position, so the right source
                // item is read even after the user has sorted or filtered the grid.
                int rowIndex = grid.GetDataSourceRowIndex (grid.FocusedRowHandle);
                List<int> indexs;
                if (obj == detailView)
                {
                    // The detail item at that position is read as an IndexList; its indexes are
                    // positions in the Rows() data. The mode is stored so that ОтрисовкаЯчейки
                    // colours the result yellow.
                    indexs = (this.Source ().GetDetail ().GetItem (rowIndex) as IndexList).GetIndexes ();
                    SetMode (ViewMode.Detail);
                }
                else 
                {
                    // Any view other than detailView is treated as the primary table, and its
                    // matches are coloured green.
                    indexs = (this.Source ().GetPrimary ().GetItem (rowIndex) as IndexList).GetIndexes ();
                    SetMode (ViewMode.Primary);
                }
                // Rebinding after SetMode means the freshly drawn rows already see the new mode.
                Привязываем (indexs);
            }
        }

        private void Привязываем (List <int> _indexs)
        {
            // Precondition: SetRows must have been called with a non-null source, since the filter
            // is built on Rows() data.
            ITableData doubles = this.Rows ().GetData ();
            // A new RowFilter is built on every call, so no selection carries over; for example,
            // indexes {2, 5} limit the filter to rows 2 and 5 of the Rows() data.
            RowFilter comparer = new RowFilter (doubles);
            comparer.SetRows (_indexs);
            // The filter is wrapped in a GridDataSource and bound through GridHelper, replacing
            // the full source that SetRows bound directly.
            GridHelper.Bind (rowsGrid, new GridDataSource (comparer));
        }

        /// <summary>
        /// Очистка всех таблиц
        /// </summary>
        public void ClearGrids ()
        {
            // Each grid is detached before its columns are cleared, so the next binding builds
            // columns for the new data. The source and rows fields are left as they are.
            rowsGrid.DataSource = null;
            rowsView.Columns.Clear ();

            primaryGrid.DataSource = null;
            primaryView.Columns.Clear ();
            
            detailGrid.DataSource = null;
            detailView.Columns.Clear ();
        }

        /// <summary>
        /// Результаты сравнения
        /// </summary>
        public FieldValue Source ()
        {
            return this.source;
        }

        /// <summary>
        /// Результаты сравнения
        /// </summary>
        public void SetSource (FieldValue value)
        {
            // A null value only clears the field; the grids keep showing the previous data until
            // ClearGrids or another source.
            source = value;
            if (value != null)
            {
                // Loads the grids only for a non-null source, because Refresh reads its primary
                // and detail tables unconditionally.
                Refresh ();
            }
        }

        /// <summary>
        /// Перерисовываем таблицы
        /// </summary>
        private new void Refresh ()
        {
            // Requires a non-null source; both callers check this. Because it is declared with
            // new, it hides Control.Refresh only for calls made through this type. New
            // GridDataSource wrappers are built on every call.
            primaryGrid.DataSource = new GridDataSource (this.Source ().GetPrimary ());
            detailGrid.DataSource = new GridDataSource (this.Source ().GetDetail ());

            // The detail column helpers run after the new data source is assigned, so they act on
            // the columns of the current source.
            GridHelper.ConfigureColumn (detailView, 2);
            GridHelper.ConfigureColumn (detailView, 3);

            GridHelper.RefreshColumns (detailView);
            GridHelper.RefreshColumn (detailView, 1);
            GridHelper.RefreshColumn (detailView, 2);
            GridHelper.RefreshColumn (detailView, 3);

            // Reloads both views from the newly assigned sources before their columns are
            // best-fitted to the current contents.
            primaryView.RefreshData ();
            detailView.RefreshData ();

            GridHelper.BestFitColumns (primaryView);
            GridHelper.BestFitColumns (detailView);

            // Empties the rows selection, because any focused-row indexes came from the previous
            // data.
            Привязываем (new List<int>());
        }

        /// <summary>
        /// Редактируемали мы данные?
        /// </summary>
        public bool IsEditable ()
        {
            return isEditable;
        }

        /// <summary>
        /// Редактируем мы данные?
        /// </summary>
        public void SetIsEditable (bool value)
        {
            // Order matters: SetSource does not forward this flag, so only a source already
            // present at this call gets it through SetEditable. The grids are then rebuilt from
            // the source.
            isEditable = value;
            if (this.Source () != null)
            {
                this.Source ().SetEditable(value);
                Refresh ();
            }
        }

        /// <summary>
        /// Первичное сопоставление
        /// </summary>
        public MappingSet PrimaryMapping ()
        {
            // Returned straight from the mapping editor on the second tab, so it reflects that
            // editor's current state.
            return mappingEditor.PrimaryMapping;
        }

        /// <summary>
        /// Вторичное сопоставление
        /// </summary>
        public MappingSet SecondaryMapping ()
        {
            // Read from the same mapping editor as PrimaryMapping.
            return mappingEditor.SecondaryMapping;
        }

        /// <summary>
        /// Источник строк
        /// </summary>
        public GridDataSource Rows ()
        {
            return this.rows;
        }

        /// <summary>
        /// Источник строк
        /// </summary>
        public void SetRows (GridDataSource value)
        {
            // A null value clears the field but leaves rowsGrid bound to its old data.
            rows = value;
            if (rows != null)
            {
                // Old columns are removed so the grid creates columns for the new source. The full
                // source stays shown until the next focus or selection change narrows it with
                // Привязываем.
                rowsView.Columns.Clear ();
                rowsGrid.DataSource = rows;
            }
        }

        /// <summary>
        /// Режим выделения строки
        /// </summary>
        public ViewMode Mode ()
        {
            return this.mode;
        }

        /// <summary>
        /// Режим выделения строки
        /// </summary>
        public void SetMode (ViewMode value)
        {
            // Only stores the value; rowsView uses it the next time it draws a cell.
            mode = value;
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title ()
        {
            return this.title;
        }

        /// <summary>
        /// Заголовок
        /// </summary>
        public void SetTitle (string value)
        {
            // Stored only; nothing in this class displays it.
            title = value;
        }

        /// <summary>
        /// Сменяем фокус по правой таблице
        /// </summary>
        private void Изменение (object sender, FocusedRowChangedEventArgs e)
        {
            // Shared FocusedRowChanged handler of primaryView and detailView; the sender tells
            // Выделяем which table to read.
            Выделяем (sender);
        }

        /// <summary>
        /// Теряем фокус
        /// </summary>
        private void потерялФокус (object sender, EventArgs e)
        {
            // When either view loses focus, rowsGrid is given an empty index list. The mode is not
            // changed.
            Привязываем (new List<int>());
        }

        /// <summary>
        /// Переходим на нужную таблицу
        /// </summary>
        private void появилсяФокус (object sender, EventArgs e)
        {
            // Regaining focus restores the selection of the view's focused row.
            Выделяем (sender);
        }

        /// <summary>
        /// При изменении данных в таблице
        /// </summary>
        private void ИзменениеЯчейки (object sender, CellValueChangedEventArgs e)
        {
            // Bound to CellValueChanging, which fires while the editor's value is changing, before
            // it is posted, so the source's detail table receives each intermediate value.
            lastColumn = e.Column;

            // The row handle is converted to a data-source position, and the column handle gives
            // the column index for SetData.
            int rowIndex = detailView.GetDataSourceRowIndex(e.RowHandle);
            this.Source().GetDetail().SetData (e.Value, rowIndex, e.Column.ColumnHandle);
            // With the layout's selection mode at None, only the source is updated; no event fires
            // and the selection is not redone.
            if (detailView.GetLayout().GetSelectionMode() != ColumnLayout.SelectionMode.None)
            {
                if (ColumnChanged != null)
                {
                    ColumnChanged(e.Column);
                }
                Выделяем(sender);
                // Every column except the detail table's column 1 gets its row redrawn, so values
                // derived from the new cell show up at once.
                if (e.Column.FieldName != this.Source().GetDetail().GetColumnName(1))
                {
                    detailView.RefreshRow(e.RowHandle);
                }
            }
        }

        /// <summary>
        /// После изменения данных в таблице
        /// </summary>
        private void ЯчейкаИзменена (object sender, CellValueChangedEventArgs e)
        {
            // Bound to CellValueChanged, after the value is posted; the value was already written
            // by ИзменениеЯчейки, so only notification and re-selection happen here.
            lastColumn = e.Column;

            if (detailView.GetLayout().GetSelectionMode() != ColumnLayout.SelectionMode.None)
            {
                if (ColumnChanged != null)
                {
                    ColumnChanged(e.Column);
                }
                // The sender is detailView, so the mode becomes Detail and rowsGrid is rebound for
                // the focused detail row.
                Выделяем(sender);
            }
        }

        /// <summary>
        /// Нажатие на кнопку панели инструментов
        /// </summary>
        private void НажатиеКнопки (object sender, ItemClickEventArgs e)
        {
            // With no subscriber, nothing runs and neither view is reloaded.
            if (ActionRequested != null)
            {
                ActionRequested ();
                // Reloaded after the action, because the action may have changed the source's
                // tables behind the views.
                primaryView.RefreshData ();
                detailView.RefreshData ();
            }
        }

        /// <summary>
        /// Отображения таблицы
        /// </summary>
        private void ОтрисовкаЯчейки (object sender, RowCellCustomDrawEventArgs e)
        {
            // Applied to every valid cell of rowsGrid, so all displayed rows take the colours of
            // the last selecting table: Primary gives white bold on green, Detail gives red bold
            // on yellow, and None keeps the default look.
            if (e.RowHandle != int.MinValue)
            {
                if (this.Mode () == ViewMode.Primary)
                {
                    e.Appearance.BackColor = System.Drawing.Color.Green;
                    e.Appearance.ForeColor = System.Drawing.Color.White;
                    e.Appearance.Font = new System.Drawing.Font(e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
                else if (this.Mode () == ViewMode.Detail)
                {
                    e.Appearance.BackColor = System.Drawing.Color.Yellow;
                    e.Appearance.ForeColor = System.Drawing.Color.Red;
                    e.Appearance.Font = new System.Drawing.Font (e.Appearance.Font, System.Drawing.FontStyle.Bold);
                }
            }
        }

        protected override void Dispose (bool disposing)
        {
            // Disposing the container also disposes barManager; base.Dispose then releases the
            // child controls.
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            // The container must exist before barManager is created with it. The resource manager
            // supplies the column list and the button image.
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingPanel));
            this.panelControl = new PanelControl();
            this.tabControl = new XtraTabControl();
            this.comparisonPage = new XtraTabPage();
            this.splitContainer = new SplitContainerControl();
            this.primaryGroup = new GroupControl();
            this.primaryGrid = new GridControl();
            this.primaryView = new ColumnGridView();
            this.rowsGroup = new GroupControl();
            this.rowsGrid = new GridControl();
            this.rowsView = new ColumnGridView();
            this.detailGroup = new GroupControl();
            this.detailGrid = new GridControl();
            this.detailView = new ColumnGridView();
            this.columnLayout = new ColumnLayout();
            this.mappingPage = new XtraTabPage();
            this.mappingEditor = new MappingEditor();
            // Created with components, so its lifetime follows the container's.
            this.barManager = new BarManager(this.components);
            this.toolBar = new Bar();
            this.actionButton = new BarButtonItem();
            this.barDockTop = new BarDockControl();
            this.barDockBottom = new BarDockControl();
            this.barDockLeft = new BarDockControl();
            this.barDockRight = new BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            // Each BeginInit or SuspendLayout here is paired with an EndInit or ResumeLayout at
            // the end, so properties are applied without intermediate layout passes.
            this.panelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.comparisonPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primaryGroup)).BeginInit();
            this.primaryGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.primaryGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsGroup)).BeginInit();
            this.rowsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rowsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailGroup)).BeginInit();
            this.detailGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailView)).BeginInit();
            this.mappingPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.tabControl);
            // Filled into the space left by the bar dock controls, because it is added to Controls
            // before them.
            this.panelControl.Dock = DockStyle.Fill;
            // y = 31 matches barDockTop's height, and 31 + 573 = 604, the height of the whole
            // control.
            this.panelControl.Location = new Point(0, 31);
            this.panelControl.Name = UiText.PanelControlName();
            this.panelControl.Size = new Size(815, 573);
            this.panelControl.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(2, 2);
            this.tabControl.Name = UiText.TabControlName();
            // The comparison tab is shown first, and the mapping editor sits on the second tab.
            this.tabControl.SelectedTabPage = this.comparisonPage;
            this.tabControl.Size = new Size(811, 569);
            this.tabControl.TabIndex = 1;
            this.tabControl.TabPages.AddRange(new XtraTabPage[] {
            this.comparisonPage,
            this.mappingPage});
            // 
            // comparisonPage
            // 
            this.comparisonPage.Controls.Add(this.splitContainer);
            this.comparisonPage.Name = UiText.ComparisonPageName();
            this.comparisonPage.Size = new Size(805, 541);
            this.comparisonPage.Text = UiText.ComparisonPageText();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.FixedPanel = SplitFixedPanel.None;
            // With Horizontal false, Panel1 sits above Panel2.
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new Point(0, 0);
            this.splitContainer.Name = UiText.SplitContainerName();
            // Docking runs from the last-added control back to the first, so rowsGroup (Top) is
            // placed first and primaryGroup (Fill) takes the rest.
            this.splitContainer.Panel1.Controls.Add(this.primaryGroup);
            this.splitContainer.Panel1.Controls.Add(this.rowsGroup);
            this.splitContainer.Panel1.Text = UiText.Panel1Text();
            this.splitContainer.Panel2.Controls.Add(this.detailGroup);
            this.splitContainer.Panel2.Text = UiText.Panel2Text();
            this.splitContainer.Size = new Size(805, 541);
            // Height of Panel1: rowsGroup's 92 plus primaryGroup's 217 gives 309, matching
            // primaryGroup's y of 92.
            this.splitContainer.SplitterPosition = 309;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.Text = UiText.SplitContainerText();
            // 
            // primaryGroup
            // 
            this.primaryGroup.Controls.Add(this.primaryGrid);
            this.primaryGroup.Dock = DockStyle.Fill;
            this.primaryGroup.Location = new Point(0, 92);
            this.primaryGroup.Name = UiText.PrimaryGroupName();
            this.primaryGroup.Size = new Size(805, 217);
            this.primaryGroup.TabIndex = 0;
            this.primaryGroup.Text = UiText.PrimaryGroupText();
            // 
            // primaryGrid
            // 
            this.primaryGrid.Dock = DockStyle.Fill;
            this.primaryGrid.Location = new Point(2, 21);
            this.primaryGrid.MainView = this.primaryView;
            this.primaryGrid.Name = UiText.PrimaryGridName();
            this.primaryGrid.Size = new Size(801, 194);
            this.primaryGrid.TabIndex = 0;
            this.primaryGrid.ViewCollection.AddRange(new BaseView[] {
            this.primaryView});
            // 
            // primaryView
            // 
            this.primaryView.GridControl = this.primaryGrid;
            // Only detailView gets a column layout; the handlers query GetLayout only on
            // detailView.
            this.primaryView.SetLayout(null);
            this.primaryView.Name = UiText.PrimaryViewName();
            // Both upper grids are read-only; only detailView keeps editing enabled and has
            // cell-value handlers.
            this.primaryView.OptionsBehavior.Editable = false;
            this.primaryView.OptionsView.ShowGroupPanel = false;
            this.primaryView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.Изменение);
            this.primaryView.LostFocus += new EventHandler(this.потерялФокус);
            this.primaryView.GotFocus += new EventHandler(this.появилсяФокус);
            // 
            // rowsGroup
            // 
            this.rowsGroup.Controls.Add(this.rowsGrid);
            this.rowsGroup.Dock = DockStyle.Top;
            this.rowsGroup.Location = new Point(0, 0);
            this.rowsGroup.Name = UiText.RowsGroupName();
            this.rowsGroup.Size = new Size(805, 92);
            this.rowsGroup.TabIndex = 1;
            this.rowsGroup.Text = UiText.RowsGroupText();
            // 
            // rowsGrid
            // 
            this.rowsGrid.Dock = DockStyle.Fill;
            this.rowsGrid.Location = new Point(2, 21);
            this.rowsGrid.MainView = this.rowsView;
            this.rowsGrid.Name = UiText.RowsGridName();
            this.rowsGrid.Size = new Size(801, 69);
            this.rowsGrid.TabIndex = 1;
            this.rowsGrid.ViewCollection.AddRange(new BaseView[] {
            this.rowsView});
            // 
            // rowsView
            // 
            this.rowsView.GridControl = this.rowsGrid;
            this.rowsView.SetLayout(null);
            this.rowsView.Name = UiText.RowsViewName();
            this.rowsView.OptionsBehavior.Editable = false;
            this.rowsView.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.rowsView.OptionsView.ShowGroupPanel = false;
            this.rowsView.OptionsView.ShowIndicator = false;
            // The only handler on rowsView; it applies the mode colours.
            this.rowsView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.ОтрисовкаЯчейки);
            // 
            // detailGroup
            // 
            this.detailGroup.Controls.Add(this.detailGrid);
            // detailGrid (Fill) is added before columnLayout (Bottom), so the strip docks first.
            // For example, the grid spans y 21 to 197 and the strip takes 197 to 225 of the
            // 227-pixel group.
            this.detailGroup.Controls.Add(this.columnLayout);
            this.detailGroup.Dock = DockStyle.Fill;
            this.detailGroup.Location = new Point(0, 0);
            this.detailGroup.Name = UiText.DetailGroupName();
            this.detailGroup.Size = new Size(805, 227);
            this.detailGroup.TabIndex = 1;
            this.detailGroup.Text = UiText.DetailGroupText();
            // 
            // detailGrid
            // 
            this.detailGrid.Dock = DockStyle.Fill;
            this.detailGrid.Location = new Point(2, 21);
            this.detailGrid.MainView = this.detailView;
            this.detailGrid.Name = UiText.DetailGridName();
            this.detailGrid.Size = new Size(801, 176);
            this.detailGrid.TabIndex = 1;
            this.detailGrid.ViewCollection.AddRange(new BaseView[] {
            this.detailView});
            // 
            // detailView
            // 
            this.detailView.GridControl = this.detailGrid;
            // Paired with columnLayout.SetView below, so the view and the strip reference each
            // other.
            this.detailView.SetLayout(this.columnLayout);
            this.detailView.Name = UiText.DetailViewName();
            this.detailView.OptionsView.ShowGroupPanel = false;
            this.detailView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.Изменение);
            // Two handlers on one edit: ИзменениеЯчейки on CellValueChanging writes the value, and
            // ЯчейкаИзменена on CellValueChanged notifies again after posting.
            this.detailView.CellValueChanged += new CellValueChangedEventHandler(this.ЯчейкаИзменена);
            this.detailView.CellValueChanging += new CellValueChangedEventHandler(this.ИзменениеЯчейки);
            this.detailView.LostFocus += new EventHandler(this.потерялФокус);
            this.detailView.GotFocus += new EventHandler(this.появилсяФокус);
            // 
            // columnLayout
            // 
            this.columnLayout.SetColumns((List<int>)resources.GetObject(UiText.ColumnLayoutResourceKey()));
            this.columnLayout.Dock = DockStyle.Bottom;
            this.columnLayout.SetView(this.detailView);
            this.columnLayout.Location = new Point(2, 197);
            this.columnLayout.Name = UiText.ColumnLayoutName();
            this.columnLayout.Size = new Size(801, 28);
            this.columnLayout.TabIndex = 2;
            // 
            // mappingPage
            // 
            this.mappingPage.Controls.Add(this.mappingEditor);
            this.mappingPage.Name = UiText.MappingPageName();
            this.mappingPage.Size = new Size(805, 541);
            this.mappingPage.Text = UiText.MappingPageText();
            // 
            // mappingEditor
            // 
            this.mappingEditor.Dock = DockStyle.Fill;
            this.mappingEditor.Location = new Point(0, 0);
            this.mappingEditor.Name = UiText.MappingEditorName();
            this.mappingEditor.Size = new Size(805, 541);
            this.mappingEditor.TabIndex = 0;
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockTop);
            this.barManager.DockControls.Add(this.barDockBottom);
            this.barManager.DockControls.Add(this.barDockLeft);
            this.barManager.DockControls.Add(this.barDockRight);
            // The bars are docked into this control, through the four dock controls added below.
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new BarItem[] {
            this.actionButton});
            // Next free item id; the only item, actionButton, uses id 0.
            this.barManager.MaxItemId = 1;
            // 
            // toolBar
            // 
            this.toolBar.BarName = UiText.ToolsText();
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.actionButton)});
            this.toolBar.OptionsBar.AllowRename = true;
            this.toolBar.Text = UiText.ToolsText();
            // 
            // actionButton
            // 
            this.actionButton.Caption = UiText.ActionButtonCaption();
            // The glyph is loaded from the resources; the caption and glyph are both painted, as
            // PaintStyle sets.
            this.actionButton.Glyph = (Image)resources.GetObject(UiText.ActionButtonGlyphKey());
            this.actionButton.Id = 0;
            this.actionButton.Name = UiText.ActionButtonName();
            this.actionButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            this.actionButton.ItemClick += new ItemClickEventHandler(this.НажатиеКнопки);
            // 
            // barDockTop
            // 
            this.barDockTop.CausesValidation = false;
            this.barDockTop.Dock = DockStyle.Top;
            this.barDockTop.Location = new Point(0, 0);
            this.barDockTop.Size = new Size(815, 31);
            // 
            // barDockBottom
            // 
            this.barDockBottom.CausesValidation = false;
            this.barDockBottom.Dock = DockStyle.Bottom;
            this.barDockBottom.Location = new Point(0, 604);
            this.barDockBottom.Size = new Size(815, 0);
            // 
            // barDockLeft
            // 
            this.barDockLeft.CausesValidation = false;
            this.barDockLeft.Dock = DockStyle.Left;
            this.barDockLeft.Location = new Point(0, 31);
            this.barDockLeft.Size = new Size(0, 573);
            // 
            // barDockRight
            // 
            this.barDockRight.CausesValidation = false;
            this.barDockRight.Dock = DockStyle.Right;
            this.barDockRight.Location = new Point(815, 31);
            this.barDockRight.Size = new Size(0, 573);
            // 
            // MappingPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            // panelControl is added first, so it is docked last and fills what the bar dock
            // controls leave.
            this.Controls.Add(this.panelControl);
            this.Controls.Add(this.barDockLeft);
            this.Controls.Add(this.barDockRight);
            this.Controls.Add(this.barDockBottom);
            this.Controls.Add(this.barDockTop);
            this.Name = UiText.MappingPanelName();
            this.Size = new Size(815, 604);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.comparisonPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.primaryGroup)).EndInit();
            this.primaryGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.primaryGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsGroup)).EndInit();
            this.rowsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rowsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rowsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailGroup)).EndInit();
            this.detailGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.detailGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.detailView)).EndInit();
            this.mappingPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            // Passing false resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }
    }
}
