/*
 * Shows the calculated fields of a CalculatedFieldsManager in a read-only grid and changes them
 * through modal MergeColumnsForm dialogs. Setting CalculatedFieldsManager binds the grid. Adding,
 * editing or removing a field then calls refreshGrid, so the grid and the enabled buttons match
 * the manager again. focusedIndex turns the focused grid row back into a position in the manager,
 * and both Edit (button or double-click) and Remove work from that position. The output field list
 * given to the constructor is passed on to each MergeColumnsForm opened here.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using App.Index;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Lists the calculated (merged) columns of a formatter and opens MergeColumnsForm to add a
    /// new one or edit the focused one; Remove deletes the focused one.
    /// </summary>
    public class MergedColumnsManagerForm : XtraForm
    {
        private System.ComponentModel.IContainer components = null;
        private GridControl fieldsGridControl;
        private GridView fieldsGridView;
        private PanelControl buttonsPanelControl;
        private SimpleButton addSimpleButton;
        private SimpleButton editSimpleButton;
        private SimpleButton removeSimpleButton;
        private SimpleButton closeSimpleButton;

        /// <summary>
        /// Passed unchanged to each MergeColumnsForm; nothing else in this form reads it.
        /// </summary>
        private readonly FieldCollection outputFieldsList;
        private CalculatedFieldsManager calculatedFieldsManager;

        public MergedColumnsManagerForm(FieldCollection outputFieldsList)
        {
            InitializeComponent();
            this.outputFieldsList = outputFieldsList;
            // No manager is set yet, so Add, Edit and Remove all start disabled.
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
            this.fieldsGridControl = new DevExpress.XtraGrid.GridControl();
            this.fieldsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.buttonsPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.addSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.editSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.removeSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.closeSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridControl)).BeginInit();
            this.SuspendLayout();
            // 
            // fieldsGridControl
            // 
            this.fieldsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fieldsGridControl.Location = new System.Drawing.Point(0, 0);
            this.fieldsGridControl.MainView = this.fieldsGridView;
            this.fieldsGridControl.Name = "fieldsGridControl";
            this.fieldsGridControl.Size = new System.Drawing.Size(400, 260);
            this.fieldsGridControl.TabIndex = 0;
            this.fieldsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.fieldsGridView});
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.GridControl = this.fieldsGridControl;
            this.fieldsGridView.Name = "fieldsGridView";
            this.fieldsGridView.OptionsBehavior.Editable = false;
            this.fieldsGridView.OptionsView.ShowGroupPanel = false;
            this.fieldsGridView.DoubleClick += new System.EventHandler(this.editSimpleButton_Click);
            // 
            // buttonsPanelControl
            // 
            this.buttonsPanelControl.Controls.Add(this.addSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.editSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.removeSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.closeSimpleButton);
            this.buttonsPanelControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonsPanelControl.Location = new System.Drawing.Point(400, 0);
            this.buttonsPanelControl.Name = "buttonsPanelControl";
            this.buttonsPanelControl.Size = new System.Drawing.Size(100, 260);
            this.buttonsPanelControl.TabIndex = 1;
            // 
            // addSimpleButton
            // 
            this.addSimpleButton.Location = new System.Drawing.Point(12, 12);
            this.addSimpleButton.Name = "addSimpleButton";
            this.addSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.addSimpleButton.TabIndex = 0;
            this.addSimpleButton.Text = "Add";
            this.addSimpleButton.Click += new System.EventHandler(this.addSimpleButton_Click);
            // 
            // editSimpleButton
            // 
            this.editSimpleButton.Location = new System.Drawing.Point(12, 41);
            this.editSimpleButton.Name = "editSimpleButton";
            this.editSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.editSimpleButton.TabIndex = 1;
            this.editSimpleButton.Text = "Edit";
            this.editSimpleButton.Click += new System.EventHandler(this.editSimpleButton_Click);
            // 
            // removeSimpleButton
            // 
            this.removeSimpleButton.Location = new System.Drawing.Point(12, 70);
            this.removeSimpleButton.Name = "removeSimpleButton";
            this.removeSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.removeSimpleButton.TabIndex = 2;
            this.removeSimpleButton.Text = "Remove";
            this.removeSimpleButton.Click += new System.EventHandler(this.removeSimpleButton_Click);
            // 
            // closeSimpleButton
            // 
            this.closeSimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeSimpleButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeSimpleButton.Location = new System.Drawing.Point(12, 225);
            this.closeSimpleButton.Name = "closeSimpleButton";
            this.closeSimpleButton.Size = new System.Drawing.Size(75, 23);
            this.closeSimpleButton.TabIndex = 3;
            this.closeSimpleButton.Text = "Close";
            // 
            // MergedColumnsManagerForm
            // 
            this.AcceptButton = this.closeSimpleButton;
            this.ClientSize = new System.Drawing.Size(500, 260);
            this.Controls.Add(this.fieldsGridControl);
            this.Controls.Add(this.buttonsPanelControl);
            this.Name = "MergedColumnsManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Merged Columns";
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridControl)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The calculated fields listed and edited here.
        /// </summary>
        public CalculatedFieldsManager CalculatedFieldsManager
        {
            get
            {
                return calculatedFieldsManager;
            }
            set
            {
                calculatedFieldsManager = value;
                // Setting the manager also rebinds the grid and updates the buttons; setting null
                // empties the grid and disables Add.
                refreshGrid();
            }
        }

        private void refreshGrid()
        {
            // The source and columns are cleared first, so the columns are built again from the
            // new source and none are kept from the old one.
            fieldsGridControl.DataSource = null;
            fieldsGridView.Columns.Clear();
            if (calculatedFieldsManager != null)
            {
                fieldsGridControl.DataSource = new global::App.Index.GridDataSource(calculatedFieldsManager);
            }
            enableButtons();
        }

        private void enableButtons()
        {
            // Edit and Remove need at least one record, while Add needs only a manager.
            bool hasFields = calculatedFieldsManager != null && calculatedFieldsManager.RecordCount > 0;
            addSimpleButton.Enabled = calculatedFieldsManager != null;
            editSimpleButton.Enabled = hasFields;
            removeSimpleButton.Enabled = hasFields;
        }

        /// <summary>
        /// The manager position of the focused row, or -1.
        /// </summary>
        private int focusedIndex()
        {
            int index = -1;
            // A negative row handle, as for a group row, gives -1.
            if (calculatedFieldsManager != null && fieldsGridView.FocusedRowHandle >= 0)
            {
                // The row handle is turned into a source index because the two can differ once the
                // grid is sorted; an index at or past RecordCount (for example 3 with three
                // records) gives -1.
                index = fieldsGridView.GetDataSourceRowIndex(fieldsGridView.FocusedRowHandle);
                if (index >= calculatedFieldsManager.RecordCount)
                {
                    index = -1;
                }
            }
            return index;
        }

        private void addSimpleButton_Click(object sender, EventArgs e)
        {
            // This is the constructor without an index, used for a new column; Edit passes the
            // focused index instead.
            MergeColumnsForm form = new MergeColumnsForm(calculatedFieldsManager, outputFieldsList);
            form.ShowDialog(this);
            // The grid is refreshed whatever the dialog returns, so any change the dialog made to
            // the manager shows up.
            refreshGrid();
        }

        private void editSimpleButton_Click(object sender, EventArgs e)
        {
            // Double-clicking the grid also calls this; when no valid row is focused, nothing
            // happens.
            int index = focusedIndex();
            if (index >= 0)
            {
                MergeColumnsForm form = new MergeColumnsForm(calculatedFieldsManager, index, outputFieldsList);
                form.ShowDialog(this);
                refreshGrid();
            }
        }

        private void removeSimpleButton_Click(object sender, EventArgs e)
        {
            int index = focusedIndex();
            if (index >= 0)
            {
                // The record is fetched by position and then removed as an object.
                calculatedFieldsManager.Remove(calculatedFieldsManager[index]);
                refreshGrid();
            }
        }
    }
}
