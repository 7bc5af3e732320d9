/*
 * Three sort kinds; Default is zero, the value of unset fields.
 */
namespace Dialogs
{
	public enum SortKind
	{
		Default,
		DefaultIgnoreCase,
		Natural
	}
}
