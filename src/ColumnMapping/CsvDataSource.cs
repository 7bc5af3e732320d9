/*
 * Reads a delimited text file one record at a time through a character-level parser, and writes
 * records back with quoting where a value needs it. For reading, Open positions the reader past
 * the header, or back at the top when the file has none, and Read and Value then walk the records.
 * For writing, TryMapFields opens the writer and may write the header, MapFieldValues writes one
 * row per call, and CommitMapping closes the file. The reader and writer are both held in fields,
 * and opening, resetting, committing or disposing closes one or both of them first. The options
 * are kept as connection-string text, with each character stored as its code.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using App.Index;
using Matching;

namespace ColumnMapping
{
    /// <summary>
    /// Delimited text file (CSV and its tab, semicolon, space or custom-separated kin) as a source
    /// and as an export target. Quoted values may hold the separator, the quote (escaped by the
    /// escape character) and line breaks; lines starting with the comment character and empty
    /// lines are skipped.
    /// </summary>
    public class CsvDataSource : FileDataSource
    {
        /// <summary>
        /// These shared defaults are copied into each instance's fields when it is constructed, so
        /// changing them affects only instances created afterwards.
        /// </summary>
        public static char DefaultSeparator = ',';
        public static char DefaultQuote = '"';
        public static char DefaultEscapeChar = '"';
        public static char DefaultCommentChar = '#';

        // Keys of the options stored in ExportTarget.Prefix.
        private const string SeparatorKey = "Separator";
        private const string QuoteKey = "Quote";
        private const string EscapeKey = "Escape";
        private const string CommentKey = "Comment";
        private const string EncodingKey = "Encoding";
        /// <summary>
        /// ReadOptions treats any stored value here other than "No" as meaning the file has a
        /// header.
        /// </summary>
        private const string HeaderKey = "HDR";

        private char separator = DefaultSeparator;
        private char quote = DefaultQuote;
        private char escape = DefaultEscapeChar;
        private char comment = DefaultCommentChar;
        /// <summary>
        /// The encoding is used for writing; when reading, a byte order mark at the start of the
        /// file takes precedence, because Open passes true for detection.
        /// </summary>
        private Encoding encoding = Encoding.UTF8;

        private TextReader reader;
        /// <summary>
        /// This holds the record last returned by Read; it is null before the first Read and after
        /// the end of the file.
        /// </summary>
        private List<string> current;
        private TextWriter writer;

        public CsvDataSource() : base(DataSourceType.CSV)
        {
        }

        public CsvDataSource(string file) : base(DataSourceType.CSV, file)
        {
        }

        public CsvDataSource(string file, bool hasHeader, char separator, char quote, char escape, char comment, string encodingName)
            : this(file)
        {
            // The chained constructor has already run by this point, so these assignments replace
            // the defaults; hasHeader is inherited from the base class.
            this.hasHeader = hasHeader;
            this.separator = separator;
            this.quote = quote;
            this.escape = escape;
            this.comment = comment;
            this.encoding = FindEncoding(encodingName);
        }

        /// <summary>
        /// Finds an encoding by its web name, code page or display name (the options dialog gives
        /// display names such as "Unicode (UTF-8)"); UTF-8 when none matches.
        /// </summary>
        public static Encoding FindEncoding(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return Encoding.UTF8;
            }
            // The system's encoding list is searched first, matching by web name, display name or
            // code page written as text, so "65001" finds UTF-8.
            foreach (EncodingInfo info in Encoding.GetEncodings())
            {
                if (string.Equals(info.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(info.DisplayName, name, StringComparison.OrdinalIgnoreCase)
                    || info.CodePage.ToString() == name)
                {
                    return info.GetEncoding();
                }
            }
            // The standard instances are checked second, by EncodingName and WebName, for names
            // the first pass did not match.
            Encoding[] known = { Encoding.ASCII, Encoding.BigEndianUnicode, Encoding.Default, Encoding.Unicode, Encoding.UTF32, Encoding.UTF7, Encoding.UTF8 };
            foreach (Encoding e in known)
            {
                if (string.Equals(e.EncodingName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(e.WebName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return e;
                }
            }
            return Encoding.UTF8;
        }

        #region settings

        protected override string OptionsText()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            // Each character is stored as its decimal code, so a tab is stored as 9 and a
            // semicolon as 59; whitespace and the builder's own ';' and '=' therefore come back
            // intact through OptionChar.
            builder[SeparatorKey] = ((int)this.separator).ToString();
            builder[QuoteKey] = ((int)this.quote).ToString();
            builder[EscapeKey] = ((int)this.escape).ToString();
            builder[CommentKey] = ((int)this.comment).ToString();
            builder[EncodingKey] = this.encoding.WebName;
            builder[HeaderKey] = this.hasHeader ? "Yes" : "No";
            return builder.ConnectionString;
        }

        protected override void ReadOptions(ExportTarget target)
        {
            string text = target.Prefix;
            // An empty prefix leaves every option as it currently is.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = text;
            this.separator = OptionChar(builder, SeparatorKey, this.separator);
            this.quote = OptionChar(builder, QuoteKey, this.quote);
            this.escape = OptionChar(builder, EscapeKey, this.escape);
            this.comment = OptionChar(builder, CommentKey, this.comment);
            object value;
            if (builder.TryGetValue(EncodingKey, out value))
            {
                this.encoding = FindEncoding(Convert.ToString(value));
            }
            if (builder.TryGetValue(HeaderKey, out value))
            {
                this.hasHeader = !string.Equals(Convert.ToString(value), "No", StringComparison.OrdinalIgnoreCase);
            }
        }

        private static char OptionChar(DbConnectionStringBuilder builder, string key, char fallback)
        {
            object value;
            int code;
            // A missing or non-numeric value keeps the fallback. A stored 0 gives '\0', which for
            // the comment character turns off comment skipping in ReadRecord.
            if (builder.TryGetValue(key, out value) && int.TryParse(Convert.ToString(value), out code))
            {
                return (char)code;
            }
            return fallback;
        }

        #endregion

        #region reading

        /// <summary>
        /// Opens the file at its start. With rebuildFields the field list is made from the header
        /// (or numbered when the file has none); a blank name becomes the prefix plus its index and
        /// a taken name gets the first free number from 2 up.
        /// </summary>
        public override void SetFieldSelected(ExportTarget target, bool rebuildFields)
        {
            if (!string.IsNullOrEmpty(target.DataType))
            {
                this.tableName = target.DataType;
            }
            this.Open(rebuildFields);
        }

        protected override void Open(bool rebuildFields)
        {
            this.CloseReader();
            // The final true lets a byte order mark override the configured encoding.
            this.reader = new StreamReader(this.path, this.encoding, true);
            List<string> first = null;
            // The first record is needed either to skip the header or to count the fields. When
            // the fields already exist and there is no header, nothing is read.
            if (this.hasHeader || rebuildFields || this.Fields.RecordCount == 0)
            {
                first = this.ReadRecord();
            }
            if (rebuildFields || this.Fields.RecordCount == 0)
            {
                this.Fields.D();
                // The field count comes from the first record, so an empty file gives no fields.
                int count = first == null ? 0 : first.Count;
                for (int i = 0; i < count; i++)
                {
                    this.AddHeaderField(this.hasHeader ? first[i].Trim() : string.Empty, i);
                }
            }
            // Reopening the file is the only way to rewind here, because the StreamReader has
            // already consumed the first record.
            if (!this.hasHeader && first != null)
            {
                // Without a header the first record is data: start again at the top.
                this.CloseReader();
                this.reader = new StreamReader(this.path, this.encoding, true);
            }
        }

        /// <summary>
        /// The next record's values, or null at the end of the file. Empty lines and comment lines
        /// are skipped.
        /// </summary>
        private List<string> ReadRecord()
        {
            // This loop runs only at the start of a record. A comment character found later in a
            // line, or inside a field, is ordinary data.
            while (true)
            {
                int c = this.reader.Peek();
                if (c < 0)
                {
                    return null;
                }
                if (c == '\r' || c == '\n')
                {
                    this.reader.Read();
                    continue;
                }
                if (c == this.comment && this.comment != '\0')
                {
                    this.reader.ReadLine();
                    continue;
                }
                break;
            }
            List<string> values = new List<string>();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            // The quoted flag means the parser is inside quotes. The wasQuoted flag means the
            // current field has already had its quoted part, so a later quote in the same field is
            // literal.
            bool wasQuoted = false;
            while (true)
            {
                int next = this.reader.Read();
                if (next < 0)
                {
                    // At the end of the file the last field is completed even without a final
                    // newline. An unclosed quote therefore runs up to the end of the file.
                    values.Add(value.ToString());
                    return values;
                }
                char ch = (char)next;
                if (quoted)
                {
                    // This test comes before the closing-quote test. With the default escape, the
                    // input "a""b" gives a"b rather than closing the quote after a. With a
                    // backslash escape, \" gives a quote, and a lone backslash is kept as written.
                    if (ch == this.escape && this.reader.Peek() == this.quote)
                    {
                        // An escaped quote (a doubled quote when escape and quote are the same
                        // character) is one quote in the value.
                        this.reader.Read();
                        value.Append(this.quote);
                        continue;
                    }
                    if (ch == this.quote)
                    {
                        quoted = false;
                        continue;
                    }
                    value.Append(ch);
                    continue;
                }
                // A quote opens quoting only as the first character of a field. In ab"c, and in
                // "a" with a leading space, the quotes are kept literally.
                if (ch == this.quote && value.Length == 0 && !wasQuoted)
                {
                    quoted = true;
                    wasQuoted = true;
                    continue;
                }
                if (ch == this.separator)
                {
                    values.Add(value.ToString());
                    value.Length = 0;
                    wasQuoted = false;
                    continue;
                }
                // Line breaks inside quotes were already appended by the quoted branch above, so
                // only unquoted ones end the record. A CR followed by LF counts as a single break.
                if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && this.reader.Peek() == '\n')
                    {
                        this.reader.Read();
                    }
                    values.Add(value.ToString());
                    return values;
                }
                value.Append(ch);
            }
        }

        public override bool Read()
        {
            if (this.reader == null)
            {
                return false;
            }
            this.current = this.ReadRecord();
            if (this.current == null)
            {
                // Once the reader is closed at the end of the file, later calls return false until
                // Open runs again.
                this.CloseReader();
                return false;
            }
            return true;
        }

        /// <summary>A column the current record lacks reads as DBNull.</summary>
        public override object Value(int columnNumber)
        {
            // A record that is shorter than the field list reads as DBNull in its missing columns
            // instead of throwing.
            if (this.current == null || columnNumber >= this.current.Count)
            {
                return DBNull.Value;
            }
            return this.current[columnNumber];
        }

        private void CloseReader()
        {
            if (this.reader != null)
            {
                this.reader.Close();
                this.reader = null;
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
        /// Opens the file for writing: overwrite (or a missing or empty file) starts it anew with
        /// the header, otherwise rows are appended.
        /// </summary>
        public override bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            this.CloseReader();
            this.CloseWriter();
            this.UseTableFile(targetName);
            // A file that exists but is empty counts as fresh, so it gets a header. Otherwise the
            // StreamWriter is opened in append mode and no header is written.
            bool fresh = overwrite || !File.Exists(this.path) || new FileInfo(this.path).Length == 0;
            this.writer = new StreamWriter(this.path, !fresh, this.encoding);
            if (fresh && this.hasHeader)
            {
                List<object> names = new List<object>();
                foreach (MatchField field in fields)
                {
                    names.Add(field.Name);
                }
                this.WriteRecord(names);
            }
            // Every field is registered as a string because the file holds only text.
            this.Fields.D();
            foreach (MatchField field in fields)
            {
                this.AddField(field.Name, typeof(string));
            }
            return true;
        }

        public override void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            // When no writer is open, this calls TryMapFields with overwrite false, so rows are
            // appended to an existing non-empty file.
            if (this.writer == null)
            {
                this.TryMapFields(fieldName, fieldName, fields, false);
            }
            this.WriteRecord(values);
        }

        private void WriteRecord(List<object> values)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (i > 0)
                {
                    this.writer.Write(this.separator);
                }
                object value = values[i];
                // Null and DBNull are both written as empty fields, which read back as empty
                // strings, not DBNull.
                string text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);
                // A value is quoted when it holds the separator, the quote or a line break, or
                // when it begins with the comment character; the last case stops ReadRecord from
                // skipping the line when the value is the first field. For example, a,b is written
                // as "a,b".
                if (text.IndexOf(this.separator) >= 0 || text.IndexOf(this.quote) >= 0 || text.IndexOf('\n') >= 0
                    || text.IndexOf('\r') >= 0 || (text.Length > 0 && text[0] == this.comment))
                {
                    // Each quote in the value is preceded by the escape character. With the
                    // defaults, say "hi" becomes "say ""hi""", which ReadRecord reads back
                    // unchanged.
                    text = this.quote + text.Replace(this.quote.ToString(), this.escape.ToString() + this.quote) + this.quote;
                }
                this.writer.Write(text);
            }
            // WriteLine uses the writer's newline sequence, and ReadRecord accepts CR, LF or CRLF
            // as a line break.
            this.writer.WriteLine();
        }

        /// <summary>Closes the file, finishing what was written.</summary>
        public override void CommitMapping()
        {
            // Closing the writer flushes its buffered text to the file, so rows written earlier
            // reach the disk only at this point or at Dispose.
            this.CloseReader();
            this.CloseWriter();
        }

        private void CloseWriter()
        {
            if (this.writer != null)
            {
                this.writer.Close();
                this.writer = null;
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
