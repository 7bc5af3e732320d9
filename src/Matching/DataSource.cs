using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Analysis;
using App.Editors;
using App.Grid;
using App.Index;
using ColumnMapping;
using cymetix.Data.Format;
using Dialogs;
using DevExpress.LookAndFeel;

namespace Matching
{
	/// <summary>
	/// One source of a project: its reader (the connector, an IMapperDataSource) with the
	/// ExportTarget that describes it, the rows loaded from it (ReaderDataSource), the cleaner
	/// over those rows (IDataCleaner), the formatter over the cleaner (DataFormatter) and the
	/// state of its grids. It is written to and read from one row of the project's source table.
	/// Callers reach the same parts under several names: the formatter is Data, MergeFormat,
	/// Formatter, b(), getDataFormatter(), getFormattedData() and GetFormatMapper(); the
	/// cleaner is Cleaner, Records, Reader and B(); the descriptor holding the target is
	/// Connector, Setup, FileLayout, c() and GetDescriptor().
	/// </summary>
	public class DataSource : IDisposable
	{
		/// <summary>
		/// Holds the source's ExportTarget and passes the reader id on to the reader.
		/// </summary>
		public class SourceDescriptor
		{
			private readonly DataSource owner;

			public SourceDescriptor(DataSource owner)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The reader's current target; setting it hands it to the reader and takes the
			/// selection flag of the source-table row it names (ProjectDocument.SyncRowIndexes).
			/// </summary>
			public ExportTarget Target
			{
				get { return owner.GetTarget(); }
				set { owner.SetTarget(value); }
			}

			public ExportTarget FileHeader
			{
				get { return Target; }
			}

			public ExportTarget A()
			{
				return Target;
			}

			public ExportTarget GetTarget()
			{
				return Target;
			}

			public string TableName
			{
				get { return owner.Title; }
			}

			public string e()
			{
				return owner.Title;
			}

			public int DataSourceId
			{
				get { return owner.connector != null ? owner.connector.DataSourceId : owner.dataSourceId; }
				set
				{
					owner.dataSourceId = value;
					if (owner.connector != null)
					{
						owner.connector.DataSourceId = value;
					}
				}
			}
		}

		/// <summary>
		/// The source's per-field cleaning rules, as the output panels and the project file see
		/// them.
		/// </summary>
		public class SourceOutput
		{
			private readonly DataSource owner;

			public SourceOutput(DataSource owner)
			{
				this.owner = owner;
			}

			/// <summary>Null until the source is prepared.</summary>
			public FieldMapper Mapper
			{
				get { return owner.reader != null ? owner.reader.Mapper : null; }
			}

			public void LoadFromTable(DataTable table)
			{
				if (Mapper != null)
				{
					Mapper.FromTable(table);
				}
			}

			public DataTable ToTable()
			{
				return Mapper != null ? Mapper.ToTable() : null;
			}
		}

		/// <summary>
		/// The grid view the source's formatted data is shown in.
		/// </summary>
		public class SourceView
		{
			private ColumnGridView gridView;

			public ColumnGridView GridView
			{
				get { return gridView; }
				set { gridView = value; }
			}

			public void setGridView(GridViewAdapter view)
			{
				gridView = view;
			}

			public GridViewAdapter locateGridView()
			{
				return gridView as GridViewAdapter;
			}
		}

		private readonly ProjectDocument project;
		private readonly SourceDescriptor descriptor;
		private readonly SourceOutput output;
		private readonly SourceView viewHost = new SourceView();
		private readonly GridStateStore gridState = new GridStateStore();
		private readonly FieldFormatMappersList hostFormatMappers;
		private readonly FieldMapper resultTable;
		private readonly Dictionary<string, object> savedTables = new Dictionary<string, object>();
		private IMapperDataSource connector;
		private ExportTarget target = new ExportTarget();
		private ReaderDataSource reader;
		private DataCleaner cleaner;
		private DataFormatter formatter;
		private int dataSourceId;
		private bool isOpen;
		private bool isPrepared;
		private bool isVisible = true;
		private bool isHidden;
		private bool isMonitored = true;
		private bool isRefreshing;
		private bool isSelected;

