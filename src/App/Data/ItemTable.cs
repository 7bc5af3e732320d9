using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Analysis;
using ColumnMapping;
using App.Index;
using Matching;

namespace App.Data
{
    /// <summary>
    /// Fixed-width text file as a source and as an export target. The file's column layout
    /// (C()), the line records start at and the delimiter between columns are kept in a layout
    /// file (C(path) saves it, c(path) loads it); a layout file beside the data file with the
    /// layout extension is loaded when the table is opened by file name.
    /// </summary>
    public class ItemTable : FileDataSource
    {
        public delegate void ReaderStatusHandler();

        public delegate void ReaderProgressHandler();

        public delegate void ReaderRecordHandler();

        /// <summary>Raised when a loaded layout replaces the columns.</summary>
        public event ReaderStatusHandler cwy;

        /// <summary>Raised when a loaded layout changes the start line.</summary>
        public event ReaderProgressHandler cwz;

        /// <summary>Raised when a loaded layout changes the delimiter.</summary>
        public event ReaderRecordHandler cxa;

        // Layout file element and attribute names.
        private const string LayoutElement = "layout";
        private const string ColumnElement = "column";
        private const string StartAttribute = "start";
        private const string DelimiterAttribute = "delimiter";
        private const string SizesAttribute = "fixedSizes";
        private const string HeaderAttribute = "header";
        private const string NameAttribute = "name";
        private const string TypeAttribute = "type";
        private const string WidthAttribute = "width";

        private int startLine;
        private bool fixedSizes = true;
        private readonly FixedWidthLayout layout = new FixedWidthLayout();

        // preview lines (A(out)/a(out))
        private StreamReader lineReader;

        // records (C(int), Read)
        private StreamReader recordReader;
        private int recordIndex = -1;

        private StreamWriter writer;

        public ItemTable() : base(DataSourceType.FixedWidthTextFile)
        {
            this.hasHeader = false;
        }

        /// <summary>Opens the file and the layout file beside it, when there is one.</summary>
        public ItemTable(string file) : this(file, false, true)
        {
        }

        public ItemTable(string file, bool hasHeader, bool loadLayout) : base(DataSourceType.FixedWidthTextFile, file)
        {
            this.hasHeader = hasHeader;
            if (loadLayout)
            {
                string layoutFile = Path.ChangeExtension(file, UiText.DG());
                if (File.Exists(layoutFile))
                {
                    this.c(layoutFile);
                }
            }
        }

        #region layout

        public FixedWidthLayout C()
        {
            return this.layout;
        }

        /// <summary>The first line (counting from 0) records start at.</summary>
        public int G()
        {
            return this.startLine;
        }

        public void a(int line)
        {
            this.startLine = Math.Max(0, line);
            this.CloseRecords();
        }

        /// <summary>Whether records are cut by the column widths (else split on the delimiter).</summary>
        public void A(bool applySizes)
        {
            this.fixedSizes = applySizes;
            this.CloseRecords();
        }

        /// <summary>Saves the layout file.</summary>
        public void C(string layoutFile)
        {
            using (FileStream stream = File.Create(layoutFile))
            {
                this.WriteLayout(stream);
            }
        }

