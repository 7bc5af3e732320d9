/*
 * Runs an interactive tool for exploring match rules on a loaded document. Assigning Report, or a
 * callback from the settings control, loads the document into the preview control. It also syncs
 * the scale slider, spin box and schema combo from the document and builds preview tabs for it. A
 * toolbar action validates input, builds a SpecGridModel for the chosen method and hands
 * RenderAnalysis to the host through loadedCallback. When the host calls back with a finder,
 * PrintAnalysis fills the preview controls kept in printControls. All of this runs on the UI
 * thread, so a wait dialog and a status bar fed by SW report progress, with DoEvents pumping
 * messages to keep them painted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Analysis;
using App.Core;
using App.Data;
using App.Editors;
using App.Grid;
using App.Index;

namespace Matching
{
    public class AnalysisForm : XtraForm
    {
        #region Constructor Dispose

        /// <summary>
        /// Both wiring steps below depend on controls that InitializeComponent creates, so they
        /// must follow it.
        /// </summary>
        public AnalysisForm()
        {
            InitializeComponent();

            // Lets the settings control push a document into this form through the same loading
            // path that the Report setter uses.
            _ConditionColumnControl.bah = new AnalysisCallback(set_reconcomfig);

            InitComponent();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region  Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisForm));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.lb_title = new DevExpress.XtraEditors.LabelControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.xtraTabControl2 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this._ConditionColumnControl = new AnalysisSettingsControl();
            this.pdPanel = new DevExpress.XtraEditors.PanelControl();
            this.cbmKeyColumnCount = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            this.label2 = new DevExpress.XtraEditors.LabelControl();
            this.trackBarControl_Default = new DevExpress.XtraEditors.TrackBarControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.rg_dpc_analysis_method = new DevExpress.XtraEditors.RadioGroup();
            this.pageToolbar1 = new ViewerToolbar();
            this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
            this.previewControl = new ReportPreview();
            this.panelControl5 = new DevExpress.XtraEditors.PanelControl();
            this.lblTitle3 = new DevExpress.XtraEditors.LabelControl();
            this.pageToolbar2 = new ViewerToolbar();
            this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.pageToolbar3 = new ViewerToolbar();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.myProgressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.myLabel1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).BeginInit();
            this.xtraTabControl2.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdPanel)).BeginInit();
            this.pdPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbmKeyColumnCount.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl_Default)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl_Default.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg_dpc_analysis_method.Properties)).BeginInit();
            this.xtraTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
            this.panelControl5.SuspendLayout();
            this.xtraTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myProgressBar1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lb_title);
            this.panelControl1.Controls.Add(this.pictureBox1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1016, 128);
            this.panelControl1.TabIndex = 0;
            // 
            // lb_title
            // 
            this.lb_title.Appearance.Font = new System.Drawing.Font(UiText.a(), 16.5F);
            this.lb_title.Appearance.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lb_title.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lb_title.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lb_title.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lb_title.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lb_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_title.Location = new System.Drawing.Point(130, 2);
            this.lb_title.Name = UiText.B();
            this.lb_title.Size = new System.Drawing.Size(884, 124);
            this.lb_title.TabIndex = 1;
            this.lb_title.Text = UiText.b();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject(UiText.C())));
            this.pictureBox1.Location = new System.Drawing.Point(2, 2);
            this.pictureBox1.Name = UiText.c();
            this.pictureBox1.Size = new System.Drawing.Size(128, 124);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // xtraTabControl2
            // 
            this.xtraTabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl2.Location = new System.Drawing.Point(0, 128);
            this.xtraTabControl2.Name = "xtraTabControl2";
            this.xtraTabControl2.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl2.Size = new System.Drawing.Size(1016, 584);
            this.xtraTabControl2.TabIndex = 1;
            this.xtraTabControl2.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage3,
            this.xtraTabPage5 });
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.panelControl3);
            this.xtraTabPage1.Controls.Add(this.pdPanel);
            this.xtraTabPage1.Controls.Add(this.panelControl2);
            this.xtraTabPage1.Controls.Add(this.groupControl1);
            this.xtraTabPage1.Controls.Add(this.pageToolbar1);
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(1010, 556);
            this.xtraTabPage1.Text = "设置匹配规则";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this._ConditionColumnControl);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl3.Location = new System.Drawing.Point(0, 38);
            this.panelControl3.Name = UiText.e();
            this.panelControl3.Size = new System.Drawing.Size(1010, 347);
            this.panelControl3.TabIndex = 1;
            // 
            // _ConditionColumnControl
            // 
            this._ConditionColumnControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ConditionColumnControl.Location = new System.Drawing.Point(2, 2);
            this._ConditionColumnControl.Name = "_ConditionColumnControl";
            this._ConditionColumnControl.A((ProjectDocument)null);
            this._ConditionColumnControl.Size = new System.Drawing.Size(1006, 343);
            this._ConditionColumnControl.TabIndex = 0;
            // 
            // pdPanel
            // 
            this.pdPanel.Controls.Add(this.cbmKeyColumnCount);
            this.pdPanel.Controls.Add(this.labelControl5);
            this.pdPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.pdPanel.Location = new System.Drawing.Point(0, 0);
            this.pdPanel.Name = UiText.f();
            this.pdPanel.Size = new System.Drawing.Size(1010, 38);
            this.pdPanel.TabIndex = 1;
            this.pdPanel.Visible = false;
            // 
            // cbmKeyColumnCount
            // 
            this.cbmKeyColumnCount.Location = new System.Drawing.Point(279, 9);
            this.cbmKeyColumnCount.Name = "cbmKeyColumnCount";
            this.cbmKeyColumnCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbmKeyColumnCount.Properties.Items.AddRange(new object[] {
            UiText.g(),
            UiText.H(),
            UiText.h(),
            UiText.I(),
            UiText.i(),
            UiText.J()});
            this.cbmKeyColumnCount.Size = new System.Drawing.Size(712, 20);
            this.cbmKeyColumnCount.TabIndex = 1;
            this.cbmKeyColumnCount.SelectedIndexChanged += new System.EventHandler(this.cb_column_data_range_SelectedIndexChanged);
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Font = new System.Drawing.Font(UiText.a(), 12F, System.Drawing.FontStyle.Bold);
            this.labelControl5.Appearance.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelControl5.Location = new System.Drawing.Point(15, 10);
            this.labelControl5.Name = UiText.j();
            this.labelControl5.Size = new System.Drawing.Size(222, 19);
            this.labelControl5.TabIndex = 0;
            this.labelControl5.Text = UiText.K();
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.panelControl4);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new System.Drawing.Point(0, 385);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(1010, 84);
            this.panelControl2.TabIndex = 3;
            // 
            // panelControl4
            // 
            this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl4.Controls.Add(this.labelControl6);
            this.panelControl4.Controls.Add(this.labelControl3);
            this.panelControl4.Controls.Add(this.spinEdit1);
            this.panelControl4.Controls.Add(this.label2);
            this.panelControl4.Controls.Add(this.trackBarControl_Default);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl4.Location = new System.Drawing.Point(2, 2);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(1006, 80);
            this.panelControl4.TabIndex = 8;
            //
            // labelControl6
            //
            this.labelControl6.Location = new System.Drawing.Point(13, 3);
            this.labelControl6.Name = "labelControl4";
            this.labelControl6.Size = new System.Drawing.Size(134, 13);
            this.labelControl6.TabIndex = 6;
            this.labelControl6.Text = "必须触发的字段组合数";
            //
            // labelControl3
            //
            this.labelControl3.Location = new System.Drawing.Point(13, 65);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(67, 13);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "最大匹配度：";
            //
            // spinEdit1
            //
            this.spinEdit1.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit1.Location = new System.Drawing.Point(166, 1);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.IsFloatValue = false;
            this.spinEdit1.Properties.Mask.EditMask = "N00";
            this.spinEdit1.Size = new System.Drawing.Size(60, 20);
            this.spinEdit1.TabIndex = 5;
            this.spinEdit1.EditValueChanged += new System.EventHandler(this.cb_analysis_value_type_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(928, 65);
            this.label2.Name = "labelControl2";
            this.label2.Size = new System.Drawing.Size(64, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "最高匹配度：";
            // 
            // trackBarControl_Default
            // 
            this.trackBarControl_Default.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trackBarControl_Default.EditValue = 50;
            this.trackBarControl_Default.Location = new System.Drawing.Point(3, 21);
            this.trackBarControl_Default.Name = "trackBarControl_Default";
            this.trackBarControl_Default.Properties.Appearance.Options.UseFont = true;
            this.trackBarControl_Default.Properties.Appearance.Options.UseTextOptions = true;
            this.trackBarControl_Default.Properties.LargeChange = 10;
            this.trackBarControl_Default.Properties.Maximum = 100;
            this.trackBarControl_Default.Properties.TickFrequency = 2;
            this.trackBarControl_Default.Size = new System.Drawing.Size(1000, 45);
            this.trackBarControl_Default.TabIndex = 3;
            this.trackBarControl_Default.ToolTip = "这里选择【选择规则匹配度】中Slider的默认值。这值定义了系统对两个字段值实施相似度比较（比如姓名）时，最低可以接受的相似度程度";
            this.trackBarControl_Default.Value = 50;
            this.trackBarControl_Default.EditValueChanged += new System.EventHandler(this.ConditionColumnControl_SelectedColumnChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.pictureBox2);
            this.groupControl1.Controls.Add(this.pictureBox3);
            this.groupControl1.Controls.Add(this.pictureBox4);
            this.groupControl1.Controls.Add(this.rg_dpc_analysis_method);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupControl1.Location = new System.Drawing.Point(0, 469);
            this.groupControl1.Name = UiText.q();
            this.groupControl1.Size = new System.Drawing.Size(1010, 62);
            this.groupControl1.TabIndex = 13;
            this.groupControl1.Text = UiText.R();
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject(UiText.r())));
            this.pictureBox2.Location = new System.Drawing.Point(728, 25);
            this.pictureBox2.Name = UiText.S();
            this.pictureBox2.Size = new System.Drawing.Size(32, 32);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject(UiText.s())));
            this.pictureBox3.Location = new System.Drawing.Point(477, 25);
            this.pictureBox3.Name = UiText.T();
            this.pictureBox3.Size = new System.Drawing.Size(32, 32);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 1;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject(UiText.t())));
            this.pictureBox4.Location = new System.Drawing.Point(226, 25);
            this.pictureBox4.Name = UiText.U();
            this.pictureBox4.Size = new System.Drawing.Size(32, 32);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 1;
            this.pictureBox4.TabStop = false;
            // 
            // rg_dpc_analysis_method
            // 
            this.rg_dpc_analysis_method.EditValue = 0;
            this.rg_dpc_analysis_method.Location = new System.Drawing.Point(151, 23);
            this.rg_dpc_analysis_method.Name = UiText.u();
            this.rg_dpc_analysis_method.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rg_dpc_analysis_method.Properties.Appearance.Options.UseBackColor = true;
            this.rg_dpc_analysis_method.Properties.Appearance.Options.UseTextOptions = true;
            this.rg_dpc_analysis_method.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.rg_dpc_analysis_method.Properties.Columns = 4;
            this.rg_dpc_analysis_method.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "匹配"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "重复"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "空值")});
            this.rg_dpc_analysis_method.Size = new System.Drawing.Size(764, 36);
            this.rg_dpc_analysis_method.TabIndex = 0;
            this.rg_dpc_analysis_method.SelectedIndexChanged += new System.EventHandler(this.rg_dpc_analysis_method_SelectedIndexChanged);
            //
            // pageToolbar1
            //
            this.pageToolbar1.A(false);
            this.pageToolbar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageToolbar1.Location = new System.Drawing.Point(0, 531);
            this.pageToolbar1.Name = UiText.w();
            this.pageToolbar1.a(false);
            this.pageToolbar1.Size = new System.Drawing.Size(1010, 25);
            this.pageToolbar1.TabIndex = 0;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.previewControl);
            this.xtraTabPage3.Controls.Add(this.panelControl5);
            this.xtraTabPage3.Controls.Add(this.pageToolbar2);
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.PageVisible = false;
            this.xtraTabPage3.Size = new System.Drawing.Size(1010, 556);
            this.xtraTabPage3.Text = "分析报表";
            //
            // previewControl
            //
            this.previewControl.A((GridTabPanel)null);
            this.previewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewControl.A(false);
            this.previewControl.Location = new System.Drawing.Point(0, 34);
            this.previewControl.Name = "_print_control3";
            this.previewControl.A((ProjectDocument)null);
            this.previewControl.Size = new System.Drawing.Size(1010, 497);
            this.previewControl.TabIndex = 3;
            this.previewControl.A((FieldFormatTable)null);
            // 
            // panelControl5
            // 
            this.panelControl5.Controls.Add(this.lblTitle3);
            this.panelControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl5.Location = new System.Drawing.Point(0, 0);
            this.panelControl5.Name = UiText.y();
            this.panelControl5.Size = new System.Drawing.Size(1010, 34);
            this.panelControl5.TabIndex = 2;
            // 
            // lblTitle3
            // 
            this.lblTitle3.Appearance.Font = new System.Drawing.Font(UiText.a(), 16.5F);
            this.lblTitle3.Appearance.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblTitle3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblTitle3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblTitle3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblTitle3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTitle3.Location = new System.Drawing.Point(2, 2);
            this.lblTitle3.Name = UiText.Z();
            this.lblTitle3.Size = new System.Drawing.Size(1006, 30);
            this.lblTitle3.TabIndex = 2;
            this.lblTitle3.Text = UiText.z();
            //
            // pageToolbar2
            //
            this.pageToolbar2.A(false);
            this.pageToolbar2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageToolbar2.Location = new System.Drawing.Point(0, 531);
            this.pageToolbar2.Name = UiText.aA();
            this.pageToolbar2.a(false);
            this.pageToolbar2.Size = new System.Drawing.Size(1010, 25);
            this.pageToolbar2.TabIndex = 1;
            // 
            // xtraTabPage5
            // 
            this.xtraTabPage5.Controls.Add(this.xtraTabControl1);
            this.xtraTabPage5.Controls.Add(this.pageToolbar3);
            this.xtraTabPage5.Name = "xtraTabPage5";
            this.xtraTabPage5.Size = new System.Drawing.Size(1010, 556);
            this.xtraTabPage5.Text = "不顺畅列";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(1010, 531);
            this.xtraTabControl1.TabIndex = 3;
            // 
            // pageToolbar3
            // 
            this.pageToolbar3.A(false);
            this.pageToolbar3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pageToolbar3.Location = new System.Drawing.Point(0, 531);
            this.pageToolbar3.Name = UiText.aC();
            this.pageToolbar3.a(false);
            this.pageToolbar3.Size = new System.Drawing.Size(1010, 25);
            this.pageToolbar3.TabIndex = 1;
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.myProgressBar1);
            this.panelControl6.Controls.Add(this.myLabel1);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl6.Location = new System.Drawing.Point(0, 712);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(1016, 29);
            this.panelControl6.TabIndex = 2;
            this.panelControl6.Visible = false;
            //
            // myProgressBar1
            //
            this.myProgressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.myProgressBar1.Location = new System.Drawing.Point(223, 5);
            this.myProgressBar1.Name = "myProgressBar1";
            this.myProgressBar1.Size = new System.Drawing.Size(787, 18);
            this.myProgressBar1.TabIndex = 1;
            // 
            // labelControl1
            // 
            this.myLabel1.Location = new System.Drawing.Point(9, 5);
            this.myLabel1.Name = "labelControl1";
            this.myLabel1.Size = new System.Drawing.Size(8, 13);
            this.myLabel1.TabIndex = 0;
            this.myLabel1.Text = "  ";
            // 
            // ComparatorReconForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 741);
            this.Controls.Add(this.xtraTabControl2);
            this.Controls.Add(this.panelControl6);
            this.Controls.Add(this.panelControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ComparatorReconForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "质检规则探索";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ComparatorReconForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl2)).EndInit();
            this.xtraTabControl2.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pdPanel)).EndInit();
            this.pdPanel.ResumeLayout(false);
            this.pdPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbmKeyColumnCount.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            this.panelControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl_Default.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarControl_Default)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rg_dpc_analysis_method.Properties)).EndInit();
            this.xtraTabPage3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
            this.panelControl5.ResumeLayout(false);
            this.xtraTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            this.panelControl6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.myProgressBar1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private DevExpress.XtraEditors.LabelControl lb_title;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
        private ViewerToolbar pageToolbar1;
        private ViewerToolbar pageToolbar2;
        private ViewerToolbar pageToolbar3;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl pdPanel;
        private DevExpress.XtraEditors.PanelControl panelControl5;
        private AnalysisSettingsControl _ConditionColumnControl;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.LabelControl label2;
        /// <summary>
        /// Holds the scale as a whole percentage from 0 to 100. Report.HorizontalScale stores the
        /// same value divided by 100, so 50 becomes 0.5.
        /// </summary>
        private DevExpress.XtraEditors.TrackBarControl trackBarControl_Default;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        /// <summary>
        /// RunAnalysis casts the item values 0, 1 and 2 straight to SessionContext.ViewMode, so
        /// their order must follow that enum.
        /// </summary>
        private DevExpress.XtraEditors.RadioGroup rg_dpc_analysis_method;
        /// <summary>
        /// The item index is cast to and from ColumnMapping.MappingCatalog.ChoiceKind, so the six
        /// items must stay in the enum's order.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbmKeyColumnCount;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl lblTitle3;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.ProgressBarControl myProgressBar1;
        private DevExpress.XtraEditors.LabelControl myLabel1;
        public ReportPreview previewControl;
        #endregion

        /// <summary>
        /// Wait dialog shared by set_reconcomfig, RunAnalysis and RenderAnalysis. It is null
        /// whenever no dialog is open.
        /// </summary>
        private WaitDialog loading_form;
        private bool isBusy;
        public LoadedHandler loadedCallback;
        public RefreshHandler afterLoadedCallback;
        public ClosedHandler closedCallback;
        /// <summary>
        /// Preview controls in the same order as xtraTabControl1's pages. Entry 0 shows the summary
        /// report and entry i+1 shows the column report of source i.
        /// </summary>
        private List<DevExpress.XtraPrinting.Control.PrintControl> printControls = new List<DevExpress.XtraPrinting.Control.PrintControl>();

        #region Property

        /// <summary>
        /// 要探讨规则的数据表
        /// </summary>
        public ProjectDocument Report
        {
            // The preview control holds the document, so Report reads back whatever
            // set_reconcomfig last stored there.
            get { return previewControl.A(); }
            set { set_reconcomfig(value); }
        }

        public GridTabPanel Scope
        {
            get { return previewControl.a(); }
            set { previewControl.A(value); }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set { isBusy = value; }
        }

        /// <summary>
        /// Passed straight through to the settings control; the form keeps no copy of its own.
        /// </summary>
        public AnalyzerSettingsData Analyzer
        {
            get { return _ConditionColumnControl.bai; }
            set { _ConditionColumnControl.bai = value; }
        }

        public OutputSettings Output
        {
            get { return _ConditionColumnControl.baj; }
            set { _ConditionColumnControl.baj = value; }
        }
        #endregion

        #region Private Method

        void InitComponent()
        {
            // The first toolbar starts a run through its open action and the third re-runs through
            // its reset action. Both toolbars close the form through their cancel command.
            this.pageToolbar1.A(false);
            this.pageToolbar1.a(true);
            this.pageToolbar1.bos = new ViewerToolbar.ToolbarOpenHandler(RunAnalysis);
            this.pageToolbar1.boq = new ViewerToolbar.ToolbarCommand(cancel_even);
            this.pageToolbar1.boo.Text = UiText.aG();
            this.pageToolbar1.boo.ToolTip = UiText.ag();

            this.pageToolbar3.A(true);
            this.pageToolbar3.a(false);
            this.pageToolbar3.bor = new ViewerToolbar.ToolbarResetHandler(RunAnalysis);
            this.pageToolbar3.boq = new ViewerToolbar.ToolbarCommand(cancel_even);
            this.pageToolbar3.bop.Width = 220;
            this.pageToolbar3.bop.Text = UiText.aH();
        }

        void RunAnalysis()
        {
            // Validate commits any pending editor value, such as the spin box, before the model
            // reads the settings.
            this.Validate();
            this.loading_form = new WaitDialog();
            this.loading_form.A(UiText.ah());
            this.loading_form.Show();
            // Lets the wait dialog paint before the synchronous work below blocks the UI thread.
            System.Windows.Forms.Application.DoEvents();

            this.pageToolbar2.C();

            SpecGridModel model = new SpecGridModel();
            this.Report.ReloadAllGrids();
            // The radio group index is cast directly to the view mode, so index 2 selects
            // ViewMode.Empty.
            model.A((SessionContext.ViewMode)this.rg_dpc_analysis_method.SelectedIndex);
            ((SessionContext)model).A(this.Report.Host);
            // The third method starts with no key sets: the wait dialog gives way to the attribute
            // picker, where the user picks them; a picker closed unconfirmed ends the run quietly.
            if (this.rg_dpc_analysis_method.SelectedIndex == (int)SessionContext.ViewMode.Empty)
            {
                CloseLoadingForm();
                bool picked = false;
                using (PickerForm picker = new PickerForm())
                {
                    picker.SetDocument(new DocumentSource(this.Report));
                    picker.SetList(model);
                    picker.OnConfirm = delegate { picked = true; };
                    picker.ShowDialog(this);
                }
                if (!picked)
                {
                    this.pageToolbar2.b();
                    return;
                }
            }
            // If model.B rejects the model for this host, the wait dialog closes and a message box
            // is shown instead of starting a run.
            if (model.B(this.Report.Host))
            {
                model.Populate(this.Report.Host);
                this.IsBusy = true;
                if (loadedCallback != null)
                {
                    // The host receives RenderAnalysis to call back with a DuplicateFinder, so
                    // report rendering happens in that callback, not here. afterLoadedCallback is
                    // only tried when loadedCallback is set.
                    loadedCallback(new AnalysisWorkspace.SessionReadyHandler(RenderAnalysis));
                    if (afterLoadedCallback != null)
                    {
                        afterLoadedCallback(new AnalysisWorkspace.SessionReadyHandler(RenderAnalysis));
                    }
                }
                CloseLoadingForm();
            }
            else
            {
                CloseLoadingForm();
                XtraMessageBox.Show(this, UiText.aI());
            }

            // Pairs with the pageToolbar2.C call at the start. Both the early return above and
            // this normal path reach a b call.
            this.pageToolbar2.b();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Does nothing for a null finder. Otherwise it shows the status bar, builds all reports
        /// and closes any wait dialog still open. It then selects TabPages index 2, xtraTabPage5,
        /// which holds the per-source previews.
        /// </summary>
        public void RenderAnalysis(DuplicateFinder finder)
        {
            if (finder != null)
            {
                this.panelControl6.Visible = true;
                System.Windows.Forms.Application.DoEvents();

                // SW is passed as the analyzer progress delegate, so the column analyzers'
                // messages appear in the status bar while they run.
                PrintAnalysis(finder, this.Report, printControls, new cymetix.Data.Format.Analyzer.OnAnalyzerProgressDelegate(SW));

                this.panelControl6.Visible = false;
                System.Windows.Forms.Application.DoEvents();

                CloseLoadingForm();
                this.xtraTabControl2.SelectedTabPageIndex = 2;
            }
        }

        /// <summary>
        /// Does nothing when no dialog is open, so RunAnalysis and RenderAnalysis can both call it
        /// for the same dialog.
        /// </summary>
        void CloseLoadingForm()
        {
            if (this.loading_form != null)
            {
                this.loading_form.Close();
                this.loading_form.Dispose();
                this.loading_form = null;
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Needs page_toolbar to hold SourceCount + 1 entries, as BuildTabs creates. For two
        /// sources, entry 0 gets the summary report and entries 1 and 2 get the column reports of
        /// sources 0 and 1. Fewer entries make the indexing throw.
        /// </summary>
        public static void PrintAnalysis(DuplicateFinder finder, ProjectDocument report, List<DevExpress.XtraPrinting.Control.PrintControl> page_toolbar, cymetix.Data.Format.Analyzer.OnAnalyzerProgressDelegate progress)
        {
            SummaryReport sr = new SummaryReport(finder);
            (sr.subreport.ReportSource as MatchReport).SetData(report.Host);
            sr.RefreshContent();

            page_toolbar[0].PrintingSystem = sr.PrintingSystem;
            sr.CreateDocument();

            for (int i = 0; i < report.SourceCount; i++)
            {
                DataSource source = report.SourceAt(i);
                cymetix.Data.Format.Analyzer analyzer = new cymetix.Data.Format.Analyzer(source);
                // Subscribing before Analyze lets every progress message of this source reach the
                // callback.
                analyzer.OnAnalyzerProgress += progress;
                analyzer.Analyze();

                cymetix.Data.Format.SummaryReport column_report = new cymetix.Data.Format.SummaryReport(analyzer.OutputColumnAnalyzersList);
                page_toolbar[i + 1].PrintingSystem = column_report.PrintingSystem;
                column_report.CreateDocument();
            }
        }

        /// <summary>
        /// Cancel command of both toolbars. Closing the form raises FormClosed, which then calls
        /// closedCallback.
        /// </summary>
        void cancel_even()
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Loads a document into the form. A null value only pumps messages and changes nothing.
        /// </summary>
        private void set_reconcomfig(ProjectDocument value)
        {
            if (value != null)
            {
                System.Windows.Forms.Application.DoEvents();//改变正在打开状态

                //让用户干等着...
                this.loading_form = new WaitDialog();
                this.loading_form.A("正在打开数据表！");
                this.loading_form.Show();
                System.Windows.Forms.Application.DoEvents();//需要让界面刷新一下，否则晚返回

                // Combines SW into the handler held by the document's PageRegistry, so that
                // registry can write to this form's status label.
                PredefinedStringTypes registry = value.PageRegistry;
                registry.A(registry.E() + new PredefinedStringTypes.FieldSettings(SW));

                // Must come before the lines below, because they read this.Report, which returns
                // what the preview control now holds.
                previewControl.A(value);

                // Converts the stored fraction to a slider percentage, for example 0.734 × 100 =
                // 73.4, which rounds to 73.
                int intvalue = (int)Math.Round(this.Report.HorizontalScale * 100f, 0);

                // Setting SelectedIndex raises cb_column_data_range_SelectedIndexChanged, which
                // writes the same schema value back.
                this.cbmKeyColumnCount.SelectedIndex = (int)this.Report.Schema;
                // The key-column choice is only shown when the document has more than one source.
                this.pdPanel.Visible = (this.Report.SourceCount > 1);

                Application.DoEvents();//需要让界面刷新一下，否则报错

                // Assigning Value raises the slider handler, which writes HorizontalScale back as
                // the rounded percentage divided by 100 (0.73 in the example above) and syncs the
                // spin box.
                if (intvalue != this.trackBarControl_Default.Value)
                {
                    this.trackBarControl_Default.Value = intvalue;
                }

                this._ConditionColumnControl.A(this.Report);

                // Rebuilds the per-source tabs into the shared printControls list, so
                // PrintAnalysis later fills the matching pages.
                BuildTabs(this.xtraTabControl1, this.Report, printControls);

                this.loading_form.Close();
                this.loading_form.Dispose();
                this.loading_form = null;
            }
            System.Windows.Forms.Application.DoEvents();//改变正在打开状态
        }

        /// <summary>
        /// Resizes the tab control to SourceCount + 1 pages, removing or adding each page together
        /// with its list entry so the two stay aligned by index.
        /// </summary>
        public static void BuildTabs(DevExpress.XtraTab.XtraTabControl xtraTabControl2, ProjectDocument this_table, List<DevExpress.XtraPrinting.Control.PrintControl> this_page_toolbar)
        {
            int tab_page_count = this_table.SourceCount + 1;

            //1. 如果设置表格变化后，比以前多，先删除
            if (xtraTabControl2.Controls.Count > tab_page_count)
            {
                // Shrinking removes every page except the first, walking backwards so the indexes
                // stay valid, and the add step below rebuilds the rest. For example, with 4 pages
                // and 2 needed, pages 3, 2 and 1 are removed and page 1 is added again.
                for (int i = xtraTabControl2.TabPages.Count - 1; i > 0; i--)
                {
                    xtraTabControl2.TabPages.RemoveAt(i);
                    this_page_toolbar.RemoveAt(i);
                }
            }

            //2. 如果设置表格变换后，比以前少，则要添加
            if (xtraTabControl2.Controls.Count < tab_page_count)
            {
                // Adds pages from the current count up to the target. Page 0 is the percentage
                // summary page and page i shows source i - 1.
                for (int i = xtraTabControl2.TabPages.Count; i < tab_page_count; i++)
                {
                    DevExpress.XtraTab.XtraTabPage page1 = new DevExpress.XtraTab.XtraTabPage();

                    if (i == 0)
                    {
                        page1.Text = "百分比";
                    }
                    else
                    {
                        DataSource this_column = this_table.SourceAt(i - 1);

                        ColumnMapping.ExportTarget this_file_def = this_column.c().A();
                        page1.Text = this_column.c().e() + " - 列" + this_file_def.d();
                    }
                    page1.Name = "tpDataView_Column" + i.ToString();

                    xtraTabControl2.TabPages.Add(page1);

                    page1.Tooltip = "双击单元格来查看详细信息";

                    PrintPreviewPanel new_control = new PrintPreviewPanel();
                    new_control.Dock = DockStyle.Fill;

                    page1.Controls.Add(new_control);

                    this_page_toolbar.Add(new_control.PreviewControl);
                }
            }
        }

        #region SetComparatorReconConfig
        void ConditionColumnControl_SelectedColumnChanged(object sender, EventArgs e)
        {
            if (this.Report != null)
            {
                // The slider percentage becomes the stored fraction, so 60 gives 0.6.
                this.Report.HorizontalScale = this.trackBarControl_Default.Value / 100f;
                // The inequality checks here and in the spin box handler stop the two controls
                // from updating each other endlessly. Setting the spin box to 60 raises its
                // handler, which finds the slider already at 60 and stops.
                if (this.spinEdit1.Value != (decimal)trackBarControl_Default.Value)
                {
                    this.spinEdit1.Value = (decimal)trackBarControl_Default.Value;
                }
            }
        }

        private void cb_analysis_value_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Report != null)
            {
                // Same conversion from the spin box side; Convert.ToInt32 turns its decimal value
                // into the slider's integer.
                this.Report.HorizontalScale = (float)this.spinEdit1.Value / 100f;
                if (this.spinEdit1.Value != (decimal)trackBarControl_Default.Value)
                {
                    this.trackBarControl_Default.Value = Convert.ToInt32(this.spinEdit1.Value);
                }
            }
        }

        private void rg_dpc_analysis_method_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cb_column_data_range_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Casts the combo index to the schema kind; set_reconcomfig does the reverse cast when
            // a document loads.
            this.Report.Schema = (ColumnMapping.MappingCatalog.ChoiceKind)this.cbmKeyColumnCount.SelectedIndex;
        }
        #endregion
        #endregion

        #region ProgressBar
        /// <summary>
        /// Reveals the status bar if it is hidden, shows the message and pumps messages so it
        /// paints during blocking work.
        /// </summary>
        void SW(string this_message)
        {
            if (!this.panelControl6.Visible)
            {
                this.panelControl6.Visible = true;
            }
            this.myLabel1.Text = this_message;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Also moves the progress bar, but leaves the panel's visibility unchanged; RenderAnalysis
        /// shows the panel first.
        /// </summary>
        void SW(string this_message, int position)
        {
            this.myLabel1.Text = this_message;
            this.myProgressBar1.Position = position;
            System.Windows.Forms.Application.DoEvents();
        }
        #endregion

        #region Misc

        /// <summary>
        /// Notifies the host after the form closes, whether through cancel_even or any other way.
        /// </summary>
        void ComparatorReconForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (closedCallback != null)
            {
                closedCallback();
            }
        }

        /// <summary>
        /// The loaded and refresh hooks both receive the handler that the host calls back, which
        /// this form always supplies as RenderAnalysis.
        /// </summary>
        public delegate void RefreshHandler(AnalysisWorkspace.SessionReadyHandler handler);

        public delegate void LoadedHandler(AnalysisWorkspace.SessionReadyHandler handler);

        public delegate void ClosedHandler();
        #endregion
    }
}
