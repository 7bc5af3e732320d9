/*
 * A user control for picking a pattern-matching mode plus field position and attribute options,
 * which keeps a one-line description of the current choice in OutputText. Each mode radio button
 * maps, by its designer Name, to a TokenKind held in queryKind. Every option change re-runs
 * UpdateOutput, which rebuilds the text from queryKind and the current checkbox and text-box
 * values. The two position checkboxes exclude each other, enable the attribute group and clear
 * every mode radio button. The buttons hand results to the EditorHost passed to the constructor.
 */
namespace Dialogs {
	public class OptionsPanel : System.Windows.Forms.UserControl {
		private DevExpress.XtraEditors.LabelControl labelInfo;
		private System.Windows.Forms.RadioButton rbNone;
		private System.Windows.Forms.RadioButton rbFieldContent;
		private System.Windows.Forms.RadioButton rbFieldMatch;
		private System.Windows.Forms.RadioButton rbNotFilled;
		private System.Windows.Forms.RadioButton rbFillMatch;
		private System.Windows.Forms.RadioButton rbAllMatch;
		private System.Windows.Forms.RadioButton rbAnyPattern;
		private System.Windows.Forms.RadioButton rbNoPattern;
		private System.Windows.Forms.RadioButton rbSameAsProperty;
		private DevExpress.XtraEditors.CheckEdit cxAutoIncrement;
		private DevExpress.XtraEditors.CheckEdit cxPrimaryKey;
		private DevExpress.XtraEditors.CheckEdit cxHasValue;
		private DevExpress.XtraEditors.CheckEdit cxSamePattern;
		private DevExpress.XtraEditors.CheckEdit cxNoValue;
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private DevExpress.XtraEditors.TextEdit matchCountText;
		private DevExpress.XtraEditors.TextEdit countText;
		private DevExpress.XtraEditors.GroupControl groupFieldAttributes;
		private DevExpress.XtraEditors.GroupControl groupFieldPosition;
		private DevExpress.XtraEditors.CheckEdit keyColumn;
		private DevExpress.XtraEditors.CheckEdit notKeyColumn;
		private DevExpress.XtraEditors.GroupControl groupPatternOptions;
		private System.Windows.Forms.RadioButton rbPatternEquals;
		private DevExpress.XtraEditors.TextEdit patternValueText;
		public DevExpress.XtraEditors.TextEdit OutputText;
		//查询类型
		private TokenKind queryKind;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		//保存
		private DevExpress.XtraEditors.SimpleButton btnSave;
		private System.Windows.Forms.ToolTip toolTip;

		/// <summary>
		/// Set once in the constructor and used only by the Cancel and Save handlers.
		/// </summary>
		private global::App.Index.EditorHost editorHost;


