/*
 * Nine grid column identifiers, numbered 0 to 8 in declaration order.
 */
namespace App.Grid
{
	public enum GridColumn2
	{
		Group,
		SourceId,
		SourceName,
		Record,
		MatchRec,
		MaxScore,
		Selected,
		Master,
		NotDuplicate
	}
}
