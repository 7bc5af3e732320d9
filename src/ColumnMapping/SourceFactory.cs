/*
 * Turns a kind name, a file name or a DataSourceType into an IMapperDataSource reader.
 * ParseSourceType maps stored names such as ExportTarget.Name to the enum, and DetectSourceType
 * maps file extensions. CreateSourceByName chains ParseSourceType into CreateSourceOfType, and
 * CreateSourceFor then gives the reader its ExportTarget. OpenSource picks a file reader from the
 * extension and stores the file's base name in the reader's ExportTarget as DataType. Database
 * kinds come only from a name or an enum, since extensions map only to file kinds or XML.
 */
using System;
using System.IO;
using Matching;
using App.Core;
using App.Index;
using App.Data;
using App.Grid;
using Dialogs;

namespace ColumnMapping
{
    /// <summary>
    /// 全域函數類別
    /// </summary>
    public class SourceFactory
    {

        #region constructor

        public SourceFactory()
        {
           
        }

        #endregion

        #region get data reader format enum from data reader format string

        /// <summary>
        /// Maps a stored format name back to its enum by comparing against each member's
        /// ToString(). An unknown name, including null, falls back to Excel.
        /// </summary>
        public static DataSourceType ParseSourceType(string fmtName)
        {
            DataSourceType format = DataSourceType.Excel;

            // Matching is exact and case-sensitive against the member name: "CSV" gives CSV, while
            // "csv" falls back to Excel.
            if (fmtName == DataSourceType.Access.ToString())
            {
                format = DataSourceType.Access;
            }
            else if (fmtName == DataSourceType.CSV.ToString())
            {
                format = DataSourceType.CSV;
            }
            else if (fmtName == DataSourceType.FixedWidthTextFile.ToString())
            {
                format = DataSourceType.FixedWidthTextFile;
            }
            else if (fmtName == DataSourceType.DBase.ToString())
            {
                format = DataSourceType.DBase;
            }
            else if (fmtName == DataSourceType.Excel.ToString())
            {
                format = DataSourceType.Excel;
            }
            else if (fmtName == DataSourceType.Excel2007.ToString())
            {
                format = DataSourceType.Excel2007;
            }
            else if (fmtName == DataSourceType.SqlServer.ToString())
            {
                format = DataSourceType.SqlServer;
            }
            else if (fmtName == DataSourceType.MySql.ToString())
            {
                format = DataSourceType.MySql;
            }
            else if (fmtName == DataSourceType.DB2.ToString())
            {
                format = DataSourceType.DB2;
            }
            else if (fmtName == DataSourceType.Odbc.ToString())
            {
                format = DataSourceType.Odbc;
            }
            else if (fmtName == DataSourceType.XML.ToString())
            {
                format = DataSourceType.XML;
            }
            else if (fmtName == DataSourceType.Access2007.ToString())
            {
                format = DataSourceType.Access2007;
            }
            else if (fmtName == DataSourceType.OleUniversal.ToString())
            {
                format = DataSourceType.OleUniversal;
            }

            return format;
        }
        #endregion

        #region get data reader format enum from file extension

        public static DataSourceType DetectSourceType(string filename)
        {
            // Any extension not matched below stays XML, for which OpenSource creates no reader.
            DataSourceType format = DataSourceType.XML;

            // The extension is lowercased and stripped of its leading dot before comparison, so
            // "Report.CSV" is compared as "csv". The name must have an extension, since for an
            // empty extension Substring(1) throws ArgumentOutOfRangeException.
            string ext = Path.GetExtension(filename).ToLower().Substring(1);

            if (ext == UiText.ExcelExtension())
            {
                format = DataSourceType.Excel;
            }
            else if (ext == UiText.Excel2007Extension())
            {
                format = DataSourceType.Excel2007;
            }
            else if (ext == UiText.AccessExtension())
            {
                format = DataSourceType.Access;
            }
            else if (ext == UiText.Access2007Extension())
            {
                format = DataSourceType.Access2007;
            }
            else if (ext == UiText.DBaseExtension())
            {
                format = DataSourceType.DBase;
            }
            else if (ext == UiText.CsvExtension())
            {
                format = DataSourceType.CSV;
            }
            else if (ext == UiText.FixedWidthExtension())
            {
                format = DataSourceType.FixedWidthTextFile;
            }

            return format;
        }
        #endregion

