/*
 * Reads and writes a dBase table file byte by byte, without any database driver. ReadHeader parses
 * the header and field descriptors into the column list, and both paths share it. Open and Read
 * then walk the fixed-length records, and Value decodes one field of the current record.
 * TryMapFields either creates a new file or opens an existing one for appending, MapFieldValues
 * appends one record per call, and CloseWriter closes the file. CloseWriter runs through
 * CommitMapping, ResetMapping or Dispose, and it writes the end mark and the final record count,
 * so a file only has its full row count after one of these is called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using App.Index;
using Matching;

namespace ColumnMapping
{
    /// <summary>
    /// dBase III table (.dbf) read and written directly in its file layout: a 32-byte header, one
    /// 32-byte descriptor per field, a 0x0D terminator, fixed-length records each led by a
    /// deletion flag, and a 0x1A end mark. The table is the file; its name is the file name.
    /// </summary>
    public class clsDbase : FileDataSource
    {
        /// <summary>
        /// One field descriptor. Offset is the field's byte position inside a record; position 0
        /// holds the deletion flag, so the first field starts at 1.
        /// </summary>
        private class Column
        {
            public string Name;
            public char Type;
            public int Length;
            public int Decimals;
            public int Offset;
        }

        /// <summary>
        /// Code page used for record contents in both directions; descriptor names always use
        /// ASCII.
        /// </summary>
        private readonly Encoding encoding = Encoding.Default;

        private List<Column> columns = new List<Column>();
        private int headerLength;
        private int recordLength;
        private int recordCount;

        private FileStream stream;
        /// <summary>
        /// Number of records already consumed by Read, counted against recordCount from the header,
        /// deleted ones included.
        /// </summary>
        private int recordIndex;
        private byte[] record;

        private FileStream output;
        /// <summary>
        /// Records in the file while writing. When appending, it starts at the existing count.
        /// CloseWriter uses it for the file length and the header count.
        /// </summary>
        private int written;

        public clsDbase() : base(DataSourceType.DBase)
        {
        }

        public clsDbase(string file) : base(DataSourceType.DBase, file)
        {
        }

        #region reading

        private void ReadHeader(Stream s)
        {
            byte[] head = new byte[32];
            // Header layout as read here: record count as Int32 at byte 4, header length as Int16
            // at byte 8, record length as Int16 at byte 10.
            ReadExactly(s, head);
            this.recordCount = BitConverter.ToInt32(head, 4);
            this.headerLength = BitConverter.ToInt16(head, 8);
            this.recordLength = BitConverter.ToInt16(head, 10);
            this.columns = new List<Column>();
            int offset = 1;
            byte[] descriptor = new byte[32];
            // Descriptors fill the header up to its last byte, the 0x0D terminator. The loop also
            // stops early at that terminator or at the end of the stream.
            while (s.Position < this.headerLength - 1)
            {
                int first = s.ReadByte();
                if (first == 0x0D || first < 0)
                {
                    break;
                }
                descriptor[0] = (byte)first;
                ReadExactly(s, descriptor, 1, 31);
                // The name takes up to 11 bytes and ends at the first zero byte; if none of the 11
                // bytes is zero, all 11 are used.
                int nameEnd = Array.IndexOf(descriptor, (byte)0, 0, 11);
                Column column = new Column();
                column.Name = Encoding.ASCII.GetString(descriptor, 0, nameEnd < 0 ? 11 : nameEnd).Trim();
                column.Type = (char)descriptor[11];
                column.Length = descriptor[16];
                column.Decimals = descriptor[17];
                column.Offset = offset;
                offset += column.Length;
                this.columns.Add(column);
            }
        }

        private static void ReadExactly(Stream s, byte[] buffer)
        {
            ReadExactly(s, buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this loops until count bytes have
        /// arrived. A short file raises EndOfStreamException instead of leaving part of the buffer
        /// stale.
        /// </summary>
        private static void ReadExactly(Stream s, byte[] buffer, int start, int count)
        {
            while (count > 0)
            {
                int n = s.Read(buffer, start, count);
                if (n <= 0)
                {
                    throw new EndOfStreamException();
                }
                start += n;
                count -= n;
            }
        }

        private static Type ColumnType(Column column)
        {
            switch (column.Type)
            {
                case 'N':
                case 'F':
                    // Nine digits always fit in an Int32, so longer integer fields use long. For
                    // example, N with length 11 and 0 decimals gives long, and N with length 9
                    // gives int. Any decimals, or type F, gives double.
                    return column.Decimals > 0 || column.Type == 'F' ? typeof(double) : (column.Length > 9 ? typeof(long) : typeof(int));
                case 'D':
                    return typeof(DateTime);
                case 'L':
                    return typeof(bool);
                default:
                    return typeof(string);
            }
        }

        /// <summary>Opens the table before its first record; with rebuildFields the fields come from the descriptors.</summary>
        protected override void Open(bool rebuildFields)
        {
            this.CloseReader();
            // FileShare.ReadWrite lets the table be read while another handle has it open for
            // writing.
            this.stream = new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            this.ReadHeader(this.stream);
            this.stream.Position = this.headerLength;
            this.recordIndex = 0;
            this.record = new byte[this.recordLength];
            // The field list is also built when it has no fields yet, even if rebuildFields is
            // false.
            if (rebuildFields || this.Fields.RecordCount == 0)
            {
                this.Fields.D();
                foreach (Column column in this.columns)
                {
                    this.AddField(column.Name, ColumnType(column));
                }
            }
        }

        /// <summary>Moves to the next record that is not marked deleted.</summary>
        public override bool Read()
        {
            if (this.stream == null)
            {
                return false;
            }
            while (this.recordIndex < this.recordCount)
            {
                // The index advances before the read, so deleted records also count toward
                // recordCount. Every record is read in full, which keeps the stream aligned on
                // record boundaries.
                this.recordIndex++;
                ReadExactly(this.stream, this.record);
                if (this.record[0] != (byte)'*')
                {
                    return true;
                }
            }
            // The stream is closed at the end, so any later Read returns false until Open is
            // called again.
            this.CloseReader();
            return false;
        }

        public override object Value(int columnNumber)
        {
            Column column = this.columns[columnNumber];
            string text = this.encoding.GetString(this.record, column.Offset, column.Length);
            string trimmed = text.Trim();
            switch (column.Type)
            {
                case 'N':
                case 'F':
                    // A numeric field that is blank, or made only of '*', is returned as DBNull
                    // rather than parsed.
                    if (trimmed.Length == 0 || trimmed.Trim('*').Length == 0)
                    {
                        return DBNull.Value;
                    }
                    Type type = ColumnType(column);
                    if (type == typeof(double))
                    {
                        return double.Parse(trimmed, CultureInfo.InvariantCulture);
                    }
                    if (type == typeof(long))
                    {
                        return long.Parse(trimmed, CultureInfo.InvariantCulture);
                    }
                    return int.Parse(trimmed, CultureInfo.InvariantCulture);
                case 'D':
                    DateTime date;
                    // Dates are stored as eight digits, e.g. "20240131". Blank or malformed dates
                    // become DBNull.
                    if (DateTime.TryParseExact(trimmed, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                    {
                        return date;
                    }
                    return DBNull.Value;
                case 'L':
                    if (trimmed.Length == 0 || trimmed == "?")
                    {
                        return DBNull.Value;
                    }
                    // T, t, Y and y read as true; every other non-blank character except '?' reads
                    // as false.
                    return "TtYy".IndexOf(trimmed[0]) >= 0;
                default:
                    // Character fields keep their leading spaces; only the right-hand padding is
                    // removed.
                    return text.TrimEnd();
            }
        }

        private void CloseReader()
        {
            if (this.stream != null)
            {
                this.stream.Close();
                this.stream = null;
            }
        }

        #endregion

        #region writing

        public override void ResetMapping()
        {
            this.CloseReader();
            this.CloseWriter();
        }

        /// <summary>
        /// Starts the file anew with one column per field (overwrite, or no file yet); otherwise
        /// opens the existing table to append rows in its own column order.
        /// </summary>
        public override bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            this.CloseReader();
            this.CloseWriter();
            this.UseTableFile(targetName);
            // 33 bytes is the 32-byte header plus at least one more byte. In this append path the
            // columns come from the file's own descriptors, the fields argument is not used, and
            // the field list is left as it is.
            if (!overwrite && File.Exists(this.path) && new FileInfo(this.path).Length >= 33)
            {
                this.output = new FileStream(this.path, FileMode.Open, FileAccess.ReadWrite);
                this.ReadHeader(this.output);
                this.written = this.recordCount;
                // Writing resumes right after the last record, over the old 0x1A end mark. For
                // example, a header of 97 bytes, records of 30 bytes and 4 records gives position
                // 217.
                this.output.Position = this.headerLength + (long)this.recordLength * this.recordCount;
                return true;
            }
            this.columns = new List<Column>();
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            int offset = 1;
            foreach (MatchField field in fields)
            {
                Column column = NewColumn(field);
                string name = column.Name;
                int n = 2;
                // Duplicate names are compared without regard to case. Each later duplicate is cut
                // short to make room for a number, e.g. a second "CUSTOMERNA" becomes
                // "CUSTOMERN2", and a tenth becomes "CUSTOMER10".
                while (names.Contains(column.Name))
                {
                    string suffix = n.ToString();
                    column.Name = name.Substring(0, Math.Min(name.Length, 10 - suffix.Length)) + suffix;
                    n++;
                }
                names.Add(column.Name);
                column.Offset = offset;
                offset += column.Length;
                this.columns.Add(column);
            }
            // The record length includes the one-byte deletion flag: 1 plus the sum of the field
            // lengths.
            this.recordLength = offset;
            // One 32-byte header, one 32-byte descriptor per column and the 0x0D byte; three
            // columns give 129.
            this.headerLength = 32 + 32 * this.columns.Count + 1;
            this.recordCount = 0;
            this.written = 0;
            this.output = new FileStream(this.path, FileMode.Create, FileAccess.ReadWrite);
            // The header goes out with a count of 0 at this point; CloseWriter writes the real
            // count later.
            this.WriteHeader();
            foreach (Column column in this.columns)
            {
                byte[] descriptor = new byte[32];
                byte[] nameBytes = Encoding.ASCII.GetBytes(column.Name);
                // At most 10 name bytes are copied, so byte 10 of the descriptor stays zero and
                // ends the name. Bytes 12 to 15 are left zero.
                Array.Copy(nameBytes, descriptor, Math.Min(10, nameBytes.Length));
                descriptor[11] = (byte)column.Type;
                descriptor[16] = (byte)column.Length;
                descriptor[17] = (byte)column.Decimals;
                this.output.Write(descriptor, 0, 32);
            }
            this.output.WriteByte(0x0D);
            this.Fields.D();
            foreach (Column column in this.columns)
            {
                this.AddField(column.Name, ColumnType(column));
            }
            return true;
        }

        /// <summary>The dBase column for a field: names are cut to 10 ASCII characters.</summary>
        private static Column NewColumn(MatchField field)
        {
            Column column = new Column();
            StringBuilder name = new StringBuilder();
            foreach (char c in field.Name ?? string.Empty)
            {
                // Only ASCII letters, digits and '_' are kept, and copying stops at 10 characters.
                // A name with none of these becomes "FIELD".
                if (c < 128 && (char.IsLetterOrDigit(c) || c == '_'))
                {
                    name.Append(c);
                }
                if (name.Length == 10)
                {
                    break;
                }
            }
            column.Name = name.Length == 0 ? "FIELD" : name.ToString();
            Type type = field.ValueType;
            if (type == typeof(bool))
            {
                column.Type = 'L';
                column.Length = 1;
            }
            else if (type == typeof(DateTime))
            {
                column.Type = 'D';
                column.Length = 8;
            }
            else if (type == typeof(byte) || type == typeof(short) || type == typeof(int))
            {
                column.Type = 'N';
                // Integer types get 11 characters, which holds any Int32 including its sign.
                // ColumnType maps that length back to long when the file is read.
                column.Length = 11;
            }
            else if (type == typeof(long))
            {
                column.Type = 'N';
                column.Length = 20;
            }
            else if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
            {
                column.Type = 'N';
                column.Length = 20;
                column.Decimals = 6;
            }
            else
            {
                column.Type = 'C';
                // The width comes from field.GetSortOrder(), clamped to 1 to 254; for example, 0
                // gives 1 and 300 gives 254.
                column.Length = Math.Min(254, Math.Max(1, field.GetSortOrder()));
            }
            return column;
        }

        private void WriteHeader()
        {
            byte[] head = new byte[32];
            DateTime now = DateTime.Now;
            // Version byte 0x03, then the date of the last update as year minus 1900, month and
            // day. For 2024 the year byte is 124.
            head[0] = 0x03;
            head[1] = (byte)(now.Year - 1900);
            head[2] = (byte)now.Month;
            head[3] = (byte)now.Day;
            BitConverter.GetBytes(this.written).CopyTo(head, 4);
            BitConverter.GetBytes((short)this.headerLength).CopyTo(head, 8);
            BitConverter.GetBytes((short)this.recordLength).CopyTo(head, 10);
            this.output.Position = 0;
            this.output.Write(head, 0, 32);
        }

        /// <summary>Appends one record; values go to the columns in order.</summary>
        public override void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            if (this.output == null)
            {
                // Without an open writer, the first record opens the table in append mode, so an
                // existing file keeps its rows.
                this.TryMapFields(fieldName, fieldName, fields, false);
            }
            byte[] data = new byte[this.recordLength];
            for (int i = 0; i < data.Length; i++)
            {
                // Filling with spaces also sets byte 0 to a space, which marks the record as not
                // deleted. Columns that have no value left stay blank.
                data[i] = (byte)' ';
            }
            // Values are matched to columns by position; extra values are ignored.
            for (int i = 0; i < this.columns.Count && i < values.Count; i++)
            {
                Column column = this.columns[i];
                string text = this.FormatValue(column, values[i]);
                byte[] bytes = this.encoding.GetBytes(text);
                int length = Math.Min(bytes.Length, column.Length);
                if (column.Type == 'N' || column.Type == 'F')
                {
                    // Numbers are right-aligned within their field, and all other types are
                    // left-aligned. Text is cut to the field length.
                    Array.Copy(bytes, 0, data, column.Offset + column.Length - length, length);
                }
                else
                {
                    Array.Copy(bytes, 0, data, column.Offset, length);
                }
            }
            this.output.Write(data, 0, data.Length);
            this.written++;
        }

        private string FormatValue(Column column, object value)
        {
            if (value == null || value == DBNull.Value)
            {
                // A blank field is written for null. It reads back as DBNull for N, F, D and L
                // fields, and as an empty string for character fields.
                return string.Empty;
            }
            switch (column.Type)
            {
                case 'N':
                case 'F':
                    double number;
                    if (!double.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out number))
                    {
                        return string.Empty;
                    }
                    // The value is printed with the column's decimal places, e.g. 3.14159 with 6
                    // decimals gives "3.141590", and 42 with 0 decimals gives "42". Text that
                    // cannot be parsed as a number is left blank.
                    return number.ToString("F" + column.Decimals, CultureInfo.InvariantCulture);
                case 'D':
                    DateTime date;
                    if (value is DateTime)
                    {
                        return ((DateTime)value).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    }
                    // Non-DateTime values are parsed with the current culture. If parsing fails,
                    // the field is left blank.
                    return DateTime.TryParse(Convert.ToString(value), out date) ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : string.Empty;
                case 'L':
                    if (value is bool)
                    {
                        return (bool)value ? "T" : "F";
                    }
                    string t = Convert.ToString(value).Trim();
                    // Empty text is stored as "?", which Value reads back as DBNull. The
                    // characters T, t, Y, y and 1 are stored as "T".
                    return t.Length == 0 ? "?" : ("TtYy1".IndexOf(t[0]) >= 0 ? "T" : "F");
                default:
                    return Convert.ToString(value);
            }
        }

        /// <summary>Writes the record count and end mark and closes the file.</summary>
        public override void CommitMapping()
        {
            this.CloseReader();
            this.CloseWriter();
        }

        private void CloseWriter()
        {
            if (this.output != null)
            {
                // For example, a 129-byte header, 30-byte records and 2 records written put the
                // 0x1A at position 189, and the file ends at 190.
                long end = this.headerLength + (long)this.recordLength * this.written;
                this.output.Position = end;
                this.output.WriteByte(0x1A);
                // Truncating the file right after the end mark removes any bytes left over from an
                // older, longer file.
                this.output.SetLength(end + 1);
                byte[] count = BitConverter.GetBytes(this.written);
                this.output.Position = 4;
                // The final count overwrites the count that WriteHeader wrote when the file was
                // created, or the old count when appending.
                this.output.Write(count, 0, 4);
                this.output.Close();
                this.output = null;
            }
        }

        public override void Dispose()
        {
            this.CloseReader();
            this.CloseWriter();
        }

        #endregion
    }
}
