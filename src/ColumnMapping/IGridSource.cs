/*
 * Grid table contract that also returns the match field at a given position.
 */
using Matching;

namespace ColumnMapping
{
	public interface IGridSource : ITableData
	{
		MatchField GetField(int position);
	}
}
