/*
 * Builds a panel where the user picks one matching rule with six radio buttons and tunes it in the
 * text and spin editors beside them, while ResultText shows a readable summary of the choice.
 * Every radio button routes CheckedChanged to OnRuleCheckedChanged, which composes the summary
 * from the current editor values. Editing a value selects its related button and rewrites the
 * summary. The OK button hands ResultText's text to the host given to the constructor, and Cancel
 * asks that host to close the panel.
 */
namespace App.Editors
{
	using DevExpress.Utils;
	using DevExpress.Utils.Drawing;
	using DevExpress.Utils.Frames;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Drawing;
	using DevExpress.XtraEditors.ViewInfo;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public class QueryBuilderPanel : UserControl
	{
		private IContainer components;

		private ToolTip toolTip;

		private DevExpress.XtraEditors.GroupControl groupBoxMatchingRules;

		private DevExpress.XtraEditors.LabelControl labelControl4;

		public DevExpress.XtraEditors.TextEdit ResultText;

		private DevExpress.XtraEditors.SpinEdit seRuleNameLeftLen;

		private DevExpress.XtraEditors.TextEdit edtRuleNameEqualSignate;

		private System.Windows.Forms.RadioButton rbRuleNameLeftMatch;

		private System.Windows.Forms.RadioButton rbRuleAll;

		private DevExpress.XtraEditors.LabelControl labelControl7;

		private System.Windows.Forms.RadioButton rbRuleShortStrMatch;

		private System.Windows.Forms.RadioButton rbOtherNameMatch;

		private System.Windows.Forms.RadioButton rbOtherNameLeftMatch;

		private DevExpress.XtraEditors.TextEdit edtOtherNameMatchSignate;

		private DevExpress.XtraEditors.TextEdit edtOtherNameEqualSignate;

		private DevExpress.XtraEditors.LabelControl labelControl5;

		private DevExpress.XtraEditors.LabelControl labelControl6;

		private DevExpress.XtraEditors.TextEdit edtOtherNameMatchWordsNum;

		private DevExpress.XtraEditors.LabelControl labelControl8;

		private DevExpress.XtraEditors.LabelControl labelControl9;

		private DevExpress.XtraEditors.TextEdit edtOtherNameMatchKeyWords;

		private System.Windows.Forms.RadioButton rbRuleStrPattern;

		private DevExpress.XtraEditors.TextEdit edtRuleNameStrFirstCharNum;

		private DevExpress.XtraEditors.PanelControl panelControl2;

		private DevExpress.XtraEditors.PanelControl panelControl1;

		private DevExpress.XtraEditors.SimpleButton btnIndicatUseSimpleRule;

		private DevExpress.XtraEditors.SimpleButton commandButton3;

		/// <summary>
		/// Receives the summary text when OK is clicked and the close request when Cancel is
		/// clicked.
		/// </summary>
		private global::App.Index.EditorHost host;

		/// <summary>
		/// No handler reaches host until a button is clicked, so assigning it after
		/// InitializeComponent is enough.
		/// </summary>
		public QueryBuilderPanel(global::App.Index.EditorHost host)
		{
			this.InitializeComponent();
			this.host = host;
		}

		/// <summary>
		/// components owns the tooltip created in InitializeComponent, so disposing it releases the
		/// tooltip too.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each editor gets its default value before its change handler is attached, so building
		/// the panel neither selects a radio button nor rewrites ResultText. ResultText starts with
		/// the same text as the rbRuleAll summary. All six radio buttons sit directly in
		/// groupBoxMatchingRules, which makes them one mutually exclusive group even though they
		/// are laid out in two columns.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.groupBoxMatchingRules = new DevExpress.XtraEditors.GroupControl();
			this.rbRuleStrPattern = new RadioButton();
			this.rbRuleShortStrMatch = new RadioButton();
			this.edtRuleNameStrFirstCharNum = new TextEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.rbOtherNameLeftMatch = new RadioButton();
			this.edtOtherNameEqualSignate = new TextEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.edtOtherNameMatchSignate = new TextEdit();
			this.edtOtherNameMatchKeyWords = new TextEdit();
			this.rbOtherNameMatch = new RadioButton();
			this.edtOtherNameMatchWordsNum = new TextEdit();
			this.rbRuleNameLeftMatch = new RadioButton();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.rbRuleAll = new RadioButton();
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.edtRuleNameEqualSignate = new TextEdit();
			this.seRuleNameLeftLen = new SpinEdit();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.btnIndicatUseSimpleRule = new DevExpress.XtraEditors.SimpleButton();
			this.ResultText = new TextEdit();
			this.commandButton3 = new DevExpress.XtraEditors.SimpleButton();
			this.toolTip = new ToolTip(this.components);
			((ISupportInitialize)this.groupBoxMatchingRules).BeginInit();
			this.groupBoxMatchingRules.SuspendLayout();
			((ISupportInitialize)this.edtRuleNameStrFirstCharNum.Properties).BeginInit();
			((ISupportInitialize)this.edtOtherNameEqualSignate.Properties).BeginInit();
			((ISupportInitialize)this.edtOtherNameMatchSignate.Properties).BeginInit();
			((ISupportInitialize)this.edtOtherNameMatchKeyWords.Properties).BeginInit();
			((ISupportInitialize)this.edtOtherNameMatchWordsNum.Properties).BeginInit();
			((ISupportInitialize)this.panelControl2).BeginInit();
			((ISupportInitialize)this.panelControl1).BeginInit();
			this.panelControl1.SuspendLayout();
			((ISupportInitialize)this.edtRuleNameEqualSignate.Properties).BeginInit();
			((ISupportInitialize)this.seRuleNameLeftLen.Properties).BeginInit();
			((ISupportInitialize)this.ResultText.Properties).BeginInit();
			this.SuspendLayout();
			this.groupBoxMatchingRules.Controls.Add(this.rbRuleStrPattern);
			this.groupBoxMatchingRules.Controls.Add(this.rbRuleShortStrMatch);
			this.groupBoxMatchingRules.Controls.Add(this.edtRuleNameStrFirstCharNum);
			this.groupBoxMatchingRules.Controls.Add(this.labelControl5);
			this.groupBoxMatchingRules.Controls.Add(this.labelControl6);
			this.groupBoxMatchingRules.Controls.Add(this.labelControl8);
			this.groupBoxMatchingRules.Controls.Add(this.rbOtherNameLeftMatch);
			this.groupBoxMatchingRules.Controls.Add(this.edtOtherNameEqualSignate);
			this.groupBoxMatchingRules.Controls.Add(this.labelControl9);
			this.groupBoxMatchingRules.Controls.Add(this.edtOtherNameMatchSignate);
			this.groupBoxMatchingRules.Controls.Add(this.edtOtherNameMatchKeyWords);
			this.groupBoxMatchingRules.Controls.Add(this.rbOtherNameMatch);
			this.groupBoxMatchingRules.Controls.Add(this.edtOtherNameMatchWordsNum);
			this.groupBoxMatchingRules.Controls.Add(this.rbRuleNameLeftMatch);
			this.groupBoxMatchingRules.Controls.Add(this.labelControl7);
			this.groupBoxMatchingRules.Controls.Add(this.rbRuleAll);
			this.groupBoxMatchingRules.Controls.Add(this.panelControl2);
			this.groupBoxMatchingRules.Controls.Add(this.panelControl1);
			this.groupBoxMatchingRules.Location = new Point(31, 32);
			this.groupBoxMatchingRules.Name = "groupBoxMatchingRules";
			this.groupBoxMatchingRules.Size = new System.Drawing.Size(508, 272);
			this.groupBoxMatchingRules.TabIndex = 21;
			this.groupBoxMatchingRules.Text = "匹配规则";
			this.rbRuleStrPattern.Location = new Point(30, 172);
			this.rbRuleStrPattern.Name = "rbRuleStrPattern";
			this.rbRuleStrPattern.Size = new System.Drawing.Size(217, 48);
			this.rbRuleStrPattern.TabIndex = 16;
			this.rbRuleStrPattern.Text = "匹配的字符长度不小于       位且以      开头的字符串:";
			this.toolTip.SetToolTip(this.rbRuleStrPattern, "使用字符串匹配规则方式进行匹配，指定关键词的长度及关键词的起始字符数为关键词的方式提取关键词。");
			this.rbRuleStrPattern.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.rbRuleShortStrMatch.Location = new Point(30, 140);
			this.rbRuleShortStrMatch.Name = "rbRuleShortStrMatch";
			this.rbRuleShortStrMatch.Size = new System.Drawing.Size(214, 32);
			this.rbRuleShortStrMatch.TabIndex = 5;
			this.rbRuleShortStrMatch.Text = "匹配的字符长度小于      位的字符:";
			this.toolTip.SetToolTip(this.rbRuleShortStrMatch, "长度小于指定字符位数的，作为关键词，整个值作为匹配关键词.");
			this.rbRuleShortStrMatch.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.edtRuleNameStrFirstCharNum.EditValue = "1";
			this.edtRuleNameStrFirstCharNum.Location = new Point(72, 232);
			this.edtRuleNameStrFirstCharNum.Name = "edtRuleNameStrFirstCharNum";
			this.edtRuleNameStrFirstCharNum.Size = new System.Drawing.Size(100, 20);
			this.edtRuleNameStrFirstCharNum.TabIndex = 16;
			this.edtRuleNameStrFirstCharNum.TextChanged += new System.EventHandler(this.OnPatternLengthChanged);
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.labelControl5.Location = new Point(302, 41);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(52, 13);
			this.labelControl5.TabIndex = 10;
			this.labelControl5.Text = "匹配符号";
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.labelControl6.Location = new Point(306, 73);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(48, 13);
			this.labelControl6.TabIndex = 11;
			this.labelControl6.Text = "近似类型";
			this.labelControl8.Appearance.Options.UseTextOptions = true;
			this.labelControl8.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.labelControl8.Location = new Point(298, 149);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(56, 13);
			this.labelControl8.TabIndex = 13;
			this.labelControl8.Text = "匹配关键词";
			this.rbOtherNameLeftMatch.Location = new Point(290, 185);
			this.rbOtherNameLeftMatch.Name = "rbOtherNameLeftMatch";
			this.rbOtherNameLeftMatch.Size = new System.Drawing.Size(160, 32);
			this.rbOtherNameLeftMatch.TabIndex = 7;
			this.rbOtherNameLeftMatch.Text = "匹配第一个关键词";
			this.rbOtherNameLeftMatch.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.edtOtherNameEqualSignate.EditValue = "";
			this.edtOtherNameEqualSignate.Location = new Point(378, 69);
			this.edtOtherNameEqualSignate.Name = "edtOtherNameEqualSignate";
			this.edtOtherNameEqualSignate.Size = new System.Drawing.Size(100, 20);
			this.edtOtherNameEqualSignate.TabIndex = 9;
			this.toolTip.SetToolTip(this.edtOtherNameEqualSignate, "近似类型可以以按位匹配各个近似匹配类型，可以输入数字1，2，3分别代表就枯燥、最长联系子霞、爱德之间三种近似度的匹配方式，举例1、23、2313等都可以");
			this.edtOtherNameEqualSignate.TextChanged += new System.EventHandler(this.OnSimilarityTypeChanged);
			this.labelControl9.Appearance.Options.UseTextOptions = true;
			this.labelControl9.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.labelControl9.Location = new Point(290, 222);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(62, 13);
			this.labelControl9.TabIndex = 15;
			this.labelControl9.Text = "关键词匹配";
			this.edtOtherNameMatchSignate.EditValue = "";
			this.edtOtherNameMatchSignate.Location = new Point(378, 37);
			this.edtOtherNameMatchSignate.Name = "edtOtherNameMatchSignate";
			this.edtOtherNameMatchSignate.Size = new System.Drawing.Size(100, 20);
			this.edtOtherNameMatchSignate.TabIndex = 8;
			this.toolTip.SetToolTip(this.edtOtherNameMatchSignate, "匹配符号比如30%，1/4等，主要供是按百分比匹配还是按比率匹配关键词。");
			this.edtOtherNameMatchSignate.TextChanged += new System.EventHandler(this.OnMatchSignChanged);
			this.edtOtherNameMatchKeyWords.EditValue = "1";
			this.edtOtherNameMatchKeyWords.Location = new Point(378, 218);
			this.edtOtherNameMatchKeyWords.Name = "edtOtherNameMatchKeyWords";
			this.edtOtherNameMatchKeyWords.Size = new System.Drawing.Size(100, 20);
			this.edtOtherNameMatchKeyWords.TabIndex = 14;
			this.toolTip.SetToolTip(this.edtOtherNameMatchKeyWords, "指定匹配关键词最大个数");
			this.edtOtherNameMatchKeyWords.TextChanged += new System.EventHandler(this.OnMaxKeywordsChanged);
			this.rbOtherNameMatch.Location = new Point(290, 113);
			this.rbOtherNameMatch.Name = "rbOtherNameMatch";
			this.rbOtherNameMatch.Size = new System.Drawing.Size(160, 32);
			this.rbOtherNameMatch.TabIndex = 6;
			this.rbOtherNameMatch.Text = "正值模糊匹配";
			this.rbOtherNameMatch.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.edtOtherNameMatchWordsNum.EditValue = "1";
			this.edtOtherNameMatchWordsNum.Location = new Point(378, 145);
			this.edtOtherNameMatchWordsNum.Name = "edtOtherNameMatchWordsNum";
			this.edtOtherNameMatchWordsNum.Size = new System.Drawing.Size(100, 20);
			this.edtOtherNameMatchWordsNum.TabIndex = 12;
			this.toolTip.SetToolTip(this.edtOtherNameMatchWordsNum, "只选取名称值中表示重要含义的关键词用于数据匹配，减少匹配难度，可以提高匹配效果");
			this.edtOtherNameMatchWordsNum.TextChanged += new System.EventHandler(this.OnKeywordCountChanged);
			this.rbRuleNameLeftMatch.Location = new Point(30, 79);
			this.rbRuleNameLeftMatch.Name = "rbRuleNameLeftMatch";
			this.rbRuleNameLeftMatch.Size = new System.Drawing.Size(112, 24);
			this.rbRuleNameLeftMatch.TabIndex = 1;
			this.rbRuleNameLeftMatch.Text = "取匹配值的前面   位作为匹配关键词";
			this.toolTip.SetToolTip(this.rbRuleNameLeftMatch, "从匹配值中提取指定位数的字符串关键词进行模糊匹配");
			this.rbRuleNameLeftMatch.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.labelControl7.Appearance.Options.UseTextOptions = true;
			this.labelControl7.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			this.labelControl7.Location = new Point(40, 32);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(90, 13);
			this.labelControl7.TabIndex = 4;
			this.labelControl7.Text = "使用拆分法匹配：";
			this.toolTip.SetToolTip(this.labelControl7, "通过从匹配值中提取关键词方式用于匹配");
			this.rbRuleAll.Location = new Point(30, 55);
			this.rbRuleAll.Name = "rbRuleAll";
			this.rbRuleAll.Size = new System.Drawing.Size(109, 24);
			this.rbRuleAll.TabIndex = 0;
			this.rbRuleAll.Text = "整个匹配值作为关键词";
			this.toolTip.SetToolTip(this.rbRuleAll, "直接使用匹配值与目标值进行近似匹配");
			this.rbRuleAll.CheckedChanged += new System.EventHandler(this.OnRuleCheckedChanged);
			this.panelControl2.BorderStyle = BorderStyles.Style3D;
			this.panelControl2.Location = new Point(274, 25);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.Size = new System.Drawing.Size(216, 232);
			this.panelControl2.TabIndex = 17;
			this.panelControl1.BorderStyle = BorderStyles.Style3D;
			this.panelControl1.Controls.Add(this.edtRuleNameEqualSignate);
			this.panelControl1.Controls.Add(this.seRuleNameLeftLen);
			this.panelControl1.Location = new Point(19, 24);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(203, 100);
			this.panelControl1.TabIndex = 18;
			this.edtRuleNameEqualSignate.EditValue = "1";
			this.edtRuleNameEqualSignate.Location = new Point(128, 57);
			this.edtRuleNameEqualSignate.Name = "edtRuleNameEqualSignate";
			this.edtRuleNameEqualSignate.Size = new System.Drawing.Size(64, 20);
			this.edtRuleNameEqualSignate.TabIndex = 2;
			this.edtRuleNameEqualSignate.TextChanged += new System.EventHandler(this.OnEqualSignChanged);
			this.seRuleNameLeftLen.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
			this.seRuleNameLeftLen.Location = new Point(128, 33);
			this.seRuleNameLeftLen.Name = "seRuleNameLeftLen";
			this.seRuleNameLeftLen.Properties.Buttons.AddRange(new EditorButton[]
			{
				new EditorButton()
			});
			this.seRuleNameLeftLen.Properties.MaxValue = new decimal(new int[] { 999, 0, 0, 0 });
			this.seRuleNameLeftLen.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			this.seRuleNameLeftLen.Size = new System.Drawing.Size(64, 20);
			this.seRuleNameLeftLen.TabIndex = 3;
			this.seRuleNameLeftLen.ValueChanged += new System.EventHandler(this.OnLeftLengthChanged);
			this.labelControl4.Appearance.Options.UseTextOptions = true;
			this.labelControl4.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			this.labelControl4.Location = new Point(0, 4);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(92, 13);
			this.labelControl4.TabIndex = 18;
			this.labelControl4.Text = "匹配值-目标值";
			this.btnIndicatUseSimpleRule.Location = new Point(400, 4);
			this.btnIndicatUseSimpleRule.Name = "btnIndicatUseSimpleRule";
			this.btnIndicatUseSimpleRule.Size = new System.Drawing.Size(75, 23);
			this.btnIndicatUseSimpleRule.TabIndex = 16;
			this.btnIndicatUseSimpleRule.Text = "确  定";
			this.toolTip.SetToolTip(this.btnIndicatUseSimpleRule, "确定后保存匹配规则");
			this.btnIndicatUseSimpleRule.Click += new System.EventHandler(this.OnOkClick);
			this.ResultText.EditValue = "整个匹配值作为匹配关键词";
			this.ResultText.Location = new Point(114, 5);
			this.ResultText.Name = "edtIndicatSimpleRuleFor";
			this.ResultText.Size = new System.Drawing.Size(273, 20);
			this.ResultText.TabIndex = 15;
			this.commandButton3.Location = new Point(480, 4);
			this.commandButton3.Name = "commandButton3";
			this.commandButton3.Size = new System.Drawing.Size(75, 23);
			this.commandButton3.TabIndex = 22;
			this.commandButton3.Text = "取  消";
			this.toolTip.SetToolTip(this.commandButton3, "取消后不会保留任何修改");
			this.commandButton3.Click += new System.EventHandler(this.OnCancelClick);
			this.Controls.Add(this.commandButton3);
			this.Controls.Add(this.groupBoxMatchingRules);
			this.Controls.Add(this.btnIndicatUseSimpleRule);
			this.Controls.Add(this.labelControl4);
			this.Controls.Add(this.ResultText);
			this.Name = "UCDirectMatchRule";
			this.Size = new System.Drawing.Size(570, 315);
			((ISupportInitialize)this.groupBoxMatchingRules).EndInit();
			this.groupBoxMatchingRules.ResumeLayout(false);
			this.groupBoxMatchingRules.PerformLayout();
			((ISupportInitialize)this.edtRuleNameStrFirstCharNum.Properties).EndInit();
			((ISupportInitialize)this.edtOtherNameEqualSignate.Properties).EndInit();
			((ISupportInitialize)this.edtOtherNameMatchSignate.Properties).EndInit();
			((ISupportInitialize)this.edtOtherNameMatchKeyWords.Properties).EndInit();
			((ISupportInitialize)this.edtOtherNameMatchWordsNum.Properties).EndInit();
			((ISupportInitialize)this.panelControl2).EndInit();
			((ISupportInitialize)this.panelControl1).EndInit();
			this.panelControl1.ResumeLayout(false);
			((ISupportInitialize)this.edtRuleNameEqualSignate.Properties).EndInit();
			((ISupportInitialize)this.seRuleNameLeftLen.Properties).EndInit();
			((ISupportInitialize)this.ResultText.Properties).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Checking one radio button unchecks the one checked before, and both raise this event.
		/// Returning on the unchecked sender leaves only the newly selected rule to write the
		/// summary.
		/// </summary>
		private void OnRuleCheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = (RadioButton)sender;
			if (!radioButton.Checked)
			{
				return;
			}
			string text;
			// The switch keys on the control's Name string, so renaming a button sends it to the
			// default summary. For example, with seRuleNameLeftLen at 3, the left-match case turns
			// the decimal 3 into "3" and wraps it in the quotation marks.
			switch (radioButton.Name)
			{
			case "rbRuleAll":
				text = "整个匹配值作为匹配关键词";
				break;
			case "rbRuleNameLeftMatch":
				text = "取匹配值的前面“" + this.seRuleNameLeftLen.Value.ToString() + "”位作为匹配关键词";
				break;
			case "rbRuleShortStrMatch":
				text = "只匹配长度小于“" + this.edtRuleNameEqualSignate.Text + "”的匹配关键词";
				break;
			case "rbRuleStrPattern":
				text = "匹配字符串中“" + this.edtRuleNameStrFirstCharNum.Text;
				break;
			case "rbOtherNameMatch":
				text = string.Concat(new string[]
				{
					"按名称前“",
					this.edtOtherNameMatchWordsNum.Text,
					"”",
					this.edtOtherNameMatchSignate.Text,
					"”关键词的数据，匹配近似类型为“",
					this.edtOtherNameEqualSignate.Text,
					"”"
				});
				break;
			case "rbOtherNameLeftMatch":
				text = string.Concat(new string[]
				{
					"按名称前“",
					this.edtRuleNameEqualSignate.Text,
					"”",
					this.edtOtherNameMatchSignate.Text,
					"”关键词的数据，匹配近似类型为“",
					this.edtOtherNameEqualSignate.Text,
					"”"
				});
				break;
			default:
				text = "整个匹配值作为匹配关键词";
				break;
			}
			this.ResultText.Text = text;
		}

