// Stand-in for part of the DevExpress WinForms suite: chart series and their points, held as set.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace DevExpress.XtraCharts
{
    public class NumericOptions
    {
        public NumericFormat Format { get; set; }
        public int Precision { get; set; }

        /// <summary>The value as these options write it.</summary>
        public string FormatValue(double value)
        {
            switch (Format)
            {
                case NumericFormat.Percent:
                    return value.ToString("P" + Precision, CultureInfo.CurrentCulture);
                case NumericFormat.Fixed:
                    return value.ToString("F" + Precision, CultureInfo.CurrentCulture);
                case NumericFormat.Number:
                    return value.ToString("N" + Precision, CultureInfo.CurrentCulture);
                case NumericFormat.Currency:
                    return value.ToString("C" + Precision, CultureInfo.CurrentCulture);
                case NumericFormat.Scientific:
                    return value.ToString("E" + Precision, CultureInfo.CurrentCulture);
                default:
                    return value.ToString(CultureInfo.CurrentCulture);
            }
        }
    }

    public class PointOptions
    {
        public PointOptions()
        {
            ValueNumericOptions = new NumericOptions();
        }

        public NumericOptions ValueNumericOptions { get; private set; }
    }

    public class SeriesLabelBase
    {
        public SeriesLabelBase()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
        public bool LineVisible { get; set; }
    }

    public class SideBySideBarSeriesLabel : SeriesLabelBase, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>One point: an argument and its values.</summary>
    public class SeriesPoint
    {
        public SeriesPoint(object argument, double[] values)
        {
            Argument = argument;
            Values = values ?? new double[0];
        }

        public object Argument { get; set; }
        public double[] Values { get; set; }
    }

    public class SeriesPointCollection : CollectionBase
    {
        public int Add(SeriesPoint point)
        {
            return InnerList.Add(point);
        }
    }

    /// <summary>Settings shared by series and by a chart's series template.</summary>
    public class SeriesBase
    {
        public SeriesBase()
        {
            PointOptions = new PointOptions();
            ShowInLegend = true;
        }

        public SeriesLabelBase Label { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public bool ShowInLegend { get; set; }
        public PointOptions PointOptions { get; private set; }

        /// <summary>The data members the values come from, as the serialized text the designer wrote.</summary>
        public string ValueDataMembersSerializable { get; set; }
    }

    public class Series : SeriesBase, ISupportInitialize
    {
        public Series()
        {
            Points = new SeriesPointCollection();
        }

        public string Name { get; set; }
        public SeriesPointCollection Points { get; private set; }

        /// <summary>
        /// BeginInit and EndInit are empty in this stub, which draws nothing. In DevExpress they
        /// bracket the designer's setup so that the series is not updated part way.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class SeriesCollection : CollectionBase
    {
        public int Add(Series series)
        {
            return InnerList.Add(series);
        }

        public void AddRange(Series[] series)
        {
            InnerList.AddRange(series);
        }
    }
}
