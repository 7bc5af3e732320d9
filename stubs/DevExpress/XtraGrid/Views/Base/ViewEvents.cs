// Stand-in for part of the DevExpress WinForms suite: the event data and delegates of the grid views.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);

    /// <summary>A column of a view, for the events about one column.</summary>
    public class ColumnEventArgs : EventArgs
    {
        public ColumnEventArgs(GridColumn column)
        {
            Column = column;
        }

        public GridColumn Column { get; private set; }
    }

    /// <summary>A cell whose value is being changed (CellValueChanging) or was changed (CellValueChanged).</summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>The focus moving from one row handle to another.</summary>
    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int focusedRowHandle)
        {
            FocusedRowHandle = focusedRowHandle;
        }

        public int FocusedRowHandle { get; private set; }
    }

    /// <summary>A cell about to be painted: handlers change Appearance or DisplayText, or paint it
    /// themselves on Graphics/Cache and set Handled.</summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
            RowHandle = rowHandle;
            Column = column;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
        public bool Handled { get; set; }
    }

    public enum ScrollVisibility { Auto, Always, Never }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
}
