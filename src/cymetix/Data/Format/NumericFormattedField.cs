using System;
using System.Globalization;

namespace cymetix.Data.Format
{
    /// <summary>
    /// A field holding a number written with a unit mask: the format "# kg" puts the number on the
    /// left of the unit, "$#" on the right. FormatValue strips the unit and gives the number.
    /// </summary>
    public class NumericFormattedField : FormattedField
    {
        public enum ValueSides
        {
            Left,
            Right,
            Undefined
        }

        protected ValueSides valueSide = ValueSides.Undefined;
        private string unit = "";

        public NumericFormattedField(FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
        }

        public FieldFormatMapper.SpecTypes PredefinedType
        {
            get { return SpecType(); }
            set { SetSpecType(value); }
        }

        public Type SimpleFieldType
        {
            get { return ValueType; }
            set { SetValueType(value); }
        }

        public ValueSides ValueSide
        {
            get { return valueSide; }
        }

        public override string Format
        {
            get
            {
                return base.Format;
            }
            set
            {
                format = value == null ? "" : value;
                if (format.StartsWith("#"))
                {
                    valueSide = ValueSides.Left;
                }
                else if (format.EndsWith("#"))
                {
                    valueSide = ValueSides.Right;
                }
                else
                {
                    valueSide = ValueSides.Undefined;
                }
                unit = format.Replace("#", "").Trim();
            }
        }

        /// <summary>
        /// The number in the text once the unit is taken off its side; the text itself (trimmed)
        /// when no number is left, and non-text values unchanged.
        /// </summary>
        public object ExtractNumber(object value)
        {
            object result = value;
            string s = value as string;
            if (s != null)
            {
                s = s.Trim();
                if (unit.Length > 0)
                {
                    if (valueSide == ValueSides.Left && s.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
                    {
                        s = s.Substring(0, s.Length - unit.Length).Trim();
                    }
                    else if (valueSide == ValueSides.Right && s.StartsWith(unit, StringComparison.OrdinalIgnoreCase))
                    {
                        s = s.Substring(unit.Length).Trim();
                    }
                }
                double number;
                if (double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)
                    || double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
                {
                    result = number;
                }
                else
                {
                    result = s;
                }
            }
            return result;
        }

        public override object FormatValue(int rowIndex)
        {
            return ExtractNumber(getFormattedValue(rowIndex, InputFieldIndex));
        }
    }
}
