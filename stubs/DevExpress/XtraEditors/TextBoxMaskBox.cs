// Stand-in for part of the DevExpress WinForms suite: the text box inside a text editor (the control that is active while a text editor is being typed in).
using System.Windows.Forms;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public class TextBoxMaskBox : TextBox
    {
        private readonly MaskProperties ownMask = new MaskProperties();

        /// <summary>A text box of no editor (a grid cell's in-place text box may derive from it).</summary>
        public TextBoxMaskBox()
        {
        }

        public TextBoxMaskBox(TextEdit owner)
        {
            OwnerEdit = owner;
        }

        /// <summary>The editor this text box belongs to, null when none.</summary>
        public TextEdit OwnerEdit { get; private set; }

        /// <summary>The mask settings (held, not enforced): the owner's, or this box's own.</summary>
        public MaskProperties Mask { get { return OwnerEdit != null ? OwnerEdit.Properties.Mask : ownMask; } }
    }
}
