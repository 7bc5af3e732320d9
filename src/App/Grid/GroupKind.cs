/*
 * Two grouping kinds; Group is zero and therefore the default.
 */
namespace App.Grid
{
	public enum GroupKind
	{
		Group,
		Counted
	}
}
