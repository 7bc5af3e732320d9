/*
 * Gathers statistics for a zip code column one row at a time: it counts rows whose formatted zip
 * differs from the raw input, blank and invalid zips, zips of correct length, valid zips, and
 * valid zips per country. The zip and its country come from the ZipCodeField, whose FormatValue
 * extracts the zip for the current row and sets the field's country sub-field, which AnalyzeValue
 * reads right after that call. Summarize then folds the per-pattern counters kept on the field
 * into one total per country name and adds those totals to the analyzed values.
 */
using System;
using System.Collections.Generic;
using Matching;
using App.Index;

namespace cymetix.Data.Format
{
    internal class ZipAnalyzer : ColumnAnalyzer
    {
        public readonly AnalyzedValue CorrectLength;
        public readonly AnalyzedValue Extracted;
        public readonly AnalyzedValue Blank;
        public readonly AnalyzedValue Valid;
        public readonly AnalyzedValue Invalid;
        private readonly ZipCodeField zipCodeField;

        /// <summary>
        /// Expects field to be a ZipCodeField; the five counters are added to AnalyzedValues in the
        /// order declared.
        /// </summary>
        public ZipAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            zipCodeField = field as ZipCodeField;
            CorrectLength = new AnalyzedValue(this,"Correct Length Zip");
            AnalyzedValues.Add(CorrectLength);
            Extracted = new AnalyzedValue(this,"Zip Codes Extracted");
            AnalyzedValues.Add(Extracted);
            Blank = new AnalyzedValue(this,"Blank Zip Codes");
            AnalyzedValues.Add(Blank);
            Valid = new AnalyzedValue(this,"Valid");
            AnalyzedValues.Add(Valid);
            Invalid = new AnalyzedValue(this,"Invalid");
            AnalyzedValues.Add(Invalid);
        }

        private bool isCorrectLength(string zip)
        {
            bool result = !string.IsNullOrEmpty(zip);
            return result;
        }

        private bool isValid(string zip)
        {
            bool result = !string.IsNullOrEmpty(zip);
            return result;
        }

        public override void AnalyzeValue(object value)
        {
            base.AnalyzeValue(value);

            string zip = value == null ? "" : value.ToString();
            // The value passed in only feeds the base analysis; the zip counted here is the
            // field's formatted value for the analyzer's current row, and a result that is not a
            // string counts as empty.
            string formattedZip = zipCodeField.FormatValue(Analyzer.RowIndex) as string;
            if (formattedZip != null)
            {
                zip = formattedZip;
            }
            else
            {
                zip = "";
            }
            // The comparison value is what comes back for the field name plus _original, trimmed,
            // with null or DBNull giving empty text. Example: raw "Zip 12345" against formatted
            // 12345 counts as extracted, while raw 12345 does not.
            string originalFieldName = zipCodeField.Name + "_original";
            object originalColumn = InputValueHelper.A(Analyzer.InputData, Analyzer.RowIndex, originalFieldName);
            string originalValue = "";
            if (originalColumn != null && originalColumn != DBNull.Value)
            {
                originalValue = originalColumn.ToString().Trim();
            }

            if (originalValue != zip)
            {
                Extracted.Count += 1;
            }

            if (string.IsNullOrEmpty(zip))
            {
                // A value that gave no zip is invalid, not blank (a bad zip was counted as blank and Invalid never).
                if (originalValue != "") Invalid.Count += 1; else Blank.Count += 1;
                return;
            }
            if (isCorrectLength(zip))
            {
                CorrectLength.Count += 1;
            }
            if (isValid(zip))
            {
                Valid.Count += 1;
                // The country sub-field was set by the FormatValue call above, so it belongs to
                // this row; the first pattern with that country name takes the count, so matches
                // from both USA patterns land on the first USA entry.
                string country = ((zipCodeField[zipCodeField.CountryIndex] as SubFormattedField)).Value.ToString();
                for (int i = 0; i < zipCodeField.CountryRegexes.Count; i++)
                {
                    CountryRegex countryRegex = zipCodeField.CountryRegexes[i];
                    if (countryRegex.CountryName == country)
                    {
                        countryRegex.Count++;
                        break;
                    }
                }
                return;
            }
            Invalid.Count += 1;
        }

        /// <summary>
        /// Patterns sharing a country name are summed into one counter labelled with the country
        /// plus "codes", and only countries with a non-zero count are added. Example: USA patterns
        /// with 4 and 0 and Canada with 2 give USA codes 4 and Canada codes 2.
        /// </summary>
        public override void Summarize()
        {
            base.Summarize();
            Dictionary<string,AnalyzedValue> countries = new Dictionary<string,AnalyzedValue>();
            for (int i = 0; i < zipCodeField.CountryRegexes.Count; i++)
            {
                CountryRegex countryRegex = zipCodeField.CountryRegexes[i];
                if (countryRegex.Count > 0)
                {
                    string c = countryRegex.CountryName;
                    AnalyzedValue countryInvalid;
                    if (countries.ContainsKey(c))
                    {
                        countryInvalid = countries[c];
                    }
                    else
                    {
                        countryInvalid = new AnalyzedValue(this,c + " codes");
                        countries.Add(c, countryInvalid);
                    }

                    countryInvalid.Count += countryRegex.Count;
                }
            }

            foreach (KeyValuePair<string,AnalyzedValue> kvp in countries)
            {
                AnalyzedValues.Add(kvp.Value);
            }
        }
    }
}
