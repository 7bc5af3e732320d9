/*
 * Splits one text value into several string parts by running a chain of regex steps, storing each
 * part in a SubFormattedField. Assigning RegexStepList checks every pattern and rebuilds the parts
 * from the names the steps report, so it must happen before formatting. FormatValue then applies
 * the steps to a row and writes the results into those parts. A pattern error is kept in
 * ParsingErrorMessage instead of being thrown, and it leaves the field with no parts.
 */
using System;
using System.Collections.Generic;

namespace cymetix.Data.Format
{
    public class RegExField : FormattedField
    {
        List<string> values;
        private Dialogs.RegexSteps regexStepList;
        private string parsingErrorMessage;


		public RegExField(FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
            values = new List<string>();
            this.Name = fieldFormatMapper.Name;
            // Goes through the RegexStepList setter, so the patterns are checked and the parts are
            // built here.
            this.RegexStepList = fieldFormatMapper.RegexStepList;
            SetValueType(typeof(string));
        }

        public Dialogs.RegexSteps RegexStepList
        {
            get
            {
                return regexStepList;
            }
            // The parts are cleared before the check, so an invalid pattern leaves an empty part
            // list while the new step list is still stored.
            set
            {
                this.ParsingErrorMessage = "";
                regexStepList = value;
                subFormattedFieldList.Clear();

                try
                {
                    // Building a Regex from each pattern only validates it, and the object is then
                    // discarded; an exception from any pattern stops the loop.
                    for (int i = 0; i < regexStepList.RuleCount; i++)
                    {
                        Dialogs.Entry regexStep = regexStepList[i];
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(regexStep.Pattern);
                    }
                }
                catch (Exception e)
                {
                    // The message of the failing pattern becomes the error, and returning here
                    // skips building any parts.
                    this.ParsingErrorMessage = e.Message;
                    return;
                }

                string[] subFieldNames;
                bool success;
                // Applying the steps to an empty string is done only to learn the output names;
                // the returned values and the success flag are not used.
                regexStepList.Apply("", out subFieldNames, out success);

                for (int i = 0; i < subFieldNames.Length; i++)
                {
                    // Every part gets sub index 0, so a part's place in this list is what ties it
                    // to a value, because FormatValue pairs the output values with parts by index.
                    SubFormattedField subField = new SubFormattedField(this.FieldFormatMapper, this, 0);
                    subField.Name = subFieldNames[i];

                    subFormattedFieldList.Add(subField);
                }
            }
        }


        public string ParsingErrorMessage
		{
			get
			{
                return parsingErrorMessage;
			}
			set
			{
                parsingErrorMessage = value;
			}
		}


        /// <summary>
        /// Results go into the parts, not the return value, which stays null.
        /// </summary>
        public override object FormatValue(int rowIndex)
        {
            object val = null;
            if (!IsGlobal)
            {
                // Single-column mode reads only the configured input column for this row.
                object firstVal = getFormattedValue(rowIndex, InputFieldIndex);
                if (firstVal != null && firstVal != DBNull.Value)
                {
                    string[] subFieldNames;
                    bool success;

                    List<string> subValues = this.RegexStepList.Apply(firstVal.ToString(), out subFieldNames, out success);

                    for (int i = 0; i < subFormattedFieldList.Count; i++)
                    {
                        SubFormattedField subField = subFormattedFieldList[i];
                        // Parts beyond the number of extracted values get an empty string; for
                        // example, with three parts and two values the third part becomes "".
                        if (subValues.Count > 0 && i < subValues.Count)
                        {
                            subField.Value = subValues[i];
                        }
                        else
                        {
                            subField.Value = "";
                        }
                    }
                }
                else
                {
                    // A null or DBNull input blanks every part, so no value carries over from an
                    // earlier row.
                    for (int i = 0; i < subFormattedFieldList.Count; i++)
                    {
                        SubFormattedField subField = subFormattedFieldList[i];
                        subField.Value = "";
                    }
                }
            }
            else
            {
                // Global mode searches all input columns, and the Formatted test below depends on
                // the marks being reset here for each row.
                MarkSubFieldsNonFormatted();

                for (int colIndex = 0; colIndex < this.InputData.ColumnCount; colIndex++)
                {
                    object firstVal = getFormattedValue(rowIndex, colIndex);
                    // Only string cells are tried; any other kind of cell skips the column.
                    if (firstVal is string)
                    {
                        if (firstVal != null && firstVal != DBNull.Value)
                        {
                            string[] subFieldNames;
                            bool success;

                            List<string> subValues = this.RegexStepList.Apply((string)firstVal, out subFieldNames, out success);

                            // A failed match moves on to the next column.
                            if (success)
                            {
                                for (int j = 0; j < subFormattedFieldList.Count; j++)
                                {
                                    SubFormattedField subField = subFormattedFieldList[j];
                                    // A part is filled only if the mapper lists this column as one
                                    // to format for it and the part is not already filled; its
                                    // value comes from the same index in the step output.
                                    if (subField.FieldFormatMapper.DirectParentList.ToFormatItem(colIndex) && !subField.Formatted)
                                    {
                                        subField.Value = subValues[j];
                                    }
                                }
                                // The first column whose steps succeed ends the search, even if
                                // some parts were not filled from it.
                                break;
                            }
                        }
                    }
                }
            }

            return val;
        }


        /// <summary>
        /// Copies the backing fields directly, so the setter's pattern check and part rebuild do
        /// not run here, and the values list and step list become the same objects as in the
        /// source.
        /// </summary>
        public override void Assign(FormattedField source)
        {
            base.Assign(source);

            // The as cast gives null for a source of another type, so the source must be a
            // RegExField.
            this.values = (source as RegExField).values;
            this.regexStepList = (source as RegExField).regexStepList;
            this.parsingErrorMessage = (source as RegExField).parsingErrorMessage;
        }
    }
}
