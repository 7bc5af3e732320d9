// Stand-in for part of the DevExpress WinForms suite: the bar manager of a print preview, which runs its items' commands on the preview control.
using System;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting.Control;

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>
    /// A bar manager whose command items act on PrintControl: page items move between pages and
    /// are enabled while there is somewhere to go; commands the printing system hides are hidden.
    /// </summary>
    public class PrintBarManager : BarManager
    {
        private PrintControl printControl;
        private PrintingSystemBase watchedSystem;

        public PrintBarManager()
        {
        }

        public PrintBarManager(System.ComponentModel.IContainer container) : base(container)
        {
        }

        public PreviewBar PreviewBar { get; set; }
        public DevExpress.Utils.ImageCollectionStreamer ImageStream { get; set; }

        public PrintControl PrintControl
        {
            get { return printControl; }
            set
            {
                if (printControl != null)
                {
                    printControl.DocumentChanged -= OnDocumentChanged;
                }
                printControl = value;
                if (printControl != null)
                {
                    printControl.DocumentChanged += OnDocumentChanged;
                }
            }
        }

        protected override void PlaceBars()
        {
            base.PlaceBars();
            foreach (BarItem item in Items)
            {
                if (item is ICommandItem)
                {
                    item.ItemClick -= OnCommandClick;
                    item.ItemClick += OnCommandClick;
                }
            }
            UpdateCommands();
        }

        private void OnCommandClick(object sender, ItemClickEventArgs e)
        {
            if (printControl != null)
            {
                printControl.ExecCommand(((ICommandItem)e.Item).Command);
            }
        }

        private void OnDocumentChanged(object sender, EventArgs e)
        {
            PrintingSystemBase system = printControl.PrintingSystem;
            if (system != watchedSystem)
            {
                if (watchedSystem != null)
                {
                    watchedSystem.CommandChanged -= OnCommandChanged;
                }
                watchedSystem = system;
                if (watchedSystem != null)
                {
                    watchedSystem.CommandChanged += OnCommandChanged;
                }
            }
            UpdateCommands();
        }

        private void OnCommandChanged(object sender, EventArgs e)
        {
            UpdateCommands();
        }

        private void UpdateCommands()
        {
            int count = printControl == null ? 0 : printControl.PageCount;
            int page = printControl == null ? 0 : printControl.CurrentPage;
            foreach (BarItem item in Items)
            {
                ICommandItem commandItem = item as ICommandItem;
                if (commandItem == null)
                {
                    continue;
                }
                switch (commandItem.Command)
                {
                    case PrintingSystemCommand.ShowFirstPage:
                    case PrintingSystemCommand.ShowPrevPage:
                        item.Enabled = page > 0;
                        break;
                    case PrintingSystemCommand.ShowNextPage:
                    case PrintingSystemCommand.ShowLastPage:
                        item.Enabled = page < count - 1;
                        break;
                }
                if (watchedSystem != null && watchedSystem.GetCommandVisibility(commandItem.Command) == CommandVisibility.None)
                {
                    item.Visibility = BarItemVisibility.Never;
                }
            }
        }
    }
}
