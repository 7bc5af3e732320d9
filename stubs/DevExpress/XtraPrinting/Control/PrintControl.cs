// Stand-in for part of the DevExpress WinForms suite: the print preview control, here a read-only text box showing a document's pages as text.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Control
{
    /// <summary>
    /// Shows the pages of its printing system as text and follows the system when a document is
    /// (re)built. Page commands move the view between pages.
    /// A panel, since under mono a plain control does not lay its docked text box out again when it is resized.
    /// </summary>
    public class PrintControl : Panel
    {
        private readonly TextBox textBox = new TextBox();
        private PrintingSystemBase printingSystem;
        private int currentPage;

        public PrintControl()
        {
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.WordWrap = false;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.Dock = DockStyle.Fill;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9f);
            // Focus would select the whole document; the view starts at its top with nothing selected.
            textBox.Enter += delegate { BeginInvoke(new MethodInvoker(delegate { textBox.Select(0, 0); })); };
            Controls.Add(textBox);
        }

        /// <summary>Raised when the shown document or page changes.</summary>
        public event EventHandler DocumentChanged;

        public bool IsMetric { get; set; }

        public PrintingSystemBase PrintingSystem
        {
            get { return printingSystem; }
            set
            {
                if (printingSystem != null)
                {
                    printingSystem.DocumentChanged -= OnDocumentChanged;
                }
                printingSystem = value;
                if (printingSystem != null)
                {
                    printingSystem.DocumentChanged += OnDocumentChanged;
                }
                OnDocumentChanged(this, EventArgs.Empty);
            }
        }

        public int PageCount
        {
            get { return printingSystem == null ? 0 : printingSystem.Pages.Count; }
        }

        /// <summary>Zero-based index of the page the view is at.</summary>
        public int CurrentPage
        {
            get { return currentPage; }
        }

        /// <summary>Scrolls to the start of the given page.</summary>
        public void ShowPage(int index)
        {
            if (PageCount == 0)
            {
                return;
            }
            currentPage = Math.Max(0, Math.Min(index, PageCount - 1));
            int offset = 0;
            for (int i = 0; i < currentPage; i++)
            {
                offset += printingSystem.Pages[i].Length + Environment.NewLine.Length * 2 + 1;
            }
            textBox.SelectionStart = Math.Min(offset, textBox.TextLength);
            textBox.SelectionLength = 0;
            textBox.ScrollToCaret();
            RaiseDocumentChanged();
        }

        /// <summary>Carries out a preview command that acts on the shown document.</summary>
        public void ExecCommand(PrintingSystemCommand command)
        {
            switch (command)
            {
                case PrintingSystemCommand.ShowFirstPage:
                    ShowPage(0);
                    break;
                case PrintingSystemCommand.ShowPrevPage:
                    ShowPage(currentPage - 1);
                    break;
                case PrintingSystemCommand.ShowNextPage:
                    ShowPage(currentPage + 1);
                    break;
                case PrintingSystemCommand.ShowLastPage:
                    ShowPage(PageCount - 1);
                    break;
                case PrintingSystemCommand.ClosePreview:
                    Form form = FindForm();
                    if (form != null)
                    {
                        form.Close();
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && printingSystem != null)
            {
                printingSystem.DocumentChanged -= OnDocumentChanged;
                printingSystem = null;
            }
            base.Dispose(disposing);
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(OnDocumentChanged), sender, e);
                return;
            }
            textBox.Text = printingSystem == null ? "" : printingSystem.GetText();
            currentPage = 0;
            RaiseDocumentChanged();
        }

        private void RaiseDocumentChanged()
        {
            EventHandler handler = DocumentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
