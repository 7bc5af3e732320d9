/*
 * Builds a landscape printed summary. Its report header band holds a header label, a logo, a
 * summary line, a rotated bar chart for a rate, a match subreport and a distribution bar chart.
 * The detail and page header bands have zero height, and the footer shows the page number and the
 * date. The finder constructor builds reportData, and RefreshContent reads it to fill the summary
 * text and both charts, so RefreshContent needs that constructor; the parameterless one leaves
 * reportData null.
 */
namespace Analysis
{
    using DevExpress.XtraReports.UI;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;

    public partial class SummaryReport : DevExpress.XtraReports.UI.XtraReport
    {
        private IContainer components;
        private DetailBand detailBand;
        private PageHeaderBand pageHeaderBand;
        private PageFooterBand pageFooterBand;
        private XRLabel contactLabel;
        private XRLabel linkLabel;
        private XRLabel titleLabel;
        private XRLine bottomLine;
        private XRLine topLine;
        private XRLabel headerLabel;
        private XRPictureBox logoPictureBox;
        private XRPageInfo pageNumberInfo;
        private XRPageInfo dateInfo;
        private XRChart matchRateChart;
        private XRLabel matchRateTitleLabel;
        private XRLabel summaryLabel;
        public XRSubreport subreport;
        private App.Grid.MatchReport matchReport;
        private XRChart distributionChart;
        private XRLabel distributionTitleLabel;
        private ReportHeaderBand reportHeaderBand;
        private XRPanel chartPanel;
        /// <summary>
        /// Readonly and set only in the finder constructor; everything RefreshContent draws comes
        /// from it.
        /// </summary>
        public readonly App.Core.ReportData reportData;

        public SummaryReport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so headerLabel exists before its text
        /// is replaced.
        /// </summary>
        public SummaryReport(App.Grid.DuplicateFinder finder) : this()
        {
            ((XRControl)this.headerLabel).Text = global::App.Editors.ApplicationState.J();
            reportData = new App.Core.ReportData(finder);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A landscape page 1100 wide with margins of 50 leaves 1100 - 50 - 50 = 1000 units of
        /// width, which the 1000-wide subreport and the 992-wide lines fit inside.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel1 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.Series series2 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel2 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel3 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.XYDiagram xyDiagram2 = new DevExpress.XtraCharts.XYDiagram();
            DevExpress.XtraCharts.Series series3 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel4 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel sideBySideBarSeriesLabel5 = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryReport));
            detailBand = new DetailBand();
            pageHeaderBand = new PageHeaderBand();
            this.distributionTitleLabel = new XRLabel();
            distributionChart = new XRChart();
            this.matchRateTitleLabel = new XRLabel();
            this.summaryLabel = new XRLabel();
            matchRateChart = new XRChart();
            contactLabel = new XRLabel();
            linkLabel = new XRLabel();
            titleLabel = new XRLabel();
            bottomLine = new XRLine();
            topLine = new XRLine();
            this.headerLabel = new XRLabel();
            logoPictureBox = new XRPictureBox();
            pageFooterBand = new PageFooterBand();
            pageNumberInfo = new XRPageInfo();
            dateInfo = new XRPageInfo();
            reportHeaderBand = new ReportHeaderBand();
            chartPanel = new XRPanel();
            subreport = new XRSubreport();
            matchReport = new App.Grid.MatchReport();
            ((System.ComponentModel.ISupportInitialize)(distributionChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(matchRateChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(matchReport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();

            ((XRControl)detailBand).Height = 0;
            ((XRControl)detailBand).Name = UiText.Gj();
            ((XRControl)detailBand).Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            ((XRControl)detailBand).TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            ((XRControl)pageHeaderBand).Height = 0;
            ((XRControl)pageHeaderBand).Name = UiText.GO();
            ((XRControl)pageHeaderBand).Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            ((XRControl)pageHeaderBand).TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            ((XRControl)this.distributionTitleLabel).Font = new Font(UiText.Gn(), 9.75F, FontStyle.Bold);
            ((XRControl)this.distributionTitleLabel).Location = new Point(0x11, 8);
            ((XRControl)this.distributionTitleLabel).Name = UiText.Gt();
            ((XRControl)this.distributionTitleLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)this.distributionTitleLabel).Size = new Size(0x2c4, 0x11);
            ((XRControl)this.distributionTitleLabel).StylePriority.UseFont = false;
            ((XRControl)this.distributionTitleLabel).Text = UiText.aco();

            ((XRControl)distributionChart).BorderColor = System.Drawing.SystemColors.ControlText;
            ((XRControl)distributionChart).Borders = DevExpress.XtraPrinting.BorderSide.None;
            xyDiagram1.AxisX.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(xyDiagram1.AxisX)).VisibleInPanesSerializable = UiText.acP();
            xyDiagram1.AxisY.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(xyDiagram1.AxisY)).VisibleInPanesSerializable = UiText.acP();
            distributionChart.Diagram = xyDiagram1;
            ((XRControl)distributionChart).Location = new Point(0x11, 0x21);
            ((XRControl)distributionChart).Name = UiText.acp();
            sideBySideBarSeriesLabel1.LineVisible = true;
            series1.Label = sideBySideBarSeriesLabel1;
            series1.Name = UiText.acQ();
            sideBySideBarSeriesLabel2.LineVisible = true;
            series2.Label = sideBySideBarSeriesLabel2;
            series2.Name = UiText.acq();
            distributionChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] { series1, series2 };
            sideBySideBarSeriesLabel3.LineVisible = true;
            distributionChart.SeriesTemplate.Label = sideBySideBarSeriesLabel3;
            ((XRControl)distributionChart).Size = new Size(0x363, 200);

