// Stand-in for the OLE DB Service Components (MSDASC) COM type DataLinksClass, the Windows
// "Data Link Properties" dialog. Callers (OleDbConnectionSettings.PromptConnection) set hWnd and
// call PromptNew, which returns an ADODB.Connection carrying the connection string, or null when
// cancelled. This plain version asks for the connection string in a small window.
using System.Drawing;
using System.Windows.Forms;

namespace MSDASC
{
    public class DataLinksClass
    {
        public int hWnd { get; set; }

        public object PromptNew()
        {
            using (Form form = new Form())
            using (TextBox text = new TextBox())
            using (Button ok = new Button())
            using (Button cancel = new Button())
            {
                form.Text = "Data Link";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(420, 70);
                text.SetBounds(10, 10, 400, 20);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(250, 40, 75, 23);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(335, 40, 75, 23);
                form.Controls.AddRange(new Control[] { text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                IWin32Window owner = this.hWnd != 0 ? Control.FromHandle(new System.IntPtr(this.hWnd)) : null;
                DialogResult result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
                if (result != DialogResult.OK || text.Text.Trim().Length == 0)
                {
                    return null;
                }
                return new ADODB.Connection(text.Text.Trim());
            }
        }
    }
}
