using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Analysis;
using App.Core;
using App.Data;
using App.Grid;
using App.Index;
using ColumnMapping;
using cymetix.Data.Format;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Matching;

namespace App
{
    /// <summary>
    /// The program's main window. One ProjectDocument is handed to every page: the source picker and source list,
    /// the field mapping workspace, the Format tab, the match run with its results, the report browser and the
    /// scheduled jobs. The menu holds the project commands, the settings, the rule exploration, the merger window, the
    /// match-definition report and About. As the match run's provider it gets the finished session.
    /// </summary>
    public class MainForm : XtraForm, DataProvider
    {
        private static readonly string ProjectFilter = "*" + PathBuilder.DefaultExtension + "|*" + PathBuilder.DefaultExtension;
        private readonly MenuStrip menu = new MenuStrip();
        private readonly XtraTabControl pages = new XtraTabControl();
        private readonly ExportForm sourcesPage = new ExportForm();
        private readonly XtraTabPage fieldsPage = new XtraTabPage();
        private readonly XtraTabPage formatPage = new XtraTabPage();
        private GridTabPanel fieldsPanel;
        private readonly AnalysisWorkspace matchPage = new AnalysisWorkspace();
        private readonly ReportBrowser reportsPage = new ReportBrowser();
        private readonly RecordsControl jobsPage = new RecordsControl();
        private ProjectDocument project;
        private StatisticsDataSource statistics;

        public MainForm()
        {
            Text = Application.ProductName;
            Size = new System.Drawing.Size(1100, 760);
            StartPosition = FormStartPosition.CenterScreen;
            pages.Dock = DockStyle.Fill;
            AddPage(sourcesPage, "Sources");
            AddPage(fieldsPage, "Fields");
            AddPage(formatPage, "Format");
            AddPage(matchPage, "Matching");
            AddPage(reportsPage, "Reports");
            AddPage(jobsPage, "Jobs");
            Controls.Add(pages);
            AddMenu("&Project", Item("&New", OnNewClick), Item("&Open...", OnOpenClick), Item("&Save", OnSaveClick),
                Item("Save &as...", OnSaveAsClick), Item("E&xit", delegate { Close(); }));
            AddMenu("&Match", Item("&Find duplicates", OnFindClick), Item("&Rule exploration...", OnExploreClick),
                Item("Match &definitions report", OnDefinitionsReportClick), Item("&Auto-map fields", OnAutoMapClick),
                Item("&Merger...", OnMergerClick));
            AddMenu("&Tools", Item("&Work folders...", OnFoldersClick));
            AddMenu("&Help", Item("&About", delegate { ContactDetails.Show(); }));
            Controls.Add(menu);
            MainMenuStrip = menu;
            sourcesPage.formatSelected = OnFormatSelected;
            sourcesPage.exportCompleted = SetProject;
            sourcesPage.jobCreated = delegate { pages.SelectedTabPage = (XtraTabPage)jobsPage.Parent; };
            jobsPage.RecordProvider = delegate { return project; };
            matchPage.ReportRequested = delegate(StatisticsDataSource source) { statistics = source; };
            SetProject(new ProjectDocument());
        }

        public ProjectDocument Project
        {
            get { return project; }
        }

        /// <summary>
        /// Hands the project to every page. The field mapping workspace and the Format tab take a project once, with
        /// its sources loaded, so they are made anew for each change of the sources.
        /// </summary>
        public void SetProject(ProjectDocument document)
        {
            project = document;
            sourcesPage.SetDataSource(document);
            fieldsPanel = null;
            fieldsPage.Controls.Clear();
            formatPage.Controls.Clear();
            if (document.SourceCount > 0)
            {
                fieldsPanel = new GridTabPanel();
                fieldsPanel.Dock = DockStyle.Fill;
                fieldsPanel.Visible = false;
                fieldsPage.Controls.Add(fieldsPanel);
                fieldsPanel.Source = document;
                document.ValidateFieldCounts();
                FormatControl format = new FormatControl();
                format.Dock = DockStyle.Fill;
                format.Visible = false;
                formatPage.Controls.Add(format);
                format.Project = document;
                fieldsPanel.FieldControl = format.MergedFieldControl;
                // Shown once they have the project, as when their page is picked, so a shown page loads their grids.
                fieldsPanel.Visible = true;
                format.Visible = true;
            }
            matchPage.SetProject(document);
            statistics = null;
            reportsPage.ClearData();
            ShowTitle();
        }

