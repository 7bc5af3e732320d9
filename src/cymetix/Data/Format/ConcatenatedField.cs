/*
 * A calculated field whose value for a row joins the formatted values of its bound fields, in
 * bound order, with single spaces. Its type name is the constant used when archived fields are
 * rebuilt.
 */
using System.Collections.Generic;
using System.Text;
using Matching;

namespace cymetix.Data.Format
{
    public class ConcatenatedField : CalculatedFieldFromMany
    {
        /// <summary>
        /// Compared against archived type strings when CalculatedFieldsManager rebuilds fields, and
        /// shown there as the grid type label.
        /// </summary>
        public const string TypeNameConstant = "Concatenated";

        public ConcatenatedField(List<string> fieldNames)
            : base(fieldNames)
        {
        }
        public override string TypeName()
        {
            return TypeNameConstant;
        }

        /// <summary>
        /// An invalid field yields the text "Invalid field!" instead of a value. The space goes
        /// between positions, not between non-empty values, so a bound field that is not a
        /// CommonField, or that formats to null, still takes its place as an empty string: "John",
        /// null and "Smith" give "John  Smith" with two spaces.
        /// </summary>
        protected override object getFormattedValue(int rowIndex, int colIndex)
        {
            StringBuilder sb = new StringBuilder();
            if (Valid)
            {
                for (int i = 0; i < boundedFields.RecordCount; i++)
                {
                    string str;
                    MatchField field = boundedFields[i];
                    if (field is CommonField)
                    {
                        CommonField commonField = field as CommonField;
                        int inputFieldIndex = commonField.InputFieldIndex;
                        object obj = commonField.FormatValue(rowIndex);
                        str = (obj != null) ? obj.ToString() : "";
                    }
                    else
                    {
                        str = "";
                    }
                    
                    sb.Append(str);
                    if (i < boundedFields.RecordCount - 1)
                    {
                        sb.Append(" ");
                    }
                }
            }
            else
            {
                sb.Append("Invalid field!");
            }

            return sb.ToString();
        }
    }
}
