/*
 * Shows a dialog in which the user picks attributes from a document into a list. SetDocument binds
 * the upper grid, and SetList binds the lower grid; the event handlers read both through
 * GetDocument and GetList, so both must be set before the user acts. The include button or a
 * double-click adds the focused attribute when its item is valid, and invalid rows are drawn grey.
 * The remove button marks the focused list entry for deletion after confirmation. The Previous
 * button is shown only while the list has entries; clicking it runs OnConfirm and ends the dialog
 * with OK, while the other button ends it with Cancel.
 */
namespace App.Data
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PickerForm : DevExpress.XtraEditors.XtraForm
    {
        private IContainer components;
        private DevExpress.XtraEditors.GroupControl attributeGroup;
        private DevExpress.XtraEditors.GroupControl actionsGroup;
        private DevExpress.XtraEditors.GroupControl unmappedGroup;
        private DevExpress.XtraEditors.SplitterControl upperSplitter;
        private DevExpress.XtraEditors.SplitterControl lowerSplitter;
        private DevExpress.XtraEditors.CheckEdit includeCheck;
        private DevExpress.XtraEditors.PanelControl attributePanel;
        private DevExpress.XtraEditors.SimpleButton includeButton;
        private DevExpress.XtraEditors.PanelControl unmappedPanel;
        private DevExpress.XtraEditors.SimpleButton removeButton;
        private DevExpress.XtraGrid.GridControl attributeGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView attributeView;
        private DevExpress.XtraGrid.GridControl unmappedGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView unmappedView;
        private DevExpress.XtraEditors.SimpleButton mapButton;
        private DevExpress.XtraEditors.SimpleButton closeButton;
        private global::App.Editors.DocumentSource document;
        private global::App.Editors.SpecGridModel list;
        /// <summary>
        /// Called by OnMapClick; when it is null, that click leaves DialogResult unchanged.
        /// </summary>
        public ConfirmHandler OnConfirm;

        public PickerForm()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PickerForm));
            this.attributeGroup = new DevExpress.XtraEditors.GroupControl();
            this.attributeGrid = new DevExpress.XtraGrid.GridControl();
            this.attributeView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.attributePanel = new DevExpress.XtraEditors.PanelControl();
            this.includeButton = new DevExpress.XtraEditors.SimpleButton();
            this.includeCheck = new DevExpress.XtraEditors.CheckEdit();
            this.actionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.mapButton = new DevExpress.XtraEditors.SimpleButton();
            this.unmappedGroup = new DevExpress.XtraEditors.GroupControl();
            this.unmappedGrid = new DevExpress.XtraGrid.GridControl();
            this.unmappedView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.unmappedPanel = new DevExpress.XtraEditors.PanelControl();
            this.removeButton = new DevExpress.XtraEditors.SimpleButton();
            this.upperSplitter = new DevExpress.XtraEditors.SplitterControl();
            this.lowerSplitter = new DevExpress.XtraEditors.SplitterControl();
            ((ISupportInitialize)this.attributeGroup).BeginInit();
            this.attributeGroup.SuspendLayout();
            ((ISupportInitialize)this.attributeGrid).BeginInit();
            ((ISupportInitialize)this.attributeView).BeginInit();
            ((ISupportInitialize)this.attributePanel).BeginInit();
            this.attributePanel.SuspendLayout();
            ((ISupportInitialize)this.includeCheck.Properties).BeginInit();
            ((ISupportInitialize)this.actionsGroup).BeginInit();
            this.actionsGroup.SuspendLayout();
            ((ISupportInitialize)this.unmappedGroup).BeginInit();
            this.unmappedGroup.SuspendLayout();
            ((ISupportInitialize)this.unmappedGrid).BeginInit();
            ((ISupportInitialize)this.unmappedView).BeginInit();
            ((ISupportInitialize)this.unmappedPanel).BeginInit();
            this.unmappedPanel.SuspendLayout();
            base.SuspendLayout();
            this.attributeGroup.Controls.Add(this.attributeGrid);
            this.attributeGroup.Controls.Add(this.attributePanel);
            this.attributeGroup.Controls.Add(this.includeCheck);
            this.attributeGroup.Dock = DockStyle.Fill;
            this.attributeGroup.Location = new Point(0, 0);
            this.attributeGroup.Name = "gpbAttributeMapping";
            this.attributeGroup.Size = new Size(0x318, 0x145);
            this.attributeGroup.TabIndex = 0;
            this.attributeGroup.Text = "Select attributes you wish to include matching on";
            this.attributeGrid.Dock = DockStyle.Fill;
            this.attributeGrid.Location = new Point(2, 0x27);
            this.attributeGrid.MainView = this.attributeView;
            this.attributeGrid.Name = "gcFileAttributes";
            this.attributeGrid.Size = new Size(0x2b1, 0x11c);
            this.attributeGrid.TabIndex = 1;
            this.attributeGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.attributeView });
            this.attributeView.GridControl = this.attributeGrid;
            this.attributeView.Name = "gvFileAttributes";
            this.attributeView.OptionsView.ShowGroupPanel = false;
            this.attributeView.DoubleClick += new EventHandler(this.OnAttributeDoubleClick);
            this.attributeView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.OnCustomDrawCell);
            this.attributePanel.Controls.Add(this.includeButton);
            this.attributePanel.Dock = DockStyle.Right;
            this.attributePanel.Location = new Point(0x2b3, 0x27);
            this.attributePanel.Name = "xtraTabPage1";
            this.attributePanel.Size = new Size(0x63, 0x11c);
            this.attributePanel.TabIndex = 2;
            this.includeButton.Image = (Image) resources.GetObject("btnMapSource.Image");
            this.includeButton.Location = new Point(28, 129);
            this.includeButton.Name = "btnIncludeAttribute";
            this.includeButton.Size = new Size(0x2a, 0x2a);
            this.includeButton.TabIndex = 0;
            this.includeButton.Click += new EventHandler(this.OnIncludeClick);
            this.includeCheck.Dock = DockStyle.Top;
            this.includeCheck.Location = new Point(2, 0x14);
            this.includeCheck.Name = "cbInclude";
            this.includeCheck.Properties.Caption = "Include non master file attributes";
            this.includeCheck.Size = new Size(788, 0x13);
            this.includeCheck.TabIndex = 0;
            this.includeCheck.ToolTip = "Check this check box to include attributes from other files that are not mapped to the 'key' file.";
            this.includeCheck.CheckedChanged += new EventHandler(this.OnIncludeCheckedChanged);
            this.actionsGroup.Controls.Add(this.closeButton);
            this.actionsGroup.Controls.Add(this.mapButton);
            this.actionsGroup.Dock = DockStyle.Bottom;
            this.actionsGroup.Location = new Point(0, 0x1ea);
            this.actionsGroup.Name = "gpbNavigation";
            this.actionsGroup.Size = new Size(0x318, 0x3f);
            this.actionsGroup.TabIndex = 0;
            this.actionsGroup.Text = "Actions";
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Image = (Image) resources.GetObject("btnConfirm.Image");
            this.closeButton.Location = new Point(0xb8, 0x1c);
            this.closeButton.Name = "btnConfirm";
            this.closeButton.Size = new Size(0x7d, 0x17);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "Select Attributes";
            this.closeButton.Click += new EventHandler(this.OnCloseClick);
            this.mapButton.DialogResult = DialogResult.OK;
            this.mapButton.Image = (Image) resources.GetObject("btnPrevious.Image");
            this.mapButton.Location = new Point(0x19, 0x1c);
            this.mapButton.Name = "btnPrevious";
            this.mapButton.Size = new Size(0x7d, 0x17);
            this.mapButton.TabIndex = 0;
            this.mapButton.Text = "Previous";
            this.mapButton.Visible = false;
            this.mapButton.Click += new EventHandler(this.OnMapClick);
            this.unmappedGroup.Controls.Add(this.unmappedGrid);
            this.unmappedGroup.Controls.Add(this.unmappedPanel);
            this.unmappedGroup.Dock = DockStyle.Bottom;
            this.unmappedGroup.Location = new Point(0, 0x14b);
            this.unmappedGroup.Name = "gpbUnmappedAttributes";
            this.unmappedGroup.Size = new Size(0x318, 153);
            this.unmappedGroup.TabIndex = 0;
            this.unmappedGroup.Text = "Unmapped attributes";
            this.unmappedGrid.Dock = DockStyle.Fill;
            this.unmappedGrid.Location = new Point(2, 20);
            this.unmappedGrid.MainView = this.unmappedView;
            this.unmappedGrid.Name = "gcUnmappedAttributes";
            this.unmappedGrid.Size = new Size(0x2b1, 0x83);
            this.unmappedGrid.TabIndex = 4;
            this.unmappedGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.unmappedView });
            this.unmappedView.GridControl = this.unmappedGrid;
            this.unmappedView.Name = "gvUnmatchedAttributes";
            this.unmappedView.OptionsView.ShowGroupPanel = false;
            this.unmappedPanel.Controls.Add(this.removeButton);
            this.unmappedPanel.Dock = DockStyle.Right;
            this.unmappedPanel.Location = new Point(0x2b3, 20);
            this.unmappedPanel.Name = "xtraTabPage2";
            this.unmappedPanel.Size = new Size(0x63, 0x83);
            this.unmappedPanel.TabIndex = 3;
            this.removeButton.Image = (Image) resources.GetObject("btnMapUnmatched.Image");
            this.removeButton.Location = new Point(28, 0x2c);
            this.removeButton.Name = "btnMapUnmatched";
            this.removeButton.Size = new Size(0x2a, 0x2a);
            this.removeButton.TabIndex = 0;
            this.removeButton.Click += new EventHandler(this.OnRemoveClick);
            this.upperSplitter.Dock = DockStyle.Bottom;
            this.upperSplitter.Location = new Point(0, 0x145);
            this.upperSplitter.Name = "splitterControl1";
            this.upperSplitter.Size = new Size(0x318, 6);
            this.upperSplitter.TabIndex = 1;
            this.upperSplitter.TabStop = false;
            this.lowerSplitter.Dock = DockStyle.Bottom;
            this.lowerSplitter.Location = new Point(0, 484);
            this.lowerSplitter.Name = "splitterControl2";
            this.lowerSplitter.Size = new Size(0x318, 6);
            this.lowerSplitter.TabIndex = 2;
            this.lowerSplitter.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x318, 0x229);
            base.Controls.Add(this.attributeGroup);
            base.Controls.Add(this.upperSplitter);
            base.Controls.Add(this.unmappedGroup);
            base.Controls.Add(this.lowerSplitter);
            base.Controls.Add(this.actionsGroup);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.Name = "AttributeSelectorForm";
            base.ShowInTaskbar = false;
            this.Text = "Select Attributes";
            ((ISupportInitialize)this.attributeGroup).EndInit();
            this.attributeGroup.ResumeLayout(false);
            ((ISupportInitialize)this.attributeGrid).EndInit();
            ((ISupportInitialize)this.attributeView).EndInit();
            ((ISupportInitialize)this.attributePanel).EndInit();
            this.attributePanel.ResumeLayout(false);
            ((ISupportInitialize)this.includeCheck.Properties).EndInit();
            ((ISupportInitialize)this.actionsGroup).EndInit();
            this.actionsGroup.ResumeLayout(false);
            ((ISupportInitialize)this.unmappedGroup).EndInit();
            this.unmappedGroup.ResumeLayout(false);
            ((ISupportInitialize)this.unmappedGrid).EndInit();
            ((ISupportInitialize)this.unmappedView).EndInit();
            ((ISupportInitialize)this.unmappedPanel).EndInit();
            this.unmappedPanel.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private bool IncludeNonMaster()
        {
            return this.includeCheck.Checked;
        }

        public global::App.Editors.DocumentSource GetDocument()
        {
            return this.document;
        }

        public void SetDocument(global::App.Editors.DocumentSource value)
        {
            // A null value is ignored and the earlier document stays bound.
            if (value != null)
            {
                this.document = value;
                // Pushes the checkbox state into the document before binding, so the grid starts
                // from the same setting as the checkbox.
                this.document.SetIncludeNonMaster(this.IncludeNonMaster());
                this.attributeGrid.DataSource = new global::App.Index.GridDataSource(this.document);
                global::Matching.GridHelper.SetupView(this.attributeView);
            }
        }

        public global::App.Editors.SpecGridModel GetList()
        {
            return this.list;
        }

        public void SetList(global::App.Editors.SpecGridModel value)
        {
            this.list = value;
            this.unmappedGrid.DataSource = new global::App.Index.GridDataSource(this.list);
            global::Matching.GridHelper.SetupView(this.unmappedView);
        }

        private void OnIncludeClick(object sender, EventArgs e)
        {
            this.IncludeFocusedAttribute();
        }

        private void IncludeFocusedAttribute()
        {
            // -2147483648 is the grid's invalid row handle, which means no row is focused.
            if (this.attributeView.FocusedRowHandle != -2147483648)
            {
                // Converts the view's row handle to the data-source index that the document uses,
                // since sorting can make the two differ.
                int num = this.attributeView.GetDataSourceRowIndex(this.attributeView.FocusedRowHandle);
                global::App.Editors.FieldFormatSet item = this.GetDocument().GetItem(num);
                if (item.IsValid())
                {
                    this.GetList().Add(item);
                    this.unmappedView.RefreshData();
                }
                else
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show("You can only map to non-master attributes.");
                }
                // Recomputed after each attempt, so the button appears once the list holds
                // anything.
                this.mapButton.Visible = this.GetList().GetCount() > 0;
            }
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            if (this.unmappedView.FocusedRowHandle != -2147483648)
            {
                // Nothing changes if the user cancels, but the button visibility is still
                // recomputed below.
                if (DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to mark this attribute for deletion?", "Delete Attribute?", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    int num = this.unmappedView.GetDataSourceRowIndex(this.unmappedView.FocusedRowHandle);
                    this.GetList().MarkForDeletion(num);
                    this.unmappedView.RefreshData();
                }
                this.mapButton.Visible = this.GetList().GetCount() > 0;
            }
        }

        private void OnMapClick(object sender, EventArgs e)
        {
            if (this.OnConfirm != null)
            {
                this.OnConfirm();
                // Set only after the callback returns; with no callback the dialog is not given an
                // OK result here.
                base.DialogResult = DialogResult.OK;
            }
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs for every painted cell in the attribute grid and looks the item up by data-source
        /// index, the same way IncludeFocusedAttribute does.
        /// </summary>
        private void OnCustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            int num = this.attributeView.GetDataSourceRowIndex(e.RowHandle);
            global::App.Editors.FieldFormatSet item = this.GetDocument().GetItem(num);
            if (!item.IsValid())
            {
                e.Appearance.BackColor = Color.LightGray;
                e.Appearance.ForeColor = Color.Black;
            }
        }

        private void OnIncludeCheckedChanged(object sender, EventArgs e)
        {
            // Relies on SetDocument having been called; the grid is then refreshed so it reflects
            // the new setting.
            this.document.SetIncludeNonMaster(this.IncludeNonMaster());
            this.attributeView.RefreshData();
        }

        private void OnAttributeDoubleClick(object sender, EventArgs e)
        {
            this.IncludeFocusedAttribute();
        }

        public delegate void ConfirmHandler();
    }
}
