/*
 * Shows a notice panel: a bold message docked at the top, a logo image filling the middle, and an
 * upgrade sentence and a clickable link docked at the bottom. The constructor overwrites the
 * initial label texts set in InitializeComponent. SetMessage can later replace the top message,
 * and clicking the link hands the link label's text to Process.Start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using App.Editors;

namespace App.Grid
{
        #region Public Class

        public class UpgradeNoticeControl : XtraUserControl
        {
            private System.ComponentModel.IContainer components;
            private LabelControl messageLabel;
            private PictureBox logoPictureBox;
            private LabelControl upgradeLabel;
            private LabelControl linkLabel;
            private PanelControl bottomPanel;

            public UpgradeNoticeControl()
            {
                InitializeComponent();

                // The leading CRLF and the trailing tab go into the label text, and with vertical
                // auto-size the label grows to fit the extra lines; both values come from
                // ApplicationState.
                upgradeLabel.Text = String.Format("\r\nIn order to upgrade {0} to {1}, please use the link below:\r\n\t", ApplicationState.J(), ApplicationState.I());
                messageLabel.Text = "This option is not enabled in " + ApplicationState.J();
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            private void InitializeComponent()
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(UpgradeNoticeControl));
                this.messageLabel = new LabelControl();
                this.logoPictureBox = new PictureBox();
                this.upgradeLabel = new LabelControl();
                this.linkLabel = new LabelControl();
                this.bottomPanel = new PanelControl();
                ((ISupportInitialize)(this.logoPictureBox)).BeginInit();
                ((ISupportInitialize)(this.bottomPanel)).BeginInit();
                this.SuspendLayout();
                // 
                // messageLabel
                // 
                this.messageLabel.Appearance.Font = new Font(UiText.a(), 8.25F, FontStyle.Bold);
                this.messageLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                this.messageLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
                this.messageLabel.Dock = DockStyle.Top;
                this.messageLabel.Location = new Point(0, 0);
                this.messageLabel.Name = UiText.fi();
                this.messageLabel.Size = new Size(827, 13);
                this.messageLabel.TabIndex = 0;
                this.messageLabel.Text = UiText.cl();
                // 
                // logoPictureBox
                // 
                this.logoPictureBox.BackColor = Color.White;
                this.logoPictureBox.BorderStyle = BorderStyle.Fixed3D;
                this.logoPictureBox.Dock = DockStyle.Fill;
                this.logoPictureBox.Image = ((Image)(resources.GetObject(UiText.C())));
                this.logoPictureBox.Location = new Point(0, 13);
                this.logoPictureBox.Name = UiText.c();
                this.logoPictureBox.Size = new Size(827, 262);
                this.logoPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                this.logoPictureBox.TabIndex = 1;
                this.logoPictureBox.TabStop = false;
                // 
                // upgradeLabel
                // 
                this.upgradeLabel.Appearance.Font = new Font(UiText.a(), 8.25F, FontStyle.Bold);
                this.upgradeLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                this.upgradeLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
                this.upgradeLabel.Dock = DockStyle.Bottom;
                this.upgradeLabel.Location = new Point(0, 262);
                this.upgradeLabel.Name = UiText.fJ();
                this.upgradeLabel.Size = new Size(827, 13);
                this.upgradeLabel.TabIndex = 2;
                this.upgradeLabel.Text = UiText.cl();
                // 
                // linkLabel
                // 
                this.linkLabel.Appearance.Font = new Font(UiText.a(), 8.25F, FontStyle.Bold | FontStyle.Underline);
                this.linkLabel.Appearance.ForeColor = Color.Blue;
                this.linkLabel.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
                this.linkLabel.AutoSizeMode = LabelAutoSizeMode.Vertical;
                this.linkLabel.Dock = DockStyle.Bottom;
                this.linkLabel.Location = new Point(0, 275);
                this.linkLabel.Name = UiText.fj();
                this.linkLabel.Size = new Size(827, 13);
                this.linkLabel.TabIndex = 3;
                this.linkLabel.Text = UiText.fK();
                this.linkLabel.Click += new EventHandler(this.linkLabel_Click);
                // 
                // bottomPanel
                // 
                this.bottomPanel.Dock = DockStyle.Bottom;
                this.bottomPanel.Location = new Point(0, 288);
                this.bottomPanel.Name = UiText.A();
                this.bottomPanel.Size = new Size(827, 18);
                this.bottomPanel.TabIndex = 4;
                // 
                // UpgradeNoticeControl
                // 
                this.AutoScaleDimensions = new SizeF(6F, 13F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.Controls.Add(this.upgradeLabel);
                this.Controls.Add(this.logoPictureBox);
                this.Controls.Add(this.messageLabel);
                this.Controls.Add(this.linkLabel);
                this.Controls.Add(this.bottomPanel);
                this.Name = UiText.fk();
                this.Size = new Size(827, 306);
                ((ISupportInitialize)(this.logoPictureBox)).EndInit();
                ((ISupportInitialize)(this.bottomPanel)).EndInit();
                this.ResumeLayout(false);
            }

            public void SetMessage(String text)
            {
                // Replaces the whole top message, including the one set by the constructor; a null
                // text concatenates as an empty string.
                this.messageLabel.Text = UiText.EI() + text + UiText.fL();
            }

            private void linkLabel_Click(object sender, EventArgs e)
            {
                // Whatever text the link label holds is what gets launched, so changing that text
                // in InitializeComponent changes the target.
                System.Diagnostics.Process.Start(linkLabel.Text);
            }
        }

        #endregion //Public Class

    }
