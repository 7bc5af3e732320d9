namespace Analysis
{
	using System.Collections.Generic;
	using System.Data;
	using Matching;

	/// <summary>
	/// Some rows of one table (the rows of a duplicate group) as table data: the columns are those
	/// of the rows' table.
	/// </summary>
	public class DataRowSet : ITableData
	{
		private readonly List<DataRow> rows;

		public DataRowSet(List<DataRow> rows)
		{
			this.rows = rows;
		}

		public DataRow RowAt(int index)
		{
			return this.rows[index];
		}

		public object GetData(int row, int column)
		{
			return this.rows[row][column];
		}

		public void SetData(object value, int row, int column)
		{
			this.rows[row][column] = value;
		}

		public int RecordCount
		{
			get
			{
				return this.rows.Count;
			}
		}

		public int ColumnCount
		{
			get
			{
				return this.rows.Count > 0 ? this.rows[0].Table.Columns.Count : 0;
			}
		}

		public string GetColumnName(int column)
		{
			return this.rows[0].Table.Columns[column].ColumnName;
		}
	}
}
