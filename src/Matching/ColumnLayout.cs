/*
 * Keeps a strip of check boxes in step with the columns of a linked ColumnGridView and records
 * which columns the user ticked. SetView and ColumnGridView.SetLayout point the two objects at
 * each other, and the view calls SyncColumns on every layout change. SyncColumns rebuilds the
 * boxes only when the offered fields or captions differ, and it keeps ticks by field name.
 * OnBoxChanged updates the selected set, recolours that column's header and raises
 * SelectionChanged.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace Matching
{
    /// <summary>
    /// Column chooser strip shown under a grid: one check box per offered column of its view. The
    /// checked columns are the selected ones; their headers are drawn in the selection colour and
    /// every change raises SelectionChanged. The offered columns are the absolute column indexes
    /// of the column list, or every column of the view when the list is null or empty.
    /// </summary>
    public class ColumnLayout : XtraUserControl
    {
        public delegate void SelectionChangedHandler();

        /// <summary>
        /// Derived from how many field names are selected: zero gives None, one gives Single, two
        /// or more give Multiple.
        /// </summary>
        public enum SelectionMode
        {
            None,
            Single,
            Multiple
        }

        public event SelectionChangedHandler SelectionChanged;

        private static readonly Color SelectedHeaderColor = Color.Blue;

        private readonly FlowLayoutPanel boxes;
        /// <summary>
        /// Field names of the checked columns. Entries stay here after their column stops being
        /// offered, so GetSelectionMode still counts them.
        /// </summary>
        private readonly HashSet<string> selected = new HashSet<string>();
        /// <summary>
        /// One "FieldName\ncaption" key per box now shown, which SyncColumns compares against to
        /// skip rebuilds.
        /// </summary>
        private readonly List<string> shownFields = new List<string>();
        private List<int> columns;
        private ColumnGridView view;
        /// <summary>
        /// Set while SyncColumns rebuilds, so a nested SyncColumns call or a box event arriving
        /// then does nothing.
        /// </summary>
        private bool syncing;

        public ColumnLayout()
        {
            boxes = new FlowLayoutPanel();
            boxes.Dock = DockStyle.Fill;
            boxes.AutoScroll = true;
            boxes.WrapContents = true;
            Controls.Add(boxes);
        }

        #region columns

        /// <summary>
        /// The list is stored as given, not copied. Later edits to it take effect only on the next
        /// SyncColumns.
        /// </summary>
        public void SetColumns(List<int> value)
        {
            columns = value;
            SyncColumns();
        }

        public List<int> DataSource
        {
            get { return columns; }
            set { SetColumns(value); }
        }

        public List<int> ColumnsMapper
        {
            get { return columns; }
            set { SetColumns(value); }
        }

        #endregion

        #region view

        public ColumnGridView GetView()
        {
            return view;
        }

        /// <summary>
        /// Shows the columns of the view (null for none); the view is pointed back at this layout.
        /// </summary>
        public void SetView(ColumnGridView value)
        {
            // Returning when nothing changes ends the back-and-forth with
            // ColumnGridView.SetLayout. Each side calls the other only while the link is not yet
            // mutual.
            if (view == value)
            {
                return;
            }
            ColumnGridView old = view;
            view = value;
            // The old view is unlinked before the new one is linked, so a view never keeps
            // pointing at a layout that has moved on.
            if (old != null && old.GetLayout() == this)
            {
                old.SetLayout(null);
            }
            if (view != null && view.GetLayout() != this)
            {
                view.SetLayout(this);
            }
            SyncColumns();
        }

        public ColumnGridView GridView
        {
            get { return view; }
            set { SetView(value); }
        }

        public ColumnGridView FilteredGridView
        {
            get { return view; }
            set { SetView(value); }
        }

        #endregion

        #region selection

        public SelectionMode GetSelectionMode()
        {
            if (selected.Count == 0)
            {
                return SelectionMode.None;
            }
            return selected.Count == 1 ? SelectionMode.Single : SelectionMode.Multiple;
        }

        private void OnBoxChanged(object sender, System.EventArgs e)
        {
            if (syncing)
            {
                return;
            }
            CheckBox box = (CheckBox)sender;
            GridColumn column = (GridColumn)box.Tag;
            if (box.Checked)
            {
                selected.Add(column.FieldName);
            }
            else
            {
                selected.Remove(column.FieldName);
            }
            MarkHeader(column);
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        private void MarkHeader(GridColumn column)
        {
            // Color.Empty leaves the header to its default colour.
            column.AppearanceHeader.ForeColor = selected.Contains(column.FieldName) ? SelectedHeaderColor : Color.Empty;
        }

        #endregion

        /// <summary>
        /// Rebuilds the check boxes when the offered columns of the view changed. The selection is
        /// kept by field name, so it survives the columns being cleared and bound again.
        /// </summary>
        internal void SyncColumns()
        {
            if (syncing)
            {
                return;
            }
            List<GridColumn> offered = OfferedColumns();
            List<string> fields = new List<string>();
            foreach (GridColumn column in offered)
            {
                // The caption is part of the key, so renaming a column rebuilds its box even when
                // the field is unchanged.
                fields.Add(column.FieldName + "\n" + column.GetCaption());
            }
            // Comparing by count and membership ignores order. For example, shown [A,B] and
            // offered [B,A] cause no rebuild.
            if (fields.Count == shownFields.Count && fields.TrueForAll(f => shownFields.Contains(f)))
            {
                return;
            }
            syncing = true;
            shownFields.Clear();
            shownFields.AddRange(fields);
            boxes.SuspendLayout();
            // The boxes are copied out before Clear so each one can still be disposed after it
            // leaves the panel.
            Control[] old = new Control[boxes.Controls.Count];
            boxes.Controls.CopyTo(old, 0);
            boxes.Controls.Clear();
            foreach (Control control in old)
            {
                control.Dispose();
            }
            foreach (GridColumn column in offered)
            {
                CheckBox box = new CheckBox();
                box.AutoSize = true;
                box.Text = column.GetCaption();
                box.Tag = column;
                // Checked is set before the handler is attached, so restoring a tick raises no
                // SelectionChanged.
                box.Checked = selected.Contains(column.FieldName);
                box.CheckedChanged += new System.EventHandler(OnBoxChanged);
                boxes.Controls.Add(box);
            }
            foreach (GridColumn column in offered)
            {
                MarkHeader(column);
            }
            boxes.ResumeLayout();
            syncing = false;
        }

        private List<GridColumn> OfferedColumns()
        {
            List<GridColumn> offered = new List<GridColumn>();
            if (view == null)
            {
                return offered;
            }
            if (columns == null || columns.Count == 0)
            {
                foreach (GridColumn column in view.Columns)
                {
                    offered.Add(column);
                }
            }
            else
            {
                foreach (int index in columns)
                {
                    // Indexes outside the view are skipped. For example, with 3 view columns, [0,
                    // 5] offers only column 0, and a repeated index offers its column twice.
                    if (index >= 0 && index < view.Columns.Count)
                    {
                        offered.Add(view.Columns[index]);
                    }
                }
            }
            return offered;
        }
    }
}
