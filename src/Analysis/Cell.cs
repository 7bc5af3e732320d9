using System;

namespace Analysis
{
    /// <summary>
    /// One column of a fixed-width layout: its name, value type and width in characters, and the
    /// text it holds in the record last read.
    /// </summary>
    public class Cell
    {
        private string name;
        private Type type;
        private int width;
        private object value = DBNull.Value;

        public Cell(string name, Type type, int width)
        {
            this.name = name;
            this.type = type ?? typeof(string);
            this.width = width;
        }

        /// <summary>The column name.</summary>
        public string A()
        {
            return this.name;
        }

        public void SetName(string value)
        {
            this.name = value;
        }

        public Type DataType
        {
            get { return this.type; }
            set { this.type = value ?? typeof(string); }
        }

        /// <summary>The width in characters.</summary>
        public int B()
        {
            return this.width;
        }

        /// <summary>Sets the width; below 1 it is 1.</summary>
        public void A(int width)
        {
            this.width = Math.Max(1, width);
        }

        /// <summary>The value of the record last read.</summary>
        public object b()
        {
            return this.value;
        }

        public void SetValue(object value)
        {
            this.value = value;
        }
    }
}
