/*
 * Runs a duplicate search over the current project's data and shows its results in tabbed
 * DevExpress grids, with editing, filtering, merging and rule tools. SetProject has to come first:
 * it builds the duplicates view, and StartSession does nothing without a project. StartSession
 * throws away any earlier DuplicateFinder and builds a new one. It then runs reading,
 * recalculation and duplicate finding on the UI thread. The finder's progress events drive the
 * progress page. ShowResults then binds the pages, merge, rules, groups, duplicates and statistics
 * grids. The project, session, selection, statisticsSource and the progress stage counters are
 * shared across the handlers. Toolbar and cell-edit handlers push changes into the session,
 * catalog or navigator, then rebuild or refresh the affected grids.
 */
namespace Analysis
{
    using App.Core;
    using App.Data;
    using App.Editors;
    using App.Grid;
    using ColumnMapping;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraTab;
    using Dialogs;
    using Matching;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// One control hosts the progress page, the results tabs (groups, duplicates, statistics), the
    /// merge list and the rule editor. The panels, buttons and grids are all built in
    /// InitializeComponent. Result grids are bound only after a search finishes.
    /// </summary>
    public class AnalysisWorkspace : XtraUserControl
    {
        /// <summary>
        /// Scoring stage counter. OnScoreProgress raises it each time a reported percent falls
        /// below the previous one. UpdateElapsed reads it to weight the remaining-time estimate.
        /// </summary>
        private int progressStage;
        /// <summary>
        /// Last percent reported by the finder. StartSession sets it to 100 after reading, so the
        /// first score report below 100 opens stage 1.
        /// </summary>
        private int stagePercent;
        /// <summary>
        /// BindPages binds the pages grid only while this is null. StartSession clears it before
        /// reading so the page list gets bound for the new search.
        /// </summary>
        private App.Index.GridDataSource pagesSource;
        /// <summary>
        /// Provider handed to StartSession. ShowResults attaches the finished session to it, but
        /// only when the summary has at least one group.
        /// </summary>
        private DataProvider dataProvider;
        /// <summary>
        /// Statistics wrapper over the session, created by BindStatisticsGrid. Its offset
        /// properties pick the editable and highlighted columns, and OnExportClick exports it
        /// directly.
        /// </summary>
        private App.Editors.GridDataSource statisticsSource;
        /// <summary>
        /// Built from the project's resources by BuildDuplicatesView. It stays null until a project
        /// is set, which is why ClearAllGrids and OnDuplicatesPageVisibleChanged test it.
        /// </summary>
        private GridViewAdapter duplicatesView;
        private GridControl duplicatesGrid;
        private ProjectDocument project;
        /// <summary>
        /// Current search. StartSession disposes and replaces it, and most handlers show a message
        /// instead of acting when it is null.
        /// </summary>
        private DuplicateFinder session;
        /// <summary>
        /// Rows of the group focused in the upper groups grid. ShowSelectedGroup replaces it, and
        /// the group-rows grid, its edit handler and its drawing read from it.
        /// </summary>
        private DataRowSet selection;
        /// <summary>
        /// Set when a search starts. UpdateElapsed measures elapsed and remaining time from it.
        /// </summary>
        private DateTime startTime;
        /// <summary>
        /// Invoked by ShowResults with a statistics data source, but only when the search was not
        /// cancelled.
        /// </summary>
        public ReportRequestHandler ReportRequested;
        /// <summary>
        /// Invoked at the end of ShowResults whether or not the search was cancelled.
        /// </summary>
        private SessionReadyHandler sessionReady;
        /// <summary>
        /// Invoked after OnApplyRulesClick has applied the rules and rebuilt the result grids.
        /// </summary>
        public CompletedHandler Completed;
        private IContainer components;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private XtraTabControl mainTabs;
        private XtraTabPage progressPage;
        private XtraTabPage resultsPage;
        private PanelControl progressPanel;
        private ProgressBarControl progressBar;
        private LabelControl stageLabel;
        private LabelControl readCountLabel;
        private GridControl pagesGrid;
        private GridViewAdapter pagesView;
        private GridControl groupRowsGrid;
        private GridViewAdapter groupRowsView;
        /// <summary>
        /// Public so the host can reach it. SetBarController swaps its controller.
        /// </summary>
        public BarManager BarManager;
        private GridControl groupsGrid;
        private GridViewAdapter groupsView;
        private XtraTabControl resultsTabs;
        private XtraTabPage groupsPage;
        private XtraTabPage duplicatesPage;
        private SplitterControl groupsSplitter;
        private XtraTabPage statisticsPage;
        private GridControl statisticsGrid;
        private GridViewAdapter statisticsView;
        private LabelControl elapsedLabel;
        private BarButtonItem exportButton;
        /// <summary>
        /// A check button, not a click handler. OnScoreProgress polls its Checked state between
        /// progress reports to request cancellation.
        /// </summary>
        private CheckButton cancelButton;
        private BarButtonItem resetButton;
        private BarButtonItem primaryFilterButton;
        private BarButtonItem selectionButton;
        private LabelControl infoLabel;
        private BarButtonItem variantFilterButton;
        private ToolTipController toolTipController;
        /// <summary>
        /// MainBar and ToolBar are public and are styled in the constructor through
        /// BarLayoutHelper.
        /// </summary>
        public Bar MainBar;
        public Bar ToolBar;
        private BarButtonItem secondaryFilterButton;
        private XtraTabPage mergePage;
        private GridControl mergeGrid;
        private GridViewAdapter mergeView;
        private PanelControl mergeSidePanel;
        private SimpleButton mergeMoveDownButton;
        private SimpleButton mergeMoveUpButton;
        private PanelControl mergeTopPanel;
        private CheckEdit mergeEnabledCheck;
        private LabelControl remainingLabel;
        private PanelControl legendPanel;
        private CheckEdit allowExportCheck;
        private CheckEdit showSummaryCheck;
        private BarButtonItem settingsButton;
        private PanelControl mergeProgressPanel;
        /// <summary>
        /// Wired to OnMergeCancelChanged, the same handler as rulesCancelButton, so either button
        /// stops the navigator's work.
        /// </summary>
        private CheckButton mergeCancelButton;
        private LabelControl mergeElapsedLabel;
        private ProgressBarControl mergeProgressBar;
        private System.Windows.Forms.Label mergeBusyLabel;
        private LabelControl sourcesLabel;
        private BarButtonItem columnFilterButton;
        /// <summary>
        /// Column chooser strip under the duplicates grid. BuildDuplicatesView rebinds it to each
        /// newly created view.
        /// </summary>
        private ColumnLayout duplicatesLayout;
        private XtraTabPage rulesPage;
        private PanelControl rulesTopPanel;
        private GridControl rulesGrid;
        private GridViewAdapter rulesView;
        private SimpleButton applyRulesButton;
        private PanelControl rulesProgressPanel;
        private CheckButton rulesCancelButton;
        private LabelControl rulesElapsedLabel;
        private ProgressBarControl rulesProgressBar;
        private CheckEdit showTargetCheck;
        private PanelControl rulesPanel;
        private PanelControl rulesSidePanel;
        private SimpleButton rulesMoveDownButton;
        private SimpleButton rulesMoveUpButton;
        private SimpleButton mergeButton;
        private LabelControl rulesLabel;
        private ColumnLayout rulesLayout;
        private System.Windows.Forms.Panel bestValueSwatch;
        private LabelControl changedValueLabel;
        private LabelControl bestValueLabel;
        private System.Windows.Forms.Panel changedValueSwatch;
        private PanelControl legendKeyPanel;
        /// <summary>
        /// Fires every 1000 ms on a thread-pool thread, so UpdateElapsed marshals to the UI thread.
        /// While the search runs on the UI thread, those calls are serviced only when a progress
        /// handler pumps messages with Application.DoEvents.
        /// </summary>
        private System.Timers.Timer elapsedTimer = new System.Timers.Timer(1000d);
        /// <summary>
        /// Highlight colours for a group's best value. The changed-value pair below marks edited
        /// cells. DrawResultCell uses both pairs, and the constructor copies the back colours into
        /// the legend swatches.
        /// </summary>
        private readonly Color bestValueBackColor = Color.FromArgb(7, 151, 255);
        private readonly Color bestValueForeColor = Color.FromArgb(255, 240, 237);
        private readonly Color changedBackColor = Color.FromArgb(255, 77, 12);
        private readonly Color changedForeColor = Color.FromArgb(209, 223, 255);

        /// <summary>
        /// Builds the designer layout first, because every control field used below is created
        /// there.
        /// </summary>
        public AnalysisWorkspace()
        {
            InitializeComponent();
            // In an unregistered copy, export is switched off and the first tooltip item of the
            // export button gets a note appended. OnExportClick is reached only through that
            // button.
            if (!ApplicationState.IsRegistered)
            {
                exportButton.Enabled = false;
                (exportButton.SuperTip.Items[0] as ToolTipItem).Text += " (disabled in evaluation version)";
            }
            // The best/changed key stays hidden until rules are applied or a merge runs.
            // OnResetClick hides it again.
            legendKeyPanel.Visible = false;
            bestValueSwatch.BackColor = bestValueBackColor;
            changedValueSwatch.BackColor = changedBackColor;
            BarLayoutHelper.Apply(ToolBar);
            BarLayoutHelper.Apply(MainBar);
            // The timer stays off until StartSession turns it on. The Elapsed handler is attached
            // once here, so repeated searches do not stack subscriptions.
            elapsedTimer.Enabled = false;
            elapsedTimer.Elapsed += OnTimerElapsed;
        }

        /// <summary>
        /// Static, so every instance shares one rule palette. The static ApplyRuleStyle and the
        /// rules grid drawing both read from it.
        /// </summary>
        private static HighlightRules highlightRules = new HighlightRules();

        /// <summary>
        /// Message shown by toolbar handlers that need a session when none exists yet.
        /// </summary>
        private string GetNoSessionText()
        {
            return UiText.NoSessionMessage();
        }

        public ProjectDocument GetProject()
        {
            return project;
        }

        /// <summary>
        /// A non-null project triggers a new duplicates view and a fresh read of the option
        /// checkboxes from the project. Passing null only clears the field, and the previous view
        /// stays on the duplicates page.
        /// </summary>
        public void SetProject(ProjectDocument value)
        {
            project = value;
            if (project != null)
            {
                BuildDuplicatesView();
                SyncOptionChecks();
            }
        }

        /// <summary>
        /// When assigning Checked actually changes a box, its CheckedChanged handler writes the
        /// value back into the project or navigator. Setting showSummaryCheck also updates whether
        /// allowExportCheck is enabled.
        /// </summary>
        private void SyncOptionChecks()
        {
            if (GetProject() != null)
            {
                mergeEnabledCheck.Checked = project.Navigator().IsEnabled();
                showSummaryCheck.Checked = project.ShowSummary;
                allowExportCheck.Checked = project.AllowExport;
            }
        }

        public DuplicateFinder GetSession()
        {
            return session;
        }

        /// <summary>
        /// Only stores the reference. StartSession is the place that disposes the previous finder
        /// before creating another.
        /// </summary>
        public void SetSession(DuplicateFinder value)
        {
            session = value;
        }

        public DataRowSet GetSelection()
        {
            return selection;
        }

        public void SetSelection(DataRowSet value)
        {
            selection = value;
        }

        public void SetBarController(BarAndDockingController controller)
        {
            BarManager.Controller = controller;
        }

        public DateTime GetStartTime()
        {
            return startTime;
        }

        public void SetStartTime(DateTime value)
        {
            startTime = value;
        }

        /// <summary>
        /// Each call creates a new single-grid view from the project's resources, binds the column
        /// layout strip to it and puts its grid on the duplicates page in place of the old one.
        /// Layout is suspended and the grid and view are put in init mode so the page lays out only
        /// once at the end.
        /// </summary>
        private void BuildDuplicatesView()
        {
            duplicatesView = GetProject().Resources.CreateView(DeduplicationMode.SingleGrid);
            duplicatesLayout.SetView(duplicatesView);
            // Mouse hints and the cell handlers below are attached to the new view. Views built by
            // earlier calls are no longer placed on the page.
            duplicatesView.MouseMove += OnGridMouseMove;
            duplicatesGrid = duplicatesView.GridControl;
            duplicatesPage.SuspendLayout();
            ((ISupportInitialize)duplicatesGrid).BeginInit();
            ((ISupportInitialize)duplicatesView).BeginInit();
            // The page is emptied before re-adding the controls. The grid is added before the
            // layout strip so that, under WinForms docking order, the bottom-docked strip takes
            // its band first and the fill-docked grid gets the rest.
            duplicatesPage.Controls.Clear();
            duplicatesPage.Controls.Add(duplicatesGrid);
            duplicatesPage.Controls.Add(duplicatesLayout);
            duplicatesGrid.Dock = DockStyle.Fill;
            duplicatesGrid.EmbeddedNavigator.Name = UiText.Empty();
            duplicatesGrid.Location = new Point(0, 0);
            duplicatesGrid.Size = new Size(855, 498);
            duplicatesGrid.TabIndex = 0;
            duplicatesView.GridControl = duplicatesGrid;
            duplicatesView.OptionsView.ColumnAutoWidth = false;
            duplicatesView.CellValueChanging += OnDuplicateCellChanging;
            duplicatesView.CustomDrawCell += OnDuplicateCustomDrawCell;
            duplicatesPage.ResumeLayout(false);
            ((ISupportInitialize)duplicatesGrid).EndInit();
            ((ISupportInitialize)duplicatesView).EndInit();
        }

