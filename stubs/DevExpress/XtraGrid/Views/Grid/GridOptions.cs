// Stand-in for part of the DevExpress WinForms suite: the option groups and appearances of a grid view.
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView : ColumnViewOptionsView
    {
        private bool showGroupPanel = true;
        private bool showIndicator = true;
        private bool columnAutoWidth = true;
        private bool showColumnHeaders = true;

        public bool ShowGroupPanel { get { return showGroupPanel; } set { Set(ref showGroupPanel, value); } }
        public bool ShowIndicator { get { return showIndicator; } set { Set(ref showIndicator, value); } }
        public bool ColumnAutoWidth { get { return columnAutoWidth; } set { Set(ref columnAutoWidth, value); } }
        public bool ShowColumnHeaders { get { return showColumnHeaders; } set { Set(ref showColumnHeaders, value); } }
    }

    public class GridOptionsCustomization : ViewOptionsBase
    {
        private bool allowColumnMoving = true;
        private bool allowFilter = true;
        private bool allowGroup = true;
        private bool allowSort = true;

        public bool AllowColumnMoving { get { return allowColumnMoving; } set { Set(ref allowColumnMoving, value); } }
        public bool AllowFilter { get { return allowFilter; } set { Set(ref allowFilter, value); } }
        public bool AllowGroup { get { return allowGroup; } set { Set(ref allowGroup, value); } }
        public bool AllowSort { get { return allowSort; } set { Set(ref allowSort, value); } }
    }

    /// <summary>Whether a saved layout, when restored, adds columns new in the data and drops columns gone from it.</summary>
    public class OptionsColumnLayout
    {
        public OptionsColumnLayout()
        {
            AddNewColumns = true;
            RemoveOldColumns = true;
        }

        public bool AddNewColumns { get; set; }
        public bool RemoveOldColumns { get; set; }
    }

    public class GridOptionsLayout
    {
        public GridOptionsLayout()
        {
            Columns = new OptionsColumnLayout();
        }

        public OptionsColumnLayout Columns { get; private set; }
    }

    public class GridOptionsNavigation
    {
        /// <summary>Whether a row the user adds gets the focus.</summary>
        public bool AutoFocusNewRow { get; set; }
    }

    /// <summary>
    /// This stub holds only the header panel and row appearances. DevExpress's GridView has many
    /// more, such as FocusedRow and EvenRow.
    /// </summary>
    public class GridViewAppearances
    {
        public GridViewAppearances()
        {
            HeaderPanel = new AppearanceObject();
            Row = new AppearanceObject();
        }

        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject Row { get; private set; }
    }
}
