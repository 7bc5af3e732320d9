/*
 * Runs the formatting screen for a project. Each data source gets one tab showing that source's
 * formatted preview grid, and below it four option grids (project, data source, fields, regex
 * fields) edit the FieldFormatMapper lists that drive the formatting. Setting Project builds the
 * tabs and preview grids. Switching a tab updates visibleIndex, rebuilds the preview through
 * formatChanged and rebinds the option grids to that source. Entering or editing an option grid
 * makes one mapper active through changedMapper, and the merged-field editor, the cell painters
 * and the word filter all read it. A preview rebuild keeps the focused row, top row and selected
 * column.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Matching;
using App.Index;
using App.Data;
using Dialogs;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using App.Grid;
using App.Core;
using App.Editors;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Most members use Project.SourceAt(visibleIndex) and
    /// mainXtraTabControl.TabPages[visibleIndex] with the same number, so tab i must show source i.
    /// Project must be set before grid events reach the handlers, because most of them read it
    /// without a null check.
    /// </summary>
    public class FormatControl : XtraUserControl
    {
        /// <summary>
        /// Set only in the Load handler; until then, tab visibility changes raised while the tabs
        /// are built are ignored.
        /// </summary>
        private bool loaded;
        private ProjectDocument project;
        /// <summary>
        /// Shared index of the current data source and of its preview tab; the Project setter
        /// resets it to 0 and a tab switch sets it to that tab's position.
        /// </summary>
        private int visibleIndex;
        /// <summary>
        /// Wrapper bound to the fields grid; the regex grid gets a separate wrapper over the same
        /// FieldFormatMappersList.
        /// </summary>
        private global::App.Index.GridDataSource fieldsGridControlVirtualList;
        /// <summary>
        /// List holding the active mapper; commondDrawCell compares it by reference to decide which
        /// option grid tints its active rows.
        /// </summary>
        private FieldFormatMappersList activeFieldFormatMappersList;
        private FieldFormatMapper activeFieldFormatMapper;
        /// <summary>
        /// Word replacements of the mapper that was active when the filter word was last set;
        /// gridView_CustomDrawCell draws the word highlight only in columns whose mapper holds this
        /// same object.
        /// </summary>
        private WordReplacements filteredWordReplacements;

        private IContainer components;
        private Bar topBar;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private SplitContainerControl mainSplitContainerControl;
        private SplitContainerControl bottomSplitContainerControl;
        private XtraTabControl mainXtraTabControl;
        private XtraTabPage xtraTabPage1;
        private GroupControl fieldsOptionsGroupControl;
        private GridControl fieldsGridControl;
        private ColumnGridView fieldsGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private GroupControl dataSurceGroupControl;
        private GridControl dataSourceGridControl;
        private ColumnGridView dataSourceGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private GroupControl projectOptionsGroupControl;
        private GridControl projectGridControl;
        private ColumnGridView projectGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarButtonItem exportBarButtonItem;
        public BarManager BarManager;
        private LabelControl descriptionLabelControl;
        private ColumnLayout gridSelectionControl1;
        private XtraTabControl formatXtraTabControl;
        private XtraTabPage normalFormatXtraTabPage;
        public MergedFieldControl MergedFieldControl;
        private XtraTabPage regexXtraTabPage;
        private GroupControl regexFieldsGroupControl;
        private GridControl regexGridControl;
        private ColumnGridView regexGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit4;
        private GroupControl parseErrorGroupControl;
        private DevExpress.XtraEditors.MemoEdit parseErrorMemoEdit;
        private DevExpress.XtraEditors.SplitterControl regexSplitterControl;
        private RecordEditorControl regExControl;
        private BarCheckItem hideDataBarCheckItem;
        private DateTime lastTimeFormatChanged = DateTime.MinValue;
        /// <summary>
        /// Current filter word, empty while filtering is off; filterChanged sets it.
        /// </summary>
        private string filterFromWordReplacements = "";
        private BarButtonItem mergeColumnsBarButtonItem;
        /// <summary>
        /// Starts true so the first formatChanged call rebuilds the preview even without the forced
        /// flag.
        /// </summary>
        private bool regexIsChanged = true;
        private System.Windows.Forms.HelpProvider helpProvider;
        private UpgradeNoticeControl upgradeProductControl;

        /// <summary>
        /// Wires the merged-field and regex editors to this control once the designer has created
        /// them. When ApplicationState.Edition() returns 2, the upgrade notice fills the regex tab
        /// page in front of the regex editor; otherwise it is hidden.
        /// </summary>
        public FormatControl()
        {
            InitializeComponent();
            if (ApplicationState.Edition() == 2)
            {
                upgradeProductControl.BringToFront();
                upgradeProductControl.Dock = DockStyle.Fill;
            }
            else
            {
                upgradeProductControl.Visible = false;
            }
            BarLayoutHelper.brushTheWorld(topBar);
            MergedFieldControl.OnFormatChanged += new MergedFieldControl.FormatChangedDelegate(formatChanged);
            MergedFieldControl.OnMapperChanged += new MergedFieldControl.MapperChangedDelegate(mapperChanged);
            regExControl.ChangeHandler += new RegexSteps.CatalogChangeHandler(regexChanged);
            regExControl.RefreshRequested += new RecordEditorControl.RefreshHandler(showHideData);
            MergedFieldControl.FilterChanged += new WordReplacementsControl.FilterChangedDelegate(filterChanged);
        }

        /// <summary>
        /// For every source i, moves that source's DataFormatter grid into tab page i and replaces
        /// whatever the page held, so the tabs must already exist with at least SourceCount pages.
        /// Each grid gets the shared bold and highlight painter, no group panel, and a
        /// GridDataSource over the formatter.
        /// </summary>
        private void createAndShowFormattedLists()
        {
            for (int i = 0; i < Project.SourceCount; i++)
            {
                DataSource tableProject = Project.SourceAt(i);
                DataFormatter dataFormatter = Project.SourceAt(i).getDataFormatter();
                XtraTabPage xtraTabPage = mainXtraTabControl.TabPages[i];

                dataFormatter.GridControl.Dock = DockStyle.Fill;
                xtraTabPage.Controls.Clear();
                xtraTabPage.Controls.Add(dataFormatter.GridControl);
                dataFormatter.InitGridViewName(i);
                tableProject.getSourceDataSelect().setGridView(dataFormatter.GridView);
                dataFormatter.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(gridView_CustomDrawCell);

                // With auto width off, columns keep their own widths and the grid scrolls sideways
                // instead of squeezing every column into the page.
                dataFormatter.GridView.OptionsView.ColumnAutoWidth = false;
                dataFormatter.GridView.OptionsView.ShowGroupPanel = false;
                GridHelper.CustomizeDataGridview(dataFormatter.GridControl, new global::App.Index.GridDataSource(dataFormatter));
                GridHelper.GridSizeChanged(dataFormatter.GridControl, null);
                GridHelper.CustomizeDataFormatter(dataFormatter.GridView);
            }
        }

        /// <summary>
        /// Decides whether a preview column belongs to the level of the active mapper. If both
        /// mappers are global, the result is true for any column. If both are non-global, it is
        /// true only when the active mapper's Name equals fieldName. A mixed pair or a null column
        /// mapper gives false. ActiveFieldFormatMapper is read without a check, so it must be set.
        /// </summary>
        private bool isColumnSelected(String fieldName, FieldFormatMapper columnFieldFormatMapper)
        {
            bool columnSelected = false;
            if (columnFieldFormatMapper != null)
            {
                if (columnFieldFormatMapper.MapperToUse.IsGlobal)
                {
                    if (ActiveFieldFormatMapper.MapperToUse.IsGlobal)
                    {
                        columnSelected = true;
                    }
                }
                else if (!ActiveFieldFormatMapper.MapperToUse.IsGlobal)
                {
                    columnSelected = ActiveFieldFormatMapper.Name == fieldName;
                }
            }
            return columnSelected;
        }

        /// <summary>
        /// Hooks VisibleChanged on every tab page present now, so it must run after the tabs are
        /// built.
        /// </summary>
        private void createTabPagesEvents()
        {
            foreach (XtraTabPage tabPage in mainXtraTabControl.TabPages)
            {
                tabPage.VisibleChanged += new EventHandler(tabControl_VisibleChanged);
            }
        }

        /// <summary>
        /// Hides column colIndex in all four option grids, which share one column layout.
        /// </summary>
        private void makeCommonColumInvisible(int colIndex)
        {
            GridHelper.MakeColumnVisible(projectGridView, colIndex, false);
            GridHelper.MakeColumnVisible(dataSourceGridView, colIndex, false);
            GridHelper.MakeColumnVisible(fieldsGridView, colIndex, false);
            GridHelper.MakeColumnVisible(regexGridView, colIndex, false);
        }

        /// <summary>
        /// Rebinds the fields, regex and data-source grids to the source at visibleIndex and
        /// reapplies the column layout. Nothing happens for a negative index or a project with no
        /// sources. Columns 2, 4, 5 and 6 are hidden in all four grids first, then the regex grid
        /// hides 3 and shows 6 again, so this order keeps the regex column visible.
        /// </summary>
        private void bindOptionsToGrids(int visibleIndex)
        {
            if (visibleIndex >= 0 && (Project.SourceCount > 0))
            {
                VisibleIndex = visibleIndex;
                fieldsGridControlVirtualList = new global::App.Index.GridDataSource(Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList);
                fieldsGridControl.DataSource = fieldsGridControlVirtualList;
                regexGridControl.DataSource = new global::App.Index.GridDataSource(Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList);
                dataSourceGridControl.DataSource = new global::App.Index.GridDataSource(Project.SourceAt(visibleIndex).getTableInfo());
                makeCommonColumInvisible(4);
                makeCommonColumInvisible(5);
                makeCommonColumInvisible(6);
                makeCommonColumInvisible(2);
                regexGridView.Columns[3].Visible = false;
                regexGridView.Columns[6].Visible = true;
                GridHelper.CustomizeDataFormatter(projectGridView);
                GridHelper.CustomizeDataFormatter(dataSourceGridView);
                GridHelper.CustomizeDataFormatter(fieldsGridView);
                GridHelper.CustomizeDataFormatter(regexGridView);
                GridHelper.ChangeColumToHeader(dataSourceGridView, 1);
                GridHelper.ChangeColumToHeader(fieldsGridView, 1);
                GridHelper.ChangeColumToHeader(regexGridView, 1);
                GridHelper.disableColumnChoose(projectGridView);
                GridHelper.disableColumnChoose(fieldsGridView);
                GridHelper.disableColumnChoose(dataSourceGridView);
                // Refreshes the preview so it shows the newly bound options.
                ActiveFilteredDataGridView.RefreshData();
            }
        }

        /// <summary>
        /// Handles word-replacement edits. When toRefresh is true, the active formatter is
        /// refreshed twice, first with false and then with true, the argument formatChanged passes
        /// as removeUnexistingSubFields. The preview gets a data refresh either way.
        /// </summary>
        private void wordsChanged(bool toRefresh)
        {
            if (ActiveDataFormatter != null)
            {
                if (toRefresh)
                {
                    ActiveDataFormatter.Refresh(false);
                    ActiveDataFormatter.Refresh(true);
                }
            }
            if (ActiveFilteredDataGridView != null)
            {
                ActiveFilteredDataGridView.RefreshData();
            }
        }

        /// <summary>
        /// Parameterless form used by the merged-field editor's OnFormatChanged event and by most
        /// handlers. It rebuilds only when a regex flag is set and otherwise leaves the preview
        /// alone.
        /// </summary>
        public void formatChanged()
        {
            formatChanged(false, false, false);
        }

        /// <summary>
        /// Rebuilds the current source's preview when forced, when the cleaner configuration
        /// reports regExChanged, or when RegexIsChanged is set; otherwise dataGridViewRefreshOnly
        /// asks only for a data refresh. The focused row, top row and selected column are read
        /// before the rebuild and written back after it, because CustomizeDataGridview rebinds the
        /// grid. Both flags are cleared before Refresh runs, so a change made during the refresh
        /// marks the next call. Without a project or a preview view, it only stamps the time.
        /// </summary>
        private void formatChanged(bool removeUnexistingSubFields, bool dataGridViewRefreshOnly, bool forced)
        {
            if (Project != null && ActiveFilteredDataGridView != null)
            {
                ((System.ComponentModel.ISupportInitialize) (ActiveFilteredDataGridView)).BeginInit();
                int currentlyFocusedRow = ActiveFilteredDataGridView.FocusedRowHandle;
                int topRowIndex = ActiveFilteredDataGridView.TopRowIndex;
                String columnSelectedName = ActiveFilteredDataGridView.getColumnNameFromSelectCell();
                if (Project.SourceAt(VisibleIndex) != null)
                {
                    DataFormatter dataFormatter = Project.SourceAt(VisibleIndex).getDataFormatter();
                    if (dataFormatter != null)
                    {
                        if (forced || dataFormatter.DataCleaner.getDataCleanerConfiguration().regExChanged || RegexIsChanged)
                        {
                            RegexIsChanged = false;
                            dataFormatter.DataCleaner.getDataCleanerConfiguration().regExChanged = false;
                            // Refresh receives removeUnexistingSubFields, then the grid is rebound
                            // to a new GridDataSource over the refreshed formatter.
                            dataFormatter.Refresh(removeUnexistingSubFields);
                            GridHelper.CustomizeDataGridview(ActiveFilteredDataGridView.GridControl, new global::App.Index.GridDataSource(dataFormatter));

                            ActiveFilteredDataGridView.setColumnNameFromSelectCell(columnSelectedName);
                            ActiveFilteredDataGridView.GridControl.SizeChanged += new EventHandler(GridHelper.GridSizeChanged);
                            GridHelper.FormatDataGridviewAfteritsCreated(ActiveFilteredDataGridView);
                            ActiveFilteredDataGridView.FocusedRowHandle = currentlyFocusedRow;
                            ActiveFilteredDataGridView.TopRowIndex = topRowIndex;

                            projectGridView.RefreshData();
                            dataSourceGridView.RefreshData();
                            fieldsGridView.RefreshData();
                            regexGridView.RefreshData();
                        }
                        else if (dataGridViewRefreshOnly)
                        {
                            ActiveFilteredDataGridView.RefreshData();
                        }
                    }
                }
                // Ends the BeginInit above on every path; ended only after a rebuild, the preview stayed locked.
                ((System.ComponentModel.ISupportInitialize) (ActiveFilteredDataGridView)).EndInit();
            }
            // Stamped after every call, whether or not anything was rebuilt.
            lastTimeFormatChanged = DateTime.Now;
        }
        private void setGridFocusedRow(ColumnGridView gridView, bool value)
        {
            gridView.OptionsSelection.EnableAppearanceFocusedRow = value;
        }

        /// <summary>
        /// Turns on the focused-row look for gridView only, among the project, data-source and
        /// fields grids; the regex grid is left as it is.
        /// </summary>
        private void changeColorOfActiveGrid(ColumnGridView gridView)
        {
            setGridFocusedRow(projectGridView, false);
            setGridFocusedRow(dataSourceGridView, false);
            setGridFocusedRow(fieldsGridView, false);
            setGridFocusedRow(gridView, true);
        }

        /// <summary>
        /// Reads the key in column 0 of the focused fields row. When the current source's list has
        /// a mapper under that key, that mapper becomes active. It then calls formatChanged,
        /// forcing a rebuild when forced is true. int.MinValue is the grid's invalid row handle, so
        /// nothing happens with no focused row or no columns.
        /// </summary>
        private void fieldsGridViewFocusChanged(bool forced = false)
        {
            if (fieldsGridView.Columns.Count > 0)
            {
                if (fieldsGridView.FocusedRowHandle != int.MinValue)
                {
                    String key = (String)fieldsGridView.GetRowCellValue(fieldsGridView.FocusedRowHandle, fieldsGridView.Columns[0]);
                    FieldFormatMapper mapperInView = Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList[key];
                    if (mapperInView != null)
                    {
                        changedMapper(mapperInView);
                    }

                    if (forced)
                    {
                        formatChanged(false, false, forced);
                    }
                    else
                    {
                        formatChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Maps the focused view row to its data-source row, because the view order can differ from
        /// the list order, then loads that mapper's RegexStepList into the regex editor.
        /// </summary>
        private void regexGridViewFocusChanged()
        {
            if (regexGridView.FocusedRowHandle != Int32.MinValue)
            {
                int iDataSourceRowHandle = regexGridView.GetDataRowHandleByGroupRowHandle(regexGridView.FocusedRowHandle);
                regExControl.CurrentCatalog = Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList[iDataSourceRowHandle].RegexStepList;
                formatChanged();
            }
        }

        /// <summary>
        /// The data-source level always uses the first entry of the source's table info as its
        /// mapper, then reformats.
        /// </summary>
        private void dataSourceChanged()
        {
            FieldFormatMapper dataSourceFieldFormatMapper = Project.SourceAt(visibleIndex).getTableInfo()[0];
            changedMapper(dataSourceFieldFormatMapper);
            formatChanged();
        }

        /// <summary>
        /// The project level always uses the first entry of Project.FormatMappers as its mapper,
        /// then reformats.
        /// </summary>
        private void projectChanged()
        {
            FieldFormatMapper projectFieldFormatMapper = Project.FormatMappers[0];
            changedMapper(projectFieldFormatMapper);
            formatChanged();
        }

        /// <summary>
        /// Chooses which option grid shows its focused row from the mapper's Name. The project
        /// table name selects the project grid, the alias selects the data-source grid, and any
        /// other name selects the fields grid. Null is ignored.
        /// </summary>
        private void mapperChanged(FieldFormatMapper mapperToUse)
        {
            if (mapperToUse != null)
            {
                if (mapperToUse.Name == ProjectDocument.ProjectTableNames.ProjectTableName)
                {
                    changeColorOfActiveGrid(projectGridView);
                }
                else if (mapperToUse.Name == ProjectDocument.ProjectTableNames.ProjectTableAlias)
                {
                    changeColorOfActiveGrid(dataSourceGridView);
                }
                else
                {
                    changeColorOfActiveGrid(fieldsGridView);
                }
            }
        }

        /// <summary>
        /// Sets the active list from the mapper's DirectParentList, then the mapper itself, then
        /// hands the mapper to the merged-field editor. commondDrawCell, isColumnSelected and the
        /// filter read these two properties.
        /// </summary>
        private void changedMapper(FieldFormatMapper fieldFormatMapper)
        {
            ActiveFieldFormatMappersList = fieldFormatMapper.DirectParentList;
            ActiveFieldFormatMapper = fieldFormatMapper;
            MergedFieldControl.FieldFormatMapper = fieldFormatMapper;
        }

        /// <summary>
        /// Validate runs validation on the focused control, so a pending edit is handled before the
        /// current preview is written out as CSV. Skipped when the tab index is negative.
        /// </summary>
        private void export()
        {
            if (VisibleIndex >= 0)
            {
                Validate();
                ActiveFilteredDataGridView.exportToCsv();
            }
        }

        /// <summary>
        /// PanelVisibility Panel2 means only the options panel shows and the data is hidden. Each
        /// call flips between that state and both panels, and sets the bar caption to the next
        /// action.
        /// </summary>
        private void showHideData()
        {
            if (mainSplitContainerControl.PanelVisibility == SplitPanelVisibility.Panel2)
            {
                mainSplitContainerControl.PanelVisibility = SplitPanelVisibility.Both;
                
                hideDataBarCheckItem.Caption = "Hide data";
            }
            else
            {
                mainSplitContainerControl.PanelVisibility = SplitPanelVisibility.Panel2;
                hideDataBarCheckItem.Caption = "Show data";
            }
        }

        /// <summary>
        /// An empty or null message restores the group's background; any other text is shown on
        /// yellow.
        /// </summary>
        private void showRegexParseErrorIfAny(String message)
        {
            parseErrorMemoEdit.Text = message;
            if (String.IsNullOrEmpty(message))
            {
                parseErrorMemoEdit.BackColor = parseErrorGroupControl.BackColor;
            }
            else
            {
                parseErrorMemoEdit.BackColor = Color.Yellow;
            }
        }

        /// <summary>
        /// Applies the filter word to every source's preview grid, not only the visible one. Each
        /// column whose mapper passes isColumnSelected adds a like clause, with single quotes
        /// doubled. For example, the word o'k on selected columns A and B gives [A] like '%o''k%'
        /// or [B] like '%o''k%'. The variable named AND holds " or ", so a row matches when any
        /// column matches.
        /// </summary>
        private void filterChanged(bool filterOn, String word)
        {
            // Recorded before the loop, so the painter already has the new word when the grids
            // redraw after their filter strings change.
            FilterFromWordReplacements = filterOn ? word : "";
            for (int i = 0; i < Project.SourceCount; i++)
            {
                ColumnGridView gridView = Project.SourceAt(i).getDataFormatter().GridView;
                if (filterOn)
                {
                    StringBuilder sb = new StringBuilder();
                    string AND = " or ";
                    for (int j = 0; j < gridView.Columns.Count; j++)
                    {
                        String columnName = gridView.Columns[j].FieldName;
                        FieldFormatMappersList fieldFormatMappersList = Project.SourceAt(i).getDataFormatter().FieldFormatMappersList;
                        FieldFormatMapper columnFieldFormatMapper = fieldFormatMappersList[columnName];
                        if (columnFieldFormatMapper != null)
                        {
                            if (isColumnSelected(columnName, columnFieldFormatMapper))
                            {
                                sb.Append("[");
                                sb.Append(columnName);
                                sb.Append("] ");
                                sb.Append("like");
                                sb.Append(" '");
                                sb.Append("%" + (word ?? "").Replace("'", "''") + "%");
                                sb.Append("'");
                                sb.Append(AND);
                            }
                        }
                    }
                    // Drops the trailing " or ". When no column qualified, the builder is empty
                    // and the grid filter becomes empty.
                    if (sb.Length > AND.Length)
                    {
                        sb.Remove(sb.Length - AND.Length, AND.Length);
                    }
                    gridView.ActiveFilterString = sb.ToString();
                }
                else
                {
                    if (gridView.ActiveFilterString != "")
                    {
                        gridView.ActiveFilterString = "";
                    }
                }
            }
        }

        /// <summary>
        /// Detaches the project, data-source and fields grids and every source's preview grid from
        /// their data and columns, and clears the editors' project and regex catalog. The Project
        /// property itself keeps its value.
        /// </summary>
        public void UnbindAllGrids()
        {
            projectGridControl.DataSource = null;
            projectGridView.Columns.Clear();
            dataSourceGridControl.DataSource = null;
            dataSourceGridView.Columns.Clear();
            fieldsGridControl.DataSource = null;
            fieldsGridView.Columns.Clear();

            MergedFieldControl.Project = null;
            regExControl.CurrentCatalog = null;
            if (Project != null)
            {
                for (int i = 0; i < Project.SourceCount; i++)
                {
                    GridControl gridControl = Project.SourceAt(i).getDataFormatter().GridControl;
                    GridViewAdapter gridViewAdapter = Project.SourceAt(i).getSourceDataView().locateGridView();
                    gridControl.DataSource = null;
                    gridViewAdapter.Columns.Clear();
                }
            }
        }

        /// <summary>
        /// A null value is ignored. Setting a project builds one tab per source, hooks the tab
        /// events, fills each tab with its source's grid (which needs those tabs), binds the
        /// project grid, gives both editors the project, and makes the project-level mapper active.
        /// </summary>
        public ProjectDocument Project
        {
            get
            {
                return project;
            }
            set
            {
                if (value != null)
                {
                    project = value;
                    ProjectxtraTabControlHelper.createXtraTabControl(mainXtraTabControl, project);

                    createTabPagesEvents();
                    createAndShowFormattedLists();
                    ProjectxtraTabControlHelper.createToolTip(mainXtraTabControl, "These dynamic tabs show your data as modified by the options below. Select different tabs to apply options to other tables.");
                    projectGridControl.DataSource = new global::App.Index.GridDataSource(Project.FormatMappers);
                    // These tooltips need the project grid to have at least three columns once it
                    // is bound.
                    projectGridView.Columns[0].ToolTip = "Click on an individual field to see the associated Word Smith formatting.";
                    projectGridView.Columns[1].ToolTip = "if \"Shared Settings\" checked on project level and on data source level. Wordsmith settings will be applied on every checked field. If unchecked will not use shared settings, settings would be unique to the field and or data source.";
                    projectGridView.Columns[2].ToolTip = "Checked when field has been formatted.";
                    MergedFieldControl.OnWordsChanged += new MergedFieldControl.WordsChangedDelegate(wordsChanged);
                    MergedFieldControl.Project = Project;
                    regExControl.Options = Project;
                    // Set before projectChanged so the project-level reformat works on the first
                    // source.
                    visibleIndex = 0;
                    projectChanged();
                }
            }
        }

        public int VisibleIndex
        {
            get
            {
                return visibleIndex;
            }
            set
            {
                visibleIndex = value;
            }
        }

        /// <summary>
        /// Null when the index is negative or no source exists there; Project must be set.
        /// </summary>
        public DataFormatter ActiveDataFormatter
        {
            get
            {
                DataFormatter dataFormatter = null;
                if ((VisibleIndex >= 0) && (Project.SourceAt(VisibleIndex) != null))
                {
                    dataFormatter = Project.SourceAt(VisibleIndex).getDataFormatter();
                }
                return dataFormatter;
            }
        }

        /// <summary>
        /// Takes the first view of the GridControl that createAndShowFormattedLists placed at
        /// Controls[0] of the current tab, so that control must be a GridControl. Returns null with
        /// no tabs, a negative index, or a grid with no views.
        /// </summary>
        public GridViewAdapter ActiveFilteredDataGridView
        {
            get
            {
                GridViewAdapter gridView = null;
                if (VisibleIndex >= 0 && mainXtraTabControl.TabPages.Count > 0)
                {
                    GridControl gridControl = mainXtraTabControl.TabPages[VisibleIndex].Controls[0] as GridControl;
                    if ((gridControl.ViewCollection.Count > 0))
                    {
                        gridView = gridControl.ViewCollection[0] as GridViewAdapter;
                    }
                }
                return gridView;
            }
        }

        /// <summary>
        /// Write-only; passes the controller to both the bar manager and the merged-field editor so
        /// they share one look.
        /// </summary>
        public BarAndDockingController BarAndDockingController
        {
            set
            {
                BarManager.Controller = value;
                MergedFieldControl.BarAndDockingController = value;
            }
        }

        public bool SavedWordsReplacements
        {
            get
            {
                return MergedFieldControl.SavedWordsReplacements;
            }
        }

        public FieldFormatMappersList ActiveFieldFormatMappersList
        {
            get
            {
                return activeFieldFormatMappersList;
            }
            set
            {
                activeFieldFormatMappersList = value;
            }
        }

        /// <summary>
        /// Always the fields-level list of the current source, whatever level is active; the
        /// preview painter looks up each column's mapper here by field name.
        /// </summary>
        public FieldFormatMappersList ActiveFieldsItselfFieldFormatMappersList
        {
            get
            {
                FieldFormatMappersList activeFieldsItselfFieldFormatMappersList = null;
                if (Project.SourceAt(visibleIndex)!=null && Project.SourceAt(visibleIndex).getDataFormatter() != null)
                {
                    activeFieldsItselfFieldFormatMappersList = Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList;
                }
                return activeFieldsItselfFieldFormatMappersList;
            }
        }

        public FieldFormatMapper ActiveFieldFormatMapper
        {
            get
            {
                return activeFieldFormatMapper;
            }
            set
            {
                activeFieldFormatMapper = value;
            }
        }

        public WordReplacements FilteredWordReplacements
        {
            get
            {
                return filteredWordReplacements;
            }
            set
            {
                filteredWordReplacements = value;
            }
        }

        /// <summary>
        /// Setting the word also records the active mapper's WordReplacements, which the painter
        /// compares against. With no active mapper, the earlier record is kept.
        /// </summary>
        public String FilterFromWordReplacements
        {
            get
            {
                return filterFromWordReplacements;
            }
            set
            {
                filterFromWordReplacements = value;
                if (ActiveFieldFormatMapper != null)
                {
                    FilteredWordReplacements = ActiveFieldFormatMapper.WordReplacements;
                }
            }
        }

        public bool RegexIsChanged
        {
            get
            {
                return regexIsChanged;
            }
            set
            {
                regexIsChanged = value;
            }
        }

        /// <summary>
        /// Runs only after Load. It shows a wait cursor and lets pending messages run so the cursor
        /// appears. It then takes the sender tab's position as the new source index and names the
        /// data-source group and export button after the tab. Finally it rebuilds through
        /// formatChanged and rebinds the option grids to that source.
        /// </summary>
        private void tabControl_VisibleChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                Cursor crs = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                Application.DoEvents();

                String tabText = (sender as XtraTabPage).Text;
                dataSurceGroupControl.Text = tabText;
                exportBarButtonItem.Caption = "Export " + tabText;
                int visibleIndex = mainXtraTabControl.TabPages.IndexOf(sender as XtraTabPage);
                this.visibleIndex = visibleIndex;
                formatChanged();

                bindOptionsToGrids(visibleIndex);

                Cursor.Current = crs;
            }
        }
        /// <summary>
        /// Flips the data panel through showHideData on every visibility change of the regex page.
        /// </summary>
        private void regexXtraTabPage_VisibleChanged(object sender, EventArgs e)
        {
            if (formatXtraTabControl.SelectedTabPage == regexXtraTabPage)
            {
                showHideData();
            }
            else
            {
                showHideData();
            }
        }

        /// <summary>
        /// Paints preview cells. If the output has subfields and its field count equals the column
        /// count, column index i is output field i, and columns that are not SubFormattedField are
        /// drawn bold. In a filtered grid, a column that passes isColumnSelected is tinted green.
        /// If that column's word replacements are the filtered ones and the cell holds the filter
        /// word as a whole word, the cell is drawn by hand.
        /// </summary>
        private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle != int.MinValue)
            {
                if (Project.SourceAt(VisibleIndex).getDataFormatter().OutputContainsSubfields())
                {
                    if (Project.SourceAt(VisibleIndex).getDataFormatter().OutputFieldsList.RecordCount == (sender as GridViewAdapter).Columns.Count)
                    {
                        if (!(Project.SourceAt(VisibleIndex).getDataFormatter().OutputFieldsList[e.Column.AbsoluteIndex] is SubFormattedField))
                        {
                            // means that field contains subfields,and this is the mzin field. Make it bold
                            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        }
                    }
                }
                
                ColumnGridView gridView = sender as ColumnGridView;
                FieldFormatMapper mapperToCheck = ActiveFieldsItselfFieldFormatMappersList[e.Column.FieldName];
                if (gridView != null && !String.IsNullOrEmpty(gridView.ActiveFilterString)
                    && isColumnSelected(e.Column.FieldName, mapperToCheck))
                {
                    if (ActiveFieldFormatMapper != null && ActiveFieldFormatMappersList != null && mapperToCheck != null)
                    {
                        e.Appearance.BackColor = Color.LightGreen;
                        e.Appearance.ForeColor = Color.DarkGreen;
                    }

                    // mapperToCheck cannot be null here, because isColumnSelected returns false
                    // for a null mapper.
                    if (mapperToCheck.WordReplacements == FilteredWordReplacements)
                    {
                        object cellValueObj = gridView.GetRowCellValue(e.RowHandle, e.Column);
                        // The cell is lower-cased here and the filter in
                        // containsFilterValueAsWholeWord, so matching ignores case, and the drawn
                        // pieces are the lower-case text.
                        String cellValue = ((cellValueObj != null) ? cellValueObj.ToString() : "").ToLower();
                        int start, end;
                        String text, textBefore, textAfter;
                        if (containsFilterValueAsWholeWord(cellValue, out start, out end, out text, out textBefore, out textAfter))
                        {
                            e.Appearance.ForeColor = Color.DarkBlue;
                            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                            Brush backgroundBrush = new SolidBrush(Color.LightGreen);
                            Brush highlightBrush = new SolidBrush(Color.DarkOrange);
                            Rectangle cellBoundsRectangle = e.Bounds;
                            // Bounds grow one pixel on each side (x-1, y-1, width+2, height+2) so
                            // the raised border and green fill cover the grid lines, then shrink
                            // back by one pixel for the text.
                            cellBoundsRectangle.Location = new Point(cellBoundsRectangle.Location.X - 1, cellBoundsRectangle.Location.Y - 1);
                            cellBoundsRectangle.Width = cellBoundsRectangle.Width + 2;
                            cellBoundsRectangle.Height = cellBoundsRectangle.Height + 2;
                            ControlPaint.DrawBorder3D(e.Graphics, cellBoundsRectangle, Border3DStyle.RaisedInner);
                            e.Graphics.FillRectangle(backgroundBrush, cellBoundsRectangle);
                            cellBoundsRectangle.Inflate(-1, -1);
                            // Zero width when there is no text before the match, so the orange
                            // block then starts at the left edge.
                            Rectangle textRectangle = new Rectangle(cellBoundsRectangle.Location, new Size(0, cellBoundsRectangle.Height));

                            if (textBefore.Length > 0)
                            {
                                SizeF textBeforeSize = e.Graphics.MeasureString(textBefore, e.Appearance.Font);
                                textRectangle = new Rectangle(cellBoundsRectangle.Location, new Size(Convert.ToInt32(textBeforeSize.Width), cellBoundsRectangle.Height));
                                e.Graphics.FillRectangle(backgroundBrush, textRectangle);
                                e.Appearance.DrawString(e.Cache, textBefore, textRectangle);
                            }

                            SizeF highlightTextsize = e.Graphics.MeasureString(text, e.Appearance.Font);
                            // Starts right after the text before the match; widths come from
                            // MeasureString rounded by Convert.ToInt32, so a 30.6-pixel prefix
                            // puts the highlight 31 pixels in.
                            Rectangle highlightRectangle = new Rectangle(new Point(cellBoundsRectangle.Left + textRectangle.Width, cellBoundsRectangle.Top), new Size(Convert.ToInt32(highlightTextsize.Width), cellBoundsRectangle.Height));
                            e.Graphics.FillRectangle(highlightBrush, highlightRectangle);
                            e.Appearance.DrawString(e.Cache, text, highlightRectangle);

                            if (textAfter.Length > 0)
                            {
                                SizeF textAftersize = e.Graphics.MeasureString(textAfter, e.Appearance.Font);
                                Rectangle afterTextRectangle = new Rectangle(new Point(highlightRectangle.Left + highlightRectangle.Width, cellBoundsRectangle.Top), new Size(Convert.ToInt32(textAftersize.Width), cellBoundsRectangle.Height));
                                e.Graphics.FillRectangle(backgroundBrush, afterTextRectangle);
                                e.Appearance.DrawString(e.Cache, textAfter, afterTextRectangle);
                            }
                            // Marks the cell as drawn so the grid does not paint its default text
                            // over the pieces.
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only whitespace counts as a word boundary, so punctuation next to a match makes it not
        /// whole.
        /// </summary>
        private bool isWordSeparator(char ch)
        {
            bool wordSeparator = Char.IsWhiteSpace(ch);
            return wordSeparator;
        }

        /// <summary>
        /// Checks only the first occurrence of the filter word. With "big red car" and filter red:
        /// start is 4, the space before it gives textBefore "big ", end is 4+3-1 = 6, and the space
        /// at 7 gives textAfter " car", so the result is true. With "bored car", the match at 2
        /// follows 'o', so the result is false.
        /// </summary>
        private bool containsFilterValueAsWholeWord(String cellValue, out int start, out int end, out String text, out String textBefore, out String textAfter)
        {
            start = 0;
            end = 0;
            textBefore = "";
            textAfter = "";
            text = FilterFromWordReplacements.ToLower();
            bool contains = false;
            if (cellValue.Contains(text))
            {
                contains = true;
                start = cellValue.IndexOf(text);
                if (start > 0) // otherwise we are at the beginning anyway
                {
                    if (!isWordSeparator(cellValue[start - 1]))
                    {
                        contains = false;
                    }
                    else
                    {
                        textBefore = cellValue.Substring(0, start);
                    }
                }
                end = start + text.Length - 1; // minus 1 is required to get the last character of the filter
                // A match ending on the last character needs no check after it, just as start 0
                // needs none before it.
                if (end < cellValue.Length - 1)
                {
                    if (!isWordSeparator(cellValue[end + 1]))
                    {
                        contains = false;
                    }
                    else
                    {
                        textAfter = cellValue.Substring(end + 1);
                    }
                }
            }
            return contains;
        }

        #region GridViewEvents
        /// <summary>
        /// Entering an option grid makes its level active. The fields and regex grids use their
        /// focused row; the data-source and project grids use their first mapper.
        /// </summary>
        private void fieldsGridControl_Enter(object sender, EventArgs e)
        {
            fieldsGridViewFocusChanged();
        }

        private void regexGridControl_Enter(object sender, EventArgs e)
        {
            regexGridViewFocusChanged();
        }

        private void dataSourceGridControl_Enter(object sender, EventArgs e)
        {
            dataSourceChanged();
        }

        private void projectGridControl_Enter(object sender, EventArgs e)
        {
            projectChanged();
        }

        /// <summary>
        /// CellValueChanging fires while the edit is still in progress, so the value is written
        /// into the mapper list at once and the preview rebuild is forced.
        /// </summary>
        private void fieldsGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList.SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            bool forced = true;
            fieldsGridViewFocusChanged(forced);
        }

        /// <summary>
        /// The view row is mapped to its data-source row before writing, as in
        /// regexGridViewFocusChanged.
        /// </summary>
        private void regexGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            int iDataSourceRowHandle = regexGridView.GetDataRowHandleByGroupRowHandle(e.RowHandle);
            Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList.SetData(e.Value, iDataSourceRowHandle, e.Column.ColumnHandle);
            regexGridViewFocusChanged();
        }

        /// <summary>
        /// Data-source edits go to the source's table info and project edits to
        /// Project.FormatMappers; each then reselects its first mapper and reformats.
        /// </summary>
        private void dataSourceGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Project.SourceAt(visibleIndex).getTableInfo().SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            dataSourceChanged();
        }

        private void projectGridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            Project.FormatMappers.SetData(e.Value, e.RowHandle, e.Column.ColumnHandle);
            projectChanged();
        }

        /// <summary>
        /// LayoutChanged repaints the grid so the active-row colours from commondDrawCell follow
        /// the new focus.
        /// </summary>
        private void fieldsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            fieldsGridViewFocusChanged();
            fieldsGridView.LayoutChanged();
        }

        private void regexGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            regexGridViewFocusChanged();
            regexGridView.LayoutChanged();
        }

        /// <summary>
        /// Called by the regex editor on each change. The new steps go into column 6 of the focused
        /// data row, the column the regex grid keeps visible. RegexIsChanged is set only when the
        /// mapper has records, and the first record's parse message is shown if that record is a
        /// RegExField. A mapper without records clears the message.
        /// </summary>
        private void regexChanged(RegexSteps regexValue)
        {
            int iViewRow = regexGridView.FocusedRowHandle;
            if (iViewRow != Int32.MinValue)
            {
                int iDataSourceRowHandle = regexGridView.GetDataRowHandleByGroupRowHandle(iViewRow);

                if (Project.SourceAt(visibleIndex) != null)
                {
                    Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList.SetData(regexValue, iDataSourceRowHandle, 6);
                    FieldFormatMapper recordMapper = Project.SourceAt(VisibleIndex).getDataFormatter().FieldFormatMappersList[iDataSourceRowHandle];
                    if (recordMapper.RecordCount > 0)
                    {
                        RegExField regExField = recordMapper[0] as RegExField;
                        RegexIsChanged = true;
                        if (regExField != null)
                        {
                            showRegexParseErrorIfAny(regExField.ParsingErrorMessage);
                        }
                    }
                    else
                    {
                        showRegexParseErrorIfAny("");
                    }
                }
                formatChanged();
            }
            // Since the user is currently editing, do not refresh the gridViewData otherwise edit will end right away. ever key stroke.
            if (!(base.ActiveControl is TextBoxMaskBox))
            {
                regexGridView.RefreshData();
            }
        }

        /// <summary>
        /// Each option-grid painter passes the list its grid shows, so commondDrawCell can tell
        /// whether that grid holds the active mapper.
        /// </summary>
        private void projectGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            FieldFormatMappersList fieldFormatMappersList = Project.FormatMappers;
            commondDrawCell(sender, e, fieldFormatMappersList);
        }
        private void dataSourceGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (VisibleIndex >= 0)
            {
                FieldFormatMappersList fieldFormatMappersList = Project.SourceAt(VisibleIndex).getTableInfo();
                commondDrawCell(sender, e, fieldFormatMappersList);
            }
        }

        /// <summary>
        /// The designer also wires the regex grid to this painter, since it shows the same fields
        /// list.
        /// </summary>
        private void fieldsGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if (Project.SourceAt(visibleIndex) != null)
            {
                FieldFormatMappersList fieldFormatMappersList = Project.SourceAt(visibleIndex).getDataFormatter().FieldFormatMappersList;
                commondDrawCell(sender, e, fieldFormatMappersList);
            }
        }

        /// <summary>
        /// Tints only when this grid's list is the active one by reference. IsRowActive decides
        /// which rows count as active for the focused row. The focused row gets dark green with
        /// yellow bold text, and other active rows get light green.
        /// </summary>
        private void commondDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e, FieldFormatMappersList fieldFormatMappersList)
        {
            ColumnGridView gridView = sender as ColumnGridView;
            if (ActiveFieldFormatMappersList == fieldFormatMappersList)
            {
                if (fieldFormatMappersList.IsRowActive(e.RowHandle, gridView.FocusedRowHandle))
                {
                    if (gridView.FocusedRowHandle == e.RowHandle)
                    {
                        e.Appearance.BackColor = Color.DarkGreen;
                        e.Appearance.ForeColor = Color.Yellow;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    }
                    else
                    {
                        e.Appearance.BackColor = Color.LightGreen;
                        e.Appearance.ForeColor = Color.DarkGreen;
                    }
                }
            }
        }
        #endregion

        #region BarActions
        private void exportBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            export();
        }

        private void hideDataBarCheckItem_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            showHideData();
        }

        /// <summary>
        /// The dialog edits the formatter's output fields and calculated-fields manager modally.
        /// Afterwards the preview rebuild is forced, whatever the dialog result.
        /// </summary>
        private void mergeColumnsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Project != null)
            {
                DataFormatter dataFormatter = Project.SourceAt(VisibleIndex).getDataFormatter();
                MergedColumnsManagerForm form = new MergedColumnsManagerForm(dataFormatter.OutputFieldsList);
                form.CalculatedFieldsManager = dataFormatter.CalculatedFieldsManager;
                form.ShowDialog(this);
                
                formatChanged(false, false, true);
            }
        }
        #endregion

        /// <summary>
        /// Enables tab-switch handling once the control has loaded.
        /// </summary>
        private void FormatControl_Load(object sender, EventArgs e)
        {
            loaded = true;
        }

        private void FormatControl_Validating(object sender, CancelEventArgs e)
        {
        }
        #region Designer
        /// <summary>
        /// Disposes the designer container, which holds the bar manager and the other components
        /// created with it.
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
        /// Lays out the bar at the top, the description label, and a vertical split with the source
        /// tabs above and the Settings and Regular Expressions tabs below. All grid, bar and page
        /// event handlers of this class are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this.topBar = new DevExpress.XtraBars.Bar();
            this.exportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.hideDataBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.mergeColumnsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.mainSplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.mainXtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.formatXtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.normalFormatXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.bottomSplitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.fieldsOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.fieldsGridControl = new DevExpress.XtraGrid.GridControl();
            this.fieldsGridView = new ColumnGridView();
            this.gridSelectionControl1 = new ColumnLayout();
            this.repositoryItemCheckEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.dataSurceGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.dataSourceGridControl = new DevExpress.XtraGrid.GridControl();
            this.dataSourceGridView = new ColumnGridView();
            this.repositoryItemCheckEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.projectOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.projectGridControl = new DevExpress.XtraGrid.GridControl();
            this.projectGridView = new ColumnGridView();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.MergedFieldControl = new MergedFieldControl();
            this.regexXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.upgradeProductControl = new UpgradeNoticeControl();
            this.regExControl = new RecordEditorControl();
            this.regexFieldsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.regexGridControl = new DevExpress.XtraGrid.GridControl();
            this.regexGridView = new ColumnGridView();
            this.repositoryItemCheckEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.regexSplitterControl = new DevExpress.XtraEditors.SplitterControl();
            this.parseErrorGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.parseErrorMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.descriptionLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainerControl)).BeginInit();
            this.mainSplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainXtraTabControl)).BeginInit();
            this.mainXtraTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatXtraTabControl)).BeginInit();
            this.formatXtraTabControl.SuspendLayout();
            this.normalFormatXtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bottomSplitContainerControl)).BeginInit();
            this.bottomSplitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsOptionsGroupControl)).BeginInit();
            this.fieldsOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSurceGroupControl)).BeginInit();
            this.dataSurceGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectOptionsGroupControl)).BeginInit();
            this.projectOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.projectGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.regexXtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regexFieldsGroupControl)).BeginInit();
            this.regexFieldsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.regexGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.regexGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.parseErrorGroupControl)).BeginInit();
            this.parseErrorGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.parseErrorMemoEdit.Properties)).BeginInit();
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
            this.exportBarButtonItem,
            this.hideDataBarCheckItem,
            this.mergeColumnsBarButtonItem});
            this.BarManager.MaxItemId = 11;
            // 
            // topBar
            // 
            this.topBar.BarName = "Actions";
            this.topBar.DockCol = 0;
            this.topBar.DockRow = 0;
            this.topBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.topBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.exportBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.hideDataBarCheckItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.mergeColumnsBarButtonItem)});
            this.topBar.OptionsBar.AllowRename = true;
            this.topBar.OptionsBar.UseWholeRow = true;
            this.topBar.Text = "Actions";
            // 
            // exportBarButtonItem
            // 
            this.exportBarButtonItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.exportBarButtonItem.Caption = "Export Formatted data";
            this.exportBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("exportBarButtonItem.Glyph")));
            this.exportBarButtonItem.Hint = "Export Formatted data to file";
            this.exportBarButtonItem.Id = 1;
            this.exportBarButtonItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.exportBarButtonItem.ItemAppearance.Normal.Options.UseFont = true;
            this.exportBarButtonItem.Name = "exportBarButtonItem";
            this.exportBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.exportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.exportBarButtonItem_ItemClick);
            // 
            // hideDataBarCheckItem
            // 
            this.hideDataBarCheckItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.hideDataBarCheckItem.Caption = "Hide data";
            this.hideDataBarCheckItem.Checked = true;
            this.hideDataBarCheckItem.Glyph = ((System.Drawing.Image)(resources.GetObject("hideDataBarCheckItem.Glyph")));
            this.hideDataBarCheckItem.Id = 5;
            this.hideDataBarCheckItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.hideDataBarCheckItem.ItemAppearance.Normal.Options.UseFont = true;
            this.hideDataBarCheckItem.Name = "hideDataBarCheckItem";
            this.hideDataBarCheckItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.hideDataBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.hideDataBarCheckItem_CheckedChanged);
            // 
            // mergeColumnsBarButtonItem
            // 
            this.mergeColumnsBarButtonItem.Caption = "Merge Columns";
            this.mergeColumnsBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("mergeColumnsBarButtonItem.Glyph")));
            this.mergeColumnsBarButtonItem.Id = 10;
            this.mergeColumnsBarButtonItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 22F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.mergeColumnsBarButtonItem.ItemAppearance.Normal.Options.UseFont = true;
            this.mergeColumnsBarButtonItem.Name = "mergeColumnsBarButtonItem";
            this.mergeColumnsBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.mergeColumnsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mergeColumnsBarButtonItem_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(952, 49);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 676);
            this.barDockControlBottom.Size = new System.Drawing.Size(952, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 49);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 627);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(952, 49);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 627);
            // 
            // mainSplitContainerControl
            // 
            this.mainSplitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.mainSplitContainerControl.Horizontal = false;
            this.mainSplitContainerControl.Location = new System.Drawing.Point(0, 69);
            this.mainSplitContainerControl.Name = "mainSplitContainerControl";
            // 
            // mainSplitContainerControl.Panel1
            // 
            this.mainSplitContainerControl.Panel1.Controls.Add(this.mainXtraTabControl);
            this.mainSplitContainerControl.Panel1.Text = "Panel1";
            // 
            // mainSplitContainerControl.Panel2
            // 
            this.mainSplitContainerControl.Panel2.Controls.Add(this.formatXtraTabControl);
            this.mainSplitContainerControl.Panel2.Text = "Panel2";
            this.mainSplitContainerControl.Size = new System.Drawing.Size(952, 607);
            this.mainSplitContainerControl.SplitterPosition = 154;
            this.mainSplitContainerControl.TabIndex = 4;
            this.mainSplitContainerControl.Text = "splitContainerControl1";
            // 
            // mainXtraTabControl
            // 
            this.mainXtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainXtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.mainXtraTabControl.Name = "mainXtraTabControl";
            this.mainXtraTabControl.SelectedTabPage = this.xtraTabPage1;
            this.mainXtraTabControl.Size = new System.Drawing.Size(952, 154);
            this.mainXtraTabControl.TabIndex = 0;
            this.mainXtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(946, 126);
            this.xtraTabPage1.Text = "xtraTabPage1";
            // 
            // formatXtraTabControl
            // 
            this.formatXtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formatXtraTabControl.Location = new System.Drawing.Point(0, 0);
            this.formatXtraTabControl.Name = "formatXtraTabControl";
            this.formatXtraTabControl.SelectedTabPage = this.normalFormatXtraTabPage;
            this.formatXtraTabControl.Size = new System.Drawing.Size(952, 448);
            this.formatXtraTabControl.TabIndex = 1;
            this.formatXtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.normalFormatXtraTabPage,
            this.regexXtraTabPage});
            // 
            // normalFormatXtraTabPage
            // 
            this.normalFormatXtraTabPage.Controls.Add(this.bottomSplitContainerControl);
            this.normalFormatXtraTabPage.Name = "normalFormatXtraTabPage";
            this.normalFormatXtraTabPage.Size = new System.Drawing.Size(946, 420);
            this.normalFormatXtraTabPage.Text = "Settings";
            // 
            // bottomSplitContainerControl
            // 
            this.bottomSplitContainerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomSplitContainerControl.Location = new System.Drawing.Point(0, 0);
            this.bottomSplitContainerControl.Name = "bottomSplitContainerControl";
            // 
            // bottomSplitContainerControl.Panel1
            // 
            this.bottomSplitContainerControl.Panel1.Controls.Add(this.fieldsOptionsGroupControl);
            this.bottomSplitContainerControl.Panel1.Controls.Add(this.dataSurceGroupControl);
            this.bottomSplitContainerControl.Panel1.Controls.Add(this.projectOptionsGroupControl);
            this.bottomSplitContainerControl.Panel1.Text = "Panel1";
            // 
            // bottomSplitContainerControl.Panel2
            // 
            this.bottomSplitContainerControl.Panel2.Controls.Add(this.MergedFieldControl);
            this.bottomSplitContainerControl.Panel2.Text = "Panel2";
            this.bottomSplitContainerControl.Size = new System.Drawing.Size(946, 420);
            this.bottomSplitContainerControl.SplitterPosition = 552;
            this.bottomSplitContainerControl.TabIndex = 0;
            this.bottomSplitContainerControl.Text = "splitContainerControl2";
            // 
            // fieldsOptionsGroupControl
            // 
            this.fieldsOptionsGroupControl.Controls.Add(this.fieldsGridControl);
            this.fieldsOptionsGroupControl.Controls.Add(this.gridSelectionControl1);
            this.fieldsOptionsGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldsOptionsGroupControl.Location = new System.Drawing.Point(0, 132);
            this.fieldsOptionsGroupControl.Name = "fieldsOptionsGroupControl";
            this.fieldsOptionsGroupControl.Size = new System.Drawing.Size(552, 288);
            this.fieldsOptionsGroupControl.TabIndex = 6;
            this.fieldsOptionsGroupControl.Text = "Fields Options";
            // 
            // fieldsGridControl
            // 
            this.fieldsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Level1";
            this.fieldsGridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.fieldsGridControl.Location = new System.Drawing.Point(2, 21);
            this.fieldsGridControl.MainView = this.fieldsGridView;
            this.fieldsGridControl.Name = "fieldsGridControl";
            this.fieldsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit3});
            this.fieldsGridControl.Size = new System.Drawing.Size(548, 190);
            this.fieldsGridControl.TabIndex = 2;
            this.fieldsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.fieldsGridView});
            this.fieldsGridControl.Enter += new System.EventHandler(this.fieldsGridControl_Enter);
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.GridControl = this.fieldsGridControl;
            this.fieldsGridView.Export(this.gridSelectionControl1);
            this.fieldsGridView.Name = "fieldsGridView";
            this.fieldsGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.fieldsGridView.OptionsView.ShowColumnHeaders = false;
            this.fieldsGridView.OptionsView.ShowGroupPanel = false;
            this.fieldsGridView.OptionsView.ShowIndicator = false;
            this.fieldsGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.fieldsGridView_CustomDrawCell);
            this.fieldsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.fieldsGridView_FocusedRowChanged);
            this.fieldsGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.fieldsGridView_CellValueChanging);
            // 
            // gridSelectionControl1
            // 
            this.gridSelectionControl1.ColumnsMapper = ((System.Collections.Generic.List<int>)(resources.GetObject("gridSelectionControl1.ColumnsMapper")));
            this.gridSelectionControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gridSelectionControl1.FilteredGridView = this.fieldsGridView;
            this.gridSelectionControl1.Location = new System.Drawing.Point(2, 211);
            this.gridSelectionControl1.Name = "gridSelectionControl1";
            this.gridSelectionControl1.Size = new System.Drawing.Size(548, 75);
            this.gridSelectionControl1.TabIndex = 3;
            // 
            // repositoryItemCheckEdit3
            // 
            this.repositoryItemCheckEdit3.AutoHeight = false;
            this.repositoryItemCheckEdit3.Name = "repositoryItemCheckEdit3";
            // 
            // dataSurceGroupControl
            // 
            this.dataSurceGroupControl.Controls.Add(this.dataSourceGridControl);
            this.dataSurceGroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataSurceGroupControl.Location = new System.Drawing.Point(0, 86);
            this.dataSurceGroupControl.Name = "dataSurceGroupControl";
            this.dataSurceGroupControl.Size = new System.Drawing.Size(552, 46);
            this.dataSurceGroupControl.TabIndex = 5;
            this.dataSurceGroupControl.Text = "Data Source Options";
            // 
            // dataSourceGridControl
            // 
            this.dataSourceGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataSourceGridControl.Location = new System.Drawing.Point(2, 21);
            this.dataSourceGridControl.MainView = this.dataSourceGridView;
            this.dataSourceGridControl.Name = "dataSourceGridControl";
            this.dataSourceGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit2});
            this.dataSourceGridControl.Size = new System.Drawing.Size(548, 23);
            this.dataSourceGridControl.TabIndex = 1;
            this.dataSourceGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dataSourceGridView});
            this.dataSourceGridControl.Enter += new System.EventHandler(this.dataSourceGridControl_Enter);
            // 
            // dataSourceGridView
            // 
            this.dataSourceGridView.GridControl = this.dataSourceGridControl;
            this.dataSourceGridView.Export(null);
            this.dataSourceGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.dataSourceGridView.Name = "dataSourceGridView";
            this.dataSourceGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.dataSourceGridView.OptionsView.ShowColumnHeaders = false;
            this.dataSourceGridView.OptionsView.ShowGroupPanel = false;
            this.dataSourceGridView.OptionsView.ShowIndicator = false;
            this.dataSourceGridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.dataSourceGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.dataSourceGridView_CustomDrawCell);
            this.dataSourceGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.dataSourceGridView_CellValueChanging);
            // 
            // repositoryItemCheckEdit2
            // 
            this.repositoryItemCheckEdit2.AutoHeight = false;
            this.repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // projectOptionsGroupControl
            // 
            this.projectOptionsGroupControl.Controls.Add(this.projectGridControl);
            this.projectOptionsGroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectOptionsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.projectOptionsGroupControl.Name = "projectOptionsGroupControl";
            this.projectOptionsGroupControl.Size = new System.Drawing.Size(552, 86);
            this.projectOptionsGroupControl.TabIndex = 4;
            this.projectOptionsGroupControl.Text = "Use Common Settings";
            // 
            // projectGridControl
            // 
            this.projectGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectGridControl.Location = new System.Drawing.Point(2, 21);
            this.projectGridControl.MainView = this.projectGridView;
            this.projectGridControl.Name = "projectGridControl";
            this.projectGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.projectGridControl.Size = new System.Drawing.Size(548, 63);
            this.projectGridControl.TabIndex = 0;
            this.projectGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.projectGridView});
            this.projectGridControl.Enter += new System.EventHandler(this.projectGridControl_Enter);
            // 
            // projectGridView
            // 
            this.projectGridView.Appearance.HeaderPanel.Options.UseTextOptions = true;
            this.projectGridView.Appearance.HeaderPanel.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.projectGridView.ColumnPanelRowHeight = 40;
            this.projectGridView.GridControl = this.projectGridControl;
            this.projectGridView.Export(null);
            this.projectGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.projectGridView.Name = "projectGridView";
            this.projectGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.projectGridView.OptionsView.ShowGroupPanel = false;
            this.projectGridView.OptionsView.ShowIndicator = false;
            this.projectGridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.projectGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.projectGridView_CustomDrawCell);
            this.projectGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.projectGridView_CellValueChanging);
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // MergedFieldControl
            // 
            this.MergedFieldControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MergedFieldControl.FieldFormatMapper = null;
            this.MergedFieldControl.FilterChanged = null;
            this.MergedFieldControl.Location = new System.Drawing.Point(0, 0);
            this.MergedFieldControl.Name = "MergedFieldControl";
            this.MergedFieldControl.Project = null;
            this.MergedFieldControl.Size = new System.Drawing.Size(389, 420);
            this.MergedFieldControl.TabIndex = 0;
            // 
            // regexXtraTabPage
            // 
            this.regexXtraTabPage.Controls.Add(this.upgradeProductControl);
            this.regexXtraTabPage.Controls.Add(this.regExControl);
            this.regexXtraTabPage.Controls.Add(this.regexFieldsGroupControl);
            this.regexXtraTabPage.Name = "regexXtraTabPage";
            this.regexXtraTabPage.Size = new System.Drawing.Size(946, 424);
            this.regexXtraTabPage.Text = "Regular Expressions";
            this.regexXtraTabPage.VisibleChanged += new System.EventHandler(this.regexXtraTabPage_VisibleChanged);
            // 
            // upgradeProductControl
            // 
            this.upgradeProductControl.Location = new System.Drawing.Point(148, 70);
            this.upgradeProductControl.Name = "upgradeProductControl";
            this.upgradeProductControl.Size = new System.Drawing.Size(262, 273);
            this.upgradeProductControl.TabIndex = 2;
            // 
            // regExControl
            // 
            this.regExControl.SelectedEntry = null;
            this.regExControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regExControl.Location = new System.Drawing.Point(227, 0);
            this.regExControl.Name = "regExControl";
            this.regExControl.ChangeHandler = null;
            this.regExControl.Options = null;
            this.regExControl.CurrentCatalog = null;
            this.regExControl.Size = new System.Drawing.Size(720, 426);
            this.regExControl.TabIndex = 1;
            // 
            // regexFieldsGroupControl
            // 
            this.regexFieldsGroupControl.Controls.Add(this.regexGridControl);
            this.regexFieldsGroupControl.Controls.Add(this.regexSplitterControl);
            this.regexFieldsGroupControl.Controls.Add(this.parseErrorGroupControl);
            this.regexFieldsGroupControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.regexFieldsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.regexFieldsGroupControl.Name = "regexFieldsGroupControl";
            this.regexFieldsGroupControl.Size = new System.Drawing.Size(227, 426);
            this.regexFieldsGroupControl.TabIndex = 0;
            this.regexFieldsGroupControl.Text = "Fields";
            // 
            // regexGridControl
            // 
            this.regexGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regexGridControl.Location = new System.Drawing.Point(2, 22);
            this.regexGridControl.MainView = this.regexGridView;
            this.regexGridControl.Name = "regexGridControl";
            this.regexGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit4});
            this.regexGridControl.Size = new System.Drawing.Size(223, 302);
            this.regexGridControl.TabIndex = 3;
            this.regexGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.regexGridView});
            this.regexGridControl.Enter += new System.EventHandler(this.regexGridControl_Enter);
            // 
            // regexGridView
            // 
            this.regexGridView.GridControl = this.regexGridControl;
            this.regexGridView.Export(null);
            this.regexGridView.Name = "regexGridView";
            this.regexGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.regexGridView.OptionsView.ShowGroupPanel = false;
            this.regexGridView.OptionsView.ShowIndicator = false;
            this.regexGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.fieldsGridView_CustomDrawCell);
            this.regexGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.regexGridView_FocusedRowChanged);
            this.regexGridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.regexGridView_CellValueChanging);
            // 
            // repositoryItemCheckEdit4
            // 
            this.repositoryItemCheckEdit4.AutoHeight = false;
            this.repositoryItemCheckEdit4.Name = "repositoryItemCheckEdit4";
            // 
            // regexSplitterControl
            // 
            this.regexSplitterControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.regexSplitterControl.Location = new System.Drawing.Point(2, 324);
            this.regexSplitterControl.Name = "regexSplitterControl";
            this.regexSplitterControl.Size = new System.Drawing.Size(223, 5);
            this.regexSplitterControl.TabIndex = 6;
            this.regexSplitterControl.TabStop = false;
            // 
            // parseErrorGroupControl
            // 
            this.parseErrorGroupControl.Controls.Add(this.parseErrorMemoEdit);
            this.parseErrorGroupControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.parseErrorGroupControl.Location = new System.Drawing.Point(2, 330);
            this.parseErrorGroupControl.Name = "parseErrorGroupControl";
            this.parseErrorGroupControl.Size = new System.Drawing.Size(223, 94);
            this.parseErrorGroupControl.TabIndex = 4;
            this.parseErrorGroupControl.Text = "Error messages";
            // 
            // parseErrorMemoEdit
            // 
            this.parseErrorMemoEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parseErrorMemoEdit.EditValue = "";
            this.parseErrorMemoEdit.Location = new System.Drawing.Point(2, 22);
            this.parseErrorMemoEdit.Name = "parseErrorMemoEdit";
            this.parseErrorMemoEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.parseErrorMemoEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Red;
            this.parseErrorMemoEdit.Properties.Appearance.Options.UseFont = true;
            this.parseErrorMemoEdit.Properties.Appearance.Options.UseForeColor = true;
            this.parseErrorMemoEdit.Size = new System.Drawing.Size(219, 70);
            this.parseErrorMemoEdit.TabIndex = 0;
            // 
            // descriptionLabelControl
            // 
            this.descriptionLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.descriptionLabelControl.Appearance.ForeColor = System.Drawing.Color.Green;
            this.descriptionLabelControl.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("descriptionLabelControl.Appearance.Image")));
            this.descriptionLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.descriptionLabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.descriptionLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.descriptionLabelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.descriptionLabelControl.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftTop;
            this.descriptionLabelControl.Location = new System.Drawing.Point(0, 49);
            this.descriptionLabelControl.Name = "descriptionLabelControl";
            this.descriptionLabelControl.Size = new System.Drawing.Size(952, 20);
            this.descriptionLabelControl.TabIndex = 9;
            this.descriptionLabelControl.Text = "This tab allows you to find and replace keywords, extract keywords to new fields," +
    " and extract numerically formatted data into new fields.";

            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "datamatchhelp.chm";
            // 
            // FormatControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainerControl);
            this.Controls.Add(this.descriptionLabelControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FormatControl";
            this.Size = new System.Drawing.Size(952, 676);
            this.Load += new System.EventHandler(this.FormatControl_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.FormatControl_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainerControl)).EndInit();
            this.mainSplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainXtraTabControl)).EndInit();
            this.mainXtraTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formatXtraTabControl)).EndInit();
            this.formatXtraTabControl.ResumeLayout(false);
            this.normalFormatXtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bottomSplitContainerControl)).EndInit();
            this.bottomSplitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fieldsOptionsGroupControl)).EndInit();
            this.fieldsOptionsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSurceGroupControl)).EndInit();
            this.dataSurceGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSourceGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectOptionsGroupControl)).EndInit();
            this.projectOptionsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.projectGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.projectGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.regexXtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.regexFieldsGroupControl)).EndInit();
            this.regexFieldsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.regexGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.regexGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.parseErrorGroupControl)).EndInit();
            this.parseErrorGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.parseErrorMemoEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
