// Stand-in for part of the DevExpress WinForms suite: the report controls (label, check box, line, picture, page info, panel, sub report).
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public class XRLabel : XRControl
    {
    }

    /// <summary>Writes as [x] or [ ] followed by its text.</summary>
    public class XRCheckBox : XRControl
    {
        public bool Checked { get; set; }

        internal override string GetPrintText()
        {
            string text = base.GetPrintText();
            return (Checked ? "[x]" : "[ ]") + (text.Length > 0 ? " " + text : "");
        }
    }

    /// <summary>Writes as a run of dashes as wide as the line.</summary>
    public class XRLine : XRControl
    {
        internal override string GetPrintText()
        {
            return new string('-', Math.Max(1, Width / CharWidth));
        }
    }

    /// <summary>Holds its image; the text rendering leaves its place empty.</summary>
    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }

        internal override string GetPrintText()
        {
            return "";
        }
    }

    /// <summary>Writes the date or the page number; page numbers are filled in when pages are made.</summary>
    public class XRPageInfo : XRControl
    {
        /// <summary>Stands for the page number until the page is known.</summary>
        internal const char PageNumberMark = '\u0001';

        /// <summary>Stands for the page count until it is known.</summary>
        internal const char PageCountMark = '\u0002';

        public XRPageInfo()
        {
            PageInfo = PageInfo.NumberOfTotal;
        }

        public PageInfo PageInfo { get; set; }

        internal override string GetPrintText()
        {
            switch (PageInfo)
            {
                case PageInfo.DateTime:
                    return DateTime.Now.ToString();
                case PageInfo.Number:
                    return PageNumberMark.ToString();
                case PageInfo.NumberOfTotal:
                    return PageNumberMark + " / " + PageCountMark;
                case PageInfo.UserName:
                    return Environment.UserName;
                default:
                    return base.GetPrintText();
            }
        }
    }

    /// <summary>A container: its controls write below one another as a block.</summary>
    public class XRPanel : XRControl
    {
        internal override bool IsBlock
        {
            get { return true; }
        }
    }

    /// <summary>Writes the whole of another report in its place.</summary>
    public class XRSubreport : XRControl
    {
        public XtraReport ReportSource { get; set; }

        internal override bool IsBlock
        {
            get { return true; }
        }

        internal override void RenderBlock(List<string> lines, int indent)
        {
            if (ReportSource == null)
            {
                return;
            }
            foreach (string line in ReportSource.RenderAll())
            {
                lines.Add(new string(' ', indent) + line);
            }
        }
    }
}