		/// <summary>
		/// Typing in edtRuleNameStrFirstCharNum selects rbRuleStrPattern. The explicit write below
		/// also covers a button that was already checked, where no CheckedChanged fires.
		/// </summary>
		private void OnPatternLengthChanged(object sender, EventArgs e)
		{
			this.rbRuleStrPattern.Checked = true;
			this.ResultText.Text = "匹配字符串中“" + this.edtRuleNameStrFirstCharNum.Text;
		}

		/// <summary>
		/// While rbOtherNameLeftMatch is checked it keeps its own summary; in any other state the
		/// panel switches to rbOtherNameMatch and writes that summary.
		/// </summary>
		private void OnMatchSignChanged(object sender, EventArgs e)
		{
			if (this.rbOtherNameLeftMatch.Checked)
			{
				this.ResultText.Text = string.Concat(new string[]
				{
					"按名称前“",
					this.edtRuleNameEqualSignate.Text,
					"”",
					this.edtOtherNameMatchSignate.Text,
					"”关键词的数据，匹配近似类型为“",
					this.edtOtherNameEqualSignate.Text,
					"”"
				});
				return;
			}
			// Setting Checked raises OnRuleCheckedChanged, which writes the same text. The
			// unconditional write after it covers a button that was already checked.
			if (!this.rbOtherNameMatch.Checked)
			{
				this.rbOtherNameMatch.Checked = true;
			}
			this.ResultText.Text = string.Concat(new string[]
			{
				"按名称前“",
				this.edtOtherNameMatchWordsNum.Text,
				"”",
				this.edtOtherNameMatchSignate.Text,
				"”关键词的数据，匹配近似类型为“",
				this.edtOtherNameEqualSignate.Text,
				"”"
			});
		}