		public OptionsPanel(global::App.Index.EditorHost host) {
			this.InitializeComponent();

			// Checking rbNone fires OnModeCheckedChanged, which already sets queryKind to Word and
			// refreshes the text; the next two lines set the same state again.
			this.rbNone.Checked = true;

			queryKind = TokenKind.Word;

			this.UpdateOutput();

			// UpdateOutput does not use editorHost, so running it before the host is assigned
			// works.
			editorHost = host;
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region 组件设计器生成的代码
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.labelInfo = new DevExpress.XtraEditors.LabelControl();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.OutputText = new DevExpress.XtraEditors.TextEdit();
			this.groupPatternOptions = new DevExpress.XtraEditors.GroupControl();
			this.patternValueText = new DevExpress.XtraEditors.TextEdit();
			this.rbPatternEquals = new System.Windows.Forms.RadioButton();
			this.rbSameAsProperty = new System.Windows.Forms.RadioButton();
			this.rbNoPattern = new System.Windows.Forms.RadioButton();
			this.rbAnyPattern = new System.Windows.Forms.RadioButton();
			this.rbAllMatch = new System.Windows.Forms.RadioButton();
			this.countText = new DevExpress.XtraEditors.TextEdit();
			this.rbFillMatch = new System.Windows.Forms.RadioButton();
			this.matchCountText = new DevExpress.XtraEditors.TextEdit();
			this.rbFieldContent = new System.Windows.Forms.RadioButton();
			this.rbFieldMatch = new System.Windows.Forms.RadioButton();
			this.rbNotFilled = new System.Windows.Forms.RadioButton();
			this.rbNone = new System.Windows.Forms.RadioButton();
			this.groupFieldAttributes = new DevExpress.XtraEditors.GroupControl();
			this.cxSamePattern = new DevExpress.XtraEditors.CheckEdit();
			this.cxHasValue = new DevExpress.XtraEditors.CheckEdit();
			this.cxNoValue = new DevExpress.XtraEditors.CheckEdit();
			this.cxPrimaryKey = new DevExpress.XtraEditors.CheckEdit();
			this.cxAutoIncrement = new DevExpress.XtraEditors.CheckEdit();
			this.groupFieldPosition = new DevExpress.XtraEditors.GroupControl();
			this.notKeyColumn = new DevExpress.XtraEditors.CheckEdit();
			this.keyColumn = new DevExpress.XtraEditors.CheckEdit();
			this.btnSave = new DevExpress.XtraEditors.SimpleButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupPatternOptions.SuspendLayout();
			this.groupFieldAttributes.SuspendLayout();
			this.groupFieldPosition.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelControl1
			// 
			this.labelInfo.Location = new System.Drawing.Point(0, 4);
			this.labelInfo.Name = "labelControl1";
			this.labelInfo.Size = new System.Drawing.Size(112, 23);
			this.labelInfo.TabIndex = 9;
			this.labelInfo.Text = "设计模式信息：";
			this.labelInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			// 
			// btnCancel
			//取消
			// 
			this.btnCancel.Location = new System.Drawing.Point(400, 4);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "取消";
			this.toolTip.SetToolTip(this.btnCancel, "在窗体内取消该选择");
			this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// infotxt
			// 
			this.OutputText.Location = new System.Drawing.Point(114, 5);
			this.OutputText.Name = "infotxt";
			this.OutputText.Size = new System.Drawing.Size(273, 20);
			this.OutputText.TabIndex = 6;
			this.OutputText.Text = "";
			// 
			// groupControl1
			// 
			this.groupPatternOptions.Controls.Add(this.patternValueText);
			this.groupPatternOptions.Controls.Add(this.rbPatternEquals);
			this.groupPatternOptions.Controls.Add(this.rbSameAsProperty);
			this.groupPatternOptions.Controls.Add(this.rbNoPattern);
			this.groupPatternOptions.Controls.Add(this.rbAnyPattern);
			this.groupPatternOptions.Controls.Add(this.rbAllMatch);
			this.groupPatternOptions.Controls.Add(this.countText);
			this.groupPatternOptions.Controls.Add(this.rbFillMatch);
			this.groupPatternOptions.Controls.Add(this.matchCountText);
			this.groupPatternOptions.Controls.Add(this.rbFieldContent);
			this.groupPatternOptions.Controls.Add(this.rbFieldMatch);
			this.groupPatternOptions.Controls.Add(this.rbNotFilled);
			this.groupPatternOptions.Controls.Add(this.rbNone);
			this.groupPatternOptions.Location = new System.Drawing.Point(16, 30);
			this.groupPatternOptions.Name = "groupControl1";
			this.groupPatternOptions.Size = new System.Drawing.Size(264, 280);
			this.groupPatternOptions.TabIndex = 10;
			this.groupPatternOptions.TabStop = false;
			this.groupPatternOptions.Text = "设计模式选项：";
			// 
			// textEdit1
			// 
			this.patternValueText.Location = new System.Drawing.Point(136, 240);
			this.patternValueText.Name = "textEdit1";
			this.patternValueText.TabIndex = 13;
			this.patternValueText.Text = "textEdit4";
			this.patternValueText.TextChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// rb模式等于
			// 
			this.rbPatternEquals.Location = new System.Drawing.Point(16, 240);
			this.rbPatternEquals.Name = "rb模式等于";
			this.rbPatternEquals.Size = new System.Drawing.Size(112, 24);
			this.rbPatternEquals.TabIndex = 12;
			this.rbPatternEquals.Text = "模式字段等于：";
			this.toolTip.SetToolTip(this.rbPatternEquals, "选中即表示：使模式字段等于选中的模式值");
			this.rbPatternEquals.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb和属性相同
			// 
			this.rbSameAsProperty.Location = new System.Drawing.Point(16, 216);
			this.rbSameAsProperty.Name = "rb和属性相同";
			this.rbSameAsProperty.Size = new System.Drawing.Size(183, 24);
			this.rbSameAsProperty.TabIndex = 11;
			this.rbSameAsProperty.Text = "和同组同步字段等于的记录";
			this.toolTip.SetToolTip(this.rbSameAsProperty, "选中即表示：使记录的模式字段和该属性的模式字段各值相同");
			this.rbSameAsProperty.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb没模式
			// 
			this.rbNoPattern.Location = new System.Drawing.Point(16, 192);
			this.rbNoPattern.Name = "rb没模式";
			this.rbNoPattern.Size = new System.Drawing.Size(189, 24);
			this.rbNoPattern.TabIndex = 10;
			this.rbNoPattern.Text = "目标库中没有模式的记录";
			this.toolTip.SetToolTip(this.rbNoPattern, "选中即表示：使记录的模式字段中没有一个字段符合条件即为真");
			this.rbNoPattern.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb有任一模式
			// 
			this.rbAnyPattern.Location = new System.Drawing.Point(16, 168);
			this.rbAnyPattern.Name = "rb有任一模式";
			this.rbAnyPattern.Size = new System.Drawing.Size(200, 24);
			this.rbAnyPattern.TabIndex = 9;
			this.rbAnyPattern.Text = "模式字段满足任一条件";
			this.toolTip.SetToolTip(this.rbAnyPattern, "选中即表示：使在备源库中选中的模式字段满足任意条件");
			this.rbAnyPattern.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb全部满足
			// 
			this.rbAllMatch.Location = new System.Drawing.Point(16, 144);
			this.rbAllMatch.Name = "rb全部满足";
			this.rbAllMatch.Size = new System.Drawing.Size(185, 24);
			this.rbAllMatch.TabIndex = 8;
			this.rbAllMatch.Text = "模式字段包含所有选中条件";
			this.toolTip.SetToolTip(this.rbAllMatch, "选中即表示：使在备源库中选中的模式字段同时满足所有条件");
			this.rbAllMatch.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// hk计数
			// 
			this.countText.Location = new System.Drawing.Point(183, 95);
			this.countText.Name = "hk计数";
			this.countText.Size = new System.Drawing.Size(75, 20);
			this.countText.TabIndex = 7;
			this.countText.Text = "hk计数";
			this.countText.TextChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// rb填充满足
			// 
			this.rbFillMatch.Location = new System.Drawing.Point(16, 96);
			this.rbFillMatch.Name = "rb填充满足";
			this.rbFillMatch.Size = new System.Drawing.Size(160, 24);
			this.rbFillMatch.TabIndex = 6;
			this.rbFillMatch.Text = "字段内容符合的记录数";
			this.toolTip.SetToolTip(this.rbFillMatch, "选中即表示：使在备源库中选中的字段的内容满足条件的记录总数与此处数量满足匹配关系");
			this.rbFillMatch.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// hk匹配数量
			// 
			this.matchCountText.Location = new System.Drawing.Point(183, 71);
			this.matchCountText.Name = "hk匹配数量";
			this.matchCountText.Size = new System.Drawing.Size(75, 20);
			this.matchCountText.TabIndex = 5;
			this.matchCountText.Text = "";
			this.matchCountText.TextChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// rb字段内容
			// 
			this.rbFieldContent.Location = new System.Drawing.Point(16, 120);
			this.rbFieldContent.Name = "rb字段内容";
			this.rbFieldContent.Size = new System.Drawing.Size(180, 24);
			this.rbFieldContent.TabIndex = 4;
			this.rbFieldContent.Text = "包含相应字段符合条件的记录";
			this.toolTip.SetToolTip(this.rbFieldContent, "选中即表示：使在备源库中选中的字段符合条件的记录总数");
			this.rbFieldContent.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb字段满足
			// 
			this.rbFieldMatch.Location = new System.Drawing.Point(16, 72);
			this.rbFieldMatch.Name = "rb字段满足";
			this.rbFieldMatch.Size = new System.Drawing.Size(162, 24);
			this.rbFieldMatch.TabIndex = 3;
			this.rbFieldMatch.Text = "字段包含相应条件数里";
			this.toolTip.SetToolTip(this.rbFieldMatch, "选中即表示：使在备源库中选中的字段都满足条件");
			this.rbFieldMatch.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb没填充
			// 
			this.rbNotFilled.Location = new System.Drawing.Point(16, 48);
			this.rbNotFilled.Name = "rb没填充";
			this.rbNotFilled.Size = new System.Drawing.Size(155, 24);
			this.rbNotFilled.TabIndex = 2;
			this.rbNotFilled.Text = "全部满足时预约入口";
			this.toolTip.SetToolTip(this.rbNotFilled, "选中即表示：使在备源库中选中字段为空符合条件");
			this.rbNotFilled.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// rb无关
			// 
			this.rbNone.Location = new System.Drawing.Point(16, 24);
			this.rbNone.Name = "rb无关";
			this.rbNone.Size = new System.Drawing.Size(139, 24);
			this.rbNone.TabIndex = 0;
			this.rbNone.Text = "无关";
			this.toolTip.SetToolTip(this.rbNone, "选中即表示：不将字段的模式信息包括在查询条件中，效果等同于进行标准查询");
			this.rbNone.CheckedChanged += new System.EventHandler(this.OnModeCheckedChanged);
			// 
			// groupControl2
			// 
			this.groupFieldAttributes.Controls.Add(this.cxSamePattern);
			this.groupFieldAttributes.Controls.Add(this.cxHasValue);
			this.groupFieldAttributes.Controls.Add(this.cxNoValue);
			this.groupFieldAttributes.Controls.Add(this.cxPrimaryKey);
			this.groupFieldAttributes.Controls.Add(this.cxAutoIncrement);
			this.groupFieldAttributes.Enabled = false;
			this.groupFieldAttributes.Location = new System.Drawing.Point(294, 126);
			this.groupFieldAttributes.Name = "groupControl2";
			this.groupFieldAttributes.Size = new System.Drawing.Size(260, 184);
			this.groupFieldAttributes.TabIndex = 11;
			this.groupFieldAttributes.TabStop = false;
			this.groupFieldAttributes.Text = "字段属性选项：";
			// 
			// cxMoshi
			// 
			this.cxSamePattern.Location = new System.Drawing.Point(16, 120);
			this.cxSamePattern.Name = "cxMoshi";
			this.cxSamePattern.Size = new System.Drawing.Size(176, 24);
			this.cxSamePattern.TabIndex = 4;
			this.cxSamePattern.Text = "包含模式相同的记录";
			this.toolTip.SetToolTip(this.cxSamePattern, "选中即表示：使在备源库中选中的模式字段值各条件满足记录且这些记录的模式字段值相同");
			this.cxSamePattern.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// cx有值
			// 
			this.cxHasValue.Location = new System.Drawing.Point(16, 96);
			this.cxHasValue.Name = "cx有值";
			this.cxHasValue.Size = new System.Drawing.Size(112, 24);
			this.cxHasValue.TabIndex = 3;
			this.cxHasValue.Text = "有文本内容";
			this.toolTip.SetToolTip(this.cxHasValue, "选中即表示：使记录的模式字段存在值");
			this.cxHasValue.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// cx没有
			// 
			this.cxNoValue.Location = new System.Drawing.Point(16, 72);
			this.cxNoValue.Name = "cx没有";
			this.cxNoValue.Size = new System.Drawing.Size(112, 24);
			this.cxNoValue.TabIndex = 2;
			this.cxNoValue.Text = "无文本";
			this.toolTip.SetToolTip(this.cxNoValue, "选中即表示：使记录的模式字段为空");
			this.cxNoValue.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// cx主键
			// 
			this.cxPrimaryKey.Location = new System.Drawing.Point(16, 48);
			this.cxPrimaryKey.Name = "cx主键";
			this.cxPrimaryKey.Size = new System.Drawing.Size(112, 24);
			this.cxPrimaryKey.TabIndex = 1;
			this.cxPrimaryKey.Text = "字段为主键";
			this.toolTip.SetToolTip(this.cxPrimaryKey, "选中即表示：使在备源库中选中的模式字段包含主键");
			this.cxPrimaryKey.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// cx自增
			// 
			this.cxAutoIncrement.Location = new System.Drawing.Point(16, 24);
			this.cxAutoIncrement.Name = "cx自增";
			this.cxAutoIncrement.Size = new System.Drawing.Size(112, 24);
			this.cxAutoIncrement.TabIndex = 0;
			this.cxAutoIncrement.Text = "自动编号";
			this.toolTip.SetToolTip(this.cxAutoIncrement, "选中即表示：使在备源库中选中的模式字段包含自动编号字段");
			this.cxAutoIncrement.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
			// 
			// groupControl3
			// 
			this.groupFieldPosition.Controls.Add(this.notKeyColumn);
			this.groupFieldPosition.Controls.Add(this.keyColumn);
			this.groupFieldPosition.Location = new System.Drawing.Point(294, 30);
			this.groupFieldPosition.Name = "groupControl3";
			this.groupFieldPosition.Size = new System.Drawing.Size(260, 88);
			this.groupFieldPosition.TabIndex = 12;
			this.groupFieldPosition.TabStop = false;
			this.groupFieldPosition.Text = "字段位置选项：";
			// 
			// notKeyColumn
			// 
			this.notKeyColumn.Location = new System.Drawing.Point(16, 47);
			this.notKeyColumn.Name = "notKeyColumn";
			this.notKeyColumn.Size = new System.Drawing.Size(221, 24);
			this.notKeyColumn.TabIndex = 6;
			this.notKeyColumn.Text = "不在主键和自动编号字段中";
			this.toolTip.SetToolTip(this.notKeyColumn, "选中即表示：使模式字段的字段不为主键和自动编号字段");
			this.notKeyColumn.CheckedChanged += new System.EventHandler(this.OnNotKeyColumnCheckedChanged);
			// 
			// KeyColumn
			// 
			this.keyColumn.Location = new System.Drawing.Point(15, 21);
			this.keyColumn.Name = "KeyColumn";
			this.keyColumn.Size = new System.Drawing.Size(240, 24);
			this.keyColumn.TabIndex = 5;
			this.keyColumn.Text = "在主键和自动编号字段中";
			this.toolTip.SetToolTip(this.keyColumn, "选中即表示：使模式字段必须在主键和自动编号字段中");
			this.keyColumn.CheckedChanged += new System.EventHandler(this.OnKeyColumnCheckedChanged);
			// 
			// 保存
			// 
			this.btnSave.Location = new System.Drawing.Point(480, 4);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 13;
			this.btnSave.Text = "保存";
			this.toolTip.SetToolTip(this.btnSave, "在主程序中保存该选择");
			this.btnSave.Click += new System.EventHandler(this.OnSaveClick);
			// 
			// UCconditionControl
			// 
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.groupFieldPosition);
			this.Controls.Add(this.groupFieldAttributes);
			this.Controls.Add(this.groupPatternOptions);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.OutputText);
			this.Name = "UCconditionControl";
			this.Size = new System.Drawing.Size(570, 315);
			this.groupPatternOptions.ResumeLayout(false);
			this.groupFieldAttributes.ResumeLayout(false);
			this.groupFieldPosition.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Each radio switch fires this twice, and the unchecked half is ignored, so only the newly
		/// checked button sets queryKind.
		/// </summary>
		private void OnModeCheckedChanged(object sender, System.EventArgs e) {
			System.Windows.Forms.RadioButton button = ((System.Windows.Forms.RadioButton)(sender));

			if (!button.Checked) {
				return;
			}

			// Matches the Name strings set in InitializeComponent, not the field names. Renaming a
			// control's Name there sends it to the default branch, which resets to Word and shows
			// an error box.
			switch (button.Name) {
			case "rb无关":
				this.queryKind = TokenKind.Word;
				break;
			case "rb填充满足":
				this.queryKind = TokenKind.Space;
				break;
			case "rb没填充":
				this.queryKind = TokenKind.Number;
				break;
			case "rb字段满足":
				this.queryKind = TokenKind.Symbol;
				break;
			case "rb字段内容":
				this.queryKind = TokenKind.Quote;
				break;
			case "rb全部满足":
				this.queryKind = TokenKind.Punctuation;
				break;
			case "rb有任一模式":
				this.queryKind = TokenKind.Bracket;
				break;
			case "rb没模式":
				this.queryKind = TokenKind.Operator;
				break;
			case "rb模式等于":
				this.queryKind = TokenKind.Comment;
				break;
			case "rb和属性相同":
				this.queryKind = TokenKind.Newline;
				break;
			default:
				this.queryKind = TokenKind.Word;
				DevExpress.XtraEditors.XtraMessageBox.Show("单选控件出错");
				break;
			}

			// Picking a mode clears both position boxes. Their handlers then disable the attribute
			// group, so a mode and a position choice do not stay active together.
			this.keyColumn.Checked = false;
			this.notKeyColumn.Checked = false;

			this.UpdateOutput();
		}

