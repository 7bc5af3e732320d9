using System;
using System.Collections.Generic;
using Analysis;
using Matching;

namespace App.Data
{
    /// <summary>
    /// The column layout of a fixed-width text file: columns in order (name, type, width) and the
    /// delimiter written between them ("" for none). As ITableData it is the layout editor's grid:
    /// column 0 the name, 1 the type name, 2 the width.
    /// </summary>
    public class FixedWidthLayout : ITableData
    {
        private readonly List<Cell> cells = new List<Cell>();
        private string delimiter = string.Empty;

        /// <summary>The column count.</summary>
        public int c()
        {
            return this.cells.Count;
        }

        public Cell A(int index)
        {
            return this.cells[index];
        }

        /// <summary>The delimiter between columns.</summary>
        public string b()
        {
            return this.delimiter;
        }

        public void A(string value)
        {
            this.delimiter = value ?? string.Empty;
        }

        /// <summary>The record length in characters: the widths plus the delimiters between them.</summary>
        public int B()
        {
            int length = 0;
            foreach (Cell cell in this.cells)
            {
                length += cell.B();
            }
            if (this.cells.Count > 1)
            {
                length += (this.cells.Count - 1) * this.delimiter.Length;
            }
            return length;
        }

        public void A(string name, Type type, int width)
        {
            this.cells.Add(new Cell(name, type, Math.Max(1, width)));
        }

        public void b(int index)
        {
            if (index >= 0 && index < this.cells.Count)
            {
                this.cells.RemoveAt(index);
            }
        }

        /// <summary>Moves the column one place up; the first stays.</summary>
        public void C(int index)
        {
            if (index > 0 && index < this.cells.Count)
            {
                Cell cell = this.cells[index];
                this.cells.RemoveAt(index);
                this.cells.Insert(index - 1, cell);
            }
        }

        /// <summary>Moves the column one place down; the last stays.</summary>
        public void c(int index)
        {
            if (index >= 0 && index < this.cells.Count - 1)
            {
                Cell cell = this.cells[index];
                this.cells.RemoveAt(index);
                this.cells.Insert(index + 1, cell);
            }
        }

        public void Clear()
        {
            this.cells.Clear();
        }

        /// <summary>
        /// Cuts a line into the columns' values: each column takes its width, and the delimiter
        /// after it is skipped. Without fixed sizes and with a delimiter the line is split on the
        /// delimiter instead. A short line leaves the missing columns empty.
        /// </summary>
        public void Parse(string line, bool fixedSizes)
        {
            line = line ?? string.Empty;
            if (!fixedSizes && this.delimiter.Length > 0)
            {
                string[] parts = line.Split(new[] { this.delimiter }, StringSplitOptions.None);
                for (int i = 0; i < this.cells.Count; i++)
                {
                    this.cells[i].SetValue(i < parts.Length ? parts[i] : string.Empty);
                }
                return;
            }
            int position = 0;
            for (int i = 0; i < this.cells.Count; i++)
            {
                int width = this.cells[i].B();
                string text = string.Empty;
                if (position < line.Length)
                {
                    text = line.Substring(position, Math.Min(width, line.Length - position));
                }
                this.cells[i].SetValue(text);
                position += width + this.delimiter.Length;
            }
        }

        /// <summary>A record line: each value padded or cut to its column's width.</summary>
        public string Format(IList<object> values)
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();
            for (int i = 0; i < this.cells.Count; i++)
            {
                if (i > 0)
                {
                    line.Append(this.delimiter);
                }
                object value = i < values.Count ? values[i] : null;
                string text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);
                text = text.Replace('\r', ' ').Replace('\n', ' ');
                int width = this.cells[i].B();
                line.Append(text.Length > width ? text.Substring(0, width) : text.PadRight(width));
            }
            return line.ToString();
        }

        #region ITableData

        public object GetData(int row, int column)
        {
            Cell cell = this.cells[row];
            switch (column)
            {
                case 0:
                    return cell.A();
                case 1:
                    return ColumnTypeHelper.A(cell.DataType);
                default:
                    return cell.B();
            }
        }

        public void SetData(object value, int row, int column)
        {
            Cell cell = this.cells[row];
            switch (column)
            {
                case 0:
                    cell.SetName(Convert.ToString(value));
                    break;
                case 1:
                    cell.DataType = ColumnTypeHelper.a(value);
                    break;
                default:
                    int width;
                    if (int.TryParse(Convert.ToString(value), out width))
                    {
                        cell.A(width);
                    }
                    break;
            }
        }

        public int RecordCount
        {
            get { return this.cells.Count; }
        }

        public int ColumnCount
        {
            get { return 3; }
        }

        public string GetColumnName(int column)
        {
            switch (column)
            {
                case 0:
                    return "Name";
                case 1:
                    return "Type";
                default:
                    return "Width";
            }
        }

        #endregion
    }
}