		/// <summary>
		/// Works like OnMatchSignChanged, but reacts to edits in edtOtherNameEqualSignate.
		/// </summary>
		private void OnSimilarityTypeChanged(object sender, EventArgs e)
		{
			if (this.rbOtherNameLeftMatch.Checked)
			{
				this.ResultText.Text = string.Concat(new string[]
				{
					"按名称前“",
					this.edtRuleNameEqualSignate.Text,
					"”",
					this.edtOtherNameMatchSignate.Text,
					"”关键词的数据，匹配近似类型为“",
					this.edtOtherNameEqualSignate.Text,
					"”"
				});
				return;
			}
			if (!this.rbOtherNameMatch.Checked)
			{
				this.rbOtherNameMatch.Checked = true;
			}
			this.ResultText.Text = string.Concat(new string[]
			{
				"按名称前“",
				this.edtOtherNameMatchWordsNum.Text,
				"”",
				this.edtOtherNameMatchSignate.Text,
				"”关键词的数据，匹配近似类型为“",
				this.edtOtherNameEqualSignate.Text,
				"”"
			});
		}

		/// <summary>
		/// These edit handlers select the related option and write its summary again through
		/// OnRuleCheckedChanged, since no CheckedChanged fires when that button is already checked.
		/// </summary>
		private void OnKeywordCountChanged(object sender, EventArgs e)
		{
			this.rbOtherNameMatch.Checked = true;
			this.OnRuleCheckedChanged(this.rbOtherNameMatch, e);
		}

