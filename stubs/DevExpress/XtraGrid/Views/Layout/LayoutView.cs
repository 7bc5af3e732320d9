// Stand-in for part of the DevExpress WinForms suite: the card-layout view of a grid control,
// shown here as rows like the table view.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Layout
{
    public class LayoutView : ColumnView
    {
    }
}