		public DataSource(ProjectDocument project)
		{
			this.project = project;
			descriptor = new SourceDescriptor(this);
			output = new SourceOutput(this);
			// The source-level format settings: one mapper for the whole source, below the
			// project's own list, above the formatter's per-field list.
			hostFormatMappers = new FieldFormatMappersList(project, null, new FieldFormatMappersList.GetInputDataDelegate(project.CollectSchemas), project.FormatMappers);
			hostFormatMappers.Add(new FieldFormatMapper(project, ProjectDocument.ProjectTableNames.ProjectTableAlias, true));
			// The source's own cleaning rule: below the project's rule, above the rules of the
			// source's fields (Prepare hands it to the reader as their parent).
			resultTable = new FieldMapper(project);
			CleanerRule sourceRule = new CleanerRule();
			sourceRule.SetName(string.Empty);
			sourceRule.SetParent(project.Menu.GetRule(0));
			resultTable.AddRule(sourceRule);
		}

		#region parts

		public IMapperDataSource GetConnector()
		{
			return connector;
		}

		/// <summary>
		/// Takes the reader of a source just picked by the user.
		/// </summary>
		public void A(IMapperDataSource value)
		{
			connector = value;
			isOpen = value != null;
			if (value != null)
			{
				target = value.GetCurrentField();
			}
		}

		public SourceDescriptor Connector
		{
			get { return descriptor; }
		}

		public SourceDescriptor Setup
		{
			get { return descriptor; }
		}

		public SourceDescriptor FileLayout
		{
			get { return descriptor; }
		}

		public SourceDescriptor c()
		{
			return descriptor;
		}

		public SourceDescriptor GetDescriptor()
		{
			return descriptor;
		}

		public DataFormatter Data
		{
			get { return formatter; }
		}

		public DataFormatter MergeFormat
		{
			get { return formatter; }
		}

		public DataFormatter Formatter
		{
			get { return formatter; }
		}

		public DataFormatter b()
		{
			return formatter;
		}

		public DataFormatter getDataFormatter()
		{
			return formatter;
		}

		public DataFormatter getFormattedData()
		{
			return formatter;
		}

		public DataFormatter GetFormatMapper()
		{
			return formatter;
		}

		public IDataCleaner Cleaner
		{
			get { return cleaner; }
		}

		public IDataCleaner Records
		{
			get { return cleaner; }
		}

		public IDataCleaner Reader
		{
			get { return cleaner; }
		}

		public IDataCleaner B()
		{
			return cleaner;
		}

		/// <summary>
		/// The loaded rows as a table (the sample and cleaning grids).
		/// </summary>
		public ITableData a()
		{
			return cleaner;
		}

		public FieldFormatMappersList HostFormatMappers
		{
			get { return hostFormatMappers; }
		}

		public FieldFormatMappersList getTableInfo()
		{
			return hostFormatMappers;
		}

		/// <summary>
		/// The format settings of the source's fields (its formatter's list).
		/// </summary>
		public FieldFormatMappersList FieldFormatMappersList
		{
			get { return formatter != null ? formatter.FieldFormatMappersList : null; }
		}

		public SourceOutput Output
		{
			get { return output; }
		}

		/// <summary>
		/// The source's own cleaning rule as a one-row rule list (the middle grid of the field
		/// mapping workspace).
		/// </summary>
		public FieldMapper ResultTable
		{
			get { return resultTable; }
		}

		public SourceOutput OutputFields
		{
			get { return output; }
		}

		public SourceView ViewHost
		{
			get { return viewHost; }
		}

		public SourceView getSourceDataSelect()
		{
			return viewHost;
		}

		public SourceView getSourceDataView()
		{
			return viewHost;
		}

		public GridStateStore GridState
		{
			get { return gridState; }
		}

		public SourceLayout Layout
		{
			get { return cleaner != null ? cleaner.Layout : null; }
		}

		#endregion

		#region names and flags

		/// <summary>
		/// The source's name as shown: its table, sheet or file name, else the reader's title.
		/// </summary>
		public string Title
		{
			get
			{
				ExportTarget current = GetTarget();
				string title = current != null ? current.DataType : null;
				if (string.IsNullOrEmpty(title) && connector != null)
				{
					title = connector.SourceTitle;
				}
				return title;
			}
		}

