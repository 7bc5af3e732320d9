/*
 * Shows a dialog in which the user moves column names from an available list into a merge list and
 * turns them into one calculated field in the calculated fields manager. The first constructor
 * starts in add mode with an empty merge list. The second starts in replace mode, loading the
 * field type and names from the manager entry at the given index. Every add, remove or clear
 * changes columnNamesForMerging and then calls showFields, which rebinds both grids and rebuilds
 * the available names from the manager minus the chosen ones. On OK, the selected radio index
 * decides which of three field classes is built from the chosen names.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using App.Index;

namespace cymetix.Data.Format
{
    public class MergeColumnsForm : XtraForm
    {
        /// <summary>
        /// Set once by the constructor used; decides whether OK adds a new field or swaps out the
        /// one at indexInManager.
        /// </summary>
        private readonly EditColumnType editColumnType;
        /// <summary>
        /// Rebuilt on every refresh; grid row indices in the available grid refer into this list.
        /// </summary>
        private List<string> availableFieldNames = new List<string>();
        private readonly List<string> columnNamesForMerging = new List<string>();
        private readonly FieldCollection outputFieldsList;
        /// <summary>
        /// Only the replace constructor sets this; in add mode it stays zero and is never read.
        /// </summary>
        private readonly int indexInManager;
        private readonly CalculatedFieldsManager calculatedFieldsManager;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl avaliableColumnsGroupControl;
        private DevExpress.XtraGrid.GridControl availableColumnsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView avaliableColumnsGridView;
        private DevExpress.XtraEditors.PanelControl buttonsPanelControl;
        private DevExpress.XtraEditors.SimpleButton removeGroupSimpleButton;
        private DevExpress.XtraEditors.SimpleButton addGroupSimpleButton;
        private DevExpress.XtraEditors.GroupControl columnsToMergeGroupControl;
        private DevExpress.XtraGrid.GridControl columnsToMergeGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView columnsToMergeGridView;
        private SimpleButton simpleButton2;
        private RadioGroup typeRadioGroup;
        private GroupControl typeGroupControl;
        protected SimpleButton cancelSimpleButton;
        protected SimpleButton ok_SimpleButton;
        private HelpProvider helpProvider;

        public MergeColumnsForm(CalculatedFieldsManager calculatedFieldsManager, FieldCollection outputFieldsList)
        {
            InitializeComponent();
            this.editColumnType = EditColumnType.Add;
            this.calculatedFieldsManager = calculatedFieldsManager;
            this.typeRadioGroup.SelectedIndex = 0;
            this.outputFieldsList = outputFieldsList;
            this.showFields();
        }

        public MergeColumnsForm(CalculatedFieldsManager calculatedFieldsManager, int indexInManager, FieldCollection outputFieldsList)
        {
            InitializeComponent();
            this.editColumnType = EditColumnType.Replace;
            this.calculatedFieldsManager = calculatedFieldsManager;
            this.indexInManager = indexInManager;
            // The radio index chosen below must match the MergeActionTypes order, since
            // selectedActionType casts the index straight back to that enum; a field of none of
            // the three types leaves the radio group as it is.
            var editCalculatedField = calculatedFieldsManager[indexInManager];
            if (editCalculatedField is ConcatenatedField) {
                this.typeRadioGroup.SelectedIndex = 0;
            }
            else if (editCalculatedField is FillIfNullFields) {
                this.typeRadioGroup.SelectedIndex = 1;
            }
            else if (editCalculatedField is ShiftedFields) {
                this.typeRadioGroup.SelectedIndex = 2;
            }
            this.outputFieldsList = outputFieldsList;
            // From here on, add and remove act on the list that GetFieldNames returned.
            this.columnNamesForMerging = editCalculatedField.GetFieldNames();
            this.showFields();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (MergeColumnsForm));
            this.avaliableColumnsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.availableColumnsGridControl = new DevExpress.XtraGrid.GridControl();
            this.avaliableColumnsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.buttonsPanelControl = new DevExpress.XtraEditors.PanelControl();
            this.cancelSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.ok_SimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.typeGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.typeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.removeGroupSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.addGroupSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.columnsToMergeGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.columnsToMergeGridControl = new DevExpress.XtraGrid.GridControl();
            this.columnsToMergeGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.helpProvider = new HelpProvider();
            ((System.ComponentModel.ISupportInitialize) (this.avaliableColumnsGroupControl)).BeginInit();
            this.avaliableColumnsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.availableColumnsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.avaliableColumnsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.buttonsPanelControl)).BeginInit();
            this.buttonsPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.typeGroupControl)).BeginInit();
            this.typeGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.typeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGroupControl)).BeginInit();
            this.columnsToMergeGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // avaliableColumnsGroupControl
            // 
            this.avaliableColumnsGroupControl.Controls.Add(this.availableColumnsGridControl);
            this.avaliableColumnsGroupControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.avaliableColumnsGroupControl.Location = new System.Drawing.Point(0, 0);
            this.avaliableColumnsGroupControl.Name = "avaliableColumnsGroupControl";
            this.avaliableColumnsGroupControl.Size = new System.Drawing.Size(297, 448);
            this.avaliableColumnsGroupControl.TabIndex = 2;
            this.avaliableColumnsGroupControl.Text = "Available Columns";
            // 
            // availableColumnsGridControl
            // 
            this.availableColumnsGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availableColumnsGridControl.Location = new System.Drawing.Point(2, 22);
            this.availableColumnsGridControl.MainView = this.avaliableColumnsGridView;
            this.availableColumnsGridControl.Name = "availableColumnsGridControl";
            this.availableColumnsGridControl.Size = new System.Drawing.Size(293, 424);
            this.availableColumnsGridControl.TabIndex = 0;
            this.availableColumnsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.avaliableColumnsGridView});
            // 
            // avaliableColumnsGridView
            // 
            this.avaliableColumnsGridView.GridControl = this.availableColumnsGridControl;
            this.avaliableColumnsGridView.Name = "avaliableColumnsGridView";
            this.avaliableColumnsGridView.OptionsBehavior.Editable = false;
            this.avaliableColumnsGridView.OptionsView.ShowGroupPanel = false;
            this.avaliableColumnsGridView.DoubleClick += new System.EventHandler(this.avaliableColumnsGridView_DoubleClick);
            // 
            // buttonsPanelControl
            // 
            this.buttonsPanelControl.Controls.Add(this.cancelSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.ok_SimpleButton);
            this.buttonsPanelControl.Controls.Add(this.typeGroupControl);
            this.buttonsPanelControl.Controls.Add(this.simpleButton2);
            this.buttonsPanelControl.Controls.Add(this.removeGroupSimpleButton);
            this.buttonsPanelControl.Controls.Add(this.addGroupSimpleButton);
            this.buttonsPanelControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonsPanelControl.Location = new System.Drawing.Point(297, 0);
            this.buttonsPanelControl.Name = "buttonsPanelControl";
            this.buttonsPanelControl.Size = new System.Drawing.Size(122, 448);
            this.buttonsPanelControl.TabIndex = 3;
            // 
            // cancelSimpleButton
            // 
            this.cancelSimpleButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cancelSimpleButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelSimpleButton.Image = ((System.Drawing.Image) (resources.GetObject("cancelSimpleButton.Image")));
            this.cancelSimpleButton.Location = new System.Drawing.Point(24, 349);
            this.cancelSimpleButton.Name = "cancelSimpleButton";
            this.cancelSimpleButton.Size = new System.Drawing.Size(75, 32);
            this.cancelSimpleButton.TabIndex = 13;
            this.cancelSimpleButton.Text = "Cancel";
            this.cancelSimpleButton.Click += new System.EventHandler(this.cancelSimpleButton_Click);
            // 
            // ok_SimpleButton
            // 
            this.ok_SimpleButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ok_SimpleButton.Image = ((System.Drawing.Image) (resources.GetObject("ok_SimpleButton.Image")));
            this.ok_SimpleButton.Location = new System.Drawing.Point(24, 398);
            this.ok_SimpleButton.Name = "ok_SimpleButton";
            this.ok_SimpleButton.Size = new System.Drawing.Size(75, 32);
            this.ok_SimpleButton.TabIndex = 12;
            this.ok_SimpleButton.Text = "OK";
            this.ok_SimpleButton.Click += new System.EventHandler(this.ok_SimpleButton_Click);
            // 
            // typeGroupControl
            // 
            this.typeGroupControl.Controls.Add(this.typeRadioGroup);
            this.typeGroupControl.Location = new System.Drawing.Point(5, 212);
            this.typeGroupControl.Name = "typeGroupControl";
            this.typeGroupControl.Size = new System.Drawing.Size(113, 100);
            this.typeGroupControl.TabIndex = 3;
            this.typeGroupControl.Text = "Action Type";
            // 
            // typeRadioGroup
            // 
            this.typeRadioGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typeRadioGroup.Location = new System.Drawing.Point(2, 22);
            this.typeRadioGroup.Name = "typeRadioGroup";
            this.typeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            // Distinct values: SelectedIndex is found by value, so two items valued false made Shift read as Fill If Empty.
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Concatenate"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Fill If Empty"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Shift")});
            this.typeRadioGroup.Size = new System.Drawing.Size(109, 76);
            this.typeRadioGroup.TabIndex = 2;
            // 
            // simpleButton2
            // 
            this.simpleButton2.Image = ((System.Drawing.Image) (resources.GetObject("simpleButton2.Image")));
            this.simpleButton2.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simpleButton2.Location = new System.Drawing.Point(44, 130);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(35, 35);
            this.simpleButton2.TabIndex = 1;
            this.simpleButton2.ToolTip = "Add Group";
            this.simpleButton2.Click += new System.EventHandler(this.removeAllSimpleButton_Click);
            // 
            // removeGroupSimpleButton
            // 
            this.removeGroupSimpleButton.Image = ((System.Drawing.Image) (resources.GetObject("removeGroupSimpleButton.Image")));
            this.removeGroupSimpleButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.removeGroupSimpleButton.Location = new System.Drawing.Point(44, 89);
            this.removeGroupSimpleButton.Name = "removeGroupSimpleButton";
            this.removeGroupSimpleButton.Size = new System.Drawing.Size(35, 35);
            this.removeGroupSimpleButton.TabIndex = 1;
            this.removeGroupSimpleButton.ToolTip = "Add Group";
            this.removeGroupSimpleButton.Click += new System.EventHandler(this.removeGroupSimpleButton_Click);
            // 
            // addGroupSimpleButton
            // 
            this.addGroupSimpleButton.Image = ((System.Drawing.Image) (resources.GetObject("addGroupSimpleButton.Image")));
            this.addGroupSimpleButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.addGroupSimpleButton.Location = new System.Drawing.Point(44, 48);
            this.addGroupSimpleButton.Name = "addGroupSimpleButton";
            this.addGroupSimpleButton.Size = new System.Drawing.Size(35, 35);
            this.addGroupSimpleButton.TabIndex = 1;
            this.addGroupSimpleButton.ToolTip = "Add Group";
            this.addGroupSimpleButton.Click += new System.EventHandler(this.addGroupSimpleButton_Click);
            // 
            // columnsToMergeGroupControl
            // 
            this.columnsToMergeGroupControl.Controls.Add(this.columnsToMergeGridControl);
            this.columnsToMergeGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsToMergeGroupControl.Location = new System.Drawing.Point(419, 0);
            this.columnsToMergeGroupControl.Name = "columnsToMergeGroupControl";
            this.columnsToMergeGroupControl.Size = new System.Drawing.Size(271, 448);
            this.columnsToMergeGroupControl.TabIndex = 4;
            this.columnsToMergeGroupControl.Text = "Columns to Merge";
            // 
            // columnsToMergeGridControl
            // 
            this.columnsToMergeGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsToMergeGridControl.Location = new System.Drawing.Point(2, 22);
            this.columnsToMergeGridControl.MainView = this.columnsToMergeGridView;
            this.columnsToMergeGridControl.Name = "columnsToMergeGridControl";
            this.columnsToMergeGridControl.Size = new System.Drawing.Size(267, 424);
            this.columnsToMergeGridControl.TabIndex = 0;
            this.columnsToMergeGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.columnsToMergeGridView});
            // 
            // columnsToMergeGridView
            // 
            this.columnsToMergeGridView.GridControl = this.columnsToMergeGridControl;
            this.columnsToMergeGridView.Name = "columnsToMergeGridView";
            this.columnsToMergeGridView.OptionsBehavior.Editable = false;
            this.columnsToMergeGridView.OptionsView.ShowGroupPanel = false;
            this.columnsToMergeGridView.DoubleClick += new System.EventHandler(this.columnsToMergeGridView_DoubleClick);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "datamatchhelp.chm";
            // 
            // MergeColumnsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 448);
            this.Controls.Add(this.columnsToMergeGroupControl);
            this.Controls.Add(this.buttonsPanelControl);
            this.Controls.Add(this.avaliableColumnsGroupControl);
            this.helpProvider.SetHelpKeyword(this, "columns-selector.html");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.helpProvider.SetHelpString(this, "");
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.Name = "MergeColumnsForm";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Columns";
            this.Resize += new System.EventHandler(this.MergeColumnsForm_Resize);
            ((System.ComponentModel.ISupportInitialize) (this.avaliableColumnsGroupControl)).EndInit();
            this.avaliableColumnsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.availableColumnsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.avaliableColumnsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.buttonsPanelControl)).EndInit();
            this.buttonsPanelControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.typeGroupControl)).EndInit();
            this.typeGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.typeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGroupControl)).EndInit();
            this.columnsToMergeGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.columnsToMergeGridView)).EndInit();
            this.ResumeLayout(false);
        }


        private MergeActionTypes selectedActionType {
            get {
                // Relies on the radio items being in enum order: 0 Concatenate, 1 FillIfNull, 2
                // Shift.
                return (MergeActionTypes) this.typeRadioGroup.SelectedIndex;
            }
        }

        private void showFields()
        {
            this.showFieldToMerge();
            this.showAvailableFields();
        }

        private void showFieldToMerge()
        {
            // Clearing first makes the grid rebind, because the same List instance is changed in
            // place and a plain List raises no change notices.
            this.columnsToMergeGridControl.DataSource = null;
            this.columnsToMergeGridControl.DataSource = this.columnNamesForMerging;
        }

        private void showAvailableFields()
        {
            this.availableFieldNames = this.getAvailableFieldNames();
            this.availableColumnsGridControl.DataSource = null;
            this.availableColumnsGridControl.DataSource = this.availableFieldNames;
        }

        private List<string> getAvailableFieldNames() {
            List<string> availableFieldNames = calculatedFieldsManager.GetAvailableFieldNames(outputFieldsList);
            // List.Remove drops only the first equal name, so each chosen name hides one match
            // from the available side.
            for (int j = 0; j < this.columnNamesForMerging.Count; j++) {
                string fieldName = this.columnNamesForMerging[j];
                availableFieldNames.Remove(fieldName);
            }
            return availableFieldNames;
        }

        private void addSelectedField()
        {
            // int.MinValue is the grid's handle for no focused row, so nothing happens when
            // nothing is selected.
            if (avaliableColumnsGridView.FocusedRowHandle != int.MinValue) {
                // Maps the view's row handle to the position in availableFieldNames, which can
                // differ from the handle once the grid is sorted or filtered.
                var selectedindex = this.avaliableColumnsGridView.GetDataSourceRowIndex(this.avaliableColumnsGridView.FocusedRowHandle);
                var columnToAdd = availableFieldNames[selectedindex];
                columnNamesForMerging.Add(columnToAdd);
                // The refresh takes the added name out of the available list, so the same name
                // cannot be added twice in a row.
                this.showFields();
            }
        }

        private void removeSelectedField()
        {
            if (columnsToMergeGridView.FocusedRowHandle != int.MinValue) {
                var selectedindex = this.columnsToMergeGridView.GetDataSourceRowIndex(this.columnsToMergeGridView.FocusedRowHandle);
                var columnToAdd = columnNamesForMerging[selectedindex];
                // Removes by value, i.e. the first entry equal to the selected name.
                columnNamesForMerging.Remove(columnToAdd);
                this.showFields();
            }
        }

        private void removeAllFields() {
            this.columnNamesForMerging.Clear();
            this.showFields();
        }

        private void addGroupSimpleButton_Click(object sender, EventArgs e)
        {
            this.addSelectedField();
        }

        private void removeGroupSimpleButton_Click(object sender, EventArgs e)
        {
            this.removeSelectedField();
        }

        private void removeAllSimpleButton_Click(object sender, EventArgs e)
        {
            this.removeAllFields();
        }

        private void ok_SimpleButton_Click(object sender, EventArgs e)
        {
            // Exactly one column is refused with a message and the form stays open; with zero
            // columns the checks below skip creation and the form just closes, leaving the manager
            // unchanged.
            if (this.columnNamesForMerging.Count == 1) {
                XtraMessageBox.Show("At least 2 columns are required.");
                return;
            }
            CalculatedFieldFromMany calculatedFieldFromMany = null;
            if (this.editColumnType == EditColumnType.Add) {
                if (this.columnNamesForMerging.Count > 1)
                {
                    calculatedFieldFromMany = createNewCalculatedFieldFromMany(calculatedFieldFromMany);
                    this.calculatedFieldsManager.Add(calculatedFieldFromMany);
                }
                Close();
            }
            else if (this.editColumnType == EditColumnType.Replace) {
                if (this.columnNamesForMerging.Count > 1)
                {
                    calculatedFieldFromMany = createNewCalculatedFieldFromMany(calculatedFieldFromMany);
                    // The old entry is removed before the new one is added; the new field goes in
                    // through Add, not back at indexInManager.
                    var e1 = this.calculatedFieldsManager[this.indexInManager];
                    this.calculatedFieldsManager.Remove(e1);
                    this.calculatedFieldsManager.Add(calculatedFieldFromMany);
                }
                Close();
            }
        }

        /// <summary>
        /// The argument is handed back unchanged if the selected index matches no enum case. Each
        /// new field receives the same columnNamesForMerging list.
        /// </summary>
        private CalculatedFieldFromMany createNewCalculatedFieldFromMany(CalculatedFieldFromMany calculatedFieldFromMany) {
            switch (this.selectedActionType) {
                case MergeActionTypes.Concatenate:
                    calculatedFieldFromMany = new ConcatenatedField(this.columnNamesForMerging);
                    break;
                case MergeActionTypes.FillIfNull:
                    calculatedFieldFromMany = new FillIfNullFields(this.columnNamesForMerging);
                    break;
                case MergeActionTypes.Shift:
                    calculatedFieldFromMany = new ShiftedFields(this.columnNamesForMerging);
                    break;
            }
            return calculatedFieldFromMany;
        }

        private void avaliableColumnsGridView_DoubleClick(object sender, EventArgs e)
        {
            this.addSelectedField();
        }

        private void columnsToMergeGridView_DoubleClick(object sender, EventArgs e)
        {
            this.removeSelectedField();
        }

        private void MergeColumnsForm_Resize(object sender, EventArgs e)
        {
            // After docking, the fill group takes the rest of the client width, so the sum equals
            // the new width. For example, with a width of 800 the left group becomes (800 - 122) /
            // 2 = 339, and the fill group then also gets 339.
            int widthsSum = this.avaliableColumnsGroupControl.Width + this.buttonsPanelControl.Width + this.columnsToMergeGroupControl.Width;
            this.avaliableColumnsGroupControl.Width = (widthsSum - this.buttonsPanelControl.Width) / 2;
        }

        private enum EditColumnType {
            Add,
            Replace
        }

        private enum MergeActionTypes {
            Concatenate,
            FillIfNull,
            Shift
        }

        private void cancelSimpleButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
