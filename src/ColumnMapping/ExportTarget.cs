/*
 * Converts one row of the project's source table, laid out by ProjectDocument.SourceColumns, into
 * plain properties and back again. LoadFromRow decrypts the part of the kind text that follows a
 * marker, and turns a temp-folder token in the query text into the common data folder path.
 * SaveToRow reverses both steps when writing. ToString and LoadFromXml carry the same row as XML
 * through a one-row table built by ProjectDocument.BuildSourceTable. Several accessors near the
 * end expose the stored fields under other names.
 */
using System;
using System.IO;
using System.Data;
using Matching;
using Analysis;

namespace ColumnMapping
{
    public class ExportTarget
    {
        #region members

        private string name;

        private int position;

        private bool has_header;

        private string prefix;

        private string suffix;

        private string data_type;

        private string default_value;

        private string replace_text;

        private DataTable table;

        #endregion

        #region constructor

        public ExportTarget()
        {
            
        }

        public ExportTarget(DataRow row)
        {
            this.LoadFromRow(row);
        }

        #endregion

        #region temp folder token

        /// <summary>
        /// Placeholder that stands in the stored query text where the common data folder path
        /// appears in memory.
        /// </summary>
        private string TempFolderToken
        {
            get
            {
                return UiText.TempFolderToken();
            }
        }

        #endregion

        #region encode / decode secret part

        /// <summary>
        /// Encrypts only the text after the first occurrence of the marker and keeps everything up
        /// to and including the marker as it is; text without the marker is returned unchanged.
        /// Example: "head" + marker + "tail" becomes "head" + marker + TextCipher.Encrypt("tail").
        /// </summary>
        private string EncodeSecret(string text)
        {
            string ret = text;

            string marker = UiText.SecretMarker();

            int pos = text.IndexOf(marker);

            if (pos != -1)
            {
                pos += marker.Length;

                string secret = text.Substring(pos);

                string encoded = TextCipher.Encrypt(secret);

                ret = text.Substring(0, pos) + encoded;
            }

            return ret;
        }

        /// <summary>
        /// Reverse of EncodeSecret: the same split at the first marker, with TextCipher.Decrypt
        /// applied to the tail.
        /// </summary>
        private string DecodeSecret(string text)
        {
            string ret = text;

            string marker = UiText.SecretMarker();

            int pos = text.IndexOf(marker);

            if (pos != -1)
            {
                pos += marker.Length;

                string secret = text.Substring(pos);

                string decoded = TextCipher.Decrypt(secret);

                ret = text.Substring(0, pos) + decoded;
            }

            return ret;
        }

        #endregion

        #region parse from data row

        /// <summary>
        /// The title, kind and fields columns are cast directly, so they must hold values. The
        /// storage, connection, query and display-name columns fall back to UiText.EmptyText when
        /// they hold DBNull.
        /// </summary>
        public void LoadFromRow(DataRow row)
        {
            this.Name = (string)row[ProjectDocument.SourceColumns.TitleColumn];

            // A detached row has no index in its table, so Position keeps its earlier value.
            if (row.RowState != DataRowState.Detached)
            {
                this.Position = row.Table.Rows.IndexOf(row);
            }

            this.Prefix = this.DecodeSecret((string)row[ProjectDocument.SourceColumns.SourceKindColumn]);

            this.Suffix = row[ProjectDocument.SourceColumns.StorageColumn] != DBNull.Value ? (string)row[ProjectDocument.SourceColumns.StorageColumn] : UiText.EmptyText;

            this.DataType = row[ProjectDocument.SourceColumns.ConnectionColumn] != DBNull.Value ? (string)row[ProjectDocument.SourceColumns.ConnectionColumn] : UiText.EmptyText;

            this.ReplaceText = row[ProjectDocument.SourceColumns.QueryColumn] != DBNull.Value ? (string)row[ProjectDocument.SourceColumns.QueryColumn] : UiText.EmptyText;

            // Replaces the stored token with this machine's common data folder path; this runs
            // after the DBNull fallback, so it works on the text already chosen.
            this.ReplaceText = this.ReplaceText.Replace(this.TempFolderToken, StoragePaths.GetCommonDataFolder());

            this.DefaultValue = row[ProjectDocument.SourceColumns.DisplayNameColumn] != DBNull.Value ? (string)row[ProjectDocument.SourceColumns.DisplayNameColumn] : UiText.EmptyText;

            this.Table = (DataTable)row[ProjectDocument.SourceColumns.FieldsColumn];
        }

        #endregion

        #region write a parse into a data table record row

        public void SaveToRow(DataRow row)
        {
            row[ProjectDocument.SourceColumns.TitleColumn] = this.Name;
            // Only the source at position 0 is marked as selected; LoadFromRow does not read this
            // column back.
            row[ProjectDocument.SourceColumns.SelectedColumn] = this.Position == 0;
            // Re-encrypts the part of Prefix after the marker, reversing the DecodeSecret call in
            // LoadFromRow.
            row[ProjectDocument.SourceColumns.SourceKindColumn] = this.EncodeSecret(this.Prefix);
            row[ProjectDocument.SourceColumns.StorageColumn] = this.Suffix;
            row[ProjectDocument.SourceColumns.ConnectionColumn] = this.DataType;
            // Swaps the common data folder path back to the token. string.Replace is
            // case-sensitive, so a path with different casing is stored unchanged.
            row[ProjectDocument.SourceColumns.QueryColumn] = this.ReplaceText.Replace(StoragePaths.GetCommonDataFolder(), this.TempFolderToken);
            row[ProjectDocument.SourceColumns.DisplayNameColumn] = this.DefaultValue;
            row[ProjectDocument.SourceColumns.FieldsColumn] = this.Table;
        }

