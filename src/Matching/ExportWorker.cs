/*
 * Turns the rows of an ITableData into a list of typed, uniquely named MatchField columns and
 * writes them through an IMapperDataSource. When the source is a DbProvider and direct insertion
 * is requested, this happens inside a form where the user edits SQL to run before and after the
 * transfer and picks how an existing table is updated. Run first sets the target table name and
 * script runner from the source type. It then scans every row to find each column's value type and
 * longest length, resolves name clashes, and either shows the form or transfers at once.
 * StartTransferData prepares the target, maps each row that passes RowFilter, commits, and closes
 * the form on success. Progress is posted to a bar with BeginInvoke, and the Cancel flag is polled
 * between steps so work can stop early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App.Core;
using App.Data;
using App.Editors;
using App.Index;
using ColumnMapping;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Matching
{
    /// <summary>
    /// 匯入資料與資料表欄位對應表單
    /// </summary>
    public class ExportWorker : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Taken from GetCurrentField at construction. Its DataType serves as the name passed to
        /// table and mapping calls, and its ReplaceText gives the table name for Excel and Access.
        /// </summary>
        private readonly ExportTarget _matchAdapter;

        /// <summary>
        /// Null unless the adapter is a DbProvider. It is used for the existence check and for the
        /// create/update calls in the insert path.
        /// </summary>
        private readonly DbProvider _tableAdapter;

        private readonly IMapperDataSource _databaseAdapter;

        private readonly ITableData _bindableDataTable;

        /// <summary>
        /// Set at the end of Run from the per-source switch. It must be set before InitCheckTable
        /// and StartTransferData use it.
        /// </summary>
        private string _selectedTable;

        private readonly string _dbProvider;

        /// <summary>
        /// The deduplicated, typed columns built by Run and handed to CreateTable, TryMapFields and
        /// MapFieldValues.
        /// </summary>
        private List<MatchField> _selectedColumns;

        private readonly DataSourceType _databaseType;

        /// <summary>
        /// True only when the caller asks for insertion and the adapter is a DbProvider. It decides
        /// whether Run shows this form and which progress bar is used.
        /// </summary>
        private readonly bool _isInsertData;

        /// <summary>
        /// Passed as the last argument to TryMapFields in the non-insert path.
        /// </summary>
        private readonly bool _isCreatedNewTable;

        private readonly ProgressBarControl _pbShowProcess;

        /// <summary>
        /// When null, every row is transferred. Otherwise it is called with each row index, and a
        /// row is mapped only when it returns true.
        /// </summary>
        public readonly App.Index.ExportDialog.ContinueCheck RowFilter;

        private IContainer components;
        private BarManager barManager;
        private Bar barTools;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnTransfer;
        private GroupControl grbMatch;
        private GroupControl grbOption3;
        private RadioGroup UpdateStrategyRadioGroup;
        private LabelControl lblStrategyHint;
        private SplitContainerControl splitSqlEditors;
        private SqlEditorControl beforeSqlEditor;
        private SqlEditorControl afterSqlEditor;
        private ProgressBarControl DataProgressBar;
        private CheckEdit chkSaveToNew;

        /// <summary>
        /// The SQL text of the before-transfer editor, executed once after the target is opened and
        /// before the table is created or updated.
        /// </summary>
        public string SourcePath
        {
            get { return this.beforeSqlEditor.SqlText; }
            set { this.beforeSqlEditor.SqlText = value; }
        }

        /// <summary>
        /// The SQL text of the after-transfer editor, executed in the insert path after all rows
        /// are committed.
        /// </summary>
        public string TargetPath
        {
            get { return this.afterSqlEditor.SqlText; }
            set { this.afterSqlEditor.SqlText = value; }
        }

        private ScriptRunnerBase _table;

        public ScriptRunnerBase Provider
        {
            get { return this._table; }
            set { this._table = value; }
        }

        /// <summary>
        /// Set to true by InitCheckTable when the selected table already exists. It makes
        /// StartTransferData apply the radio-group strategy instead of creating a new table.
        /// </summary>
        private bool _isUpdateData;

        private bool IsUpdateData
        {
            get { return _isUpdateData; }
        }

        /// <summary>
        /// The radio items are added in this order: index 0 selects this option, 1 selects
        /// IsDataUpdateOnly, and 2 selects IsCascadeUpdate.
        /// </summary>
        private bool IsInsertData
        {
            get { return this.UpdateStrategyRadioGroup.SelectedIndex == 0; }
        }

        private bool IsDataUpdateOnly
        {
            get { return this.UpdateStrategyRadioGroup.SelectedIndex == 1; }
        }

        private bool IsCascadeUpdate
        {
            get { return this.UpdateStrategyRadioGroup.SelectedIndex == 2; }
        }

        private bool IsSaveToNew
        {
            get { return this.chkSaveToNew.Checked; }
        }

        private bool _isSuccess = false;
        public bool GetResult() { return _isSuccess; }

        private bool _isSuspendProgressBar;
        /// <summary>
        /// Sets the flag polled by Run and StartTransferData, and either returns at its next check.
        /// </summary>
        public void Cancel(bool value) { _isSuspendProgressBar = value; }

        #region 新增進度列，為了離線資料、產生新的來源資料表進度列顯示

        private ProgressBarControl BarProcess
        {
            get
            {
                // When the form is shown for direct insertion it reports on its own bar. Otherwise
                // it reports on the bar the caller passed in.
                if (!_isInsertData)
                    return _pbShowProcess;
                else
                    return DataProgressBar;
            }
        }
        #endregion

        /// <summary>
        /// 表單基礎構造函數，輸入訊務邏輯層程式的重要參數。
        /// </summary>
        /// <param name="isInsertData">是否直接匯入資料</param>
        /// <param name="isSuspendAutoMatch">是否取消自動比對欄位</param>
        /// <param name="databaseAdapter">資料庫基本物件</param>
        /// <param name="isInsertAna">是否匯入到SA共用資料區</param>
        /// <param name="bindableDataTable">繫結的資料庫資料表</param>
        /// <param name="pbShowProcess">新增進度列</param>
        public ExportWorker(bool isInsertData, ref bool isSuspendAutoMatch, IMapperDataSource databaseAdapter, bool isInsertAna, App.Index.ExportDialog.ContinueCheck validRowHandler, ITableData bindableDataTable, DevExpress.XtraEditors.ProgressBarControl pbShowProcess)
        {
            InitializeComponent();
            this._bindableDataTable = bindableDataTable;

            this._tableAdapter = databaseAdapter as DbProvider;
            this._pbShowProcess = pbShowProcess;

            this._databaseType = SourceFactory.ParseSourceType(databaseAdapter.SourceName);
            this._matchAdapter = databaseAdapter.GetCurrentField();
            // Sanitized here so the existence check and table calls use the same form of the name
            // that Run later writes back into DataType.
            this._dbProvider = App.Index.ExportDialog.SanitizeFileName(this._matchAdapter.DataType);
            this._isInsertData = isInsertData && databaseAdapter is DbProvider;
            this._isCreatedNewTable = isInsertAna;
            this._databaseAdapter = databaseAdapter;
            this.RowFilter = validRowHandler;
        }

        /// <summary>
        /// 比對DB中是否有曾經匯入的表格
        /// </summary>
        private void InitCheckTable()
        {
            // Save-to-new is offered, and turned on by default, only when a script runner exists
            // and reports ready.
            this.chkSaveToNew.Enabled = false;
            if (this.Provider != null)
            {
                if (this.Provider.IsReady())
                {
                    this.chkSaveToNew.Enabled = true;
                    this.chkSaveToNew.Checked = true;
                }
            }

            this.grbOption3.Visible = false;
            // Only a DbProvider can check for the table. When the table exists, the
            // update-strategy group is shown and the update path is chosen.
            if (this._tableAdapter != null && this._tableAdapter.TableExists(this._selectedTable, this._dbProvider))
            {
                this._isUpdateData = true;
                this.grbOption3.Visible = true;
            }
        }

        /// <summary>
        /// 檢查欄位名稱是否已存在於欄位清單中
        /// </summary>
        /// <param name="tableAdapter">繼承於資料庫的基本物件</param>
        /// <param name="column_table">欄位清單</param>
        /// <param name="columnName">資料欄位名稱</param>
        /// <returns>回傳欄位名稱是否已存在</returns>
        private bool IsExistingValidColumn(IMapperDataSource tableAdapter, List<MatchField> column_table, string columnName)
        {
            bool valid = false;

            // Comparison ignores case. For OleDb and spreadsheet sources, underscores and spaces
            // also count as equal, so "Unit_Price" clashes with an existing "unit price".
            for (int sltidx = 0; sltidx < column_table.Count; sltidx++)
            {
                string tailoredData = column_table[sltidx].Name;
                if (tableAdapter is OleDbSource || tableAdapter is SpreadsheetDataReader)
                {
                    tailoredData = tailoredData.Replace('_', ' ');
                    columnName = columnName.Replace('_', ' ');
                }
                if (tailoredData.ToLower() == columnName.ToLower())
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// 以不重複的名稱將欄位加入欄位清單
        /// </summary>
        /// <param name="tableAdapter">繼承於資料庫的基本物件</param>
        /// <param name="column_table">欄位清單</param>
        /// <param name="column">欄位物件</param>
        private void _createColumnInDataTable(IMapperDataSource tableAdapter, List<MatchField> column_table, MatchField column)
        {
            string columnName = column.Name;
            // Keeps appending the same suffix until the name no longer clashes. The MatchField's
            // own Name is overwritten before it is added to the list.
            while (IsExistingValidColumn(tableAdapter, column_table, columnName))
            {
                columnName = columnName + UiText.Ci();
            }

            column.Name = columnName;
            column_table.Add(column);
        }

        public bool Run()
        {
            #region 新增，為了離線資料、產生新的來源資料表進度列顯示（因為在此方法中對BarProcess進行更新）
            // The bar is updated only through BeginInvoke when called off its UI thread. On the UI
            // thread this and the later bar updates are skipped.
            if (BarProcess.InvokeRequired)
            {
                MethodInvoker SetBarMinimumHandler = new MethodInvoker(StartBarPrepareMaximum);
                BarProcess.BeginInvoke(SetBarMinimumHandler);
            }
            #endregion

            if (this._isSuspendProgressBar)  // 中斷匯入
            {
                return false;
            }

            this.beforeSqlEditor.DatabaseType = this._databaseType;
            this.afterSqlEditor.DatabaseType = this._databaseType;

            string selectedTable;
            // Excel, SQL Server and MySQL also get a script runner here. For the other source
            // types Provider keeps whatever value it already had.
            switch (this._databaseType)
            {
                case DataSourceType.Excel:
                case DataSourceType.Excel2007:
                    selectedTable = this._matchAdapter.ReplaceText;
                    this.Provider = new global::Dialogs.ExcelScriptRunner(_tableAdapter);
                    break;

                case DataSourceType.Access:
                case DataSourceType.Access2007:
                    selectedTable = this._matchAdapter.ReplaceText;
                    break;

                case DataSourceType.DBase:
                    selectedTable = UiText.BQ();
                    break;

                case DataSourceType.CSV:
                    selectedTable = UiText.BQ();
                    break;

                case DataSourceType.FixedWidthTextFile:
                    selectedTable = UiText.BQ();
                    break;

                case DataSourceType.SqlServer:
                    selectedTable = UiText.Df();
                    this.Provider = new SqlScriptRunner(_tableAdapter);
                    break;

                case DataSourceType.MySql:
                    selectedTable = (this._databaseAdapter as MySqlDataSource).GetTableName();
                    this.Provider = new ConnectionAdapter(_tableAdapter);
                    break;

                case DataSourceType.DB2:
                    selectedTable = (this._databaseAdapter as Db2DataSource).GetTableName();
                    break;

                case DataSourceType.Odbc:
                    selectedTable = UiText.BQ();
                    break;

                default:
                    selectedTable = UiText.BQ();
                    break;
            }

            #region 將匯入資料轉換成欄位對應表格的結構，以便於之後存入一般資料庫中

            List<MatchField> column_table = new List<MatchField>();

            List<MatchField> matchColumns = new List<MatchField>(); // 用於檢驗是否有空值與比對

            for (int dataIndex = 0; dataIndex < this._bindableDataTable.ColumnCount; dataIndex++)
            {
                // Each column starts with DBNull as its type and 1 as the value kept by
                // SetSortOrder. The row scan then widens that value to the longest length seen.
                MatchField cell = new MatchField();
                cell.Name = this._bindableDataTable.GetColumnName(dataIndex);
                cell.SetLevel(dataIndex);
                cell.SetValueType(typeof(System.DBNull));
                cell.SetSortOrder(1);
                matchColumns.Add(cell);
            }

            #endregion

            _percent = 0;

            GridViewAdapter gridViewAdapter = null;
            if (this._bindableDataTable is GridViewAdapter)
                gridViewAdapter = this._bindableDataTable as GridViewAdapter;

            // Scans every row to type and size the columns. Cancellation is checked at the start
            // of each row.
            for (int rowIdx = 0; rowIdx < this._bindableDataTable.RecordCount; rowIdx++)
            {
                if (this._isSuspendProgressBar)  // 中斷匯入
                {
                    return false;
                }

                #region 新增進度列，為了離線資料進度列顯示

                // Integer percent of rows scanned. For example, with 250 rows, row 5 gives 500/250
                // = 2, and the bar is posted only when this rises above the last value.
                int i_percent = rowIdx * 100 / this._bindableDataTable.RecordCount;
                if (i_percent > _percent)
                {
                    _percent = i_percent;
                    if (BarProcess.InvokeRequired)
                    {
                        MethodInvoker StaticSetBarHandler = new MethodInvoker(StaticSetBarPosition);
                        BarProcess.BeginInvoke(StaticSetBarHandler);
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }

                #endregion 新增進度列，為了離線資料進度列顯示

                int sourceRowIdx = -1;
                if (this._bindableDataTable is GridViewAdapter)
                {
                    sourceRowIdx = gridViewAdapter.GetDataSourceRowIndex(rowIdx);
                    // A row with this sentinel is skipped entirely and contributes no type or
                    // length.
                    if (sourceRowIdx == int.MinValue) continue;    //是new出來的row
                }
                for (int colIdx = 0; colIdx < this._bindableDataTable.ColumnCount; colIdx++)
                {
                    object tempVal;
                    if (this._bindableDataTable is GridViewAdapter)
                    {
                        // For a grid adapter the value is read from the grid's data source by
                        // source-row index, not by the visible row index.
                        global::App.Index.GridDataSource innBindable = gridViewAdapter.GridControl.DataSource as global::App.Index.GridDataSource;
                        tempVal = innBindable.GetCellValue(sourceRowIdx, colIdx);
                    }
                    else
                        tempVal = this._bindableDataTable.GetData(rowIdx, colIdx);
                    if (tempVal != System.DBNull.Value && tempVal != null)
                    {
                        MatchField col_type_len = matchColumns[colIdx];
                        // Each non-null value overwrites the type, so the column ends up with the
                        // type of the last non-null value in the scan.
                        col_type_len.SetValueType(tempVal.GetType());

                        int tlen = 0;
                        // Only strings and byte arrays add a length. Other types keep the largest
                        // length already recorded.
                        if (tempVal is string)
                            tlen = (tempVal as string).Length;
                        else if (tempVal is byte[])
                            tlen = (tempVal as byte[]).Length;
                        if (tlen > col_type_len.GetSortOrder())
                        {
                            col_type_len.SetSortOrder(tlen);
                        }
                    }
                }
            }

            #region 新增，為了離線資料進度列顯示

            if (BarProcess.InvokeRequired)
            {
                MethodInvoker SetBarMinimumHandler = new MethodInvoker(StopBarPrepareMaximum);
                BarProcess.BeginInvoke(SetBarMinimumHandler);
            }

            #endregion 新增，為了離線資料進度列顯示

            // 中斷匯入
            if (this._isSuspendProgressBar)
            {
                return false;
            }

            #region 驗證資料庫是否合法
            for (int idx = 0; idx < this._bindableDataTable.ColumnCount; idx++)
            {
                MatchField inner_column = matchColumns[idx];
                // A column whose values were all null or DBNull becomes a string of length 1.
                if (inner_column.ValueType == typeof(System.DBNull))       // 沒有任何資料則預設為字串型態
                {
                    inner_column.SetValueType(typeof(System.String));
                    inner_column.SetSortOrder(1);
                }

                // Columns are added in source order, so a later duplicate name gets the suffix and
                // the earlier one keeps its name.
                this._createColumnInDataTable(this._databaseAdapter, column_table, inner_column);
            }
            #endregion

            this._selectedTable = selectedTable;
            this._selectedColumns = column_table;

            // Written back so the later mapping calls receive the same sanitized name held in
            // _dbProvider.
            this._matchAdapter.DataType = App.Index.ExportDialog.SanitizeFileName(this._matchAdapter.DataType);

            #region 更新表單

            // Must run after _selectedTable is set, because it checks that table's existence.
            this.InitCheckTable();

            this._databaseAdapter.CommitMapping();

            #endregion
            #region 執行匯入
            if (this._isInsertData)
            {

                // In insert mode the transfer starts only when the user clicks the transfer button
                // on this dialog. Run returns true once the dialog closes, whatever the outcome,
                // so callers read GetResult for success.
                base.ShowDialog();
            }
            else
            {
                StartTransferData();
                // The non-insert transfer runs synchronously, and an ItemTable adapter is disposed
                // afterwards.
                if (this._databaseAdapter is ItemTable)
                {
                    (this._databaseAdapter as ItemTable).Dispose();
                }
            }
            #endregion

            return true;
        }

        /// <summary>
        /// 執行資料轉入
        /// </summary>
        private void StartTransferData()
        {
            bool isMapped;
            try
            {
                if (this._isInsertData)
                {
                    // The target is opened and, when save-to-new is on, CreateSchema runs before
                    // the user's SQL and before any table change.
                    this.Provider.Open();
                    if (this.IsSaveToNew)
                    {
                        this.Provider.CreateSchema();
                    }
                    this.Provider.ExecuteSql(this.SourcePath);
                    // The strategy index chooses the call; the true or false passed to CreateTable
                    // differs between a table found to exist and a new one.
                    if (this._isUpdateData)
                    {
                        if (this.IsDataUpdateOnly)
                        {
                            this._tableAdapter.UpdateTable(this._selectedTable, this._dbProvider);
                        }
                        else if (this.IsInsertData)
                        {
                            this._tableAdapter.CreateTable(this._selectedTable, this._dbProvider, this._selectedColumns, false);
                        }
                        else if (this.IsCascadeUpdate)
                        {
                            this._tableAdapter.CascadeUpdateTable(this._selectedTable, this._dbProvider);
                        }
                    }
                    else
                    {
                        this._tableAdapter.CreateTable(this._selectedTable, this._dbProvider, this._selectedColumns, true);
                    }
                    isMapped = true;
                }
                else
                {
                    this._databaseAdapter.ResetMapping();
                    // The mapping is reset first so this transfer starts from a clean mapping. A
                    // false result skips the row loop and leaves the form open.
                    isMapped = this._databaseAdapter.TryMapFields(this._selectedTable, this._matchAdapter.DataType, this._selectedColumns, this._isCreatedNewTable);
                    if (this._databaseAdapter is ItemTable)
                    {
                        ItemTable itemTable = this._databaseAdapter as ItemTable;
                        // The schema path is the source title with its extension replaced.
                        string schemaPath = Path.ChangeExtension(itemTable.SourceTitle, UiText.DG());
                        itemTable.AddField(schemaPath);
                    }
                }

                if (isMapped)
                {
                    this.DataProgressBar.Properties.Maximum = 100;
                    _rowPercent = 0;

                    // Without a license, at most the trial limit of rows is written.
                    int rowLimit = ApplicationState.IsLicensed
                        ? this._bindableDataTable.RecordCount
                        : Math.Min(this._bindableDataTable.RecordCount, ApplicationState.GetTrialRecordLimit());
                    for (int rowIdx = 0; rowIdx < rowLimit; rowIdx++)
                    {
                        // The percent is measured against the full record count, so with a trial
                        // limit it stops short until SetBarMaximimum fills the bar. Cancellation
                        // is checked only when the percent rises.
                        if (rowIdx * 100 / this._bindableDataTable.RecordCount > _rowPercent)
                        {
                            if (this._isSuspendProgressBar)  // 中斷匯入
                            {
                                return;
                            }
                            _rowPercent++;
                            if (BarProcess.InvokeRequired)
                            {
                                MethodInvoker StaticSetRowBarHandler = new MethodInvoker(StaticSetRowBarPosition);
                                BarProcess.BeginInvoke(StaticSetRowBarHandler);
                            }
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                        }

                        if (this.RowFilter == null || this.RowFilter(rowIdx))
                        {
                            List<object> rowValues = new List<object>();
                            for (int colIdx = 0; colIdx < this._bindableDataTable.ColumnCount; colIdx++)
                            {
                                rowValues.Add(this._bindableDataTable.GetData(rowIdx, colIdx));
                            }
                            // Each row is passed as a list of column values in column order,
                            // alongside the deduplicated columns.
                            this._databaseAdapter.MapFieldValues(this._matchAdapter.DataType, rowValues, this._selectedColumns);
                        }
                    }

                    // The after-transfer SQL runs only once all rows have been mapped and committed,
                    // so that it sees them on its own connection.
                    // UpdateSchema pairs with the CreateSchema call made before the transfer.
                    if (this._isInsertData)
                    {
                        this._databaseAdapter.CommitMapping();
                        this.Provider.ExecuteSql(this.TargetPath);
                        if (this.IsSaveToNew)
                        {
                            this.Provider.UpdateSchema();
                        }
                    }

                    if (BarProcess.InvokeRequired)
                    {
                        MethodInvoker SetBarMaximumHandler = new MethodInvoker(SetBarMaximimum);
                        BarProcess.BeginInvoke(SetBarMaximumHandler);
                    }

                    // 中斷匯入
                    if (this._isSuspendProgressBar)
                    {
                        return;
                    }

                    // When the insert path has already committed, this is a second commit.
                    this._databaseAdapter.CommitMapping();
                    this._isSuccess = true;
                    // The form closes only after a full, uncancelled transfer, and only then does
                    // GetResult() return true.
                    base.Close();
                }
            }
            catch (Exception ex)
            {
                // ODBC errors and non-insert errors are only reported. In the insert path the user
                // is told whether the save-to-new restore succeeded.
                if (this._databaseType == DataSourceType.Odbc)
                {
                    XtraMessageBox.Show(string.Concat(UiText.Dg(), ex.Message, UiText.Bu()));
                }
                else if (!this._isInsertData)
                {
                    XtraMessageBox.Show(string.Concat(UiText.DH(), ex.Message));
                }
                else
                {
                    bool isRestored = false;
                    if (this.IsSaveToNew)
                    {
                        try
                        {
                            // A failure here is swallowed, and the message then reports that the
                            // data was not restored.
                            this.Provider.SeedData();
                            isRestored = true;
                        }
                        catch
                        {
                        }
                    }

                    string message;
                    if (isRestored)
                        message = string.Concat(UiText.Dh(), ex.Message);
                    else
                        message = string.Concat(UiText.DI(), ex.Message);
                    XtraMessageBox.Show(message);
                }
            }
        }

        /// <summary>
        /// The toolbar's transfer button starts the transfer, and it may be clicked again after a
        /// failed attempt.
        /// </summary>
        private void OnTransferItemClick(object sender, ItemClickEventArgs e)
        {
            this.StartTransferData();
        }

        /// <summary>
        /// Disposes the designer container, which owns the bar manager created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: SQL editors in a split panel, the update-strategy group and
        /// save-to-new check box docked at the top, and the form's own progress bar at the bottom.
        /// It wires the transfer button to OnTransferItemClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWorker));
            this.grbMatch = new DevExpress.XtraEditors.GroupControl();
            this.splitSqlEditors = new DevExpress.XtraEditors.SplitContainerControl();
            this.beforeSqlEditor = new SqlEditorControl();
            this.afterSqlEditor = new SqlEditorControl();
            this.grbOption3 = new DevExpress.XtraEditors.GroupControl();
            this.lblStrategyHint = new DevExpress.XtraEditors.LabelControl();
            this.UpdateStrategyRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.chkSaveToNew = new DevExpress.XtraEditors.CheckEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnTransfer = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.DataProgressBar = new DevExpress.XtraEditors.ProgressBarControl();
            ((System.ComponentModel.ISupportInitialize)(this.grbMatch)).BeginInit();
            this.grbMatch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitSqlEditors)).BeginInit();
            this.splitSqlEditors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grbOption3)).BeginInit();
            this.grbOption3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateStrategyRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveToNew.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataProgressBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // grbMatch
            // 
            this.grbMatch.Controls.Add(this.splitSqlEditors);
            this.grbMatch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grbMatch.Location = new System.Drawing.Point(0, 105);
            this.grbMatch.Name = UiText.Di();
            this.grbMatch.Size = new System.Drawing.Size(867, 524);
            this.grbMatch.TabIndex = 1;
            this.grbMatch.Text = UiText.DJ();
            // 
            // splitSqlEditors
            // 
            this.splitSqlEditors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitSqlEditors.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.splitSqlEditors.Location = new System.Drawing.Point(2, 21);
            this.splitSqlEditors.Name = UiText.Dj();
            this.splitSqlEditors.Panel1.Controls.Add(this.beforeSqlEditor);
            this.splitSqlEditors.Panel1.Text = UiText.DK();
            this.splitSqlEditors.Panel2.Controls.Add(this.afterSqlEditor);
            this.splitSqlEditors.Panel2.Text = UiText.Dk();
            this.splitSqlEditors.Size = new System.Drawing.Size(863, 501);
            this.splitSqlEditors.SplitterPosition = 421;
            this.splitSqlEditors.TabIndex = 0;
            this.splitSqlEditors.Text = UiText.Dj();
            // 
            // beforeSqlEditor
            // 
            this.beforeSqlEditor.Caption = UiText.DL();
            this.beforeSqlEditor.DatabaseType = DataSourceType.Excel;
            this.beforeSqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.beforeSqlEditor.Location = new System.Drawing.Point(0, 0);
            this.beforeSqlEditor.Name = UiText.Dl();
            this.beforeSqlEditor.SqlText = UiText.BQ();
            this.beforeSqlEditor.Size = new System.Drawing.Size(421, 501);
            this.beforeSqlEditor.TabIndex = 0;
            // 
            // afterSqlEditor
            // 
            this.afterSqlEditor.Caption = UiText.DM();
            this.afterSqlEditor.DatabaseType = DataSourceType.Excel;
            this.afterSqlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.afterSqlEditor.Location = new System.Drawing.Point(0, 0);
            this.afterSqlEditor.Name = UiText.Dm();
            this.afterSqlEditor.SqlText = UiText.BQ();
            this.afterSqlEditor.Size = new System.Drawing.Size(436, 501);
            this.afterSqlEditor.TabIndex = 0;
            // 
            // grbOption3
            // 
            this.grbOption3.Controls.Add(this.lblStrategyHint);
            this.grbOption3.Controls.Add(this.UpdateStrategyRadioGroup);
            this.grbOption3.Dock = System.Windows.Forms.DockStyle.Top;
            this.grbOption3.Location = new System.Drawing.Point(0, 26);
            this.grbOption3.Name = UiText.DN();
            this.grbOption3.Size = new System.Drawing.Size(867, 60);
            this.grbOption3.TabIndex = 0;
            this.grbOption3.Text = UiText.Dn();
            // 
            // lblStrategyHint
            // 
            this.lblStrategyHint.Appearance.Font = new System.Drawing.Font(UiText.a(), 8.25F, System.Drawing.FontStyle.Bold);
            this.lblStrategyHint.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.lblStrategyHint.Location = new System.Drawing.Point(414, 31);
            this.lblStrategyHint.Name = UiText.DO();
            this.lblStrategyHint.Size = new System.Drawing.Size(314, 13);
            this.lblStrategyHint.TabIndex = 1;
            this.lblStrategyHint.Text = UiText.Do();
            this.lblStrategyHint.Visible = false;
            // 
            // UpdateStrategyRadioGroup
            // 
            this.UpdateStrategyRadioGroup.EditValue = true;
            this.UpdateStrategyRadioGroup.Location = new System.Drawing.Point(9, 23);
            this.UpdateStrategyRadioGroup.Name = UiText.DP();
            this.UpdateStrategyRadioGroup.Properties.Columns = 3;
            this.UpdateStrategyRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(true, UiText.Dp()),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(true, UiText.DQ()),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(true, UiText.Dq())});
            this.UpdateStrategyRadioGroup.Size = new System.Drawing.Size(388, 28);
            this.UpdateStrategyRadioGroup.TabIndex = 0;
            // 
            // chkSaveToNew
            // 
            this.chkSaveToNew.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkSaveToNew.Location = new System.Drawing.Point(0, 86);
            this.chkSaveToNew.Name = UiText.DR();
            this.chkSaveToNew.Properties.Caption = UiText.Dr();
            this.chkSaveToNew.Size = new System.Drawing.Size(867, 19);
            this.chkSaveToNew.TabIndex = 2;
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                this.barTools});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.btnTransfer});
            this.barManager.MaxItemId = 2;
            // 
            // barTools
            // 
            this.barTools.BarName = UiText.aT();
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.btnTransfer)});
            this.barTools.OptionsBar.AllowRename = true;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = UiText.aT();
            // 
            // btnTransfer
            // 
            this.btnTransfer.Caption = UiText.DS();
            this.btnTransfer.Glyph = ((System.Drawing.Image)(resources.GetObject(UiText.Ds())));
            this.btnTransfer.Id = 0;
            this.btnTransfer.Name = UiText.DT();
            this.btnTransfer.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnTransfer.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnTransferItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(867, 26);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 647);
            this.barDockControlBottom.Size = new System.Drawing.Size(867, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 26);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 621);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(867, 26);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 621);
            // 
            // DataProgressBar
            // 
            this.DataProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DataProgressBar.Location = new System.Drawing.Point(0, 629);
            this.DataProgressBar.Name = UiText.Dt();
            this.DataProgressBar.Size = new System.Drawing.Size(867, 18);
            this.DataProgressBar.TabIndex = 4;
            // 
            // ExportWorker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(867, 647);
            this.Controls.Add(this.grbMatch);
            this.Controls.Add(this.DataProgressBar);
            this.Controls.Add(this.chkSaveToNew);
            this.Controls.Add(this.grbOption3);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(UiText.ae())));
            this.Name = UiText.DU();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = UiText.Du();
            ((System.ComponentModel.ISupportInitialize)(this.grbMatch)).EndInit();
            this.grbMatch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitSqlEditors)).EndInit();
            this.splitSqlEditors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grbOption3)).EndInit();
            this.grbOption3.ResumeLayout(false);
            this.grbOption3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpdateStrategyRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveToNew.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DataProgressBar.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #region 新增進度列，為了離線資料進度列顯示

        /// <summary>
        /// Last percent posted during the column scan in Run.
        /// </summary>
        private int _percent;

        /// <summary>
        /// Last percent posted during the row transfer. It rises by one per step.
        /// </summary>
        private int _rowPercent;

        private void StaticSetBarPosition()
        {
            //將Progress Bar.Position設置成_percent
            BarProcess.Position = _percent;
        }

        private void StaticSetRowBarPosition()
        {
            BarProcess.Position = _rowPercent;
        }

        /// <summary>
        /// Switches the bar to vertical while Run scans rows. StopBarPrepareMaximum switches it
        /// back to horizontal afterwards.
        /// </summary>
        private void StartBarPrepareMaximum()
        {
            BarProcess.Properties.ProgressKind = DevExpress.XtraEditors.Controls.ProgressKind.Vertical;
        }

        private void StopBarPrepareMaximum()
        {
            BarProcess.Properties.ProgressKind = DevExpress.XtraEditors.Controls.ProgressKind.Horizontal;
        }

        /// <summary>
        /// Fills the bar after the row loop, so it ends full even when a trial limit cut the rows
        /// short.
        /// </summary>
        private void SetBarMaximimum()
        {
            BarProcess.Position = BarProcess.Properties.Maximum;
        }
        #endregion 新增進度列，為了離線資料進度列顯示
    }
}
