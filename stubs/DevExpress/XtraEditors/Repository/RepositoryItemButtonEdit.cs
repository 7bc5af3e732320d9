// Stand-in for part of the DevExpress WinForms suite: the settings of a text editor with side buttons (the buttons and their click events).
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            Buttons.CollectionChanged += delegate { OnPropertiesChanged(); };
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle
        {
            get { return textEditStyle; }
            set { textEditStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>Raised when a button is clicked (pressed and released over it).</summary>
        public event ButtonPressedEventHandler ButtonClick;

        /// <summary>Raised when a button is pressed down.</summary>
        public event ButtonPressedEventHandler ButtonPressed;

        protected internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            ButtonPressedEventHandler handler = ButtonPressed;
            if (handler != null) handler(sender, e);
        }

        protected internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e)
        {
            ButtonPressedEventHandler handler = ButtonClick;
            if (handler != null) handler(sender, e);
        }

        protected override BaseEdit CreateEditorInstance()
        {
            return new ButtonEdit();
        }

        public override void Assign(RepositoryItem item)
        {
            RepositoryItemButtonEdit source = item as RepositoryItemButtonEdit;
            if (source != null)
            {
                textEditStyle = source.textEditStyle;
                Buttons.Clear();
                foreach (EditorButton button in source.Buttons)
                {
                    Buttons.Add(new EditorButton(button.Kind, button.Caption) { Image = button.Image, Enabled = button.Enabled, Visible = button.Visible, Tag = button.Tag, Width = button.Width, IsLeft = button.IsLeft });
                }
            }
            base.Assign(item);
        }
    }
}
