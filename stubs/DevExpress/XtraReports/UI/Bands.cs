// Stand-in for part of the DevExpress WinForms suite: report bands, the horizontal parts of a report holding its controls.
using DevExpress.Utils;

namespace DevExpress.XtraReports.UI
{
    public class Band : XRControl
    {
        public Band()
        {
            Height = 100;
        }
    }

    /// <summary>Printed once per data row.</summary>
    public class DetailBand : Band
    {
    }

    /// <summary>Printed at the top of every page.</summary>
    public class PageHeaderBand : Band
    {
    }

    /// <summary>Printed at the bottom of every page.</summary>
    public class PageFooterBand : Band
    {
    }

    /// <summary>Printed once, before the first row.</summary>
    public class ReportHeaderBand : Band
    {
    }

    /// <summary>Printed once, after the last row.</summary>
    public class ReportFooterBand : Band
    {
    }

    /// <summary>The top page margin; printed above the page header.</summary>
    public class TopMarginBand : Band
    {
    }

    /// <summary>The bottom page margin; printed below the page footer.</summary>
    public class BottomMarginBand : Band
    {
    }

    public class BandCollection : OwnedCollection<Band>
    {
        internal BandCollection(XtraReport report) : base(band => band.Parent = report)
        {
        }
    }
}
