// Stand-in for part of the DevExpress WinForms suite: the option groups of a column view.
using System;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Base of the option groups: tells the owning view when a setting changes.</summary>
    public abstract class ViewOptionsBase
    {
        internal Action Changed;

        protected void Set<T>(ref T field, T value)
        {
            if (Equals(field, value)) return;
            field = value;
            if (Changed != null) Changed();
        }
    }

    public class ColumnViewOptionsBehavior : ViewOptionsBase
    {
        private bool editable = true;

        public bool Editable { get { return editable; } set { Set(ref editable, value); } }
    }

    public class ColumnViewOptionsSelection : ViewOptionsBase
    {
        private bool multiSelect;
        private bool enableAppearanceFocusedRow = true;

        public bool MultiSelect { get { return multiSelect; } set { Set(ref multiSelect, value); } }
        public bool EnableAppearanceFocusedRow { get { return enableAppearanceFocusedRow; } set { Set(ref enableAppearanceFocusedRow, value); } }
    }

    public class ColumnViewOptionsView : ViewOptionsBase
    {
        private ShowFilterPanelMode showFilterPanelMode;

        public ShowFilterPanelMode ShowFilterPanelMode { get { return showFilterPanelMode; } set { Set(ref showFilterPanelMode, value); } }
    }

    public class ViewFilter
    {
        public event EventHandler Changed;

        internal void RaiseChanged()
        {
            EventHandler handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
