/*
 * Record-reading source contract that exposes fields, a reader opened by connection string, values
 * per column and a source id.
 */
using System;
using System.Data.OleDb;

namespace Matching
{
	public interface IDataSource : IFieldsProvider
	{
		void ExecuteReader(string connectionString, bool showIndexField);

		void MarkFieldsForRead();
		bool Read();

		int FieldCount { get; }
		Object Value(int columnNumber);
		int DataSourceId { get; set; }
		string GetDataSourceName(int recordsetId);
	}
}
