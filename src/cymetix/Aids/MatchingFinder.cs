using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using App.Core;
using App.Data;
using App.Editors;
using App.Index;
using cymetix.Data.Format;
using Matching;

namespace cymetix.Aids
{
    /// <summary>
    /// Guesses the type of each field of a source: first from its name (FieldFormatMapper's
    /// similarity to the type names), then from a sample of its values, which must mostly look
    /// like e-mail addresses, zip codes or telephone numbers, or match one of the project's
    /// predefined field patterns (then the type is that pattern, a custom regex).
    /// </summary>
    public class MatchingFinder
    {
        /// <summary>
        /// The share of the non-empty sampled values that must fit a kind for the field to get it.
        /// </summary>
        public const double RequiredShare = 0.8;

        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[A-Za-z]{2,}$");
        private static readonly Regex ZipRegex = new Regex(@"^(\d{5}(-\d{4})?|[A-Za-z]\d[A-Za-z] *\d[A-Za-z]\d)$");
        private static readonly Regex TelephoneRegex = new Regex(@"^\+?[\d\s().\-/]{7,}$");

        private readonly IDataCleaner reader;
        private readonly ProjectDocument document;
        private readonly int sampleSize;
        // The type name guessed for each rule of the reader, in rule order; "" where nothing was guessed.
        private readonly List<string> guesses = new List<string>();

        public MatchingFinder(IDataCleaner reader, ProjectDocument document, int sampleSize)
        {
            this.reader = reader;
            this.document = document;
            this.sampleSize = sampleSize;
        }

        public void Search()
        {
            guesses.Clear();
            FieldMapper rules = reader.Rules;
            for (int i = 0; i < rules.RecordCount; i++)
            {
                string name = rules.GetRule(i).GetName();
                string guess = "";
                FieldFormatMapper.SpecTypes byName = FieldFormatMapper.GetMostSimilarTypeByName(name);
                if (byName != FieldFormatMapper.SpecTypes.Undefined)
                {
                    guess = FieldFormatMapper.SpecType2String(byName);
                }
                else
                {
                    guess = GuessFromValues(Sample(FindColumn(name, i)));
                }
                guesses.Add(guess);
            }
        }

        /// <summary>
        /// Gives each guessed type to the table's rule of the same position, where that rule has
        /// no type yet.
        /// </summary>
        public void ApplyTo(FieldFormatTable table)
        {
            for (int i = 0; i < guesses.Count; i++)
            {
                if (!string.IsNullOrEmpty(guesses[i]))
                {
                    table.SetSpecTypeFromName(guesses[i], i, false);
                }
            }
        }

        private int FindColumn(string name, int fallback)
        {
            int c = InputValueHelper.findColumn(reader, name);
            if (c >= 0)
            {
                return c;
            }
            return fallback < reader.ColumnCount ? fallback : -1;
        }

        /// <summary>
        /// The non-empty text values of the first sampleSize rows of the column.
        /// </summary>
        private List<string> Sample(int column)
        {
            List<string> values = new List<string>();
            if (column >= 0)
            {
                int count = Math.Min(sampleSize, reader.RecordCount);
                for (int row = 0; row < count; row++)
                {
                    object value = reader.GetData(row, column);
                    if (value != null && value != DBNull.Value)
                    {
                        string text = value.ToString().Trim();
                        if (text.Length > 0)
                        {
                            values.Add(text);
                        }
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// The kind most of the values fit: e-mail, zip, telephone, then the project's predefined
        /// patterns in their order; "" when none reaches RequiredShare or there are no values.
        /// </summary>
        public string GuessFromValues(List<string> values)
        {
            string guess = "";
            if (values.Count > 0)
            {
                if (Share(values, EmailRegex.IsMatch) >= RequiredShare)
                {
                    guess = FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.Email);
                }
                else if (Share(values, ZipRegex.IsMatch) >= RequiredShare)
                {
                    guess = FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.Zip);
                }
                else if (Share(values, TelephoneRegex.IsMatch) >= RequiredShare && DigitCount(values) >= 7)
                {
                    guess = FieldFormatMapper.SpecType2String(FieldFormatMapper.SpecTypes.Telephone);
                }
                else if (document != null && document.Pages != null)
                {
                    for (int p = 0; p < document.Pages.RecordCount; p++)
                    {
                        FieldItem item = document.Pages[p];
                        if (Share(values, item.Matches) >= RequiredShare)
                        {
                            guess = ((FilterBase)item).Pattern;
                            break;
                        }
                    }
                }
            }
            return guess;
        }

        private static double Share(List<string> values, Predicate<string> fits)
        {
            int matches = 0;
            foreach (string value in values)
            {
                if (fits(value))
                {
                    matches++;
                }
            }
            return (double)matches / values.Count;
        }

        /// <summary>
        /// The fewest digits any of the values has.
        /// </summary>
        private static int DigitCount(List<string> values)
        {
            int fewest = int.MaxValue;
            foreach (string value in values)
            {
                int digits = 0;
                foreach (char c in value)
                {
                    if (char.IsDigit(c))
                    {
                        digits++;
                    }
                }
                fewest = Math.Min(fewest, digits);
            }
            return fewest;
        }
    }
}
