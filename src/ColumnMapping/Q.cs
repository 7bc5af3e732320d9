/*
 * Loads one worksheet of an .xlsx package into memory: Load extracts the sheet part through
 * ZipExtractor to a file, streams its row and c elements with an XmlReader, keeps each row as an
 * object array, and deletes the file afterwards. Cell text becomes a string, bool, double or
 * DateTime, and shared-string indexes and date styles are looked up through the owner. B or b must
 * run before reading; C then moves a cursor that A reads from.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using App.Grid;

namespace ColumnMapping
{
    /// <summary>
    /// One worksheet of an .xlsx workbook. B() extracts and parses the sheet part
    /// (xl/worksheets/sheetN.xml, N being the sheet's position in the workbook) and makes its
    /// first row current; C() moves to the next row and A(i) gives the current row's cells.
    /// Shared strings and date styles are resolved through the owning DataSourceBase.
    /// </summary>
    public class Q : IDisposable
    {
        private readonly DataSourceBase owner;

        /// <summary>The sheet name.</summary>
        public readonly string eob;

        private readonly int position;

        private List<object[]> rows;

        /// <summary>
        /// -1 means no row is current, so A gives null until B sets the cursor to 0.
        /// </summary>
        private int current = -1;

        /// <summary>
        /// Stays 0 until Load runs, so a() gives 0 before the first B.
        /// </summary>
        private int width;

        public Q(DataSourceBase owner, string sheetName, int position)
        {
            this.owner = owner;
            this.eob = sheetName;
            this.position = position;
        }

        /// <summary>Loads the sheet (once) and makes its first row current.</summary>
        public void B()
        {
            // The sheet is parsed only once; later calls just rewind to the first row.
            if (this.rows == null)
            {
                this.Load();
            }
            this.current = 0;
        }

        /// <summary>Makes the first (header) row current; false when the sheet has no rows.</summary>
        public bool b()
        {
            this.B();
            return this.rows.Count > 0;
        }

        /// <summary>The column count: the widest row.</summary>
        public int a()
        {
            return this.width;
        }

        /// <summary>The current row's cell, or null for an empty or missing cell.</summary>
        public object A(int index)
        {
            if (this.rows == null || this.current < 0 || this.current >= this.rows.Count)
            {
                return null;
            }
            object[] row = this.rows[this.current];
            // A row's array ends at its last cell present, so it can be shorter than the width;
            // indexes past its end give null.
            return index < row.Length ? row[index] : null;
        }

        /// <summary>Moves to the next row; false after the last one.</summary>
        public bool C()
        {
            if (this.rows == null)
            {
                return false;
            }
            // The cursor stops at Count, so repeated calls after the end keep giving false.
            if (this.current < this.rows.Count)
            {
                this.current++;
            }
            return this.current < this.rows.Count;
        }

        public void Dispose()
        {
            this.rows = null;
            this.current = -1;
        }

        private void Load()
        {
            this.rows = new List<object[]>();
            this.width = 0;
            string part = "xl/worksheets/sheet" + this.position.ToString(CultureInfo.InvariantCulture) + ".xml";
            string file;
            // When extraction fails, rows stays an empty list rather than null, so b and C both
            // give false.
            if (!ZipExtractor.ExtractFile(this.owner.SourceTitle, part, this.owner.Password, this.owner.UserName, out file) || string.IsNullOrEmpty(file))
            {
                return;
            }
            try
            {
                using (XmlReader reader = XmlReader.Create(file))
                {
                    List<object> row = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "row")
                        {
                            row = new List<object>();
                            // An empty row element has no end tag to trigger AddRow, so it is
                            // added here and still counts as a row.
                            if (reader.IsEmptyElement)
                            {
                                this.AddRow(row);
                                row = null;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "row" && row != null)
                        {
                            this.AddRow(row);
                            row = null;
                        }
                        else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "c" && row != null)
                        {
                            // Cell elements outside a row element are skipped because row is null
                            // there.
                            this.ReadCell(reader, row);
                        }
                    }
                }
            }
            finally
            {
                // The extracted file is removed even when parsing throws.
                File.Delete(file);
            }
        }

        private void AddRow(List<object> row)
        {
            // Trailing empty cells do not widen the sheet.
            int last = row.Count - 1;
            // For [x, null, null], last ends at 0 and the width becomes at least 1; the stored
            // array still keeps the nulls.
            while (last >= 0 && row[last] == null)
            {
                last--;
            }
            if (last + 1 > this.width)
            {
                this.width = last + 1;
            }
            this.rows.Add(row.ToArray());
        }

        private void ReadCell(XmlReader reader, List<object> row)
        {
            string reference = reader.GetAttribute("r");
            string type = reader.GetAttribute("t");
            string style = reader.GetAttribute("s");
            // A cell without an r attribute goes to the next free position in its row.
            int column = reference != null ? ColumnIndex(reference) : row.Count;
            string value = null;
            string inline = null;
            if (!reader.IsEmptyElement)
            {
                int depth = reader.Depth;
                // Reads the cell's children up to the c element's own end tag, found by its depth.
                while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "v")
                    {
                        // ReadElementContentAsString leaves the reader past the closing v tag,
                        // possibly on the cell's end tag; breaking here keeps the loop's Read from
                        // skipping into the next cell.
                        value = reader.ReadElementContentAsString();
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                        {
                            break;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "t")
                    {
                        // Rich text splits an inline string into several t elements, so their
                        // texts are joined.
                        inline = (inline ?? string.Empty) + reader.ReadElementContentAsString();
                        if (reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth)
                        {
                            break;
                        }
                    }
                }
            }
            // Pads gaps with null: cells A1 and C1 give [a, null, c].
            while (row.Count <= column)
            {
                row.Add(null);
            }
            row[column] = this.CellValue(type, style, value, inline);
        }

        private object CellValue(string type, string style, string value, string inline)
        {
            if (type == "inlineStr")
            {
                // An inline cell with no t element gives null.
                return inline;
            }
            if (value == null)
            {
                return null;
            }
            switch (type)
            {
                case "s":
                    int index;
                    // A shared-string cell holds an index into the owner's string list; text that
                    // is not an integer is returned as it stands.
                    if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
                    {
                        return this.owner.GetContentLine(index);
                    }
                    return value;
                case "b":
                    // Any value but "1" reads as false.
                    return value == "1";
                case "str":
                case "e":
                    return value;
                default:
                    double number;
                    if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return value;
                    }
                    // The style attribute is passed to the owner as it stands; when the owner
                    // flags it, the number is taken as an OLE Automation date.
                    if (style != null && this.owner.IsFlagged(style))
                    {
                        return DateTime.FromOADate(number);
                    }
                    return number;
            }
        }

        /// <summary>"C7" gives 2, "AA1" gives 26.</summary>
        private static int ColumnIndex(string reference)
        {
            int index = 0;
            foreach (char c in reference)
            {
                if (c >= 'A' && c <= 'Z')
                {
                    // For "AA1", the first A gives 1, the second gives 1*26+1 = 27, the digit
                    // stops the loop, and 26 is returned; a reference without capital letters
                    // gives -1.
                    index = index * 26 + (c - 'A' + 1);
                }
                else
                {
                    break;
                }
            }
            return index - 1;
        }
    }
}
