using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Matching
{
    /// <summary>
    /// Grid setup shared by every screen: binding a GridDataSource, fitting and formatting
    /// columns, editors for check and score columns, and the SizeChanged handlers that keep the
    /// columns filling the grid.
    /// </summary>
    public static class GridHelper
    {
        /// <summary>
        /// Called with the option column whenever one of its cells changes.
        /// </summary>
        public delegate void ColumnCallback(GridColumn column);

        /// <summary>
        /// Width, visibility, position, sort and group of one column, kept by field name while a
        /// grid is rebuilt.
        /// </summary>
        public class ColumnState
        {
            public string FieldName;
            public int Width;
            public bool Visible;
            public int VisibleIndex;
            public DevExpress.Data.ColumnSortOrder SortOrder;
            public int GroupIndex;
        }

        /// <summary>
        /// Columns made editable with MakeEditable, so DisableEditing leaves them editable in
        /// whichever order the two are called.
        /// </summary>
        private static readonly ConditionalWeakTable<GridColumn, object> editableColumns = new ConditionalWeakTable<GridColumn, object>();

        /// <summary>
        /// The last check cell changed in each view, the start of a shift-click range.
        /// </summary>
        private static readonly ConditionalWeakTable<GridView, CheckAnchor> checkAnchors = new ConditionalWeakTable<GridView, CheckAnchor>();

        private class CheckAnchor
        {
            public int Row = -1;
            public bool Filling;
        }

        /// <summary>
        /// Rows measured by best fit; larger tables are measured on their first rows only.
        /// </summary>
        private const int MeasuredRows = 100;
        private const int CellPadding = 16;
        private const int CheckColumnWidth = 50;

        #region binding

        /// <summary>
        /// Binds the grid to a new source with a fresh set of columns.
        /// </summary>
        public static void Bind(GridControl grid, global::App.Index.GridDataSource source)
        {
            GridView view = grid.MainView as GridView;
            if (view != null)
            {
                view.Columns.Clear();
            }
            grid.DataSource = source;
            if (view != null && view.Columns.Count == 0)
            {
                view.PopulateColumns();
            }
        }

        public static void BindDataSource(GridControl grid, global::App.Index.GridDataSource source)
        {
            Bind(grid, source);
        }

        /// <summary>
        /// Binds the formatted-data grid to a rebuilt source and gives its columns their editors.
        /// </summary>
        public static void CustomizeDataGridview(GridControl grid, global::App.Index.GridDataSource source)
        {
            Bind(grid, source);
            GridView view = grid.MainView as GridView;
            if (view != null)
            {
                CheckColumns(view);
            }
        }

        /// <summary>
        /// Binds the grid to a new source but keeps the user's column widths, order, sorting,
        /// focused row and scroll position.
        /// </summary>
        public static void BindPreserving(GridControl grid, global::App.Index.GridDataSource source)
        {
            GridView view = grid.MainView as GridView;
            if (view == null || view.Columns.Count == 0)
            {
                Bind(grid, source);
                return;
            }
            List<ColumnState> states = SaveColumnStates(view);
            int focusedRow = view.FocusedRowHandle;
            int topRow = view.TopRowIndex;
            Bind(grid, source);
            RestoreColumnStates(view, states);
            if (view.IsValidRowHandle(focusedRow))
            {
                view.FocusedRowHandle = focusedRow;
                view.TopRowIndex = topRow;
            }
        }

        #endregion

        #region column states

        public static List<ColumnState> SaveColumnStates(GridView view)
        {
            List<ColumnState> states = new List<ColumnState>();
            foreach (GridColumn column in view.Columns)
            {
                ColumnState state = new ColumnState();
                state.FieldName = column.FieldName;
                state.Width = column.Width;
                state.Visible = column.Visible;
                state.VisibleIndex = column.VisibleIndex;
                state.SortOrder = column.SortOrder;
                state.GroupIndex = column.GroupIndex;
                states.Add(state);
            }
            return states;
        }

        /// <summary>
        /// Puts saved states back on the columns of the same field name; columns that were not
        /// saved keep their current state.
        /// </summary>
        public static void RestoreColumnStates(GridView view, List<ColumnState> states)
        {
            view.BeginUpdate();
            foreach (ColumnState state in states)
            {
                GridColumn column = view.Columns.ColumnByFieldName(state.FieldName);
                if (column == null)
                {
                    continue;
                }
                column.Width = state.Width;
                column.Visible = state.Visible;
                if (state.Visible)
                {
                    column.VisibleIndex = state.VisibleIndex;
                }
                column.SortOrder = state.SortOrder;
                column.GroupIndex = state.GroupIndex;
            }
            view.EndUpdate();
        }

        #endregion

        #region refresh

        public static void RefreshView(GridView view)
        {
            view.RefreshData();
        }

        public static void D(GridView view)
        {
            RefreshView(view);
        }

        /// <summary>
        /// Makes the columns match the bound source: a column for each new field, none for a field
        /// that is gone, and every caption as the source names it. Columns that stay keep their
        /// editors and widths.
        /// </summary>
        public static void RefreshColumns(GridView view)
        {
            PropertyDescriptorCollection fields = GetFields(view);
            if (fields == null)
            {
                return;
            }
            view.BeginUpdate();
            List<GridColumn> gone = new List<GridColumn>();
            foreach (GridColumn column in view.Columns)
            {
                if (fields.Find(column.FieldName, false) == null)
                {
                    gone.Add(column);
                }
            }
            foreach (GridColumn column in gone)
            {
                view.Columns.Remove(column);
            }
            for (int i = 0; i < fields.Count; i++)
            {
                GridColumn column = view.Columns.ColumnByFieldName(fields[i].Name);
                if (column == null)
                {
                    column = view.Columns.AddField(fields[i].Name);
                    column.Visible = true;
                }
                column.Caption = fields[i].DisplayName;
            }
            view.EndUpdate();
        }

        /// <summary>
        /// SizeChanged-style form for a grid control: refreshes the columns of its main view.
        /// </summary>
        public static void RefreshColumns(object sender, EventArgs e)
        {
            GridView view = MainView(sender);
            if (view != null)
            {
                RefreshColumns(view);
            }
        }

        /// <summary>
        /// Takes the caption of one column again from the bound source and repaints it.
        /// </summary>
        public static void RefreshColumn(GridView view, int index)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            PropertyDescriptorCollection fields = GetFields(view);
            PropertyDescriptor field = fields == null ? null : fields.Find(column.FieldName, false);
            if (field != null)
            {
                column.Caption = field.DisplayName;
            }
            view.LayoutChanged();
        }

        #endregion

        #region sizing

        public static void BestFitColumns(GridView view)
        {
            view.BestFitColumns();
        }

        /// <summary>
        /// Widens the visible columns in proportion so together they fill the grid; columns that
        /// already overflow the grid keep their widths and the grid scrolls.
        /// </summary>
        public static void ScaleColumns(GridView view)
        {
            if (view.GridControl == null)
            {
                return;
            }
            List<GridColumn> shown = new List<GridColumn>();
            int total = 0;
            foreach (GridColumn column in view.Columns)
            {
                if (column.Visible)
                {
                    shown.Add(column);
                    total += column.Width;
                }
            }
            // The row indicator and the vertical scroll bar take part of the client width.
            int available = view.GridControl.ClientSize.Width - SystemInformation.VerticalScrollBarWidth - 20;
            if (shown.Count == 0 || total <= 0 || total >= available)
            {
                return;
            }
            view.BeginUpdate();
            int used = 0;
            for (int i = 0; i < shown.Count; i++)
            {
                int width = i == shown.Count - 1 ? available - used : shown[i].Width * available / total;
                shown[i].Width = width;
                used += width;
            }
            view.EndUpdate();
        }

        /// <summary>
        /// Fits one column to its caption and to the text of its first rows.
        /// </summary>
        public static void Scale(GridView view, int index)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            Font font = view.Appearance.Row.Font ?? Control.DefaultFont;
            Font headerFont = column.AppearanceHeader.Font ?? font;
            int width = TextRenderer.MeasureText(column.GetCaption() ?? string.Empty, headerFont).Width;
            int rows = Math.Min(view.RowCount, MeasuredRows);
            for (int row = 0; row < rows; row++)
            {
                object value = view.GetRowCellValue(row, column);
                string text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);
                width = Math.Max(width, TextRenderer.MeasureText(text, font).Width);
            }
            column.Width = width + CellPadding;
        }

        /// <summary>
        /// SizeChanged handler for a grid control: its columns keep filling the grid.
        /// </summary>
        public static void AutoSizeColumns(object sender, EventArgs e)
        {
            GridView view = MainView(sender);
            if (view != null)
            {
                ScaleColumns(view);
            }
        }

        public static void GridSizeChanged(object sender, EventArgs e)
        {
            AutoSizeColumns(sender, e);
        }

        public static void resize_control(object sender, EventArgs e)
        {
            AutoSizeColumns(sender, e);
        }

        /// <summary>
        /// Check columns get the narrow width of their box and header; the other columns then
        /// share the rest of the grid.
        /// </summary>
        public static void SetCheckSupportResizeColumns(GridView view)
        {
            CheckColumns(view);
            foreach (GridColumn column in view.Columns)
            {
                if (column.ColumnEdit is RepositoryItemCheckEdit)
                {
                    Font headerFont = column.AppearanceHeader.Font ?? Control.DefaultFont;
                    column.Width = Math.Max(CheckColumnWidth, TextRenderer.MeasureText(column.GetCaption() ?? string.Empty, headerFont).Width + CellPadding);
                }
            }
            ScaleColumns(view);
        }

        /// <summary>
        /// Freezes the columns up to and including the given index at the left edge.
        /// </summary>
        public static void FixColumnsUpTo(GridView view, int index)
        {
            for (int i = 0; i <= index && i < view.Columns.Count; i++)
            {
                view.Columns[i].Fixed = FixedStyle.Left;
            }
        }

        #endregion

        #region editing

        public static void MakeEditable(GridView view, int index)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            editableColumns.Remove(column);
            editableColumns.Add(column, null);
            column.OptionsColumn.AllowEdit = true;
            column.OptionsColumn.ReadOnly = false;
        }

        /// <summary>
        /// Every column not made editable with MakeEditable becomes read-only.
        /// </summary>
        public static void DisableEditing(GridView view)
        {
            object mark;
            foreach (GridColumn column in view.Columns)
            {
                if (!editableColumns.TryGetValue(column, out mark))
                {
                    column.OptionsColumn.AllowEdit = false;
                }
            }
        }

        public static void SetColumnReadOnly(GridView view, int index)
        {
            view.Columns[index].OptionsColumn.ReadOnly = true;
        }

        /// <summary>
        /// A column whose values are true/false gets a check box editor; other columns keep theirs.
        /// </summary>
        public static void ConfigureColumn(GridView view, int index)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            if (column.ColumnEdit == null && ColumnType(view, column) == typeof(bool))
            {
                column.ColumnEdit = AddCheckEditor(view);
            }
        }

        /// <summary>
        /// Gives every true/false column its check box editor.
        /// </summary>
        public static void CheckColumns(GridView view)
        {
            for (int i = 0; i < view.Columns.Count; i++)
            {
                ConfigureColumn(view, i);
            }
        }

        /// <summary>
        /// Makes the column an option column: a check box editor named by the key, and the
        /// callback runs with the column after each change of one of its cells.
        /// </summary>
        public static void SetScaledOption(GridView view, int index, string key, ColumnCallback callback)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            RepositoryItemCheckEdit editor = column.ColumnEdit as RepositoryItemCheckEdit;
            if (editor == null)
            {
                editor = AddCheckEditor(view);
                column.ColumnEdit = editor;
            }
            editor.Name = key;
            view.CellValueChanged += delegate(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
            {
                if (e.Column == column)
                {
                    callback(column);
                }
            };
        }

        /// <summary>
        /// Shift-clicking a check box sets every row from the previously changed check cell of the
        /// same column to the clicked one to the same value.
        /// </summary>
        public static void SetConsequentiveCheckSupport(GridView view)
        {
            CheckColumns(view);
            CheckAnchor anchor = checkAnchors.GetOrCreateValue(view);
            view.CellValueChanged += delegate(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
            {
                if (anchor.Filling || !(e.Column.ColumnEdit is RepositoryItemCheckEdit))
                {
                    return;
                }
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift && anchor.Row >= 0 && anchor.Row != e.RowHandle)
                {
                    anchor.Filling = true;
                    int first = Math.Min(anchor.Row, e.RowHandle);
                    int last = Math.Max(anchor.Row, e.RowHandle);
                    for (int row = first; row <= last; row++)
                    {
                        if (row != e.RowHandle && view.IsDataRow(row))
                        {
                            view.SetRowCellValue(row, e.Column, e.Value);
                        }
                    }
                    anchor.Filling = false;
                    view.RefreshData();
                }
                anchor.Row = e.RowHandle;
            };
        }

        #endregion

        #region formatting

        /// <summary>
        /// Number columns get the number format; check columns their editor.
        /// </summary>
        public static void FormatColumns(GridView view)
        {
            for (int i = 0; i < view.Columns.Count; i++)
            {
                Type type = ColumnType(view, view.Columns[i]);
                if (type == typeof(int) || type == typeof(long) || type == typeof(short) || type == typeof(float)
                    || type == typeof(double) || type == typeof(decimal))
                {
                    FormatNumericColumn(view, i);
                }
                else
                {
                    ConfigureColumn(view, i);
                }
            }
        }

        /// <summary>
        /// Shows the column's values as numbers with thousands separators and no trailing zeros.
        /// </summary>
        public static void FormatNumericColumn(GridView view, int index)
        {
            if (index < 0 || index >= view.Columns.Count)
            {
                return;
            }
            GridColumn column = view.Columns[index];
            RepositoryItemTextEdit editor = new RepositoryItemTextEdit();
            editor.DisplayFormat.FormatType = FormatType.Numeric;
            // Numeric .NET format string (GridHelper.FormatNumericColumn).
            editor.DisplayFormat.FormatString = "#,##0.##";
            view.GridControl.RepositoryItems.Add(editor);
            column.ColumnEdit = editor;
            column.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
        }

        /// <summary>
        /// Shows a score column (0 to 100) as a bar. The title, when given, becomes the column's
        /// tooltip and is written on the bar when showTitle is set.
        /// </summary>
        public static RepositoryItemProgressBar AddProgressBar(GridView view, int index)
        {
            RepositoryItemProgressBar bar = new RepositoryItemProgressBar();
            bar.Minimum = 0;
            bar.Maximum = 100;
            view.GridControl.RepositoryItems.Add(bar);
            view.Columns[index].ColumnEdit = bar;
            return bar;
        }

        public static RepositoryItemProgressBar AddProgressBar(GridView view, int index, string title, Color startColor, Color endColor, bool showTitle, bool percentView)
        {
            RepositoryItemProgressBar bar = AddProgressBar(view, index);
            bar.StartColor = startColor;
            bar.EndColor = endColor;
            bar.ShowTitle = showTitle;
            bar.PercentView = percentView;
            view.Columns[index].ToolTip = title;
            return bar;
        }

        /// <summary>
        /// Paints a header in its own colours: AppearanceHeader.BackColor to BackColor2, caption in
        /// ForeColor. Headers without a back colour keep the default look.
        /// </summary>
        public static void DrawColumnHeader(object sender, DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventArgs e)
        {
            if (e.Column == null || e.Column.AppearanceHeader.BackColor.IsEmpty)
            {
                return;
            }
            AppearanceObject header = e.Column.AppearanceHeader;
            Color second = header.BackColor2.IsEmpty ? header.BackColor : header.BackColor2;
            Rectangle bounds = e.Bounds;
            ControlPaint.DrawBorder3D(e.Graphics, bounds);
            bounds.Inflate(-1, -1);
            Brush brush = e.Cache.GetGradientBrush(bounds, header.BackColor, second, header.GradientMode);
            e.Graphics.FillRectangle(brush, bounds);
            header.DrawString(e.Cache, e.Info.Caption, e.Info.CaptionRect);
            e.Handled = true;
        }

        /// <summary>
        /// The font of the view's rows.
        /// </summary>
        public static void A(GridView view, Font font)
        {
            view.Appearance.Row.Font = font;
        }

        public static void a(GridView view, int index, bool visible)
        {
            MakeColumnVisible(view, index, visible);
        }

        public static void MakeColumnVisible(GridView view, int index, bool visible)
        {
            view.Columns[index].Visible = visible;
        }

        /// <summary>
        /// Turns a column into a row header: frozen at the left, read-only and drawn like a header.
        /// </summary>
        public static void ChangeColumToHeader(GridView view, int index)
        {
            GridColumn column = view.Columns[index];
            column.Fixed = FixedStyle.Left;
            column.OptionsColumn.AllowEdit = false;
            column.AppearanceCell.BackColor = SystemColors.Control;
            column.AppearanceCell.Font = new Font(view.Appearance.Row.Font ?? Control.DefaultFont, FontStyle.Bold);
        }

        /// <summary>
        /// The user can no longer move columns around or hide them by dragging.
        /// </summary>
        public static void disableColumnChoose(GridView view)
        {
            view.OptionsCustomization.AllowColumnMoving = false;
        }

        /// <summary>
        /// Option grids of the format page: no group panel, no grouping, check box editors.
        /// </summary>
        public static void CustomizeDataFormatter(GridView view)
        {
            view.OptionsView.ShowGroupPanel = false;
            view.OptionsCustomization.AllowGroup = false;
            CheckColumns(view);
        }

        /// <summary>
        /// After the formatted grid was rebuilt: the option-grid setup, then widths fitted to the
        /// data and to the grid.
        /// </summary>
        public static void FormatDataGridviewAfteritsCreated(GridView view)
        {
            CustomizeDataFormatter(view);
            view.BestFitColumns();
            ScaleColumns(view);
        }

        /// <summary>
        /// The word list grid: check box editors and widths fitted to the data.
        /// </summary>
        public static void FormatGrid(GridView view)
        {
            view.OptionsView.ShowGroupPanel = false;
            CheckColumns(view);
            view.BestFitColumns();
        }

        /// <summary>
        /// Picker lists: no group panel, check box editors, widths fitted to the data.
        /// </summary>
        public static void SetupView(GridView view)
        {
            view.OptionsView.ShowGroupPanel = false;
            CheckColumns(view);
            view.BestFitColumns();
        }

        /// <summary>
        /// Shows the visible columns in the order of the source's fields.
        /// </summary>
        public static void OrderColumns(GridView view)
        {
            view.BeginUpdate();
            int position = 0;
            for (int i = 0; i < view.Columns.Count; i++)
            {
                if (view.Columns[i].Visible)
                {
                    view.Columns[i].VisibleIndex = position++;
                }
            }
            view.EndUpdate();
        }

        #endregion

        #region helpers

        private static GridView MainView(object sender)
        {
            GridControl grid = sender as GridControl;
            return grid == null ? null : grid.MainView as GridView;
        }

        private static PropertyDescriptorCollection GetFields(GridView view)
        {
            if (view.GridControl == null)
            {
                return null;
            }
            ITypedList typed = view.GridControl.DataSource as ITypedList;
            return typed == null ? null : typed.GetItemProperties(null);
        }

        /// <summary>
        /// The type the source gives for the column, else the type of its first value.
        /// </summary>
        private static Type ColumnType(GridView view, GridColumn column)
        {
            PropertyDescriptorCollection fields = GetFields(view);
            PropertyDescriptor field = fields == null ? null : fields.Find(column.FieldName, false);
            if (field != null && field.PropertyType != typeof(object))
            {
                return field.PropertyType;
            }
            if (view.RowCount > 0)
            {
                object value = view.GetRowCellValue(0, column);
                if (value != null && value != DBNull.Value)
                {
                    return value.GetType();
                }
            }
            return typeof(object);
        }

        private static RepositoryItemCheckEdit AddCheckEditor(GridView view)
        {
            RepositoryItemCheckEdit editor = new RepositoryItemCheckEdit();
            if (view.GridControl != null)
            {
                view.GridControl.RepositoryItems.Add(editor);
            }
            return editor;
        }

        #endregion
    }
}
