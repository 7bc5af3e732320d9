using System;
using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Counts name prefixes as empty or extracted, and, as part of a full name, how many were
    /// generated from the gender or changed because they contradicted it.
    /// </summary>
    public class PrefixAnalyzer : ColumnAnalyzer
    {
        public readonly AnalyzedValue Empty;
        public readonly AnalyzedValue Extracted;
        public readonly AnalyzedValue Generated;
        public readonly AnalyzedValue Changed;

        public PrefixAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            Empty = new AnalyzedValue(this, "Empty");
            AnalyzedValues.Add(Empty);

            Extracted = new AnalyzedValue(this, "Extracted");
            AnalyzedValues.Add(Extracted);

            Generated = new AnalyzedValue(this, "Generated");
            AnalyzedValues.Add(Generated);

            Changed = new AnalyzedValue(this, "Contradicted Gender");
            AnalyzedValues.Add(Changed);
        }

        public override void AnalyzeValue(object value)
        {
            base.AnalyzeValue(value);

            string s = (value == null ? "" : value.ToString());
            if (s.Trim().Length == 0)
            {
                Empty.Count++;
            }
            else
            {
                Extracted.Count++;
            }

            if (isParentFlagSet(FullNameField.GeneratedPrefixFieldName))
            {
                Generated.Count++;
            }
            if (isParentFlagSet(FullNameField.ChangedPrefixFieldName))
            {
                Changed.Count++;
            }
        }

        /// <summary>
        /// The flag sub-value the parent full-name analyzer stored for this row; false when there
        /// is no parent or it has no such sub-field.
        /// </summary>
        private bool isParentFlagSet(string subFieldName)
        {
            bool flag = false;
            if (ParentColumnAnalyzer != null && ParentColumnAnalyzer.SubValues.ContainsKey(subFieldName))
            {
                object obj = getParentsSubValue(subFieldName);
                if (obj is bool)
                {
                    flag = (bool)obj;
                }
                else if (obj != null && obj != DBNull.Value)
                {
                    bool.TryParse(obj.ToString(), out flag);
                }
            }
            return flag;
        }
    }
}
