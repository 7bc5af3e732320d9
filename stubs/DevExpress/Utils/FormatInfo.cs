// Stand-in for part of the DevExpress WinForms suite: how an editor formats its value (format kind and format string).
using System;

namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatInfo()
        {
            FormatString = string.Empty;
        }

        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }

        /// <summary>The value as text under this format.</summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            IFormattable formattable = value as IFormattable;
            if (formattable != null && FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString))
                return formattable.ToString(FormatString, null);
            return value.ToString();
        }
    }
}
