/*
 * Provides a failure dialog plus static helpers that write failure details into the backup folder.
 * ReportException stores the exception and builds a text from the OS, runtime, bitness, program
 * version and the exception's message and stack trace. It saves that text to a time-stamped file
 * and then rebuilds an archive from matching files in the folder. SendReport builds a message that
 * includes the archive path. The abort, retry and ignore buttons only set the dialog result, which
 * the caller acts on. The static fields hold the last report and are shared by all instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ICSharpCode.SharpZipLib.Zip;
using DevExpress.XtraEditors;
using App.Core;
using App.Editors;
using App.Grid;
using Analysis;

namespace ColumnMapping
{
	public class ErrorReportForm : DevExpress.XtraEditors.XtraForm
	{
		public ErrorReportForm()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out a top message label and a bottom panel that holds the three result buttons, the
		/// send button and the link label. Each control is wired to its click handler.
		/// </summary>
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(ErrorReportForm));
			this.bottomPanel = new global::DevExpress.XtraEditors.PanelControl();
			this.linkLabel = new global::DevExpress.XtraEditors.LabelControl();
			this.ignoreButton = new global::DevExpress.XtraEditors.SimpleButton();
			this.retryButton = new global::DevExpress.XtraEditors.SimpleButton();
			this.abortButton = new global::DevExpress.XtraEditors.SimpleButton();
			this.sendReportButton = new global::DevExpress.XtraEditors.SimpleButton();
			this.messageLabel = new global::DevExpress.XtraEditors.LabelControl();
			((global::System.ComponentModel.ISupportInitialize)this.bottomPanel).BeginInit();
			this.bottomPanel.SuspendLayout();
			base.SuspendLayout();
			this.bottomPanel.Controls.Add(this.linkLabel);
			this.bottomPanel.Controls.Add(this.ignoreButton);
			this.bottomPanel.Controls.Add(this.retryButton);
			this.bottomPanel.Controls.Add(this.abortButton);
			this.bottomPanel.Controls.Add(this.sendReportButton);
			this.bottomPanel.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new global::System.Drawing.Point(0, 54);
			this.bottomPanel.Name = UiText.age();
			this.bottomPanel.Size = new global::System.Drawing.Size(520, 94);
			this.bottomPanel.TabIndex = 2;
			this.linkLabel.Appearance.Font = new global::System.Drawing.Font(UiText.a(), 8.25f, global::System.Drawing.FontStyle.Underline);
			this.linkLabel.Appearance.ForeColor = global::System.Drawing.Color.Blue;
			this.linkLabel.Appearance.Options.UseFont = true;
			this.linkLabel.Appearance.Options.UseForeColor = true;
			this.linkLabel.Location = new global::System.Drawing.Point(152, 63);
			this.linkLabel.Name = UiText.aRg();
			this.linkLabel.Size = new global::System.Drawing.Size(231, 13);
			this.linkLabel.TabIndex = 7;
			this.linkLabel.Text = UiText.aRH();
			this.linkLabel.Click += new global::System.EventHandler(this.OnLinkClick);
			this.ignoreButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(UiText.aRh());
			this.ignoreButton.Location = new global::System.Drawing.Point(234, 7);
			this.ignoreButton.Name = UiText.aRI();
			this.ignoreButton.Size = new global::System.Drawing.Size(75, 23);
			this.ignoreButton.TabIndex = 1;
			this.ignoreButton.Text = UiText.aRi();
			this.ignoreButton.Click += new global::System.EventHandler(this.OnIgnoreClick);
			this.retryButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(UiText.aRJ());
			this.retryButton.Location = new global::System.Drawing.Point(123, 7);
			this.retryButton.Name = UiText.aRj();
			this.retryButton.Size = new global::System.Drawing.Size(75, 23);
			this.retryButton.TabIndex = 1;
			this.retryButton.Text = UiText.aRK();
			this.retryButton.Click += new global::System.EventHandler(this.OnRetryClick);
			this.abortButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(UiText.aRk());
			this.abortButton.Location = new global::System.Drawing.Point(12, 7);
			this.abortButton.Name = UiText.aRL();
			this.abortButton.Size = new global::System.Drawing.Size(75, 23);
			this.abortButton.TabIndex = 1;
			this.abortButton.Text = UiText.aRl();
			this.abortButton.Click += new global::System.EventHandler(this.OnAbortClick);
			this.sendReportButton.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(UiText.aRM());
			this.sendReportButton.Location = new global::System.Drawing.Point(12, 50);
			this.sendReportButton.Name = UiText.aRm();
			this.sendReportButton.Size = new global::System.Drawing.Size(125, 39);
			this.sendReportButton.TabIndex = 0;
			this.sendReportButton.Text = UiText.aPt();
			this.sendReportButton.Click += new global::System.EventHandler(this.OnSendReportClick);
			this.messageLabel.Appearance.Font = new global::System.Drawing.Font(UiText.a(), 8.25f, global::System.Drawing.FontStyle.Bold);
			this.messageLabel.Appearance.ForeColor = global::System.Drawing.Color.Green;
			this.messageLabel.Appearance.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(UiText.FF());
			this.messageLabel.Appearance.Options.UseFont = true;
			this.messageLabel.Appearance.Options.UseForeColor = true;
			this.messageLabel.Appearance.Options.UseImage = true;
			this.messageLabel.Appearance.Options.UseTextOptions = true;
			this.messageLabel.Appearance.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
			this.messageLabel.Appearance.TextOptions.WordWrap = global::DevExpress.Utils.WordWrap.NoWrap;
			this.messageLabel.AutoSizeMode = global::DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.messageLabel.Dock = global::System.Windows.Forms.DockStyle.Top;
			this.messageLabel.ImageAlignToText = global::DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.messageLabel.Location = new global::System.Drawing.Point(0, 0);
			this.messageLabel.Name = UiText.Ff();
			this.messageLabel.Size = new global::System.Drawing.Size(520, 26);
			this.messageLabel.TabIndex = 9;
			this.messageLabel.Text = UiText.aRN();
			base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new global::System.Drawing.Size(520, 148);
			base.Controls.Add(this.messageLabel);
			base.Controls.Add(this.bottomPanel);
			base.Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject(UiText.ae());
			base.Name = UiText.aRn();
			this.Text = UiText.aRO();
			((global::System.ComponentModel.ISupportInitialize)this.bottomPanel).EndInit();
			this.bottomPanel.ResumeLayout(false);
			this.bottomPanel.PerformLayout();
			base.ResumeLayout(false);
		}

		public static string ArchivePath()
		{
			return Path.Combine(StoragePaths.GetBackupFolder(), ErrorReportForm.ArchiveFileName());
		}

		public static Exception LastException()
		{
			return ErrorReportForm.lastException;
		}

		public static void ReportException(Exception exception)
		{
			// Stored first, so LastException returns this exception from this point on.
			ErrorReportForm.lastException = exception;
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			// Joins the four version parts with the same separator between each pair.
			string text = string.Concat(new object[]
			{
				name.Version.Major,
				UiText.dy(),
				name.Version.Minor,
				UiText.dy(),
				name.Version.Build,
				UiText.dy(),
				name.Version.Revision
			});
			ErrorReportForm.reportText = string.Concat(new string[]
			{
				UiText.aRo(),
				Environment.OSVersion.ToString(),
				UiText.Ec(),
				PlatformInfo.Is64Bit() ? UiText.aRp() : UiText.aRP(),
				UiText.aRQ(),
				Environment.Version.ToString(),
				UiText.EI(),
				ApplicationState.J(),
				UiText.aRq(),
				text,
				UiText.aMk(),
				TableCatalog.BackupFolderName,
				TableCatalog.CachedKey,
				UiText.aMk(),
				ErrorReportForm.lastException.Message,
				UiText.aMk(),
				ErrorReportForm.lastException.StackTrace
			});
			// The name ends with the current time to the second, so two reports within the same
			// second get the same name.
			string str = ErrorReportForm.BuildLogFileName();
			ErrorReportForm.reportFilePath = Path.Combine(StoragePaths.GetBackupFolder(), str);
			KeyValueList log = new KeyValueList();
			log.AddEntry(ErrorReportForm.reportText);
			log.SaveToFile(ErrorReportForm.reportFilePath);
			// Runs after the log is saved, so the new log file can be included in the archive.
			ErrorReportForm.CreateArchive();
		}

		private static string BuildLogFileName()
		{
			// Parts are not zero-padded, so 9:05:03 contributes 9, 5 and 3.
			return string.Concat(new string[]
			{
				UiText.aRR(),
				DateTime.Now.Year.ToString(),
				UiText.ED(),
				DateTime.Now.Month.ToString(),
				UiText.ED(),
				DateTime.Now.Day.ToString(),
				UiText.ED(),
				DateTime.Now.Hour.ToString(),
				UiText.ED(),
				DateTime.Now.Minute.ToString(),
				UiText.ED(),
				DateTime.Now.Second.ToString()
			});
		}

		public static string ArchiveFileName()
		{
			return UiText.aRr();
		}

		private static void CreateArchive()
		{
			try
			{
				// Any previous archive is removed before the folder is listed and the new archive
				// is created.
				bool flag = File.Exists(ErrorReportForm.ArchivePath());
				if (flag)
				{
					File.Delete(ErrorReportForm.ArchivePath());
				}
				string[] files = Directory.GetFiles(StoragePaths.GetBackupFolder(), UiText.aRS());
				using (ZipOutputStream zipOutputStream = new ZipOutputStream(File.Create(ErrorReportForm.ArchivePath())))
				{
					// Level 9 is the strongest compression.
					zipOutputStream.SetLevel(9);
					byte[] array = new byte[4096];
					for (int i = 0; i < files.Length; i++)
					{
						string path = files[i];
						ZipEntry zipEntry = new ZipEntry(Path.GetFileName(path));
						zipEntry.DateTime = DateTime.Now;
						zipOutputStream.PutNextEntry(zipEntry);
						using (FileStream fileStream = File.OpenRead(path))
						{
							int num;
							do
							{
								// Copies in 4096-byte chunks. The final read returns zero, writes
								// nothing and ends the loop.
								num = fileStream.Read(array, 0, array.Length);
								zipOutputStream.Write(array, 0, num);
							}
							while (num > 0);
						}
					}
					zipOutputStream.Finish();
					zipOutputStream.Close();
				}
			}
			catch (Exception value)
			{
				// Any failure is only written to the console, so ReportException still returns
				// normally.
				Console.WriteLine(UiText.aRs(), value);
			}
		}

		/// <summary>
		/// Tries every file in the backup folder and keeps going after a failure. Returns false if
		/// any deletion threw.
		/// </summary>
		public static bool DeleteOldFiles()
		{
			bool result = true;
			string[] files = Directory.GetFiles(StoragePaths.GetBackupFolder());
			for (int i = 0; i < files.Length; i++)
			{
				string path = files[i];
				try
				{
					File.Delete(path);
				}
				catch
				{
					result = false;
				}
			}
			return result;
		}

		public static void SendReport()
		{
			string to = UiText.Gy();
			string text = UiText.aRT();
			ReportBuilder message = new ReportBuilder(to, text);
			message.B().A(UiText.GY());
			message.b().Add(ErrorReportForm.ArchivePath());
			message.C();
			Console.ReadLine();
		}

		private void OnSendReportClick(object sender, EventArgs e)
		{
			ErrorReportForm.SendReport();
		}

		private void OnAbortClick(object sender, EventArgs e)
		{
			base.DialogResult = global::System.Windows.Forms.DialogResult.Abort;
		}

		private void OnRetryClick(object sender, EventArgs e)
		{
			base.DialogResult = global::System.Windows.Forms.DialogResult.Retry;
		}

		private void OnIgnoreClick(object sender, EventArgs e)
		{
			base.DialogResult = global::System.Windows.Forms.DialogResult.Ignore;
		}

		private void OnLinkClick(object sender, EventArgs e)
		{
			// Hands the label's text to Process.Start, so the text must be something that call can
			// launch.
			Process.Start(this.linkLabel.Text);
		}

		public const string SupportEmail = "support@vendor.example";

		private IContainer components;

		private PanelControl bottomPanel;

		private SimpleButton sendReportButton;

		private SimpleButton ignoreButton;

		private SimpleButton retryButton;

		private SimpleButton abortButton;

		private LabelControl messageLabel;

		private LabelControl linkLabel;

		private static string reportFilePath;

		private static string reportText;

		private static Exception lastException;
	}
}
