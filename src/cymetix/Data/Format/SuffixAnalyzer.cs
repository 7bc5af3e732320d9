/*
 * Counts each analyzed value as Unknown when it is null or an empty string, and as Extracted
 * otherwise.
 */
namespace cymetix.Data.Format
{
    class SuffixAnalyzer:ColumnAnalyzer
    {
        public readonly AnalyzedValue Unknown;
        public readonly AnalyzedValue Extracted;

        public SuffixAnalyzer(Matching.MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            Unknown = new AnalyzedValue(this, "Unknown");
            AnalyzedValues.Add(Unknown);

            Extracted = new AnalyzedValue(this, "Extracted");
            AnalyzedValues.Add(Extracted);
        }

        public override void AnalyzeValue(object value)
        {
            base.AnalyzeValue(value);

            string s = (value == null ? "" : value.ToString());

            // No trimming is done here, so a value made only of spaces counts as Extracted.
            if(string.IsNullOrEmpty(s))
            {
                Unknown.Count++;
            }
            else
            {
                Extracted.Count++;
            }
        }
    }
}
