/*
 * Assigns each column option a fixed integer from 0 to 14 on an int base, so each option keeps the
 * same number when cast to or from int.
 */
namespace Matching
{
    public enum ColumnOption : int
    {
        Name = 0,
        PrimaryKey = 1,
        Selected = 2,
        ToTransfer = 3,
        Fuzzy = 4,
        ExactMatch = 5,
        CrossColumn = 6,
        MappedOrdinal = 7,
        HierarchyIndex = 8,
        Algo = 9,
        FuzzyLevel = 10,
        Acronym = 11,
        MasterOnThis = 12,
        Order = 13,
        MatchDefinitionIndex = 14
    }
}
