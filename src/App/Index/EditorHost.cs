using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Index
{
	/// <summary>
	/// The window a rule-editor panel (QueryBuilderPanel, Dialogs.OptionsPanel, PatternEditor) is
	/// placed in: the panel is made with this host and added to its Controls. When the panel hands
	/// over its rule the host keeps the text and its kind and closes with OK; when the panel is
	/// closed without a rule the host closes with Cancel (or OK when told the panel's state is to
	/// be kept). The caller reads RuleText and RuleKind after ShowDialog.
	/// </summary>
	public class EditorHost : XtraForm
	{
		private string ruleText;
		private int ruleKind;

		public EditorHost()
		{
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(560, 420);
		}

		/// <summary>
		/// The rule text the panel handed over, or null when none was.
		/// </summary>
		public string RuleText
		{
			get { return ruleText; }
		}

		/// <summary>
		/// The kind of rule the panel handed over (0 for a match or code rule, 1 for a pattern
		/// condition).
		/// </summary>
		public int RuleKind
		{
			get { return ruleKind; }
		}

		/// <summary>
		/// Takes the rule built in the panel and closes the panel.
		/// </summary>
		public void ApplyRule(string text, int kind)
		{
			ruleText = text;
			ruleKind = kind;
			CloseRulePanel(true);
		}

		/// <summary>
		/// Closes the panel; accepted tells whether what the panel handed over stands.
		/// </summary>
		public void CloseRulePanel(bool accepted)
		{
			DialogResult = accepted ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}

		public void A(string text, int kind)
		{
			ApplyRule(text, kind);
		}

		public void a(string text, int kind)
		{
			ApplyRule(text, kind);
		}

		public void A(bool accepted)
		{
			CloseRulePanel(accepted);
		}
	}
}
