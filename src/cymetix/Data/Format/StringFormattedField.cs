/*
 * Fills one string part by matching the row's text against word lists. Each StringFormattedField
 * owns a StringListMapper of words, replacements and priorities, and the field mapper processes
 * these fields together. getStringFormattedValue runs that processing at most once per row and
 * reads this field's result from CachedValue. In global mode the part takes its value from the
 * first input column that yields a non-empty string.
 */
using System.Collections.Generic;
using System;
using cymetix;

namespace cymetix.Data.Format
{
    public class StringFormattedField : FormattedField
    {
        private Matching.ProjectDocument project;
        private StringListMapper stringValues; 

        public StringFormattedField(Matching.ProjectDocument project, FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
            SetValueType(typeof(string));

            this.project = project;
            // The word list starts with no name and no words.
            this.stringValues = new StringListMapper(this.Project);

            SubFormattedField subField = new SubFormattedField(this.FieldFormatMapper, this, 0);
            subFormattedFieldList.Add(subField);
        }

        public StringListMapper StringValues
        {
            get { return stringValues; }
            set { stringValues = value; }
        }

        protected object getStringFormattedValue(int rowIndex, int colIndex, out bool isFormatted)
        {
            // If the mapper already processed this row, the cached value is reused without running
            // the processing again.
            object val = this.CachedValue;
            
            if (this.FieldFormatMapper.LastProcessedRowIndex != rowIndex)
            {
                // Only a string input is handed on for processing; any other value is returned as
                // it was read.
                val = getFormattedValue(rowIndex, colIndex,
							false);
                if (val is string)
                {
                    string strVal = (string)val;
                    // Passes the text and row to the mapper's ProcessAllSubFieldsByPriorities, and
                    // this field's result is then read back from CachedValue.
                    this.FieldFormatMapper.ProcessAllSubFieldsByPriorities(strVal, rowIndex);
                    val = this.CachedValue;
                }
            }

            // A word of this field found in the value gives its replacement; no word leaves it empty.
            isFormatted = !string.IsNullOrEmpty(val as string);
            return val;
        }

        /// <summary>
        /// Checks the sorted candidates in turn against a lower-cased copy of the text, and the
        /// first whole-word match that belongs to this field gives its StringValue. A match owned
        /// by another field is blanked out of the working copy, so a later candidate cannot match
        /// that same text. With no match the result is an empty string.
        /// </summary>
        private string getValueAfterProcessingHigherPriorities(string s, ref bool isFormatted)
        {
            List<StringsAndPriorities> stringValues = this.FieldFormatMapper.AllStringListMappersFromAllFieldsSorted;
            string adjustedValue = "";
            String first = s.ToLower();
            String second = first;

            for (int i = 0; i < stringValues.Count; i++)
            {
                StringsAndPriorities strOption = stringValues[i];
                String candidateString = strOption.WordValue;
                // Reset before each candidate, because extractIfWholeWords only ever sets it to
                // true.
                isFormatted = false;
                extractIfWholeWords(second, ref isFormatted, candidateString);
                if (isFormatted)
                {
                    if (strOption.StringFormattedField == this)
                    {
                        int ind = first.IndexOf(candidateString);
                        adjustedValue = strOption.StringValue;

                        isFormatted = true;
                        break;
                    }
                    else
                    {
                        // Replaces every occurrence with a fixed marker padded by spaces, which
                        // keeps the surrounding words separated.
                        second = second.Replace(candidateString, " *&^&%^%$GHF%$$^KJ7784554 ");
                    }
                }
            }

            return adjustedValue;
        }

        /// <summary>
        /// Tests only the first occurrence of value in lower, which counts when neither
        /// neighbouring character is non-whitespace. Example: "main st" with "st" gives start 5 and
        /// last 6, with a space before and the string end after, so "st" is returned. In "first st"
        /// the first hit is inside "first", so nothing is returned even though a whole "st" follows
        /// later.
        /// </summary>
        private static string extractIfWholeWords(string lower, ref bool isFormatted, string value)
        {
            bool correctEnd;
            string extracted = "";
            correctEnd = false;
            int start = -1, last = -1;

            if (lower.Contains(value))
            {
                start = lower.IndexOf(value);
                last = start + value.Length - 1;

                if (start > 0)
                {
                    correctEnd = !Char.IsWhiteSpace(lower[start - 1]);
                }
                if (last < lower.Length - 1)
                {
                    correctEnd = correctEnd || !Char.IsWhiteSpace(lower[last + 1]);
                }

                if (!correctEnd)
                {
                    extracted = lower.Substring(start, value.Length);
                    isFormatted = true;
                }
            }
            return extracted;
        }

