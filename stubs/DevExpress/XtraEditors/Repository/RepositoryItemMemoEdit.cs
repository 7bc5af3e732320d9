// Stand-in for part of the DevExpress WinForms suite: the settings of a multi-line text editor.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Stores word wrap, scroll bars and tab settings, each change reported through
    /// OnPropertiesChanged.
    /// </summary>
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        private bool wordWrap = true;
        private ScrollBars scrollBars = ScrollBars.Vertical;
        private bool acceptsTab;

        public override string EditorTypeName { get { return "MemoEdit"; } }

        public bool WordWrap { get { return wordWrap; } set { wordWrap = value; OnPropertiesChanged(); } }
        public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnPropertiesChanged(); } }
        public bool AcceptsTab { get { return acceptsTab; } set { acceptsTab = value; OnPropertiesChanged(); } }

        protected override BaseEdit CreateEditorInstance()
        {
            return new MemoEdit();
        }
    }
}
