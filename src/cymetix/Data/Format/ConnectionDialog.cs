/*
 * Lays out two text edits and a check box in a row, with an Apply button anchored to the top
 * right, and exposes their values through getters. Clicking Apply only invokes OnConfirm, and the
 * owner reads the fields itself in that callback.
 */
using System;
using DevExpress.XtraEditors;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The bulk-edit strip under the word grid of WordReplacementsControl: a replacement text, a
    /// new-column name and a delete flag, lined up under their grid columns, applied to every
    /// selected row when Apply is clicked (OnConfirm).
    /// </summary>
    public class ConnectionDialog : XtraUserControl
    {
        public delegate void ConfirmHandler();

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// These are public so an owner can move them under its grid columns; InitializeComponent
        /// starts them at x 119, 268 and 417.
        /// </summary>
        public TextEdit FirstEdit;
        public TextEdit SecondEdit;
        public CheckEdit FlagCheck;
        private SimpleButton applySimpleButton;

        /// <summary>
        /// Called by the Apply button; nothing happens while it is null.
        /// </summary>
        public ConfirmHandler OnConfirm;

        public ConnectionDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.FirstEdit = new DevExpress.XtraEditors.TextEdit();
            this.SecondEdit = new DevExpress.XtraEditors.TextEdit();
            this.FlagCheck = new DevExpress.XtraEditors.CheckEdit();
            this.applySimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // FirstEdit
            // 
            this.FirstEdit.Location = new System.Drawing.Point(119, 14);
            this.FirstEdit.Name = "FirstEdit";
            this.FirstEdit.Size = new System.Drawing.Size(150, 20);
            this.FirstEdit.TabIndex = 0;
            // 
            // SecondEdit
            // 
            this.SecondEdit.Location = new System.Drawing.Point(268, 14);
            this.SecondEdit.Name = "SecondEdit";
            this.SecondEdit.Size = new System.Drawing.Size(150, 20);
            this.SecondEdit.TabIndex = 1;
            // 
            // FlagCheck
            // 
            this.FlagCheck.Location = new System.Drawing.Point(417, 14);
            this.FlagCheck.Name = "FlagCheck";
            this.FlagCheck.Size = new System.Drawing.Size(60, 20);
            this.FlagCheck.TabIndex = 2;
            this.FlagCheck.Text = "";
            // 
            // applySimpleButton
            // 
            this.applySimpleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.applySimpleButton.Location = new System.Drawing.Point(720, 12);
            this.applySimpleButton.Name = "applySimpleButton";
            this.applySimpleButton.Size = new System.Drawing.Size(75, 23);
            this.applySimpleButton.TabIndex = 3;
            this.applySimpleButton.Text = "Apply";
            this.applySimpleButton.Click += new System.EventHandler(this.applySimpleButton_Click);
            // 
            // ConnectionDialog
            // 
            this.Controls.Add(this.FirstEdit);
            this.Controls.Add(this.SecondEdit);
            this.Controls.Add(this.FlagCheck);
            this.Controls.Add(this.applySimpleButton);
            this.Name = "ConnectionDialog";
            this.Size = new System.Drawing.Size(802, 50);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The getters read the controls' current state when called, so they return what is shown
        /// even before Apply is clicked.
        /// </summary>
        public string GetFirstText()
        {
            return FirstEdit.Text;
        }

        public string GetSecondText()
        {
            return SecondEdit.Text;
        }

        public bool IsFlagChecked()
        {
            return FlagCheck.Checked;
        }

        private void applySimpleButton_Click(object sender, EventArgs e)
        {
            if (OnConfirm != null)
            {
                OnConfirm();
            }
        }
    }
}
