// Stand-in for part of the DevExpress WinForms suite: the preview bar and its command items.
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraPrinting.Preview
{
    /// <summary>A bar item bound to a printing system command.</summary>
    internal interface ICommandItem
    {
        PrintingSystemCommand Command { get; }
    }

    public class PreviewBar : Bar
    {
    }

    public class PrintPreviewBarItem : BarButtonItem, ICommandItem
    {
        public PrintingSystemCommand Command { get; set; }
    }

    public class PrintPreviewBarCheckItem : BarCheckItem, ICommandItem
    {
        public PrintingSystemCommand Command { get; set; }
    }

    public class PrintPreviewSubItem : BarSubItem, ICommandItem
    {
        public PrintingSystemCommand Command { get; set; }
    }

    /// <summary>A status text; Type names what it reports.</summary>
    public class PrintPreviewStaticItem : BarStaticItem
    {
        public string Type { get; set; }
    }

    public class ZoomBarEditItem : BarEditItem
    {
    }

    public class ProgressBarEditItem : BarEditItem
    {
    }

    public class PrintPreviewRepositoryItemComboBox : RepositoryItemComboBox
    {
        public bool AutoComplete { get; set; }
    }
}