		public string DisplayName
		{
			get { return Title; }
		}

		public string D()
		{
			return Title;
		}

		public string GetName()
		{
			return Title;
		}

		public string GetProgressCaption()
		{
			return Title;
		}

		/// <summary>
		/// The connection text of the source (ExportTarget.Prefix).
		/// </summary>
		public string ConnectionString
		{
			get
			{
				ExportTarget current = GetTarget();
				return current != null ? current.Prefix : null;
			}
		}

		public bool IsOpen
		{
			get { return isOpen; }
		}

		public bool IsPrepared
		{
			get { return isPrepared; }
		}

		public bool IsVisible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}

		public bool IsHidden
		{
			get { return isHidden; }
			set { isHidden = value; }
		}

		/// <summary>
		/// A scheduled job waits for the files of monitored sources to change.
		/// </summary>
		public bool IsMonitored
		{
			get { return isMonitored; }
			set { isMonitored = value; }
		}

		public bool IsRefreshing
		{
			get { return isRefreshing; }
			set { isRefreshing = value; }
		}

		/// <summary>
		/// A visible source takes part in the match definitions as an extra source.
		/// </summary>
		public bool TreeNodeSelected
		{
			get { return IsVisible; }
		}

		/// <summary>
		/// Whether the merged reader reads this source: its check in the project catalog, true
		/// while the catalog holds no check for it.
		/// </summary>
		public bool IsIncluded
		{
			get
			{
				bool included = true;
				int index = project.IndexOfSource(this);
				bool[] checks = project.Catalog().ele;
				if (index >= 0 && checks != null && index < checks.Length)
				{
					included = checks[index];
				}
				return included;
			}
		}

		#endregion

		#region target

		private ExportTarget GetTarget()
		{
			if (connector != null)
			{
				target = connector.GetCurrentField();
			}
			return target;
		}

		private void SetTarget(ExportTarget value)
		{
			target = value;
			if (connector != null)
			{
				connector.SetCurrentField(value);
			}
			DataTable table = project.ActiveTable;
			if (value != null && table != null && value.Position >= 0 && value.Position < table.Rows.Count)
			{
				object selected = table.Rows[value.Position][ProjectDocument.SourceColumns.SelectedColumn];
				isSelected = selected is bool && (bool)selected;
			}
		}

		#endregion

		#region project table row

		/// <summary>
		/// Reads the source back from its row of the project's source table. The reader is
		/// made for the stored kind of source; nothing is opened yet.
		/// </summary>
		public void LoadFromRow(DataRow row)
		{
			target = new ExportTarget(row);
			connector = SourceFactory.CreateSourceFor(target);
			object selected = row[ProjectDocument.SourceColumns.SelectedColumn];
			isSelected = selected is bool && (bool)selected;
			savedTables.Clear();
			foreach (DataColumn column in row.Table.Columns)
			{
				if (column.DataType == typeof(DataTable) && column.ColumnName != ProjectDocument.SourceColumns.FieldsColumn)
				{
					savedTables[column.ColumnName] = row[column];
				}
			}
		}

		/// <summary>
		/// Writes the source into its row. A source not loaded this session writes back the
		/// settings it was read with.
		/// </summary>
		public void WriteToRow(DataRow row)
		{
			ExportTarget current = GetTarget();
			// ExportTarget.SaveToRow marks the row selected by Position 0; Position is set for the
			// call from this source's own selection and put back afterwards.
			int position = current.Position;
			current.Position = isSelected ? 0 : -1;
			current.SaveToRow(row);
			current.Position = position;
			row[ProjectDocument.SourceColumns.IsVisibleColumn] = IsVisible;
			row[ProjectDocument.SourceColumns.IsHiddenColumn] = IsHidden;
			if (IsPrepared)
			{
				row[ProjectDocument.SourceColumns.HostFormatsColumn] = HostFormatMappers.ToTable();
				row[ProjectDocument.SourceColumns.FormatMappersColumn] = formatter.FieldFormatMappersList.ToTable();
				row[ProjectDocument.SourceColumns.OutputFieldsColumn] = output.ToTable();
				row[ProjectDocument.SourceColumns.FieldListColumn] = formatter.OutputFieldsList.ToDataTable();
				row[ProjectDocument.SourceColumns.SourceLayoutColumn] = cleaner.Layout.ToTable();
				row[ProjectDocument.SourceColumns.CalculatedFieldsColumn] = formatter.CalculatedFieldsManager.SaveToTable();
				row[ProjectDocument.SourceColumns.GridStateColumn] = GridState.ToTable();
			}
			else
			{
				foreach (KeyValuePair<string, object> saved in savedTables)
				{
					if (row.Table.Columns.Contains(saved.Key))
					{
						row[saved.Key] = saved.Value;
					}
				}
			}
		}

