// Stand-in for part of the DevExpress WinForms suite: the print tool of a report, giving access to its printing system.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class ReportPrintTool
    {
        private readonly XtraReport report;

        public ReportPrintTool(XtraReport report)
        {
            this.report = report;
        }

        /// <summary>The printing system of the wrapped report.</summary>
        public PrintingSystemBase PrintingSystem
        {
            get { return report.PrintingSystem; }
        }
    }
}
