/*
 * Table contract that adds rows from a DataRow or a mapper data source, and clears them.
 */
using System.Data;
using Matching;

namespace Analysis
{
	public interface IMapper : ITableData
	{
		void AddMapperRow(DataRow row, out bool added);
		void AddMapperRow(IMapperDataSource dataSource, out bool added);
		void ClearMapper();
	}
}