        /// <summary>
        /// Shared styling for the group-rows and duplicates grids, called again after every rebind
        /// because clearing columns drops their settings. It sets header height and text, hides the
        /// group-id column, colours the headers of mapped columns and adds score progress bars.
        /// </summary>
        private void FormatResultGrid(GridControl grid)
        {
            ColumnGridView view = grid.Views[0] as ColumnGridView;
            // The 50 px header height leaves room for the two marker rows DrawSourceMarker draws,
            // at offsets 5 and 35 with 12 px markers: 35 + 12 = 47.
            view.ColumnPanelRowHeight = 50;
            view.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.NoWrap;
            view.OptionsView.ShowGroupPanel = false;
            // An unbound grid has no columns, so column formatting and the per-mapping styling
            // below are skipped rather than indexing into an empty collection.
            if (view.Columns.Count > 0)
            {
                GridHelper.FormatColumns(view);
                // Column 0 holds the group id, read as row[0] by DrawResultCell and used by
                // BindDuplicatesGrid for grouping, so it is hidden here.
                view.Columns[0].Visible = false;
                // Columns 6, 7 and 8 are the only ones OnGroupRowCellChanging and
                // OnDuplicateCellChanging write back. Column 8 is the boolean removed flag read by
                // IsRowEditable and DrawResultCell.
                GridHelper.MakeEditable(view, 6);
                GridHelper.MakeEditable(view, 7);
                GridHelper.MakeEditable(view, 8);
            }
            GridHelper.DisableEditing(view);
            // Removing before adding keeps exactly one subscription even though this method runs
            // on every rebuild. Removing a handler that is not attached does nothing in C#.
            view.CustomDrawColumnHeader -= GridHelper.DrawColumnHeader;
            view.CustomDrawColumnHeader += GridHelper.DrawColumnHeader;
            view.CustomDrawColumnHeader -= OnCustomDrawColumnHeader;
            view.CustomDrawColumnHeader += OnCustomDrawColumnHeader;
            // Each mapping names a grid column by index and a palette slot. The header takes that
            // slot's colours, so the same source shows the same colour in headers, markers and the
            // legend.
            for (int i = 0; i < GetSession().Mappings().Count; i++)
            {
                SnapshotReader reader = GetSession().Mappings()[i];
                int columnIndex = reader.index;
                if (view.Columns.Count > 0)
                {
                    DevExpress.XtraGrid.Columns.GridColumn column = view.Columns[columnIndex];
                    ColorPalette.ColorEntry colors = ColorPalette.GetEntry(reader.slot);
                    column.AppearanceHeader.BackColor = colors.BackColor;
                    column.AppearanceHeader.BackColor2 = colors.BackColor2;
                    column.AppearanceHeader.ForeColor = colors.ForeColor;
                    // Headers of mappings whose mode is None or Partial are drawn in bold.
                    if (reader.mode == SnapshotReader.SnapshotMode.None || reader.mode == SnapshotReader.SnapshotMode.Partial)
                    {
                        column.AppearanceHeader.Font = new Font(column.AppearanceHeader.Font, FontStyle.Bold);
                    }
                    // Every mapped column gets a score bar. For a mapping after the first that has
                    // a target, a Fuzzy or Phonetic algorithm gets a labelled bar. That labelled
                    // bar is the editor that receives the display hook and the tag.
                    RepositoryItemProgressBar scoreEditor = GridHelper.AddProgressBar(view, columnIndex);
                    if (i > 0 && reader.target != null)
                    {
                        if (reader.ReadValue == MatchField.MatchAlgo.Fuzzy)
                        {
                            scoreEditor = GridHelper.AddProgressBar(view, columnIndex, UiText.FuzzyLabel(), Color.White, Color.Black, false, true);
                        }
                        else if (reader.ReadValue == MatchField.MatchAlgo.Phonetic)
                        {
                            scoreEditor = GridHelper.AddProgressBar(view, columnIndex, UiText.PhoneticLabel(), Color.White, Color.Black, false, true);
                        }
                    }
                    // Zero scores are blanked by OnProgressDisplayText. The tag stores the grid
                    // column index the bar belongs to.
                    scoreEditor.CustomDisplayText += OnProgressDisplayText;
                    scoreEditor.Tag = columnIndex;
                }
            }
        }

        /// <summary>
        /// Shows an empty bar caption for an integer value of exactly 0. Any other value or type
        /// keeps its default text.
        /// </summary>
        private void OnProgressDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            if (e.Value is int && (int)e.Value == 0)
            {
                e.DisplayText = UiText.Empty();
            }
        }

        /// <summary>
        /// Lays out one 12 px colour marker per source, 13 px apart, starting 1 px in from the
        /// header's left edge, and wraps to a lower row when it would pass the right edge. Example
        /// for a 100 px header (limit 88): source 6 gives offset 79 and draws at the top, Y+5.
        /// Source 7 gives 92, which is over 88, so it moves to Y+35 at offset 92−88 = 4.
        /// </summary>
        private void DrawSourceMarker(ColumnHeaderCustomDrawEventArgs e, int sourceIndex)
        {
            int offset = 1 + 13 * sourceIndex;
            int top;
            if (offset > e.Bounds.Width - 12)
            {
                top = e.Bounds.Y + 35;
                offset -= e.Bounds.Width - 12;
            }
            else
            {
                top = e.Bounds.Y + 5;
            }
            Rectangle marker = new Rectangle(e.Bounds.X + offset, top, 12, 12);
            ColorPalette.ColorEntry colors = ColorPalette.GetEntry(sourceIndex);
            // The gradient brush is built over the full 12 px box, then the box shrinks by 1 px on
            // each side, so the filled square is 10×10 with a gap around it.
            Brush brush = e.Cache.GetGradientBrush(marker, colors.BackColor, colors.BackColor2, LinearGradientMode.Horizontal);
            marker.Inflate(-1, -1);
            e.Graphics.FillRectangle(brush, marker);
        }

