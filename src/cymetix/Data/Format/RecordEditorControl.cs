/*
 * Edits a RegexSteps list in a grid with buttons to add, insert, remove and move steps. Setting
 * CurrentCatalog moves the arrayChanged subscription from the old steps to the new ones, rebinds
 * the grid and recomputes the selection. Each button edit goes through stepsChanged, which
 * renumbers the steps with Rebuild, rebinds the grid, re-reads the focused row and calls
 * ChangeHandler. Options fills the combo with the Pattern text of the project's Pages, and Use
 * copies the steps of the entry found under that text. Test runs Apply on the sample text.
 * Show/Hide data only raises RefreshRequested.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Dialogs;
using Matching;
using App.Core;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The editor of the regex steps of one field (the "Regular Expressions" page): the steps in a
    /// grid, buttons to add, insert, remove and move them, a list of the project's predefined
    /// patterns to copy steps from, and a test box that shows the parts a sample value splits
    /// into. Every change is passed to ChangeHandler with the edited steps.
    /// </summary>
    public class RecordEditorControl : XtraUserControl
    {
        public delegate void RefreshHandler();

        private System.ComponentModel.IContainer components = null;
        private PanelControl buttonsPanelControl;
        private SimpleButton addSimpleButton;
        private SimpleButton insertSimpleButton;
        private SimpleButton removeSimpleButton;
        private SimpleButton upSimpleButton;
        private SimpleButton downSimpleButton;
        private SimpleButton hideDataSimpleButton;
        private ComboBoxEdit predefinedComboBoxEdit;
        private SimpleButton usePredefinedSimpleButton;
        private GridControl stepsGridControl;
        private GridView stepsGridView;
        private PanelControl testPanelControl;
        private TextEdit testTextEdit;
        private SimpleButton testSimpleButton;
        private MemoEdit resultMemoEdit;

        /// <summary>
        /// The steps whose arrayChanged this control subscribes to; the setter keeps at most one
        /// subscription.
        /// </summary>
        private RegexSteps currentCatalog;
        /// <summary>
        /// Kept in step with the focused row by updateSelection.
        /// </summary>
        private Entry selectedEntry;
        /// <summary>
        /// Its Pages supply the predefined patterns listed in the combo and looked up by Use.
        /// </summary>
        private ProjectDocument options;

        /// <summary>
        /// Told the steps after each change; nothing happens while it is null.
        /// </summary>
        public RegexSteps.CatalogChangeHandler ChangeHandler;
        /// <summary>
        /// Raised only by the Show/Hide data button.
        /// </summary>
        public event RefreshHandler RefreshRequested;

        public RecordEditorControl()
        {
            InitializeComponent();
            // With no steps set, every button except Show/Hide data starts disabled.
            enableButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonsPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.addSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.insertSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.upSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.downSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.hideDataSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.predefinedComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.usePredefinedSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.stepsGridControl = new DevExpress.XtraGrid.GridControl();
            this.stepsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.testPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.testTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.testSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.resultMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.stepsGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonsPanelControl
            // 
            this.buttonsPanelControl.Controls.Add(this.addSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.insertSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.removeSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.upSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.downSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.predefinedComboBoxEdit);
            this.buttonsPanelControl.Controls.Add(this.usePredefinedSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.hideDataSimpleButton);
            this.buttonsPanelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonsPanelControl.Location = new System.Drawing.Point(0, 0);
            this.buttonsPanelControl.Name = "buttonsPanelControl";
            this.buttonsPanelControl.Size = new System.Drawing.Size(720, 32);
            this.buttonsPanelControl.TabIndex = 0;
            // 
            // addSimpleButton
            // 
            this.addSimpleButton.Location = new System.Drawing.Point(4, 4);
            this.addSimpleButton.Name = "addSimpleButton";
            this.addSimpleButton.Size = new System.Drawing.Size(60, 23);
            this.addSimpleButton.TabIndex = 0;
            this.addSimpleButton.Text = "Add";
            this.addSimpleButton.Click += new System.EventHandler(this.addSimpleButton_Click);
            // 
            // insertSimpleButton
            // 
            this.insertSimpleButton.Location = new System.Drawing.Point(68, 4);
            this.insertSimpleButton.Name = "insertSimpleButton";
            this.insertSimpleButton.Size = new System.Drawing.Size(60, 23);
            this.insertSimpleButton.TabIndex = 1;
            this.insertSimpleButton.Text = "Insert";
            this.insertSimpleButton.Click += new System.EventHandler(this.insertSimpleButton_Click);
            // 
            // removeSimpleButton
            // 
            this.removeSimpleButton.Location = new System.Drawing.Point(132, 4);
            this.removeSimpleButton.Name = "removeSimpleButton";
            this.removeSimpleButton.Size = new System.Drawing.Size(60, 23);
            this.removeSimpleButton.TabIndex = 2;
            this.removeSimpleButton.Text = "Remove";
            this.removeSimpleButton.Click += new System.EventHandler(this.removeSimpleButton_Click);
            // 
            // upSimpleButton
            // 
            this.upSimpleButton.Location = new System.Drawing.Point(196, 4);
            this.upSimpleButton.Name = "upSimpleButton";
            this.upSimpleButton.Size = new System.Drawing.Size(40, 23);
            this.upSimpleButton.TabIndex = 3;
            this.upSimpleButton.Text = "Up";
            this.upSimpleButton.Click += new System.EventHandler(this.upSimpleButton_Click);
            // 
            // downSimpleButton
            // 
            this.downSimpleButton.Location = new System.Drawing.Point(240, 4);
            this.downSimpleButton.Name = "downSimpleButton";
            this.downSimpleButton.Size = new System.Drawing.Size(50, 23);
            this.downSimpleButton.TabIndex = 4;
            this.downSimpleButton.Text = "Down";
            this.downSimpleButton.Click += new System.EventHandler(this.downSimpleButton_Click);
            // 
            // predefinedComboBoxEdit
            // 
            this.predefinedComboBoxEdit.Location = new System.Drawing.Point(300, 6);
            this.predefinedComboBoxEdit.Name = "predefinedComboBoxEdit";
            this.predefinedComboBoxEdit.Size = new System.Drawing.Size(170, 20);
            this.predefinedComboBoxEdit.TabIndex = 5;
            // 
            // usePredefinedSimpleButton
            // 
            this.usePredefinedSimpleButton.Location = new System.Drawing.Point(474, 4);
            this.usePredefinedSimpleButton.Name = "usePredefinedSimpleButton";
            this.usePredefinedSimpleButton.Size = new System.Drawing.Size(50, 23);
            this.usePredefinedSimpleButton.TabIndex = 6;
            this.usePredefinedSimpleButton.Text = "Use";
            this.usePredefinedSimpleButton.Click += new System.EventHandler(this.usePredefinedSimpleButton_Click);
            // 
            // hideDataSimpleButton
            // 
            this.hideDataSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hideDataSimpleButton.Location = new System.Drawing.Point(626, 4);
            this.hideDataSimpleButton.Name = "hideDataSimpleButton";
            this.hideDataSimpleButton.Size = new System.Drawing.Size(90, 23);
            this.hideDataSimpleButton.TabIndex = 7;
            this.hideDataSimpleButton.Text = "Show/Hide data";
            this.hideDataSimpleButton.Click += new System.EventHandler(this.hideDataSimpleButton_Click);
            // 
            // stepsGridControl
            // 
            this.stepsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stepsGridControl.Location = new System.Drawing.Point(0, 32);
            this.stepsGridControl.MainView = this.stepsGridView;
            this.stepsGridControl.Name = "stepsGridControl";
            this.stepsGridControl.Size = new System.Drawing.Size(720, 290);
            this.stepsGridControl.TabIndex = 1;
            this.stepsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.stepsGridView});
            // 
            // stepsGridView
            // 
            this.stepsGridView.GridControl = this.stepsGridControl;
            this.stepsGridView.Name = "stepsGridView";
            this.stepsGridView.OptionsView.ShowGroupPanel = false;
            this.stepsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.stepsGridView_FocusedRowChanged);
            this.stepsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.stepsGridView_CellValueChanged);
            // 
            // testPanelControl
            // 
            this.testPanelControl.Controls.Add(this.testTextEdit);
            this.testPanelControl.Controls.Add(this.testSimpleButton);
            this.testPanelControl.Controls.Add(this.resultMemoEdit);
            this.testPanelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.testPanelControl.Location = new System.Drawing.Point(0, 322);
            this.testPanelControl.Name = "testPanelControl";
            this.testPanelControl.Size = new System.Drawing.Size(720, 104);
            this.testPanelControl.TabIndex = 2;
            // 
            // testTextEdit
            // 
            this.testTextEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.testTextEdit.Location = new System.Drawing.Point(4, 6);
            this.testTextEdit.Name = "testTextEdit";
            this.testTextEdit.Size = new System.Drawing.Size(628, 20);
            this.testTextEdit.TabIndex = 0;
            // 
            // testSimpleButton
            // 
            this.testSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.testSimpleButton.Location = new System.Drawing.Point(641, 4);
            this.testSimpleButton.Name = "testSimpleButton";
            this.testSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.testSimpleButton.TabIndex = 1;
            this.testSimpleButton.Text = "Test";
            this.testSimpleButton.Click += new System.EventHandler(this.testSimpleButton_Click);
            // 
            // resultMemoEdit
            // 
            this.resultMemoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultMemoEdit.Location = new System.Drawing.Point(4, 32);
            this.resultMemoEdit.Name = "resultMemoEdit";
            this.resultMemoEdit.Size = new System.Drawing.Size(712, 68);
            this.resultMemoEdit.TabIndex = 2;
            // 
            // RecordEditorControl
            // 
            this.Controls.Add(this.stepsGridControl);
            this.Controls.Add(this.testPanelControl);
            this.Controls.Add(this.buttonsPanelControl);
            this.Name = "RecordEditorControl";
            this.Size = new System.Drawing.Size(720, 426);
            ((System.ComponentModel.ISupportInitialize)(this.stepsGridControl)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The steps shown; null empties the grid. A change made in the grid (RegexSteps.SetData)
        /// reaches ChangeHandler through the steps' own notification.
        /// </summary>
        public RegexSteps CurrentCatalog
        {
            get
            {
                return currentCatalog;
            }
            set
            {
                if (currentCatalog != null)
                {
                    // The old steps are unsubscribed first, so their changes stop reaching
                    // ChangeHandler. A new delegate instance removes the old one because delegates
                    // compare by target and method.
                    currentCatalog.arrayChanged -= new RegexSteps.CatalogChangeHandler(catalogChanged);
                }
                currentCatalog = value;
                if (currentCatalog != null)
                {
                    currentCatalog.arrayChanged += new RegexSteps.CatalogChangeHandler(catalogChanged);
                }
                // The grid is bound before the selection is read, so focusedIndex sees the rows of
                // the new steps.
                bindGrid();
                updateSelection();
            }
        }

        /// <summary>
        /// The step of the focused grid row, or null.
        /// </summary>
        public Entry SelectedEntry
        {
            get { return selectedEntry; }
            // Only stores the value: the grid focus and the button states do not change.
            set { selectedEntry = value; }
        }

        /// <summary>
        /// The project whose predefined patterns are offered to copy steps from.
        /// </summary>
        public ProjectDocument Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
                // Each assignment refills the combo from scratch, and a null project leaves it
                // empty.
                fillPredefined();
            }
        }

        private void fillPredefined()
        {
            predefinedComboBoxEdit.Properties.Items.Clear();
            if (options != null && options.Pages != null)
            {
                for (int i = 0; i < options.Pages.RecordCount; i++)
                {
                    // The pattern text shown here is the name that FindEntry later looks up.
                    predefinedComboBoxEdit.Properties.Items.Add(((FilterBase)options.Pages[i]).Pattern);
                }
            }
        }

        private void bindGrid()
        {
            stepsGridControl.DataSource = null;
            stepsGridView.Columns.Clear();
            if (currentCatalog != null)
            {
                stepsGridControl.DataSource = new global::App.Index.GridDataSource(currentCatalog);
            }
            // Group and number are set by RegexSteps.Rebuild, not typed in.
            if (stepsGridView.Columns.Count > (int)RegexSteps.Column.Number)
            {
                stepsGridView.Columns[(int)RegexSteps.Column.Group].OptionsColumn.AllowEdit = false;
                stepsGridView.Columns[(int)RegexSteps.Column.Number].OptionsColumn.AllowEdit = false;
            }
        }

        private void enableButtons()
        {
            bool hasCatalog = currentCatalog != null;
            addSimpleButton.Enabled = hasCatalog;
            insertSimpleButton.Enabled = hasCatalog;
            // Remove, Up and Down also need a selected step.
            removeSimpleButton.Enabled = hasCatalog && selectedEntry != null;
            upSimpleButton.Enabled = hasCatalog && selectedEntry != null;
            downSimpleButton.Enabled = hasCatalog && selectedEntry != null;
            usePredefinedSimpleButton.Enabled = hasCatalog;
            testSimpleButton.Enabled = hasCatalog;
        }

        private int focusedIndex()
        {
            int index = -1;
            if (currentCatalog != null && stepsGridView.FocusedRowHandle >= 0)
            {
                index = stepsGridView.GetDataSourceRowIndex(stepsGridView.FocusedRowHandle);
                // An index at or past RuleCount gives -1, just as a negative row handle does.
                if (index >= currentCatalog.RuleCount)
                {
                    index = -1;
                }
            }
            return index;
        }

        /// <summary>
        /// Renumbers the steps, shows them again and tells ChangeHandler.
        /// </summary>
        private void stepsChanged()
        {
            // Rebuild runs before binding, so the grid shows the renumbered group and number
            // columns.
            currentCatalog.Rebuild();
            bindGrid();
            // The rows were replaced, so the selection is read again, which may drop it or move it
            // to the new focused row.
            updateSelection();
            // ChangeHandler is called directly here with the edited steps.
            catalogChanged(currentCatalog);
        }

        private void catalogChanged(RegexSteps sender)
        {
            if (ChangeHandler != null)
            {
                ChangeHandler(sender);
            }
        }

        private void addSimpleButton_Click(object sender, EventArgs e)
        {
            // A new step opens a new group after the last one.
            currentCatalog.AddRule(new Entry());
            stepsChanged();
        }

        private void insertSimpleButton_Click(object sender, EventArgs e)
        {
            // A step inserted here joins the group of the focused step (group 0 when none).
            Entry entry = new Entry();
            // Only the group is set here; InsertRule decides where the step goes in the list.
            entry.Group = selectedEntry != null ? selectedEntry.Group : 0;
            currentCatalog.InsertRule(entry);
            stepsChanged();
        }

        private void removeSimpleButton_Click(object sender, EventArgs e)
        {
            // Without a selected step, nothing is removed and nothing is reported.
            if (selectedEntry != null)
            {
                currentCatalog.RemoveRule(selectedEntry);
                stepsChanged();
            }
        }

        private void upSimpleButton_Click(object sender, EventArgs e)
        {
            int index = focusedIndex();
            // When MoveUp reports no move, the steps are not rebuilt and ChangeHandler is not
            // told.
            if (index >= 0 && currentCatalog.MoveUp(index))
            {
                stepsChanged();
            }
        }

        private void downSimpleButton_Click(object sender, EventArgs e)
        {
            int index = focusedIndex();
            // Same as Up: a refused move leaves everything unchanged.
            if (index >= 0 && currentCatalog.MoveDown(index))
            {
                stepsChanged();
            }
        }

        /// <summary>
        /// Replaces the steps with those of the chosen predefined pattern.
        /// </summary>
        private void usePredefinedSimpleButton_Click(object sender, EventArgs e)
        {
            // The combo's text, picked or typed; it counts only if FindEntry finds an entry with
            // that name.
            string name = predefinedComboBoxEdit.Text;
            if (options != null && options.Pages != null && !string.IsNullOrEmpty(name))
            {
                FieldItem item = options.Pages.FindEntry(name);
                if (item != null)
                {
                    // The steps are replaced wholesale; an unknown name leaves them as they were.
                    currentCatalog.Set(item.RegexStepList);
                    stepsChanged();
                }
            }
        }

        private void hideDataSimpleButton_Click(object sender, EventArgs e)
        {
            if (RefreshRequested != null)
            {
                RefreshRequested();
            }
        }

        /// <summary>
        /// Shows each part name with the value the steps give for the test text, one a line, or the
        /// error of a bad pattern.
        /// </summary>
        private void testSimpleButton_Click(object sender, EventArgs e)
        {
            StringBuilder result = new StringBuilder();
            try
            {
                string[] names;
                bool satisfactory;
                // Apply gives the part names and their values for the test text.
                List<string> values = currentCatalog.Apply(testTextEdit.Text, out names, out satisfactory);
                for (int i = 0; i < names.Length; i++)
                {
                    result.Append(names[i]);
                    result.Append(" = ");
                    // When there are fewer values than names, the rest are shown blank: names {a,
                    // b} with values {x} give "a = x" and "b = ".
                    result.Append(i < values.Count ? values[i] : "");
                    result.Append(Environment.NewLine);
                }
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException is caught, which is what .NET Regex throws for an invalid
                // pattern; other exceptions are not handled here.
                result.Append(ex.Message);
            }
            resultMemoEdit.Text = result.ToString();
        }

        private void stepsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            updateSelection();
        }

        /// <summary>
        /// SelectedEntry follows the focused grid row.
        /// </summary>
        private void updateSelection()
        {
            int index = focusedIndex();
            // A non-negative index implies the steps are set, so indexing into them is guarded.
            selectedEntry = index >= 0 ? currentCatalog[index] : null;
            enableButtons();
        }

        private void stepsGridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Redraws the rows after a cell edit; this handler does not call Rebuild or
            // ChangeHandler itself.
            stepsGridView.RefreshData();
        }
    }
}
