// Stand-in for part of the DevExpress WinForms suite: data-layer sort order and the selection-changed event of grid views.
using System;
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() : this(CollectionChangeAction.Refresh, int.MinValue)
        {
        }

        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow)
        {
            Action = action;
            ControllerRow = controllerRow;
        }

        public CollectionChangeAction Action { get; private set; }

        /// <summary>The row (handle) added to or removed from the selection; int.MinValue for a whole refresh.</summary>
        public int ControllerRow { get; private set; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}
