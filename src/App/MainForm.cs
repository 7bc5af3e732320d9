using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace App
{
    /// <summary>The program's main window: hosts the top-level parts as pages.</summary>
    public class MainForm : XtraForm
    {
        private readonly TabControl pages = new TabControl();

        public MainForm()
        {
            Text = Application.ProductName;
            Width = 1000;
            Height = 700;
            pages.Dock = DockStyle.Fill;
            Controls.Add(pages);
        }
    }
}
