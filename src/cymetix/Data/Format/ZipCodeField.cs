/*
 * Formats a zip code column by taking, from each value, the first postal code that matches one of
 * several country patterns, and records that country in a sub-field. FormatValue tries the raw
 * value, then the value with a leading zero, then, when the mapper's Special flag was set, the
 * row's other columns. Each call overwrites the country sub-field, so it always reflects the last
 * row formatted, and readers such as the zip analyzer must read it right after formatting. The
 * second namespace adds a dictionary keyed by a pair of ints packed into one long.
 */
using System;
using System.Collections.Generic;

namespace cymetix.Data.Format
{
    public class ZipCodeField : TypedFormatField
    {
        /// <summary>
        /// Copied from the mapper's Special flag at construction; when set, FormatValue searches
        /// the row's other columns if the field's own value yields no zip.
        /// </summary>
        public readonly bool ExtractFromOtherFieldsIfNull;
        public readonly int CountryIndex;

        public ZipCodeField(FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
            ExtractFromOtherFieldsIfNull = fieldFormatMapper.Special;
            SubFormattedField zipCountry = new SubFormattedField(fieldFormatMapper, this, 0);
            zipCountry.SetSpecType(FieldFormatMapper.SpecTypes.Country);
            zipCountry.SetValueType(typeof(string));
            zipCountry.Name = "zip country";
            subFormattedFieldList.Add(zipCountry);
            // Records the sub-field's position so FormatValue and analyzers can reach the country
            // through CountryIndex.
            CountryIndex = subFormattedFieldList.Count - 1;

            // Order matters because extraction stops at the first pattern that succeeds, so the
            // longer USA form is tried before the five-digit one.
            CountryRegexes.Add(new CountryRegex("USA", @"(\d{5}-\d{4})"));
            CountryRegexes.Add(new CountryRegex("USA", @"(\d{5})"));
            CountryRegexes.Add(new CountryRegex("Canada", @"([A-Z]\d[A-Z] *\d[A-Z]\d)"));
            CountryRegexes.Add(new CountryRegex("UK", @"([A-PR-UWYZ0-9][A-HK-Y0-9][AEHMNPRTVXY0-9]?[ABEHMNPRVWXY0-9]? {1,2}[0-9][ABD-HJLN-UW-Z]{2}|GIR 0AA)"));
        }

        private List<CountryRegex> countryRegexes = new List<CountryRegex>();
        public List<CountryRegex> CountryRegexes
        {
            get { return countryRegexes; }
            set { countryRegexes = value; }
        }

        public override bool SyncWithCleaner()
        {
            if (base.SyncWithCleaner())
            {
                CleaningOptions.A();
                CleaningOptions.a(false);
                CleaningOptions.A(true);
                CleaningOptions.B("");
                CleaningOptions.D(true);
            }
            // Returns false whatever the base call returns; the option calls above run only when
            // it returns true.
            return false;
        }

        /// <summary>
        /// Tries each pattern in list order and stops at the first that reports extraction; when
        /// none does, country is empty, extracted is false, and the zip is whatever the last
        /// pattern returned.
        /// </summary>
        private string extractZip(string value, out string country, out bool extracted)
        {
            string zip = "";
            country = "";
            extracted = false;
            for (int i = 0; i < countryRegexes.Count; i++)
            {
                CountryRegex countryReg = countryRegexes[i];
                zip = countryReg.ExtractZip(value, out extracted);
                if (extracted)
                {
                    country = countryReg.CountryName;
                    break;
                }
            }
            return zip;
        }

        /// <summary>
        /// Returns the base value as text with no extraction; null and DBNull become empty text.
        /// </summary>
        public string OriginalValue(int rowIndex)
        {
            object value = base.FormatValue(rowIndex);
            string svalue = value != null && value != DBNull.Value ? value.ToString() : "";
            return svalue;
        }

