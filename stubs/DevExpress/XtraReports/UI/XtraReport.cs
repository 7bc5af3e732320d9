// Stand-in for part of the DevExpress WinForms suite: the report, which holds its bands and data and builds a plain text document from them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UserDesigner;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// A report: bands of controls over the rows of DataSource. CreateDocument writes the report
    /// header, one detail band per row (raising BeforePrint, with GetCurrentRow giving the row)
    /// and the report footer, then cuts that into pages framed by the page header and footer;
    /// the pages go to PrintingSystem.
    /// </summary>
    public partial class XtraReport : Band, ISupportInitialize
    {
        /// <summary>Height in report units of one line of the text rendering.</summary>
        private const int LineHeight = 17;

        private PrintingSystem printingSystem;
        private ReportPrintTool printTool;
        private object currentRow;

        public XtraReport()
        {
            Bands = new BandCollection(this);
            Margins = new Margins(100, 100, 100, 100);
            PageWidth = 850;
            PageHeight = 1100;
        }

        public BandCollection Bands { get; private set; }
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public bool Landscape { get; set; }
        public Margins Margins { get; set; }
        public int PageWidth { get; set; }
        public int PageHeight { get; set; }
        public string Version { get; set; }

        public PrintingSystem PrintingSystem
        {
            get { return printingSystem ?? (printingSystem = new PrintingSystem()); }
        }

        public ReportPrintTool ReportPrintTool
        {
            get { return printTool ?? (printTool = new ReportPrintTool(this)); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>The data row the detail band is being printed for; null outside of that.</summary>
        public object GetCurrentRow()
        {
            return currentRow;
        }

        /// <summary>Builds the document and hands its pages to the printing system.</summary>
        public void CreateDocument()
        {
            PrintingSystem.SetPages(BuildPages());
        }

        protected virtual void OnDesignerLoaded(DesignerLoadedEventArgs e)
        {
        }

        protected virtual void OnEndDeserializing(string restoredVersion)
        {
        }

        /// <summary>The rows of DataSource (the DataMember table of a data set); one empty row without data.</summary>
        private List<object> GetRows()
        {
            object source = DataSource;
            List<object> rows = new List<object>();
            if (source == null)
            {
                rows.Add(null);
                return rows;
            }
            DataSet dataSet = source as DataSet;
            if (dataSet != null && !string.IsNullOrEmpty(DataMember) && dataSet.Tables.Contains(DataMember))
            {
                source = dataSet.Tables[DataMember];
            }
            IListSource listSource = source as IListSource;
            if (listSource != null)
            {
                source = listSource.GetList();
            }
            IEnumerable list = source as IEnumerable;
            if (list == null || source is string)
            {
                rows.Add(source);
                return rows;
            }
            foreach (object row in list)
            {
                rows.Add(row);
            }
            return rows;
        }

        private void RenderBands<T>(List<string> lines) where T : Band
        {
            foreach (T band in Bands.OfType<T>())
            {
                if (band.RaiseBeforePrint())
                {
                    band.RenderChildren(lines, 0);
                }
            }
        }

        /// <summary>Report header, a detail band per row and report footer, as lines.</summary>
        private List<string> RenderBody()
        {
            List<string> body = new List<string>();
            RenderBands<ReportHeaderBand>(body);
            foreach (object row in GetRows())
            {
                currentRow = row;
                RenderBands<DetailBand>(body);
            }
            currentRow = null;
            RenderBands<ReportFooterBand>(body);
            return body;
        }

        /// <summary>The report written in one piece (page header once, then the body), for a sub report.</summary>
        internal List<string> RenderAll()
        {
            List<string> lines = new List<string>();
            RenderBands<PageHeaderBand>(lines);
            lines.AddRange(RenderBody());
            return lines;
        }

        private List<string> BuildPages()
        {
            List<string> pages = new List<string>();
            if (!RaiseBeforePrint())
            {
                return pages;
            }
            List<string> body = RenderBody();
            int pageHeight = Landscape ? Math.Min(PageWidth, PageHeight) : PageHeight;
            int linesPerPage = Math.Max(10, (pageHeight - Margins.Top - Margins.Bottom) / LineHeight);
            int next = 0;
            do
            {
                List<string> top = new List<string>();
                RenderBands<TopMarginBand>(top);
                RenderBands<PageHeaderBand>(top);
                List<string> bottom = new List<string>();
                RenderBands<PageFooterBand>(bottom);
                RenderBands<BottomMarginBand>(bottom);
                int room = Math.Max(1, linesPerPage - top.Count - bottom.Count);
                List<string> page = new List<string>(top);
                page.AddRange(body.Skip(next).Take(room));
                next += room;
                page.AddRange(bottom);
                pages.Add(string.Join(Environment.NewLine, page));
            }
            while (next < body.Count);
            for (int i = 0; i < pages.Count; i++)
            {
                pages[i] = pages[i].Replace(XRPageInfo.PageNumberMark.ToString(), (i + 1).ToString())
                    .Replace(XRPageInfo.PageCountMark.ToString(), pages.Count.ToString());
            }
            return pages;
        }
    }
}
