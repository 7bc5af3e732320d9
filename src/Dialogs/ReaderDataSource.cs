/*
 * Wraps an IMapperDataSource. FetchRows reads every row from the source into an in-memory
 * DataCache. The object then serves that cache both as a grid table (GetData, RecordCount,
 * GetColumnName) and as a forward-only reader (Read, Value). The constructor sets up the field
 * definitions once, along with one CleanerRule per field parented to the given rule. ExecuteReader
 * must run before Read because it resets the row cursor to -1, and Dispose releases the mapper,
 * the source fields and the cache, after which RecordCount reports 0.
 */
using System;
using System.Windows.Forms;
using Matching;
using App.Editors;
using App.Index;
using Analysis;
using ColumnMapping;

namespace Dialogs
{
    public class ReaderDataSource : ITableData, IDataSource, IFieldsProvider, IDisposable
    {
        #region defs

        private IMapperDataSource source=null;
        private CleanerRule rule=null;
        private FieldCollection fields=null;
        private int currentRowIndex;//current dataLoadIndex of the internal dataTable
        private FieldMapper mapper;
        private ProjectDocument queryContext;
        private DataCache table;
        /// <summary>
        /// Called every 1000 rows during FetchRows; while it is null, the row-limit checks there
        /// are skipped as well.
        /// </summary>
        public ProjectDocument.ProgressHandler Progress;

