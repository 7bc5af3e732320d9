/*
 * Three merge modes numbered 0 to 2; Ascending is the default.
 */
namespace Matching
{
	public enum MergeMode
	{
		Ascending,
		MergePriorityIndex,
		MergeUsingThisField
	}
}
