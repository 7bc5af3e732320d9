using App.Core;
using App.Index;
using ColumnMapping;
using cymetix.Data.Format;
using DevExpress.XtraGrid;

namespace Matching
{
	/// <summary>
	/// The cleaning stage of one project source: the rows read from the source, with the source's
	/// cleaning rules applied, shown in its own grid and handed on to the source's formatter.
	/// </summary>
	public interface IDataCleaner : ITableData, IFieldsProvider
	{
		/// <summary>The project source this cleaner belongs to.</summary>
		DataSource Parent { get; }

		/// <summary>The source whose stored definition (Layout) the cleaner is checked against.</summary>
		DataSource Definition { get; }

		/// <summary>The field layout stored with the project for this source.</summary>
		SourceLayout Layout { get; }

		/// <summary>The number of fields the source has now.</summary>
		int FieldCount { get; }

		/// <summary>The cleaning rules, one per field.</summary>
		FieldMapper Rules { get; }

		GridControl GridControl { get; }

		ColumnGridView GridView { get; }

		GridViewAdapter View { get; }

		/// <summary>Ties the cleaner's grid to the source's position in the project.</summary>
		void SetIndex(int index);

		void RegisterConsumer(DataFormatter consumer);

		/// <summary>The table the formatter reads: the cleaned rows.</summary>
		ITableData GetInputData();

		DataCleaner.CleanerConfiguration getDataCleanerConfiguration();

		/// <summary>The formatter reading this cleaner.</summary>
		DataFormatter C();

		/// <summary>The rows as read from the source, before cleaning.</summary>
		ITableData D();

		/// <summary>The cleaner's rule settings (C() gives the rule list).</summary>
		DataCleaner.CleanerRules B();

		/// <summary>The map from grid lines to rules.</summary>
		ColumnMap ColumnMap { get; }

		ColumnMap b();

		/// <summary>The rule (line of the rule list) an input column of the formatter is read through.</summary>
		int MapInputField(int inputFieldIndex);

		/// <summary>The match settings of the fields, one per field in field order.</summary>
		MatchSettingList MatchSettings { get; }

		/// <summary>Makes the records of the match setting of that field from the cleaned rows.</summary>
		void Select(int index);
	}
}
