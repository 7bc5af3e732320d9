using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Columns;

namespace Matching
{
	/// <summary>
	/// The saved look of a source's grids: for each attached view (by view name) the columns'
	/// visibility, position and width and the view's filter. A state read from the project is
	/// put on a view when that view is attached, and at once on views already attached.
	/// </summary>
	public class GridStateStore
	{
		private enum StateColumn
		{
			View,
			Field,
			Visible,
			VisibleIndex,
			Width,
			Filter
		}

		private readonly List<ColumnGridView> views = new List<ColumnGridView>();
		private DataTable saved;

		public void Clear()
		{
			views.Clear();
		}

		public void Attach(ColumnGridView view)
		{
			if (view != null && !views.Contains(view))
			{
				views.Add(view);
				Apply(view);
			}
		}

		public DataTable ToTable()
		{
			DataTable table = NewTable();
			foreach (ColumnGridView view in views)
			{
				// One row without a field carries the view's filter.
				table.Rows.Add(view.Name, null, null, null, null, view.ActiveFilterString);
				foreach (GridColumn column in view.Columns)
				{
					table.Rows.Add(view.Name, column.FieldName, column.Visible, column.VisibleIndex, column.Width, null);
				}
			}
			// Views not attached this time keep the state read for them.
			if (saved != null)
			{
				foreach (DataRow row in saved.Rows)
				{
					if (FindView(row[StateColumn.View.ToString()] as string) == null)
					{
						table.ImportRow(row);
					}
				}
			}
			return table;
		}

		public void FromTable(DataTable table)
		{
			saved = table;
			foreach (ColumnGridView view in views)
			{
				Apply(view);
			}
		}

		private static DataTable NewTable()
		{
			DataTable table = new DataTable(typeof(GridStateStore).Name);
			table.Columns.Add(StateColumn.View.ToString(), typeof(string));
			table.Columns.Add(StateColumn.Field.ToString(), typeof(string));
			table.Columns.Add(StateColumn.Visible.ToString(), typeof(bool));
			table.Columns.Add(StateColumn.VisibleIndex.ToString(), typeof(int));
			table.Columns.Add(StateColumn.Width.ToString(), typeof(int));
			table.Columns.Add(StateColumn.Filter.ToString(), typeof(string));
			return table;
		}

		private ColumnGridView FindView(string name)
		{
			foreach (ColumnGridView view in views)
			{
				if (view.Name == name)
				{
					return view;
				}
			}
			return null;
		}

		private void Apply(ColumnGridView view)
		{
			if (saved == null || !saved.Columns.Contains(StateColumn.View.ToString()))
			{
				return;
			}
			foreach (DataRow row in saved.Rows)
			{
				if ((row[StateColumn.View.ToString()] as string) != view.Name)
				{
					continue;
				}
				string field = row[StateColumn.Field.ToString()] as string;
				if (field == null)
				{
					string filter = row[StateColumn.Filter.ToString()] as string;
					if (filter != null)
					{
						view.ActiveFilterString = filter;
					}
					continue;
				}
				GridColumn column = view.Columns.ColumnByFieldName(field);
				if (column == null)
				{
					continue;
				}
				if (row[StateColumn.Width.ToString()] is int)
				{
					column.Width = (int)row[StateColumn.Width.ToString()];
				}
				if (row[StateColumn.Visible.ToString()] is bool)
				{
					column.Visible = (bool)row[StateColumn.Visible.ToString()];
				}
				if (column.Visible && row[StateColumn.VisibleIndex.ToString()] is int)
				{
					column.VisibleIndex = (int)row[StateColumn.VisibleIndex.ToString()];
				}
			}
		}
	}
}
