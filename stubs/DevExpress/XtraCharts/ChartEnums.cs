// Stand-in for part of the DevExpress WinForms suite: the chart enumerations.
namespace DevExpress.XtraCharts
{
    public enum NumericFormat { General, Scientific, Fixed, Currency, Percent, Number }

    public enum ScaleType { Qualitative, Numerical, DateTime, Auto }

    public enum PaneLayoutDirection { Vertical, Horizontal }
}
