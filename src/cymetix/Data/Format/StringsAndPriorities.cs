/*
 * Pairs one word row with the string field that owns it, and gives the matching code the word to
 * look for, the value to output and the priority.
 */
namespace cymetix.Data.Format
{
    public class StringsAndPriorities
    {
        private readonly WordsVisualizator.WordsRow wordsRow;
        public readonly StringFormattedField StringFormattedField;

        public StringsAndPriorities(WordsVisualizator.WordsRow wordsRow, StringFormattedField stringFormattedField)
        {
            this.wordsRow = wordsRow;
            this.StringFormattedField = stringFormattedField;
        }

        /// <summary>
        /// The replacement is used when it is set; an empty or null replacement means the word
        /// itself is the output.
        /// </summary>
        public string StringValue
        {
            get
            {
                if (!string.IsNullOrEmpty(wordsRow.Replacement))
                {
                    return wordsRow.Replacement;
                }

                return wordsRow.Word;
            }
        }

        public string WordValue
        {
            get
            {
                return wordsRow.Word;
            }
        }

        public int Priority
        {
            get
            {
                return wordsRow.Priority;
            }
        }
    }
}