        #region create data reader by file name

        public static IMapperDataSource OpenSource(string filename)
        {
            IMapperDataSource reader = null;

            // Only file kinds are handled here; XML leaves reader null, and the caller receives
            // that null.
            DataSourceType format = SourceFactory.DetectSourceType(filename);

            if (format == DataSourceType.Excel)
            {
                reader = new NET10Excel(filename);
            }
            else if (format == DataSourceType.Excel2007)
            {
                reader = new SpreadsheetDataReader(filename);
            }
            else if (format == DataSourceType.Access)
            {
                reader = new clsAccess(filename, UiText.EmptyText);
            }
            else if (format == DataSourceType.Access2007)
            {
                reader = new clsAccess2007(filename, UiText.EmptyText);
            }
            else if (format == DataSourceType.DBase)
            {
                reader = new clsDbase(filename);
            }
            else if (format == DataSourceType.CSV)
            {
                reader = new CsvDataSource(filename);
            }
            else if (format == DataSourceType.FixedWidthTextFile)
            {
                reader = new ItemTable(filename);
            }

            // The reader's ExportTarget gets the file's base name as DataType, so "orders.csv"
            // gives "orders"; it is then set back through SetCurrentField.
            if (reader != null)
            {
                ExportTarget dataParser = reader.GetCurrentField();
                dataParser.DataType = System.IO.Path.GetFileNameWithoutExtension(filename);
                reader.SetCurrentField(dataParser);
            }

            return reader;
        }
        #endregion

        #region create data reader by data storage system

        public static IMapperDataSource CreateSourceFor(ExportTarget parse)
        {
            // parse.Name must name a kind that CreateSourceOfType builds, because the result is
            // used without a null check; an unrecognised name falls back to an Excel reader.
            IMapperDataSource reader = CreateSourceByName(parse.Name);

            // Unlike OpenSource, this does not overwrite DataType; the reader gets the
            // ExportTarget as it is.
            reader.SetCurrentField(parse);

            return reader;
        }
        #endregion

        #region create data reader by format string

        public static IMapperDataSource CreateSourceByName(string fmtName)
        {
            DataSourceType format = ParseSourceType(fmtName);

            return CreateSourceOfType(format);
        }
        #endregion

        #region create data reader by format enum

        /// <summary>
        /// XML, which has no reader, returns null.
        /// </summary>
        public static IMapperDataSource CreateSourceOfType(DataSourceType format)
        {
            IMapperDataSource reader = null;

            // File readers are created here without a file name, unlike in OpenSource, and the
            // database kinds are created here too.
            switch (format)
            {
                case DataSourceType.Excel:

                    reader = new NET10Excel();

                    break;

                case DataSourceType.Excel2007:

                    reader = new SpreadsheetDataReader();

                    break;

                case DataSourceType.Access:

                    reader = new clsAccess();

                    break;

                case DataSourceType.Access2007:

                    reader = new clsAccess2007();

                    break;

                case DataSourceType.DBase:

                    reader = new clsDbase();

                    break;

                case DataSourceType.CSV:

                    reader = new CsvDataSource();

                    break;

                case DataSourceType.FixedWidthTextFile:

                    reader = new ItemTable();

                    break;

                case DataSourceType.SqlServer:

                    reader = new SqlServerProvider();

                    break;

                case DataSourceType.MySql:

                    reader = new MySqlDataSource();

                    break;

                case DataSourceType.Odbc:

                    reader = new OdbcDataSource();

                    break;

                case DataSourceType.DB2:

                    reader = new Db2DataSource();

                    break;

                case DataSourceType.OleUniversal:

                    reader = new OleDbSource();

                    break;
            }

            return reader;
        }
        #endregion

    }
}
