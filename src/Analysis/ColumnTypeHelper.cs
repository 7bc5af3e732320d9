using System;

namespace Analysis
{
    /// <summary>
    /// The names under which the fixed-width layout editor lists column types, and back.
    /// </summary>
    public static class ColumnTypeHelper
    {
        private static readonly Type[] Types =
        {
            typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(double),
            typeof(float), typeof(decimal), typeof(string), typeof(DateTime)
        };

        /// <summary>The type's name, for example "Int32" for int.</summary>
        public static string A(Type type)
        {
            return type.Name;
        }

        /// <summary>The type listed under the name; string when none is (or when given a Type).</summary>
        public static Type a(object name)
        {
            Type given = name as Type;
            if (given != null)
            {
                return given;
            }
            string text = Convert.ToString(name);
            foreach (Type type in Types)
            {
                if (string.Equals(type.Name, text, StringComparison.OrdinalIgnoreCase) || string.Equals(type.FullName, text, StringComparison.OrdinalIgnoreCase))
                {
                    return type;
                }
            }
            return typeof(string);
        }
    }
}