        public class StringsAndPrioritiesComparer : IComparer<StringsAndPriorities>
        {
            /// <summary>
            /// Sorts higher Priority first and, at equal priority, longer StringValue first; for
            /// example priority 5 comes before priority 2, and with equal priorities "street" comes
            /// before "st".
            /// </summary>
            public int Compare(StringsAndPriorities a, StringsAndPriorities b)
            {
                int retVal;

                if (a.Priority < b.Priority)
                {
                    retVal = 1;
                }
                else if (a.Priority > b.Priority)
                {
                    retVal = -1;
                }
                else if (a.StringValue.Length < b.StringValue.Length)
                {
                    retVal = 1;
                }
                else if (a.StringValue.Length > b.StringValue.Length)
                {
                    retVal = -1;
                }
                else
                {
                    retVal = 0;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Collects the candidates of every StringFormattedField in the mapper, one per word row,
        /// and sorts them with StringsAndPrioritiesComparer.
        /// </summary>
        private List<StringsAndPriorities> getAllStringListMappersFromAllFieldsSorted()
        {
            List<StringsAndPriorities> allStringsAndPriorities = new List<StringsAndPriorities>();

            for (int i = 0; i < this.FieldFormatMapper.RecordCount; i++)
            {
                FormattedField field = this.FieldFormatMapper[i];
                if (field is StringFormattedField)
                {
                    StringFormattedField stringFormattedField = field as StringFormattedField;
                    allStringsAndPriorities.AddRange(stringFormattedField.StringValues.GetStringsAndPrioritiesList(stringFormattedField));
                }
            }

            allStringsAndPriorities.Sort(new StringsAndPrioritiesComparer());
            return allStringsAndPriorities;
        }

        /// <summary>
        /// Writes into the single part, while the return value stays null.
        /// </summary>
        public override object FormatValue(int rowIndex)
        {
            object val = null;
            bool isFormatted;

            if (!IsGlobal)
            {
                if (subFormattedFieldList.Count > 0)
                {
                    SubFormattedField subField = subFormattedFieldList[0];
                    subField.Value = getStringFormattedValue(rowIndex, InputFieldIndex, out isFormatted);
                }
            }
            else
            {
                // Resetting the marks lets this row claim the part again through the Formatted
                // test below.
                MarkSubFieldsNonFormatted();
                // A row that no column formats leaves the part empty, not at the previous row's value.
                if (subFormattedFieldList.Count > 0)
                {
                    subFormattedFieldList[0].Value = "";
                }

                for (int colIndex = 0; colIndex < this.InputData.ColumnCount; colIndex++)
                {
                    if (subFormattedFieldList.Count > 0)
                    {
                        SubFormattedField subField = subFormattedFieldList[0];
                        // A column is tried only if the mapper lists it as one to format for this
                        // part.
                        if (subField.FieldFormatMapper != null
                            && subField.FieldFormatMapper.DirectParentList.ToFormatItem(colIndex)
                            && !subField.Formatted)
                        {
                            
                            object fieldValue = getStringFormattedValue(rowIndex, colIndex, out isFormatted);
                            
                            // A column with no match lets the search go on, and the first match
                            // fills the part, marks it and stops.
                            if (isFormatted)
                            {
                                subField.Value = fieldValue;
                                subField.Formatted = true;
                                break;
                            }
                        }
                    }
                }
            }

            return val;
        }

        public override System.Data.DataTable ToTable()
        {
            System.Data.DataTable tbl = base.ToTable();

            // Stores the word list's name in the first row, so the base table must have at least
            // one row.
            tbl.Rows[0][StorageFieldNames.StringValuesName] = StringValues.Name;

            return tbl;
        }

        public override bool IsFormatValid
        {
            get
            {
                // Only a non-blank Format counts as valid.
                return Format.Trim() != "";
            }
        }

        public Matching.ProjectDocument Project
        {
            get { return project; }
        }

    }
}
