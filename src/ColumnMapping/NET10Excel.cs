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
    public class NET10Excel : FileDataSource
    {
        private IWorkbook workbook;
        private ISheet sheet;
        private int rowIndex;
        private IRow row;

        private WorkbookWriter writer;

        public NET10Excel() : base(DataSourceType.Excel)
        {
        }

        /// <summary>The table is a sheet of the workbook, chosen later.</summary>
        public NET10Excel(string file) : base(DataSourceType.Excel)
        {
            this.path = file;
        }

        /// <summary>The header flag goes with the saved connection text (the HDR keyword of spreadsheet drivers).</summary>
        protected override string OptionsText()
        {
            return this.hasHeader ? "HDR=Yes" : "HDR=No";
        }

        protected override void ReadOptions(ExportTarget target)
        {
            if (!string.IsNullOrEmpty(target.Prefix))
            {
                this.hasHeader = target.Prefix.IndexOf("HDR=No", StringComparison.OrdinalIgnoreCase) < 0;
            }
        }

        protected override void FileChanged()
        {
            this.workbook = null;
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

        /// <summary>The workbook's sheets.</summary>
        public override DataTable GetTables()
        {
            DataTable table = NewTables();
            IWorkbook book = this.Workbook();
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                AddTable(table, book.GetSheetName(i));
            }
            return table;
        }

        #region reading

        /// <summary>
        /// Selects the sheet named by target.DataType (case ignored). With rebuildFields the fields
        /// come from its first row: a blank name becomes the prefix plus its index and a taken name
        /// gets the first free number from 2 up.
        /// </summary>
        public override void SetFieldSelected(ExportTarget target, bool rebuildFields)
        {
            this.tableName = target.DataType ?? string.Empty;
            this.Open(rebuildFields);
        }

        protected override void Open(bool rebuildFields)
        {
            IWorkbook book = this.Workbook();
            this.sheet = null;
            for (int i = 0; i < book.NumberOfSheets; i++)
            {
                if (string.Equals(book.GetSheetName(i), this.tableName, StringComparison.OrdinalIgnoreCase))
                {
                    this.sheet = book.GetSheetAt(i);
                    break;
                }
            }
            if (this.sheet == null)
            {
                throw new ArgumentException(this.tableName);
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
                    this.AddHeaderField(value == DBNull.Value ? string.Empty : Convert.ToString(value).Trim(), i);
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

        public override bool Read()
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

        public override object Value(int columnNumber)
        {
            return this.row == null ? DBNull.Value : CellValue(this.row.GetCell(columnNumber));
        }

        #endregion

        #region writing

        public override void ResetMapping()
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
        public override bool TryMapFields(string sourceName, string targetName, List<MatchField> fields, bool overwrite)
        {
            this.writer = new WorkbookWriter(this.path, () => new HSSFWorkbook(), s => new HSSFWorkbook(s));
            this.writer.Open(targetName, fields, overwrite, this.hasHeader);
            this.tableName = this.writer.SheetName;
            this.workbook = null;
            return true;
        }

        public override void MapFieldValues(string fieldName, List<object> values, List<MatchField> fields)
        {
            if (this.writer == null)
            {
                this.TryMapFields(fieldName, fieldName, fields, false);
            }
            this.writer.Write(values);
        }

        /// <summary>Saves the workbook when rows were mapped into it.</summary>
        public override void CommitMapping()
        {
            if (this.writer != null)
            {
                this.writer.Save();
                this.writer = null;
            }
        }

        public override void Dispose()
        {
            this.sheet = null;
            this.row = null;
            this.workbook = null;
        }

        #endregion
    }
}
