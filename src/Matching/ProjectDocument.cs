/*
 * Holds a matching project: a list of data sources, a single-row project DataTable that mirrors
 * the project's options, and a nested per-source table that is saved to and loaded from XML.
 * Saving writes the sources into the nested table (WriteSourcesToTable), copies the options into
 * row 0 (WriteOptions), then writes XML. LoadFile reverses this: it reads the XML, rebuilds
 * DataSource objects, and for a full load opens and prepares each source before restoring its
 * mappers and field lists. As an IDataSource it streams records from the included sources in
 * order. When IsLoading is set, each record is expanded into one row per transposed field, through
 * a merged field list that has two extra fields at the end. Row i of the source table is expected
 * to describe sources[i], and at most one row is kept marked as selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using cymetix.Data.Format;

using Analysis;
using App.Core;
using App.Data;
using App.Editors;
using App.Grid;
using App.Index;
using ColumnMapping;
using Dialogs;
using IndexMode = App.Index.MultiLevelIndex.IndexMode;

namespace Matching
{
	/// <summary>
	/// A matching project made of several data sources and its options.
	/// </summary>
	public class ProjectDocument : IDataSource, IFieldsProvider, IDisposable
	{
		public const int FirstIndex = 0;
		public const int NoIndex = -1;

		/// <summary>
		/// Index of the source being read, recorded by OpenSource and returned by DataSourceId.
		/// </summary>
		private int currentDataSourceId;
		/// <summary>
		/// Maps an output-field position of the selected source to a column position in the source
		/// being read; rebuilt by BuildFieldSelector each time a source is opened.
		/// </summary>
		private int[] fieldSelector;
		private int groupFieldCount;
		/// <summary>
		/// Built by BuildMergedFields: the selected source's visible fields, then two extra fields
		/// whose levels are their own positions. Used only while IsLoading.
		/// </summary>
		private FieldCollection mergedFields;
		private int transposedFieldCount;
		/// <summary>
		/// Position of the current transposed sub-row within a record; -1 means the next Read must
		/// fetch a new record. Reset by the CurrentIndex setter.
		/// </summary>
		private int subRowIndex;
		/// <summary>
		/// Level of each transposed field of the selected source, indexed by subRowIndex, so Value
		/// can find the column behind the current sub-row.
		/// </summary>
		private int[] transposedFieldLevels;
		private MappingCatalog.ChoiceKind schema;
		private DataTable projectTable;
		private FieldMapper menu;
		private FieldFormatMappersList formatMappers;
		private bool isLoading;
		private int currentIndex;
		private FieldMatcher host;
		private RowMergeModel navigator;
		private ColumnCatalog session;
		private bool showFooter;
		private bool showGroups;
		private bool allowEditing;
		private bool allowSorting;
		private bool allowFiltering;
		private bool showDetails;
		private bool showSummary;
		private bool allowExport;
		private bool readOnly;
		private bool showIndicator;
		private bool wordWrap;
		private bool isSaved;
		private string documentName;
		private string documentPath;
		private DataResources resources;
		public readonly MappingCollection Pages;
		private IndexMode layout;
		public SavedChangedHandler SavedChanged;
		public NameChangedHandler NameChanged;
		public ProgressHandler LoadProgress;
		public LoadStartedHandler LoadStarted;

		/// <summary>
		/// Kept in the same order as the rows of ActiveTable; several methods index both with the
		/// same i.
		/// </summary>
		private List<DataSource> sources = new List<DataSource>();
		private float horizontalScale = 0.6f;
		private float verticalScale = 0.6f;
		private bool autoRefresh = true;
		private AnalysisPreferences preferences = new AnalysisPreferences();
		public readonly PredefinedStringTypes PageRegistry = new PredefinedStringTypes();
		private MappingCatalog catalog = new MappingCatalog();

		/// <summary>
		/// The steps run in this order because Host's setter builds the navigator from the new
		/// host, and Resources is built from the Preferences object that already exists at this
		/// point.
		/// </summary>
		public ProjectDocument()
		{
			menu = new FieldMapper(this);
			menu.AddRule(new CleanerRule());
			menu.GetRule(0).SetName("Clean All");

			// Both mapper lists get CollectSchemas as a delegate, so they read the current
			// sources' cleaners whenever they need them rather than a snapshot. The second list
			// uses the first as its parent.
			FieldFormatMappersList parentMappers = new FieldFormatMappersList(this, null, new FieldFormatMappersList.GetInputDataDelegate(CollectSchemas), null);
			formatMappers = new FieldFormatMappersList(this, null, new FieldFormatMappersList.GetInputDataDelegate(CollectSchemas), parentMappers);
			formatMappers.Add(new FieldFormatMapper(this, ProjectTableNames.ProjectTableName, true));
			// The mapper for the project table itself does not fall back to the parent list.
			formatMappers[0].UseParentMapper = false;

			// Must run before anything that reads ProjectTable.Rows[0] or ActiveTable.
			CreateProjectTable();
			Host = new FieldMatcher(this);
			Resources = new DataResources(Preferences);

			Pages = new MappingCollection(PageRegistry);
			// The page collection and the registry refer to each other: the collection is built
			// over the registry and then registered in it.
			PageRegistry.Register(Pages);
		}

		public static string DefaultTitle
		{
			get
			{
				return UiText.DefaultProjectTitle;
			}
		}

		private static string MainRowName
		{
			get
			{
				return UiText.MainRowName;
			}
		}

		/// <summary>
		/// Returns null rather than throwing for an index outside 0..SourceCount-1, which
		/// GetDataSourceName relies on for its default text.
		/// </summary>
		public DataSource SourceAt(int index)
		{
			DataSource ds = null;
			if (index >= 0 && index < SourceCount)
			{
				ds = sources[index];
			}
			return ds;
		}

		public MappingCatalog.ChoiceKind Schema
		{
			get
			{
				return schema;
			}
			set
			{
				schema = value;
			}
		}

		public DataTable ProjectTable
		{
			get
			{
				return projectTable;
			}
		}

		/// <summary>
		/// The table that holds one row for each data source.
		/// </summary>
		public DataTable ActiveTable
		{
			// The source table lives in the Sources cell of project row 0. The handler is removed
			// before it is added so that repeated reads of this property leave exactly one
			// subscription. Without this, OnSourceColumnChanged would run once per earlier access.
			// Returns null when the project table has no rows, for example after a failed read.
			get
			{
				DataTable table = null;
				table = ProjectTable.Rows.Count > 0 ? ProjectTable.Rows[0][ProjectColumns.SourcesColumn] as DataTable : null;
				if (table != null)
				{
					table.ColumnChanged -= new DataColumnChangeEventHandler(this.OnSourceColumnChanged);
					table.ColumnChanged += new DataColumnChangeEventHandler(this.OnSourceColumnChanged);
				}
				return table;
			}
		}

		public int SourceCount
		{
			// Guards against the null list left by Dispose, so loops over SourceCount run zero
			// times afterwards.
			get
			{
				int count = 0;
				if (sources != null)
				{
					count = sources.Count;
				}
				return count;
			}
		}

		public FieldMapper Menu
		{
			get
			{
				return menu;
			}
			set
			{
				menu = value;
			}
		}

		public FieldFormatMappersList FormatMappers
		{
			get
			{
				return formatMappers;
			}
		}

		public bool IsLoading
		{
			get
			{
				return isLoading;
			}
			set
			{
				isLoading = value;
			}
		}

		public int CurrentIndex
		{
			get
			{
				return currentIndex;
			}
			// Moving to another source restarts transposed sub-row counting, so the next Read in
			// loading mode fetches a fresh record.
			set
			{
				currentIndex = value;
				subRowIndex = -1;
			}
		}

		public FieldMatcher Host
		{
			get
			{
				return host;
			}
			// Each non-null host gets a new RowMergeModel, which replaces the previous navigator.
			// Assigning null leaves the old navigator in place.
			set
			{
				host = value;
				if (host != null)
				{
					Navigator(new RowMergeModel(host));
				}
			}
		}

		public RowMergeModel Navigator()
		{
			return navigator;
		}

		public void Navigator(RowMergeModel value)
		{
			navigator = value;
		}

		public ColumnCatalog Session()
		{
			return session;
		}

		public void Session(ColumnCatalog value)
		{
			session = value;
		}

		public float HorizontalScale
		{
			get
			{
				return horizontalScale;
			}
			// Like the other option setters below, this marks the document unsaved only when the
			// value actually changes. Marking it unsaved raises SavedChanged.
			set
			{
				if (horizontalScale != value)
				{
					horizontalScale = value;
					IsSaved = false;
				}
			}
		}

		public float VerticalScale
		{
			get
			{
				return verticalScale;
			}
			set
			{
				if (verticalScale != value)
				{
					verticalScale = value;
					IsSaved = false;
				}
			}
		}

		public bool AutoRefresh
		{
			get
			{
				return autoRefresh;
			}
			set
			{
				if (autoRefresh != value)
				{
					autoRefresh = value;
					IsSaved = false;
				}
			}
		}

		public bool ShowFooter
		{
			get
			{
				return showFooter;
			}
			set
			{
				if (showFooter != value)
				{
					showFooter = value;
					IsSaved = false;
				}
			}
		}

		public bool ShowGroups
		{
			get
			{
				return showGroups;
			}
			set
			{
				if (showGroups != value)
				{
					showGroups = value;
					IsSaved = false;
				}
			}
		}

		public bool AllowEditing
		{
			get
			{
				return allowEditing;
			}
			set
			{
				if (allowEditing != value)
				{
					allowEditing = value;
					IsSaved = false;
				}
			}
		}

		public bool AllowSorting
		{
			get
			{
				return allowSorting;
			}
			set
			{
				if (allowSorting != value)
				{
					allowSorting = value;
					IsSaved = false;
				}
			}
		}

		public bool AllowFiltering
		{
			get
			{
				return allowFiltering;
			}
			set
			{
				if (allowFiltering != value)
				{
					allowFiltering = value;
					IsSaved = false;
				}
			}
		}

		public bool ShowDetails
		{
			get
			{
				return showDetails;
			}
			set
			{
				if (showDetails != value)
				{
					showDetails = value;
					IsSaved = false;
				}
			}
		}

		public bool ShowSummary
		{
			get
			{
				return showSummary;
			}
			set
			{
				if (showSummary != value)
				{
					showSummary = value;
					IsSaved = false;
				}
			}
		}

		public bool AllowExport
		{
			get
			{
				// Reports false whenever ShowSummary is off, whatever was stored. For example,
				// allowExport true with ShowSummary false reads as false, and WriteOptions saves
				// that false.
				return allowExport && ShowSummary;
			}
			set
			{
				if (allowExport != value)
				{
					allowExport = value;
					IsSaved = false;
				}
			}
		}

		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
			set
			{
				if (readOnly != value)
				{
					readOnly = value;
					IsSaved = false;
				}
			}
		}

		public bool ShowIndicator
		{
			get
			{
				return showIndicator;
			}
			set
			{
				if (showIndicator != value)
				{
					showIndicator = value;
					IsSaved = false;
				}
			}
		}

		public bool WordWrap
		{
			get
			{
				return wordWrap;
			}
			set
			{
				if (wordWrap != value)
				{
					wordWrap = value;
					IsSaved = false;
				}
			}
		}

		public bool IsSaved
		{
			get
			{
				return isSaved;
			}
			// Raises SavedChanged on every assignment, even when the value does not change.
			set
			{
				isSaved = value;
				if (SavedChanged != null)
				{
					SavedChanged(isSaved);
				}
			}
		}

		/// <summary>
		/// Sums RecordCount over the included sources only. For example, included sources with 120
		/// and 30 records plus one excluded source give 150.
		/// </summary>
		public int TotalRecordCount
		{
			get
			{
				int count = 0;
				for (int i = 0; i < SourceCount; i++)
				{
					if (SourceAt(i).IsIncluded)
					{
						count += SourceAt(i).Records.RecordCount;
					}
				}
				return count;
			}
		}

		public string DocumentName
		{
			get
			{
				return documentName;
			}
			// Raises NameChanged on every assignment; SetDocumentPath goes through here.
			set
			{
				documentName = value;
				if (NameChanged != null)
				{
					NameChanged();
				}
			}
		}

		public string DocumentPath
		{
			get
			{
				return documentPath;
			}
		}

		public AnalysisPreferences Preferences
		{
			get
			{
				return preferences;
			}
			set
			{
				preferences = value;
			}
		}

		public DataResources Resources
		{
			get
			{
				return resources;
			}
			set
			{
				resources = value;
			}
		}

		/// <summary>
		/// Returns -1 when no row is marked selected.
		/// </summary>
		public int CurrentSourceIndex
		{
			get
			{
				int index = -1;
				DataSource selected = FindSelectedSource();
				if (selected != null)
				{
					index = IndexOfSource(selected);
				}
				return index;
			}
		}

		public IndexMode Layout
		{
			get
			{
				return layout;
			}
			set
			{
				layout = value;
			}
		}

		public MappingCatalog Catalog()
		{
			return catalog;
		}

		public void Catalog(MappingCatalog value)
		{
			catalog = value;
		}

		/// <summary>
		/// Builds the array in source order, one cleaner per source; an entry is null for a source
		/// whose Cleaner is null.
		/// </summary>
		public ITableData[] CollectSchemas()
		{
			ITableData[] schemas = new ITableData[SourceCount];
			for (int i = 0; i < SourceCount; i++)
			{
				schemas[i] = SourceAt(i).Cleaner;
			}
			return schemas;
		}

		/// <summary>
		/// Defines the nested per-source table; each DataSource reads and writes one row of it.
		/// Every column is an element when serialized to XML.
		/// </summary>
		public static DataTable BuildSourceTable()
		{
			DataTable table = new DataTable(UiText.SourceTableName);

			DataColumn column = new DataColumn(SourceColumns.TitleColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.FieldsColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.DisplayNameColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.ConnectionColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.QueryColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.StorageColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.SourceKindColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.SelectedColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.HostFormatsColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.FormatMappersColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.FieldListColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.OutputFieldsColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.SourceLayoutColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.IsVisibleColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.IsHiddenColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.GridStateColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			column = new DataColumn(SourceColumns.CalculatedFieldsColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			table.Columns.Add(column);
			return table;
		}

		/// <summary>
		/// Builds the project table with a single row, named by MainRowName. Every other member
		/// reads that row as Rows[0]. The row's Sources cell gets a new, empty source table that
		/// ActiveTable returns.
		/// </summary>
		private void CreateProjectTable()
		{
			projectTable = new DataTable(UiText.ProjectTableName);

			DataColumn column = new DataColumn(ProjectColumns.NameColumn, typeof(string), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.FormatMappersColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.MenuColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.SourcesColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.HorizontalScaleColumn, typeof(float), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.VerticalScaleColumn, typeof(float), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.AutoRefreshColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ShowGroupsColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.AllowEditingColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.AllowSortingColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.AllowFilteringColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ShowDetailsColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ReadOnlyColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ShowIndicatorColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.WordWrapColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.PreferencesColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.HostStateColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ShowFooterColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ReservedColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.ShowSummaryColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.AllowExportColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.NavigatorColumn, typeof(bool), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);
			column = new DataColumn(ProjectColumns.CatalogColumn, typeof(DataTable), UiText.EmptyText, MappingType.Element);
			projectTable.Columns.Add(column);

			DataRow r = ProjectTable.NewRow();
			r[ProjectColumns.NameColumn] = MainRowName;
			ProjectTable.Rows.Add(r);

			DataTable sourceTable = BuildSourceTable();
			r[ProjectColumns.SourcesColumn] = sourceTable;
		}

		public int IndexOfSource(DataSource ds)
		{
			return sources.IndexOf(ds);
		}

		/// <summary>
		/// Scans rows 0..SourceCount-1 of ActiveTable and returns the source of the last row whose
		/// Selected cell is true. Each of those cells must hold a bool, because the cast throws on
		/// DBNull.
		/// </summary>
		public DataSource FindSelectedSource()
		{
			DataSource selected = null;
			for (int i = 0; i < SourceCount; i++)
			{
				if ((bool)ActiveTable.Rows[i][SourceColumns.SelectedColumn])
				{
					selected = SourceAt(i);
				}
			}
			return selected;
		}

		/// <summary>
		/// Appends to the list passed in without clearing it and returns that same list, or a new
		/// one when null is passed. When nothing is selected, all sources are added.
		/// </summary>
		public List<DataSource> SourcesExcludingSelected(List<DataSource> list)
		{
			List<DataSource> result = list != null ? list : new List<DataSource>();
			DataSource selected = FindSelectedSource();
			for (int i = 0; i < SourceCount; i++)
			{
				DataSource ds = SourceAt(i);
				if (ds != selected)
				{
					result.Add(ds);
				}
			}
			return result;
		}

		/// <summary>
		/// Assigning true to the matching row fires OnSourceColumnChanged, which also clears the
		/// other rows and resyncs row indexes. Passing a source that is not in the list sets every
		/// row to false.
		/// </summary>
		public void SelectSource(DataSource ds)
		{
			for (int i = 0; i < SourceCount; i++)
			{
				ActiveTable.Rows[i][SourceColumns.SelectedColumn] = sources[i] == ds;
			}
		}

		/// <summary>
		/// Sets DocumentName before the path, so NameChanged handlers still see the previous
		/// DocumentPath.
		/// </summary>
		private void SetDocumentPath(string filePath)
		{
			DocumentName = Path.GetFileName(filePath);
			documentPath = filePath;
		}

		/// <summary>
		/// For each source that has a cleaner, empties its grid state, gives the cleaner and data
		/// view their list position, and reattaches both grid views. This runs before grid state is
		/// saved or restored, so that state is keyed to the current order of sources.
		/// </summary>
		private void RebindGridStates()
		{
			for (int i = 0; i < SourceCount; i++)
			{
				if (SourceAt(i).Cleaner != null)
				{
					SourceAt(i).GridState.Clear();
					SourceAt(i).Cleaner.SetIndex(i);
					SourceAt(i).Data.InitGridViewName(i);
					SourceAt(i).GridState.Attach(SourceAt(i).Cleaner.GridView);
					SourceAt(i).GridState.Attach((ColumnGridView)SourceAt(i).Data.GridView);
				}
			}
		}

		/// <summary>
		/// Stores preferences in project row 0 and each source's grid state in its row. Rows beyond
		/// the table's row count are skipped, so this does not throw when the list and table
		/// lengths differ.
		/// </summary>
		public void SaveState()
		{
			RebindGridStates();
			ProjectTable.Rows[0][ProjectColumns.PreferencesColumn] = Preferences.ToTable();
			DataTable sourceTable = ActiveTable;
			for (int i = 0; i < SourceCount; i++)
			{
				if (sourceTable != null && i < sourceTable.Rows.Count)
				{
					sourceTable.Rows[i][SourceColumns.GridStateColumn] = SourceAt(i).GridState.ToTable();
				}
			}
		}

		/// <summary>
		/// The sources are written into the table before the path check, so a rejected path still
		/// leaves the table updated. The check trims both paths and compares them ignoring case
		/// against the default index file in the user data folder, with either extension. On a
		/// match, the message is shown and nothing is written.
		/// </summary>
		public void SaveToFile(string filePath)
		{
			WriteSourcesToTable();

			string defaultFilePath = PathBuilder.Combine(StoragePaths.GetUserDataFolder(), StoragePaths.FileNames.IndexFileName(), PathBuilder.DefaultExtension);
			string savedFilePath = PathBuilder.Combine(StoragePaths.GetUserDataFolder(), StoragePaths.FileNames.IndexFileName(), PathBuilder.BackupExtension);

			if (filePath.Trim().ToLower() == defaultFilePath.Trim().ToLower()
				|| filePath.Trim().ToLower() == savedFilePath.Trim().ToLower())
			{
				XtraMessageBox.Show(UiText.CannotSaveToDefaultMessage);
				return;
			}

			SetDocumentPath(filePath);
			WriteOptions();
			// WriteSchema embeds the schema, so LoadFile's ReadXml can rebuild the DataTable-typed
			// cells.
			ProjectTable.WriteXml(filePath, XmlWriteMode.WriteSchema);
			IsSaved = true;
		}

		/// <summary>
		/// Write the options into the first row of the project table
		/// </summary>
		private void WriteOptions()
		{
			// Copies every option into project row 0 right before writing XML. Host state,
			// navigator state and catalog are serialized here too, while the grid state is written
			// by SaveState.
			ProjectTable.Rows[0][ProjectColumns.HorizontalScaleColumn] = HorizontalScale;
			ProjectTable.Rows[0][ProjectColumns.VerticalScaleColumn] = VerticalScale;
			ProjectTable.Rows[0][ProjectColumns.AutoRefreshColumn] = AutoRefresh;
			ProjectTable.Rows[0][ProjectColumns.ShowGroupsColumn] = ShowGroups;
			ProjectTable.Rows[0][ProjectColumns.AllowEditingColumn] = AllowEditing;
			ProjectTable.Rows[0][ProjectColumns.AllowSortingColumn] = AllowSorting;
			ProjectTable.Rows[0][ProjectColumns.AllowFilteringColumn] = AllowFiltering;
			ProjectTable.Rows[0][ProjectColumns.ShowDetailsColumn] = ShowDetails;
			ProjectTable.Rows[0][ProjectColumns.ReadOnlyColumn] = ReadOnly;
			ProjectTable.Rows[0][ProjectColumns.ShowIndicatorColumn] = ShowIndicator;
			ProjectTable.Rows[0][ProjectColumns.WordWrapColumn] = WordWrap;
			ProjectTable.Rows[0][ProjectColumns.PreferencesColumn] = Preferences.ToTable();
			ProjectTable.Rows[0][ProjectColumns.HostStateColumn] = Host.ToDataTable();
			ProjectTable.Rows[0][ProjectColumns.ShowFooterColumn] = ShowFooter;
			// Always written as false.
			ProjectTable.Rows[0][ProjectColumns.ReservedColumn] = false;
			ProjectTable.Rows[0][ProjectColumns.ShowSummaryColumn] = ShowSummary;
			ProjectTable.Rows[0][ProjectColumns.AllowExportColumn] = AllowExport;
			ProjectTable.Rows[0][ProjectColumns.NavigatorColumn] = Navigator().IsEnabled();
			ProjectTable.Rows[0][ProjectColumns.CatalogColumn] = Catalog().ToTable();
		}

		public bool Open(string filePath)
		{
			return LoadFile(filePath, true);
		}

		/// <summary>
		/// With loadAll false, only DataSource objects are rebuilt from the rows; nothing is
		/// opened, prepared, mapped or refreshed. Any exception in the body is reported in a
		/// message box and the method returns false. A source that cannot be opened returns false
		/// straight away, after its own message.
		/// </summary>
		public bool LoadFile(string filePath, bool loadAll)
		{
			bool loadSucceeded = false;
			if (LoadProgress != null)
			{
				LoadProgress(0);
			}
			if (LoadStarted != null)
			{
				LoadStarted();
			}
			try
			{
				// Clearing the list and the table first means a failed load leaves the document
				// empty rather than mixed with the previous project.
				sources.Clear();
				ProjectTable.Clear();
				// The read is attempted up to 100 times and stops at the first success. If every
				// attempt fails, the table has no rows, and the Rows[0] access below throws into
				// the outer catch.
				for (int attempt = 0; attempt < 100; attempt++)
				{
					try
					{
						ProjectTable.ReadXml(filePath);
						break;
					}
					catch
					{ }
				}

				// These assignments go through the option setters, which mark the document
				// unsaved; the IsSaved = true near the end restores the saved state.
				HorizontalScale = (float)ProjectTable.Rows[0][ProjectColumns.HorizontalScaleColumn];
				VerticalScale = (float)ProjectTable.Rows[0][ProjectColumns.VerticalScaleColumn];
				AutoRefresh = (bool)ProjectTable.Rows[0][ProjectColumns.AutoRefreshColumn];
				ShowGroups = (bool)ProjectTable.Rows[0][ProjectColumns.ShowGroupsColumn];
				AllowEditing = (bool)ProjectTable.Rows[0][ProjectColumns.AllowEditingColumn];
				AllowSorting = (bool)ProjectTable.Rows[0][ProjectColumns.AllowSortingColumn];
				AllowFiltering = (bool)ProjectTable.Rows[0][ProjectColumns.AllowFilteringColumn];
				ShowDetails = (bool)ProjectTable.Rows[0][ProjectColumns.ShowDetailsColumn];
				ReadOnly = (bool)ProjectTable.Rows[0][ProjectColumns.ReadOnlyColumn];
				ShowIndicator = (bool)ProjectTable.Rows[0][ProjectColumns.ShowIndicatorColumn];
				WordWrap = (bool)ProjectTable.Rows[0][ProjectColumns.WordWrapColumn];
				// These cells may be DBNull in a file; then the option keeps its current value.
				if (ProjectTable.Rows[0][ProjectColumns.ShowFooterColumn] != DBNull.Value)
				{
					ShowFooter = (bool)ProjectTable.Rows[0][ProjectColumns.ShowFooterColumn];
				}
				if (ProjectTable.Rows[0][ProjectColumns.ShowSummaryColumn] != DBNull.Value)
				{
					ShowSummary = (bool)ProjectTable.Rows[0][ProjectColumns.ShowSummaryColumn];
				}
				if (ProjectTable.Rows[0][ProjectColumns.AllowExportColumn] != DBNull.Value)
				{
					AllowExport = (bool)ProjectTable.Rows[0][ProjectColumns.AllowExportColumn];
				}
				if (ProjectTable.Rows[0][ProjectColumns.NavigatorColumn] != DBNull.Value)
				{
					Navigator().SetEnabled((bool)ProjectTable.Rows[0][ProjectColumns.NavigatorColumn]);
				}
				if (ProjectTable.Rows[0][ProjectColumns.CatalogColumn] != DBNull.Value)
				{
					Catalog().FromTable((DataTable)ProjectTable.Rows[0][ProjectColumns.CatalogColumn]);
				}

				foreach (DataRow dr in ActiveTable.Rows)
				{
					DataSource ds = new DataSource(this);
					ds.LoadFromRow(dr);
					ds.IsVisible = (bool)dr[SourceColumns.IsVisibleColumn];
					ds.IsHidden = (bool)dr[SourceColumns.IsHiddenColumn];
					// The source is added before the checks below, so FindSelectedSource scans
					// every row read so far, including this one.
					sources.Add(ds);

					if (loadAll)
					{
						if (!ds.IsPrepared)
						{
							if (!ds.IsOpen)
							{
								if (ds.Open(ds.ConnectionString, App.Index.ExportDialog.SharedLookAndFeel))
								{
									if (ds.Connector != null)
									{
										// Once any loaded row is marked selected, later opened
										// sources get id -1. While none is, each opened source
										// gets id 0.
										if (FindSelectedSource() == null)
										{
											ds.Connector.DataSourceId = 0;
										}
										else
										{
											ds.Connector.DataSourceId = -1;
										}
									}
								}
								else
								{
									XtraMessageBox.Show(UiText.SourceOpenFailedMessage);
									return false;
								}
							}
							ds.Prepare();
						}
						ds.Data.FieldFormatMappersList.FromTable((DataTable)dr[SourceColumns.FormatMappersColumn]);
						ds.HostFormatMappers.FromTable((DataTable)dr[SourceColumns.HostFormatsColumn]);
						ds.OutputFields.LoadFromTable((DataTable)dr[SourceColumns.OutputFieldsColumn]);
						ds.Records.Layout.LoadFromTable((DataTable)dr[SourceColumns.SourceLayoutColumn]);
						// Read only when the loaded table contains the column.
						if (dr.Table.Columns.Contains(SourceColumns.CalculatedFieldsColumn))
						{
							ds.Data.CalculatedFieldsManager.FromTable((DataTable)dr[SourceColumns.CalculatedFieldsColumn]);
						}
					}
				}

				if (loadAll)
				{
					Menu.FromTable((DataTable)ProjectTable.Rows[0][ProjectColumns.MenuColumn]);
					FormatMappers.FromTable((DataTable)ProjectTable.Rows[0][ProjectColumns.FormatMappersColumn]);
					// Host is refreshed once before the per-source refresh and once after, so it
					// sees the sources both before and after their field lists are restored.
					Host.Refresh();
					for (int i = 0; i < SourceCount; i++)
					{
						SourceAt(i).Data.Refresh(true);
						SourceAt(i).Data.OutputFieldsList.FromTable((DataTable)ActiveTable.Rows[i][SourceColumns.FieldListColumn], (FormatMapperTypeInfo)null);
					}
					Host.Refresh();
				}

				SetDocumentPath(filePath);
				IsSaved = true;
				loadSucceeded = true;
			}
			catch (Exception ex)
			{
				XtraMessageBox.Show(UiText.LoadFailedMessage + ex.Message);
			}
			return loadSucceeded;
		}

		/// <summary>
		/// Restores the host from the state saved in project row 0, when such state is present.
		/// </summary>
		public void ApplyCatalog()
		{
			if (ProjectTable.Rows[0][ProjectColumns.HostStateColumn] != DBNull.Value)
			{
				Host.LoadFromDataTable((DataTable)ProjectTable.Rows[0][ProjectColumns.HostStateColumn]);
			}
		}

		/// <summary>
		/// Grid views are reattached before each source's grid state is restored from its row. Data
		/// is then refreshed and host state applied last.
		/// </summary>
		public void ReloadSources()
		{
			RebindGridStates();
			for (int i = 0; i < SourceCount; i++)
			{
				DataSource ds = SourceAt(i);
				ds.GridState.FromTable((DataTable)ActiveTable.Rows[i][SourceColumns.GridStateColumn]);
			}
			RefreshSources();
			ApplyCatalog();
		}

		/// <summary>
		/// Hands the preferences stored in project row 0, along with filePath, to Preferences.Load.
		/// Does nothing when there is no row or the cell is DBNull.
		/// </summary>
		public void SaveOptionsTo(string filePath)
		{
			if (ProjectTable != null && ProjectTable.Rows.Count > 0)
			{
				object value = ProjectTable.Rows[0][ProjectColumns.PreferencesColumn];
				if (value != DBNull.Value)
				{
					Preferences.Load((DataTable)value, filePath);
				}
			}
		}

		/// <summary>
		/// Places each source's cleaner grid and data grid on a new form, clears their columns, and
		/// binds each to a new GridDataSource so the columns are rebuilt from it.
		/// </summary>
		public void BuildControls()
		{
			Form form = new Form();
			for (int i = 0; i < SourceCount; i++)
			{
				DataSource ds = SourceAt(i);
				form.Controls.Add(ds.Cleaner.GridControl);
				form.Controls.Add(ds.Data.GridControl);
				ds.Cleaner.GridView.Columns.Clear();
				ds.Cleaner.GridControl.DataSource = new global::App.Index.GridDataSource(ds.Cleaner);
				ds.Data.GridView.Columns.Clear();
				ds.Data.GridControl.DataSource = new global::App.Index.GridDataSource(ds.Data);
			}
		}

		/// <summary>
		/// Saves to a new GUID-named file in the temp folder and reopens it, which rebuilds the
		/// sources from the saved form. The name is restored afterwards because saving renames the
		/// document. DocumentPath stays the temp path.
		/// </summary>
		public void SaveToTempFile()
		{
			string tempFilePath = Path.Combine(StoragePaths.GetTempFolder(), Guid.NewGuid().ToString());
			string name = DocumentName;
			SaveToFile(tempFilePath);
			Open(tempFilePath);
			DocumentName = name;
		}

		/// <summary>
		/// Unlike AddLoadedSource, this does not prepare the source or refresh the host.
		/// </summary>
		public void AddSource(DataSource ds)
		{
			sources.Add(ds);
			WriteSourcesToTable();
			IsSaved = false;
		}

		public void AddLoadedSource(DataSource ds)
		{
			sources.Add(ds);
			if (!ds.IsPrepared)
			{
				ds.Prepare();
			}
			WriteSourcesToTable();
			Host.Refresh();
			IsSaved = false;
		}

		/// <summary>
		/// A null argument leaves the list unchanged but still refreshes the host and marks the
		/// document unsaved.
		/// </summary>
		public void RemoveSource(DataSource ds)
		{
			if (ds != null)
			{
				sources.Remove(ds);
				WriteSourcesToTable();
			}
			Host.Refresh();
			IsSaved = false;
		}

		/// <summary>
		/// Runs only when the list and the table have the same length. Each source's connector
		/// target is given its row's position, and detached rows are skipped. The target is
		/// assigned back after SetRowIndex, which is what stores the change if Target returns a
		/// copy.
		/// </summary>
		public void SyncRowIndexes()
		{
			if (SourceCount == ActiveTable.Rows.Count)
			{
				for (int i = 0; i < ActiveTable.Rows.Count; i++)
				{
					DataRow dr = ActiveTable.Rows[i];
					DataSource ds = SourceAt(i);
					ExportTarget target = ds.Connector.Target;
					if (dr.RowState != DataRowState.Detached)
					{
						target.SetRowIndex(dr.Table.Rows.IndexOf(dr));
					}
					ds.Connector.Target = target;
				}
			}
		}

		/// <summary>
		/// Rebuilds the source table from scratch: rows are cleared and one row is added per source
		/// in list order. This keeps row i matched to sources[i]. The project-level format mappers
		/// and menu are written to row 0 at the same time.
		/// </summary>
		public void WriteSourcesToTable()
		{
			RebindGridStates();
			if (ActiveTable != null)
			{
				ActiveTable.Rows.Clear();
				ProjectTable.Rows[0][ProjectColumns.FormatMappersColumn] = FormatMappers.ToTable();
				ProjectTable.Rows[0][ProjectColumns.MenuColumn] = Menu.ToTable();
				for (int i = 0; i < sources.Count; i++)
				{
					DataSource ds = sources[i];
					DataRow dr = ActiveTable.NewRow();
					// The row is attached before WriteToRow fills it, so any ColumnChanged events
					// it raises reach OnSourceColumnChanged with a row already in the table.
					ActiveTable.Rows.Add(dr);
					ds.WriteToRow(dr);
				}
			}
		}

		/// <summary>
		/// Starts reading the source and remaps fields to it. DataSourceId then reports
		/// CurrentIndex as it is at this moment.
		/// </summary>
		private void OpenSource(DataSource ds)
		{
			ds.Data.ExecuteReader(UiText.EmptyText, false);
			BuildFieldSelector(ds);
			currentDataSourceId = CurrentIndex;
		}

		/// <summary>
		/// Precondition: a source must be marked selected. The selector length is that source's
		/// output field count. For the selected source it is the identity map, for example 3 fields
		/// give {0,1,2}. For any other source the array is replaced by the overlap indices from its
		/// own output fields.
		/// </summary>
		private void BuildFieldSelector(DataSource ds)
		{
			ds.Data.MarkFieldsForRead();
			FieldCollection selectedFields = FindSelectedSource().Data.OutputFieldsList;
			fieldSelector = new int[selectedFields.RecordCount];

			int rowIndex = sources.IndexOf(ds);
			if ((bool)ActiveTable.Rows[rowIndex][SourceColumns.SelectedColumn])
			{
				for (int i = 0; i < fieldSelector.Length; i++)
					fieldSelector[i] = i;
				return;
			}
			fieldSelector = ds.Data.OutputFieldsList.GetOverlapIndices(selectedFields);
		}

		/// <summary>
		/// Leaves an empty collection when nothing is selected. Otherwise, for example, 4 visible
		/// fields give positions 0..3. The two extra fields then get levels 4 and 5, which equal
		/// their positions, and RecordCount becomes 6.
		/// </summary>
		private void BuildMergedFields()
		{
			DataSource selected = FindSelectedSource();
			mergedFields = new FieldCollection();
			if (selected != null)
			{
				groupFieldCount = selected.Data.OutputFieldsList.VisibleFields.Count;
				for (int i = 0; i < groupFieldCount; i++)
				{
					MatchField field = selected.Data.OutputFieldsList.VisibleFields[i];
					mergedFields.Add(field);
				}

				transposedFieldCount = selected.Data.OutputFieldsList.TransposedFields.Count;
				transposedFieldLevels = new int[transposedFieldCount];
				for (int i = 0; i < selected.Data.OutputFieldsList.TransposedFields.Count; i++)
				{
					MatchField field = selected.Data.OutputFieldsList.TransposedFields[i];
					transposedFieldLevels[i] = field.Level();
				}

				MatchField sourceField = new MatchField();
				sourceField.Name = UiText.SourceFieldName;
				sourceField.SetCurrentChecked(false);
				sourceField.SetPending(true);
				sourceField.SetLevel(mergedFields.RecordCount);
				sourceField.SetValueType(typeof(string));
				sourceField.SetCurrentValue(true);
				mergedFields.Add(sourceField);

				MatchField rowField = new MatchField();
				rowField.Name = UiText.RowFieldName;
				rowField.SetCurrentChecked(true);
				rowField.SetLevel(mergedFields.RecordCount);
				rowField.SetValueType(typeof(string));
				rowField.SetCurrentValue(true);
				mergedFields.Add(rowField);

				mergedFields.SetSorted(false);
			}
		}

		/// <summary>
		/// Returns true only when at least one source is monitored, every non-SQL-Server source's
		/// file exists, and every monitored file is unlocked and was last written strictly after
		/// time. For example, with time 10:00, a monitored file written at 10:05 counts as ready,
		/// and one written at 09:55 makes the result false. SQL Server sources are skipped
		/// entirely.
		/// </summary>
		public bool AreSourcesUnchangedSince(DateTime time)
		{
			bool ready = true;
			int monitoredCount = 0;

			for (int i = 0; i < SourceCount; i++)
			{
				DataSource ds = SourceAt(i);
				ExportTarget target = ds.Connector.Target;
				if (target.Kind != DataSourceType.SqlServer.ToString())
				{
					if (!File.Exists(target.FilePath))
					{
						ready = false;
						break;
					}
					if (ds.IsMonitored)
					{
						monitoredCount++;
						if (!FileLockChecker.IsFileLocked(target.FilePath))
						{
							DateTime lastWrite = File.GetLastWriteTime(target.FilePath);
							if (!(lastWrite <= time))
							{
								continue;
							}
							ready = false;
							break;
						}
						ready = false;
						break;
					}
				}
			}
			ready = ready && monitoredCount > 0;
			return ready;
		}

		public void RefreshSources()
		{
			for (int i = 0; i < SourceCount; i++)
			{
				if (SourceAt(i).Data != null)
				{
					SourceAt(i).Data.Refresh();
				}
			}
		}

		/// <summary>
		/// Rebuilds each source's grid and shows a message for each source whose layout field count
		/// differs from its cleaner's field count.
		/// </summary>
		public void ValidateFieldCounts()
		{
			for (int i = 0; i < SourceCount; i++)
			{
				RebuildGrid(i);
				IDataCleaner cleaner = SourceAt(i).Cleaner;
				if (cleaner != null && cleaner.Definition.Layout.FieldCount != cleaner.FieldCount)
				{
					XtraMessageBox.Show(UiText.FieldCountMismatchPrefix + SourceAt(i).Title + UiText.FieldCountMismatchSuffix);
				}
			}
		}

		/// <summary>
		/// The active filter string is read before the columns are cleared and restored after they
		/// are regenerated, so a rebuild keeps the user's filter.
		/// </summary>
		public void RebuildGrid(int index)
		{
			IDataCleaner cleaner = SourceAt(index).Cleaner;
			if (cleaner != null)
			{
				cleaner.Fields.Reset();
				ColumnGridView gridView = cleaner.GridView;
				if (gridView != null)
				{
					string filter = gridView.ActiveFilterString;
					gridView.Columns.Clear();
					gridView.GridControl.DataSource = new global::App.Index.GridDataSource(cleaner);
					GridHelper.RefreshColumns(gridView.GridControl, null);
					gridView.ActiveFilterString = filter;
				}
			}
		}

		/// <summary>
		/// Host fields from position 1 onward are trimmed first. Each grid is then rebuilt once
		/// with IsRefreshing set and once with it cleared, before the data is refreshed.
		/// </summary>
		public void ReloadAllGrids()
		{
			Host.TrimFieldsFrom(1);
			for (int i = 0; i < SourceCount; i++)
			{
				DataSource ds = SourceAt(i);
				ds.IsRefreshing = true;
				RebuildGrid(i);
				ds.IsRefreshing = false;
				RebuildGrid(i);
				ds.Data.Refresh();
			}
		}

		/// <summary>
		/// Stops at the first source the host reports as matching; false when there are no sources.
		/// </summary>
		public bool HasAnyMatch()
		{
			bool found = false;
			for (int i = 0; i < SourceCount; i++)
			{
				found = Host.HasMatchingFields(SourceAt(i));
				if (found)
				{
					break;
				}
			}
			return found;
		}

		public void ApplyZoom(double value)
		{
			for (int i = 0; i < SourceCount; i++)
			{
				Host.ApplyFieldMatches(SourceAt(i), value);
			}
		}

		public bool ContainsSource(DataSource ds)
		{
			return sources.Contains(ds);
		}

		/// <summary>
		/// Keeps at most one row selected. When a row in the table is set to true, every other true
		/// row is set to false. Those nested changes propose false, so they do not cascade. Row
		/// indexes are then resynced. Rows not yet in the table (IndexOf &lt; 0) are ignored.
		/// </summary>
		private void OnSourceColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (e.ProposedValue != null && e.Row.Table.Rows.Count > 0)
			{
				DataRow changedRow = e.Row;
				if (e.Row.Table.Rows.IndexOf(changedRow) >= 0)
				{
					string columnName = e.Column.ColumnName;
					if (columnName == SourceColumns.SelectedColumn && e.ProposedValue.GetType() == typeof(bool) && (bool)e.ProposedValue)
					{
						foreach (DataRow dr in e.Row.Table.Rows)
						{
							if (dr != changedRow && dr[columnName] != DBNull.Value && (bool)dr[columnName])
							{
								dr[columnName] = false;
							}
						}
						SyncRowIndexes();
					}
				}
			}
		}

		#region IDataSource Members

		/// <summary>
		/// The SQL text and counter flag are ignored. Reading starts at the first included source,
		/// and the merged field list is rebuilt from the selected source. If no source is included,
		/// CurrentIndex stays 0 and no source is opened.
		/// </summary>
		public void ExecuteReader(string sqlString, bool withCounter)
		{
			CurrentIndex = 0;
			for (int i = 0; i < SourceCount; i++)
			{
				if (SourceAt(i).IsIncluded)
				{
					CurrentIndex = i;
					OpenSource(SourceAt(i));
					break;
				}
			}
			BuildMergedFields();
		}

		public void MarkFieldsForRead()
		{
			foreach (DataSource ds in sources)
			{
				ds.Data.MarkFieldsForRead();
			}
		}

		/// <summary>
		/// Move forward to read next record, return false if no record available.
		/// </summary>
		public bool Read()
		{
			// int.MaxValue in CurrentIndex ends reading. In loading mode each record yields
			// transposedFieldCount rows. For example, with 3 transposed fields, subRowIndex goes
			// from -1 to 0 and a record is fetched. The next two calls move it to 1 and 2 without
			// fetching. The fourth call resets it to 0 and fetches the next record.
			bool nextRead;
			if (CurrentIndex == int.MaxValue)
			{
				nextRead = false;
			}
			else
			{
				nextRead = true;
				if (IsLoading)
				{
					if (subRowIndex < transposedFieldCount - 1)
					{
						subRowIndex++;
						if (subRowIndex == 0)
						{
							nextRead = ReadCurrentSource();
						}
						return nextRead;
					}
					subRowIndex = 0;
				}
				nextRead = ReadCurrentSource();
			}
			return nextRead;
		}

		private bool ReadCurrentSource()
		{
			// When the current source runs out, the next included source is opened, and Read is
			// called again through CurrentIndex's reset of subRowIndex. This skips empty sources
			// by recursion. The result is false when no included source follows.
			bool nextRead = sources[CurrentIndex].Data.Read();
			if (!nextRead)
			{
				bool forwardedRead = false;
				for (int i = CurrentIndex + 1; i < sources.Count; i++)
				{
					if (SourceAt(i).IsIncluded)
					{
						CurrentIndex = i;
						forwardedRead = true;
						break;
					}
				}
				if (forwardedRead)
				{
					OpenSource(sources[CurrentIndex]);
					nextRead = Read();
				}
			}
			return nextRead;
		}

		/// <summary>
		/// Return field value of the corresponding index.
		/// </summary>
		/// <param name="index">the index of the field, start from 0</param>
		public object Value(int index)
		{
			// In loading mode, positions before the last two map through the field's level and
			// fieldSelector to the current source's column. The second-to-last position returns
			// the column name of the current transposed field, and the last returns that field's
			// value. With RecordCount 6: indexes 0..3 are values, 4 is a column name, 5 is a
			// value.
			object obj = null;
			if (IsLoading)
			{
				if (index < mergedFields.RecordCount - 2)
				{
					int level = mergedFields.GetField(index).Level();
					obj = sources[CurrentIndex].Data.Value(fieldSelector[level]);
				}
				else if (index == mergedFields.RecordCount - 2)
				{
					int level = transposedFieldLevels[subRowIndex];
					obj = sources[CurrentIndex].Data.GetColumnName(fieldSelector[level]);
				}
				else
				{
					int level = transposedFieldLevels[subRowIndex];
					obj = sources[CurrentIndex].Data.Value(fieldSelector[level]);
				}
			}
			else
			{
				obj = sources[CurrentIndex].Data.Value(fieldSelector[index]);
			}
			return obj;
		}

		public int FieldCount
		{
			get
			{
				// Matches Value's indexing: the merged count while loading, otherwise one field
				// per selector entry.
				if (IsLoading)
				{
					return mergedFields.RecordCount;
				}
				return fieldSelector.Length;
			}
		}

		public FieldCollection Fields
		{
			get
			{
				FieldCollection list = null;
				if (IsLoading)
				{
					list = mergedFields;
				}
				else
				{
					list = FindSelectedSource().Data.OutputFieldsList;
				}
				return list;
			}
		}

		public string FormatName
		{
			get
			{
				return UiText.FormatName;
			}
		}

		/// <summary>
		/// Return the DataSourceId of current record.
		/// </summary>
		public int DataSourceId
		{
			// Reports the index recorded when the current source was opened; assignments are
			// ignored.
			get
			{
				return currentDataSourceId;
			}
			set
			{
			}
		}

		/// <summary>
		/// Return the title of the corresponding source,
		/// or the default text if the index value is out of bound.
		/// </summary>
		/// <param name="index">the index of the data source</param>
		public string GetDataSourceName(int index)
		{
			// SourceAt returns null out of range, so any such index yields the default text.
			string ret = UiText.EmptySourceName;
			if (SourceAt(index) != null)
			{
				ret = SourceAt(index).Title;
			}
			return ret;
		}

		#endregion

		/// <summary>
		/// Tables are cleared and disposed, sources disposed, and the list and project table set to
		/// null. After this, SourceCount is 0 and ProjectTable is null.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (ActiveTable != null)
				{
					ActiveTable.Clear();
					ActiveTable.Dispose();
				}
				for (int i = 0; i < SourceCount; i++)
				{
					DataSource ds = SourceAt(i);
					ds.Dispose();
					sources[i] = null;
				}
				ProjectTable.Clear();
				ProjectTable.Dispose();

				projectTable = null;
				sources.Clear();
				sources = null;
				Resources.Dispose();
				Resources = null;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Column names of the project table, all taken from UiText; CreateProjectTable,
		/// WriteOptions and LoadFile look up cells by these names.
		/// </summary>
		public class ProjectColumns
		{
			public static string NameColumn
			{
				get { return UiText.NameColumn; }
			}

			public static string FormatMappersColumn
			{
				get { return UiText.FormatMappersColumn; }
			}

			public static string MenuColumn
			{
				get { return UiText.MenuColumn; }
			}

			public static string SourcesColumn
			{
				get { return UiText.SourcesColumn; }
			}

			public static string HorizontalScaleColumn
			{
				get { return UiText.HorizontalScaleColumn; }
			}

			public static string VerticalScaleColumn
			{
				get { return UiText.VerticalScaleColumn; }
			}

			public static string AutoRefreshColumn
			{
				get { return UiText.AutoRefreshColumn; }
			}

			public static string ShowGroupsColumn
			{
				get { return UiText.ShowGroupsColumn; }
			}

			public static string AllowEditingColumn
			{
				get { return UiText.AllowEditingColumn; }
			}

			public static string AllowSortingColumn
			{
				get { return UiText.AllowSortingColumn; }
			}

			public static string AllowFilteringColumn
			{
				get { return UiText.AllowFilteringColumn; }
			}

			public static string ShowDetailsColumn
			{
				get { return UiText.ShowDetailsColumn; }
			}

			public static string ReadOnlyColumn
			{
				get { return UiText.ReadOnlyColumn; }
			}

			public static string ShowIndicatorColumn
			{
				get { return UiText.ShowIndicatorColumn; }
			}

			public static string WordWrapColumn
			{
				get { return UiText.WordWrapColumn; }
			}

			public static string PreferencesColumn
			{
				get { return UiText.PreferencesColumn; }
			}

			public static string HostStateColumn
			{
				get { return UiText.HostStateColumn; }
			}

			public static string ShowFooterColumn
			{
				get { return UiText.ShowFooterColumn; }
			}

			public static string ReservedColumn
			{
				get { return UiText.ReservedColumn; }
			}

			public static string ShowSummaryColumn
			{
				get { return UiText.ShowSummaryColumn; }
			}

			public static string AllowExportColumn
			{
				get { return UiText.AllowExportColumn; }
			}

			public static string NavigatorColumn
			{
				get { return UiText.NavigatorColumn; }
			}

			public static string CatalogColumn
			{
				get { return UiText.CatalogColumn; }
			}
		}

		public class ProjectTableNames
		{
			public static string ProjectTableName
			{
				get { return UiText.ProjectTableName; }
			}

			public static string ProjectTableAlias
			{
				get { return UiText.ProjectTableAlias; }
			}
		}

		/// <summary>
		/// Column names of the per-source table. HostFormatsColumn, OutputFieldsColumn and
		/// GridStateColumn return the same UiText strings as the project table's FormatMappers,
		/// Menu and Preferences columns.
		/// </summary>
		public class SourceColumns
		{
			public static string TitleColumn
			{
				get { return UiText.SourceTitleColumn; }
			}

			public static string FieldsColumn
			{
				get { return UiText.SourceFieldsColumn; }
			}

			public static string DisplayNameColumn
			{
				get { return UiText.SourceDisplayNameColumn; }
			}

			public static string ConnectionColumn
			{
				get { return UiText.SourceConnectionColumn; }
			}

			public static string QueryColumn
			{
				get { return UiText.SourceQueryColumn; }
			}

			public static string StorageColumn
			{
				get { return UiText.SourceStorageColumn; }
			}

			public static string SourceKindColumn
			{
				get { return UiText.SourceKindColumn; }
			}

			public static string SelectedColumn
			{
				get { return UiText.SourceSelectedColumn; }
			}

			public static string HostFormatsColumn
			{
				get { return UiText.FormatMappersColumn; }
			}

			public static string OutputFieldsColumn
			{
				get { return UiText.MenuColumn; }
			}

			public static string SourceLayoutColumn
			{
				get { return UiText.SourceLayoutColumn; }
			}

			public static string FormatMappersColumn
			{
				get { return UiText.SourceFormatMappersColumn; }
			}

			public static string FieldListColumn
			{
				get { return UiText.SourceFieldListColumn; }
			}

			public static string IsVisibleColumn
			{
				get { return UiText.SourceIsVisibleColumn; }
			}

			public static string IsHiddenColumn
			{
				get { return UiText.SourceIsHiddenColumn; }
			}

			public static string GridStateColumn
			{
				get { return UiText.PreferencesColumn; }
			}

			public static string CalculatedFieldsColumn
			{
				get { return UiText.SourceCalculatedFieldsColumn; }
			}
		}

		public delegate void NameChangedHandler();
		public delegate void LoadStartedHandler();

		public enum SourceKind
		{
			Unspecified = 0,
			Local = 1,
			Remote = 2,
			Cached = 3,
			Derived = 4,
		}

		/// <summary>
		/// Receives the new IsSaved value on every assignment.
		/// </summary>
		public delegate void SavedChangedHandler(bool isSaved);
		/// <summary>
		/// LoadFile reports 0 through this before reading starts.
		/// </summary>
		public delegate void ProgressHandler(int progress);
	}
}
