/*
 * Counts how many values of a regex-split column are present or empty and how fully their split
 * parts are filled. The constructor adds six fixed counters and then one counter per part, in that
 * order. AnalyzeValue relies on this order to find each part's counter by index. Each call updates
 * the counters for one value.
 */
using System;

namespace cymetix.Data.Format
{
    class RegexAnalyzer:ColumnAnalyzer
    {
        private readonly RegExField regExField;
        public readonly AnalyzedValue OriginalValueTotal;
        public readonly AnalyzedValue OriginalValueNonEmpty;
        public readonly AnalyzedValue OriginalValueEmpty;
        public readonly AnalyzedValue AllSubFieldsNotEmpty;
        public readonly AnalyzedValue AtLeastOneNotEmpty;
        public readonly AnalyzedValue AllSubFieldsEmpty;
        private readonly int reservedValuesCount;


        public RegexAnalyzer(Matching.MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            // The as cast gives null for a field of another type, and the loop below needs a
            // RegExField.
            regExField = field as RegExField;

            OriginalValueTotal = new AnalyzedValue(this, "Total Count");
            AnalyzedValues.Add(OriginalValueTotal);

            OriginalValueNonEmpty = new AnalyzedValue(this, "Non Empty Count");
            AnalyzedValues.Add(OriginalValueNonEmpty);

            OriginalValueEmpty = new AnalyzedValue(this, "Empty Count");
            AnalyzedValues.Add(OriginalValueEmpty);

            AllSubFieldsNotEmpty = new AnalyzedValue(this, "All Subfields Have Values");
            AnalyzedValues.Add(AllSubFieldsNotEmpty);

            AtLeastOneNotEmpty = new AnalyzedValue(this, "At Least One Subfield Has Values");
            AnalyzedValues.Add(AtLeastOneNotEmpty);

            AllSubFieldsEmpty = new AnalyzedValue(this, "All Subfields Empty");
            AnalyzedValues.Add(AllSubFieldsEmpty);

            // This is six, the number of fixed counters, and the part counters start at this
            // index.
            reservedValuesCount = AnalyzedValues.Count;

            // Starts at 1, so entry 0 of the field gets no counter.
            for (int i = 1; i < regExField.Count; i++)
            {
                CommonField subField = regExField[i];
                AnalyzedValue analyzedValue = new AnalyzedValue(this, subField.Name);
                AnalyzedValues.Add(analyzedValue);
            }
        }


        public override void AnalyzeValue(object value)
        {
            base.AnalyzeValue(value);

            string s = (value == null ? "" : value.ToString());

            //Total
            OriginalValueTotal.Count++;
            
            //Null
            if (s == null)
            {
                OriginalValueEmpty.Count++;
                return;
            }

            // Trimming first makes a value of only whitespace count as empty.
            s = s.Trim();

            //Empty
            if (s == "")
            {
                OriginalValueEmpty.Count++;
            }
            else
            {
                OriginalValueNonEmpty.Count++;
            }

            // With no parts the loop does not run, so both the all-filled and the all-empty
            // counters go up for the same value.
            bool allSubFieldsNotEmpty = true;
            bool atLeastOneNotEmpty = false;
            bool allSubFieldsEmpty = true;


            for (int i = 1; i < regExField.Count; i++)
            {
                // For i = 1 this is 1 + 6 - 1 = 6, the first counter added after the six fixed
                // ones, matching the constructor's order.
                int analyzedValueIndex = i + reservedValuesCount - 1;
                AnalyzedValue analyzedValue = this[analyzedValueIndex];

                CommonField subField = regExField[i];
                // The part's value is looked up by its name rather than by its position.
                object values = getExtractedValue(subField.Name);
                // A part that is blank or a null extraction clears allSubFieldsNotEmpty.
                if (values != null)
                {
                    string subValue = values.ToString().Trim();

                    if (subValue != "")
                    {
                        // A part's own counter counts only values where that part is non-blank
                        // after trimming.
                        analyzedValue.Count++;
                        atLeastOneNotEmpty = true;
                        allSubFieldsEmpty = false;
                    }
                    else
                    {
                        allSubFieldsNotEmpty = false;
                    }
                }
                else
                {
                    allSubFieldsNotEmpty = false;
                }
            }

            if(atLeastOneNotEmpty)
            {
                this.AtLeastOneNotEmpty.Count++;
            }

            if (allSubFieldsNotEmpty)
            {
                this.AllSubFieldsNotEmpty.Count++;
            }

            if(allSubFieldsEmpty)
            {
                this.AllSubFieldsEmpty.Count++;
            }
        }
    }
}