        /// <summary>
        /// Draws its own header only for columns the session's tracker has details for. Other
        /// headers are left for GridHelper.DrawColumnHeader or the default painter.
        /// </summary>
        private void OnCustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null)
            {
                return;
            }
            ColumnDetails details = GetSession().Tracker().GetDetails(e.Column.AbsoluteIndex);
            if (details != null)
            {
                // Border, then a WhiteSmoke fill, then source markers, then the caption and the
                // header's inner elements such as sort glyphs. The caption is painted after the
                // markers so it sits on top of them.
                Rectangle bounds = e.Bounds;
                ControlPaint.DrawBorder3D(e.Graphics, e.Bounds);
                Brush brush = e.Cache.GetGradientBrush(bounds, Color.WhiteSmoke, Color.WhiteSmoke, e.Column.AppearanceHeader.GradientMode);
                bounds.Inflate(-1, -1);
                e.Graphics.FillRectangle(brush, bounds);
                List<int> sources = details.Sources.GetIndexes();
                for (int i = 0; i < sources.Count; i++)
                {
                    DrawSourceMarker(e, sources[i]);
                }
                e.Appearance.DrawString(e.Cache, e.Info.Caption, e.Info.CaptionRect);
                foreach (DrawElementInfo element in e.Info.InnerElements)
                {
                    ObjectPainter.DrawObject(e.Cache, element.ElementPainter, element.ElementInfo);
                }
                // Marks the header as handled so the grid does not paint its default header over
                // this drawing.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs a complete search synchronously on the UI thread. Threshold, weight and the two
        /// flags go into the new DuplicateFinder. Any earlier session is disposed first, even when
        /// no project is set, in which case null is returned. Progress comes from the finder's
        /// events, and the UI stays responsive only through Application.DoEvents in the progress
        /// handlers.
        /// </summary>
        public DuplicateFinder StartSession(DataProvider provider, float threshold, float weight, bool checkAllFields, bool ignoreSelf)
        {
            if (GetSession() != null)
            {
                GetSession().Dispose();
                SetSession(null);
            }
            if (GetProject() != null)
            {
                dataProvider = provider;
                // The stage label's idle text is saved here and put back in the finally block
                // after the search ends or fails.
                string stageText = stageLabel.Text;
                try
                {
                    SetStartTime(DateTime.Now);
                    // Old results are unbound before the new search, so no grid keeps showing rows
                    // of the disposed session.
                    ClearAllGrids();
                    elapsedTimer.Enabled = true;
                    cancelButton.Checked = false;
                    mainTabs.SelectedTabPage = progressPage;
                    cancelButton.Focus();
                    progressBar.Visible = true;
                    // The project's reader is opened and its fields marked for reading before the
                    // finder is built from the project, layout, total record count and navigator.
                    GetProject().ExecuteReader(UiText.Empty(), true);
                    GetProject().MarkFieldsForRead();
                    SetSession(new DuplicateFinder(project, project.Layout, project.TotalRecordCount, threshold, weight, project.Navigator()));
                    GetSession().SetCheckAllFields(checkAllFields);
                    GetSession().SetIgnoreSelf(ignoreSelf);
                    // Handlers are attached before ReadPages so the read count and the page list
                    // update while reading. ReadCompleted ignores its count and only binds the
                    // pages grid.
                    GetSession().ReadProgress += OnReadProgress;
                    GetSession().ReadCompleted += (finder, count) => BindPages(finder);
                    // Scoring and matching both report through OnScoreProgress. Each percent drop
                    // between their reports counts as the start of the next stage.
                    GetSession().ScoreProgress += OnScoreProgress;
                    GetSession().MatchProgress += OnScoreProgress;
                    // Cleared so the BindPages call raised by ReadCompleted actually binds the new
                    // page list.
                    pagesSource = null;
                    GetSession().ReadPages();
                    // Reset after reading, so read progress never counts as a stage. The next
                    // score report below 100 moves progressStage to 1.
                    progressStage = 0;
                    stagePercent = 100;
                    progressBar.Visible = true;
                    // Recalculate and FindDuplicates do the scoring stages whose progress feeds
                    // the three-stage remaining-time estimate in UpdateElapsed.
                    GetSession().Recalculate();
                    GetSession().FindDuplicates();
                    // A column catalog is built from the new session and stored on the project.
                    // BuildRulesGrid, ShowTargetColumn and the rule handlers read it back through
                    // GetProject().Session().
                    project.Session(new ColumnCatalog(session));
                    // DoEvents lets the UI repaint before ShowResults binds the result grids on
                    // this thread.
                    Application.DoEvents();
                    ShowResults();
                    // Merge progress from the project's navigator is routed to the rules-page
                    // progress bar from now on.
                    project.Navigator().ProgressChanged += OnMergeProgress;
                }
                catch (Exception ex)
                {
                    // Any failure during the search is shown as a message box. The finally block
                    // still hides the bar, restores the stage label and stops the timer.
                    XtraMessageBox.Show(ex.Message);
                }
                finally
                {
                    progressBar.Visible = false;
                    stageLabel.Text = stageText;
                    elapsedTimer.Enabled = false;
                }
            }
            // May be null (no project) or a finder left in the Cancelled state. Callers get
            // whatever the session field holds.
            return GetSession();
        }

        /// <summary>
        /// The handler is detached while unchecking so ShowTargetColumn does not run. That method
        /// looks up the target column in the project's catalog.
        /// </summary>
        public void ResetDetailToggle()
        {
            showTargetCheck.CheckedChanged -= OnShowTargetChanged;
            showTargetCheck.Checked = false;
            showTargetCheck.CheckedChanged += OnShowTargetChanged;
        }

        /// <summary>
        /// The navigator may raise progress off the UI thread, so the call re-enters itself on the
        /// UI thread through Invoke. Convert.ToInt32 rounds halves to even, so 42.5 shows as 42 and
        /// 43.5 as 44.
        /// </summary>
        private void OnMergeProgress(TimeSpan elapsed, double percent)
        {
            if (InvokeRequired)
            {
                Invoke(new ProgressUpdateHandler(OnMergeProgress), new object[] { elapsed, percent });
                return;
            }
            rulesElapsedLabel.Text = UiText.ElapsedPrefix() + FormatTime(elapsed);
            rulesProgressBar.Position = Convert.ToInt32(percent);
            Application.DoEvents();
        }

        /// <summary>
        /// Binds the project's column catalog to the rules grid, then sets widths and tooltips by
        /// column name and installs the combo-box editors. Every column whose catalog role is
        /// Setting gets the same 90 px width.
        /// </summary>
        private void BuildRulesGrid()
        {
            GridHelper.Bind(rulesGrid, new App.Index.GridDataSource(GetProject().Session()));
            rulesLayout.SetView(rulesView);
            rulesView.ColumnPanelRowHeight = 50;
            rulesView.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.NoWrap;
            for (int i = 0; i < rulesView.Columns.Count; i++)
            {
                int ruleIndex;
                ColumnCatalog.ColumnRole role = project.Session().GetRole(i, out ruleIndex);
                if (role == ColumnCatalog.ColumnRole.Setting)
                {
                    rulesView.Columns[i].Width = 90;
                }
            }
            rulesView.Columns[UiText.FieldColumn()].Width = 150;
            rulesView.Columns[UiText.SourceColumn()].Width = 100;
            rulesView.Columns[UiText.MethodColumn()].Width = 80;
            rulesView.Columns[UiText.LevelColumn()].Width = 80;
            rulesView.Columns[UiText.WeightColumn()].Width = 100;
            rulesView.Columns[UiText.FieldColumn()].ToolTip = UiText.FieldColumnTip();
            rulesView.Columns[UiText.SourceColumn()].ToolTip = UiText.SourceColumnTip();
            rulesView.Columns[UiText.MethodColumn()].ToolTip = UiText.MethodColumnTip();
            rulesView.Columns[UiText.OptionColumn()].ToolTip = UiText.OptionColumnTip();
            rulesView.Columns[UiText.LevelColumn()].ToolTip = UiText.LevelColumnTip();
            rulesView.Columns[UiText.WeightColumn()].ToolTip = UiText.WeightColumnTip();
            SetupRuleEditors();
            if (rulesView.Columns.Count > 0)
            {
                // Columns up to the catalog's Field column are fixed, so they stay in view while
                // the rule columns scroll.
                int fieldColumn = GetProject().Session().FindColumn(ColumnCatalog.ColumnRole.Field, -1);
                GridHelper.FixColumnsUpTo(rulesView, fieldColumn);
            }
            // The target column, its move buttons and the merge button start hidden, which matches
            // the unchecked show-target box.
            ShowTargetColumn(false);
        }

        /// <summary>
        /// Reload comes before binding so the merge grid shows the navigator's current entries. The
        /// first column is fixed.
        /// </summary>
        private void BindMergeGrid()
        {
            GetProject().Navigator().Reload();
            GridHelper.Bind(mergeGrid, new App.Index.GridDataSource(GetProject().Navigator()));
            GridHelper.AutoSizeColumns(mergeGrid, null);
            GridHelper.FixColumnsUpTo(mergeView, 0);
        }

        /// <summary>
        /// Unbinds the result grids and drops their columns so the next bind regenerates them for
        /// the new tables. The pages grid is not touched here. The duplicates grid exists only
        /// after SetProject, hence the null check.
        /// </summary>
        public void ClearAllGrids()
        {
            groupRowsGrid.DataSource = null;
            groupRowsView.Columns.Clear();
            mergeGrid.DataSource = null;
            mergeView.Columns.Clear();
            groupsGrid.DataSource = null;
            groupsView.Columns.Clear();
            if (duplicatesGrid != null)
            {
                duplicatesGrid.DataSource = null;
                duplicatesView.Columns.Clear();
            }
            statisticsGrid.DataSource = null;
            statisticsView.Columns.Clear();
            rulesGrid.DataSource = null;
            rulesView.Columns.Clear();
        }

        /// <summary>
        /// The summary lists one row per group and is sorted by the Counted column in descending
        /// order, so the largest groups come first.
        /// </summary>
        private void BindGroupsGrid()
        {
            GridHelper.Bind(groupsGrid, new App.Index.GridDataSource(GetSession().Summary));
            GridHelper.AutoSizeColumns(groupsGrid, null);
            GridHelper.FormatColumns(groupsView);
            GridHelper.BestFitColumns(groupsView);
            groupsView.Columns[GroupKind.Counted.ToString()].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
            groupsView.Columns[GroupKind.Group.ToString()].ToolTip = UiText.GroupColumnTip();
            groupsView.Columns[GroupKind.Counted.ToString()].ToolTip = UiText.CountedColumnTip();
            groupsGrid.SizeChanged += GridHelper.AutoSizeColumns;
        }

        /// <summary>
        /// Fills the lower grid with the live rows of the focused group. int.MinValue is
        /// DevExpress's invalid row handle. The handle is mapped to a data-source index first,
        /// because sorting the groups grid changes row order.
        /// </summary>
        private void ShowSelectedGroup()
        {
            if (groupsView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = groupsView.GetDataSourceRowIndex(groupsView.FocusedRowHandle);
                int groupId = (int)GetSession().Summary.Rows[rowIndex][GridColumn2.Group.ToString()];
                SetSelection(new DataRowSet(GetSession().GetLiveGroupRows(groupId)));
                GridHelper.Bind(groupRowsGrid, new App.Index.GridDataSource(GetSelection()));
                GridHelper.AutoSizeColumns(groupRowsGrid, null);
                GetSession().PageCount();
                // Column 1 holds the style index DrawResultCell reads as row[1], so it is hidden.
                groupRowsView.Columns[1].Visible = false;
                groupRowsGrid.SizeChanged += GridHelper.AutoSizeColumns;
                FormatResultGrid(groupRowsGrid);
                // The first row is focused and scrolled into view, so switching groups always
                // starts at the top of the new group.
                groupRowsView.FocusedRowHandle = 0;
                groupRowsView.TopRowIndex = 0;
            }
        }

        /// <summary>
        /// Binds the session's duplicates table and groups it by column 0, the group id, with every
        /// group expanded. It is formatted like the group-rows grid, then the project saves its
        /// options under the single-grid mode key.
        /// </summary>
        private void BindDuplicatesGrid()
        {
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            GridHelper.Bind(duplicatesGrid, new App.Index.GridDataSource(GetSession().Duplicates));
            GridHelper.AutoSizeColumns(duplicatesGrid, null);
            duplicatesView.Columns[0].GroupIndex = 0;
            GetSession().PageCount();
            duplicatesView.Columns[1].Visible = false;
            duplicatesGrid.SizeChanged += GridHelper.AutoSizeColumns;
            duplicatesView.ExpandAllGroups();
            FormatResultGrid(duplicatesGrid);
            GridHelper.BestFitColumns(duplicatesView);
            Cursor.Current = previousCursor;
            project.SaveOptionsTo(DeduplicationMode.SingleGrid.ToString());
        }

        /// <summary>
        /// The statistics wrapper is kept in a field because the draw, edit and export handlers
        /// need its column offsets and SetData. The four offset columns are the editable ones, and
        /// column 3 is shown as a progress bar.
        /// </summary>
        private void BindStatisticsGrid()
        {
            statisticsSource = new App.Editors.GridDataSource(GetSession());
            GridHelper.Bind(statisticsGrid, new App.Index.GridDataSource(statisticsSource));
            GridHelper.AutoSizeColumns(statisticsGrid, null);
            GridHelper.BestFitColumns(statisticsView);
            GridHelper.DisableEditing(statisticsView);
            GridHelper.FormatColumns(statisticsView);
            GridHelper.MakeEditable(statisticsView, statisticsSource.MasterRowOffset);
            GridHelper.MakeEditable(statisticsView, statisticsSource.SelectedRowOffset);
            GridHelper.MakeEditable(statisticsView, statisticsSource.MasterDetailOffset);
            GridHelper.MakeEditable(statisticsView, statisticsSource.SelectedDetailOffset);
            int scoreColumn = 3;
            GridHelper.AddProgressBar(statisticsView, scoreColumn);
            statisticsGrid.SizeChanged += GridHelper.AutoSizeColumns;
        }

        /// <summary>
        /// Called by the finder's ReadCompleted event and again from ShowResults. BindPreserving
        /// binds the page table, and the last two columns get numeric formatting.
        /// </summary>
        private void BindPages(DuplicateFinder finder)
        {
            if (pagesSource == null)
            {
                GridHelper.BindPreserving(pagesGrid, new App.Index.GridDataSource(finder.Pages));
                GridHelper.AutoSizeColumns(pagesGrid, null);
                GridHelper.FormatNumericColumn(pagesView, pagesView.Columns.Count - 1);
                GridHelper.FormatNumericColumn(pagesView, pagesView.Columns.Count - 2);
            }
        }

        /// <summary>
        /// Joins the hour, minute and second components with the separator text. TimeSpan.Hours
        /// runs only from 0 to 23, so a duration of 1 day 2 hours shows 2 in the hour field.
        /// </summary>
        private string FormatTime(TimeSpan time)
        {
            return string.Concat(
                time.Hours.ToString(UiText.TwoDigitFormat()),
                UiText.Separator(),
                time.Minutes.ToString(UiText.TwoDigitFormat()),
                UiText.Separator(),
                time.Seconds.ToString(UiText.TwoDigitFormat()));
        }

        /// <summary>
        /// Timer callback. It updates the elapsed time and estimates the remaining time from the
        /// stage weights 3, 3 and 94, which add up to 100.
        /// </summary>
        private void UpdateElapsed()
        {
            if (InvokeRequired)
            {
                Invoke(new ElapsedRefreshHandler(UpdateElapsed), new object[0]);
                return;
            }
            TimeSpan elapsed = DateTime.Now.Subtract(startTime);
            elapsedLabel.Text = UiText.ElapsedPrefix() + FormatTime(elapsed);
            elapsedLabel.Refresh();
            int[] stageWeights = new int[] { 3, 3, 94 };
            double done = 0d;
            // Finished stages add their full weight, and the current stage adds its share. With
            // progressStage 3 and stagePercent 50: 3 + 3 + 94·50/100 = 53. The weight times
            // percent is multiplied as integers before the float division.
            for (int stage = 1; stage <= 3; stage++)
            {
                if (stage < progressStage)
                {
                    done += stageWeights[stage - 1];
                }
                else if (stage == progressStage)
                {
                    done += stageWeights[stage - 1] * stagePercent / 100f;
                    break;
                }
            }
            double left = 100d - done;
            // Remaining time scales elapsed time by the undone share. After 53 s at 53 done,
            // 53·47/53 = 47 s remain. When done is 0 (no score report yet) remaining shows zero. A
            // stage past 3 adds all weights, so remaining is also zero.
            TimeSpan remaining = done != 0d ? new TimeSpan(Convert.ToInt64(elapsed.Ticks * left / done)) : new TimeSpan(0L);
            remainingLabel.Text = UiText.RemainingPrefix() + FormatTime(remaining);
            remainingLabel.Refresh();
        }

        /// <summary>
        /// Repainting the legend panel runs OnLegendPaint, which draws the source and rule swatches
        /// for the current session.
        /// </summary>
        private void RefreshLegend()
        {
            legendPanel.Refresh();
        }

        /// <summary>
        /// The catalog's Target column, the rules move buttons and the merge button are shown or
        /// hidden together.
        /// </summary>
        private void ShowTargetColumn(bool visible)
        {
            int targetColumn = GetProject().Session().FindColumn(ColumnCatalog.ColumnRole.Target, -1);
            rulesView.Columns[targetColumn].Visible = visible;
            rulesSidePanel.Visible = visible;
            mergeButton.Visible = visible;
        }

        /// <summary>
        /// Presents a finished search. A cancelled search only stops the timer and reports 0
        /// percent through OnScoreProgress to empty the bar.
        /// </summary>
        private void ShowResults()
        {
            if (GetSession().State() == DuplicateFinder.ProcessState.Cancelled)
            {
                elapsedTimer.Enabled = false;
                OnScoreProgress(GetSession(), 0);
            }
            else
            {
                // Catalog column changes report a count to the read-count label through
                // OnCatalogChanged.
                project.Session().ColumnChanged += OnCatalogChanged;
                if (ReportRequested != null)
                {
                    ReportRequested(new StatisticsDataSource(GetProject(), GetSession()));
                }
                mainTabs.SelectedTabPage = resultsPage;
                // Pages, merge list, rules and group list are bound for every completed search.
                // The grids that need a focused group are bound only when the summary holds at
                // least one group.
                BindPages(GetSession());
                BindMergeGrid();
                BuildRulesGrid();
                BindGroupsGrid();
                if (GetSession().Summary.RecordCount > 0)
                {
                    ShowSelectedGroup();
                    BindDuplicatesGrid();
                    BindStatisticsGrid();
                    // The data provider is attached, and the group-rows grid is formatted again
                    // after the statistics bind.
                    dataProvider.Attach(GetSession());
                    FormatResultGrid(groupRowsGrid);
                    RefreshLegend();
                }
                progressBar.Visible = false;
                elapsedTimer.Enabled = false;
            }
            // Listeners hear of the session in both branches, cancelled or not.
            if (GetSessionReady() != null)
            {
                GetSessionReady()(GetSession());
            }
        }

        /// <summary>
        /// The finder's read progress and the catalog's change events both show their count on the
        /// progress page.
        /// </summary>
        private void OnReadProgress(DuplicateFinder finder, int count)
        {
            ShowReadCount(count);
        }

        private void OnCatalogChanged(DuplicateFinder finder, int count)
        {
            ShowReadCount(count);
        }

        /// <summary>
        /// Detects stage changes by a drop in percent. After reading, stagePercent is 100. A first
        /// report of 0 makes it stage 1, reports rising to 100 stay in stage 1, and a following
        /// report of 5 makes it stage 2. An equal percent does not advance.
        /// </summary>
        private void OnScoreProgress(DuplicateFinder finder, int percent)
        {
            if (percent < stagePercent)
            {
                progressStage++;
            }
            stagePercent = percent;
            stageLabel.Text = UiText.StagePrefix() + progressStage.ToString();
            stageLabel.Refresh();
            ((ISupportInitialize)progressBar.Properties).BeginInit();
            progressBar.Position = percent;
            progressBar.Refresh();
            ((ISupportInitialize)progressBar.Properties).EndInit();
            // This pump is what lets the cancel button's click and the timer's queued Invoke calls
            // run during the synchronous search.
            Application.DoEvents();
            // Cancellation is requested only while the finder is not already Cancelled, so the
            // request and its message are not repeated.
            if (cancelButton.Checked && finder.State() != DuplicateFinder.ProcessState.Cancelled)
            {
                finder.SetCancelRequested(true);
                XtraMessageBox.Show(UiText.CancelledMessage());
            }
        }

        /// <summary>
        /// The label is refreshed and messages pumped so the count repaints while reading blocks
        /// the UI thread.
        /// </summary>
        private void ShowReadCount(int count)
        {
            readCountLabel.Text = UiText.ReadCountPrefix() + count.ToString();
            readCountLabel.Refresh();
            Application.DoEvents();
        }

        /// <summary>
        /// Saves the session's duplicates table through DocumentWriter. Validate is called first.
        /// The default file name is the export prefix plus the selected source's target name (left
        /// empty when no source is selected) plus the writer's extension.
        /// </summary>
        public void ExportData()
        {
            if (GetSession() != null)
            {
                Validate();
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = DocumentWriter.GetFilter();
                dialog.RestoreDirectory = false;
                dialog.InitialDirectory = StoragePaths.GetDataFolder();
                DataSource source = GetProject().FindSelectedSource();
                string name = UiText.Empty();
                if (source != null)
                {
                    ExportTarget target = source.GetDescriptor().GetTarget();
                    name = target.GetName();
                }
                dialog.FileName = UiText.ExportFilePrefix() + name + DocumentWriter.GetExtension();
                dialog.OverwritePrompt = true;
                dialog.CheckFileExists = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    DocumentWriter.Write(GetSession().Duplicates, name, dialog.FileName);
                }
            }
        }

        /// <summary>
        /// RefreshData re-reads the bound tables. It is used after edits and option changes that
        /// alter cell values or flags without changing the columns.
        /// </summary>
        public void RefreshAllViews()
        {
            groupRowsView.RefreshData();
            duplicatesView.RefreshData();
            statisticsView.RefreshData();
        }

        /// <summary>
        /// The index is a row of the duplicates table, not a grid handle. Column 8 is the boolean
        /// removed flag, so rows marked removed return false. OnExportClick passes this as the
        /// export callback.
        /// </summary>
        public bool IsRowEditable(int rowIndex)
        {
            DataRow row = GetSession().Duplicates.Rows[rowIndex];
            bool removed = (bool)row[8];
            return !removed;
        }

        private void RebuildResultGrids(ItemClickEventArgs e)
        {
            RebuildGroupRows(e);
            RebuildDuplicates(e);
        }

        /// <summary>
        /// Saves the column states, clears the columns, rebinds the focused group, restyles, and
        /// restores the saved states. This way user widths and order survive a rebuild after a
        /// filter change. A null e comes from OnApplyRulesClick.
        /// </summary>
        private void RebuildGroupRows(ItemClickEventArgs e)
        {
            List<GridHelper.ColumnState> states = GridHelper.SaveColumnStates(groupRowsView);
            groupRowsView.Columns.Clear();
            ShowSelectedGroup();
            FormatResultGrid(groupRowsGrid);
            GridHelper.RestoreColumnStates(groupRowsView, states);
            GridHelper.AutoSizeColumns(groupRowsGrid, e);
        }

        /// <summary>
        /// Same save, rebind and restore cycle for the duplicates grid. BindDuplicatesGrid regroups
        /// the rows by group id.
        /// </summary>
        private void RebuildDuplicates(ItemClickEventArgs e)
        {
            List<GridHelper.ColumnState> states = GridHelper.SaveColumnStates(duplicatesView);
            duplicatesView.Columns.Clear();
            BindDuplicatesGrid();
            FormatResultGrid(duplicatesGrid);
            GridHelper.RestoreColumnStates(duplicatesView, states);
            GridHelper.AutoSizeColumns(duplicatesGrid, e);
        }

        public void ShowDetailTabs()
        {
            mainTabs.SelectedTabPage = resultsPage;
            resultsTabs.SelectedTabPage = duplicatesPage;
        }

        /// <summary>
        /// Adds new combo editors on each rules-grid build. The method combo gets five fixed
        /// choices. The source combo gets one item per catalog row, using that row's ColumnName.
        /// </summary>
        private void SetupRuleEditors()
        {
            RepositoryItemComboBox methodEditor = new RepositoryItemComboBox();
            rulesGrid.RepositoryItems.Add(methodEditor);
            rulesView.Columns[UiText.MethodColumn()].ColumnEdit = methodEditor;
            methodEditor.Items.Add(UiText.MethodChoice1());
            methodEditor.Items.Add(UiText.MethodChoice2());
            methodEditor.Items.Add(UiText.MethodChoice3());
            methodEditor.Items.Add(UiText.MethodChoice4());
            methodEditor.Items.Add(UiText.MethodChoice5());
            RepositoryItemComboBox sourceEditor = new RepositoryItemComboBox();
            rulesGrid.RepositoryItems.Add(sourceEditor);
            rulesView.Columns[UiText.SourceColumn()].ColumnEdit = sourceEditor;
            for (int i = 0; i < GetProject().Session().RecordCount; i++)
            {
                sourceEditor.Items.Add(GetProject().Session().GetRow(i).ColumnName);
            }
        }

        /// <summary>
        /// Only columns 6, 7 and 8 are written into the selection. CellValueChanging fires while
        /// the editor value changes, so a check toggle takes effect before the cell is posted. The
        /// row handle is mapped to a data index first.
        /// </summary>
        private void OnGroupRowCellChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.AbsoluteIndex == 7 || e.Column.AbsoluteIndex == 6 || e.Column.AbsoluteIndex == 8)
            {
                int rowIndex = groupRowsView.GetDataSourceRowIndex(e.RowHandle);
                GetSelection().SetData(e.Value, rowIndex, e.Column.ColumnHandle);
                GridHelper.RefreshView(groupRowsView);
            }
        }

        /// <summary>
        /// Group rows have nothing to draw from until ShowSelectedGroup has created a selection.
        /// </summary>
        private void OnGroupRowCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (GetSelection() != null)
            {
                DrawResultCell(groupRowsView, e);
            }
        }

        /// <summary>
        /// Shared by the group-rows and duplicates views. It shows a hint for the cell under the
        /// mouse and hides any hint when no case applies.
        /// </summary>
        private void OnGridMouseMove(object sender, MouseEventArgs e)
        {
            ColumnGridView view = sender as ColumnGridView;
            GridHitInfo hitInfo = view.CalcHitInfo(e.X, e.Y);
            bool showHint = false;
            string hint = UiText.Empty();
            if (hitInfo.Column != null)
            {
                int columnIndex = hitInfo.Column.AbsoluteIndex;
                // Both the row handle and its data index must be valid. Group and header rows give
                // no data row to read.
                if (hitInfo.RowHandle != int.MinValue)
                {
                    int rowIndex = view.GetDataSourceRowIndex(hitInfo.RowHandle);
                    if (rowIndex != int.MinValue)
                    {
                        // Match columns get a hint with the full formatted cell text, since the
                        // cell may be too narrow to show it.
                        if (GetSession().IsMatchColumn(columnIndex))
                        {
                            string value = view.GetRowCellValue(hitInfo.RowHandle, hitInfo.Column).ToString();
                            hint = UiText.FullTextPrefix() + TextHelper.Format(value, false);
                            showHint = true;
                        }
                        // The row comes from the selection or from the duplicates table, depending
                        // on which of the two subscribed views raised the move.
                        DataRow row = null;
                        if (view == groupRowsView)
                        {
                            row = GetSelection().RowAt(rowIndex);
                        }
                        else if (view == duplicatesView)
                        {
                            row = GetSession().Duplicates.Rows[rowIndex];
                        }
                        // For value columns whose current value differs from the row's Original
                        // version, this hint replaces the match hint. The row must carry an
                        // Original version, as it does after AcceptChanges.
                        if (GetSession().IsValueColumn(columnIndex) && CellComparer.Compare(row[columnIndex], row[columnIndex, DataRowVersion.Original]) != 0)
                        {
                            string original = row[columnIndex, DataRowVersion.Original].ToString().Trim();
                            // A blank original is shown as the empty-value text, so the hint never
                            // ends with nothing after its prefix.
                            if (string.IsNullOrEmpty(original))
                            {
                                original = UiText.EmptyValueText();
                            }
                            hint = UiText.OriginalValuePrefix() + original;
                            showHint = true;
                        }
                    }
                }
            }
            if (showHint)
            {
                toolTipController.ShowHint(hint, ToolTipLocation.RightBottom);
                return;
            }
            toolTipController.HideHint();
        }

        /// <summary>
        /// Same write-back as the group rows, but into the session's duplicates table. Only columns
        /// 6, 7 and 8 are handled.
        /// </summary>
        private void OnDuplicateCellChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.AbsoluteIndex == 7 || e.Column.AbsoluteIndex == 6 || e.Column.AbsoluteIndex == 8)
            {
                int rowIndex = duplicatesView.GetDataSourceRowIndex(e.RowHandle);
                GetSession().Duplicates.SetData(e.Value, rowIndex, e.Column.ColumnHandle);
                duplicatesView.RefreshData();
            }
        }

        private void OnDuplicateCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            DrawResultCell(duplicatesView, e);
        }

        /// <summary>
        /// Colours a result cell. The row comes from the duplicates table or the selection. Column
        /// 0 is the group id, column 1 the style index and column 8 the removed flag.
        /// </summary>
        private void DrawResultCell(GridView view, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle != int.MinValue)
            {
                int rowIndex = view.GetDataSourceRowIndex(e.RowHandle);
                if (rowIndex != int.MinValue)
                {
                    DataRow row = null;
                    if (view == duplicatesView)
                    {
                        row = GetSession().Duplicates.Rows[rowIndex];
                    }
                    else
                    {
                        row = GetSelection().RowAt(rowIndex);
                    }
                    int styleIndex = (int)row[1];
                    DataRow bestRow;
                    int groupId = (int)row[0];
                    // Asks the session which row holds the best value for this group and column. A
                    // missing entry leaves bestRow null.
                    GetSession().RowIndex().TryGetValue(groupId, e.Column.AbsoluteIndex, out bestRow);
                    // The best row's value columns get the best colours. Otherwise, a cell that
                    // differs from its Original value, outside the excluded column, gets the
                    // changed colours. Everything else uses the row's rule style. The best row's
                    // non-value columns keep the default style.
                    if (bestRow == row)
                    {
                        if (GetSession().IsValueColumn(e.Column.AbsoluteIndex))
                        {
                            e.Appearance.BackColor = bestValueBackColor;
                            e.Appearance.ForeColor = bestValueForeColor;
                            e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                        }
                    }
                    else if (CellComparer.Compare(row[e.Column.AbsoluteIndex], row[e.Column.AbsoluteIndex, DataRowVersion.Original]) != 0 && row.Table.Columns[e.Column.AbsoluteIndex].ColumnName != UiText.ExcludedColumnName())
                    {
                        e.Appearance.BackColor = changedBackColor;
                        e.Appearance.ForeColor = changedForeColor;
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    }
                    else
                    {
                        ApplyRuleStyle(e, styleIndex);
                    }
                    // Removed rows are struck through in every column, on top of whichever style
                    // was chosen above.
                    bool removed = (bool)row[8];
                    if (removed)
                    {
                        e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Strikeout);
                    }
                    // A DBNull cell outside the value columns shows the null text on light grey
                    // when it has no editor. With an editor, Handled suppresses drawing, so an
                    // empty score bar paints nothing.
                    if (e.CellValue == DBNull.Value && !GetSession().IsValueColumn(e.Column.AbsoluteIndex))
                    {
                        if (e.Column.ColumnEdit == null)
                        {
                            e.DisplayText = UiText.NullValueText();
                            e.Appearance.BackColor = Color.LightGray;
                            return;
                        }
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Public and static so other code can colour a cell with the shared rule palette. The
        /// index is the row's style index from column 1.
        /// </summary>
        public static void ApplyRuleStyle(RowCellCustomDrawEventArgs e, int ruleIndex)
        {
            highlightRules.GetRule(ruleIndex).ApplyTo(e.Appearance);
        }

        /// <summary>
        /// Groups rows are plain handles 0 to n−1. The bounds check skips invalid handles and an
        /// empty summary before rebinding the lower grid.
        /// </summary>
        private void OnGroupFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle != int.MinValue && GetSession().Summary.Rows.Count > 0 && e.FocusedRowHandle < GetSession().Summary.Rows.Count)
            {
                ShowSelectedGroup();
            }
        }

        /// <summary>
        /// Columns at or past MasterDetailOffset are tested first and turn yellow. Columns from
        /// MasterRowOffset up to that point turn light blue, and earlier columns keep the default
        /// style.
        /// </summary>
        private void OnStatisticsCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (statisticsSource != null && e.RowHandle != int.MinValue)
            {
                if (e.Column.AbsoluteIndex >= statisticsSource.MasterDetailOffset)
                {
                    e.Appearance.BackColor = Color.Yellow;
                    e.Appearance.ForeColor = Color.DarkBlue;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                    return;
                }
                if (e.Column.AbsoluteIndex >= statisticsSource.MasterRowOffset)
                {
                    e.Appearance.BackColor = Color.LightBlue;
                    e.Appearance.ForeColor = Color.DarkBlue;
                    e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
                }
            }
        }

        /// <summary>
        /// Unlike the result grids, every statistics column edit is written back to the wrapper.
        /// </summary>
        private void OnStatisticsCellChanging(object sender, CellValueChangedEventArgs e)
        {
            int rowIndex = statisticsView.GetDataSourceRowIndex(e.RowHandle);
            statisticsSource.SetData(e.Value, rowIndex, e.Column.ColumnHandle);
            statisticsView.RefreshData();
        }

        /// <summary>
        /// Merge grid cells hold booleans. The value is set on the navigator, then a merge runs
        /// synchronously over the session with the progress panel and a wait cursor shown, and all
        /// result views refresh.
        /// </summary>
        private void OnMergeCellChanging(object sender, CellValueChangedEventArgs e)
        {
            Cursor previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            mergeProgressPanel.Visible = true;
            int rowIndex = mergeView.GetDataSourceRowIndex(e.RowHandle);
            GetProject().Navigator().SetData((bool)e.Value, rowIndex, e.Column.ColumnHandle);
            GetProject().Navigator().Merge(GetSession(), false);
            RefreshAllViews();
            mergeView.RefreshData();
            mergeProgressPanel.Visible = false;
            Cursor.Current = previousCursor;
        }

        /// <summary>
        /// The option boxes are re-read from the project whenever the merge grid is shown or
        /// hidden.
        /// </summary>
        private void OnMergeGridVisibleChanged(object sender, EventArgs e)
        {
            SyncOptionChecks();
            mergeView.RefreshData();
        }

        /// <summary>
        /// Only the Enabled, Method, Setting, Order and Target columns are written to the catalog.
        /// Edits in columns with other roles are not stored.
        /// </summary>
        private void OnRuleCellChanging(object sender, CellValueChangedEventArgs e)
        {
            int ruleIndex;
            ColumnCatalog.ColumnRole role = GetProject().Session().GetRole(e.Column.AbsoluteIndex, out ruleIndex);
            if (role == ColumnCatalog.ColumnRole.Enabled || role == ColumnCatalog.ColumnRole.Method || role == ColumnCatalog.ColumnRole.Setting || role == ColumnCatalog.ColumnRole.Order || role == ColumnCatalog.ColumnRole.Target)
            {
                int rowIndex = rulesView.GetDataSourceRowIndex(e.RowHandle);
                GetProject().Session().SetData(e.Value, rowIndex, e.Column.ColumnHandle);
                rulesView.RefreshData();
            }
        }

        /// <summary>
        /// Refreshes the sending view once the edit has been committed, after the write-back done
        /// while editing.
        /// </summary>
        private void OnRuleCellChanged(object sender, CellValueChangedEventArgs e)
        {
            ColumnGridView view = sender as ColumnGridView;
            view.RefreshData();
        }

        /// <summary>
        /// GetRole returns a negative rule index for columns that belong to no rule, and those keep
        /// the default style. Rule columns take their rule's colours. While the show-target box is
        /// checked, the catalog's active row is drawn light blue with white text.
        /// </summary>
        private void OnRuleCustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle != int.MinValue)
            {
                int ruleIndex;
                GetProject().Session().GetRole(e.Column.AbsoluteIndex, out ruleIndex);
                if (ruleIndex >= 0)
                {
                    highlightRules.GetRule(ruleIndex).ApplyTo(e.Appearance);
                    if (showTargetCheck.Checked)
                    {
                        ActiveRow activeRow = GetProject().Session().GetActiveRow();
                        if (activeRow != null)
                        {
                            int rowIndex = GetProject().Session().GetRowIndex(e.RowHandle);
                            if (GetProject().Session().GetRow(rowIndex) == activeRow)
                            {
                                e.Appearance.BackColor = Color.LightBlue;
                                e.Appearance.ForeColor = Color.White;
                            }
                        }
                    }
                }
            }
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            UpdateElapsed();
        }

        /// <summary>
        /// Exports whichever table belongs to the tab on screen. WinForms Visible is false for a
        /// grid on a hidden tab page. The pages grid is checked first, then the result grids, which
        /// export the duplicates with IsRowEditable, then statistics.
        /// </summary>
        private void OnExportClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null)
            {
                if (pagesGrid.Visible)
                {
                    App.Index.ExportDialog.OpenForTable(GetSession().Pages);
                    return;
                }
                if (groupRowsGrid.Visible || duplicatesGrid.Visible)
                {
                    App.Index.ExportDialog.OpenWithCallback(GetSession().Duplicates, IsRowEditable);
                    return;
                }
                if (statisticsGrid.Visible)
                {
                    App.Index.ExportDialog.OpenForTable(statisticsSource);
                }
            }
        }

        /// <summary>
        /// Resets the session's changes, redraws all result views and hides the best/changed key
        /// until rules are applied again.
        /// </summary>
        private void OnResetClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null)
            {
                GetSession().Reset();
                RefreshAllViews();
                legendKeyPanel.Visible = false;
                return;
            }
            XtraMessageBox.Show(GetNoSessionText());
        }

        private void OnPrimaryFilterClick(object sender, ItemClickEventArgs e)
        {
            ApplyFilter(e, false);
        }

        /// <summary>
        /// Applies the session options with the first and fourth flags false and includeRemoved
        /// last, then rebuilds the result grids. ShowDetails follows this button. Pressing it
        /// releases the secondary filter and clears ReadOnly, so the two toggles exclude each
        /// other.
        /// </summary>
        public void ApplyFilter(ItemClickEventArgs e, bool includeRemoved)
        {
            if (GetSession() != null)
            {
                GetSession().ApplyOptions(false, GetProject().ShowSummary, GetProject().AllowExport, false, includeRemoved);
                RebuildResultGrids(e);
                RefreshAllViews();
                GetProject().ShowDetails = primaryFilterButton.Down;
                if (primaryFilterButton.Down)
                {
                    secondaryFilterButton.Down = false;
                    GetProject().ReadOnly = false;
                }
            }
            else
            {
                XtraMessageBox.Show(GetNoSessionText());
            }
        }

        /// <summary>
        /// Same sequence with the first flag true. ReadOnly follows this button, and pressing it
        /// releases the primary filter and clears ShowDetails.
        /// </summary>
        private void OnSecondaryFilterClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null)
            {
                GetSession().ApplyOptions(true, GetProject().ShowSummary, GetProject().AllowExport, false, false);
                RebuildResultGrids(e);
                RefreshAllViews();
                GetProject().ReadOnly = secondaryFilterButton.Down;
                if (secondaryFilterButton.Down)
                {
                    primaryFilterButton.Down = false;
                    GetProject().ShowDetails = false;
                }
            }
            else
            {
                XtraMessageBox.Show(GetNoSessionText());
            }
        }

        /// <summary>
        /// Only flags are updated, so the grids refresh without a rebuild. ShowIndicator follows
        /// the button's pressed state.
        /// </summary>
        private void OnSelectionClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null)
            {
                GetSession().UpdateSelectionFlags();
                RefreshAllViews();
                GetProject().ShowIndicator = selectionButton.Down;
                return;
            }
            XtraMessageBox.Show(GetNoSessionText());
        }

        /// <summary>
        /// Passes true as the fourth option flag. The project's WordWrap setting follows the
        /// button's pressed state.
        /// </summary>
        private void OnVariantFilterClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null)
            {
                GetSession().ApplyOptions(false, GetProject().ShowSummary, GetProject().AllowExport, true, false);
                RebuildResultGrids(e);
                RefreshAllViews();
                GetProject().WordWrap = variantFilterButton.Down;
                return;
            }
            XtraMessageBox.Show(GetNoSessionText());
        }

        /// <summary>
        /// Filters the session on the field of the duplicates grid's focused column. Without a
        /// focused column the user is asked to pick one.
        /// </summary>
        private void OnColumnFilterClick(object sender, ItemClickEventArgs e)
        {
            if (duplicatesView.FocusedColumn != null)
            {
                string fieldName = duplicatesView.FocusedColumn.FieldName;
                GetSession().ApplyFilter(fieldName);
                RefreshAllViews();
                return;
            }
            XtraMessageBox.Show(UiText.SelectColumnMessage());
        }

        /// <summary>
        /// Moves the focused row's navigator entry up, then moves focus one row up so the selection
        /// follows the moved entry.
        /// </summary>
        private void OnMergeMoveUpClick(object sender, EventArgs e)
        {
            if (mergeView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = mergeView.GetDataSourceRowIndex(mergeView.FocusedRowHandle);
                GetProject().Navigator().MoveUp(rowIndex);
                mergeView.FocusedRowHandle -= 1;
                mergeView.RefreshData();
            }
        }

        private void OnMergeMoveDownClick(object sender, EventArgs e)
        {
            if (mergeView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = mergeView.GetDataSourceRowIndex(mergeView.FocusedRowHandle);
                GetProject().Navigator().MoveDown(rowIndex);
                mergeView.FocusedRowHandle += 1;
                mergeView.RefreshData();
            }
        }

        /// <summary>
        /// Rules-grid reordering goes through the project's navigator using the rules row's data
        /// index, then focus follows the row down.
        /// </summary>
        private void OnRuleMoveDownClick(object sender, EventArgs e)
        {
            if (rulesView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = rulesView.GetDataSourceRowIndex(rulesView.FocusedRowHandle);
                GetProject().Navigator().MoveDown(rowIndex);
                rulesView.FocusedRowHandle += 1;
                rulesView.RefreshData();
            }
        }

        private void OnRuleMoveUpClick(object sender, EventArgs e)
        {
            if (rulesView.FocusedRowHandle != int.MinValue)
            {
                int rowIndex = rulesView.GetDataSourceRowIndex(rulesView.FocusedRowHandle);
                GetProject().Navigator().MoveUp(rowIndex);
                rulesView.FocusedRowHandle -= 1;
                rulesView.RefreshData();
            }
        }

        private void OnEnabledCheckChanged(object sender, EventArgs e)
        {
            if (GetProject() != null)
            {
                project.Navigator().SetEnabled(mergeEnabledCheck.Checked);
            }
        }

        /// <summary>
        /// The dialog is first shown non-modally and messages pumped so it appears while Initialize
        /// loads the session and project. It is then hidden because WinForms refuses to show a
        /// visible form as a modal dialog.
        /// </summary>
        private void OnSettingsClick(object sender, ItemClickEventArgs e)
        {
            if (GetSession() != null && GetProject() != null)
            {
                App.Index.SettingsDialog dialog = new App.Index.SettingsDialog();
                dialog.Show();
                Application.DoEvents();
                dialog.Initialize(GetSession(), GetProject());
                dialog.Visible = false;
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Shared by the merge and rules cancel buttons. Any change of their checked state,
        /// including unchecking, requests cancellation.
        /// </summary>
        private void OnMergeCancelChanged(object sender, EventArgs e)
        {
            if (GetProject() != null && GetProject().Navigator() != null)
            {
                GetProject().Navigator().SetCancelRequested(true);
            }
        }

        /// <summary>
        /// Applies the catalog rules synchronously with the progress panel shown, then switches to
        /// the results and rebuilds both result grids. Completed is raised last.
        /// </summary>
        private void OnApplyRulesClick(object sender, EventArgs e)
        {
            legendKeyPanel.Visible = true;
            rulesProgressPanel.Visible = true;
            GetProject().Session().Apply();
            rulesProgressPanel.Visible = false;
            mainTabs.SelectedTabPage = resultsPage;
            RebuildResultGrids(null);
            RefreshAllViews();
            if (Completed != null)
            {
                Completed();
            }
        }

        /// <summary>
        /// The catalog must validate first, otherwise its message is shown. The merge then runs
        /// synchronously with the progress panel up, and the results tab is selected.
        /// </summary>
        private void OnMergeClick(object sender, EventArgs e)
        {
            string message;
            if (GetProject().Session().TryValidate(out message))
            {
                legendKeyPanel.Visible = true;
                rulesProgressPanel.Visible = true;
                GetProject().Navigator().Merge(GetSession(), true);
                rulesProgressPanel.Visible = false;
                mainTabs.SelectedTabPage = resultsPage;
                return;
            }
            XtraMessageBox.Show(message);
        }

        /// <summary>
        /// The duplicates, groups and statistics pages each refresh their grid when shown, so edits
        /// made elsewhere appear. The duplicates view may not exist yet.
        /// </summary>
        private void OnDuplicatesPageVisibleChanged(object sender, EventArgs e)
        {
            if ((sender as XtraTabPage).PageVisible && duplicatesView != null)
            {
                duplicatesView.RefreshData();
            }
        }

        private void OnGroupsPageVisibleChanged(object sender, EventArgs e)
        {
            if ((sender as XtraTabPage).PageVisible)
            {
                groupRowsView.RefreshData();
            }
        }

        private void OnStatisticsPageVisibleChanged(object sender, EventArgs e)
        {
            if ((sender as XtraTabPage).PageVisible)
            {
                statisticsView.RefreshData();
            }
        }

        /// <summary>
        /// Export permission can be changed only while the summary option is on. The designer
        /// starts allowExportCheck disabled.
        /// </summary>
        private void OnShowSummaryChanged(object sender, EventArgs e)
        {
            GetProject().ShowSummary = showSummaryCheck.Checked;
            allowExportCheck.Enabled = GetProject().ShowSummary;
        }

        private void OnAllowExportChanged(object sender, EventArgs e)
        {
            GetProject().AllowExport = allowExportCheck.Checked;
        }

        private void OnShowTargetChanged(object sender, EventArgs e)
        {
            ShowTargetColumn(showTargetCheck.Checked);
        }

        /// <summary>
        /// Paints the legend. One numbered swatch per page sits right of sourcesLabel, in the
        /// palette colours the headers use. Rule colours sit on a black strip right of rulesLabel,
        /// 26 px per source plus 1: with 3 sources it is 79 px wide.
        /// </summary>
        private void OnLegendPaint(object sender, PaintEventArgs e)
        {
            if (session != null)
            {
                int left = sourcesLabel.Left + sourcesLabel.Width;
                int top = sourcesLabel.Top;
                for (int i = 0; i < session.PageCount(); i++)
                {
                    ColorPalette.ColorEntry colors = ColorPalette.GetEntry(i);
                    DrawLegendItem(left, top, e.Graphics, i, colors.BackColor, 12, 1);
                }
                left = rulesLabel.Left + rulesLabel.Width;
                top = rulesLabel.Top;
                Rectangle background = new Rectangle(left, top, GetProject().SourceCount * 13 * 2 + 1, 14);
                SolidBrush backgroundBrush = new SolidBrush(Color.Black);
                e.Graphics.FillRectangle(backgroundBrush, background);
                for (int i = 0; i < GetProject().SourceCount; i++)
                {
                    DrawLegendItem(left, top, e.Graphics, i, highlightRules.GetRule(i).Color, 12, 1);
                }
            }
        }

        /// <summary>
        /// Item n starts at spacing + (spacing + size)·2n: the number text in a box two sizes wide,
        /// then the swatch. With size 12 and spacing 1, item 2 starts at 53, and its swatch sits at
        /// 66 as a 10×10 square after inflating. Text and swatch share the colour.
        /// </summary>
        private void DrawLegendItem(int left, int top, Graphics graphics, int index, Color color, int size, int spacing)
        {
            int offset = spacing + (spacing + size) * index * 2;
            int y = top;
            Rectangle textBounds = new Rectangle(left + offset, y, size * 2, size);
            y++;
            Rectangle swatch = new Rectangle(left + offset + size + spacing, y, size, size);
            swatch.Inflate(-1, -1);
            SolidBrush brush = new SolidBrush(color);
            graphics.DrawString((index + 1).ToString() + UiText.Separator(), new Font(sourcesLabel.Font, FontStyle.Bold), brush, textBounds);
            graphics.FillRectangle(brush, swatch);
        }

        public SessionReadyHandler GetSessionReady()
        {
            return sessionReady;
        }

        public void SetSessionReady(SessionReadyHandler handler)
        {
            sessionReady = handler;
        }

        /// <summary>
        /// The components container holds the bar manager and the tooltip controller. Child
        /// controls are disposed by the base class.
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
        /// Designer layout. Main tabs are progress, results, merge (hidden) and rules. Results
        /// holds groups, duplicates and statistics. On the groups page the group list docks at the
        /// top, 180 px high, with a splitter above the rows grid. Every control is put in init or
        /// layout-suspended mode before its properties are set and resumed at the end. The grid and
        /// button event handlers are wired here. The primary, variant and column filter buttons
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AnalysisWorkspace));
            SuperToolTip exportSuperTip = new SuperToolTip();
            ToolTipItem exportTipItem = new ToolTipItem();
            SuperToolTip primaryFilterSuperTip = new SuperToolTip();
            ToolTipItem primaryFilterTipItem = new ToolTipItem();
            SuperToolTip variantFilterSuperTip = new SuperToolTip();
            ToolTipItem variantFilterTipItem = new ToolTipItem();
            SuperToolTip selectionSuperTip = new SuperToolTip();
            ToolTipItem selectionTipItem = new ToolTipItem();
            SuperToolTip resetSuperTip = new SuperToolTip();
            ToolTipItem resetTipItem = new ToolTipItem();
            BarManager = new BarManager(components);
            ToolBar = new Bar();
            MainBar = new Bar();
            exportButton = new BarButtonItem();
            primaryFilterButton = new BarButtonItem();
            variantFilterButton = new BarButtonItem();
            selectionButton = new BarButtonItem();
            resetButton = new BarButtonItem();
            settingsButton = new BarButtonItem();
            columnFilterButton = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            secondaryFilterButton = new BarButtonItem();
            mainTabs = new XtraTabControl();
            progressPage = new XtraTabPage();
            pagesGrid = new GridControl();
            pagesView = new GridViewAdapter();
            progressPanel = new PanelControl();
            remainingLabel = new LabelControl();
            cancelButton = new CheckButton();
            elapsedLabel = new LabelControl();
            stageLabel = new LabelControl();
            readCountLabel = new LabelControl();
            progressBar = new ProgressBarControl();
            resultsPage = new XtraTabPage();
            resultsTabs = new XtraTabControl();
            groupsPage = new XtraTabPage();
            groupsSplitter = new SplitterControl();
            groupRowsGrid = new GridControl();
            groupRowsView = new GridViewAdapter();
            groupsGrid = new GridControl();
            groupsView = new GridViewAdapter();
            duplicatesPage = new XtraTabPage();
            duplicatesLayout = new ColumnLayout();
            statisticsPage = new XtraTabPage();
            statisticsGrid = new GridControl();
            statisticsView = new GridViewAdapter();
            mergePage = new XtraTabPage();
            mergeGrid = new GridControl();
            mergeView = new GridViewAdapter();
            mergeProgressPanel = new PanelControl();
            mergeBusyLabel = new System.Windows.Forms.Label();
            mergeCancelButton = new CheckButton();
            mergeElapsedLabel = new LabelControl();
            mergeProgressBar = new ProgressBarControl();
            mergeTopPanel = new PanelControl();
            mergeEnabledCheck = new CheckEdit();
            mergeSidePanel = new PanelControl();
            mergeMoveDownButton = new SimpleButton();
            mergeMoveUpButton = new SimpleButton();
            rulesPage = new XtraTabPage();
            rulesPanel = new PanelControl();
            rulesGrid = new GridControl();
            rulesView = new GridViewAdapter();
            rulesLayout = new ColumnLayout();
            rulesSidePanel = new PanelControl();
            rulesMoveDownButton = new SimpleButton();
            rulesMoveUpButton = new SimpleButton();
            rulesProgressPanel = new PanelControl();
            rulesCancelButton = new CheckButton();
            rulesElapsedLabel = new LabelControl();
            rulesProgressBar = new ProgressBarControl();
            rulesTopPanel = new PanelControl();
            mergeButton = new SimpleButton();
            showTargetCheck = new CheckEdit();
            applyRulesButton = new SimpleButton();
            infoLabel = new LabelControl();
            toolTipController = new ToolTipController(components);
            legendPanel = new PanelControl();
            legendKeyPanel = new PanelControl();
            bestValueSwatch = new System.Windows.Forms.Panel();
            changedValueLabel = new LabelControl();
            changedValueSwatch = new System.Windows.Forms.Panel();
            bestValueLabel = new LabelControl();
            rulesLabel = new LabelControl();
            sourcesLabel = new LabelControl();
            allowExportCheck = new CheckEdit();
            showSummaryCheck = new CheckEdit();
            ((ISupportInitialize)BarManager).BeginInit();
            ((ISupportInitialize)mainTabs).BeginInit();
            mainTabs.SuspendLayout();
            progressPage.SuspendLayout();
            ((ISupportInitialize)pagesGrid).BeginInit();
            ((ISupportInitialize)pagesView).BeginInit();
            ((ISupportInitialize)progressPanel).BeginInit();
            progressPanel.SuspendLayout();
            ((ISupportInitialize)progressBar.Properties).BeginInit();
            resultsPage.SuspendLayout();
            ((ISupportInitialize)resultsTabs).BeginInit();
            resultsTabs.SuspendLayout();
            groupsPage.SuspendLayout();
            ((ISupportInitialize)groupRowsGrid).BeginInit();
            ((ISupportInitialize)groupRowsView).BeginInit();
            ((ISupportInitialize)groupsGrid).BeginInit();
            ((ISupportInitialize)groupsView).BeginInit();
            duplicatesPage.SuspendLayout();
            statisticsPage.SuspendLayout();
            ((ISupportInitialize)statisticsGrid).BeginInit();
            ((ISupportInitialize)statisticsView).BeginInit();
            mergePage.SuspendLayout();
            ((ISupportInitialize)mergeGrid).BeginInit();
            ((ISupportInitialize)mergeView).BeginInit();
            ((ISupportInitialize)mergeProgressPanel).BeginInit();
            mergeProgressPanel.SuspendLayout();
            ((ISupportInitialize)mergeProgressBar.Properties).BeginInit();
            ((ISupportInitialize)mergeTopPanel).BeginInit();
            mergeTopPanel.SuspendLayout();
            ((ISupportInitialize)mergeEnabledCheck.Properties).BeginInit();
            ((ISupportInitialize)mergeSidePanel).BeginInit();
            mergeSidePanel.SuspendLayout();
            rulesPage.SuspendLayout();
            ((ISupportInitialize)rulesPanel).BeginInit();
            rulesPanel.SuspendLayout();
            ((ISupportInitialize)rulesGrid).BeginInit();
            ((ISupportInitialize)rulesView).BeginInit();
            ((ISupportInitialize)rulesSidePanel).BeginInit();
            rulesSidePanel.SuspendLayout();
            ((ISupportInitialize)rulesProgressPanel).BeginInit();
            rulesProgressPanel.SuspendLayout();
            ((ISupportInitialize)rulesProgressBar.Properties).BeginInit();
            ((ISupportInitialize)rulesTopPanel).BeginInit();
            rulesTopPanel.SuspendLayout();
            ((ISupportInitialize)showTargetCheck.Properties).BeginInit();
            ((ISupportInitialize)legendPanel).BeginInit();
            legendPanel.SuspendLayout();
            ((ISupportInitialize)legendKeyPanel).BeginInit();
            legendKeyPanel.SuspendLayout();
            ((ISupportInitialize)allowExportCheck.Properties).BeginInit();
            ((ISupportInitialize)showSummaryCheck.Properties).BeginInit();
            SuspendLayout();
            // 
            // BarManager
            // 
            BarManager.Bars.AddRange(new Bar[] { ToolBar, MainBar });
            BarManager.DockControls.Add(barDockControlTop);
            BarManager.DockControls.Add(barDockControlBottom);
            BarManager.DockControls.Add(barDockControlLeft);
            BarManager.DockControls.Add(barDockControlRight);
            BarManager.Form = this;
            BarManager.Items.AddRange(new BarItem[] {
                exportButton,
                resetButton,
                primaryFilterButton,
                selectionButton,
                variantFilterButton,
                secondaryFilterButton,
                settingsButton,
                columnFilterButton});
            BarManager.MaxItemId = 19;
            // 
            // ToolBar
            // 
            ToolBar.BarName = UiText.ToolsBarName();
            ToolBar.DockCol = 0;
            ToolBar.DockRow = 0;
            ToolBar.DockStyle = BarDockStyle.Top;
            ToolBar.OptionsBar.AllowRename = true;
            ToolBar.Text = UiText.ToolsBarName();
            // 
            // MainBar
            // 
            MainBar.BarName = UiText.MainBarName();
            MainBar.DockCol = 0;
            MainBar.DockRow = 1;
            MainBar.DockStyle = BarDockStyle.Top;
            MainBar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(exportButton, true),
                new LinkPersistInfo(primaryFilterButton),
                new LinkPersistInfo(variantFilterButton),
                new LinkPersistInfo(selectionButton),
                new LinkPersistInfo(resetButton),
                new LinkPersistInfo(settingsButton),
                new LinkPersistInfo(columnFilterButton)});
            MainBar.OptionsBar.AllowRename = true;
            MainBar.OptionsBar.MultiLine = true;
            MainBar.OptionsBar.UseWholeRow = true;
            MainBar.Text = UiText.MainBarText();
            // 
            // exportButton
            // 
            exportButton.Border = BorderStyles.Office2003;
            exportButton.Caption = UiText.ExportCaption();
            exportButton.Glyph = (Image)resources.GetObject(UiText.ExportImage());
            exportButton.Id = 1;
            exportButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            exportButton.ItemAppearance.Normal.Options.UseFont = true;
            exportButton.Name = UiText.ExportButtonName();
            exportButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            exportTipItem.Text = UiText.ExportTip();
            exportSuperTip.Items.Add(exportTipItem);
            exportButton.SuperTip = exportSuperTip;
            exportButton.ItemClick += OnExportClick;
            // 
            // primaryFilterButton
            // 
            primaryFilterButton.Border = BorderStyles.Office2003;
            primaryFilterButton.ButtonStyle = BarButtonStyle.Check;
            primaryFilterButton.Caption = UiText.PrimaryFilterCaption();
            primaryFilterButton.Glyph = (Image)resources.GetObject(UiText.PrimaryFilterImage());
            primaryFilterButton.Id = 7;
            primaryFilterButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            primaryFilterButton.ItemAppearance.Normal.Options.UseFont = true;
            primaryFilterButton.Name = UiText.PrimaryFilterName();
            primaryFilterButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            primaryFilterTipItem.Text = UiText.PrimaryFilterTip();
            primaryFilterSuperTip.Items.Add(primaryFilterTipItem);
            primaryFilterButton.SuperTip = primaryFilterSuperTip;
            primaryFilterButton.Visibility = BarItemVisibility.Never;
            primaryFilterButton.ItemClick += OnPrimaryFilterClick;
            // 
            // variantFilterButton
            // 
            variantFilterButton.Border = BorderStyles.Office2003;
            variantFilterButton.ButtonStyle = BarButtonStyle.Check;
            variantFilterButton.Caption = UiText.VariantFilterCaption();
            variantFilterButton.Glyph = (Image)resources.GetObject(UiText.VariantFilterImage());
            variantFilterButton.Id = 10;
            variantFilterButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            variantFilterButton.ItemAppearance.Normal.Options.UseFont = true;
            variantFilterButton.Name = UiText.VariantFilterName();
            variantFilterButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            variantFilterTipItem.Text = UiText.VariantFilterCaption();
            variantFilterSuperTip.Items.Add(variantFilterTipItem);
            variantFilterButton.SuperTip = variantFilterSuperTip;
            variantFilterButton.Visibility = BarItemVisibility.Never;
            variantFilterButton.ItemClick += OnVariantFilterClick;
            // 
            // selectionButton
            // 
            selectionButton.Border = BorderStyles.Office2003;
            selectionButton.ButtonStyle = BarButtonStyle.Check;
            selectionButton.Caption = UiText.SelectionCaption();
            selectionButton.Glyph = (Image)resources.GetObject(UiText.SelectionImage());
            selectionButton.Id = 9;
            selectionButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            selectionButton.ItemAppearance.Normal.Options.UseFont = true;
            selectionButton.Name = UiText.SelectionName();
            selectionButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            selectionTipItem.Text = UiText.SelectionTip();
            selectionSuperTip.Items.Add(selectionTipItem);
            selectionButton.SuperTip = selectionSuperTip;
            selectionButton.ItemClick += OnSelectionClick;
            // 
            // resetButton
            // 
            resetButton.Border = BorderStyles.Office2003;
            resetButton.Caption = UiText.ResetCaption();
            resetButton.Glyph = (Image)resources.GetObject(UiText.ResetImage());
            resetButton.Id = 6;
            resetButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            resetButton.ItemAppearance.Normal.Options.UseFont = true;
            resetButton.Name = UiText.ResetName();
            resetButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            resetTipItem.Text = UiText.ResetTip();
            resetSuperTip.Items.Add(resetTipItem);
            resetButton.SuperTip = resetSuperTip;
            resetButton.ItemClick += OnResetClick;
            // 
            // settingsButton
            // 
            settingsButton.Border = BorderStyles.Office2003;
            settingsButton.Caption = UiText.SettingsCaption();
            settingsButton.Glyph = (Image)resources.GetObject(UiText.SettingsImage());
            settingsButton.Id = 15;
            settingsButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            settingsButton.ItemAppearance.Normal.Options.UseFont = true;
            settingsButton.Name = UiText.SettingsName();
            settingsButton.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            settingsButton.ItemClick += OnSettingsClick;
            // 
            // columnFilterButton
            // 
            columnFilterButton.Caption = UiText.ColumnFilterCaption();
            columnFilterButton.Id = 18;
            columnFilterButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            columnFilterButton.ItemAppearance.Normal.Options.UseFont = true;
            columnFilterButton.Name = UiText.ColumnFilterName();
            columnFilterButton.Visibility = BarItemVisibility.Never;
            columnFilterButton.ItemClick += OnColumnFilterClick;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Size = new Size(895, 168);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 665);
            barDockControlBottom.Size = new Size(895, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 168);
            barDockControlLeft.Size = new Size(0, 497);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(895, 168);
            barDockControlRight.Size = new Size(0, 497);
            // 
            // secondaryFilterButton
            // 
            secondaryFilterButton.Border = BorderStyles.Office2003;
            secondaryFilterButton.ButtonStyle = BarButtonStyle.Check;
            secondaryFilterButton.Caption = UiText.SecondaryFilterCaption();
            secondaryFilterButton.Id = 11;
            secondaryFilterButton.ItemAppearance.Normal.Font = new Font(UiText.FontName(), 22f, FontStyle.Regular, GraphicsUnit.World);
            secondaryFilterButton.ItemAppearance.Normal.Options.UseFont = true;
            secondaryFilterButton.Name = UiText.SecondaryFilterName();
            secondaryFilterButton.ItemClick += OnSecondaryFilterClick;
            // 
            // mainTabs
            // 
            mainTabs.Dock = DockStyle.Fill;
            mainTabs.Location = new Point(0, 202);
            mainTabs.Name = UiText.MainTabsName();
            mainTabs.SelectedTabPage = progressPage;
            mainTabs.Size = new Size(895, 463);
            mainTabs.TabIndex = 4;
            mainTabs.TabPages.AddRange(new XtraTabPage[] { progressPage, resultsPage, mergePage, rulesPage });
            // 
            // progressPage
            // 
            progressPage.Controls.Add(pagesGrid);
            progressPage.Controls.Add(progressPanel);
            progressPage.Name = UiText.ProgressPageName();
            progressPage.Size = new Size(889, 435);
            progressPage.Text = UiText.ProgressPageText();
            progressPage.Tooltip = UiText.ProgressPageTip();
            // 
            // pagesGrid
            // 
            pagesGrid.Dock = DockStyle.Fill;
            pagesGrid.Location = new Point(0, 0);
            pagesGrid.MainView = pagesView;
            pagesGrid.Name = UiText.PagesGridName();
            pagesGrid.Size = new Size(889, 411);
            pagesGrid.TabIndex = 3;
            pagesGrid.ViewCollection.AddRange(new BaseView[] { pagesView });
            // 
            // pagesView
            // 
            pagesView.GridControl = pagesGrid;
            pagesView.SetLayout(null);
            pagesView.Name = UiText.PagesViewName();
            pagesView.OptionsView.ColumnAutoWidth = false;
            // 
            // progressPanel
            // 
            progressPanel.Controls.Add(remainingLabel);
            progressPanel.Controls.Add(cancelButton);
            progressPanel.Controls.Add(elapsedLabel);
            progressPanel.Controls.Add(stageLabel);
            progressPanel.Controls.Add(readCountLabel);
            progressPanel.Controls.Add(progressBar);
            progressPanel.Dock = DockStyle.Bottom;
            progressPanel.Location = new Point(0, 411);
            progressPanel.Name = UiText.ProgressPanelName();
            progressPanel.Size = new Size(889, 24);
            progressPanel.TabIndex = 2;
            // 
            // remainingLabel
            // 
            remainingLabel.Location = new Point(229, 7);
            remainingLabel.Name = UiText.RemainingLabelName();
            remainingLabel.Size = new Size(51, 13);
            remainingLabel.TabIndex = 7;
            remainingLabel.Text = UiText.RemainingLabelText();
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelButton.Image = (Image)resources.GetObject(UiText.CancelImage());
            cancelButton.ImageLocation = ImageLocation.MiddleLeft;
            cancelButton.Location = new Point(719, 2);
            cancelButton.Name = UiText.CancelButtonName();
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 6;
            cancelButton.Text = UiText.CancelText();
            // 
            // elapsedLabel
            // 
            elapsedLabel.Location = new Point(142, 7);
            elapsedLabel.Name = UiText.ElapsedLabelName();
            elapsedLabel.Size = new Size(26, 13);
            elapsedLabel.TabIndex = 4;
            elapsedLabel.Text = UiText.ElapsedLabelText();
            // 
            // stageLabel
            // 
            stageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            stageLabel.Location = new Point(743, 5);
            stageLabel.Name = UiText.StageLabelName();
            stageLabel.Size = new Size(26, 13);
            stageLabel.TabIndex = 3;
            stageLabel.Text = UiText.StageLabelText();
            // 
            // readCountLabel
            // 
            readCountLabel.Location = new Point(5, 7);
            readCountLabel.Name = UiText.ReadCountLabelName();
            readCountLabel.Size = new Size(43, 13);
            readCountLabel.TabIndex = 3;
            readCountLabel.Text = UiText.ReadCountLabelText();
            // 
            // progressBar
            // 
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(365, 4);
            progressBar.Name = UiText.ProgressBarName();
            progressBar.Properties.ShowTitle = true;
            progressBar.Properties.Step = 1;
            progressBar.Size = new Size(348, 18);
            progressBar.TabIndex = 2;
            progressBar.Visible = false;
            // 
            // resultsPage
            // 
            resultsPage.Controls.Add(resultsTabs);
            resultsPage.Name = UiText.ResultsPageName();
            resultsPage.Size = new Size(889, 435);
            resultsPage.Text = UiText.ResultsPageText();
            resultsPage.Tooltip = UiText.ResultsPageTip();
            // 
            // resultsTabs
            // 
            resultsTabs.Dock = DockStyle.Fill;
            resultsTabs.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            resultsTabs.Location = new Point(0, 0);
            resultsTabs.Name = UiText.ResultsTabsName();
            resultsTabs.SelectedTabPage = groupsPage;
            resultsTabs.Size = new Size(889, 435);
            resultsTabs.TabIndex = 7;
            resultsTabs.TabPages.AddRange(new XtraTabPage[] { groupsPage, duplicatesPage, statisticsPage });
            // 
            // groupsPage
            // 
            groupsPage.Controls.Add(groupsSplitter);
            groupsPage.Controls.Add(groupRowsGrid);
            groupsPage.Controls.Add(groupsGrid);
            groupsPage.Name = UiText.GroupsPageName();
            groupsPage.Size = new Size(861, 429);
            groupsPage.Text = UiText.GroupsPageText();
            groupsPage.VisibleChanged += OnGroupsPageVisibleChanged;
            // 
            // groupsSplitter
            // 
            groupsSplitter.Dock = DockStyle.Top;
            groupsSplitter.Location = new Point(0, 180);
            groupsSplitter.Name = UiText.SplitterName();
            groupsSplitter.Size = new Size(861, 5);
            groupsSplitter.TabIndex = 7;
            groupsSplitter.TabStop = false;
            // 
            // groupRowsGrid
            // 
            groupRowsGrid.Dock = DockStyle.Fill;
            groupRowsGrid.Location = new Point(0, 180);
            groupRowsGrid.MainView = groupRowsView;
            groupRowsGrid.Name = UiText.GroupRowsGridName();
            groupRowsGrid.Size = new Size(861, 249);
            groupRowsGrid.TabIndex = 2;
            groupRowsGrid.ViewCollection.AddRange(new BaseView[] { groupRowsView });
            // 
            // groupRowsView
            // 
            groupRowsView.GridControl = groupRowsGrid;
            groupRowsView.SetLayout(null);
            groupRowsView.Name = UiText.GroupRowsViewName();
            groupRowsView.OptionsView.ColumnAutoWidth = false;
            groupRowsView.CustomDrawCell += OnGroupRowCustomDrawCell;
            groupRowsView.CellValueChanging += OnGroupRowCellChanging;
            groupRowsView.MouseMove += OnGridMouseMove;
            // 
            // groupsGrid
            // 
            groupsGrid.Dock = DockStyle.Top;
            groupsGrid.Location = new Point(0, 0);
            groupsGrid.MainView = groupsView;
            groupsGrid.Name = UiText.GroupsGridName();
            groupsGrid.Size = new Size(861, 180);
            groupsGrid.TabIndex = 5;
            groupsGrid.ViewCollection.AddRange(new BaseView[] { groupsView });
            // 
            // groupsView
            // 
            groupsView.GridControl = groupsGrid;
            groupsView.SetLayout(null);
            groupsView.Name = UiText.GroupsViewName();
            groupsView.OptionsView.ColumnAutoWidth = false;
            groupsView.FocusedRowChanged += OnGroupFocusedRowChanged;
            // 
            // duplicatesPage
            // 
            duplicatesPage.Controls.Add(duplicatesLayout);
            duplicatesPage.Name = UiText.DuplicatesPageName();
            duplicatesPage.Size = new Size(861, 429);
            duplicatesPage.Text = UiText.DuplicatesPageText();
            duplicatesPage.VisibleChanged += OnDuplicatesPageVisibleChanged;
            // 
            // duplicatesLayout
            // 
            duplicatesLayout.SetColumns((List<int>)resources.GetObject(UiText.DuplicatesLayoutColumns()));
            duplicatesLayout.Dock = DockStyle.Bottom;
            duplicatesLayout.SetView(null);
            duplicatesLayout.Location = new Point(0, 400);
            duplicatesLayout.Name = UiText.DuplicatesLayoutName();
            duplicatesLayout.Size = new Size(861, 29);
            duplicatesLayout.TabIndex = 0;
            // 
            // statisticsPage
            // 
            statisticsPage.Controls.Add(statisticsGrid);
            statisticsPage.Name = UiText.StatisticsPageName();
            statisticsPage.Size = new Size(861, 429);
            statisticsPage.Text = UiText.StatisticsPageText();
            statisticsPage.VisibleChanged += OnStatisticsPageVisibleChanged;
            // 
            // statisticsGrid
            // 
            statisticsGrid.Dock = DockStyle.Fill;
            statisticsGrid.Location = new Point(0, 0);
            statisticsGrid.MainView = statisticsView;
            statisticsGrid.Name = UiText.StatisticsGridName();
            statisticsGrid.Size = new Size(861, 429);
            statisticsGrid.TabIndex = 0;
            statisticsGrid.ViewCollection.AddRange(new BaseView[] { statisticsView });
            // 
            // statisticsView
            // 
            statisticsView.GridControl = statisticsGrid;
            statisticsView.SetLayout(null);
            statisticsView.Name = UiText.StatisticsViewName();
            statisticsView.OptionsView.ColumnAutoWidth = false;
            statisticsView.CustomDrawCell += OnStatisticsCustomDrawCell;
            statisticsView.CellValueChanging += OnStatisticsCellChanging;
            // 
            // mergePage
            // 
            mergePage.Controls.Add(mergeGrid);
            mergePage.Controls.Add(mergeProgressPanel);
            mergePage.Controls.Add(mergeTopPanel);
            mergePage.Controls.Add(mergeSidePanel);
            mergePage.Name = UiText.MergePageName();
            mergePage.PageVisible = false;
            mergePage.Size = new Size(889, 435);
            mergePage.Text = UiText.MergePageText();
            // 
            // mergeGrid
            // 
            mergeGrid.Dock = DockStyle.Fill;
            mergeGrid.Location = new Point(0, 22);
            mergeGrid.MainView = mergeView;
            mergeGrid.Name = UiText.MergeGridName();
            mergeGrid.Size = new Size(852, 364);
            mergeGrid.TabIndex = 4;
            mergeGrid.ViewCollection.AddRange(new BaseView[] { mergeView });
            mergeGrid.VisibleChanged += OnMergeGridVisibleChanged;
            // 
            // mergeView
            // 
            mergeView.GridControl = mergeGrid;
            mergeView.SetLayout(null);
            mergeView.Name = UiText.MergeViewName();
            mergeView.OptionsView.ColumnAutoWidth = false;
            mergeView.CellValueChanging += OnMergeCellChanging;
            // 
            // mergeProgressPanel
            // 
            mergeProgressPanel.Controls.Add(mergeBusyLabel);
            mergeProgressPanel.Controls.Add(mergeCancelButton);
            mergeProgressPanel.Controls.Add(mergeElapsedLabel);
            mergeProgressPanel.Controls.Add(mergeProgressBar);
            mergeProgressPanel.Dock = DockStyle.Bottom;
            mergeProgressPanel.Location = new Point(0, 386);
            mergeProgressPanel.Name = UiText.MergeProgressPanelName();
            mergeProgressPanel.Size = new Size(852, 49);
            mergeProgressPanel.TabIndex = 7;
            mergeProgressPanel.Visible = false;
            // 
            // mergeBusyLabel
            // 
            mergeBusyLabel.AutoSize = true;
            mergeBusyLabel.Location = new Point(6, 6);
            mergeBusyLabel.Name = UiText.BusyLabelName();
            mergeBusyLabel.Size = new Size(218, 13);
            mergeBusyLabel.TabIndex = 7;
            mergeBusyLabel.Text = UiText.MergeBusyText();
            // 
            // mergeCancelButton
            // 
            mergeCancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            mergeCancelButton.Image = (Image)resources.GetObject(UiText.MergeCancelImage());
            mergeCancelButton.ImageLocation = ImageLocation.MiddleLeft;
            mergeCancelButton.Location = new Point(767, 27);
            mergeCancelButton.Name = UiText.MergeCancelName();
            mergeCancelButton.Size = new Size(75, 23);
            mergeCancelButton.TabIndex = 6;
            mergeCancelButton.Text = UiText.CancelText();
            mergeCancelButton.CheckedChanged += OnMergeCancelChanged;
            // 
            // mergeElapsedLabel
            // 
            mergeElapsedLabel.Location = new Point(5, 32);
            mergeElapsedLabel.Name = UiText.MergeElapsedLabelName();
            mergeElapsedLabel.Size = new Size(26, 13);
            mergeElapsedLabel.TabIndex = 4;
            mergeElapsedLabel.Text = UiText.ElapsedLabelText();
            // 
            // mergeProgressBar
            // 
            mergeProgressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            mergeProgressBar.Location = new Point(127, 29);
            mergeProgressBar.Name = UiText.MergeProgressBarName();
            mergeProgressBar.Properties.ShowTitle = true;
            mergeProgressBar.Properties.Step = 1;
            mergeProgressBar.Size = new Size(634, 18);
            mergeProgressBar.TabIndex = 2;
            // 
            // mergeTopPanel
            // 
            mergeTopPanel.Controls.Add(mergeEnabledCheck);
            mergeTopPanel.Dock = DockStyle.Top;
            mergeTopPanel.Location = new Point(0, 0);
            mergeTopPanel.Name = UiText.TopPanelName();
            mergeTopPanel.Size = new Size(852, 22);
            mergeTopPanel.TabIndex = 6;
            // 
            // mergeEnabledCheck
            // 
            mergeEnabledCheck.Dock = DockStyle.Top;
            mergeEnabledCheck.Location = new Point(2, 2);
            mergeEnabledCheck.Name = UiText.EnabledCheckName();
            mergeEnabledCheck.Properties.Caption = UiText.EnabledCheckCaption();
            mergeEnabledCheck.Size = new Size(848, 19);
            mergeEnabledCheck.TabIndex = 0;
            mergeEnabledCheck.CheckedChanged += OnEnabledCheckChanged;
            // 
            // mergeSidePanel
            // 
            mergeSidePanel.Controls.Add(mergeMoveDownButton);
            mergeSidePanel.Controls.Add(mergeMoveUpButton);
            mergeSidePanel.Dock = DockStyle.Right;
            mergeSidePanel.Location = new Point(852, 0);
            mergeSidePanel.Name = UiText.SidePanelName();
            mergeSidePanel.Size = new Size(37, 435);
            mergeSidePanel.TabIndex = 5;
            // 
            // mergeMoveDownButton
            // 
            mergeMoveDownButton.Image = (Image)resources.GetObject(UiText.MoveDownImage());
            mergeMoveDownButton.ImageLocation = ImageLocation.MiddleCenter;
            mergeMoveDownButton.Location = new Point(5, 37);
            mergeMoveDownButton.Name = UiText.MoveDownName();
            mergeMoveDownButton.Size = new Size(26, 26);
            mergeMoveDownButton.TabIndex = 2;
            mergeMoveDownButton.ToolTip = UiText.MoveDownTip();
            mergeMoveDownButton.Click += OnMergeMoveDownClick;
            // 
            // mergeMoveUpButton
            // 
            mergeMoveUpButton.Image = (Image)resources.GetObject(UiText.MoveUpImage());
            mergeMoveUpButton.ImageLocation = ImageLocation.MiddleCenter;
            mergeMoveUpButton.Location = new Point(5, 5);
            mergeMoveUpButton.Name = UiText.MoveUpName();
            mergeMoveUpButton.Size = new Size(26, 26);
            mergeMoveUpButton.TabIndex = 1;
            mergeMoveUpButton.ToolTip = UiText.MoveUpTip();
            mergeMoveUpButton.Click += OnMergeMoveUpClick;
            // 
            // rulesPage
            // 
            rulesPage.Controls.Add(rulesPanel);
            rulesPage.Controls.Add(rulesProgressPanel);
            rulesPage.Controls.Add(rulesTopPanel);
            rulesPage.Name = UiText.RulesPageName();
            rulesPage.Size = new Size(889, 435);
            rulesPage.Text = UiText.RulesPageText();
            // 
            // rulesPanel
            // 
            rulesPanel.Controls.Add(rulesGrid);
            rulesPanel.Controls.Add(rulesLayout);
            rulesPanel.Controls.Add(rulesSidePanel);
            rulesPanel.Dock = DockStyle.Fill;
            rulesPanel.Location = new Point(0, 43);
            rulesPanel.Name = UiText.RulesPanelName();
            rulesPanel.Size = new Size(889, 360);
            rulesPanel.TabIndex = 12;
            // 
            // rulesGrid
            // 
            rulesGrid.Dock = DockStyle.Fill;
            rulesGrid.Location = new Point(2, 2);
            rulesGrid.MainView = rulesView;
            rulesGrid.Name = UiText.RulesGridName();
            rulesGrid.Size = new Size(848, 326);
            rulesGrid.TabIndex = 10;
            rulesGrid.ViewCollection.AddRange(new BaseView[] { rulesView });
            // 
            // rulesView
            // 
            rulesView.GridControl = rulesGrid;
            rulesView.SetLayout(null);
            rulesView.Name = UiText.RulesViewName();
            rulesView.OptionsCustomization.AllowSort = false;
            rulesView.OptionsView.ColumnAutoWidth = false;
            rulesView.CustomDrawCell += OnRuleCustomDrawCell;
            rulesView.CellValueChanged += OnRuleCellChanged;
            rulesView.CellValueChanging += OnRuleCellChanging;
            // 
            // rulesLayout
            // 
            rulesLayout.SetColumns((List<int>)resources.GetObject(UiText.RulesLayoutColumns()));
            rulesLayout.Dock = DockStyle.Bottom;
            rulesLayout.SetView(null);
            rulesLayout.Location = new Point(2, 328);
            rulesLayout.Name = UiText.RulesLayoutName();
            rulesLayout.Size = new Size(848, 30);
            rulesLayout.TabIndex = 12;
            // 
            // rulesSidePanel
            // 
            rulesSidePanel.Controls.Add(rulesMoveDownButton);
            rulesSidePanel.Controls.Add(rulesMoveUpButton);
            rulesSidePanel.Dock = DockStyle.Right;
            rulesSidePanel.Location = new Point(850, 2);
            rulesSidePanel.Name = UiText.RulesSidePanelName();
            rulesSidePanel.Size = new Size(37, 356);
            rulesSidePanel.TabIndex = 11;
            // 
            // rulesMoveDownButton
            // 
            rulesMoveDownButton.Image = (Image)resources.GetObject(UiText.RulesMoveDownImage());
            rulesMoveDownButton.ImageLocation = ImageLocation.MiddleCenter;
            rulesMoveDownButton.Location = new Point(5, 196);
            rulesMoveDownButton.Name = UiText.RulesMoveDownName();
            rulesMoveDownButton.Size = new Size(26, 26);
            rulesMoveDownButton.TabIndex = 2;
            rulesMoveDownButton.ToolTip = UiText.MoveDownTip();
            rulesMoveDownButton.Click += OnRuleMoveDownClick;
            // 
            // rulesMoveUpButton
            // 
            rulesMoveUpButton.Image = (Image)resources.GetObject(UiText.RulesMoveUpImage());
            rulesMoveUpButton.ImageLocation = ImageLocation.MiddleCenter;
            rulesMoveUpButton.Location = new Point(5, 164);
            rulesMoveUpButton.Name = UiText.RulesMoveUpName();
            rulesMoveUpButton.Size = new Size(26, 26);
            rulesMoveUpButton.TabIndex = 1;
            rulesMoveUpButton.ToolTip = UiText.MoveUpTip();
            rulesMoveUpButton.Click += OnRuleMoveUpClick;
            // 
            // rulesProgressPanel
            // 
            rulesProgressPanel.Controls.Add(rulesCancelButton);
            rulesProgressPanel.Controls.Add(rulesElapsedLabel);
            rulesProgressPanel.Controls.Add(rulesProgressBar);
            rulesProgressPanel.Dock = DockStyle.Bottom;
            rulesProgressPanel.Location = new Point(0, 403);
            rulesProgressPanel.Name = UiText.RulesProgressPanelName();
            rulesProgressPanel.Size = new Size(889, 32);
            rulesProgressPanel.TabIndex = 11;
            rulesProgressPanel.Visible = false;
            // 
            // rulesCancelButton
            // 
            rulesCancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rulesCancelButton.Image = (Image)resources.GetObject(UiText.RulesCancelImage());
            rulesCancelButton.ImageLocation = ImageLocation.MiddleLeft;
            rulesCancelButton.Location = new Point(801, 4);
            rulesCancelButton.Name = UiText.RulesCancelName();
            rulesCancelButton.Size = new Size(78, 23);
            rulesCancelButton.TabIndex = 6;
            rulesCancelButton.Text = UiText.CancelText();
            rulesCancelButton.CheckedChanged += OnMergeCancelChanged;
            // 
            // rulesElapsedLabel
            // 
            rulesElapsedLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rulesElapsedLabel.Location = new Point(5, 9);
            rulesElapsedLabel.Name = UiText.RulesElapsedLabelName();
            rulesElapsedLabel.Size = new Size(26, 13);
            rulesElapsedLabel.TabIndex = 4;
            rulesElapsedLabel.Text = UiText.ElapsedLabelText();
            // 
            // rulesProgressBar
            // 
            rulesProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            rulesProgressBar.Location = new Point(127, 6);
            rulesProgressBar.Name = UiText.RulesProgressBarName();
            rulesProgressBar.Properties.ShowTitle = true;
            rulesProgressBar.Properties.Step = 1;
            rulesProgressBar.Size = new Size(671, 18);
            rulesProgressBar.TabIndex = 2;
            // 
            // rulesTopPanel
            // 
            rulesTopPanel.Controls.Add(mergeButton);
            rulesTopPanel.Controls.Add(showTargetCheck);
            rulesTopPanel.Controls.Add(applyRulesButton);
            rulesTopPanel.Dock = DockStyle.Top;
            rulesTopPanel.Location = new Point(0, 0);
            rulesTopPanel.Name = UiText.RulesTopPanelName();
            rulesTopPanel.Size = new Size(889, 43);
            rulesTopPanel.TabIndex = 9;
            // 
            // mergeButton
            // 
            mergeButton.Appearance.Font = new Font(UiText.FontName(), 16.5f);
            mergeButton.Appearance.Options.UseFont = true;
            mergeButton.Image = (Image)resources.GetObject(UiText.MergeButtonImage());
            mergeButton.Location = new Point(435, 3);
            mergeButton.Name = UiText.MergeButtonName();
            mergeButton.Size = new Size(290, 39);
            mergeButton.TabIndex = 3;
            mergeButton.Text = UiText.MergeButtonText();
            mergeButton.Click += OnMergeClick;
            // 
            // showTargetCheck
            // 
            showTargetCheck.Location = new Point(275, 13);
            showTargetCheck.Name = UiText.ShowTargetCheckName();
            showTargetCheck.Properties.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            showTargetCheck.Properties.Appearance.Options.UseFont = true;
            showTargetCheck.Properties.Caption = UiText.ShowTargetCheckCaption();
            showTargetCheck.Size = new Size(156, 19);
            showTargetCheck.TabIndex = 2;
            showTargetCheck.CheckedChanged += OnShowTargetChanged;
            // 
            // applyRulesButton
            // 
            applyRulesButton.Appearance.Font = new Font(UiText.FontName(), 16.5f);
            applyRulesButton.Appearance.Options.UseFont = true;
            applyRulesButton.Image = (Image)resources.GetObject(UiText.ApplyRulesImage());
            applyRulesButton.Location = new Point(7, 3);
            applyRulesButton.Name = UiText.ApplyRulesName();
            applyRulesButton.Size = new Size(265, 39);
            applyRulesButton.TabIndex = 0;
            applyRulesButton.Text = UiText.ApplyRulesText();
            applyRulesButton.Click += OnApplyRulesClick;
            // 
            // infoLabel
            // 
            infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            infoLabel.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            infoLabel.Appearance.ForeColor = Color.Green;
            infoLabel.Appearance.Image = (Image)resources.GetObject(UiText.InfoLabelImage());
            infoLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            infoLabel.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
            infoLabel.AutoSizeMode = LabelAutoSizeMode.None;
            infoLabel.ImageAlignToText = ImageAlignToText.LeftCenter;
            infoLabel.Location = new Point(67, 3);
            infoLabel.Name = UiText.InfoLabelName();
            infoLabel.Size = new Size(760, 21);
            infoLabel.TabIndex = 4;
            infoLabel.Text = UiText.InfoLabelText();
            // 
            // legendPanel
            // 
            legendPanel.Controls.Add(legendKeyPanel);
            legendPanel.Controls.Add(rulesLabel);
            legendPanel.Controls.Add(sourcesLabel);
            legendPanel.Controls.Add(allowExportCheck);
            legendPanel.Controls.Add(showSummaryCheck);
            legendPanel.Dock = DockStyle.Top;
            legendPanel.Location = new Point(0, 168);
            legendPanel.Name = UiText.LegendPanelName();
            legendPanel.Size = new Size(895, 34);
            legendPanel.TabIndex = 5;
            legendPanel.Paint += OnLegendPaint;
            // 
            // legendKeyPanel
            // 
            legendKeyPanel.Controls.Add(bestValueSwatch);
            legendKeyPanel.Controls.Add(changedValueLabel);
            legendKeyPanel.Controls.Add(changedValueSwatch);
            legendKeyPanel.Controls.Add(bestValueLabel);
            legendKeyPanel.Location = new Point(199, 17);
            legendKeyPanel.Name = UiText.LegendKeyPanelName();
            legendKeyPanel.Size = new Size(193, 17);
            legendKeyPanel.TabIndex = 7;
            // 
            // bestValueSwatch
            // 
            bestValueSwatch.Location = new Point(16, 2);
            bestValueSwatch.Name = UiText.BestValueSwatchName();
            bestValueSwatch.Size = new Size(12, 12);
            bestValueSwatch.TabIndex = 3;
            // 
            // changedValueLabel
            // 
            changedValueLabel.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            changedValueLabel.Appearance.ForeColor = Color.Black;
            changedValueLabel.Location = new Point(110, 2);
            changedValueLabel.Name = UiText.ChangedValueLabelName();
            changedValueLabel.Size = new Size(48, 13);
            changedValueLabel.TabIndex = 6;
            changedValueLabel.Text = UiText.ChangedValueLabelText();
            // 
            // changedValueSwatch
            // 
            changedValueSwatch.Location = new Point(92, 2);
            changedValueSwatch.Name = UiText.ChangedValueSwatchName();
            changedValueSwatch.Size = new Size(12, 12);
            changedValueSwatch.TabIndex = 5;
            // 
            // bestValueLabel
            // 
            bestValueLabel.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            bestValueLabel.Appearance.ForeColor = Color.Black;
            bestValueLabel.Location = new Point(34, 2);
            bestValueLabel.Name = UiText.BestValueLabelName();
            bestValueLabel.Size = new Size(42, 13);
            bestValueLabel.TabIndex = 4;
            bestValueLabel.Text = UiText.BestValueLabelText();
            // 
            // rulesLabel
            // 
            rulesLabel.Appearance.BackColor = Color.Black;
            rulesLabel.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            rulesLabel.Appearance.ForeColor = Color.White;
            rulesLabel.AutoSizeMode = LabelAutoSizeMode.None;
            rulesLabel.Location = new Point(474, 19);
            rulesLabel.Name = UiText.RulesLabelName();
            rulesLabel.Size = new Size(101, 14);
            rulesLabel.TabIndex = 2;
            rulesLabel.Text = UiText.RulesLabelText();
            // 
            // sourcesLabel
            // 
            sourcesLabel.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            sourcesLabel.Appearance.ForeColor = Color.Black;
            sourcesLabel.Location = new Point(480, 2);
            sourcesLabel.Name = UiText.SourcesLabelName();
            sourcesLabel.Size = new Size(128, 13);
            sourcesLabel.TabIndex = 1;
            sourcesLabel.Text = UiText.SourcesLabelText();
            // 
            // allowExportCheck
            // 
            allowExportCheck.Enabled = false;
            allowExportCheck.Location = new Point(2, 16);
            allowExportCheck.Name = UiText.AllowExportCheckName();
            allowExportCheck.Properties.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            allowExportCheck.Properties.Appearance.Options.UseFont = true;
            allowExportCheck.Properties.Caption = UiText.AllowExportCheckCaption();
            allowExportCheck.Size = new Size(191, 19);
            allowExportCheck.TabIndex = 0;
            allowExportCheck.CheckedChanged += OnAllowExportChanged;
            // 
            // showSummaryCheck
            // 
            showSummaryCheck.Location = new Point(2, -1);
            showSummaryCheck.Name = UiText.ShowSummaryCheckName();
            showSummaryCheck.Properties.Appearance.Font = new Font(UiText.FontName(), 8.25f, FontStyle.Bold);
            showSummaryCheck.Properties.Appearance.Options.UseFont = true;
            showSummaryCheck.Properties.Caption = UiText.ShowSummaryCheckCaption();
            showSummaryCheck.Size = new Size(472, 19);
            showSummaryCheck.TabIndex = 0;
            showSummaryCheck.CheckedChanged += OnShowSummaryChanged;
            // 
            // AnalysisWorkspace
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(mainTabs);
            Controls.Add(infoLabel);
            Controls.Add(legendPanel);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = UiText.WorkspaceName();
            Size = new Size(895, 665);
            ((ISupportInitialize)BarManager).EndInit();
            ((ISupportInitialize)mainTabs).EndInit();
            mainTabs.ResumeLayout(false);
            progressPage.ResumeLayout(false);
            ((ISupportInitialize)pagesGrid).EndInit();
            ((ISupportInitialize)pagesView).EndInit();
            ((ISupportInitialize)progressPanel).EndInit();
            progressPanel.ResumeLayout(false);
            progressPanel.PerformLayout();
            ((ISupportInitialize)progressBar.Properties).EndInit();
            resultsPage.ResumeLayout(false);
            ((ISupportInitialize)resultsTabs).EndInit();
            resultsTabs.ResumeLayout(false);
            groupsPage.ResumeLayout(false);
            ((ISupportInitialize)groupRowsGrid).EndInit();
            ((ISupportInitialize)groupRowsView).EndInit();
            ((ISupportInitialize)groupsGrid).EndInit();
            ((ISupportInitialize)groupsView).EndInit();
            duplicatesPage.ResumeLayout(false);
            statisticsPage.ResumeLayout(false);
            ((ISupportInitialize)statisticsGrid).EndInit();
            ((ISupportInitialize)statisticsView).EndInit();
            mergePage.ResumeLayout(false);
            ((ISupportInitialize)mergeGrid).EndInit();
            ((ISupportInitialize)mergeView).EndInit();
            ((ISupportInitialize)mergeProgressPanel).EndInit();
            mergeProgressPanel.ResumeLayout(false);
            mergeProgressPanel.PerformLayout();
            ((ISupportInitialize)mergeProgressBar.Properties).EndInit();
            ((ISupportInitialize)mergeTopPanel).EndInit();
            mergeTopPanel.ResumeLayout(false);
            ((ISupportInitialize)mergeEnabledCheck.Properties).EndInit();
            ((ISupportInitialize)mergeSidePanel).EndInit();
            mergeSidePanel.ResumeLayout(false);
            rulesPage.ResumeLayout(false);
            ((ISupportInitialize)rulesPanel).EndInit();
            rulesPanel.ResumeLayout(false);
            ((ISupportInitialize)rulesGrid).EndInit();
            ((ISupportInitialize)rulesView).EndInit();
            ((ISupportInitialize)rulesSidePanel).EndInit();
            rulesSidePanel.ResumeLayout(false);
            ((ISupportInitialize)rulesProgressPanel).EndInit();
            rulesProgressPanel.ResumeLayout(false);
            rulesProgressPanel.PerformLayout();
            ((ISupportInitialize)rulesProgressBar.Properties).EndInit();
            ((ISupportInitialize)rulesTopPanel).EndInit();
            rulesTopPanel.ResumeLayout(false);
            ((ISupportInitialize)showTargetCheck.Properties).EndInit();
            ((ISupportInitialize)legendPanel).EndInit();
            legendPanel.ResumeLayout(false);
            legendPanel.PerformLayout();
            ((ISupportInitialize)legendKeyPanel).EndInit();
            legendKeyPanel.ResumeLayout(false);
            legendKeyPanel.PerformLayout();
            ((ISupportInitialize)allowExportCheck.Properties).EndInit();
            ((ISupportInitialize)showSummaryCheck.Properties).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Signature of Completed, raised after rules are applied.
        /// </summary>
        public delegate void CompletedHandler();

        /// <summary>
        /// Used by OnMergeProgress to re-invoke itself on the UI thread.
        /// </summary>
        private delegate void ProgressUpdateHandler(TimeSpan elapsed, double percent);

        /// <summary>
        /// Receives the statistics data source built when a search finishes without cancellation.
        /// </summary>
        public delegate void ReportRequestHandler(StatisticsDataSource source);

        /// <summary>
        /// Used by UpdateElapsed to marshal the timer callback onto the UI thread.
        /// </summary>
        private delegate void ElapsedRefreshHandler();

        /// <summary>
        /// Receives the finished, or cancelled, session at the end of ShowResults.
        /// </summary>
        public delegate void SessionReadyHandler(DuplicateFinder session);
    }
}
