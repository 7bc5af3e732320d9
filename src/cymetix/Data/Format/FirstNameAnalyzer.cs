/*
 * Gathers statistics over a first-name column by counting each value into one or more buckets.
 * Null or empty values count only as Empty. Others count as Extracted, as Initial when one
 * character long after trimming, and as Nickname when the common-name lookup returns a different
 * name regardless of case. ContradictsPrefix counts a Mr or Mr. prefix paired with female gender,
 * or Mrs, Mrs. or Madam paired with male, using the values extracted for the same record.
 */
using System;
using cymetix.Data.Format;
using Matching;

namespace cymetix.Data.Format
{
    internal class FirstNameAnalyzer : ColumnAnalyzer
    {
		public readonly AnalyzedValue Empty;
		public readonly AnalyzedValue Extracted;
		public readonly AnalyzedValue Nickname;
		public readonly AnalyzedValue Initial;
		public readonly AnalyzedValue ContradictsPrefix;

		private readonly FirstNameField firstNameField;

        public FirstNameAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
		: base(field, analyzer, parentColumnAnalyzer)
        {
			// Null when the field is not a FirstNameField.
			firstNameField = field as FirstNameField;
	
			Empty = new AnalyzedValue(this, "Empty");
			AnalyzedValues.Add(Empty);

			Extracted = new AnalyzedValue(this, "Extracted");
			AnalyzedValues.Add(Extracted);

			Nickname = new AnalyzedValue(this, "Nickname");
			AnalyzedValues.Add(Nickname);

			Initial = new AnalyzedValue(this, "Initial");
			AnalyzedValues.Add(Initial);

			ContradictsPrefix = new AnalyzedValue(this, "Contradicts Prefix");
			AnalyzedValues.Add(ContradictsPrefix);

        }

        public override void AnalyzeValue(Object value)
        {
            base.AnalyzeValue(value);

            // The emptiness test runs before trimming, so whitespace-only text counts as
            // Extracted, not Empty.
            string stringValue = value == null ? String.Empty : value.ToString();
			if (String.IsNullOrEmpty(stringValue))
			{
			    Empty.Count++;
                return;
			}

            Extracted.Count++;

			stringValue = stringValue.Trim();
			if (stringValue.Length == 1)
			{
				Initial.Count++;
			}

			// Check Prefix to gender
			string prefix = "";
			string gender = "";

			// The prefix is lowercased and the gender uppercased, so "Mr." matches "mr." and a
			// lowercase gender still matches.
			object resultPrefix = getExtractedValue(FullNameField.PrefixName);
			if (resultPrefix != null)
			{
				prefix = resultPrefix.ToString().ToLower();
			}

			object resultGender = getExtractedValue(FirstNameField.GenderName);
			if (resultGender != null)
			{
				gender = resultGender.ToString().ToUpper();
			}
			
			if (prefix == "mr" || prefix == "mr.")
			{
				if (gender == Gender.Female)
				{
					ContradictsPrefix.Count++;
				}
			}
			else if (prefix == "mrs" || prefix == "mrs." || prefix == "madam")
			{
				if (gender == Gender.Male)
				{
					ContradictsPrefix.Count++;
				}
			}

			string nickname = CommonNames.Get(stringValue);
			if (!String.IsNullOrEmpty(nickname))
			{
				if (nickname.ToLower() != stringValue.ToLower())
				{
					Nickname.Count++;
				}
			}

        }
    }
}
