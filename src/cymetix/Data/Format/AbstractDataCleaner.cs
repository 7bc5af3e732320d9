using App.Editors;
using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The head of a source's cleaning stage as the format layer sees it: the list of per-field
    /// cleaner rules (FilterList) that the cleaned input was produced with.
    /// </summary>
    public class AbstractDataCleaner
    {
        private readonly IDataCleaner cleaner;

        public AbstractDataCleaner(IDataCleaner cleaner)
        {
            this.cleaner = cleaner;
        }

        /// <summary>
        /// The cleaner rules, one per input field (GetRule(name) gives a field's rule or null).
        /// </summary>
        public FieldMapper FilterList
        {
            get { return cleaner.Rules; }
        }
    }

    /// <summary>
    /// Gives every cleaning stage the head cleaner the format layer reads its rules from.
    /// </summary>
    public static class DataCleanerChain
    {
        public static AbstractDataCleaner GetHeadDataCleaner(this IDataCleaner cleaner)
        {
            return new AbstractDataCleaner(cleaner);
        }
    }
}
