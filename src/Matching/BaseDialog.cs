using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Matching
{
    /// <summary>
    /// OK/Cancel dialog base: a button panel docked at the bottom with the OK button (bar) at its left and the
    /// Cancel button (baq) beside it, where subclasses move it. OK sets no DialogResult of its own, so each dialog decides in its Click
    /// handler (or in its designer code) whether to close; Cancel closes with Cancel. Subclasses
    /// reach the same three controls under three sets of names.
    /// </summary>
    public class BaseDialog : XtraForm
    {
        protected SimpleButton bar;
        protected SimpleButton baq;
        protected PanelControl bas;

        public BaseDialog()
        {
            this.bas = new PanelControl();
            this.bar = new SimpleButton();
            this.baq = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.bas)).BeginInit();
            this.bas.SuspendLayout();
            this.SuspendLayout();
            this.baq.DialogResult = DialogResult.Cancel;
            this.baq.Location = new Point(93, 4);
            this.baq.Size = new Size(75, 23);
            this.baq.TabIndex = 1;
            this.baq.Text = UiText.CancelText();
            this.bar.Location = new Point(12, 4);
            this.bar.Size = new Size(75, 23);
            this.bar.TabIndex = 0;
            this.bar.Text = UiText.OK();
            this.bas.Controls.Add(this.bar);
            this.bas.Controls.Add(this.baq);
            this.bas.Dock = DockStyle.Bottom;
            this.bas.Location = new Point(0, 236);
            this.bas.Size = new Size(407, 30);
            this.bas.TabIndex = 100;
            this.AcceptButton = this.bar;
            this.CancelButton = this.baq;
            this.ClientSize = new Size(407, 266);
            this.Controls.Add(this.bas);
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.bas)).EndInit();
            this.bas.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected SimpleButton baseOkButton
        {
            get { return bar; }
        }

        protected SimpleButton baseCancelButton
        {
            get { return baq; }
        }

        protected PanelControl baseControl1
        {
            get { return bas; }
        }

        protected SimpleButton btnOk
        {
            get { return bar; }
        }

        protected SimpleButton btnCancel
        {
            get { return baq; }
        }

        protected PanelControl pnlButtons
        {
            get { return bas; }
        }
    }
}
