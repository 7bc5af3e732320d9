using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Counts the values of a column of no special type as empty or filled.
    /// </summary>
    public class OrdinaryFieldAnalyzer : ColumnAnalyzer
    {
        public readonly AnalyzedValue Empty;
        public readonly AnalyzedValue Filled;

        public OrdinaryFieldAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            Empty = new AnalyzedValue(this, "Empty");
            AnalyzedValues.Add(Empty);

            Filled = new AnalyzedValue(this, "Filled");
            AnalyzedValues.Add(Filled);
        }

        public override void AnalyzeValue(object value)
        {
            base.AnalyzeValue(value);

            // Null and text of only spaces count as empty.
            string s = (value == null ? "" : value.ToString());
            if (s.Trim().Length == 0)
            {
                Empty.Count++;
            }
            else
            {
                Filled.Count++;
            }
        }
    }
}
