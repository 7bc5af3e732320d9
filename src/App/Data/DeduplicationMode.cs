/*
 * Two deduplication choices; SingleGrid is zero, the default for unset fields.
 */
namespace App.Data
{
	public enum DeduplicationMode
	{
		SingleGrid,
		DeleteDuplicatesLeaveLongestGrid
	}
}
