namespace ColumnMapping
{
	//different sources of data which can be imported into mapper

	public enum DataSourceType
	{
		/// <summary>
		/// Kinds of source that can be imported into the mapper.
		/// </summary>
		Excel,
		Excel2007,
		Access,
		Access2007,
		DBase,
		CSV,
		FixedWidthTextFile,
		XML,
		SqlServer,
		MySql,
		Odbc,
		DB2,
		OleUniversal,
		// Excel 97-2003 workbook as an export kind (App.Index.ExportDialog)
		XLS
	}
}
