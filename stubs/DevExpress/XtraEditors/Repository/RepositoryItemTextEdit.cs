// Stand-in for part of the DevExpress WinForms suite: the settings of a text editor (length, password char, mask, casing).
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// Holds the text editor's length limit, password character, casing and mask. The first three
    /// report changes through OnPropertiesChanged, and Assign copies them and hands the source's
    /// mask to Mask.Assign.
    /// </summary>
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private char passwordChar;
        private CharacterCasing characterCasing;

        public RepositoryItemTextEdit()
        {
            Mask = new MaskProperties();
        }

        public override string EditorTypeName { get { return "TextEdit"; } }

        public MaskProperties Mask { get; private set; }

        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; OnPropertiesChanged(); }
        }

        public char PasswordChar
        {
            get { return passwordChar; }
            set { passwordChar = value; OnPropertiesChanged(); }
        }

        public CharacterCasing CharacterCasing
        {
            get { return characterCasing; }
            set { characterCasing = value; OnPropertiesChanged(); }
        }

        public bool UseSystemPasswordChar { get; set; }
        public string NullValuePrompt { get; set; }

        protected override BaseEdit CreateEditorInstance()
        {
            return new TextEdit();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemTextEdit source = item as RepositoryItemTextEdit;
            if (source != null)
            {
                maxLength = source.maxLength;
                passwordChar = source.passwordChar;
                characterCasing = source.characterCasing;
                Mask.Assign(source.Mask);
            }
            base.Assign(item);
        }
    }
}
