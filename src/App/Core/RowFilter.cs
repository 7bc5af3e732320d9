using System.Collections.Generic;
using Matching;

namespace App.Core
{
	/// <summary>
	/// Some rows of a table, given by their indexes, as a table of their own: the columns are those
	/// of the table, row i is the i-th listed row. With no rows set it has no rows.
	/// </summary>
	public class RowFilter : ITableData
	{
		private readonly ITableData table;
		private List<int> rows = new List<int>();

		public RowFilter(ITableData table)
		{
			this.table = table;
		}

		/// <summary>
		/// The rows to show, in this order; null shows none.
		/// </summary>
		public void SetRows(List<int> value)
		{
			rows = value != null ? value : new List<int>();
		}

		public object GetData(int row, int column)
		{
			return table.GetData(rows[row], column);
		}

		public void SetData(object value, int row, int column)
		{
			table.SetData(value, rows[row], column);
		}

		public int RecordCount
		{
			get { return table != null ? rows.Count : 0; }
		}

		public int ColumnCount
		{
			get { return table != null ? table.ColumnCount : 0; }
		}

		public string GetColumnName(int column)
		{
			return table.GetColumnName(column);
		}
	}
}