        #endregion
        #region constructor 
        public ReaderDataSource(ProjectDocument context, IMapperDataSource source, CleanerRule rule)
        {
            queryContext = context;
            mapper = new FieldMapper(QueryContext);
            this.source = source;

            this.rule = rule;
            Table = new DataCache();
            LoadFieldDefinitions();
        }
        #endregion
        #region methods
        /// <summary>
        /// Copies each source field's name and value type into a new MatchField and adds a
        /// same-named column to Table. It also registers a CleanerRule named after the field, with
        /// rule as its parent, in the mapper. Fields and source fields keep the same positions,
        /// which ApplyValueTypes and FetchRows rely on.
        /// </summary>
        public void LoadFieldDefinitions()
        {
            fields = new FieldCollection();
            FieldCollection sourceFields;
            sourceFields = source.Fields;
            for (int i = 0; i < sourceFields.RecordCount; i++)
            {
                MatchField field;
                field = new MatchField();
                field.Name = sourceFields.A(i).Name;
                field.SetValueType(sourceFields.A(i).ValueType);
                fields.A(field);
                Table.AddColumn(sourceFields.A(i).Name);
                CleanerRule fieldRule;
                fieldRule = new CleanerRule();
                fieldRule.SetName(sourceFields.A(i).Name);
                fieldRule.SetParent(rule);
                Mapper.A(fieldRule);
            }
        }
        /// <summary>
        /// Copies value types by position, so sourceFields must list its fields in the same order
        /// as Fields.
        /// </summary>
        private void ApplyValueTypes(FieldCollection sourceFields)
        {
            for (int i = 0; i < sourceFields.RecordCount; i++)
            {
                fields.A(i).SetValueType(sourceFields.A(i).ValueType);
            }

        }
        /// <summary>
        /// Opens the source through ExecuteReader, then copies rows into Table cell by cell under a
        /// wait cursor. An exception from opening propagates to the caller. A failure while reading
        /// is shown in a message box with the number of rows cached so far, and those rows stay in
        /// Table.
        /// </summary>
        public void FetchRows()
        {
            Cursor previousCursor;
            previousCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ExecuteReader(UiText.BQ(), false);
            }
            catch (Exception e) {
                throw e;
            }
            try
            {
                int row;
                row = 0;
                while (source.Read())
                {
                    // The checks run on rows 0, 1000, 2000 and so on, and only when Progress is
                    // set. With the 30000 limit, the check at row 30000 stops the read, so rows 0
                    // to 29999 are kept.
                    if(row%1000==0&&Progress!=null)
                    {
                        if (!ApplicationState.ebu && !ApplicationState.ebv)
                        {
                            int limit;
                            limit = 30000;//limit users with the trial version
                            if (row >= limit)
                            {
                                DevExpress.XtraEditors.XtraMessageBox.Show(
                                    ApplicationState.J()
                                    + UiText.aMI()
                                    +limit.ToString()
                                    + UiText.aMi()
                                    );

                                // The mapping is committed on each early return, just as at the
                                // normal end.
                                source.CommitMapping();
                                return;
                            }
                        }

                        if (ApplicationState.g() == 2)
                        {
                            int limit;
                            limit = 500000;
                            // This limit is tested against the document's TotalRecordCount, not
                            // against the rows read here.
                            if (QueryContext.TotalRecordCount >= limit)
                            {
                                Matching.o notice;
                                notice = new Matching.o();
                                notice.A(
                                    ApplicationState.J()
                                    + UiText.aMJ()
                                    + limit.ToString()
                                    + UiText.aMj()
                                    );
                                notice.ShowDialog();
                                source.CommitMapping();
                                return;
                            }
                        }

                        Progress(row);
                        Cursor.Current = Cursors.WaitCursor;
                    }
                    for (int column = 0; column < Fields.RecordCount; column++)
                    {
                        Object value;
                        try
                        {
                            value = source.Value(column);
                        }
                        catch (Exception e)
                        {
                            // A cell that fails to read holds the exception message instead of a
                            // value, so one bad cell does not stop the read.
                            value = e.Message;
                        }
                        Table.SetData(value, row,
                            column);
                    }
                    row++;
                }
                source.CommitMapping();
                // Once all rows are read, value types are copied again from source.Fields into
                // Fields.
                ApplyValueTypes(source.Fields);
            }
            catch (Exception ex)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(UiText.aMK()
                    + RecordCount.ToString()
                    + UiText.aMk()
                    + ex.Message);
            }
            Cursor.Current = previousCursor;
        }

        public void Reset()
        {

        }

        /// <summary>
        /// Linear search that compares lowered names, so the match ignores case.
        /// </summary>
        public bool HasColumn(string name)
        {
            bool found = false;
            for (int i = 0; i < ColumnCount; i++)
            {
                string columnName = GetColumnName(i);
                if (name.ToLower() == columnName.ToLower())
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
        #endregion
        #region properties

        #region Fields
        public FieldCollection Fields
        {
            get { return fields; }
        }
        #endregion

        #region CurrentRowIndex
        /// <summary>
        /// row id
        /// </summary>
        public int CurrentRowIndex
        {
            get
            {
                return currentRowIndex;
            }
            set
            {
                currentRowIndex = value;
            }
        }
        #endregion

        #region Mapper
        public FieldMapper Mapper
        {
            get
            {
                return mapper;
            }
            set
            {
                mapper = value;
            }
        }
        #endregion
        #region QueryContext
        public ProjectDocument QueryContext
        {
            get
            {
                return queryContext;
            }
        }
        #endregion

        #region Table
        public DataCache Table
        {
            get
            {
                return table;
            }
            set
            {
                table = value;
            }
        }
        #endregion

        #region GetData(int record,int column)
        public object GetData(int record, int column)
        {
            return Table.GetData(record, column);
        }
        #endregion

        #region SetData(object value,int record,int column)
        /// <summary>
        /// Writes are ignored, so the grid view of this source is read-only.
        /// </summary>
        public void SetData(object value, int record, int column)
        {
        }
        #endregion

        #region RecordCount
        public int RecordCount
        {
            get
            {
                // Table is null after Dispose, so this returns 0 then.
                if (Table == null)
                {
                    return 0;
                }
                return Table.RecordCount;
            }
        }
        #endregion

        #region ColumnCount
        public int ColumnCount
        {
            get
            {
                return Fields.RecordCount;
            }
        }
        #endregion

        #region GetColumnName(int index)
        /// <summary>
        /// An index at or beyond the field count gives an empty string.
        /// </summary>
        public string GetColumnName(int index)
        {
            if (Fields.RecordCount > index)
            {
                return Fields.A(index).Name;
            }
            return string.Empty;
        }
        #endregion

        #region ExecuteReader(string query,bool option)
        /// <summary>
        /// Resets the row cursor to -1 so the first Read lands on row 0. When the current target's
        /// e() text is empty, the target is selected through SetFieldSelected; otherwise that text
        /// is passed to the source's ExecuteReader.
        /// </summary>
        public void ExecuteReader(string query, bool option)
        {
            CurrentRowIndex = -1;
            ExportTarget target;
            target = source.GetCurrentField();
            if (string.IsNullOrEmpty(target.e()))
            {
                source.SetFieldSelected(target, option);
            }
            else
            {
                source.ExecuteReader(target.e(), option);
            }
        }
        #endregion

        #region MarkFieldsForRead()
        public void MarkFieldsForRead()
        {
            Fields.A(false);
        }
        #endregion

        #region Read()
        /// <summary>
        /// Advances first, then compares with the cached row count. With 3 rows, the first three
        /// calls return true at rows 0, 1 and 2, and the fourth returns false.
        /// </summary>
        public bool Read()
        {
            bool hasRow = true;
            CurrentRowIndex = CurrentRowIndex + 1;
            if (currentRowIndex == Table.RecordCount)
            {
                hasRow = false;
            }
            return hasRow;
        }
        #endregion

        #region FieldCount
        public int FieldCount
        {
            get
            {
                return Fields.RecordCount;
            }
        }
        #endregion

        #region Value(int column)
        /// <summary>
        /// Reads the cached table at the current row, so it is meaningful only after a Read that
        /// returned true.
        /// </summary>
        public object Value(int column)
        {
            return GetData(currentRowIndex, column);
        }
        #endregion
        #endregion

        #region IDataSource members
        /// <summary>
        /// Always reports -42; the setter discards its value.
        /// </summary>
        public int DataSourceId
        {
            get
            {
                return -42;
            }
            set
            {
            }
        }

        public string GetDataSourceName(int index)
        {
            return UiText.BQ();
        }
        #endregion
        #region IDisposable Members

        /// <summary>
        /// Each reference is cleared only after its own cleanup call, because the mapper, source
        /// and Table must still be set while that cleanup runs.
        /// </summary>
        public void Dispose()
        {
            queryContext = null;

            mapper.ClearMapper();
            mapper = null;
            source.Fields.D();
            source = null;
            rule = null;
            this.Table.Dispose();
            this.Table = null;
        }

        #endregion
    }
}
