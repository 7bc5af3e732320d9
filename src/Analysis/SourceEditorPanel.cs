/*
 * Shows one ColumnMapping.R object and edits its script text. Setting CurrentFile passes the
 * object to the tree view and, when B() returns 1, loads b()[0] into the text editor. The save
 * button calls RefreshView, which writes the editor text back through A(0).B. If E() is false,
 * RefreshView shows a() in the error group; otherwise it refills the name combo from F(). Picking
 * a combo entry and editing the name box both end in Assignment, which fills the description from
 * A(name).
 */
using System;
using App.Index;

namespace Analysis
{
    public partial class SourceEditorPanel : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Shared by every handler here and also given to fileTreeView, so both views work on the
        /// same object.
        /// </summary>
        private ColumnMapping.R _ServiceDslr;

        public SourceEditorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the name text box, not the combo, so a combo pick only shows a new description
        /// through whatever a(...) changed before this runs.
        /// </summary>
        private void Assignment()
        {
            string ScriptName = this.txtScriptName.Text;
            this.txtRuleClassifyDescription.Text = _ServiceDslr.A(ScriptName);
        }

        /// <summary>
        /// 绑定属性
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ColumnMapping.R CurrentFile
        {
            get
            {
                return _ServiceDslr;
            }
            set
            {
                // A null value is ignored, so the panel and the tree keep the previous object.
                if (value != null)
                {
                    _ServiceDslr = value;
                    this.fileTreeView.b_ = _ServiceDslr;
                    // The highlighter is chosen before the text is set, and OptionsChanged plus
                    // Refresh then redraw the editor; when B() is not 1 the editor keeps its
                    // earlier text.
                    if (_ServiceDslr.B() == 1)
                    {
                        this.txtScriptContent.Document.HighlightingStrategy = ICSharpCode.TextEditor.Document.HighlightingManager.Manager.FindHighlighterForFile(UiText.aDG());
                        this.txtScriptContent.Text = _ServiceDslr.b()[0];
                        this.txtScriptContent.FileName = UiText.aDG();                      //设置脚本文件位置
                        this.txtScriptContent.OptionsChanged();
                        this.txtScriptContent.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// 更新属性数据
        /// </summary>
        public void RefreshView()
        {
            if (_ServiceDslr != null)
            {
                _ServiceDslr.A(0).B(this.txtScriptContent.Text);
                if (!_ServiceDslr.E())
                {
                    this.gcErrorInfo.Visible = true;
                    this.txteErrorInfo.Text = _ServiceDslr.a();
                }
                else
                {
                    this.gcErrorInfo.Visible = false;
                    this.txteErrorInfo.Text = UiText.BQ();
                    this.cmbScriptName.Properties.Items.Clear();
                    this.cmbScriptName.Properties.Items.AddRange(_ServiceDslr.F());
                    if (this.cmbScriptName.Properties.Items.Count > 0)
                    {
                        // Going through -1 before 0 makes SelectedIndexChanged fire even when
                        // index 0 was already selected, so the first name is applied again after
                        // the list is rebuilt.
                        this.cmbScriptName.SelectedIndex = -1;
                        this.cmbScriptName.SelectedIndex = 0;
                    }
                }
            }
        }

        #region 事件

        #region 脚本相关的事件
        private void btnStartExcute_Click(object sender, EventArgs e)
        {
            this.RefreshView();
        }

        private void cmbSorting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index -1, as set during the reset in RefreshView, is skipped so the handler does
            // nothing then.
            if (cmbScriptName.SelectedIndex >= 0)
            {
                string ScriptName = cmbScriptName.SelectedItem.ToString();
                _ServiceDslr.a(ScriptName);
                this.Assignment();
            }
        }

        private void Condition_EditValueChanging(object sender, EventArgs e)
        {
            this.Assignment();
        }
        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
