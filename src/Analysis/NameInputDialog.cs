/*
 * Modal dialog with a label and one text box that returns OK when its OK button is clicked and
 * exposes the typed text trimmed.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using Matching;

namespace Analysis
{
	/// <summary>
	/// Dialog asking the user for a text
	/// </summary>
	public class NameInputDialog : BaseDialog
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private DevExpress.XtraEditors.TextEdit textEdit1;

		/// <summary>
		/// Constructor
		/// </summary>
		public NameInputDialog()
		{
			// Starts with focus in the text box so the user can type at once.
			InitializeComponent();
			//
			base.ActiveControl = textEdit1;
		}

		/// <summary>
		/// managed resource cleanup
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
			((System.ComponentModel.ISupportInitialize)(this.baseControl1)).BeginInit();
			this.baseControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// baseCancelButton
			// 
			this.baseCancelButton.Location = new System.Drawing.Point(324, 2);
			// 
			// baseOkButton
			// 
			this.baseOkButton.Click += new System.EventHandler(this.fileopenTo);
			// 
			// baseControl
			// 
			this.baseControl1.Location = new System.Drawing.Point(0, 37);
			this.baseControl1.Size = new System.Drawing.Size(419, 30);
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(20, 13);
			this.labelControl1.Name = UiText.B();
			this.labelControl1.Size = new System.Drawing.Size(78, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = UiText.abr();
			// 
			// textEdit1
			// 
			this.textEdit1.Location = new System.Drawing.Point(105, 9);
			this.textEdit1.Name = UiText.abS();
			this.textEdit1.Size = new System.Drawing.Size(294, 20);
			this.textEdit1.TabIndex = 1;
			// 
			// NameInputDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(419, 67);
			this.Controls.Add(this.textEdit1);
			this.Controls.Add(this.labelControl1);
			this.Name = UiText.abs();
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Controls.SetChildIndex(this.labelControl1, 0);
			this.Controls.SetChildIndex(this.textEdit1, 0);
			this.Controls.SetChildIndex(this.baseControl1, 0);
			((System.ComponentModel.ISupportInitialize)(this.baseControl1)).EndInit();
			this.baseControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Helper Functions
		private void fileopenTo(object sender, EventArgs e)
		{
			// Setting DialogResult on a form shown modally closes it and returns OK to the caller
			// of ShowDialog.
			base.DialogResult = DialogResult.OK;
		}


		/// <summary>
		/// Returns the entered text without surrounding blanks
		/// </summary>
		public string EnteredText
		{
			// Input made only of blanks yields an empty string.
			get { return this.textEdit1.Text.Trim(); }
		}
		#endregion
	}
}