		private void OnMaxKeywordsChanged(object sender, EventArgs e)
		{
			this.rbOtherNameLeftMatch.Checked = true;
			this.OnRuleCheckedChanged(this.rbOtherNameLeftMatch, e);
		}

		private void OnEqualSignChanged(object sender, EventArgs e)
		{
			this.rbRuleShortStrMatch.Checked = true;
			this.OnRuleCheckedChanged(this.rbRuleShortStrMatch, e);
		}

		private void OnLeftLengthChanged(object sender, EventArgs e)
		{
			this.rbRuleNameLeftMatch.Checked = true;
			this.OnRuleCheckedChanged(this.rbRuleNameLeftMatch, e);
		}

		/// <summary>
		/// Passes whatever ResultText holds, including text typed into it directly or set through
		/// the public field. The second argument is always 0 here.
		/// </summary>
		private void SaveRule()
		{
			this.host.ApplyRule(this.ResultText.Text, 0);
		}

		/// <summary>
		/// OK only calls SaveRule; unlike Cancel, it does not call CloseRulePanel.
		/// </summary>
		private void OnOkClick(object sender, EventArgs e)
		{
			this.SaveRule();
		}

		/// <summary>
		/// Leaves every editor as it is and only calls CloseRulePanel with false.
		/// </summary>
		private void OnCancelClick(object sender, EventArgs e)
		{
			this.host.CloseRulePanel(false);
		}
	}
}
