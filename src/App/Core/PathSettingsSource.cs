/*
 * Presents three work folders (temp, projects, export) as a three-by-three table through
 * ITableData. The row index picks the folder, and the column index picks its label, its current
 * path from StoragePaths, or the restore-to-default cell. An edited path, or a true value in the
 * restore column, updates that folder in StoragePaths and then saves it with SaveSetting.
 */
using System.Windows.Forms;
using Matching;
using Analysis;
using ColumnMapping;

namespace App.Core
{
	/// <summary>
	/// Table of the configurable work folders.
	/// </summary>
	public class PathSettingsSource : ITableData
	{

		/// <summary>
		/// These are the row labels, one per folder, so RecordCount reads their length and gives
		/// three rows.
		/// </summary>
		private string[] columnInfo = { "Temp","Projects","Export"};
		/// <summary>
		/// These are the column headers returned by GetColumnName; ColumnCount reads their length.
		/// </summary>
		private string[] rowInfo = { "Name", "Path", "Restore to default" };
		
		#region Constructor
		public PathSettingsSource()
		{
		}
		#endregion

		#region Interface Methods

		public object GetData( int rowIndex, int colIndex )
		{
			object returnValue = null;
			//handle column
			if( colIndex == 0 )
			{
				// A row index outside 0 to 2 throws IndexOutOfRangeException here, while columns 1
				// and 2 return null for such a row.
				returnValue = columnInfo[rowIndex];
			}
			//handle row
			else if (colIndex == 1)
			{
				if (rowIndex == 0)
				{
					returnValue = StoragePaths.GetTempFolder();
				}
				else if (rowIndex == 1)
				{
					returnValue = StoragePaths.GetRootFolder();
				}
				else if (rowIndex == 2)
				{
					returnValue = StoragePaths.GetDataFolder();
				}
			}
			else if (colIndex == 2)
			{
				returnValue = UiText.DefaultPathText();
			}

			return returnValue;
		}

		public void SetData( object _write, int _rowIndex, int _colIndex )
		{

			bool writetoreg = false;
			StoragePaths.PathVariant wstatus = StoragePaths.PathVariant.Primary;
			// Starts as the default text, so a restore saves that text, while a path edit replaces
			// it with the typed value.
			string wpath = UiText.DefaultPathText();

			// Example: writing "D:\Work" to row 1 sets the root folder and saves "D:\Work" with
			// the Secondary variant.
			if (_colIndex == 1) // Write Path
			{
				if (_write != null)
				{
					writetoreg = true;
					wpath = _write.ToString();
					if (_rowIndex == 0)
					{
						StoragePaths.SetTempFolder(wpath);
						wstatus = StoragePaths.PathVariant.Fallback;
					}
					else if (_rowIndex == 1)
					{
						StoragePaths.SetRootFolder(wpath);
						wstatus = StoragePaths.PathVariant.Secondary;
					}
					else if (_rowIndex == 2)
					{
						StoragePaths.SetDataFolder(wpath);
						wstatus = StoragePaths.PathVariant.Primary;
					}
				}

			}
			else if (_colIndex == 2) // Restore button is clicked!
			{
				// Only a boxed true triggers a restore; false or any other type leaves everything
				// unchanged.
				if (_write is bool && (bool)_write)
				{

					writetoreg = true;

					if (_rowIndex == 0)
					{
						StoragePaths.SetTempFolder(UiText.DefaultPathText());
						wstatus = StoragePaths.PathVariant.Fallback;
					}
					else if (_rowIndex == 1)
					{
						StoragePaths.SetRootFolder(UiText.DefaultPathText());
						wstatus = StoragePaths.PathVariant.Secondary;
					}
					else if (_rowIndex == 2)
					{
						StoragePaths.SetDataFolder(UiText.DefaultPathText());
						wstatus = StoragePaths.PathVariant.Primary;
					}
				}
			}

			if (writetoreg)
			{
				StoragePaths.SaveSetting(wpath, wstatus, DataSourceType.Access);
			}
		}

		public int RecordCount
		{
			get{ return this.columnInfo.Length;}
		}

		#endregion

		public int ColumnCount
		{
			get{ return this.rowInfo.Length;}
		}

		public string GetColumnName(int _Index)
		{
			return this.rowInfo[_Index];
		}
	}
}