        /// <summary>The program's name and the project's file, once it has one.</summary>
        private void ShowTitle()
        {
            Text = Application.ProductName + (string.IsNullOrEmpty(project.DocumentPath) ? "" : " - " + project.DocumentPath);
        }

        /// <summary>Runs the search on the Matching page with the project's threshold and weight.</summary>
        private void StartSearch()
        {
            matchPage.StartSession(this, project.HorizontalScale, project.VerticalScale, true, false);
        }

        /// <summary>The match run is finished and has duplicate groups: the report browser reports on it.</summary>
        public void Attach(DuplicateFinder finder)
        {
            reportsPage.DataSource = finder;
        }

        private void AddPage(Control control, string caption)
        {
            XtraTabPage page = control as XtraTabPage;
            if (page == null)
            {
                page = new XtraTabPage();
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
            }
            page.Text = caption;
            pages.TabPages.Add(page);
        }

        private void AddMenu(string caption, params ToolStripItem[] items)
        {
            ToolStripMenuItem root = new ToolStripMenuItem(caption);
            root.DropDownItems.AddRange(items);
            menu.Items.Add(root);
        }

        private static ToolStripMenuItem Item(string caption, EventHandler handler)
        {
            return new ToolStripMenuItem(caption, null, handler);
        }

        private void OnNewClick(object sender, EventArgs e)
        {
            SetProject(new ProjectDocument());
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = StoragePaths.GetDataFolder();
                dialog.Filter = ProjectFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ProjectDocument document = new ProjectDocument();
                    if (document.Open(dialog.FileName))
                    {
                        document.ReloadSources();
                        SetProject(document);
                    }
                }
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(project.DocumentPath))
            {
                OnSaveAsClick(sender, e);
            }
            else
            {
                project.SaveToFile(project.DocumentPath);
            }
        }

        private void OnSaveAsClick(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.InitialDirectory = StoragePaths.GetDataFolder();
                dialog.DefaultExt = PathBuilder.DefaultExtension;
                dialog.Filter = ProjectFilter;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    project.SaveToFile(dialog.FileName);
                    ShowTitle();
                }
            }
        }

        /// <summary>Validates the match definitions, then runs the search on the Matching page.</summary>
        private void OnFindClick(object sender, EventArgs e)
        {
            string message = "Add a source first.";
            if (project.SourceCount == 0 || !project.Host.Validate(out message))
            {
                XtraMessageBox.Show(this, message, Text);
                return;
            }
            pages.SelectedTabPage = (XtraTabPage)matchPage.Parent;
            StartSearch();
        }

        /// <summary>The rule exploration window runs its analysis through the Matching page.</summary>
        private void OnExploreClick(object sender, EventArgs e)
        {
            AnalysisForm form = new AnalysisForm();
            project.Host.Refresh();
            form.Report = project;
            form.Scope = fieldsPanel;
            form.loadedCallback = delegate(AnalysisWorkspace.SessionReadyHandler ready)
            {
                matchPage.SetSessionReady(ready);
                StartSearch();
            };
            form.closedCallback = delegate { matchPage.SetSessionReady(null); };
            form.Show(this);
        }

        /// <summary>Maps the fields of the other sources onto the primary by name, type and similarity.</summary>
        private void OnAutoMapClick(object sender, EventArgs e)
        {
            project.ApplyZoom(project.HorizontalScale);
            SetProject(project);
        }

        /// <summary>The merger window: the merge fields, and the statistics per source of the last finished run.</summary>
        private void OnMergerClick(object sender, EventArgs e)
        {
            using (App.Editors.EditorForm form = new App.Editors.EditorForm(project))
            {
                form.SetStatistics(statistics);
                form.ShowDialog(this);
            }
        }

        private void OnDefinitionsReportClick(object sender, EventArgs e)
        {
            MatchReport report = new MatchReport();
            report.SetData(project.Host);
            report.ShowPreviewDialog();
        }

        /// <summary>The work folders (temp, projects, export) in a grid; edits go to StoragePaths.</summary>
        private void OnFoldersClick(object sender, EventArgs e)
        {
            DataGridPanel panel = new DataGridPanel();
            panel.DataSource = new App.Index.GridDataSource(new PathSettingsSource());
            using (BaseDialog dialog = NewDialog(panel, 700, 300))
            {
                dialog.Text = "Work folders";
                dialog.ShowDialog(this);
            }
        }

        /// <summary>Asks for a source of the chosen kind and adds it to the project.</summary>
        private void OnFormatSelected(DataSourceType type)
        {
            try
            {
                IMapperDataSource reader = AskForSource(type);
                if (reader == null)
                {
                    return;
                }
                ExportTarget target = reader.GetCurrentField();
                string table = ChooseTable(reader.GetTables(), target.DataType);
                if (table == null)
                {
                    return;
                }
                target.DataType = table;
                reader.SetCurrentField(target);
                reader.SetFieldSelected(target, true);
                DataSource source = new DataSource(project);
                source.A(reader);
                source.j();
                project.AddLoadedSource(source);
                // As on opening a project, the first source becomes the primary while none is selected.
                if (project.FindSelectedSource() == null)
                {
                    project.SelectSource(source);
                    project.Host.Refresh();
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, ex.Message, Text);
            }
        }

        private IMapperDataSource AskForSource(DataSourceType type)
        {
            switch (type)
            {
                case DataSourceType.CSV:
                    using (Matching.ExportDialog dialog = new Matching.ExportDialog())
                    {
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            return null;
                        }
                        // The same arguments as the dialog's own sample preview.
                        return new CsvDataSource(dialog.FilePath, dialog.HasHeader, dialog.Separator, dialog.EscapeChar, dialog.RowTerminator, dialog.QuoteChar, dialog.EncodingName);
                    }
                case DataSourceType.FixedWidthTextFile:
                    using (BaseDialog dialog = NewDialog(new FixedWidthView(), 900, 650))
                    {
                        FixedWidthView view = (FixedWidthView)dialog.Tag;
                        return dialog.ShowDialog(this) == DialogResult.OK ? view.Datos : null;
                    }
                case DataSourceType.MySql:
                case DataSourceType.SqlServer:
                case DataSourceType.Odbc:
                case DataSourceType.DB2:
                case DataSourceType.OleUniversal:
                    return DataSource.AskForConnection(this, type);
                default:
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        dialog.InitialDirectory = StoragePaths.LoadSetting(StoragePaths.PathVariant.Primary, type);
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            return null;
                        }
                        StoragePaths.SaveSetting(Path.GetDirectoryName(dialog.FileName), StoragePaths.PathVariant.Primary, type);
                        return SourceFactory.OpenSource(dialog.FileName);
                    }
            }
        }

        /// <summary>
        /// The table, sheet or view to read: the only one, or the one the user picks; null when cancelled.
        /// </summary>
        private string ChooseTable(DataTable tables, string current)
        {
            if (tables == null || tables.Rows.Count == 0)
            {
                return current ?? "";
            }
            if (tables.Rows.Count == 1)
            {
                return Convert.ToString(tables.Rows[0][0]);
            }
            ListBox list = new ListBox();
            foreach (DataRow row in tables.Rows)
            {
                list.Items.Add(Convert.ToString(row[0]));
            }
            list.SelectedIndex = 0;
            using (BaseDialog dialog = NewDialog(list, 400, 300))
            {
                dialog.Text = "Choose a table";
                list.DoubleClick += delegate { dialog.DialogResult = DialogResult.OK; };
                return dialog.ShowDialog(this) == DialogResult.OK ? (string)list.SelectedItem : null;
            }
        }

        /// <summary>An OK/Cancel dialog around one control (kept in Tag); OK closes it with OK.</summary>
        private static BaseDialog NewDialog(Control content, int width, int height)
        {
            BaseDialog dialog = new BaseDialog();
            dialog.Size = new System.Drawing.Size(width, height);
            content.Dock = DockStyle.Fill;
            dialog.Controls.Add(content);
            content.BringToFront();
            dialog.Tag = content;
            ((Control)dialog.AcceptButton).Click += delegate { dialog.DialogResult = DialogResult.OK; };
            return dialog;
        }
    }
}
