using System;
using System.Collections.Generic;
using System.IO;
using Matching;
using NPOI.SS.UserModel;

namespace ColumnMapping
{
    /// <summary>
    /// Writes mapped rows into one sheet of a workbook (NPOI) and saves the file: the export side
    /// shared by the .xls and .xlsx sources.
    /// </summary>
    public class WorkbookWriter
    {
        private readonly string path;
        private readonly Func<IWorkbook> createWorkbook;
        private readonly Func<Stream, IWorkbook> openWorkbook;
        private IWorkbook workbook;
        private ISheet sheet;
        private int nextRow;
        private ICellStyle dateStyle;

        public WorkbookWriter(string path, Func<IWorkbook> createWorkbook, Func<Stream, IWorkbook> openWorkbook)
        {
            this.path = path;
            this.createWorkbook = createWorkbook;
            this.openWorkbook = openWorkbook;
        }

        /// <summary>The sheet written to, as named in the workbook.</summary>
        public string SheetName
        {
            get { return this.sheet == null ? string.Empty : this.sheet.SheetName; }
        }

        /// <summary>
        /// Prepares the sheet named sheetName (cut to 31 characters, the characters a sheet name may
        /// not hold replaced by '_') in the existing workbook or a new one. overwrite replaces a
        /// sheet of that name; otherwise rows are added below its last row. A new sheet gets the
        /// field names as its first row when header is set.
        /// </summary>
        public void Open(string sheetName, List<MatchField> fields, bool overwrite, bool header)
        {
            if (File.Exists(this.path) && new FileInfo(this.path).Length > 0)
            {
                using (FileStream file = new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    this.workbook = this.openWorkbook(file);
                }
            }
            else
            {
                this.workbook = this.createWorkbook();
            }
            this.dateStyle = null;
            string name = string.IsNullOrEmpty(sheetName) ? Path.GetFileNameWithoutExtension(this.path) : sheetName;
            foreach (char c in new[] { ':', '\\', '/', '?', '*', '[', ']' })
            {
                name = name.Replace(c, '_');
            }
            if (name.Length > 31)
            {
                name = name.Substring(0, 31);
            }
            int existing = this.workbook.GetSheetIndex(name);
            if (existing >= 0 && overwrite)
            {
                this.workbook.RemoveSheetAt(existing);
                existing = -1;
            }
            if (existing >= 0)
            {
                this.sheet = this.workbook.GetSheetAt(existing);
                this.nextRow = this.sheet.PhysicalNumberOfRows == 0 ? 0 : this.sheet.LastRowNum + 1;
            }
            else
            {
                this.sheet = this.workbook.CreateSheet(name);
                this.nextRow = 0;
            }
            if (this.nextRow == 0 && header)
            {
                IRow row = this.sheet.CreateRow(this.nextRow++);
                for (int i = 0; i < fields.Count; i++)
                {
                    row.CreateCell(i).SetCellValue(fields[i].Name);
                }
            }
        }

        /// <summary>Adds one row; null and DBNull leave the cell empty.</summary>
        public void Write(List<object> values)
        {
            IRow row = this.sheet.CreateRow(this.nextRow++);
            for (int i = 0; i < values.Count; i++)
            {
                object value = values[i];
                if (value == null || value == DBNull.Value)
                {
                    continue;
                }
                ICell cell = row.CreateCell(i);
                if (value is bool)
                {
                    cell.SetCellValue((bool)value);
                }
                else if (value is DateTime)
                {
                    cell.SetCellValue((DateTime)value);
                    if (this.dateStyle == null)
                    {
                        // Built-in number format 14 is the short date.
                        this.dateStyle = this.workbook.CreateCellStyle();
                        this.dateStyle.DataFormat = (short)14;
                    }
                    cell.CellStyle = this.dateStyle;
                }
                else if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                    || value is long || value is ulong || value is float || value is double || value is decimal)
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else
                {
                    cell.SetCellValue(Convert.ToString(value));
                }
            }
        }

        /// <summary>Saves the workbook and forgets it.</summary>
        public void Save()
        {
            if (this.workbook != null)
            {
                using (FileStream file = new FileStream(this.path, FileMode.Create, FileAccess.Write))
                {
                    this.workbook.Write(file);
                }
            }
            this.workbook = null;
            this.sheet = null;
        }

        /// <summary>Forgets the workbook without saving.</summary>
        public void Close()
        {
            this.workbook = null;
            this.sheet = null;
        }
    }
}
