/*
 * Lays out a small fixed dialog in code: a note, a line naming an edition and one OK button, with
 * layout suspended while the controls are sized and added. All text is read from UiText and
 * ApplicationState once, in the constructor, so it does not change while the dialog is open.
 */
using System.Drawing;
using System.Windows.Forms;
using App.Editors;
using DevExpress.XtraEditors;

namespace App.Data
{
    /// <summary>
    /// Shown by ReportBrowser in place of the report viewer and designer when the running edition
    /// does not include them: it tells the user so and names the edition that does.
    /// </summary>
    public class PreviewDialog : XtraForm
    {
        private readonly LabelControl noteLabel;
        private readonly LabelControl editionLabel;
        private readonly SimpleButton okButton;

        public PreviewDialog()
        {
            this.noteLabel = new LabelControl();
            this.editionLabel = new LabelControl();
            this.okButton = new SimpleButton();
            // Layout stays suspended until ResumeLayout below, so setting each control's bounds
            // does not trigger a layout pass.
            this.SuspendLayout();

            this.noteLabel.Location = new Point(16, 16);
            this.noteLabel.Size = new Size(360, 40);
            this.noteLabel.Text = UiText.RestrictedFeatureNote();

            this.editionLabel.Location = new Point(16, 60);
            this.editionLabel.Size = new Size(360, 20);
            // In ApplicationState, I() returns Application.ProductName.
            this.editionLabel.Text = ApplicationState.I();

            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(296, 92);
            this.okButton.Size = new Size(80, 23);
            this.okButton.Text = UiText.OK();

            // The OK button is both the accept and the cancel button, so Enter and Esc both close
            // the dialog with DialogResult.OK.
            this.AcceptButton = this.okButton;
            this.CancelButton = this.okButton;
            this.ClientSize = new Size(392, 128);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.editionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // J() also returns Application.ProductName, so the caption and the edition line show
            // the same text.
            this.Text = ApplicationState.J();
            // False skips an immediate layout pass, which is not needed because every control has
            // a fixed position.
            this.ResumeLayout(false);
        }
    }
}
