/*
 * Callback type that receives a row position, a data source id and a count.
 */
namespace App.Data
{
	public delegate void RecordHandler(int rowPosition, int dataSourceId, int count);
}
