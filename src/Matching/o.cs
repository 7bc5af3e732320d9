/*
 * Builds a fixed-size dialog, centred on its parent, whose only content is a notice control
 * filling the client area; A hands the message text on to that control.
 */
using System.Drawing;
using System.Windows.Forms;
using App.Grid;

namespace Matching
{
    /// <summary>
    /// The edition-limit notice: a dialog showing UpgradeNoticeControl with the message A(text)
    /// sets.
    /// </summary>
    public class o : DevExpress.XtraEditors.XtraForm
    {
        private readonly UpgradeNoticeControl notice;

        public o()
        {
            this.notice = new UpgradeNoticeControl();
            this.notice.Dock = DockStyle.Fill;
            this.ClientSize = new Size(827, 306);
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Along with the FixedDialog border, having no maximize or minimize box keeps the
            // window at the size set above.
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Controls.Add(this.notice);
        }

        public void A(string message)
        {
            this.notice.SetMessage(message);
        }
    }
}
