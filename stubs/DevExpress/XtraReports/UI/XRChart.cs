// Stand-in for part of the DevExpress WinForms suite: a chart inside a report, holding its series and points and writing them as text.
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.XtraCharts;

namespace DevExpress.XtraReports.UI
{
    /// <summary>Holds diagram, series and palette as set; writes one line per point.</summary>
    public class XRChart : XRControl, ISupportInitialize
    {
        public XRChart()
        {
            Series = new SeriesCollection();
            SeriesTemplate = new SeriesBase();
            Legend = new Legend();
            PaletteRepository = new PaletteRepository();
        }

        public Diagram Diagram { get; set; }
        public SeriesCollection Series { get; private set; }
        public SeriesBase SeriesTemplate { get; private set; }
        public Legend Legend { get; private set; }
        public PaletteRepository PaletteRepository { get; private set; }
        public string PaletteName { get; set; }

        /// <summary>Replaces the series with the given ones.</summary>
        public Series[] SeriesSerializable
        {
            get { return Series.Cast<Series>().ToArray(); }
            set
            {
                Series.Clear();
                Series.AddRange(value);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal override bool IsBlock
        {
            get { return true; }
        }

        internal override void RenderBlock(List<string> lines, int indent)
        {
            string pad = new string(' ', indent);
            foreach (Series series in Series)
            {
                foreach (SeriesPoint point in series.Points)
                {
                    string values = string.Join(", ", point.Values.Select(v => series.PointOptions.ValueNumericOptions.FormatValue(v)));
                    string argument = System.Convert.ToString(point.Argument, CultureInfo.CurrentCulture);
                    lines.Add(pad + (string.IsNullOrEmpty(series.Name) ? "" : series.Name + ": ") + argument + " = " + values);
                }
            }
        }
    }
}
