using System;
using System.Threading;
using System.Windows.Forms;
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
            Application.Run(new MainForm());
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