        private void WriteLayout(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter xml = XmlWriter.Create(stream, settings))
            {
                xml.WriteStartElement(LayoutElement);
                xml.WriteAttributeString(StartAttribute, this.startLine.ToString(CultureInfo.InvariantCulture));
                xml.WriteAttributeString(DelimiterAttribute, this.layout.b());
                xml.WriteAttributeString(SizesAttribute, this.fixedSizes ? "1" : "0");
                xml.WriteAttributeString(HeaderAttribute, this.hasHeader ? "1" : "0");
                for (int i = 0; i < this.layout.c(); i++)
                {
                    Analysis.Cell cell = this.layout.A(i);
                    xml.WriteStartElement(ColumnElement);
                    xml.WriteAttributeString(NameAttribute, cell.A());
                    xml.WriteAttributeString(TypeAttribute, ColumnTypeHelper.A(cell.DataType));
                    xml.WriteAttributeString(WidthAttribute, cell.B().ToString(CultureInfo.InvariantCulture));
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
        }

        /// <summary>Loads a layout file, replacing the columns, start line and delimiter.</summary>
        public void c(string layoutFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(layoutFile);
            this.ReadLayout(document.DocumentElement);
        }

        private void ReadLayout(XmlElement root)
        {
            this.layout.Clear();
            int start;
            int.TryParse(root.GetAttribute(StartAttribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out start);
            this.startLine = Math.Max(0, start);
            this.layout.A(root.GetAttribute(DelimiterAttribute));
            this.fixedSizes = root.GetAttribute(SizesAttribute) != "0";
            this.hasHeader = root.GetAttribute(HeaderAttribute) == "1";
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement column = node as XmlElement;
                if (column == null || column.Name != ColumnElement)
                {
                    continue;
                }
                int width;
                int.TryParse(column.GetAttribute(WidthAttribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out width);
                this.layout.A(column.GetAttribute(NameAttribute), ColumnTypeHelper.a(column.GetAttribute(TypeAttribute)), width);
            }
            this.CloseRecords();
            if (this.cwy != null)
            {
                this.cwy();
            }
            if (this.cwz != null)
            {
                this.cwz();
            }
            if (this.cxa != null)
            {
                this.cxa();
            }
        }

        /// <summary>Writes the layout file that describes the exported data file.</summary>
        public void AddField(string schemaPath)
        {
            this.C(schemaPath);
        }

        #endregion

        #region preview lines

        /// <summary>The file's first line; end is true when the file is empty.</summary>
        public string A(out bool end)
        {
            if (this.lineReader != null)
            {
                this.lineReader.Close();
            }
            this.lineReader = new StreamReader(this.path, Encoding.Default, true);
            return this.a(out end);
        }

        /// <summary>The next line; end is true past the last line.</summary>
        public string a(out bool end)
        {
            string line = this.lineReader == null ? null : this.lineReader.ReadLine();
            end = line == null;
            if (end && this.lineReader != null)
            {
                this.lineReader.Close();
                this.lineReader = null;
            }
            return line ?? string.Empty;
        }

        #endregion

        #region records

        /// <summary>
        /// Reads record i (counting from the start line, after the header line when there is one)
        /// into the columns' values; false when the file has no such record.
        /// </summary>
        public bool C(int record)
        {
            if (this.recordReader == null || record <= this.recordIndex)
            {
                this.OpenRecords();
            }
            string line = null;
            while (this.recordIndex < record)
            {
                line = this.recordReader.ReadLine();
                if (line == null)
                {
                    this.CloseRecords();
                    return false;
                }
                this.recordIndex++;
            }
            this.layout.Parse(line, this.fixedSizes);
            return true;
        }

        private void OpenRecords()
        {
            this.CloseRecords();
            this.recordReader = new StreamReader(this.path, Encoding.Default, true);
            int skip = this.startLine + (this.hasHeader ? 1 : 0);
            for (int i = 0; i < skip && this.recordReader.ReadLine() != null; i++)
            {
            }
            this.recordIndex = -1;
        }

        private void CloseRecords()
        {
            if (this.recordReader != null)
            {
                this.recordReader.Close();
                this.recordReader = null;
            }
            this.recordIndex = -1;
        }

        #endregion

        #region IMapperDataSource: reading

        /// <summary>The layout file's text, kept in the target's Suffix.</summary>
        protected override string LayoutText()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                this.WriteLayout(stream);
                stream.Position = 0L;
                return new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>Restores the layout kept in Suffix; its header flag wins over the target's.</summary>
        protected override void ReadOptions(ExportTarget target)
        {
            if (!string.IsNullOrEmpty(target.Suffix))
            {
                XmlDocument document = new XmlDocument();
                document.LoadXml(target.Suffix);
                this.ReadLayout(document.DocumentElement);
            }
        }

        /// <summary>Starts reading before the first record; with rebuildFields the fields come from the layout.</summary>
        protected override void Open(bool rebuildFields)
        {
            this.OpenRecords();
            if (rebuildFields || this.Fields.RecordCount == 0)
            {
                this.Fields.D();
                for (int i = 0; i < this.layout.c(); i++)
                {
                    this.AddField(this.layout.A(i).A(), this.layout.A(i).DataType);
                }
            }
        }

        public override bool Read()
        {
            if (this.recordReader == null)
            {
                return false;
            }
            return this.C(this.recordIndex + 1);
        }

        /// <summary>The column's trimmed text converted to its type; blank text is DBNull.</summary>
        public override object Value(int columnNumber)
        {
            Analysis.Cell cell = this.layout.A(columnNumber);
            string text = Convert.ToString(cell.b()).Trim();
            if (text.Length == 0)
            {
                return DBNull.Value;
            }
            return DbProvider.A(text, cell.DataType);
        }

        #endregion

        #region IMapperDataSource: writing

        public override void ResetMapping()
        {
            this.CloseWriter();
        }

        /// <summary>
        /// Lays out one column per field, as wide as its longest value (and its name when a
        /// header is written), and opens the file: overwrite starts it anew, otherwise rows are
        /// appended.
        /// </summary>
        public override bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            this.CloseRecords();
            this.CloseWriter();
            this.UseTableFile(targetName);
            this.layout.Clear();
            foreach (MatchField field in fields)
            {
                int width = Math.Max(TextWidth(field.ValueType), field.GetSortOrder());
                if (this.hasHeader)
                {
                    width = Math.Max(width, field.Name.Length);
                }
                this.layout.A(field.Name, field.ValueType, width);
            }
            this.startLine = 0;
            bool fresh = overwrite || !File.Exists(this.path);
            this.writer = new StreamWriter(this.path, !fresh, Encoding.Default);
            if (fresh && this.hasHeader)
            {
                List<object> names = new List<object>();
                foreach (MatchField field in fields)
                {
                    names.Add(field.Name);
                }
                this.writer.WriteLine(this.layout.Format(names));
            }
            return true;
        }

        /// <summary>The widest text a value of the type is written as (the scan measures only text).</summary>
        private static int TextWidth(Type type)
        {
            if (type == typeof(bool)) return 5;
            if (type == typeof(byte)) return 3;
            if (type == typeof(short)) return 6;
            if (type == typeof(int)) return 11;
            if (type == typeof(long)) return 20;
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) return 24;
            if (type == typeof(DateTime)) return 19;
            return 1;
        }

        public override void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            if (this.writer == null)
            {
                this.TryMapFields(fieldName, fieldName, fields, false);
            }
            List<object> texts = new List<object>();
            foreach (object value in values)
            {
                texts.Add(value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                    : value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture) : value);
            }
            this.writer.WriteLine(this.layout.Format(texts));
        }

        public override void CommitMapping()
        {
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

        #endregion

        public override void Dispose()
        {
            if (this.lineReader != null)
            {
                this.lineReader.Close();
                this.lineReader = null;
            }
            this.CloseRecords();
            this.CloseWriter();
        }
    }
}