		#endregion

		#region open and load

		/// <summary>
		/// Connects the reader with the given connection text and checks the source can be
		/// reached: a file source's file must exist, any other source must list its tables.
		/// </summary>
		public bool Open(string connectionString, UserLookAndFeel lookAndFeel)
		{
			bool opened = false;
			try
			{
				if (connector == null)
				{
					connector = SourceFactory.CreateSourceFor(target);
				}
				if (connector != null)
				{
					target.Prefix = connectionString;
					connector.SetCurrentField(target);
					if (IsDatabase(target.GetSourceType()))
					{
						opened = connector.GetTables() != null;
					}
					else
					{
						opened = File.Exists(target.FilePath);
					}
				}
			}
			catch (Exception)
			{
				opened = false;
			}
			isOpen = opened;
			return opened;
		}

		/// <summary>
		/// Loads every row of the reader, then builds the cleaner over them and the formatter over
		/// the cleaner. The field layout taken now is what a later check compares with.
		/// </summary>
		public void Prepare()
		{
			if (DataCache.DefaultFolder == null)
			{
				DataCache.DefaultFolder = StoragePaths.GetTempFolder();
			}
			resultTable.GetRule(0).SetName(Title != null ? Title : string.Empty);
			reader = new ReaderDataSource(project, connector, resultTable.GetRule(0));
			reader.FetchRows();
			cleaner = new DataCleaner(this, reader);
			cleaner.Layout.Capture(reader.Fields);
			formatter = new DataFormatter(project, cleaner, hostFormatMappers);
			formatter.Refresh();
			isPrepared = true;
		}

		public void j()
		{
			Prepare();
		}

		/// <summary>
		/// Gives the text field of that name the chosen type: the field's format setting takes the
		/// type and its cleaning rule the type's profile (an e-mail field is also shown in the
		/// panel). A text that names no type (an escape-record pattern) becomes the field's custom
		/// expression. The handler is told once the field has changed.
		/// </summary>
		public void A(string fieldName, FieldFormatMapper.SpecTypes type, GridTabPanel panel, FieldFormatEditor.RowChangedHandler changed, string text)
		{
			FieldFormatMappersList mappers = FieldFormatMappersList;
			FieldFormatMapper mapper = null;
			int index = -1;
			for (int i = 0; mappers != null && i < mappers.Count; i++)
			{
				if (mappers[i].Name == fieldName)
				{
					mapper = mappers[i];
					index = i;
					break;
				}
			}
			CleanerRule rule = output.Mapper != null ? output.Mapper.FindRule(fieldName) : null;
			if (mapper == null)
			{
				return;
			}
			if (type == FieldFormatMapper.SpecTypes.CustomRegex)
			{
				mapper.RegexDescription = text;
			}
			else if (rule == null)
			{
				mapper.SpecType = type;
			}
			else if (type == FieldFormatMapper.SpecTypes.Address)
			{
				rule.ApplyAddressSpec(mapper);
			}
			else if (type == FieldFormatMapper.SpecTypes.Company)
			{
				rule.ApplyCompanySpec(mapper);
			}
			else if (type == FieldFormatMapper.SpecTypes.LastName)
			{
				rule.ApplyLastNameSpec(mapper);
			}
			else if (type == FieldFormatMapper.SpecTypes.Email)
			{
				rule.ApplyEmailSpec(mapper, this, index, panel);
			}
			else if (type == FieldFormatMapper.SpecTypes.Others)
			{
				rule.ApplyOthersSpec(mapper);
			}
			else if (type == FieldFormatMapper.SpecTypes.Telephone)
			{
				rule.ApplyTelephoneSpec(mapper);
			}
			else if (type == FieldFormatMapper.SpecTypes.Undefined)
			{
				rule.ClearMapping(mapper);
			}
			else
			{
				mapper.SpecType = type;
			}
			if (changed != null)
			{
				changed();
			}
		}

