using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using App.Index;
using Matching;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace ColumnMapping
{
    /// <summary>
    /// Excel 97-2003 workbook (.xls, BIFF8) through NPOI: each sheet is a table whose first row
    /// holds the field names. As an export target a sheet named after the target is written and
    /// the workbook saved on commit.
    /// </summary>
    public class NET10Excel : IMapperDataSource, IDataSource, IFieldsProvider, IDisposable
    {
        private string path = string.Empty;
        private string sheetName = string.Empty;
        private int dataSourceId;
        private bool hasHeader = true;
        private readonly FieldCollection fields = new FieldCollection();

        private IWorkbook workbook;
        private ISheet sheet;
        private int rowIndex;
        private IRow row;

        private WorkbookWriter writer;

        public NET10Excel()
        {
        }

        public NET10Excel(string file)
        {
            this.path = file;
        }

        public string SourceName
        {
            get { return DataSourceType.Excel.ToString(); }
            set { }
        }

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
            return this.sheetName;
        }

        public ExportTarget GetCurrentField()
        {
            return new ExportTarget
            {
                Position = this.DataSourceId,
                Name = this.SourceName,
                // The header flag goes with the saved connection text (the HDR keyword of spreadsheet drivers).
                Prefix = this.hasHeader ? "HDR=Yes" : "HDR=No",
                Suffix = UiText.BQ(),
                DataType = this.sheetName,
                ReplaceText = this.path,
                DefaultValue = UiText.BQ(),
                Table = this.Fields.byf(),
                HasHeader = this.hasHeader
            };
        }

        public void SetCurrentField(ExportTarget target)
        {
            this.dataSourceId = target.Position;
            if (!string.IsNullOrEmpty(target.ReplaceText) && target.ReplaceText != this.path)
            {
                this.path = target.ReplaceText;
                this.workbook = null;
            }
            this.sheetName = target.DataType ?? string.Empty;
            this.hasHeader = string.IsNullOrEmpty(target.Prefix) ? target.HasHeader : target.Prefix.IndexOf("HDR=No", StringComparison.OrdinalIgnoreCase) < 0;
            if (target.Table != null)
            {
                this.Fields.A(target.Table);
            }
        }

        private IWorkbook Workbook()
        {
            if (this.workbook == null)
            {
                using (FileStream file = new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    this.workbook = new HSSFWorkbook(file);
                }
            }
            return this.workbook;
        }

        /// <summary>The workbook's sheets, in the layout SpreadsheetDataReader uses.</summary>
        public DataTable GetTables()
        {
            DataTable table = new DataTable(UiText.dw());
            table.Columns.Add(new DataColumn(UiText.dV(), typeof(string)));
            table.Columns.Add(new DataColumn(UiText.du(), typeof(string)));
            IWorkbook book = this.Workbook();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                DataRow dataRow = table.NewRow();
                dataRow[UiText.dV()] = book.GetSheetName(i);
                dataRow[UiText.du()] = UiText.BQ();
                table.Rows.Add(dataRow);
            }
            return table;
        }

        #region reading

        /// <summary>
        /// Selects the sheet named by target.DataType (case ignored). With rebuildFields the fields
        /// come from its first row: a blank name becomes the prefix plus its index and a taken name
        /// gets the first free number from 2 up.
        /// </summary>
        public void SetFieldSelected(ExportTarget target, bool rebuildFields)
        {
            this.sheetName = target.DataType ?? string.Empty;
            this.Open(rebuildFields);
        }

        public void ExecuteReader(string query, bool showIndexField)
        {
            this.Open(showIndexField);
        }

        private void Open(bool rebuildFields)
        {
            IWorkbook book = this.Workbook();
            this.sheet = null;
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                if (string.Equals(book.GetSheetName(i), this.sheetName, StringComparison.OrdinalIgnoreCase))
                {
                    this.sheet = book.GetSheetAt(i);
                    break;
                }
            }
            if (this.sheet == null)
            {
                throw new ArgumentException(this.sheetName);
            }
            int first = this.sheet.FirstRowNum;
            IRow header = this.sheet.GetRow(first);
            if (rebuildFields || this.Fields.RecordCount == 0)
            {
                this.Fields.D();
                int count = header == null ? 0 : Math.Max(0, (int)header.LastCellNum);
                for (int i = 0; i < count; i++)
                {
                    object value = this.hasHeader ? CellValue(header.GetCell(i)) : DBNull.Value;
                    string name = value == DBNull.Value ? string.Empty : Convert.ToString(value).Trim();
                    if (string.IsNullOrEmpty(name))
                    {
                        name = UiText.Ib() + i;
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
                    MatchField field = new MatchField();
                    field.Name = name;
                    field.SetValueType(typeof(string));
                    this.Fields.A(field);
                }
            }
            this.rowIndex = this.hasHeader ? first : first - 1;
            this.row = null;
        }

        private static object CellValue(ICell cell)
        {
            if (cell == null)
            {
                return DBNull.Value;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        return DateUtil.GetJavaDate(cell.NumericCellValue);
                    }
                    return cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return DBNull.Value;
            }
        }

        public void MarkFieldsForRead()
        {
            this.Fields.A(false);
        }

        public bool Read()
        {
            if (this.sheet == null)
            {
                return false;
            }
            while (this.rowIndex < this.sheet.LastRowNum)
            {
                this.rowIndex++;
                this.row = this.sheet.GetRow(this.rowIndex);
                if (this.row != null)
                {
                    return true;
                }
            }
            this.row = null;
            return false;
        }

        public int FieldCount
        {
            get { return this.Fields.RecordCount; }
        }

        public object Value(int columnNumber)
        {
            return this.row == null ? DBNull.Value : CellValue(this.row.GetCell(columnNumber));
        }

        #endregion

        #region writing

        public void ResetMapping()
        {
            if (this.writer != null)
            {
                this.writer.Close();
                this.writer = null;
            }
        }

        /// <summary>
        /// Prepares the sheet named targetName in the workbook, or in a new one when the file is
        /// missing: overwrite replaces a sheet of that name, otherwise rows go below its last row.
        /// </summary>
        public bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            this.writer = new WorkbookWriter(this.path, () => new HSSFWorkbook(), s => new HSSFWorkbook(s));
            this.writer.Open(targetName, fields, overwrite, this.hasHeader);
            this.sheetName = this.writer.SheetName;
            this.workbook = null;
            return true;
        }

        public void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            if (this.writer == null)
            {
                this.TryMapFields(fieldName, fieldName, fields, false);
            }
            this.writer.Write(values);
        }

        /// <summary>Saves the workbook when rows were mapped into it.</summary>
        public void CommitMapping()
        {
            if (this.writer != null)
            {
                this.writer.Save();
                this.writer = null;
            }
        }

        public void Dispose()
        {
            this.sheet = null;
            this.row = null;
            this.workbook = null;
        }

        #endregion
    }
}
