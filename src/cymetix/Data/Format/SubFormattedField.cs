/*
 * One output part of a formatted field, which stores the part's value and a Formatted flag that
 * global formatting uses so that the first matching column wins.
 */
namespace cymetix.Data.Format
{
    public class SubFormattedField : NumericFormattedField
    {
        int subFormatIndex;
        FormattedField parentField;
        object val;
        string measure;
        bool formatted;

        public SubFormattedField(FieldFormatMapper fieldFormatMapper, FormattedField parentField, int subFormatIndex)
            :base(fieldFormatMapper)
        {
            this.parentField = parentField;
            this.subFormatIndex = subFormatIndex;
        }

        /// <summary>
        /// Formatting a part formats the whole parent for the row, which sets the parts' values,
        /// and then returns this part's value.
        /// </summary>
        public override object FormatValue(int rowIndex)
        {
            parentField.FormatValue(rowIndex);

            return Value;
        }

        public FormattedField ParentField
        {
            get
            {
                return parentField;
            }
        }

        public override string Format
        {
            get
            {
                return base.Format;
            }
            // Sets valueSide to Left when the format starts with '#', to Right when it ends with
            // one, and to Undefined otherwise; the measure is the format with every '#' removed.
            // Example: "#kg" gives Left and "kg", "$#" gives Right and "$", and "kg" gives
            // Undefined and "kg".
            set
            {
                format = value;

                if (format.StartsWith("" + '#'))
                {
                    valueSide = ValueSides.Left;
                }
                else if (format.EndsWith("" + '#'))
                {
                    valueSide = ValueSides.Right;
                }
                else
                {
                    valueSide = ValueSides.Undefined;
                }

                measure = format.Replace("" + '#', "");
            }
        }

        public object Value
        {
            get
            {
                return val;
            }
            set
            {
                val = value;
            }
        }

        public string Measure
        {
            get
            {
                return measure;
            }
        }

        public bool Formatted
        {
            get
            {
                return formatted;
            }
            set
            {
                formatted = value;
            }
        }
    }
}
