/*
 * A plain mutable holder for the replacement settings of one item: a distinct count, a delete
 * flag, a priority, a group id and an original hash value, each read and written directly through
 * its property.
 */
namespace cymetix.Data.Format
{
    public class ReplacementInfo
    {
        /// <summary>
        /// Group id that means no group; new instances start with it until GroupId is set.
        /// </summary>
        public const int NotInGroup = -1;
        private int distinctCount;
        private bool toDelete;
        private int replacementPriority;
        private int groupId = NotInGroup;
        private int originalHashValue;

        public ReplacementInfo(int distinctCount, bool toDelete)
        {
            this.DistinctCount = distinctCount;
            this.ToDelete = toDelete;
        }

        public int DistinctCount { get => distinctCount; set => distinctCount = value; }
        public bool ToDelete { get => toDelete; set => toDelete = value; }
        public int ReplacementPriority { get => replacementPriority; set => replacementPriority = value; }
        public int GroupId { get => groupId; set => groupId = value; }
        public int OriginalHashValue { get => originalHashValue; set => originalHashValue = value; }
    }
}
