/*
 * Plain record of one word, its replacement, priority and delete flag.
 */
namespace cymetix.Data.Format
{
    public class ReplacingStep
    {
        public string Word;
        public string Replacement;
        public int Priority;
        public bool ToDelete;
    }
}
