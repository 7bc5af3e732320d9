/*
 * Start screen that fades in, checks the running executable, and shows license or trial status
 * before closing itself. The constructor sets the timeline: timer1 ticks every 10 ms and moves
 * Opacity by fadeStep, timer2 closes the form after 5000 ms, and dateTime3 marks when fading out
 * begins. A registered copy with active support drops the welcome panel and closes on its own,
 * while other states show progress against the trial. The activate button starts timer3, which
 * opens LicenseForm and closes the splash if registration or a trial then holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Analysis;
using App.Editors;
using ColumnMapping;

namespace App.Data
{
	/// <summary>
	/// Start screen that fades in and shows the license and support status.
	/// </summary>
	public class SplashForm : DevExpress.XtraEditors.XtraForm
	{
		#region Constructor & Disposal & Auto generated Section
		public const string HomeUrl = "http://booking.example/";
		/// <summary>
		/// Fifty steps take Opacity from 0 to 1, which is why fadeTime is 50 times the timer1
		/// interval.
		/// </summary>
		const float fadeStep=0.02f;
		private ApplicationState state = ApplicationState.Current;
		#region Attributes
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Timer timer1;
		private DevExpress.XtraEditors.PanelControl panelControl2;
		private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
		private DevExpress.XtraEditors.SimpleButton clearsupportbtn;
		private DevExpress.XtraEditors.SimpleButton foshowtrialdays;
		private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
		private DevExpress.XtraEditors.PanelControl panelControl4;
		private DevExpress.XtraEditors.SimpleButton supportbtn;
		private System.Windows.Forms.Timer timer2;
		private DevExpress.XtraEditors.SimpleButton simpleButton2;
		private System.Windows.Forms.Timer timer3;
		private DevExpress.XtraEditors.PanelControl panelControl3;
		private DevExpress.XtraEditors.LabelControl wlcteam;
		private DevExpress.XtraEditors.PanelControl wlcmsg;
		private DevExpress.XtraEditors.LabelControl wlcmdmo;
		private DevExpress.XtraEditors.LabelControl confdets;
		private System.Windows.Forms.PictureBox pictureBox2;
		private DevExpress.XtraEditors.LabelControl maillink;
		private DevExpress.XtraEditors.LabelControl website;
		private System.DateTime dt;
		#endregion
		#region Authenticate And Customize DataMatch
		private DateTime dateTime2;
		private DateTime dateTime3;
        string linkUrl;
        int tickCount;
		public SplashForm()
		{
			InitializeComponent();
			website.Text = HomeUrl;
			#region Code to authenticate DataMatch
			dt = DateTime.Now;
			dateTime2 = dt.AddMilliseconds(timer2.Interval);
            int fadeTime = Convert.ToInt32(50f * timer1.Interval);
			// 50 × 10 ms gives 500 ms, so fading out would start half a second before closing; the
			// next lines replace this with MaxValue, so outside the registered branch the form
			// only fades in.
			dateTime3 = dateTime2.AddMilliseconds(-fadeTime);
			// With this flag set, the form closes after five seconds without fading out, because
			// dateTime3 is MaxValue.
			if (ApplicationState.AutoCloseSplash)
				timer2.Enabled = true;
			wlcteam.Text = "Welcome to " + ApplicationState.GetLicenseeName();
			dateTime3 = DateTime.MaxValue;

			// Starts invisible; timer1, enabled in InitializeComponent, raises it to full opacity.
			Opacity = 0;

			TableCatalog catalog = new TableCatalog();
			string exePath = Application.ExecutablePath;
			// The result goes into a static flag on DataFormatter, and the catalog's Signature
			// becomes LinkUrl, which foWebSite_Click opens.
			bool valid = catalog.VerifyFileIntegrity(exePath);
			cymetix.Data.Format.DataFormatter.ExeVerified=valid;
			LinkUrl = catalog.Signature;
			#endregion

			#region Customize the license page for demo or registered version
			// The bar's scale is the trial length in days, so Position shows days used.
			this.progressBarControl1.Properties.Maximum = this.State.GetTrialDays();
			DateTime supportEnd;
			if ( this.state.IsRegisteredUntil(out supportEnd) )
			{
				if ( this.State.IsExpired() )
				{
					this.progressBarControl1.Position = this.progressBarControl1.Properties.Maximum;
					this.supportbtn.Text = "This is a registered copy. Support is expired.";
				}
				else
				{
					this.wlcmsg.Visible = false;
					// Example: if support ends 30 days after today, Days is 30 and the button
					// reads "Support ends in 30 days."
					System.TimeSpan DaysLeftoflic = supportEnd.Subtract(System.DateTime.Today);
					int daysofsup = DaysLeftoflic.Days;
					this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
					int dh = this.wlcmsg.Height;
					this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
					this.wlcmsg.Dispose();
					// The form shrinks by the height of the removed panel.
					this.Height -= dh;
					this.supportbtn.Text = "Copy registered. Support ends in " + daysofsup.ToString() + " days.";
					this.supportbtn.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
					this.foshowtrialdays.Visible = false;
					this.simpleButton2.Visible = false;
					this.clearsupportbtn.Visible = false;
					this.timer2.Enabled = true;
					dt = System.DateTime.Now;
					dateTime2 = dt.AddMilliseconds(this.timer2.Interval);
                    fadeTime = System.Convert.ToInt32(50f * timer1.Interval);
                    // Recomputed from the new start time so that fading out begins 500 ms before
                    // timer2 closes the form.
                    dateTime3 = dateTime2.AddMilliseconds(-fadeTime);
				}
			}
			else if ( this.State.IsExpired() ) // expired: free trial
			{
				this.progressBarControl1.Position = this.progressBarControl1.Properties.Maximum;
				this.supportbtn.Text = "This is an evaluation copy. It is expired.";
			}
			else if ( ApplicationState.UnlimitedDemo )
			{
				this.progressBarControl1.Position = 0;
				this.supportbtn.Text = "Unlimited demo ON";
			}
			else
			{
				this.progressBarControl1.Position = this.State.GetDaysUsed();
				this.supportbtn.Text = "There are " + this.State.GetDaysRemaining().ToString() + " days remaining of your " + this.State.GetTrialDays() + " day trial.";
			}

			// Locks the size after any shrink above, so this must follow the Height change.
			this.MaximumSize = this.Size;
			this.MinimumSize = this.Size;

			#endregion
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashForm));
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
			this.wlcmsg = new DevExpress.XtraEditors.PanelControl();
			this.website = new DevExpress.XtraEditors.LabelControl();
			this.maillink = new DevExpress.XtraEditors.LabelControl();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.confdets = new DevExpress.XtraEditors.LabelControl();
			this.wlcmdmo = new DevExpress.XtraEditors.LabelControl();
			this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
			this.supportbtn = new DevExpress.XtraEditors.SimpleButton();
			this.foshowtrialdays = new DevExpress.XtraEditors.SimpleButton();
			this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
			this.clearsupportbtn = new DevExpress.XtraEditors.SimpleButton();
			this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
			this.wlcteam = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.wlcmsg)).BeginInit();
			wlcmsg.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.pictureBox1);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl1.Location = new System.Drawing.Point(0, 29);
			this.panelControl1.Name = UiText.HeaderPanelName();
			this.panelControl1.Size = new System.Drawing.Size(784, 183);
			this.panelControl1.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject(UiText.HeaderImageKey())));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = UiText.HeaderPictureName();
			this.pictureBox1.Size = new System.Drawing.Size(784, 182);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 10;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// panelControl2
			// 
			this.panelControl2.Controls.Add(this.wlcmsg);
			this.panelControl2.Controls.Add(this.panelControl4);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Location = new System.Drawing.Point(0, 212);
			this.panelControl2.Name = UiText.BodyPanelName();
			this.panelControl2.Size = new System.Drawing.Size(784, 272);
			this.panelControl2.TabIndex = 1;
			// 
			// wlcmsg
			// 
			this.wlcmsg.Controls.Add(this.website);
			this.wlcmsg.Controls.Add(this.maillink);
			this.wlcmsg.Controls.Add(this.pictureBox2);
			this.wlcmsg.Controls.Add(this.progressBarControl1);
			this.wlcmsg.Controls.Add(this.confdets);
			this.wlcmsg.Controls.Add(this.wlcmdmo);
			this.wlcmsg.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wlcmsg.Location = new System.Drawing.Point(2, 68);
			this.wlcmsg.Name = UiText.WelcomePanelName();
			this.wlcmsg.Size = new System.Drawing.Size(780, 202);
			this.wlcmsg.TabIndex = 7;
			// 
			// maillink
			// 
			this.maillink.AllowHtmlString = true;
			this.maillink.Appearance.Font = new System.Drawing.Font(UiText.LinkFontName(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.maillink.Appearance.ForeColor = System.Drawing.Color.Blue;
			this.maillink.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.maillink.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.maillink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.maillink.Location = new System.Drawing.Point(102, 129);
			this.maillink.Name = UiText.MailLabelName();
			this.maillink.Size = new System.Drawing.Size(327, 20);
			this.maillink.TabIndex = 3;
			this.maillink.Text = UiText.MailLabelText();
			this.maillink.Click += new System.EventHandler(this.maillink_Click);
			// 
			// website
			// 
			this.website.AllowHtmlString = true;
			this.website.Appearance.Font = new System.Drawing.Font(UiText.LinkFontName(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.website.Appearance.ForeColor = System.Drawing.Color.Blue;
			this.website.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.website.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.website.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.website.Location = new System.Drawing.Point(257, 145);
			this.website.Name = UiText.WebsiteLabelName();
			this.website.Size = new System.Drawing.Size(267, 20);
			this.website.TabIndex = 4;
			this.website.Text = UiText.LinkCaption();
			this.website.Click += new System.EventHandler(this.website_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject(UiText.LogoImageKey())));
			this.pictureBox2.Location = new System.Drawing.Point(602, 4);
			this.pictureBox2.Name = UiText.LogoPictureName();
			this.pictureBox2.Size = new System.Drawing.Size(175, 175);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// progressBarControl1
			// 
			this.progressBarControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBarControl1.Location = new System.Drawing.Point(2, 182);
			this.progressBarControl1.Name = UiText.ProgressBarName();
			this.progressBarControl1.Size = new System.Drawing.Size(776, 18);
			this.progressBarControl1.TabIndex = 0;
			// 
			// confdets
			// 
			this.confdets.AllowHtmlString = true;
			this.confdets.Appearance.Font = new System.Drawing.Font(UiText.LinkFontName(), 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.confdets.Appearance.ForeColor = System.Drawing.Color.Blue;
			this.confdets.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.confdets.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.confdets.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.confdets.Location = new System.Drawing.Point(102, 97);
			this.confdets.Name = UiText.DetailsLabelName();
			this.confdets.Size = new System.Drawing.Size(138, 20);
			this.confdets.TabIndex = 1;
			this.confdets.Text = UiText.DetailsLabelText();
			this.confdets.Click += new System.EventHandler(this.confdets_Click);
			// 
			// wlcmdmo
			// 
			this.wlcmdmo.AllowHtmlString = true;
			this.wlcmdmo.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 10F, System.Drawing.FontStyle.Bold);
			this.wlcmdmo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
			this.wlcmdmo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.wlcmdmo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.wlcmdmo.Location = new System.Drawing.Point(4, 33);
			this.wlcmdmo.Name = UiText.WelcomeLabelName();
			this.wlcmdmo.Size = new System.Drawing.Size(589, 131);
			this.wlcmdmo.TabIndex = 0;
			this.wlcmdmo.Text = resources.GetString(UiText.WelcomeLabelTextKey());
			// 
			// panelControl4
			// 
			this.panelControl4.Controls.Add(this.supportbtn);
			this.panelControl4.Controls.Add(this.foshowtrialdays);
			this.panelControl4.Controls.Add(this.simpleButton2);
			this.panelControl4.Controls.Add(this.clearsupportbtn);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl4.Location = new System.Drawing.Point(2, 2);
			this.panelControl4.Name = UiText.ButtonPanelName();
			this.panelControl4.Size = new System.Drawing.Size(780, 66);
			this.panelControl4.TabIndex = 6;
			// 
			// supportbtn
			// 
			this.supportbtn.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 8.25F, System.Drawing.FontStyle.Bold);
			this.supportbtn.Appearance.Options.UseFont = true;
			this.supportbtn.Dock = System.Windows.Forms.DockStyle.Fill;
			this.supportbtn.Location = new System.Drawing.Point(141, 2);
			this.supportbtn.Name = UiText.StatusButtonName();
			this.supportbtn.Size = new System.Drawing.Size(331, 62);
			this.supportbtn.TabIndex = 6;
			this.supportbtn.Text = UiText.LinkCaption();
			// 
			// foshowtrialdays
			// 
			this.foshowtrialdays.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 8.25F, System.Drawing.FontStyle.Bold);
			this.foshowtrialdays.Appearance.Options.UseFont = true;
			this.foshowtrialdays.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.foshowtrialdays.Dock = System.Windows.Forms.DockStyle.Left;
			this.foshowtrialdays.Location = new System.Drawing.Point(2, 2);
			this.foshowtrialdays.Name = UiText.TrialButtonName();
			this.foshowtrialdays.Size = new System.Drawing.Size(139, 62);
			this.foshowtrialdays.TabIndex = 5;
			this.foshowtrialdays.Text = UiText.TrialButtonText();
			// 
			// simpleButton2
			// 
			this.simpleButton2.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 8.25F, System.Drawing.FontStyle.Bold);
			this.simpleButton2.Appearance.Options.UseFont = true;
			this.simpleButton2.Dock = System.Windows.Forms.DockStyle.Right;
			this.simpleButton2.Image = ((System.Drawing.Image)(resources.GetObject(UiText.ActivateButtonImageKey())));
			this.simpleButton2.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
			this.simpleButton2.Location = new System.Drawing.Point(472, 2);
			this.simpleButton2.Name = UiText.ActivateButtonName();
			this.simpleButton2.Size = new System.Drawing.Size(99, 62);
			this.simpleButton2.TabIndex = 5;
			this.simpleButton2.Text = UiText.ActivateButtonText();
			this.simpleButton2.Click += new System.EventHandler(this.foshowtrialdays_Click);
			// 
			// clearsupportbtn
			// 
			this.clearsupportbtn.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 8.25F, System.Drawing.FontStyle.Bold);
			this.clearsupportbtn.Appearance.Options.UseFont = true;
			this.clearsupportbtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.clearsupportbtn.Image = ((System.Drawing.Image)(resources.GetObject(UiText.LinkButtonImageKey())));
			this.clearsupportbtn.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleRight;
			this.clearsupportbtn.Location = new System.Drawing.Point(571, 2);
			this.clearsupportbtn.Name = UiText.LinkButtonName();
			this.clearsupportbtn.Size = new System.Drawing.Size(207, 62);
			this.clearsupportbtn.TabIndex = 5;
			this.clearsupportbtn.Text = UiText.LinkButtonText();
			this.clearsupportbtn.Click += new System.EventHandler(this.foWebSite_Click);
			// 
			// defaultLookAndFeel1
			// 
			this.defaultLookAndFeel1.LookAndFeel.SkinName = UiText.SkinName();
			// 
			// timer2
			// 
			this.timer2.Interval = 5000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Interval = 42;
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// panelControl3
			// 
			this.panelControl3.Appearance.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.panelControl3.Appearance.BackColor2 = System.Drawing.SystemColors.GradientActiveCaption;
			this.panelControl3.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 12F, System.Drawing.FontStyle.Bold);
			this.panelControl3.Appearance.ForeColor = System.Drawing.Color.White;
			this.panelControl3.Appearance.Options.UseBackColor = true;
			this.panelControl3.Appearance.Options.UseFont = true;
			this.panelControl3.Appearance.Options.UseForeColor = true;
			this.panelControl3.Appearance.Options.UseTextOptions = true;
			this.panelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.panelControl3.Controls.Add(this.wlcteam);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelControl3.Location = new System.Drawing.Point(0, 0);
			this.panelControl3.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
			this.panelControl3.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl3.Name = UiText.TitlePanelName();
			this.panelControl3.Size = new System.Drawing.Size(784, 29);
			this.panelControl3.TabIndex = 2;
			// 
			// wlcteam
			// 
			this.wlcteam.Appearance.Font = new System.Drawing.Font(UiText.CaptionFontName(), 12F, System.Drawing.FontStyle.Bold);
			this.wlcteam.Appearance.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.wlcteam.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.wlcteam.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.wlcteam.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.wlcteam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wlcteam.Location = new System.Drawing.Point(3, 3);
			this.wlcteam.Name = UiText.TitleLabelName();
			this.wlcteam.Size = new System.Drawing.Size(778, 23);
			this.wlcteam.TabIndex = 0;
			this.wlcteam.Text = UiText.TitleLabelText();
			// 
			// SplashForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 484);
			this.ControlBox = false;
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.panelControl3);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(UiText.SplashIconKey())));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = UiText.SplashFormName();
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.wlcmsg)).EndInit();
			wlcmsg.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region properties
		public ApplicationState State
		{
			get { return state; }
			set { state = value; }
		}

		public string LinkUrl
		{
			get { return linkUrl; }
			set { linkUrl = value; }
		}

		#endregion
		#endregion
		#endregion

		#region Methods

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			#region Time on Splash
			// Before dateTime3 the form fades in; after it, the form fades out, and the checks
			// keep Opacity between 0 and 1.
			if ( System.DateTime.Now < this.dateTime3 )
			{
				if ( this.Opacity < 1 )
				{
					this.Opacity += fadeStep;
				}
			}
			else if ( this.Opacity > 0 )
			{
				this.Opacity -= fadeStep;
			}
			#endregion
		}

		private void foWebSite_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start(LinkUrl);
		}

		private void timer2_Tick(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void timer3_Tick(object sender, System.EventArgs e)
		{
			this.tickCount=this.tickCount+1;
			// At 42 ms per tick, this fires about 210 ms after the click.
			if( this.tickCount == 5 )
			{
				// Disabled before ShowDialog so that ticks arriving while the dialog is open
				// cannot open another one.
				this.timer3.Enabled = false;
				this.tickCount=0;
				
				LicenseForm reactendtrial = new LicenseForm();
				reactendtrial.LookAndFeel.Assign(this.LookAndFeel);
				reactendtrial.ShowDialog();

				DateTime supportEnd;
				// The state is checked again after the dialog closes; if neither check passes, the
				// splash stays open.
				if ( this.state.IsRegisteredUntil(out supportEnd) )
				{
					this.Close();
					return;
				}
				
				if(this.state.IsTrialActive())
				{
					this.Close();
				}
			}
		}

		private void foshowtrialdays_Click(object sender, System.EventArgs e)
		{
			this.timer3.Enabled = true;
		}

		private void maillink_Click(object sender, System.EventArgs e)
		{
			// Starts the label's own text as a process, while website_Click uses UiText.WebsiteUrl
			// instead of HomeUrl.
			System.Diagnostics.Process.Start(maillink.Text);
		}

		private void website_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start(UiText.WebsiteUrl());
		}

		private void confdets_Click(object sender, System.EventArgs e)
		{
			// Contact details
			ContactDetails.Show();
		}

		#endregion
	}
}
