namespace Analysis
{
    partial class SourceEditorPanel
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.gcTop = new DevExpress.XtraEditors.GroupControl();
            this.fileTreeView = new App.Index.FileTreeView();
            this.tabcExecuteMessage = new DevExpress.XtraTab.XtraTabControl();
            this.tpageExecuteMessage = new DevExpress.XtraTab.XtraTabPage();
            this.txtScriptContent = new ICSharpCode.TextEditor.TextEditorControl();
            this.tpageErrorInfo = new DevExpress.XtraTab.XtraTabPage();
            this.splClEm = new DevExpress.XtraEditors.SplitterControl();
            this.gcErrorInfo = new DevExpress.XtraEditors.GroupControl();
            this.txteErrorInfo = new DevExpress.XtraEditors.MemoEdit();
            this.gcBotton = new DevExpress.XtraEditors.GroupControl();
            this.cmbScriptName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtRuleClassifyDescription = new DevExpress.XtraEditors.TextEdit();
            this.txtScriptName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnStartExcute = new DevExpress.XtraEditors.SimpleButton();
            this.splClHB = new DevExpress.XtraEditors.SplitterControl();
            this.splClLB = new DevExpress.XtraEditors.SplitterControl();
            this.gcScript = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.gcTop)).BeginInit();
            this.gcTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabcExecuteMessage)).BeginInit();
            this.tabcExecuteMessage.SuspendLayout();
            this.tpageExecuteMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorInfo)).BeginInit();
            this.gcErrorInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txteErrorInfo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBotton)).BeginInit();
            this.gcBotton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbScriptName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRuleClassifyDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScriptName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScript)).BeginInit();
            this.gcScript.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcTop
            // 
            this.gcTop.Controls.Add(this.fileTreeView);
            this.gcTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.gcTop.Location = new System.Drawing.Point(0, 0);
            this.gcTop.Name = "gcTop";
            this.gcTop.Size = new System.Drawing.Size(952, 179);
            this.gcTop.TabIndex = 1;
            this.gcTop.Text = "入库数据集";
            // 
            // fileTreeView
            // 
            this.fileTreeView.b_ = null;
            this.fileTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fileTreeView.Location = new System.Drawing.Point(2, 20);
            this.fileTreeView.Name = "fileTreeView";
            this.fileTreeView.Size = new System.Drawing.Size(948, 157);
            this.fileTreeView.TabIndex = 0;
            // 
            // tabcExecuteMessage
            // 
            this.tabcExecuteMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabcExecuteMessage.Location = new System.Drawing.Point(2, 20);
            this.tabcExecuteMessage.Name = "tabcExecuteMessage";
            this.tabcExecuteMessage.SelectedTabPage = this.tpageExecuteMessage;
            this.tabcExecuteMessage.Size = new System.Drawing.Size(948, 291);
            this.tabcExecuteMessage.TabIndex = 2;
            this.tabcExecuteMessage.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpageExecuteMessage,
            this.tpageErrorInfo});
            // 
            // tpageExecuteMessage
            // 
            this.tpageExecuteMessage.Controls.Add(this.txtScriptContent);
            this.tpageExecuteMessage.Name = "tpageExecuteMessage";
            this.tpageExecuteMessage.Size = new System.Drawing.Size(939, 260);
            this.tpageExecuteMessage.Text = "脚本内容";
            // 
            // txtScriptContent
            // 
            this.txtScriptContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtScriptContent.IsReadOnly = false;
            this.txtScriptContent.Location = new System.Drawing.Point(0, 0);
            this.txtScriptContent.Name = "txtScriptContent";
            this.txtScriptContent.Size = new System.Drawing.Size(939, 260);
            this.txtScriptContent.TabIndex = 0;
            // 
            // tpageErrorInfo
            // 
            this.tpageErrorInfo.Name = "tpageErrorInfo";
            this.tpageErrorInfo.Size = new System.Drawing.Size(939, 260);
            this.tpageErrorInfo.Text = "脚本错误信息";
            // 
            // splClEm
            // 
            this.splClEm.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splClEm.Location = new System.Drawing.Point(0, 498);
            this.splClEm.Name = "splClEm";
            this.splClEm.Size = new System.Drawing.Size(952, 6);
            this.splClEm.TabIndex = 3;
            this.splClEm.TabStop = false;
            // 
            // gcErrorInfo
            // 
            this.gcErrorInfo.Controls.Add(this.txteErrorInfo);
            this.gcErrorInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gcErrorInfo.Location = new System.Drawing.Point(0, 582);
            this.gcErrorInfo.Name = "gcErrorInfo";
            this.gcErrorInfo.Size = new System.Drawing.Size(952, 102);
            this.gcErrorInfo.TabIndex = 4;
            this.gcErrorInfo.Text = "执行信息";
            this.gcErrorInfo.Visible = false;
            // 
            // txteErrorInfo
            // 
            this.txteErrorInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txteErrorInfo.Location = new System.Drawing.Point(2, 20);
            this.txteErrorInfo.Name = "txteErrorInfo";
            this.txteErrorInfo.Size = new System.Drawing.Size(948, 80);
            this.txteErrorInfo.TabIndex = 0;
            // 
            // gcBotton
            // 
            this.gcBotton.Controls.Add(this.cmbScriptName);
            this.gcBotton.Controls.Add(this.txtRuleClassifyDescription);
            this.gcBotton.Controls.Add(this.txtScriptName);
            this.gcBotton.Controls.Add(this.labelControl1);
            this.gcBotton.Controls.Add(this.labelControl4);
            this.gcBotton.Controls.Add(this.labelControl2);
            this.gcBotton.Controls.Add(this.btnStartExcute);
            this.gcBotton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gcBotton.Location = new System.Drawing.Point(0, 504);
            this.gcBotton.Name = "gcBotton";
            this.gcBotton.Size = new System.Drawing.Size(952, 72);
            this.gcBotton.TabIndex = 5;
            this.gcBotton.Text = "操作";
            // 
            // cmbScriptName
            // 
            this.cmbScriptName.Location = new System.Drawing.Point(93, 44);
            this.cmbScriptName.Name = "cmbScriptName";
            this.cmbScriptName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbScriptName.Size = new System.Drawing.Size(251, 20);
            this.cmbScriptName.TabIndex = 3;
            this.cmbScriptName.SelectedIndexChanged += new System.EventHandler(this.cmbSorting_SelectedIndexChanged);
            // 
            // txtRuleClassifyDescription
            // 
            this.txtRuleClassifyDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRuleClassifyDescription.Location = new System.Drawing.Point(442, 45);
            this.txtRuleClassifyDescription.Name = "txtRuleClassifyDescription";
            this.txtRuleClassifyDescription.Size = new System.Drawing.Size(500, 20);
            this.txtRuleClassifyDescription.TabIndex = 2;
            // 
            // txtScriptName
            // 
            this.txtScriptName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScriptName.EditValue = "输入法";
            this.txtScriptName.Location = new System.Drawing.Point(442, 21);
            this.txtScriptName.Name = "txtScriptName";
            this.txtScriptName.Size = new System.Drawing.Size(500, 20);
            this.txtScriptName.TabIndex = 2;
            this.txtScriptName.EditValueChanged += new System.EventHandler(this.Condition_EditValueChanging);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(350, 48);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(78, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "脚本描述:";
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(93, 24);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(57, 13);
            this.labelControl4.TabIndex = 1;
            this.labelControl4.Text = "脚本名称:";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(350, 24);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(83, 13);
            this.labelControl2.TabIndex = 1;
            this.labelControl2.Text = "脚本内容:";
            // 
            // btnStartExcute
            // 
            this.btnStartExcute.Location = new System.Drawing.Point(10, 32);
            this.btnStartExcute.Name = "btnStartExcute";
            this.btnStartExcute.Size = new System.Drawing.Size(75, 23);
            this.btnStartExcute.TabIndex = 0;
            this.btnStartExcute.Text = "保存";
            this.btnStartExcute.Click += new System.EventHandler(this.btnStartExcute_Click);
            // 
            // splClHB
            // 
            this.splClHB.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splClHB.Location = new System.Drawing.Point(0, 576);
            this.splClHB.Name = "splClHB";
            this.splClHB.Size = new System.Drawing.Size(952, 6);
            this.splClHB.TabIndex = 6;
            this.splClHB.TabStop = false;
            // 
            // splClLB
            // 
            this.splClLB.Dock = System.Windows.Forms.DockStyle.Top;
            this.splClLB.Location = new System.Drawing.Point(0, 179);
            this.splClLB.Name = "splClLB";
            this.splClLB.Size = new System.Drawing.Size(952, 6);
            this.splClLB.TabIndex = 7;
            this.splClLB.TabStop = false;
            // 
            // gcScript
            // 
            this.gcScript.Controls.Add(this.tabcExecuteMessage);
            this.gcScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcScript.Location = new System.Drawing.Point(0, 185);
            this.gcScript.Name = "gcScript";
            this.gcScript.Size = new System.Drawing.Size(952, 313);
            this.gcScript.TabIndex = 8;
            this.gcScript.Text = "操作";
            // 
            // SourceEditorPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gcScript);
            this.Controls.Add(this.splClEm);
            this.Controls.Add(this.gcBotton);
            this.Controls.Add(this.splClLB);
            this.Controls.Add(this.gcTop);
            this.Controls.Add(this.splClHB);
            this.Controls.Add(this.gcErrorInfo);
            this.Name = "SourceEditorPanel";
            this.Size = new System.Drawing.Size(952, 684);
            ((System.ComponentModel.ISupportInitialize)(this.gcTop)).EndInit();
            this.gcTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabcExecuteMessage)).EndInit();
            this.tabcExecuteMessage.ResumeLayout(false);
            this.tpageExecuteMessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcErrorInfo)).EndInit();
            this.gcErrorInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txteErrorInfo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcBotton)).EndInit();
            this.gcBotton.ResumeLayout(false);
            this.gcBotton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbScriptName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRuleClassifyDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtScriptName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcScript)).EndInit();
            this.gcScript.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private App.Index.FileTreeView fileTreeView;
        private DevExpress.XtraEditors.GroupControl gcTop;
        private DevExpress.XtraTab.XtraTabControl tabcExecuteMessage;
        private DevExpress.XtraTab.XtraTabPage tpageExecuteMessage;
        private DevExpress.XtraTab.XtraTabPage tpageErrorInfo;
        private DevExpress.XtraEditors.SplitterControl splClEm;
        private DevExpress.XtraEditors.GroupControl gcErrorInfo;
        private DevExpress.XtraEditors.GroupControl gcBotton;
        private DevExpress.XtraEditors.SplitterControl splClHB;
        private DevExpress.XtraEditors.SplitterControl splClLB;
        private DevExpress.XtraEditors.GroupControl gcScript;
        private DevExpress.XtraEditors.TextEdit txtRuleClassifyDescription;
        private DevExpress.XtraEditors.TextEdit txtScriptName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnStartExcute;
        private ICSharpCode.TextEditor.TextEditorControl txtScriptContent;
        private DevExpress.XtraEditors.MemoEdit txteErrorInfo;
        private DevExpress.XtraEditors.ComboBoxEdit cmbScriptName;
        private DevExpress.XtraEditors.LabelControl labelControl4;
    }
}
