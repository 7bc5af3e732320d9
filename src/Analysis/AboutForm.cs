/*
 * Shows a fixed information dialog of five labels laid out in InitializeComponent; two underlined
 * blue labels work as links, passing their own text to Process.Start when clicked.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Drawing;

namespace Analysis 
{
	public class AboutForm : XtraForm
	{
		private IContainer components;
		private Label siteLabel;
		private Label updateLabel;
		private Label sourceLabel;
		private Label disclaimerLabel;
		private Label contactLabel;

		public AboutForm() {
			this.InitializeComponent();
		}

		private void siteLabel_Click(object sender, EventArgs e) {
            Process.Start(this.siteLabel.Text);
		}

		/// <summary>
		/// A Win32Exception from the launch is swallowed, so the dialog stays open and shows no
		/// message.
		/// </summary>
		private void sourceLabel_Click(object sender, EventArgs e) {
			try {
				Process.Start(this.sourceLabel.Text);
			} catch (Win32Exception) {
			}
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutForm));
            this.siteLabel = new Label();
            this.updateLabel = new Label();
            this.sourceLabel = new Label();
            this.disclaimerLabel = new Label();
            this.contactLabel = new Label();
            this.SuspendLayout();
            // 
            // lbSite
            // 
            this.siteLabel.Font = new Font("微軟正黑體", 8.25F, FontStyle.Underline);
            this.siteLabel.ForeColor = Color.Blue;
            this.siteLabel.Location = new Point(19, 94);
            this.siteLabel.Name = "lbSite";
            this.siteLabel.Size = new Size(527, 42);
            this.siteLabel.TabIndex = 2;
            this.siteLabel.Text = resources.GetString("d.Location");
            this.siteLabel.Click += new EventHandler(this.siteLabel_Click);
            // 
            // label2
            // 
            this.updateLabel.AutoSize = true;
            this.updateLabel.Location = new Point(19, 149);
            this.updateLabel.Name = "label2";
            this.updateLabel.Size = new Size(243, 13);
            this.updateLabel.TabIndex = 3;
            this.updateLabel.Text = "開啟 管理工具->線上更新(會進行 DataMatchTool 更新)";
            // 
            // label3
            // 
            this.sourceLabel.AutoSize = true;
            this.sourceLabel.Font = new Font("微軟正黑體", 8.25F, FontStyle.Underline);
            this.sourceLabel.ForeColor = Color.Blue;
            this.sourceLabel.Location = new Point(19, 175);
            this.sourceLabel.Name = "label3";
            this.sourceLabel.Size = new Size(313, 13);
            this.sourceLabel.TabIndex = 4;
            this.sourceLabel.Text = "該工具主要為開源，若有興趣可自行下載法國轉移 sampleuser";
            this.sourceLabel.Click += new EventHandler(this.sourceLabel_Click);
            // 
            // label1
            // 
            this.disclaimerLabel.Location = new Point(19, 12);
            this.disclaimerLabel.Name = "label1";
            this.disclaimerLabel.Size = new Size(313, 69);
            this.disclaimerLabel.TabIndex = 5;
            this.disclaimerLabel.Text ="本程式無提供任何擔保，作者或版權人不承擔任何有關品質及性能的責任。\n\n"+ 
            "若程式有任何瑕疵以致產生 任何 主要及衍生損失/利潤損失，作者或版權人不承擔任何責任。\n\n"+
            "製作人聯絡方法，用信件方式聯絡，\n不提供 Q&Q 服務， 勿私密訊問 Q&Q";
            // 
            // label4
            // 
            this.contactLabel.AutoSize = true;
            this.contactLabel.Location = new Point(19, 201);
            this.contactLabel.Name = "label4";
            this.contactLabel.Size = new Size(192, 13);
            this.contactLabel.TabIndex = 6;
            this.contactLabel.Text = "Q&Q: 10000000  E-MAIL sampleuser@mail.example";
            // 
            // MessageBoxA
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(565, 227);
            this.Controls.Add(this.contactLabel);
            this.Controls.Add(this.disclaimerLabel);
            this.Controls.Add(this.sourceLabel);
            this.Controls.Add(this.updateLabel);
            this.Controls.Add(this.siteLabel);
            this.Name = "MessageBoxA";
            this.Text = "聯絡資訊";
            this.ResumeLayout(false);
            this.PerformLayout();
		}
	}
}
