// Stand-in for part of the DevExpress WinForms suite: the base of the editors that drop down a popup under themselves (ComboBoxEdit, DateEdit); the combo button and F4/Alt+Down open it.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public abstract class PopupBaseEdit : ButtonEdit
    {
        private ToolStripDropDown popup;

        public bool IsPopupOpen { get { return popup != null && popup.Visible; } }

        /// <summary>Drops down the popup under the editor.</summary>
        public abstract void ShowPopup();

        /// <summary>Shows what the host holds in a drop-down under the editor.</summary>
        protected void ShowPopup(ToolStripControlHost host)
        {
            popup = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
            popup.Items.Add(host);
            popup.Show(this, 0, Height);
        }

        public void ClosePopup()
        {
            if (popup == null) return;
            ToolStripDropDown closing = popup;
            popup = null;
            // Closed, not disposed: Mono's message loop still sends the next key press to the
            // drop-down, and a disposed one ends the program there.
            closing.Close();
        }

        protected override void OnClickButton(EditorButton button)
        {
            base.OnClickButton(button);
            if (button.Kind == ButtonPredefines.Combo) ShowPopup();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)))
            {
                ShowPopup();
                e.Handled = true;
            }
        }
    }
}
