// Stand-in for part of the DevExpress WinForms suite: the small enumerations the editors' settings use.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

    public enum ProgressKind { Horizontal, Vertical }

    public enum DateEditCalendarViewType { MonthInfo, YearInfo, YearsInfo }

    public enum TextEditStyles { Standard, HideTextEditor, DisableTextEditor }

    public enum CheckStyles { Standard, Radio }
}