		/// <summary>
		/// Rebuilds the formatted output; with unselectAll every field of the cleaner is first
		/// taken out of all match definitions.
		/// </summary>
		public void b(bool unselectAll)
		{
			if (unselectAll && cleaner != null)
			{
				for (int i = 0; i < cleaner.Fields.RecordCount; i++)
				{
					cleaner.Fields[i].ClearSelections();
				}
			}
			if (cleaner != null)
			{
				cleaner.RefreshConsumers();
			}
		}

		/// <summary>
		/// The writer for an export of the given kind into fileName, or null for a kind no
		/// writer exists for. fileName comes back as the writer will use it.
		/// </summary>
		public static IMapperDataSource PrepareExport(IWin32Window owner, DataSourceType type, ref string fileName, UserLookAndFeel lookAndFeel, bool overwrite)
		{
			// A database kind asks for its connection as adding a source does; null when cancelled.
			IMapperDataSource writer = IsDatabase(type) ? AskForConnection(owner, type) : SourceFactory.CreateSourceOfType(type);
			if (writer != null && !string.IsNullOrEmpty(fileName))
			{
				ExportTarget exportTarget = writer.GetCurrentField();
				exportTarget.SetFileName(fileName);
				exportTarget.D(Path.GetFileNameWithoutExtension(fileName));
				writer.SetCurrentField(exportTarget);
				fileName = exportTarget.FilePath;
			}
			return writer;
		}

		/// <summary>The kinds whose reader or writer needs a connection rather than a file.</summary>
		public static bool IsDatabase(DataSourceType type)
		{
			return type == DataSourceType.MySql || type == DataSourceType.SqlServer || type == DataSourceType.Odbc || type == DataSourceType.DB2 || type == DataSourceType.OleUniversal;
		}

		/// <summary>
		/// Asks for the connection of a database kind (MySQL in ConnectionForm, the others in the
		/// Data Link dialog) and returns the source on it; null when cancelled.
		/// </summary>
		public static IMapperDataSource AskForConnection(IWin32Window owner, DataSourceType type)
		{
			if (type == DataSourceType.MySql)
			{
				using (ConnectionForm dialog = new ConnectionForm())
				{
					return dialog.ShowDialog(owner) == DialogResult.OK ? new MySqlDataSource(dialog.BuildConnectionString()) : null;
				}
			}
			MSDASC.DataLinksClass dataLink = new MSDASC.DataLinksClass();
			dataLink.hWnd = owner == null ? 0 : owner.Handle.ToInt32();
			ADODB.Connection connection = (ADODB.Connection)dataLink.PromptNew();
			if (connection == null)
			{
				return null;
			}
			string connectionString = connection.ConnectionString;
			if (type == DataSourceType.SqlServer)
			{
				return new SqlServerProvider(connectionString);
			}
			if (type == DataSourceType.Odbc)
			{
				return new OdbcDataSource(connectionString);
			}
			if (type == DataSourceType.DB2)
			{
				return new Db2DataSource(connectionString);
			}
			return new OleDbSource(connectionString);
		}

		#endregion

		public void Dispose()
		{
			if (reader != null)
			{
				reader.Dispose();
				reader = null;
			}
			if (cleaner != null && cleaner.GridControl != null)
			{
				cleaner.GridControl.Dispose();
			}
			if (formatter != null && formatter.GridControl != null)
			{
				formatter.GridControl.Dispose();
			}
			cleaner = null;
			formatter = null;
			connector = null;
			isOpen = false;
			isPrepared = false;
		}
	}
}
