/*
 * Holds OLE DB connection settings in the inherited bob builder. The settings come from a given
 * connection string, start empty, or are chosen by the user in the Data Link dialog.
 * PromptConnection parents that dialog to the given window handle and adopts the chosen
 * connection's string, returning true. It returns false on cancel, and on error it shows the
 * message and returns false.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using MSDASC;
using ADODB;
using ColumnMapping;
using Matching;

namespace App.Index
{
	public class OleDbConnectionSettings : OleDbProviderBase, IDataSource, IFieldsProvider, IMapperDataSource
	{
		private readonly int windowHandle;

        public OleDbConnectionSettings(int hwnd)
		{
            this.windowHandle = hwnd;
		}

        public OleDbConnectionSettings()
		{
			base.bob = new OleDbConnectionStringBuilder();
		}

        public OleDbConnectionSettings(string connString)
		{
			base.bob = new OleDbConnectionStringBuilder(connString);
		}

		public bool PromptConnection(int hwnd)
		{
			var dataLink = new DataLinksClass();
			try
			{
				dataLink.hWnd = hwnd;
                ADODB.Connection adodbConnection = (Connection)dataLink.PromptNew();
				if (adodbConnection != null)
				{
					base.bob = new OleDbConnectionStringBuilder(adodbConnection.ConnectionString);
					return true;
				}
			}
			catch (Exception ex)
			{
				DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message);
				return false;
			}
			finally
			{
				dataLink = null;
			}
			return false;
		}

		public override string SourceName
		{
			get
			{
				// A fixed name; the setter discards any value.
				return DataSourceType.OleUniversal.ToString();
			}
			set
			{
			}
		}

		public override string SourceTitle
		{
			get
			{
				return string.Empty;
			}
		}
	}
}