            ((XRControl)this.matchRateTitleLabel).Font = new Font(UiText.Gn(), 9.75F, FontStyle.Bold);
            ((XRControl)this.matchRateTitleLabel).Location = new Point(8, 0xaf);
            ((XRControl)this.matchRateTitleLabel).Name = UiText.GT();
            ((XRControl)this.matchRateTitleLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)this.matchRateTitleLabel).Size = new Size(0x2c4, 0x11);
            ((XRControl)this.matchRateTitleLabel).StylePriority.UseFont = false;
            ((XRControl)this.matchRateTitleLabel).Text = UiText.acR();

            ((XRControl)this.summaryLabel).Location = new Point(8, 0x8e);
            ((XRControl)this.summaryLabel).Name = UiText.acr();
            ((XRControl)this.summaryLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)this.summaryLabel).Size = new Size(0x3c7, 0x11);
            ((XRControl)this.summaryLabel).Text = UiText.cl();

            ((XRControl)matchRateChart).BorderColor = System.Drawing.SystemColors.ControlText;
            ((XRControl)matchRateChart).Borders = DevExpress.XtraPrinting.BorderSide.None;
            xyDiagram2.AxisX.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(xyDiagram2.AxisX)).VisibleInPanesSerializable = UiText.acP();
            xyDiagram2.AxisY.Range.SideMarginsEnabled = true;
            ((DevExpress.XtraCharts.Axis2D)(xyDiagram2.AxisY)).VisibleInPanesSerializable = UiText.acP();
            xyDiagram2.PaneLayoutDirection = DevExpress.XtraCharts.PaneLayoutDirection.Horizontal;
            xyDiagram2.Rotated = true;
            matchRateChart.Diagram = xyDiagram2;
            matchRateChart.Legend.Visible = false;
            ((XRControl)matchRateChart).Location = new Point(8, 0xd0);
            ((XRControl)matchRateChart).Name = UiText.acS();
            series3.ArgumentScaleType = DevExpress.XtraCharts.ScaleType.Numerical;
            sideBySideBarSeriesLabel4.LineVisible = true;
            sideBySideBarSeriesLabel4.Visible = false;
            series3.Label = sideBySideBarSeriesLabel4;
            series3.Name = UiText.acQ();
            series3.ShowInLegend = false;
            series3.ValueDataMembersSerializable = UiText.acs();
            matchRateChart.SeriesSerializable = new DevExpress.XtraCharts.Series[] { series3 };
            sideBySideBarSeriesLabel5.LineVisible = true;
            matchRateChart.SeriesTemplate.Label = sideBySideBarSeriesLabel5;
            ((XRControl)matchRateChart).Size = new Size(0x1db, 0x5c);

            ((XRControl)contactLabel).Font = new Font(UiText.Gn(), 9.75F);
            ((XRControl)contactLabel).ForeColor = System.Drawing.Color.Blue;
            ((XRControl)contactLabel).Location = new Point(0, 0x43);
            ((XRControl)contactLabel).Name = UiText.acT();
            ((XRControl)contactLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)contactLabel).Size = new Size(0xaf, 0x19);
            ((XRControl)contactLabel).StylePriority.UseFont = false;
            ((XRControl)contactLabel).StylePriority.UseForeColor = false;
            ((XRControl)contactLabel).Text = UiText.act();

            ((XRControl)linkLabel).Font = new Font(UiText.Gn(), 9.75F, FontStyle.Underline);
            ((XRControl)linkLabel).ForeColor = System.Drawing.Color.Blue;
            ((XRControl)linkLabel).Location = new Point(0, 0x21);
            ((XRControl)linkLabel).Name = UiText.GU();
            ((XRControl)linkLabel).NavigateUrl = UiText.acU();
            ((XRControl)linkLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)linkLabel).Size = new Size(0x8e, 0x19);
            ((XRControl)linkLabel).StylePriority.UseFont = false;
            ((XRControl)linkLabel).StylePriority.UseForeColor = false;
            ((XRControl)linkLabel).Text = UiText.acU();

            ((XRControl)titleLabel).Font = new Font(UiText.Gn(), 16F, FontStyle.Bold);
            ((XRControl)titleLabel).Location = new Point(0x10b, 0x53);
            ((XRControl)titleLabel).Name = UiText.Gu();
            ((XRControl)titleLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)titleLabel).Size = new Size(0xd9, 0x19);
            ((XRControl)titleLabel).StylePriority.UseFont = false;
            ((XRControl)titleLabel).Text = UiText.acu();

            ((XRControl)bottomLine).Location = new Point(0, 0x7d);
            ((XRControl)bottomLine).Name = UiText.acV();
            ((XRControl)bottomLine).Size = new Size(992, 2);

            ((XRControl)topLine).Location = new Point(0, 0x75);
            ((XRControl)topLine).Name = UiText.Gs();
            ((XRControl)topLine).Size = new Size(992, 2);

            ((XRControl)this.headerLabel).Font = new Font(UiText.Gn(), 9.75F, FontStyle.Bold);
            ((XRControl)this.headerLabel).Location = new Point(0, 0);
            ((XRControl)this.headerLabel).Name = UiText.acv();
            ((XRControl)this.headerLabel).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)this.headerLabel).Size = new Size(0xd0, 0x19);
            ((XRControl)this.headerLabel).StylePriority.UseFont = false;
            ((XRControl)this.headerLabel).Text = UiText.acv();

            logoPictureBox.Image = ((Image)(resources.GetObject(UiText.acW())));
            ((XRControl)logoPictureBox).Location = new Point(700, 0);
            ((XRControl)logoPictureBox).Name = UiText.acw();
            ((XRControl)logoPictureBox).Size = new Size(0x125, 60);
            logoPictureBox.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;

            ((XRControl)pageFooterBand).Controls.AddRange(new XRControl[] { pageNumberInfo, dateInfo });
            ((XRControl)pageFooterBand).Height = 30;
            ((XRControl)pageFooterBand).Name = UiText.Gv();
            ((XRControl)pageFooterBand).Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100);
            ((XRControl)pageFooterBand).TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            ((XRControl)pageNumberInfo).Font = new Font(UiText.Gn(), 9.75F);
            ((XRControl)pageNumberInfo).Location = new Point(0x279, 0);
            ((XRControl)pageNumberInfo).Name = UiText.acX();
            ((XRControl)pageNumberInfo).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            ((XRControl)pageNumberInfo).Size = new Size(100, 0x19);
            ((XRControl)pageNumberInfo).StylePriority.UseFont = false;
            ((XRControl)dateInfo).Font = new Font(UiText.Gn(), 9.75F);
            ((XRControl)dateInfo).Location = new Point(0x1d3, 0);
            ((XRControl)dateInfo).Name = UiText.acx();
            ((XRControl)dateInfo).Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100);
            dateInfo.PageInfo = DevExpress.XtraPrinting.PageInfo.DateTime;
            ((XRControl)dateInfo).Size = new Size(0x8e, 0x19);
            ((XRControl)dateInfo).StylePriority.UseFont = false;
            ((XRControl)reportHeaderBand).Controls.AddRange(new XRControl[] { chartPanel, subreport, matchRateChart, this.matchRateTitleLabel, this.summaryLabel, logoPictureBox, contactLabel, linkLabel, titleLabel, bottomLine, topLine, this.headerLabel });
            ((XRControl)reportHeaderBand).Height = 0x253;
            ((XRControl)reportHeaderBand).Name = UiText.acY();
            ((XRControl)chartPanel).Controls.AddRange(new XRControl[] { distributionChart, this.distributionTitleLabel });
            ((XRControl)chartPanel).Location = new Point(0, 0x156);
            ((XRControl)chartPanel).Name = UiText.acy();
            ((XRControl)chartPanel).Size = new Size(0x3cf, 0xf2);
            ((XRControl)subreport).Location = new Point(0, 0x134);
            ((XRControl)subreport).Name = UiText.acZ();
            subreport.ReportSource = matchReport;
            ((XRControl)subreport).Size = new Size(1000, 0x19);
            Band[] bands = new Band[4];
            bands[0] = detailBand;
            bands[1] = pageHeaderBand;
            bands[2] = pageFooterBand;
            bands[3] = reportHeaderBand;
            base.Bands.AddRange(bands);
            base.Font = new Font(UiText.Gn(), 9.75F);
            base.Landscape = true;
            base.Margins = new Margins(50, 50, 50, 50);
            base.PageHeight = 850;
            base.PageWidth = 1100;
            base.Version = UiText.Gx();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(distributionChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xyDiagram2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(sideBySideBarSeriesLabel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(matchRateChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(matchReport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// The summary text comes from reportData.B(), the rate chart from reportData.A() and the
        /// distribution chart from reportData.b(); each chart's series are cleared first, so a
        /// second call redraws rather than appends.
        /// </summary>
        public void RefreshContent()
        {
            ((XRControl)this.summaryLabel).Text = reportData.B();
            this.FillRateChart(reportData.A());
            this.FillDistributionChart();
        }

        /// <summary>
        /// Adds two single-point bars: a fixed 1.0 as the full-scale reference, then the rate
        /// rounded to two places. Percent formatting shows them as, for a rate of 0.8765, 100% and
        /// 88%.
        /// </summary>
        private void FillRateChart(double rate)
        {
            DevExpress.XtraCharts.Palette palette = new DevExpress.XtraCharts.Palette(UiText.acz());
            ((System.Collections.CollectionBase)(matchRateChart.Series)).Clear();
            palette.Add(System.Drawing.Color.Blue);
            palette.Add(System.Drawing.Color.Yellow);
            DevExpress.XtraCharts.Series series = this.A(UiText.BQ(), false);
            ((DevExpress.XtraCharts.SeriesBase)(series)).PointOptions.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            this.AddPoint(series, UiText.aDA(), 1.0);
            matchRateChart.Series.Add(series);
            series = this.A(UiText.BQ(), false);
            ((DevExpress.XtraCharts.SeriesBase)(series)).PointOptions.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            this.AddPoint(series, UiText.aDa(), Math.Round(rate, 2));
            matchRateChart.Series.Add(series);
            UsePalette(matchRateChart, palette);
        }

        private void FillDistributionChart()
        {
            DevExpress.XtraCharts.Palette palette = new DevExpress.XtraCharts.Palette(UiText.acz());
            palette.Add(System.Drawing.Color.Blue);
            palette.Add(System.Drawing.Color.Yellow);
            palette.Add(System.Drawing.Color.Red);
            palette.Add(System.Drawing.Color.Green);
            palette.Add(System.Drawing.Color.Brown);
            palette.Add(System.Drawing.Color.Black);
            palette.Add(System.Drawing.Color.Gray);
            palette.Add(System.Drawing.Color.Orange);
            palette.Add(System.Drawing.Color.Orchid);
            palette.Add(System.Drawing.Color.Magenta);
            ((System.Collections.CollectionBase)(distributionChart.Series)).Clear();
            bool hasValues = false;
            // Entries are skipped only while no positive count has been seen, and each skipped
            // entry drops the palette's first colour so colours keep following positions. With
            // counts 0, 0, 5, 0 the first two are skipped, blue and yellow go, 5 gets red, and the
            // trailing 0 still gets green because hasValues never turns back to false.
            for (int j = 0; j < reportData.b().A(); j++)
            {
                App.Core.PriceEntry entry = reportData.b().A(j);
                if (!hasValues)
                {
                    hasValues = entry.A() > 0;
                }
                if (hasValues)
                {
                    // One series per entry, named by entry.B() and listed in the legend, with a
                    // single bar whose argument is that same text and whose value is entry.A().
                    DevExpress.XtraCharts.Series series = this.A(entry.B(), true);
                    this.AddPoint(series, entry.B(), (double)entry.A());
                    distributionChart.Series.Add(series);
                }
                else if (((System.Collections.CollectionBase)(palette)).Count > 0)
                {
                    ((System.Collections.CollectionBase)(palette)).RemoveAt(0);
                }
            }
            UsePalette(distributionChart, palette);
        }

        /// <summary>
        /// The palette must be registered before PaletteName points to it; naming an unregistered
        /// palette would not find it. A later refresh finds the name already registered.
        /// </summary>
        private static void UsePalette(XRChart chart, DevExpress.XtraCharts.Palette palette)
        {
            if (Array.IndexOf(chart.PaletteRepository.PaletteNames, palette.Name) < 0)
                chart.PaletteRepository.RegisterPalette(palette);
            chart.PaletteName = palette.Name;
        }

        /// <summary>
        /// The label serves as the point's argument, with value as its only value.
        /// </summary>
        private void AddPoint(DevExpress.XtraCharts.Series series, string label, double value)
        {
            string argument = label;
            DevExpress.XtraCharts.SeriesPoint point = new DevExpress.XtraCharts.SeriesPoint(argument, new double[] { value });
            series.Points.Add(point);
        }

        /// <summary>
        /// A new bar series named name, its points labelled; showInLegend puts it in the chart's
        /// legend (the distribution chart names each range there).
        /// </summary>
        private DevExpress.XtraCharts.Series A(string name, bool showInLegend)
        {
            DevExpress.XtraCharts.Series series = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.SideBySideBarSeriesLabel label = new DevExpress.XtraCharts.SideBySideBarSeriesLabel();
            label.LineVisible = true;
            series.Label = label;
            series.Name = name;
            series.ShowInLegend = showInLegend;
            return series;
        }
    }
}
