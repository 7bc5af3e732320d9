/*
 * Two sort directions; Ascending is value zero and so the default.
 */
namespace App.Core
{
	internal enum SortOption
	{
		Ascending,
		Descending
	}
}
