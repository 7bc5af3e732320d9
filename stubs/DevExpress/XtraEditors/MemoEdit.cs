// Stand-in for part of the DevExpress WinForms suite: the multi-line text editor.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        protected override TextBox CreateTextBox()
        {
            return new TextBox { Multiline = true, AcceptsReturn = true, AcceptsTab = false, ScrollBars = ScrollBars.Both, WordWrap = true, BorderStyle = BorderStyle.Fixed3D };
        }

        protected override RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItemMemoEdit();
        }

        public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

        /// <summary>Under mono a docked multi-line box keeps its first height, so the box is sized to the editor here.</summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (Box != null) Box.Bounds = ClientRectangle;
        }

        public string[] Lines
        {
            get { return Box.Lines; }
            set { EditValue = string.Join("\r\n", value); }
        }

        protected internal override void OnPropertiesChanged()
        {
            base.OnPropertiesChanged();
            RepositoryItemMemoEdit p = base.Properties as RepositoryItemMemoEdit;
            if (p == null || Box == null) return;
            Box.WordWrap = p.WordWrap;
            Box.ScrollBars = p.ScrollBars;
            Box.AcceptsTab = p.AcceptsTab;
        }
    }
}
