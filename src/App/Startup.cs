using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using App.Data;
using Analysis;
using ColumnMapping;

namespace App
{
    /// <summary>The program's start: sets up Windows Forms, shows the splash, then opens the main window.</summary>
    internal static class Startup
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(OnUnhandledException);
            StoragePaths.CreateAllDirectories();
            InstallReferenceTables();
            using (SplashForm splash = new SplashForm())
            {
                splash.ShowDialog();
            }
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Copies the reference tables shipped beside App.exe (Data/*.archive: common names, genders) into the
        /// shared data folder the program reads them from, where they are missing.
        /// </summary>
        private static void InstallReferenceTables()
        {
            string shipped = Path.Combine(StoragePaths.GetExecutableFolder(), "Data");
            if (!Directory.Exists(shipped))
            {
                return;
            }
            string folder = StoragePaths.GetSharedDataFolder();
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(shipped, "*.archive"))
            {
                string target = Path.Combine(folder, Path.GetFileName(file));
                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowErrorReport(e.Exception);
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowErrorReport(e.ExceptionObject as Exception);
        }

        /// <summary>Writes and zips the error log, then lets the user abort, retry, ignore or send it.</summary>
        private static void ShowErrorReport(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            ErrorReportForm.ReportException(exception);
            using (ErrorReportForm form = new ErrorReportForm())
            {
                if (form.ShowDialog() == DialogResult.Abort)
                {
                    Application.Exit();
                }
            }
        }
    }
}
