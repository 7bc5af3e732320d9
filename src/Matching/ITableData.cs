/*
 * Cell access by row and column, plus record and column counts and column names.
 */
namespace Matching
{
	public interface ITableData
	{
		object GetData(int row, int column);
		void SetData(object value, int row, int column);
		int RecordCount { get; }
		int ColumnCount { get; }
		string GetColumnName(int column);
	}
}