        #endregion

        #region overwrite ToString()
        /// <summary>
        /// Returns XML, not a display name: the row is saved into a fresh one-row source table,
        /// which is then written without its schema.
        /// </summary>
        public override string ToString()
        {
            DataTable table = ProjectDocument.BuildSourceTable();

            DataRow row = table.NewRow();

            table.Rows.Add(row);

            this.SaveToRow(row);

            MemoryStream stream = new MemoryStream();

            table.WriteXml(stream, XmlWriteMode.IgnoreSchema);

            // Rewinds the stream so the reader starts at the beginning of what WriteXml wrote.
            stream.Position = 0;

            StreamReader sr = new StreamReader(stream);

            string parser = sr.ReadToEnd();

            return parser;
        }
        #endregion

        #region read from string

        /// <summary>
        /// Reads XML in the form that ToString writes. The text is flushed so its bytes reach the
        /// stream, and the stream is rewound before ReadXml. The first row is then loaded, so
        /// Position becomes 0. XML with no rows makes Rows[0] throw.
        /// </summary>
        public void LoadFromXml(string dataParser)
        {
            MemoryStream stream = new MemoryStream();

            StreamWriter sw = new StreamWriter(stream);

            sw.Write(dataParser);

            sw.Flush();

            stream.Position = 0;

            DataTable t = ProjectDocument.BuildSourceTable();

            DataRow row = t.NewRow();

            t.ReadXml(stream);

            this.LoadFromRow(t.Rows[0]);
        }
        #endregion

        #region name

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        #endregion

        #region get data source enum

        /// <summary>
        /// Get data source enum
        /// </summary>
        public DataSourceType GetSourceType()
        {
            // Reads Name as a kind name; an unknown name gives Excel.
            return SourceFactory.ParseSourceType(this.Name);
        }

        #endregion

        #region position

        public int Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }
        #endregion

        #region has header

        public bool HasHeader
        {
            get
            {
                return this.has_header;
            }
            set
            {
                this.has_header = value;
            }
        }

        #endregion

        #region prefix

        public string Prefix
        {
            get
            {
                return this.prefix;
            }
            set
            {
                this.prefix = value;
            }
        }

        #endregion

        #region suffix

        public string Suffix
        {
            get
            {
                return this.suffix;
            }
            set
            {
                this.suffix = value;
            }
        }
        #endregion

        #region data type

        public string DataType
        {
            get
            {
                return this.data_type;
            }
            set
            {
                this.data_type = value;
            }
        }
        #endregion

        #region signature

        public string Signature
        {
            get
            {
                // Joins Suffix and DataType between three pieces of text taken from UiText.
                return UiText.QualifiedNamePrefix() + this.Suffix + UiText.QualifiedNameSeparator() + this.DataType + UiText.QualifiedNameSuffix();
            }
        }
        #endregion

        #region default value

        public string DefaultValue
        {
            get
            {
                return this.default_value;
            }
            set
            {
                this.default_value = value;
            }
        }
        #endregion

        #region replace text

        public string ReplaceText
        {
            get
            {
                return this.replace_text;
            }
            set
            {
                this.replace_text = value;
            }
        }
        #endregion

        #region table

        public DataTable Table
        {
            get
            {
                return this.table;
            }
            set
            {
                this.table = value;
            }
        }
        #endregion

        #region names used by the callers

        /// <summary>
        /// The source kind as text: the DataSourceType name kept in Name.
        /// </summary>
        public string Kind
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// The file a file source reads, kept in ReplaceText.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.ReplaceText;
            }
        }

        /// <summary>
        /// Sets the value FilePath returns; SaveToRow stores it with the common data folder path
        /// replaced by the token.
        /// </summary>
        public void SetFileName(string fileName)
        {
            this.ReplaceText = fileName;
        }

        /// <summary>
        /// The table, sheet or file name of the source, kept in DataType.
        /// </summary>
        public string Spec
        {
            get
            {
                return this.DataType;
            }
        }

        /// <summary>
        /// OutputName, GetName and d each return DataType, the same value as Spec.
        /// </summary>
        public string OutputName
        {
            get
            {
                return this.DataType;
            }
        }

        public string GetName()
        {
            return this.DataType;
        }

        public string d()
        {
            return this.DataType;
        }

        /// <summary>
        /// Sets the value that Spec, OutputName, GetName and d return.
        /// </summary>
        public void D(string name)
        {
            this.DataType = name;
        }

        /// <summary>
        /// The query text a database source runs; empty for sources read by selecting a table.
        /// </summary>
        public string e()
        {
            return this.DefaultValue;
        }

        /// <summary>
        /// The row of the project's source table this source is stored in.
        /// </summary>
        public void SetRowIndex(int index)
        {
            // This index decides the SelectedColumn flag that SaveToRow writes: only 0 marks the
            // source as selected.
            this.Position = index;
        }

        #endregion

    }
}