		/// <summary>
		/// Builds the text in two steps: a sentence chosen by queryKind, then, if either position
		/// box is checked, a replacement built from the attribute boxes that discards the mode
		/// sentence.
		/// </summary>
		private void UpdateOutput() {
			string s;

			switch (this.queryKind) {
			case TokenKind.Space:
				// For example, match count 2 and count 5 give 该字段的内容满足于2；5个选中的条件.
				s = "该字段的内容满足于" + this.matchCountText.Text + "；" + this.countText.Text + "个选中的条件";
				break;
			case TokenKind.Punctuation:
				s = "该字段的内容能满足于各个选中的条件";
				break;
			case TokenKind.Symbol:
				s = "该字段的内容满足于" + this.matchCountText.Text + "个选中的条件";
				break;
			case TokenKind.Number:
				s = "该字段的内容满足所有选中的条件";
				break;
			case TokenKind.Operator:
				s = "该字段的内容无记录满足所有选中的条件";
				break;
			case TokenKind.Bracket:
				s = "该字段的内容满足所有选中的条件内的任一个条件";
				break;
			case TokenKind.Quote:
				s = "该字段的内容分别满足所有选中的条件内的任一个条件";
				break;
			case TokenKind.Word:
				s = "模式无关联";
				break;
			case TokenKind.Newline:
				s = "该字段的模式字段与该同组同步属性的模式字段各值相同";
				break;
			case TokenKind.Comment:
				s = "该字段的模式字段" + this.patternValueText.Text + "等于选中的值";
				break;
			default:
				s = "";
				break;
			}

			if (this.keyColumn.Checked || this.notKeyColumn.Checked) {
				string notKeyString = "";
				string KeyString = "";
				// Each of the five attributes lands in exactly one string: checked ones in
				// notKeyString, unchecked ones in KeyString. With only 主键 checked, the joined text
				// is " * 主键 *；" followed by the other four markers.
				if (this.cxAutoIncrement.Checked) {
					notKeyString += " * 自动编号 *";
				} else {
					KeyString += " * 自动编号 *";
				}
				if (this.cxPrimaryKey.Checked) {
					notKeyString += " * 主键 *";
				} else {
					KeyString += " * 主键 *";
				}
				if (this.cxNoValue.Checked) {
					notKeyString += " * 无文本 *";
				} else {
					KeyString += " * 无文本 *";
				}
				if (this.cxHasValue.Checked) {
					notKeyString += " * 有文本 *";
				} else {
					KeyString += " * 有文本 *";
				}
				if (this.cxSamePattern.Checked) {
					notKeyString += " * 包含模式相同的记录 *";
				} else {
					KeyString += " * 包含模式相同的记录 *";

				}

				string notAndKeyString = notKeyString + "；" + KeyString;


				// The two position boxes differ only in the ending appended.
				if (this.keyColumn.Checked) {
					s = "只限于:" + notAndKeyString + "中的";
				} else {
					s = "只限于:" + notAndKeyString + "等于选中的值";
				}
			}

			this.OutputText.Text = s;
		}