        public override object FormatValue(int rowIndex)
        {
            object value = base.FormatValue(rowIndex);
            // Values that are not strings, such as numbers, are turned into text so the patterns
            // can run on them.
            if (value != null && !(value is string))
            {
                value = value.ToString();
            }

            string country = "";
            bool extracted = false;
            if (value is string)
            {
                string svalue = value as string;
                value = extractZip(value as string, out country, out extracted);
                if (!extracted)
                {
                    // Retries with a leading zero, so a value stored as 2134 can match the
                    // five-digit pattern as 02134; if that fails too, value is the last pattern's
                    // result for the padded text.
                    value = "0" + svalue;
                    value = extractZip(value as string, out country, out extracted);
                }
            }

            // Scans the row's other input columns from left to right, skipping this field's own
            // column; the first column a zip is extracted from supplies the value and country, and
            // otherwise value holds the result of the last attempt.
            if (!extracted && ExtractFromOtherFieldsIfNull)
            {
                object svalue;
                for (int i = 0; i < InputData.ColumnCount; i++)
                {
                    if (i != InputFieldIndex)
                    {
                        svalue = getFormattedValue(rowIndex, i);
                        if (svalue != DBNull.Value && svalue != null && svalue != DBNull.Value)
                        {
                            string testvalue = svalue.ToString();
                            value = extractZip(testvalue, out country, out extracted);
                            if (extracted)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Written on every call, as empty text when nothing was extracted, so it only
            // describes the row most recently formatted.
            subFormattedFieldList[CountryIndex].Value = country;
            return value;
        }
    }
}

namespace cymetix.Generics
{
    /// <summary>
    /// Stores values under two int keys by packing them into one long, with the first key in the
    /// high 32 bits and the second in the low 32.
    /// </summary>
    public class TwoIntKeysDictionary<T> : System.Collections.IEnumerable
    {
        Dictionary<long, T> internalDictionary = new Dictionary<long, T>();

        public T this[int firstKey, int secondKey]
        {
            get
            {
                T result;
                long key = Compose(firstKey, secondKey);
                // A missing pair throws KeyNotFoundException, as the Dictionary indexer does;
                // TryGetValue probes without throwing.
                result = internalDictionary[key];
                return result;
            }
            set
            {
                long key = Compose(firstKey, secondKey);
                internalDictionary[key] = value;
            }
        }

        public void Decompose(long composedKeys, out int firstKey, out int secondKey)
        {
            // Casting the low 32 bits back to int restores a negative second key, and the
            // arithmetic shift brings the high half down with its sign.
            secondKey = (int)(composedKeys & 0xFFFFFFFF);
            composedKeys >>= 32;
            firstKey = (int)composedKeys;
        }

        public long Compose(int firstKey, int secondKey)
        {
            long composedKey = ((long)firstKey << 32);

            // The uint cast keeps a negative second key from sign-extending over the first key's
            // bits: Compose(1, -1) gives 0x1FFFFFFFF, while OR-ing the sign-extended -1 would give
            // -1.
            composedKey = composedKey | (long)(uint)secondKey;

            return composedKey;
        }

        public void Add(int firstKey, int secondKey, T value)
        {
            long composedKey = Compose(firstKey, secondKey);
            // Adding a pair that is already present throws ArgumentException.
            internalDictionary.Add(composedKey, value);
        }

        public bool Remove(int firstKey, int secondKey)
        {
            bool result;
            long composedKey = Compose(firstKey, secondKey);
            result = internalDictionary.Remove(composedKey);
            return result;
        }

        public bool TryGetValue(int firstKey, int secondKey, out T value)
        {
            long composedKey = Compose(firstKey, secondKey);
            return internalDictionary.TryGetValue(composedKey, out value);
        }

        public void Clear()
        {
            internalDictionary.Clear();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            // Yields KeyValuePair<long, T> entries holding the packed key; Decompose splits that
            // key back into the two ints.
            return internalDictionary.GetEnumerator();
        }
    }
}
