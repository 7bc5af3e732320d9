using System;
using System.Windows.Forms;

namespace App
{
    /// <summary>The program's start: sets up Windows Forms, then opens the main window.</summary>
    internal static class Startup
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
