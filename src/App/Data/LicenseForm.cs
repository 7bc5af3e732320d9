/*
 * Builds the activation dialog by hand in the constructor, with a label, a key box and two buttons
 * placed at absolute pixel positions on a fixed-size client area. The Close button ends the
 * dialog, while Activate only shows a warning and keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App.Data
{
    /// <summary>
    /// Activation dialog opened from the splash. The program holds no way to validate a key, so every key is
    /// refused and the copy stays an evaluation copy.
    /// </summary>
    public class LicenseForm : XtraForm
    {
        private readonly TextEdit keyEdit = new TextEdit();
        private readonly SimpleButton activateButton = new SimpleButton();
        private readonly SimpleButton closeButton = new SimpleButton();
        private readonly LabelControl keyLabel = new LabelControl();

        public LicenseForm()
        {
            Text = "Activation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(360, 110);
            keyLabel.Text = "Registration key:";
            keyLabel.SetBounds(12, 15, 120, 20);
            keyEdit.SetBounds(130, 12, 218, 20);
            activateButton.Text = "Activate";
            activateButton.SetBounds(192, 70, 75, 25);
            // Activate uses a click handler and no DialogResult, so clicking it never closes the
            // dialog.
            activateButton.Click += new EventHandler(activateButton_Click);
            closeButton.Text = "Close";
            closeButton.SetBounds(273, 70, 75, 25);
            // The Cancel result closes a modal dialog, and CancelButton lets Esc do the same.
            closeButton.DialogResult = DialogResult.Cancel;
            CancelButton = closeButton;
            Controls.AddRange(new Control[] { keyLabel, keyEdit, activateButton, closeButton });
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            // The typed key is never read; the warning takes the dialog's caption as its title.
            XtraMessageBox.Show(this, "The key is not valid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Focus goes back to the key box so another key can be typed at once.
            keyEdit.Focus();
        }
    }
}
