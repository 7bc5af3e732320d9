using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using App.Index;
using Matching;

namespace ColumnMapping
{
    /// <summary>
    /// What the file sources (delimited text, fixed-width text, dBase, Excel 97-2003) share: the
    /// file, its one table (or sheet), the field list, and the saving and restoring of all that in
    /// an ExportTarget. Options of the kind go in Prefix (OptionsText/ReadOptions), a layout in
    /// Suffix (LayoutText).
    /// </summary>
    public abstract class FileDataSource : IMapperDataSource, IDataSource, IFieldsProvider, IDisposable
    {
        private readonly DataSourceType kind;
        protected string path = string.Empty;
        protected string tableName = string.Empty;
        protected bool hasHeader = true;
        private int dataSourceId;
        private readonly FieldCollection fields = new FieldCollection();

        protected FileDataSource(DataSourceType kind)
        {
            this.kind = kind;
        }

        /// <summary>The table is the file: its name is the file name.</summary>
        protected FileDataSource(DataSourceType kind, string file)
        {
            this.kind = kind;
            this.path = file;
            this.tableName = Path.GetFileNameWithoutExtension(file);
        }

        public string SourceName
        {
            get { return this.kind.ToString(); }
            set { }
        }

        /// <summary>The data file.</summary>
        public string SourceTitle
        {
            get { return this.path; }
        }

        public FieldCollection Fields
        {
            get { return this.fields; }
        }

        public int DataSourceId
        {
            get { return this.dataSourceId; }
            set { this.dataSourceId = value; }
        }

        public string GetDataSourceName(int recordsetId)
        {
            return this.tableName;
        }

        public int FieldCount
        {
            get { return this.Fields.RecordCount; }
        }

        public void MarkFieldsForRead()
        {
            this.Fields.A(false);
        }

        #region saved target

        /// <summary>What goes in the target's Prefix: the kind's options.</summary>
        protected virtual string OptionsText()
        {
            return UiText.BQ();
        }

        /// <summary>What goes in the target's Suffix: the file's layout.</summary>
        protected virtual string LayoutText()
        {
            return UiText.BQ();
        }

        /// <summary>Restores the options (and layout) saved in the target, after its header flag.</summary>
        protected virtual void ReadOptions(ExportTarget target)
        {
        }

        /// <summary>Called when a restored target names another file.</summary>
        protected virtual void FileChanged()
        {
        }

        public ExportTarget GetCurrentField()
        {
            return new ExportTarget
            {
                Position = this.DataSourceId,
                Name = this.SourceName,
                Prefix = this.OptionsText(),
                Suffix = this.LayoutText(),
                DataType = this.tableName,
                ReplaceText = this.path,
                DefaultValue = UiText.BQ(),
                Table = this.Fields.byf(),
                HasHeader = this.hasHeader
            };
        }

        /// <summary>Restores the file, the table, the options and the field list.</summary>
        public void SetCurrentField(ExportTarget target)
        {
            this.dataSourceId = target.Position;
            if (!string.IsNullOrEmpty(target.ReplaceText) && target.ReplaceText != this.path)
            {
                this.path = target.ReplaceText;
                this.FileChanged();
            }
            this.tableName = target.DataType ?? string.Empty;
            // The saved options, header included, win over the target's flag.
            this.hasHeader = target.HasHeader;
            this.ReadOptions(target);
            if (target.Table != null)
            {
                this.Fields.A(target.Table);
            }
        }

        #endregion

        #region tables

        /// <summary>One table: the file itself.</summary>
        public virtual DataTable GetTables()
        {
            DataTable table = NewTables();
            AddTable(table, Path.GetFileNameWithoutExtension(this.path));
            return table;
        }

        /// <summary>The empty list of tables, in the layout SpreadsheetDataReader uses.</summary>
        protected static DataTable NewTables()
        {
            DataTable table = new DataTable(UiText.dw());
            table.Columns.Add(new DataColumn(UiText.dV(), typeof(string)));
            table.Columns.Add(new DataColumn(UiText.du(), typeof(string)));
            return table;
        }

        protected static void AddTable(DataTable table, string name)
        {
            DataRow row = table.NewRow();
            row[UiText.dV()] = name;
            row[UiText.du()] = UiText.BQ();
            table.Rows.Add(row);
        }

        #endregion

        #region reading

        /// <summary>Opens the table before its first record; with rebuildFields the fields come from the file.</summary>
        public virtual void SetFieldSelected(ExportTarget target, bool rebuildFields)
        {
            this.Open(rebuildFields);
        }

        public void ExecuteReader(string query, bool showIndexField)
        {
            this.Open(showIndexField);
        }

        protected abstract void Open(bool rebuildFields);

        public abstract bool Read();

        public abstract object Value(int columnNumber);

        protected void AddField(string name, Type type)
        {
            MatchField field = new MatchField();
            field.Name = name;
            field.SetValueType(type);
            this.Fields.A(field);
        }

        /// <summary>
        /// Adds a text field named from a header cell: a blank name becomes the prefix plus its
        /// index and a taken name gets the first free number from 2 up.
        /// </summary>
        protected void AddHeaderField(string name, int index)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = UiText.Ib() + index;
            }
            if (this.Fields.A(name) != null)
            {
                int j = 2;
                while (this.Fields.A(name + j) != null)
                {
                    j++;
                }
                name += j;
            }
            this.AddField(name, typeof(string));
        }

        #endregion

        #region writing

        /// <summary>
        /// A file holds one table: the table named name is written to the file of that name in
        /// the target's folder, with the target's extension.
        /// </summary>
        protected void UseTableFile(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                this.path = Path.Combine(Path.GetDirectoryName(this.path), name + Path.GetExtension(this.path));
                this.tableName = name;
            }
        }

        public abstract void ResetMapping();

        public abstract bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite);

        public abstract void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields);

        public abstract void CommitMapping();

        public abstract void Dispose();

        #endregion
    }
}
