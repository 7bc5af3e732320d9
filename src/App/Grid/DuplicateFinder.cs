/*
 * Finds likely duplicate records from an IDataSource and presents them as rows of the Duplicates
 * DataTable, where rows sharing a group number form a group, plus one Summary line per group.
 * Callers run ReadPages to load values into Pages and build the table columns, then Recalculate to
 * fill per-field token indexes in two passes, then FindDuplicates to score candidates drawn from
 * those indexes and assign group numbers. After matching, grid edits to the Master column and to
 * ordinal 8 pass through OnDuplicateColumnChanged, while Refresh, ApplyOptions, RemoveGroupMember
 * and DeleteRow reshape groups. Each of the three phases raises the static globalLock while it
 * runs and checks the cancel flag at intervals.
 */
namespace App.Grid
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using Analysis;
	using App.Core;
	using App.Data;
	using App.Editors;
	using App.Index;
	using Dialogs;
	using Matching;
	using cymetix.Generics;

	public class DuplicateFinder : IDisposable
	{
		public const string CommentMarker = " Comment ";

		/// <summary>
		/// Phase marker read through State(). ReadPages sets Idle, Recalculate sets Scoring and
		/// FindDuplicates sets Matching then Completed; any abort path sets Cancelled. Reading is
		/// set only when a ReadCompleted handler is attached.
		/// </summary>
		public enum ProcessState
		{
			Idle = 0,
			Reading = 1,
			Scoring = 2,
			Matching = 3,
			Cancelled = 4,
			Completed = 5
		}

		public delegate void ReadCompletedHandler(DuplicateFinder finder, int count);

		public delegate bool RecordFilterHandler(RecordRow row);

		public delegate void ReadProgressHandler(DuplicateFinder finder, int count);

		public delegate void ScoreProgressHandler(DuplicateFinder finder, int percent);

		public RecordSource Pages;

		public IDataSource Source;

		/// <summary>
		/// Highest record index handed to MatchRecord in the current run; bcl turns it into the
		/// match percentage.
		/// </summary>
		private int maxRecordIndex;

		private int matchPercent;

		private int columnCount;

		private readonly MultiLevelIndex.IndexMode indexMode;

		private SimilarityScorer scorer;

		/// <summary>
		/// Time of the last MatchProgress report; bcl compares it with the clock so reports come at
		/// most every 100 ms.
		/// </summary>
		private DateTime lastProgressTime = DateTime.MinValue;

		/// <summary>
		/// Next unused group number. FindDuplicates does not reset it, so group numbers keep rising
		/// across repeated runs on the same instance.
		/// </summary>
		private int nextGroupId;

		private float matchThreshold;

		private float defaultWeight;

		/// <summary>
		/// Ordinal of the first per-field value column in Duplicates, set by AddFieldColumns.
		/// CopyMasterValues and IsMatchColumn index from it.
		/// </summary>
		private int firstFieldColumn;

		/// <summary>
		/// Ordinal just past the last per-field value column; it is also where the score columns
		/// begin.
		/// </summary>
		private int lastFieldColumn;

		/// <summary>
		/// Ordinal of the first column built from Source.Fields.a(). CopyMasterValues copies that
		/// many columns from here, and IsValueColumn treats everything from here onward as a value
		/// column.
		/// </summary>
		private int extraColumnStart;

		private bool ignoreSelf;

		/// <summary>
		/// Set through SetMerging; while true, OnDuplicateColumnChanged ignores edits, so bulk
		/// merges do not trigger master or exclusion fix-ups.
		/// </summary>
		private bool suppressEvents;

		private static int progressStep = 1;

		/// <summary>
		/// Static, so it is shared by every DuplicateFinder in the process; a phase running in one
		/// instance also silences OnDuplicateColumnChanged in all others.
		/// </summary>
		private static bool globalLock = false;

		/// <summary>
		/// Number of GridColumn2 values. GetOrCreateRow starts writing field values at this
		/// ordinal, and BuildSummary uses it to offset Summary columns into Duplicates columns.
		/// </summary>
		private int matchColumnCount = Enum.GetValues(typeof(GridColumn2)).Length;

		private int summaryColumnCount = Enum.GetValues(typeof(GroupKind)).Length;

		/// <summary>
		/// Starts as Completed so a new instance reports no work in progress until ReadPages runs.
		/// </summary>
		private ProcessState state = ProcessState.Completed;

		private bool checkAllFields = true;

		private int reportInterval = 1000;

		/// <summary>
		/// Maps each Duplicates row to the RecordRow it shows; filled by GetOrCreateRow and
		/// emptied, with each RecordRow disposed, by ClearResults.
		/// </summary>
		private Dictionary<DataRow, RecordRow> rowMap = new Dictionary<DataRow, RecordRow>();

		/// <summary>
		/// Group number to its Duplicates rows, rebuilt by BuildGroups from column 0. Entries can
		/// hold rows that were later detached, which GetLiveGroupRows prunes.
		/// </summary>
		private Dictionary<int, List<DataRow>> groups = new Dictionary<int, List<DataRow>>();

		private FilterCollection mappings = new FilterCollection();

		private App.Editors.l tracker = new App.Editors.l();

		private bool cancelRequested;

		private RowMergeModel grouper;

		private string distanceColumnName = "";

		private TwoIntKeysDictionary<DataRow> rowIndex = new TwoIntKeysDictionary<DataRow>();

		private bool isDirty;

		private int sourceId;

		public Dialogs.CloneableTable Duplicates = new Dialogs.CloneableTable("Duplicates");

		public Dialogs.CloneableTable Summary = new Dialogs.CloneableTable("Summary");

		public ReadProgressHandler ReadProgress;

		public ReadCompletedHandler ReadCompleted;

		public ScoreProgressHandler ScoreProgress;

		public ScoreProgressHandler MatchProgress;

		public ScoreProgressHandler CopyProgress;

		/// <summary>
		/// Keyed by DisplayOrder and page id; a record found here has already been placed in a
		/// group on that page, and FindDuplicates skips matching it again.
		/// </summary>
		private TwoIntKeysDictionary<bool> processedRecords = new TwoIntKeysDictionary<bool>();

		/// <summary>
		/// Builds a finder with no sourceId and marks it not dirty.
		/// </summary>
		public DuplicateFinder(IDataSource source, MultiLevelIndex.IndexMode indexMode, int columnCount, float matchThreshold, float defaultWeight, RowMergeModel grouper)
		{
			this.SetIsDirty(false);
			this.indexMode = indexMode;
			this.Initialize(source, columnCount, matchThreshold, defaultWeight, grouper);
		}

		/// <summary>
		/// Same as the other constructor but also stores sourceId and marks the finder dirty.
		/// </summary>
		public DuplicateFinder(IDataSource source, MultiLevelIndex.IndexMode indexMode, int columnCount, int sourceId, float matchThreshold, float defaultWeight, RowMergeModel grouper)
		{
			this.SetIsDirty(true);
			this.indexMode = indexMode;
			this.sourceId = sourceId;
			this.Initialize(source, columnCount, matchThreshold, defaultWeight, grouper);
		}

		private static string DistanceSuffix()
		{
			return UiText.fM();
		}

		/// <summary>
		/// Shared setup for both constructors. Subscribing to ColumnChanged here means the master
		/// and exclusion rules in OnDuplicateColumnChanged hold for the lifetime of the Duplicates
		/// table.
		/// </summary>
		private void Initialize(IDataSource source, int columnCount, float matchThreshold, float defaultWeight, RowMergeModel grouper)
		{
			this.Source = source;
			this.matchThreshold = matchThreshold;
			this.defaultWeight = defaultWeight;
			this.SetGrouper(grouper);
			this.columnCount = columnCount;
			this.Pages = new RecordSource(this, columnCount);
			this.Duplicates.ColumnChanged += this.OnDuplicateColumnChanged;
		}

		/// <summary>
		/// Reads every source record into a fresh RecordSource and then builds the Duplicates and
		/// Summary columns from it. Clearing and accepting the table rows first means a later Reset
		/// cannot bring back rows from an earlier run.
		/// </summary>
		public void ReadPages()
		{
			this.state = ProcessState.Idle;
			SetGlobalLock(true);
			this.Pages.Dispose();
			this.Pages = new RecordSource(this, this.columnCount);
			this.Duplicates.Rows.Clear();
			this.Duplicates.AcceptChanges();
			this.Summary.Rows.Clear();
			this.Summary.AcceptChanges();
			bool first = true;
			int count = 0;
			int reports = 0;
			while (this.Source.Read())
			{
				// The field list is prepared from the first record only, so PrepareFields sees the
				// source already positioned on a row; later records go to the progress branch
				// instead.
				if (first)
				{
					this.PrepareFields(this.Source, this.Pages);
					first = false;
				}
				else if (this.ReadProgress != null && count % this.reportInterval == 0)
				{
					// Progress is checked only when count is a multiple of reportInterval and a
					// ReadProgress handler exists; with the default 1000, reports arrive at counts
					// 1000, 2000 and so on, each reporting reports * 1000.
					if (this.CancelRequested())
					{
						this.AbortProcessing();
						return;
					}
					reports++;
					
					this.ReadProgress(this, reports * this.reportInterval);
				}
				
				RecordRow row = new RecordRow(this.Pages);
				row.SetRowIndex(this.Source.DataSourceId);
				row.DisplayOrder = count;
				int column = 0;
				// Primary data holds, per record, the non-selected B() fields first and then every
				// a() field in order. PrepareFields adds columns in the same order and
				// UpdateRowScores reads them back by that position.
				for (int i = 0; i < this.Source.Fields.B().Count; i++)
				{
					if (!this.Source.Fields.B()[i].HasSelectedRecord())
					{
						this.Pages.GetPrimaryData().SetData(this.Source.Value(this.Source.Fields.B()[i].Level()), count, column);
						column++;
					}
				}
				for (int j = 0; j < this.Source.Fields.a().Count; j++)
				{
					this.Pages.GetPrimaryData().SetData(this.Source.Value(this.Source.Fields.a()[j].Level()), count, column);
					column++;
				}
				// Match fields are stored trimmed; missing or DBNull values become UiText.BQ() so
				// later ToString calls never see null.
				for (int k = 0; k < this.Source.Fields.A().Count; k++)
				{
					object value = this.Source.Value(this.Source.Fields.A()[k].Level());
					if (value != null && value != DBNull.Value)
					{
						row.A(k, (object)value.ToString().Trim());
					}
					else
					{
						row.A(k, (object)UiText.BQ());
					}
					// Each field's weight is the length of its stored value, and the field's dks
					// keeps the longest length seen; for example values "Ann" then "Annabel" leave
					// dks at 7.
					int length = row.A(k, RecordRow.atq.A).ToString().Length;
					row.Weights[k] = length;
					if (this.Pages.GetFields()[k].dks < length)
					{
						this.Pages.GetFields()[k].dks = length;
					}
				}
				count++;
				this.Pages.AddRow(row);
			}
			// The Reading state is set only when a ReadCompleted handler is attached.
			if (this.ReadCompleted != null)
			{
				this.state = ProcessState.Reading;
				this.ReadCompleted(this, count);
			}
			// Columns are built after reading because their types and names come from the fields
			// and data columns PrepareFields created on the first record.
			this.BuildDuplicateColumns(this.Source);
			this.BuildSummaryColumns(this.Source);
			SetGlobalLock(false);
		}

		/// <summary>
		/// Name of the per-page best-partner column; page 0 yields the UiText.fm() text followed by
		/// "1".
		/// </summary>
		private string PageMatchColumnName(int page)
		{
			return UiText.fm() + (page + 1).ToString();
		}

		private string PageScoreColumnName(int page)
		{
			return UiText.fN() + (page + 1).ToString();
		}

		/// <summary>
		/// Per-field score column name; the page number is appended only when there is more than
		/// one page, so with one page page 0 and page 2 give the same name.
		/// </summary>
		private string FieldScoreColumnName(string fieldName, int page)
		{
			string text = fieldName + DistanceSuffix();
			if (this.PageCount() > 1)
			{
				text = text + UiText.DV() + (page + 1).ToString();
			}
			return text;
		}

		/// <summary>
		/// Column order here fixes the ordinals used everywhere else: fixed columns, field values,
		/// score columns, non-selected B() fields, then a() fields starting at extraColumnStart.
		/// Mappings and Tracker are cleared first so their entries line up with the new columns.
		/// </summary>
		private void BuildDuplicateColumns(IDataSource source)
		{
			this.Mappings().Clear();
			this.Tracker().a();
			this.AddFixedColumns();
			this.AddFieldColumns();
			this.AddScoreColumns();
			this.AddExtraColumns(source, source.Fields.B(), false);
			this.extraColumnStart = this.Duplicates.Columns.Count;
			this.AddExtraColumns(source, source.Fields.a(), true);
		}

		/// <summary>
		/// Ordinals 0 to 8 created here are read by literal index elsewhere: 0 group, 1 source id,
		/// 2 source name, 3 record, 4 best partner, 5 best score, 6 Selected, 7 Master, 8 the
		/// UiText.fP() flag. Reordering these adds breaks those reads.
		/// </summary>
		private void AddFixedColumns()
		{
			DataColumn dataColumn = new DataColumn(GridColumn2.Group.ToString(), typeof(int), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(GridColumn2.SourceId.ToString(), typeof(int), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(UiText.fn(), typeof(string), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(GridColumn2.Record.ToString(), typeof(int), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(GridColumn2.MatchRec.ToString(), typeof(int), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			// The score column is named differently when more than one page exists.
			this.distanceColumnName = ((this.Pages.GetRowSpanOrDefault() == 1) ? UiText.fo() : UiText.fO());
			dataColumn = new DataColumn(this.distanceColumnName, typeof(double), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			// Mapping for the overall score column at ordinal 5, not tied to a page.
			this.Mappings().Add(new SnapshotReader(null, 5, -1, SnapshotReader.SnapshotMode.None));
			dataColumn = new DataColumn(GridColumn2.Selected.ToString(), typeof(bool), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(GridColumn2.Master.ToString(), typeof(bool), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
			dataColumn = new DataColumn(UiText.fP(), typeof(bool), null, MappingType.Element);
			this.Duplicates.Columns.Add(dataColumn);
		}

		/// <summary>
		/// One value column per ScoredField, typed from the matching aux data column; Tracker
		/// records each field with its Duplicates ordinal.
		/// </summary>
		private void AddFieldColumns()
		{
			this.firstFieldColumn = this.Duplicates.Columns.Count;
			for (int i = 0; i < this.Pages.GetFields().Count; i++)
			{
				ScoredField field = this.Pages.GetFields()[i];
				DataColumn dataColumn = new DataColumn(field.A(), this.Pages.GetAuxData().ColumnAt(i).A(), null, MappingType.Element);
				this.Tracker().A(new ColumnDetails(field, this.Duplicates.Columns.Count));
				this.Duplicates.Columns.Add(dataColumn);
			}
		}

		/// <summary>
		/// Adds score columns page by page. With several pages each page gets a best-partner and a
		/// page-score column, and every field with H() gets its own score column, each paired with
		/// a SnapshotReader that records the page.
		/// </summary>
		private void AddScoreColumns()
		{
			this.lastFieldColumn = this.Duplicates.Columns.Count;
			// FirstPage followed by NextPage inside the loop steps through the pages
			// one at a time. The same pattern appears wherever the code loops over PageCount.
			this.Pages.FirstPage();
			for (int i = 0; i < this.Pages.GetRowSpanOrDefault(); i++)
			{
				// With a single page these two columns are omitted, and UpdateRowScores checks
				// that the column exists before writing it.
				if (this.Pages.GetRowSpanOrDefault() > 1)
				{
					string name = this.PageMatchColumnName(i);
					this.Duplicates.Columns.Add(new DataColumn(name, typeof(int), null, MappingType.Element));
					string name2 = this.PageScoreColumnName(i);
					this.Duplicates.Columns.Add(new DataColumn(name2, typeof(float), null, MappingType.Element));
					this.Mappings().Add(new SnapshotReader(null, this.Duplicates.Columns.Count - 1, i, SnapshotReader.SnapshotMode.Partial));
				}
				for (int j = 0; j < this.Pages.GetFields().Count; j++)
				{
					ScoredField field = this.Pages.GetFields()[j];
					if (field.H())
					{
						string name3 = this.FieldScoreColumnName(field.A(), i);
						DataColumn dataColumn = new DataColumn(name3, typeof(float), null, MappingType.Element);
						this.Duplicates.Columns.Add(dataColumn);
						this.Mappings().Add(new SnapshotReader(field, this.Duplicates.Columns.Count - 1, i, SnapshotReader.SnapshotMode.Full));
					}
				}
				this.Pages.NextPage();
			}
			this.Pages.FirstPage();
		}

		/// <summary>
		/// Summary mirrors the field value columns after Group and Counted, in the same order,
		/// which BuildSummary relies on when copying by offset.
		/// </summary>
		private void BuildSummaryColumns(IDataSource source)
		{
			DataColumn dataColumn = new DataColumn(GroupKind.Group.ToString(), typeof(int), null, MappingType.Element);
			this.Summary.Columns.Add(dataColumn);
			dataColumn = new DataColumn(GroupKind.Counted.ToString(), typeof(int), null, MappingType.Element);
			this.Summary.Columns.Add(dataColumn);
			for (int i = 0; i < this.Pages.GetFields().Count; i++)
			{
				ScoredField field = this.Pages.GetFields()[i];
				dataColumn = new DataColumn(field.A(), this.Pages.GetAuxData().ColumnAt(i).A(), null, MappingType.Element);
				this.Summary.Columns.Add(dataColumn);
			}
		}

		/// <summary>
		/// Adds a column for every field not flagged by HasSelectedRecord. The column type comes
		/// from the primary data column of the same name.
		/// </summary>
		private void AddExtraColumns(IDataSource source, List<MatchField> fields, bool extra)
		{
			int i = 0;
			while (i < fields.Count)
			{
				MatchField field = fields[i];
				if (!field.HasSelectedRecord())
				{
					Type dataType;
					if (extra)
					{
						dataType = this.Pages.GetPrimaryData().ColumnByName(field.Name).A();
					}
					else
					{
						dataType = this.Pages.GetPrimaryData().ColumnByName(field.Name).A();
					}
					string text = field.Name;
					// Appends UiText.ED() until the name is free, so a field named like an
					// existing column still gets its own column.
					while (this.Duplicates.Columns.Contains(text))
					{
						text += UiText.ED();
					}
					// The alias holds the final column name; UpdateRowScores writes values through
					// it, so the alias and column must stay in step.
					field.SetAlias(text);
					DataColumn dataColumn = new DataColumn(text, dataType, null, MappingType.Element);
					this.Duplicates.Columns.Add(dataColumn);
				}
				i++;
			}
		}

		/// <summary>
		/// Clears the shown results and loaded records so a cancelled run leaves nothing partial.
		/// </summary>
		private void AbortProcessing()
		{
			this.Duplicates.Rows.Clear();
			this.Pages.Rows.Clear();
			this.state = ProcessState.Cancelled;
		}

		/// <summary>
		/// Rebuilds the token indexes. The first ScanRecords pass only counts how often each token
		/// hash occurs; the second adds only repeated hashes to the field indexes, because a token
		/// seen once cannot link two records.
		/// </summary>
		public void Recalculate()
		{
			this.state = ProcessState.Scoring;
			SetGlobalLock(true);
			this.SetCancelRequested(false);
			int progress = 0;
			this.ResetIndexes();
			Dictionary<int, int> counts = new Dictionary<int, int>();
			// counts is shared by both passes: filled by the first and read by the second.
			this.ScanRecords(progress, counts, true);
			if (this.ScoreProgress != null)
			{
				this.ScoreProgress(this, 100);
			}
			this.ScanRecords(progress, counts, false);
			GC.Collect();
			if (this.ScoreProgress != null)
			{
				this.ScoreProgress(this, 100);
			}
			SetGlobalLock(false);
		}

		/// <summary>
		/// Visits every record on every page. Cancellation is checked once per record, before its
		/// pages are processed.
		/// </summary>
		private void ScanRecords(int progress, Dictionary<int, int> counts, bool countOnly)
		{
			this.Pages.ResetLookupKeys();
			this.Pages.SetChildrenEnabled(this.CheckAllFields());
			int count = this.Pages.Rows.Count;
			for (int i = 0; i < count; i++)
			{
				if (this.CancelRequested())
				{
					this.AbortProcessing();
					return;
				}
				this.Pages.FirstPage();
				for (int j = 0; j < this.PageCount(); j++)
				{
					this.IndexRecord(ref progress, counts, countOnly, count, i);
					this.Pages.NextPage();
				}
			}
		}

		/// <summary>
		/// With CheckAllFields off every record qualifies. Otherwise a record fails when any field
		/// with H() but not c() is empty, and, if any c() fields exist, when all of those with H()
		/// are empty. Example: two c() fields, both empty, other fields filled, gives false.
		/// </summary>
		private bool IsRecordEligible(RecordRow row)
		{
			bool result = true;
			if (this.CheckAllFields())
			{
				bool hasEmptyField = false;
				bool linkedEmpty = true;
				int linkedCount = 0;
				for (int i = 0; i < this.Pages.GetFields().Count; i++)
				{
					ScoredField field = this.Pages.GetFields()[i];
					if (field.c())
					{
						linkedCount++;
					}
					if (field.H())
					{
						string text = row[i].ToString();
						if (string.IsNullOrEmpty(text))
						{
							if (!field.c())
							{
								hasEmptyField = true;
								break;
							}
						}
						else if (field.c())
						{
							linkedEmpty = false;
						}
					}
				}
				if (linkedCount == 0)
				{
					result = !hasEmptyField;
				}
				else
				{
					result = (!hasEmptyField && !linkedEmpty);
				}
			}
			return result;
		}

		/// <summary>
		/// Tokenizes each field with H() for one record and, in the counting pass, tallies token
		/// hashes; in the indexing pass it adds the record under each repeated hash, keyed by the
		/// record's ComputeHashes keys. Records that fail IsRecordEligible contribute nothing.
		/// </summary>
		private void IndexRecord(ref int progress, Dictionary<int, int> counts, bool countOnly, int total, int index)
		{
			RecordRow row = this.Pages.Rows[index];
			List<int> keys = row.ComputeHashes();
			if (this.IsRecordEligible(row))
			{
				for (int i = 0; i < this.Pages.GetFields().Count; i++)
				{
					ScoredField field = this.Pages.GetFields()[i];
					if (field.H())
					{
						string text = null;
						// Text is lowercased before tokenizing, so tokens differing only in case
						// share a hash.
						text = row[i].ToString().ToLower();
						MatchField.MatchAlgo algo = this.Pages.GetFields()[i].D();
						if (algo == MatchField.MatchAlgo.Fuzzy)
						{
							text = TextHelper.A(text, field.e());
						}
						List<string> tokens = null;
						if (!field.b())
						{
							if (algo == MatchField.MatchAlgo.Phonetic)
							{
								tokens = field.f().GetNeighbourLabels(row[i]);
							}
							else
							{
								// A field weight of zero falls back to DefaultWeight.
								tokens = Analysis.j.A(ref text, (field.d() != 0f) ? field.d() : this.DefaultWeight(), algo, field.e());
								// Token counts accumulate in the row's upper bound for c() fields
								// and, during the counting pass only, in the lower bound for the
								// others.
								if (field.c())
								{
									row.SetUpperBound(row.GetUpperBound() + tokens.Count);
								}
								else if (countOnly)
								{
									row.SetLowerBound(row.GetLowerBound() + tokens.Count);
								}
							}
						}
						else if (!string.IsNullOrEmpty(text))
						{
							tokens = new List<string>();
							tokens.Add(text);
						}
						if (tokens != null)
						{
							for (int j = 0; j < tokens.Count; j++)
							{
								int hashCode = tokens[j].GetHashCode();
								if (countOnly)
								{
									int existing;
									if (!counts.TryGetValue(hashCode, out existing))
									{
										counts.Add(hashCode, 0);
									}
									counts[hashCode] = counts[hashCode] + 1;
								}
								else
								{
									// A hash missing from counts leaves occurrences at 0, so it is
									// skipped like a hash seen once.
									int occurrences;
									counts.TryGetValue(hashCode, out occurrences);
									bool repeated = occurrences > 1;
									if (repeated)
									{
										// Tokens of a c() field are added to the index of every
										// field in the summary value, so a token in one linked
										// field can match a token in another.
										if (field.c())
										{
											for (int k = 0; k < this.Pages.GetSummaryValue().A(); k++)
											{
												ScoredField linked = this.Pages.GetSummaryValue().A(k);
												linked.F().AddValues(keys, hashCode, index);
											}
										}
										else
										{
											field.F().AddValues(keys, hashCode, index);
										}
									}
								}
							}
						}
					}
				}
				// Reports when the share of records done passes the last reported value; with
				// total 200 at index 3, 300 / 200 = 1 exceeds 0, so 0 is reported and progress
				// rises by ProgressStep.
				if (this.ScoreProgress != null && index * 100 / total > progress)
				{
					this.ScoreProgress(this, progress);
					progress += ProgressStep();
				}
			}
		}

		/// <summary>
		/// Reinitializes the index of every field with H() on each page. Recalculate calls it
		/// before indexing, and FindDuplicates after matching to drop the indexes.
		/// </summary>
		private void ResetIndexes()
		{
			this.Pages.FirstPage();
			for (int i = 0; i < this.PageCount(); i++)
			{
				for (int j = 0; j < this.Pages.Rows.Count; j++)
				{
					for (int k = 0; k < this.Pages.GetFields().Count; k++)
					{
						ScoredField field = this.Pages.GetFields()[k];
						if (field.H())
						{
							field.F().Reinitialize();
						}
					}
				}
				this.Pages.NextPage();
			}
		}

		/// <summary>
		/// Removes previous results and resets every record's Priority to -1, which CompareRecords
		/// reads as not yet in a group.
		/// </summary>
		private void ClearResults()
		{
			this.Duplicates.Rows.Clear();
			this.Duplicates.AcceptChanges();
			foreach (KeyValuePair<DataRow, RecordRow> current in this.rowMap)
			{
				current.Value.Dispose();
			}
			this.rowMap.Clear();
			for (int i = 0; i < this.Pages.Rows.Count; i++)
			{
				this.Pages.Rows[i].Priority = -1;
			}
		}

		/// <summary>
		/// Requires Recalculate to have filled the indexes. Each eligible record not yet grouped on
		/// the current page is matched; afterwards groups and summary lines are built and the
		/// changes accepted, so Reset returns to this state.
		/// </summary>
		public void FindDuplicates()
		{
			if (this.CancelRequested())
			{
				return;
			}
			this.state = ProcessState.Matching;
			SetGlobalLock(true);
			this.Duplicates.BeginLoadData();
			this.scorer = new SimilarityScorer(this);
			this.maxRecordIndex = 0;
			if (this.MatchProgress != null)
			{
				this.MatchProgress(this, 0);
			}
			// Cleared before the run so records grouped in an earlier run are matched again.
			this.processedRecords.Clear();
			this.ClearResults();
			this.matchPercent = 0;
			int start = 0;
			for (int i = start; i < this.Pages.Rows.Count; i++)
			{
				if (this.CancelRequested())
				{
					this.AbortProcessing();
					this.Duplicates.EndLoadData();
					return;
				}
				this.Pages.FirstPage();
				RecordRow row = this.Pages.Rows[i];
				for (int j = 0; j < this.PageCount(); j++)
				{
					if (this.IsRecordEligible(row))
					{
						bool seen;
						// A record already added through AddMatch as the first record of a pair on
						// this page is skipped.
						if (!this.processedRecords.TryGetValue(row.DisplayOrder, this.PageSourceId(), out seen))
						{
							this.MatchRecord(row, i);
						}
					}
					this.Pages.NextPage();
				}
			}
			if (this.MatchProgress != null)
			{
				this.MatchProgress(this, 100);
			}
			// Groups must exist before BuildSummary, which reads them.
			this.BuildGroups();
			this.BuildSummary();
			// When both ApplicationState flags are false, string cells are overwritten by
			// MaskStringValues.
			if (!ApplicationState.ebu && !ApplicationState.ebv)
			{
				this.MaskStringValues();
			}
			this.Duplicates.AcceptChanges();
			this.Duplicates.EndLoadData();
			this.ResetIndexes();
			SetGlobalLock(false);
			this.state = ProcessState.Completed;
		}

		/// <summary>
		/// For each hash key of the record, gathers candidates from the indexes of fields with H():
		/// tokenized fields add kind A tokens, or kind a when c() is true, and b() fields add the
		/// whole value as kind B. The candidates are then scored and thresholded.
		/// </summary>
		private void MatchRecord(RecordRow record, int index)
		{
			this.maxRecordIndex = Math.Max(this.maxRecordIndex, index);
			List<int> keys = record.ComputeHashes();
			for (int i = 0; i < keys.Count; i++)
			{
				int key = keys[i];
				List<FieldValues> candidates = new List<FieldValues>();
				for (int j = 0; j < this.Pages.GetFields().Count; j++)
				{
					ScoredField field = this.Pages.GetFields()[j];
					if (field.H())
					{
						string text = record[j].ToString().ToLower();
						MatchField.MatchAlgo algo = this.Pages.GetFields()[j].D();
						if (algo == MatchField.MatchAlgo.Fuzzy)
						{
							text = TextHelper.A(text, field.e());
						}
						if (!field.b())
						{
							// When GetStats().B() is true tokenized fields are skipped and only
							// b() fields give candidates, matching ScoreCandidates, which then
							// accumulates kind B only.
							if (!this.Pages.GetStats().B())
							{
								List<string> tokens;
								if (algo == MatchField.MatchAlgo.Phonetic)
								{
									tokens = field.f().GetNeighbourLabels(record[j]);
								}
								else
								{
									tokens = Analysis.j.A(ref text, (field.d() != 0f) ? field.d() : this.DefaultWeight(), algo, field.e());
								}
								for (int k = 0; k < tokens.Count; k++)
								{
									if (field.c())
									{
										AddCandidate(key, candidates, record, field, tokens[k], FieldValues.a.a);
									}
									else
									{
										AddCandidate(key, candidates, record, field, tokens[k], FieldValues.a.A);
									}
								}
							}
						}
						else if (!string.IsNullOrEmpty(text))
						{
							AddCandidate(key, candidates, record, field, text, FieldValues.a.B);
						}
					}
				}
				this.ScoreCandidates(candidates, record);
				if (!this.CancelRequested())
				{
					this.bcl();
				}
			}
		}

		/// <summary>
		/// Replaces every string-typed cell with ApplicationState.d(), starting at row
		/// ApplicationState.q(); rows before that index keep their values.
		/// </summary>
		private void MaskStringValues()
		{
			string text = ApplicationState.d();
			for (int i = ApplicationState.q(); i < this.Duplicates.Rows.Count; i++)
			{
				DataRow dataRow = this.Duplicates.Rows[i];
				for (int j = 0; j < this.Duplicates.Columns.Count; j++)
				{
					if (this.Duplicates.Columns[j].DataType == typeof(string))
					{
						dataRow[j] = text;
					}
				}
			}
		}

		/// <summary>
		/// Throttled to one report per 100 ms. The percentage comes from the highest matched index;
		/// 250 of 1000 rows gives 25.
		/// </summary>
		public void bcl()
		{
			if (this.MatchProgress != null)
			{
				if (DateTime.Now.Subtract(this.lastProgressTime).TotalMilliseconds >= 100.0)
				{
					this.matchPercent = this.maxRecordIndex * 100 / this.Pages.Rows.Count;
					this.MatchProgress(this, this.matchPercent);
					this.lastProgressTime = DateTime.Now;
				}
			}
		}

		/// <summary>
		/// A candidate is added only when the field index holds entries for this key and token; its
		/// length is the token length.
		/// </summary>
		private static void AddCandidate(int key, List<FieldValues> candidates, RecordBase record, ScoredField field, string token, FieldValues.a kind)
		{
			List<int> list = field.F().FindByName(key, token);
			if (list != null)
			{
				FieldValues item = new FieldValues(record, field, token.Length, list, kind);
				candidates.Add(item);
			}
		}

		/// <summary>
		/// Nothing is scored for a record with no candidates.
		/// </summary>
		private void ScoreCandidates(List<FieldValues> candidates, RecordRow record)
		{
			if (candidates.Count > 0)
			{
				if (this.Pages.GetStats().B())
				{
					this.scorer.Accumulate(candidates, new FieldValues.a[]
					{
						FieldValues.a.B
					});
				}
				else
				{
					this.scorer.Accumulate(candidates, new FieldValues.a[]
					{
						FieldValues.a.B,
						FieldValues.a.A,
						FieldValues.a.a
					});
				}
				App.Editors.k matchSet = new App.Editors.k(record, this.Pages.GetSummaryValue());
				this.ApplyThresholds(matchSet, record);
			}
		}

		/// <summary>
		/// Derives the minimum scores a candidate needs. Tokenized non-linked fields give
		/// fieldTokens * DefaultWeight; Fuzzy counts 4 tokens and Phonetic 1. Example: one Fuzzy
		/// and one Phonetic field with weight 0.5 gives 5 * 0.5 = 2.5. keyScore is the number of
		/// b() fields, or 1 when CheckAllFields is off.
		/// </summary>
		private void ApplyThresholds(App.Editors.k matchSet, RecordRow record)
		{
			int fieldTokens = 0;
			int keyCount = 0;
			int linkedTokens = 0;
			int linkedKeyCount = 0;
			int linkedFields = 0;
			for (int i = 0; i < record.ColumnCount; i++)
			{
				ScoredField field = this.Pages.GetFields()[i];
				if (field.H())
				{
					if (field.b())
					{
						if (field.c())
						{
							linkedKeyCount++;
						}
						else if (this.CheckAllFields())
						{
							keyCount++;
						}
						else
						{
							// With CheckAllFields off a single matching b() field is enough, so
							// the required key score stays at 1.
							keyCount = 1;
						}
					}
					else
					{
						if (field.c())
						{
							linkedFields++;
						}
						int tokenCount = 0;
						switch (field.D())
						{
						case MatchField.MatchAlgo.Exact:
							if (field.e())
							{
								tokenCount = CharacterSets.C(record[i].ToString()).Length;
							}
							else
							{
								string text = record[i].ToString();
								int ignored;
								tokenCount = Analysis.j.A(ref text, this.DefaultWeight(), field.D(), out ignored);
							}
							break;
						case MatchField.MatchAlgo.Fuzzy:
							tokenCount = 4;
							break;
						case MatchField.MatchAlgo.Phonetic:
							tokenCount = 1;
							break;
						}
						if (field.c())
						{
							linkedTokens += tokenCount;
						}
						else
						{
							fieldTokens += tokenCount;
						}
					}
				}
			}
			double fieldScore = 0.0;
			double linkedScore = 0.0;
			if (!this.Pages.GetStats().B())
			{
				if (this.CheckAllFields())
				{
					fieldScore = fieldTokens * this.DefaultWeight();
				}
				else
				{
					fieldScore = fieldTokens * this.DefaultWeight();
				}
				if (linkedFields > 1)
				{
					// Linked fields only add a threshold when there are at least two; two Phonetic
					// linked fields at weight 0.5 give 2 * 0.5 / 2 / 2 = 0.25.
					linkedScore = linkedTokens * this.DefaultWeight() / linkedFields / 2f;
				}
			}
			double keyScore = keyCount;
			// When any b() field exists only kind B results are collected, and kinds A and a are
			// not read.
			if (keyCount > 0 || linkedKeyCount > 0)
			{
				this.CollectMatches(matchSet, record, fieldScore, linkedScore, keyScore, FieldValues.a.B);
				return;
			}
			this.CollectMatches(matchSet, record, fieldScore, linkedScore, keyScore, FieldValues.a.A);
			this.CollectMatches(matchSet, record, fieldScore, linkedScore, keyScore, FieldValues.a.a);
		}

		/// <summary>
		/// Each result must meet all three thresholds at once. otherIndex is used both as a Rows
		/// index and compared with DisplayOrder, which match because ReadPages sets DisplayOrder to
		/// the read position.
		/// </summary>
		private void CollectMatches(App.Editors.k matchSet, RecordRow record, double fieldScore, double linkedScore, double keyScore, FieldValues.a kind)
		{
			int count = this.scorer.GetSideCount(kind);
			for (int i = 0; i < count; i++)
			{
				int otherIndex;
				SimilarityScorer.ScoreResult result = this.scorer.GetResult(i, out otherIndex, kind);
				// Skips the record matching itself.
				if (otherIndex != record.DisplayOrder)
				{
					if (result.GetValue(FieldValues.a.A) >= fieldScore && result.GetValue(FieldValues.a.a) >= linkedScore && result.GetValue(FieldValues.a.B) >= keyScore)
					{
						this.CompareRecords(matchSet, record, otherIndex);
					}
				}
			}
		}

		/// <summary>
		/// Scores the pair in full and groups them when the score reaches MatchThreshold.
		/// </summary>
		private void CompareRecords(App.Editors.k matchSet, RecordRow record, int otherIndex)
		{
			RecordRow other = this.Pages.Rows[otherIndex];
			// With one page, two records that already both have groups are not compared again.
			bool skip = this.PageCount() == 1 && record.Priority != -1 && other.Priority != -1;
			if (!skip)
			{
				// With IgnoreSelf on, records from the same source row index are never paired.
				if (!this.IgnoreSelf() || ((RecordBase)record).GetRowIndex() != ((RecordBase)other).GetRowIndex())
				{
					Analysis.MatchResult score = SimilarityScorer.Match(record, other, this);
					float value = score.a();
					if (value >= this.MatchThreshold())
					{
						record.MarkChecked();
						other.MarkChecked();
						// The other record's group wins when it has one; otherwise the record's
						// own group is kept or, if neither has one, a new number is taken.
						// Example: record in 3, other ungrouped gives 3; other in 5 gives 5.
						int group = record.Priority;
						if (other.Priority == -1)
						{
							if (group == -1)
							{
								group = this.nextGroupId;
								this.nextGroupId++;
							}
						}
						else
						{
							group = other.Priority;
						}
						this.AddMatch(group, score, record, other, true);
						this.AddMatch(group, score, other, record, false);
					}
				}
			}
		}

		public string GetSourceName(int sourceIndex)
		{
			return this.Source.GetDataSourceName(sourceIndex);
		}

		/// <summary>
		/// Creates the Duplicates row the first time a record is grouped and fills its fixed and
		/// field columns; later calls return the existing row. The out column starts at
		/// MatchColumnCount and advances once per field.
		/// </summary>
		private DataRow GetOrCreateRow(RecordRow record, int group, out int column)
		{
			column = this.matchColumnCount;
			DataRow dataRow;
			if (record.GetDataRow() == null)
			{
				dataRow = this.Duplicates.NewRow();
				record.Priority = group;
				dataRow[0] = group;
				dataRow[1] = ((RecordBase)record).GetRowIndex();
				dataRow[2] = this.GetSourceName(((RecordBase)record).GetRowIndex());
				dataRow[6] = false;
				dataRow[7] = false;
				dataRow[8] = false;
				for (int i = 0; i < this.Pages.GetFields().Count; i++)
				{
					object value = record[i];
					ScoredField field = record.Table.GetFields()[i];
					string columnName = field.A();
					Type dataType = dataRow.Table.Columns[column].DataType;
					dataRow[columnName] = DbProvider.A(value, dataType);
					column++;
				}
				// Linking both ways lets FindRecord and the record reach each other.
				this.rowMap.Add(dataRow, record);
				record.SetDataRow(dataRow);
				this.Duplicates.Rows.Add(dataRow);
				// The record column is written after the row joins the table.
				dataRow[3] = record.DisplayOrder;
			}
			else
			{
				dataRow = record.GetDataRow();
			}
			return dataRow;
		}

		/// <summary>
		/// Records the pair on the current page and updates both rows, each seen from its own side.
		/// </summary>
		private void AddMatch(int group, Analysis.MatchResult score, RecordRow record, RecordRow other, bool isFirst)
		{
			bool seen;
			if (!this.processedRecords.TryGetValue(record.DisplayOrder, this.PageSourceId(), out seen))
			{
				this.processedRecords.Add(record.DisplayOrder, this.PageSourceId(), true);
			}
			int column;
			DataRow dataRow = this.GetOrCreateRow(record, group, out column);
			DataRow dataRow2 = this.GetOrCreateRow(other, group, out column);
			this.UpdateRowScores(score, record, other, column, dataRow);
			this.UpdateRowScores(score, other, record, column, dataRow2);
		}

		/// <summary>
		/// Keeps the best overall score in column 5 and its partner in column 4, plus the best per
		/// page and per field where those columns exist, then copies the record's source values
		/// into the alias columns.
		/// </summary>
		private void UpdateRowScores(Analysis.MatchResult score, RecordRow record, RecordRow other, int column, DataRow dataRow)
		{
			double current = (dataRow[5] == DBNull.Value) ? 0.0 : ((double)dataRow[5]);
			current = Math.Round(current, 2, MidpointRounding.AwayFromZero);
			// Scores are stored as percentages rounded to two places; 0.8765 becomes 87.65, which
			// beats a stored 87.6 and replaces it.
			double total = Math.Round((double)(score.a() * 100f), 2, MidpointRounding.AwayFromZero);
			bool improved = total > current;
			if (improved)
			{
				dataRow[5] = total;
				dataRow[4] = other.DisplayOrder;
			}
			// Page columns exist only with more than one page.
			double pageScore = 0.0;
			string scoreColumn = this.PageScoreColumnName(this.PageSourceId());
			string matchColumn = this.PageMatchColumnName(this.PageSourceId());
			bool firstOnPage = false;
			if (dataRow.Table.Columns.Contains(scoreColumn))
			{
				pageScore = ((dataRow[scoreColumn] == DBNull.Value) ? 0f : ((float)dataRow[scoreColumn]));
				pageScore = Math.Round(pageScore, 2, MidpointRounding.AwayFromZero);
				if (total > pageScore)
				{
					firstOnPage = (dataRow[scoreColumn] == DBNull.Value);
					dataRow[scoreColumn] = total;
					dataRow[matchColumn] = other.DisplayOrder;
				}
			}
			for (int i = 0; i < this.Pages.GetFields().Count; i++)
			{
				ScoredField field = record.Table.GetFields()[i];
				string fieldName = field.A();
				string fieldColumn = this.FieldScoreColumnName(fieldName, this.PageSourceId());
				if (dataRow.Table.Columns.Contains(fieldColumn))
				{
					float fieldScore = score.A(i) * 100f;
					// Field scores change only when the overall or page score improved; an
					// existing value is raised, never lowered, and a zero is not written into an
					// empty cell.
					if (improved || firstOnPage)
					{
						if (dataRow[fieldColumn] != DBNull.Value)
						{
							if (Convert.ToDouble(dataRow[fieldColumn]) < fieldScore)
							{
								dataRow[fieldColumn] = fieldScore;
							}
						}
						else if (fieldScore != 0f)
						{
							dataRow[fieldColumn] = fieldScore;
						}
					}
				}
			}
			column++;
			int copied = 0;
			// Reads primary data in the order ReadPages wrote it: non-selected B() fields, then
			// a() fields offset by the count already copied.
			for (int j = 0; j < this.Source.Fields.B().Count; j++)
			{
				if (!this.Source.Fields.B()[j].HasSelectedRecord())
				{
					string columnName = this.Source.Fields.B()[j].Alias();
					object data = this.Pages.GetPrimaryData().GetData(record.DisplayOrder, copied);
					Type dataType = dataRow.Table.Columns[columnName].DataType;
					dataRow[columnName] = DbProvider.A(data, dataType);
					column++;
					copied++;
				}
			}
			for (int k = 0; k < this.Source.Fields.a().Count; k++)
			{
				string columnName2 = this.Source.Fields.a()[k].Alias();
				object data2 = this.Pages.GetPrimaryData().GetData(record.DisplayOrder, k + copied);
				Type dataType2 = dataRow.Table.Columns[columnName2].DataType;
				dataRow[columnName2] = DbProvider.A(data2, dataType2);
				column++;
			}
		}

		/// <summary>
		/// Builds one ScoredField with its own MultiLevelIndex per match field, then the primary
		/// data columns in the order ReadPages fills them, and finally registers c() fields in the
		/// summary value.
		/// </summary>
		private void PrepareFields(IDataSource source, RecordSource records)
		{
			records.GetFields().Clear();
			for (int i = 0; i < source.Fields.A().Count; i++)
			{
				source.Value(source.Fields.A()[i].Level());
				MatchField field = source.Fields.A()[i];
				ScoredField scored = new ScoredField(records, field);
				// Each index is created with the finder's indexMode, a size of 100000 and the temp
				// folder from StoragePaths.
				scored.A(new MultiLevelIndex(scored, this.indexMode, 100000, StoragePaths.GetTempFolder()));
				scored.A(i);
				records.GetFields().Add(scored);
				records.GetAuxData().AddColumn(field.Name);
			}
			// Column names follow the same order as primary data columns: non-selected B() fields
			// first, then a() fields.
			records.GetColumnNames().Clear();
			for (int j = 0; j < source.Fields.B().Count; j++)
			{
				if (!source.Fields.B()[j].HasSelectedRecord())
				{
					records.GetColumnNames().Add(source.Fields.B()[j].Name);
					records.GetPrimaryData().AddColumn(source.Fields.B()[j].Name);
				}
			}
			for (int k = 0; k < source.Fields.a().Count; k++)
			{
				string name = source.Fields.a()[k].Name;
				records.GetColumnNames().Add(source.Fields.a()[k].Name);
				MatchField keyField = source.Fields.A(name);
				if (keyField != null)
				{
					ProjectDocument document = source as ProjectDocument;
					if (document != null)
					{
						Type type;
						document.Host.TryGetFieldType(keyField.Level(), out type);
					}
				}
				records.GetPrimaryData().AddColumn(source.Fields.a()[k].Name);
			}
			// Stats are computed after fields and columns exist, since they are given the full
			// record set.
			this.Pages.GetStats().A(records);
			this.Pages.FirstPage();
			// Linked fields are registered once for each page.
			for (int l = 0; l < this.PageCount(); l++)
			{
				for (int m = 0; m < records.GetFields().Count; m++)
				{
					ScoredField linked = records.GetFields()[m];
					if (linked.c())
					{
						records.GetSummaryValue().A(linked);
					}
				}
				this.Pages.NextPage();
			}
		}

		/// <summary>
		/// Rebuilds the group map from column 0 of every current row, then passes the finder to the
		/// project catalog when the source is a ProjectDocument.
		/// </summary>
		public void BuildGroups()
		{
			this.Groups().Clear();
			foreach (DataRow dataRow in this.Duplicates.Rows)
			{
				int group = (int)dataRow[0];
				List<DataRow> list;
				this.Groups().TryGetValue(group, out list);
				if (list == null)
				{
					list = new List<DataRow>();
					this.Groups().Add(group, list);
				}
				list.Add(dataRow);
				this.bcl();
			}
			this.KeyedSource()?.Catalog().A(this);
		}

		/// <summary>
		/// Returns the groups whose rows carry more than one source id in column 1, each mapped to
		/// false; single-source groups are left out.
		/// </summary>
		public Dictionary<int, bool> FindMixedGroups()
		{
			Dictionary<int, bool> dictionary = new Dictionary<int, bool>();
			foreach (KeyValuePair<int, List<DataRow>> current in this.Groups())
			{
				List<DataRow> value = current.Value;
				int key = current.Key;
				int firstSource = (int)value[0][1];
				bool mixed = false;
				for (int i = 0; i < value.Count; i++)
				{
					DataRow dataRow = value[i];
					int rowSource = (int)dataRow[1];
					if (firstSource != rowSource)
					{
						mixed = true;
						break;
					}
				}
				if (mixed)
				{
					dictionary.Add(key, false);
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Drops detached rows from the stored list in place, iterating backwards so removals do
		/// not skip entries. Returns null for an unknown group.
		/// </summary>
		public List<DataRow> GetLiveGroupRows(int group)
		{
			List<DataRow> list;
			this.Groups().TryGetValue(group, out list);
			if (list != null)
			{
				for (int i = list.Count - 1; i >= 0; i--)
				{
					DataRow dataRow = list[i];
					if (dataRow.RowState == DataRowState.Detached)
					{
						list.RemoveAt(i);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Removes a row from its group; when the group has exactly two live rows the other row is
		/// removed too, since a lone row is no duplicate. Summary Counted is lowered by the number
		/// removed, so a pair drops by 2.
		/// </summary>
		public void RemoveGroupMember(DataRow row)
		{
			int key = (int)row[GridColumn2.Group.ToString()];
			List<DataRow> list = this.GetLiveGroupRows(key);
			List<DataRow> list2;
			if (list.Count == 2)
			{
				list2 = list;
			}
			else
			{
				list2 = new List<DataRow>();
				list2.Add(row);
			}
			for (int i = 0; i < list2.Count; i++)
			{
				DataRow dataRow = list2[i];
				// If a single removed row was master, the master flag passes to another row of the
				// group. When the whole pair goes, no row is left to take it.
				if ((bool)dataRow[7] && list2 != list && list.Count > 1)
				{
					list[(list[0] == dataRow) ? 1 : 0][7] = true;
				}
				this.Duplicates.Rows.Remove(dataRow);
			}
			for (int j = 0; j < this.Summary.Rows.Count; j++)
			{
				DataRow dataRow2 = this.Summary.Rows[j];
				if ((int)dataRow2[0] == key)
				{
					dataRow2[1] = (int)dataRow2[1] - list2.Count;
				}
			}
		}

		/// <summary>
		/// Runs the grouper's merge first, then adds one Summary row per group from its primary
		/// row. That row is marked as master so the summary line and Master column agree.
		/// </summary>
		private void BuildSummary()
		{
			this.Summary.Rows.Clear();
			this.Summary.AcceptChanges();
			if (this.Grouper() != null)
			{
				this.Grouper().Merge(this, false);
			}
			int num = -1;
			foreach (KeyValuePair<int, List<DataRow>> current in this.Groups())
			{
				num++;
				// Groups without a primary row (master and not excluded) get no summary line.
				DataRow dataRow = FindPrimaryRow(current.Value);
				if (dataRow != null)
				{
					dataRow[7] = true;
					DataRow dataRow2 = this.Summary.NewRow();
					dataRow2[0] = current.Key;
					dataRow2[1] = current.Value.Count;
					// Summary column i reads Duplicates column i + offset; for example, if the two
					// counts were 9 and 2, Summary column 2 would read Duplicates column 9.
					int offset = this.MatchColumnCount() - this.SummaryColumnCount();
					for (int i = this.SummaryColumnCount(); i < this.Summary.Columns.Count; i++)
					{
						dataRow2[i] = dataRow[i + offset];
					}
					this.Summary.Rows.Add(dataRow2);
				}
			}
		}

		/// <summary>
		/// Returns null when the row was not created by GetOrCreateRow.
		/// </summary>
		private RecordRow FindRecord(DataRow row)
		{
			RecordRow result = null;
			this.rowMap.TryGetValue(row, out result);
			return result;
		}

		/// <summary>
		/// Builds a RecordSource holding only the records accepted by the catalog's predicate,
		/// renumbering their DisplayOrder from 0. It gets the same ScoredField instances, not
		/// copies, and the same columns. Rows are copied only when the catalog has a predicate.
		/// </summary>
		public RecordSource CopyPages()
		{
			RecordSource copy = new RecordSource(this, this.Pages.ColumnCount);
			if (this.Pages.GetPrimaryData() != null)
			{
				for (int i = 0; i < this.Pages.GetPrimaryData().ColumnCount; i++)
				{
					copy.GetPrimaryData().AddColumn(this.Pages.GetPrimaryData().ColumnAt(i).dgn);
				}
				for (int j = 0; j < this.Pages.GetFields().Count; j++)
				{
					copy.GetAuxData().AddColumn(this.Pages.GetFields()[j].A());
					copy.GetFields().Add(this.Pages.GetFields()[j]);
				}
				for (int k = 0; k < this.Pages.GetColumnNames().Count; k++)
				{
					copy.GetColumnNames().Add(this.Pages.GetColumnNames()[k]);
				}
				if (this.KeyedSource().Catalog().A() != null)
				{
					int added = 0;
					int reported = 0;
					for (int l = 0; l < this.Pages.Rows.Count; l++)
					{
						RecordRow row = new RecordRow(copy);
						row.A(this.Pages.Rows[l], l, added, true);
						if (this.CopyProgress != null)
						{
							int percent = l * 100 / this.Pages.Rows.Count;
							if (percent > reported)
							{
								reported = percent;
								this.CopyProgress(this, reported);
							}
						}
						// Only accepted rows advance added, so DisplayOrder stays dense in the
						// copy.
						if (this.KeyedSource().Catalog().A()(row))
						{
							row.DisplayOrder = added;
							copy.AddRow(row);
							added++;
						}
					}
				}
			}
			return copy;
		}

		/// <summary>
		/// Keeps group rules when the grid edits Duplicates. Setting Master on a row clears Master
		/// on the rest of its group. Setting the ordinal-8 flag on a row also sets it on the last
		/// unflagged row and picks a new primary through RowMergeModel when none remains.
		/// </summary>
		private void OnDuplicateColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			// Ignored during any phase holding globalLock and while merging.
			if (!GlobalLock() && !this.SuppressEvents())
			{
				if (e.Column.Ordinal == 7)
				{
					bool isMaster = false;
					// The proposed value may arrive as a bool or as text; anything else leaves
					// isMaster false.
					if (e.ProposedValue.GetType() == typeof(bool))
					{
						isMaster = (bool)e.ProposedValue;
					}
					else if (e.ProposedValue.GetType() == typeof(string))
					{
						bool.TryParse((string)e.ProposedValue, out isMaster);
					}
					if (isMaster && e.Row.RowState != DataRowState.Detached)
					{
						int group = (int)e.Row[0];
						for (int i = 0; i < this.Duplicates.Rows.Count; i++)
						{
							DataRow dataRow = this.Duplicates.Rows[i];
							if (group == (int)dataRow[0] && dataRow != e.Row && (bool)dataRow[7])
							{
								dataRow[7] = false;
							}
						}
						return;
					}
				}
				else if (e.Column.Ordinal == 8)
				{
					int key = (int)e.Row[0];
					bool excluded = (bool)e.Row[8];
					if (excluded)
					{
						List<DataRow> list = this.GetLiveGroupRows(key);
						int remaining = 0;
						int index = 0;
						for (int j = 0; j < list.Count; j++)
						{
							DataRow dataRow2 = list[j];
							if (!(bool)dataRow2[8])
							{
								remaining++;
								index = j;
							}
						}
						// When only one unflagged row is left it is flagged too. That write raises
						// this handler again, but then no unflagged row remains.
						if (remaining == 1)
						{
							DataRow dataRow3 = list[index];
							dataRow3[8] = true;
						}
						DataRow primary = FindPrimaryRow(list);
						if (primary == null)
						{
							RowMergeModel.MarkLongestRow(this, list);
						}
					}
				}
			}
		}

		/// <summary>
		/// Restores Duplicates to its last accepted state, the end of FindDuplicates or ReadPages,
		/// and empties RowIndex.
		/// </summary>
		public void Reset()
		{
			this.Duplicates.RejectChanges();
			this.RowIndex().Clear();
		}

		/// <summary>
		/// Marks every non-master row as Selected and every master row as not selected.
		/// </summary>
		public void UpdateSelectionFlags()
		{
			for (int i = 0; i < this.Duplicates.Rows.Count; i++)
			{
				DataRow dataRow = this.Duplicates.Rows[i];
				dataRow[6] = !(bool)dataRow[7];
			}
		}

		/// <summary>
		/// Returns the first live row with Master set and ordinal 8 unset, or null when the group
		/// has none.
		/// </summary>
		public static DataRow FindPrimaryRow(List<DataRow> rows)
		{
			DataRow result = null;
			for (int i = 0; i < rows.Count; i++)
			{
				DataRow dataRow = rows[i];
				if (dataRow.RowState != DataRowState.Detached && (bool)dataRow[7] && !(bool)dataRow[8])
				{
					result = dataRow;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Copies field values and a() extra values from the primary row to every other live row of
		/// the group; groups without a primary row are unchanged.
		/// </summary>
		private void CopyMasterValues(List<DataRow> rows, bool addComment, bool option)
		{
			if (rows.Count > 0)
			{
				DataRow dataRow = FindPrimaryRow(rows);
				if (dataRow != null)
				{
					for (int i = 0; i < rows.Count; i++)
					{
						DataRow dataRow2 = rows[i];
						if (dataRow2.RowState != DataRowState.Detached && dataRow2 != dataRow)
						{
							for (int j = this.FirstFieldColumn(); j < this.FirstFieldColumn() + this.Pages.GetFields().Count; j++)
							{
								dataRow2[j] = dataRow[j];
							}
							for (int k = this.ExtraColumnStart(); k < this.ExtraColumnStart() + this.Source.Fields.a().Count; k++)
							{
								dataRow2[k] = dataRow[k];
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds or removes the comment column, then copies master values through every group.
		/// </summary>
		public void Refresh(bool addComment, bool option)
		{
			this.SetCommentColumn(addComment);
			foreach (KeyValuePair<int, List<DataRow>> current in this.Groups())
			{
				this.CopyMasterValues(current.Value, addComment, option);
			}
		}

		public void ApplyFilter(string filter)
		{
			this.Grouper().PropagateValues(this.Groups(), filter);
		}

		/// <summary>
		/// The comment column is set before merging so MergeAll can write into it when addComment
		/// is true.
		/// </summary>
		public void ApplyOptions(bool mergeMode, bool addComment, bool overwrite, bool keepEmpty, bool markMerged)
		{
			this.SetCommentColumn(addComment);
			this.Grouper().MergeAll(this.Groups(), mergeMode, this, addComment, overwrite, keepEmpty, markMerged);
		}

		public void SetCommentColumn(bool enabled)
		{
			if (enabled)
			{
				this.AddCommentColumn();
				return;
			}
			this.RemoveCommentColumn();
		}

		/// <summary>
		/// True only for field value columns whose field uses the Fuzzy algorithm.
		/// </summary>
		public bool IsMatchColumn(int column)
		{
			bool result = false;
			if (column >= this.FirstFieldColumn() && column < this.LastFieldColumn())
			{
				int num = column - this.FirstFieldColumn();
				if (num < this.Pages.GetFields().Count)
				{
					result = (this.Pages.GetFields()[num].D() == MatchField.MatchAlgo.Fuzzy);
				}
			}
			return result;
		}

		/// <summary>
		/// Covers the field value columns and everything from extraColumnStart on, which includes a
		/// comment column added later at the end.
		/// </summary>
		public bool IsValueColumn(int column)
		{
			bool result = false;
			if ((column >= this.FirstFieldColumn() && column < this.LastFieldColumn()) || column >= this.ExtraColumnStart())
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Adds the comment column once, with UiText.BQ() as its default value.
		/// </summary>
		public void AddCommentColumn()
		{
			if (!this.Duplicates.Columns.Contains(UiText.fp()))
			{
				DataColumn dataColumn = new DataColumn(UiText.fp(), typeof(string), UiText.BQ(), MappingType.Element);
				this.Duplicates.Columns.Add(dataColumn);
			}
		}

		public void RemoveCommentColumn()
		{
			if (this.Duplicates.Columns.Contains(UiText.fp()))
			{
				this.Duplicates.Columns.Remove(UiText.fp());
			}
		}

		public void DeleteRowAt(int index)
		{
			DataRow dataRow = this.Duplicates.Rows[index];
			this.DeleteRow(dataRow);
		}

		/// <summary>
		/// Removes the row from its group list and the table; unlike RemoveGroupMember it leaves
		/// the other rows and Summary counts untouched.
		/// </summary>
		public void DeleteRow(DataRow row)
		{
			int key = (int)row[0];
			List<DataRow> list = this.GetLiveGroupRows(key);
			list.Remove(row);
			this.Duplicates.Rows.Remove(row);
		}

		/// <summary>
		/// Averages the weights of fields with H() but not b(), using MatchThreshold for a zero
		/// weight; weights 0.6 and 0 with threshold 0.8 give 0.7. Returns 0 when no field
		/// qualifies.
		/// </summary>
		public float GetAverageWeight()
		{
			float total = 0f;
			int count = 0;
			for (int i = 0; i < this.Pages.GetFields().Count; i++)
			{
				ScoredField field = this.Pages.GetFields()[i];
				if (field.H() && !field.b())
				{
					count++;
					if (field.d() != 0f)
					{
						total += field.d();
					}
					else
					{
						total += this.MatchThreshold();
					}
				}
			}
			if (count != 0)
			{
				total /= (float)count;
			}
			return total;
		}

		/// <summary>
		/// Returns the best score of the two records over all pages as a percentage, so a best of
		/// 0.9 gives 90.
		/// </summary>
		public double ComputeScore(int firstIndex, int secondIndex)
		{
			double best = 0.0;
			RecordRow first = this.Pages.Rows[firstIndex];
			RecordRow second = this.Pages.Rows[secondIndex];
			this.Pages.FirstPage();
			for (int i = 0; i < this.PageCount(); i++)
			{
				Analysis.MatchResult result = SimilarityScorer.Match(first, second, this);
				double value = result.a();
				if (best < value)
				{
					best = value;
				}
				// The page is not advanced after the last one, so Pages stays on the final page.
				if (i < this.PageCount() - 1)
				{
					this.Pages.NextPage();
				}
			}
			return best * 100.0;
		}

		public ProcessState State()
		{
			return this.state;
		}

		public int MatchColumnCount()
		{
			return this.matchColumnCount;
		}

		public int ExtraFieldCount()
		{
			return this.Source.Fields.a().Count;
		}

		public int SummaryColumnCount()
		{
			return this.summaryColumnCount;
		}

		public int RowCount()
		{
			return this.Duplicates.Rows.Count;
		}

		public int NextGroupId()
		{
			return this.nextGroupId;
		}

		public float MatchThreshold()
		{
			return this.matchThreshold;
		}

		public void SetMatchThreshold(float value)
		{
			this.matchThreshold = value;
		}

		public float DefaultWeight()
		{
			return this.defaultWeight;
		}

		public void SetDefaultWeight(float value)
		{
			this.defaultWeight = value;
		}

		public int FirstFieldColumn()
		{
			return this.firstFieldColumn;
		}

		public int LastFieldColumn()
		{
			return this.lastFieldColumn;
		}

		public int ExtraColumnStart()
		{
			return this.extraColumnStart;
		}

		public bool CheckAllFields()
		{
			return this.checkAllFields;
		}

		public void SetCheckAllFields(bool value)
		{
			this.checkAllFields = value;
		}

		public bool IgnoreSelf()
		{
			return this.ignoreSelf;
		}

		public void SetIgnoreSelf(bool value)
		{
			this.ignoreSelf = value;
		}

		public int ReportInterval()
		{
			return this.reportInterval;
		}

		public void SetReportInterval(int value)
		{
			this.reportInterval = value;
		}

		/// <summary>
		/// Static, so one setting applies to every finder's IndexRecord progress.
		/// </summary>
		public static int ProgressStep()
		{
			return progressStep;
		}

		public static void SetProgressStep(int value)
		{
			progressStep = value;
		}

		public Dictionary<DataRow, RecordRow> RowMap()
		{
			return this.rowMap;
		}

		public void SetRowMap(Dictionary<DataRow, RecordRow> value)
		{
			this.rowMap = value;
		}

		public static bool GlobalLock()
		{
			return globalLock;
		}

		public static void SetGlobalLock(bool value)
		{
			globalLock = value;
		}

		public bool SuppressEvents()
		{
			return this.suppressEvents;
		}

		public void SetMerging(bool value)
		{
			this.suppressEvents = value;
		}

		public Dictionary<int, List<DataRow>> Groups()
		{
			return this.groups;
		}

		public void SetGroups(Dictionary<int, List<DataRow>> value)
		{
			this.groups = value;
		}

		public FilterCollection Mappings()
		{
			return this.mappings;
		}

		public App.Editors.l Tracker()
		{
			return this.tracker;
		}

		public void SetTracker(App.Editors.l value)
		{
			this.tracker = value;
		}

		public bool CancelRequested()
		{
			return this.cancelRequested;
		}

		public void SetCancelRequested(bool value)
		{
			this.cancelRequested = value;
		}

		public RowMergeModel Grouper()
		{
			return this.grouper;
		}

		public void SetGrouper(RowMergeModel value)
		{
			this.grouper = value;
		}

		/// <summary>
		/// Both page accessors read Pages directly; PageSourceId keys processedRecords and names
		/// the per-page columns.
		/// </summary>
		public int PageSourceId()
		{
			return this.Pages.GetRowSpan();
		}

		public int PageCount()
		{
			return this.Pages.GetRowSpanOrDefault();
		}

		public string DistanceColumnName()
		{
			return this.distanceColumnName;
		}

		public TwoIntKeysDictionary<DataRow> RowIndex()
		{
			return this.rowIndex;
		}

		public void SetRowIndex(TwoIntKeysDictionary<DataRow> value)
		{
			this.rowIndex = value;
		}

		/// <summary>
		/// Null when Source is not a ProjectDocument.
		/// </summary>
		public ProjectDocument KeyedSource()
		{
			return this.Source as ProjectDocument;
		}

		public bool IsDirty()
		{
			return this.isDirty;
		}

		public void SetIsDirty(bool value)
		{
			this.isDirty = value;
		}

		public int SourceId()
		{
			return this.sourceId;
		}

		/// <summary>
		/// Releases Pages with its field indexes and forces a collection.
		/// </summary>
		public void Dispose()
		{
			this.Pages.Dispose();
			GC.Collect();
		}
	}
}
