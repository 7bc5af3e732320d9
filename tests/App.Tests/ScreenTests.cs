/*
 * Tests that drive the main window's screens through their own controls. Private fields are read
 * by name through reflection, and buttons are pressed as a user would press them. A WinForms timer
 * answers modal windows that would otherwise block the test thread. Project builds a document from
 * CSV texts, and most tests host a panel in a bare Form. Each test changes grids or editors,
 * checks row counts and model state, then closes the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Core;
using App.Editors;
using App.Grid;
using App.Index;
using ColumnMapping;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Matching;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The screens the main window hosts or opens, driven through their own controls.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// Looks up an instance field of the runtime type by name, public or not, and casts its
        /// value. A misspelled name makes GetField return null, so GetValue throws. A value of
        /// another type throws InvalidCastException. Private fields declared only on a base class
        /// are not found by this lookup.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        internal static void Click(object owner, string button)
        {
            // PerformClick raises the button's Click event, so the screen's own handler runs, the
            // same path a mouse click takes.
            Field<IButtonControl>(owner, button).PerformClick();
        }

        private static string TempFolder()
        {
            // The "N" format gives 32 hex digits with no dashes, so each call gets a fresh folder
            // and tests never share files.
            string folder = Path.Combine(Path.GetTempPath(), "screens" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A project with one CSV source, loaded the way the CSV dialog loads it.
        /// </summary>
        private static ProjectDocument Project(params string[] texts)
        {
            Analysis.StoragePaths.CreateAllDirectories();
            ProjectDocument doc = new ProjectDocument();
            for (int i = 0; i < texts.Length; i++)
            {
                // Each text gets its own folder, so two texts become people0.csv and people1.csv
                // in different folders. The file name, not the folder, is what the screens show,
                // as in the "Export people0" caption later.
                string path = Path.Combine(TempFolder(), "people" + i + ".csv");
                File.WriteAllText(path, texts[i]);
                CsvDataSource csv = new CsvDataSource(path, true, ',', '"', '"', '#', "utf-8");
                // Every source is loaded the same way: the current field is selected, then the
                // source is wrapped, loaded and added in that order.
                csv.SetFieldSelected(csv.GetCurrentField(), true);
                DataSource ds = new DataSource(doc);
                ds.A(csv);
                ds.j();
                doc.AddLoadedSource(ds);
            }
            // The first source is the one selected, which is why tab 0 and SelectedIndex 0 are the
            // starting state in the mapping workspace test.
            doc.SelectSource(doc.SourceAt(0));
            return doc;
        }

        /// <summary>
        /// Answers the next message box with its default (OK) button.
        /// </summary>
        internal static void AnswerNextMessageBox(List<string> shown)
        {
            // The timer ticks on the UI thread. It keeps ticking while a modal window runs its own
            // message loop, and that loop is what lets it answer a box that blocks the caller. It
            // must be started before the action that opens the box.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Only a modal form with an AcceptButton counts. The first such form has its
                    // caption added to the list and its accept button pressed. The timer then
                    // stops, so one call answers one window.
                    if (form.Modal && form.AcceptButton != null)
                    {
                        timer.Stop();
                        shown.Add(form.Text);
                        form.AcceptButton.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        [Fact]
        public void LabelDialogAddsEditsAndDeletesPairs()
        {
            GridForm form = new GridForm();
            PairTable saved = new PairTable();
            saved.AddPair("a", "1");
            saved.AddPair("b", "2");
            form.SetTitle(saved.Serialize());
            form.Show();
            ColumnGridView view = Field<ColumnGridView>(form, "View");
            Assert.Equal(2, view.RowCount);

            // Add appends an empty pair (it asked to delete before the wiring was mended).
            Click(form, "btnAdd");
            // Add appends a third row to the two saved pairs "a" and "b".
            Assert.Equal(3, view.RowCount);

            // Delete asks first, then removes the focused pair.
            view.FocusedRowHandle = 0;
            List<string> asked = new List<string>();
            AnswerNextMessageBox(asked);
            Click(form, "btnDel");
            Assert.Single(asked);
            Assert.Equal(2, view.RowCount);

            // The grid's contents come back through GetTitle as the same serialized form that
            // SetTitle took, so the round trip checks the model and not just the view.
            PairTable result = new PairTable();
            result.Deserialize(form.GetTitle());
            Assert.Equal(2, result.RecordCount);
            Assert.Equal("b", result[0].Name);
            Assert.Equal("", result[1].Name);
            form.Close();
        }

        [Fact]
        public void MappingWorkspaceShowsTheSourceAndTheValuesOfTheFocusedField()
        {
            ProjectDocument doc = Project("Name,City\nAnn,Oslo\nBob,Rome\nCid,Oslo\n", "Id,Name,Town\n1,Ann,Oslo\n");
            GridTabPanel panel = new GridTabPanel();
            Form host = new Form();
            panel.Dock = DockStyle.Fill;
            host.Controls.Add(panel);
            panel.Source = doc;
            host.Show();
            Application.DoEvents();

            // Each source's grid sits on its own tab, and the chosen source's rules are in the
            // field grid.
            DevExpress.XtraTab.XtraTabControl tabs = Field<DevExpress.XtraTab.XtraTabControl>(panel, "xtraTabControl2");
            // The first source has two fields (Name, City) and the second has three (Id, Name,
            // Town). The field grid shows 3 rows on tab 1 and 2 rows on tab 0, which proves it
            // follows the chosen tab.
            Assert.Equal(2, tabs.TabPages.Count);
            Assert.Contains(doc.SourceAt(1).Cleaner.GridControl, tabs.TabPages[1].Controls.Cast<Control>());
            ColumnGridView fields = Field<ColumnGridView>(panel, "gvOutputData");
            tabs.SelectedTabPage = tabs.TabPages[1];
            Application.DoEvents();
            Assert.Equal(1, panel.SelectedIndex);
            Assert.Equal(3, fields.RowCount);
            tabs.SelectedTabPage = tabs.TabPages[0];
            Application.DoEvents();
            Assert.Equal(0, panel.SelectedIndex);
            Assert.Equal(2, fields.RowCount);

            // Focusing the City field and asking the structure panel for it lists its values.
            MappingPanel structure = Field<MappingPanel>(panel, "ctlUserDataStructure1");
            // Row 1 of the first source is City, and focusing it sets the panel's FilterText to
            // that name.
            fields.FocusedRowHandle = 1;
            Assert.Equal("City", panel.FilterText);
            structure.PrimaryMapping().Add("Rome", "");
            // RaiseItemClick is invoked through reflection with no arguments to fire the bar
            // button's click as the toolbar would.
            typeof(DevExpress.XtraBars.BarItem).GetMethod("RaiseItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<DevExpress.XtraBars.BarButtonItem>(structure, "actionButton"), null);
            FieldValue value = structure.Source();
            Assert.Equal("City", value.Name);
            Assert.Equal(1, value.GetPrimary().RecordCount);
            // City holds Oslo, Rome and Oslo. The single primary entry is Oslo, with row indexes 0
            // and 2 (Ann and Cid). Rome, added to the primary mapping beforehand, is not among the
            // entries found.
            Assert.Equal("Oslo", value.GetPrimary().GetData(0, 0));
            Assert.Equal(new List<int> { 0, 2 }, value.GetPrimary().GetItem(0).GetIndexes());

            // The panel toggle hides the upper (source) panel.
            Field<DevExpress.XtraBars.BarCheckItem>(panel, "btnPanelToggle").Checked = false;
            Assert.Equal(DevExpress.XtraEditors.SplitPanelVisibility.Panel2, Field<DevExpress.XtraEditors.SplitContainerControl>(panel, "splitContainerControl2").PanelVisibility);
            host.Close();
        }

        [Fact]
        public void AReloadWhileTheFieldsOrFormatPageIsShownFillsItsGrids()
        {
            ProjectDocument doc = Project("Name,City\nAnn,Oslo\n");
            App.MainForm main = new App.MainForm();
            main.Show();
            foreach (string page in new[] { "fieldsPage", "formatPage" })
            {
                // Each pass first shows a page, pumps messages so its switch completes, then loads
                // the project while that page is visible.
                Field<DevExpress.XtraTab.XtraTabControl>(main, "pages").SelectedTabPage = Field<DevExpress.XtraTab.XtraTabPage>(main, page);
                Application.DoEvents();
                main.SetProject(doc);
                Application.DoEvents();
            }
            // The document's one source has the fields Name and City, so a filled field grid has
            // two rows.
            Assert.Equal(2, Field<ColumnGridView>(Field<GridTabPanel>(main, "fieldsPanel"), "gvData").RowCount);
            cymetix.Data.Format.FormatControl format = (cymetix.Data.Format.FormatControl)Field<Control>(main, "formatPage").Controls[0];
            Assert.Equal("Export people0", Field<DevExpress.XtraBars.BarButtonItem>(format, "exportBarButtonItem").Caption);
            main.Close();
        }

        [Fact]
        public void LabelButtonOfAFieldEditsItsLabelOnOkAndNotOnCancel()
        {
            ProjectDocument doc = Project("Name,City\nAnn,Oslo\n");
            GridTabPanel panel = new GridTabPanel();
            Form host = new Form();
            host.Controls.Add(panel);
            panel.Source = doc;
            host.Show();
            Application.DoEvents();
            ColumnGridView fields = Field<ColumnGridView>(panel, "gvData");
            fields.FocusedRowHandle = 1;
            // The label column's editor is a button edit, and pressing its first button opens the
            // pair editor for the focused field, here City on row 1.
            DevExpress.XtraGrid.Columns.GridColumn labels = fields.Columns[(int)FieldMapper.Column.Column17];
            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit button = (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit)labels.ColumnEdit;
            FieldMapper.RuleRecord city = doc.SourceAt(0).Output.Mapper.GetDataRecordField(1);

            // The editor adds a pair, then closes with Cancel (nothing changes) or OK.
            foreach (bool ok in new[] { false, true })
            {
                // The grid gets focus again before each press so that the focused row stays the
                // one the editor works on.
                Field<GridControl>(panel, "gridControlData").Focus();
                Timer timer = new Timer();
                timer.Interval = 100;
                // The timer waits for the GridForm to open, adds one pair, then closes it with
                // Cancel on the first pass and OK on the second.
                timer.Tick += delegate
                {
                    GridForm editor = Application.OpenForms.OfType<GridForm>().FirstOrDefault();
                    if (editor == null) return;
                    timer.Stop();
                    Click(editor, "btnAdd");
                    (ok ? editor.AcceptButton : editor.CancelButton).PerformClick();
                };
                timer.Start();
                // Invoking RaiseButtonPressed through reflection opens the editor modally. The
                // call returns only after the timer has closed it, so the check that follows sees
                // the final label.
                typeof(DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit).GetMethod("RaiseButtonPressed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { button, new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(button.Buttons[0]) });
                PairTable label = new PairTable();
                label.Deserialize(city.LabelInfo);
                // Cancel leaves City's label with no pairs; OK stores the one added pair.
                Assert.Equal(ok ? 1 : 0, label.RecordCount);
            }
            // The grid cell shows the same label text the rule record holds.
            Assert.Equal(city.LabelInfo, fields.GetRowCellValue(1, labels));
            host.Close();
        }

        [Fact]
        public void MappingPanelShowsTheRowsOfTheFocusedValueAndTakesCorrections()
        {
            ProjectDocument doc = Project("Name,City\nAnn,Oslo\nBob,Osl\nCid,Oslo\n");
            IDataCleaner cleaner = doc.SourceAt(0).Cleaner;
            MappingPanel panel = new MappingPanel();
            Form host = new Form();
            panel.Dock = DockStyle.Fill;
            host.Controls.Add(panel);
            host.Show();

            FieldValue city = cleaner.MatchSettings.Find("City");
            city.PrimaryMapping = panel.PrimaryMapping();
            city.SecondaryMapping = panel.SecondaryMapping();
            // The rows are Oslo, Osl and Oslo, and the correction maps Osl to Oslo. With that, the
            // primary and detail grids each hold a single row.
            panel.SecondaryMapping().Add("Osl", "Oslo");
            cleaner.Select(cleaner.MatchSettings.IndexOf("City"));
            panel.SetRows(new App.Index.GridDataSource(cleaner));
            panel.SetSource(city);
            panel.SetIsEditable(true);

            ColumnGridView primary = Field<ColumnGridView>(panel, "primaryView");
            ColumnGridView detail = Field<ColumnGridView>(panel, "detailView");
            ColumnGridView rows = Field<ColumnGridView>(panel, "rowsView");
            Assert.Equal(1, primary.RowCount);
            Assert.Equal(1, detail.RowCount);

            // Focusing a value shows the source rows holding it.
            primary.FocusedRowHandle = GridControl.InvalidRowHandle;
            primary.FocusedRowHandle = 0;
            Assert.Equal(2, rows.RowCount);
            Assert.Equal(MappingPanel.ViewMode.Primary, panel.Mode());

            // Editing a correction goes into the correction list.
            city.GetDetail().SetData("Oslo C", 0, 1);
            Assert.Equal("Oslo C", panel.SecondaryMapping().Lookup("Osl"));

            // Disabling the field drops what was found.
            city.Enabled = false;
            Assert.Equal(0, city.GetPrimary().RecordCount);
            host.Close();
        }

        [Fact]
        public void RuleHostTakesTheRuleOrClosesWithout()
        {
            EditorHost host = new EditorHost();
            QueryBuilderPanel panel = new QueryBuilderPanel(host);
            host.Controls.Add(panel);
            host.Show();
            // Each option sums up its own rule, and a length typed in picks the option it belongs to.
            Field<RadioButton>(panel, "rbRuleAll").Checked = true;
            // The summary text is compared as the panel writes it for each option.
            Assert.Equal("整个匹配值作为匹配关键词", panel.ResultText.Text);
            // The value is set twice so that at least one assignment differs from the current
            // value and raises the change that updates the summary.
            Field<DevExpress.XtraEditors.SpinEdit>(panel, "seRuleNameLeftLen").Value = 2;
            Field<DevExpress.XtraEditors.SpinEdit>(panel, "seRuleNameLeftLen").Value = 3;
            Assert.Equal("取匹配值的前面“3”位作为匹配关键词", panel.ResultText.Text);
            // Controls[0] is the edit box inside the TextEdit; setting its text acts like typing
            // into the field.
            Field<DevExpress.XtraEditors.TextEdit>(panel, "edtRuleNameEqualSignate").Controls[0].Text = "4";
            Assert.Equal("只匹配长度小于“4”的匹配关键词", panel.ResultText.Text);
            // The summary is overwritten before OK, and the host takes the text as it stands then,
            // not as generated.
            panel.ResultText.Text = "rule";
            panel.GetType().GetMethod("OnOkClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, host.DialogResult);
            Assert.Equal("rule", host.RuleText);
            Assert.Equal(0, host.RuleKind);

            EditorHost second = new EditorHost();
            Dialogs.PatternEditor editor = new Dialogs.PatternEditor(second);
            second.Controls.Add(editor);
            second.Show();
            // Cancel leaves the host's RuleText null, so a caller can tell a cancelled edit from
            // an empty rule.
            editor.GetType().GetMethod("CancelButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.Cancel, second.DialogResult);
            Assert.Null(second.RuleText);
        }

        [Fact]
        public void MergerWindowListsTheMergeFieldsOfTheDocument()
        {
            ProjectDocument doc = Project("Name,City,Zip\nAnn,Oslo,0150\n");
            doc.Host.Refresh();
            // Only City and Zip are merge fields; City moves down below Zip.
            doc.Host.SetData(true, 1, (int)ColumnOption.Selected);
            doc.Host.SetData(true, 2, (int)ColumnOption.Selected);
            EditorForm form = new EditorForm(doc);
            form.Show();
            Dialogs.ItemMerger merger = Field<Dialogs.ItemMerger>(form, "merger");
            Assert.Same(doc, merger.GetDocument());
            GridControl grid = (GridControl)merger.Controls[0];
            // The merger's grid shows one row per navigator record, so both counts follow the same
            // document.
            Assert.Equal(doc.Navigator().RecordCount, ((ColumnView)grid.MainView).RowCount);
            // MoveDown(0) moves City down one place, and Zip then sits at index 0.
            Assert.True(doc.Navigator().MoveDown(0));
            Assert.Equal("Zip", doc.Navigator()[0].Name);
            form.Close();
        }

        [Fact]
        public void ScriptPanelSavesChecksAndListsScripts()
        {
            string path = Path.Combine(TempFolder(), "rules.txt");
            // The file's first script has a name and a description line, which the editor shows
            // unchanged on load.
            File.WriteAllText(path, "script first\n// the first one\nx = 1\n");
            ColumnMapping.R scripts = new ColumnMapping.R(path);
            Analysis.SourceEditorPanel panel = new Analysis.SourceEditorPanel();
            Form host = new Form();
            host.Controls.Add(panel);
            host.Show();
            panel.CurrentFile = scripts;
            ICSharpCode.TextEditor.TextEditorControl editor = Field<ICSharpCode.TextEditor.TextEditorControl>(panel, "txtScriptContent");
            Assert.Equal("script first\n// the first one\nx = 1\n", editor.Text);

            // Saving writes the file; a script without a name is reported.
            editor.Text = "script\nx = 1\n";
            // The button both saves the text and checks it. A script line without a name still
            // gets written to the file and is reported in the error panel.
            Click(panel, "btnStartExcute");
            Assert.Equal("script\nx = 1\n", File.ReadAllText(path));
            Assert.True(Field<Control>(panel, "gcErrorInfo").Visible);
            Assert.NotEqual("", Field<DevExpress.XtraEditors.MemoEdit>(panel, "txteErrorInfo").Text);

            // A good file lists its scripts and shows the description of the chosen one.
            editor.Text = "script second\n// the second one\ny = 2\n";
            // A valid text hides the error panel again and makes "second" the selected script,
            // with its comment line as description.
            Click(panel, "btnStartExcute");
            Assert.False(Field<Control>(panel, "gcErrorInfo").Visible);
            Assert.Equal("second", scripts.Selected);
            Assert.Equal("the second one", scripts.A("second"));

            // Typing a script name shows that script's description.
            DevExpress.XtraEditors.TextEdit nameBox = Field<DevExpress.XtraEditors.TextEdit>(panel, "txtScriptName");
            ((TextBox)typeof(DevExpress.XtraEditors.TextEdit).GetProperty("Box", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(nameBox)).Text = "second";
            Assert.Equal("the second one", Field<DevExpress.XtraEditors.TextEdit>(panel, "txtRuleClassifyDescription").Text);
            host.Close();
        }

        [Fact]
        public void WorkFolderGridShowsTheFoldersIgnoresAnEmptyEditAndKeepsTempAfterARestart()
        {
            PathSettingsSource folders = new PathSettingsSource();
            DataGridPanel panel = new DataGridPanel();
            panel.DataSource = new App.Index.GridDataSource(folders);
            Form host = new Form();
            host.Controls.Add(panel);
            host.Show();
            ColumnGridView view = Field<ColumnGridView>(panel, "gridView");
            // The grid has three folder rows, and column 1 of row 0 is the temp folder.
            Assert.Equal(3, view.RowCount);
            Assert.Equal(Analysis.StoragePaths.GetTempFolder(), folders.GetData(0, 1));

            string before = Analysis.StoragePaths.GetTempFolder();
            // A null edit is ignored, and the temp folder stays what it was.
            folders.SetData(null, 0, 1);
            Assert.Equal(before, Analysis.StoragePaths.GetTempFolder());
            host.Close();

            // Temp set alone is kept after a restart, which reads the settings table anew from its file.
            string temp = TempFolder();
            new PathSettingsSource().SetData(temp, 0, 1);
            // Clearing the cached static table and the override, then initializing again, acts
            // like a restart: the temp folder must come from the settings file written above.
            typeof(Analysis.StoragePaths).GetField("settingsTable", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Analysis.StoragePaths.TempFolderOverride = "";
            Analysis.StoragePaths.InitializeSettingsTable();
            Assert.Equal(temp, Analysis.StoragePaths.GetTempFolder());
            new PathSettingsSource().SetData(true, 0, 2);
        }

        [Fact]
        public void CsvDialogKeepsTheChosenFileWhateverSeparatorItFinds()
        {
            string file = Path.Combine(TempFolder(), "people.csv");
            // The file uses semicolons, so the dialog has to find the separator itself while
            // keeping the chosen path.
            File.WriteAllText(file, "Name;City\n\"Ann\";Oslo\n");
            Matching.ExportDialog dialog = new Matching.ExportDialog();
            dialog.Show();
            // The file dialog opens on the file, and its Open button is pressed.
            Field<OpenFileDialog>(dialog, "openFileDialog").FileName = file;
            // Any box shown while the file is opened is answered with its default button; what it
            // said is not checked.
            AnswerNextMessageBox(new List<string>());
            Click(dialog, "btnFileDialog");
            Assert.Equal(file, dialog.FilePath);
            Assert.Equal(';', dialog.Separator);
            dialog.Close();
        }

        [Fact]
        public void AboutAndDocumentPickerOpen()
        {
            // These two windows are only opened and closed, so the test fails only if showing or
            // closing one throws.
            Analysis.AboutForm about = new Analysis.AboutForm();
            about.Show();
            about.Close();

            App.Data.PickerForm picker = new App.Data.PickerForm();
            picker.SetDocument(new DocumentSource(Project("Name,City\nAnn,Oslo\n")));
            picker.Show();
            picker.Close();
        }
    }
}