		private void OnOptionChanged(object sender, System.EventArgs e) {
			this.UpdateOutput();
		}
		/// <summary>
		/// Keeps the position boxes exclusive. Unchecking the other box fires its handler, which
		/// leaves the group enabled because this box is checked. Clearing the mode radio buttons
		/// leaves queryKind at its last value.
		/// </summary>
		private void OnKeyColumnCheckedChanged(object sender, System.EventArgs e) {
			if (this.keyColumn.Checked) {
				this.notKeyColumn.Checked = false;
				this.groupFieldAttributes.Enabled = true;
				this.SetModeChecked(false);
			} else if (!this.notKeyColumn.Checked) {
				this.groupFieldAttributes.Enabled = false;
			}

			this.UpdateOutput();
		}

		private void OnNotKeyColumnCheckedChanged(object sender, System.EventArgs e) {
			if (this.notKeyColumn.Checked) {
				this.keyColumn.Checked = false;
				this.groupFieldAttributes.Enabled = true;
				this.SetModeChecked(false);
			} else if (!this.keyColumn.Checked) {
				this.groupFieldAttributes.Enabled = false;
			}
			this.UpdateOutput();
		}

		/// <summary>
		/// When unchecking, OnModeCheckedChanged returns early for each button.
		/// </summary>
		private void SetModeChecked(bool isShow) {
			foreach (System.Windows.Forms.Control control in this.groupPatternOptions.Controls) {
				if (control is System.Windows.Forms.RadioButton) {
					((System.Windows.Forms.RadioButton)control).Checked = isShow;
				}

			}
		}

		/// <summary>
		/// Passes the current description and the number 1 to the host's A method.
		/// </summary>
		private void SendOutput() {
			this.editorHost.A(this.OutputText.Text, 1);
		}

		private void OnCancelClick(object sender, System.EventArgs e) {
			this.SendOutput();
		}

		/// <summary>
		/// Unlike Cancel, this calls the host's A with false and sends no text.
		/// </summary>
		private void OnSaveClick(object sender, System.EventArgs e) {
			this.editorHost.A(false);
		}
	}
}
