using System;
using System.Globalization;

namespace App.Core
{
    /// <summary>
    /// Compares and tests grid cell values as they come from a DataRow: null and DBNull count as
    /// empty and sort before every value, numbers compare by value whatever their type, and other
    /// values of one type use their own order; anything else compares as text.
    /// </summary>
    public static class CellComparer
    {
        /// <summary>
        /// True for null and DBNull.
        /// </summary>
        public static bool IsNullValue(object value)
        {
            return value == null || value == DBNull.Value;
        }

        public static bool isNull(object value)
        {
            return IsNullValue(value);
        }

        /// <summary>
        /// True for null, DBNull and the empty string.
        /// </summary>
        public static bool IsDBNullOrEmptyString(object value)
        {
            return IsNullValue(value) || (value is string && ((string)value).Length == 0);
        }

        /// <summary>
        /// Returns -1, 0 or 1 as first is smaller than, equal to or greater than second.
        /// </summary>
        public static int Compare(object first, object second)
        {
            bool firstNull = IsNullValue(first);
            bool secondNull = IsNullValue(second);
            int result;
            if (firstNull || secondNull)
            {
                result = firstNull == secondNull ? 0 : (firstNull ? -1 : 1);
            }
            else if (IsNumber(first) && IsNumber(second))
            {
                result = ToDecimalOrDouble(first, second);
            }
            else if (first.GetType() == second.GetType() && first is IComparable)
            {
                result = ((IComparable)first).CompareTo(second);
            }
            else
            {
                result = string.Compare(first.ToString(), second.ToString(), StringComparison.CurrentCulture);
            }
            return Math.Sign(result);
        }

        public static int CompareData(object first, object second)
        {
            return Compare(first, second);
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
            }
            return false;
        }

        private static int ToDecimalOrDouble(object first, object second)
        {
            // Decimal keeps whole numbers and money exact; doubles outside its range fall back to
            // a double comparison.
            if (!(first is float || first is double || second is float || second is double))
            {
                return Convert.ToDecimal(first, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(second, CultureInfo.InvariantCulture));
            }
            return Convert.ToDouble(first, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(second, CultureInfo.InvariantCulture));
        }
    }
}
