/*
 * Thirteen option selectors numbered 0 to 12 in declaration order.
 */
namespace App.Index
{
	internal enum MatchOption
	{
		Name,
		PrimaryKey,
		Selected,
		Fuzzy,
		CrossColumn,
		Transfer,
		HierarchyIndex,
		MappedFieldName,
		Algo,
		FuzzyLevel,
		Acronym,
		MasterOnThisField,
		Ascending4MasterRecord
	} 
}
