/*
 * Mapper-side data source that adds a current export target, field selection, table listing, and
 * field mapping with reset and commit. TryMapFields reports success as a bool.
 */
using System.Collections.Generic;
using System.Data;
using ColumnMapping;

namespace Matching
{
	public interface IMapperDataSource : IDataSource, IFieldsProvider
	{
		ExportTarget GetCurrentField();
		void SetCurrentField(ExportTarget field);
		void SetFieldSelected(ExportTarget field, bool selected);
		DataTable GetTables();
		bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite);
		void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields);
		void ResetMapping();
		void CommitMapping();

		string SourceName { get; set; }
		string SourceTitle { get; }
	}
}
