/*
 * Keeps an ordered list of pending match fields from the matcher's primary source, shows it in a
 * grid with name, prepared and final columns, and uses the prepared ones as sort keys to choose
 * rows within duplicate groups. Merge only marks one row per group, while MergeAll writes values
 * into group rows and can put a summary of conflicting values on the primary row. Rows are read by
 * position: column 0 holds the group id, 7 the mark flag, and columns 1, 2, 6 and 8 steer which
 * row is chosen. Each merge pass calls Reload first so field order and sort key are current.
 */
using App.Core;
using App.Grid;
using ColumnMapping;
using Matching;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace Dialogs
{
	public class RowMergeModel : ITableData
	{
		/// <summary>
		/// elapsed is measured from the start of Merge; percent runs up to 100.
		/// </summary>
		public delegate void ProgressHandler(TimeSpan elapsed, double percent);

		private readonly FieldMatcher matcher;

		private DuplicateFinder currentFinder;

		/// <summary>
		/// When true, CollectSortedValues prefers the first row whose column 2 equals the sort key.
		/// </summary>
		private bool enabled = true;

		private List<MatchField> fields = new List<MatchField>();

		private List<MatchField> activeFields = new List<MatchField>();

		private bool cancelRequested;

		private string sortKey;

		private int sortKeyIndex;

		public ProgressHandler ProgressChanged;

		public MatchField this[int index]
		{
			get
			{
				return GetFields()[index];
			}
		}

		public RowMergeModel(FieldMatcher matcher)
		{
			this.matcher = matcher;
			Reload();
		}

		/// <summary>
		/// Takes the sort key from the selected source's name and position; with no selection the
		/// previous key stays. Output fields still at checkpoint -1 get their index as checkpoint,
		/// then only fields with pending state are listed and sorted.
		/// </summary>
		public void Reload()
		{
			DataSource selected = matcher.Source.FindSelectedSource();
			if (selected != null)
			{
				sortKey = selected.GetName();
				sortKeyIndex = matcher.Source.IndexOfSource(selected);
			}
			GetFields().Clear();
			_ = matcher.Source.CurrentSourceIndex;
			for (int i = 0; i < matcher.LastRecordIndex(); i++)
			{
				MatchField field = matcher.PrimarySource.GetFormatMapper().OutputFieldsList.GetField(i);
				if (field.GetCheckpoint() == -1)
				{
					field.SetGroupCheckpoint(i);
				}
				if (field.HasPendingState())
				{
					GetFields().Add(field);
				}
			}
			SortFields();
		}

		private static int CompareOrder(MatchField first, MatchField second)
		{
			int result = 0;
			if (first.GetCheckpoint() < second.GetCheckpoint())
			{
				result = -1;
			}
			else if (first.GetCheckpoint() > second.GetCheckpoint())
			{
				result = 1;
			}
			return result;
		}

		/// <summary>
		/// Orders by checkpoint ascending, then rebuilds the active list from the prepared fields
		/// in that order, which is the key order CompareRows uses. List.Sort is not stable, so
		/// fields with equal checkpoints may come out in any order.
		/// </summary>
		private void SortFields()
		{
			GetFields().Sort(CompareOrder);
			GetActiveFields().Clear();
			for (int i = 0; i < GetFields().Count; i++)
			{
				MatchField field = GetFields()[i];
				if (field.IsPrepared())
				{
					GetActiveFields().Add(field);
				}
			}
		}

		/// <summary>
		/// Hands the field above this field's checkpoint and lowers this one by 1: checkpoints 4
		/// and 5 at indexes 1 and 2 become 5 and 4, and the sort swaps them. Any exception from the
		/// lookups is caught and reported as false.
		/// </summary>
		public bool MoveUp(int index)
		{
			bool result = false;
			try
			{
				MatchField field = GetFields()[index];
				if (field.GetCheckpoint() > 0)
				{
					MatchField previous = GetFields()[index - 1];
					previous.SetGroupCheckpoint(field.GetCheckpoint());
					field.SetGroupCheckpoint(field.GetCheckpoint() - 1);
					SortFields();
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Mirror of MoveUp: the field below takes this checkpoint and this one rises by 1, so 3
		/// and 4 become 4 and 3.
		/// </summary>
		public bool MoveDown(int index)
		{
			bool result = false;
			try
			{
				MatchField field = GetFields()[index];
				// Count - 1 is the last position, so the bottom field cannot move further down.
				// The position is the index, as checkpoints skip the fields that are not pending.
				if (index < GetFields().Count - 1)
				{
					MatchField next = GetFields()[index + 1];
					next.SetGroupCheckpoint(field.GetCheckpoint());
					field.SetGroupCheckpoint(field.GetCheckpoint() + 1);
					SortFields();
					result = true;
				}
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Marks one row per group, by the sorted-row choice when any field is active and by the
		/// longest row otherwise. Cancellation is checked before each group; stopping still runs
		/// the final 100 report and SetMerging(false).
		/// </summary>
		public void Merge(DuplicateFinder finder, bool useActiveRow)
		{
			finder.SetMerging(true);
			Reload();
			DateTime now = DateTime.Now;
			DateTime now2 = DateTime.Now;
			double num = 0.0;
			double num2 = 0.0;
			int num3 = 0;
			SetCancelRequested(false);
			foreach (KeyValuePair<int, List<DataRow>> item in finder.Groups())
			{
				if (IsCancelRequested())
				{
					break;
				}
				num3++;
				if (HasActiveFields())
				{
					CollectSortedValues(item.Value, true, finder, useActiveRow);
				}
				else
				{
					MarkLongestRow(finder, item.Value);
				}
				if (ProgressChanged != null)
				{
					// Reports when over 500 ms have passed or the percent grew by a whole point;
					// with 400 groups, every fourth group reaches the next point.
					num = num3 * 100f / finder.Groups().Count;
					DateTime now3 = DateTime.Now;
					TimeSpan timeSpan = now3.Subtract(now2);
					if (timeSpan.TotalMilliseconds > 500.0 || num - num2 >= 1.0)
					{
						now2 = DateTime.Now;
						num2 = num;
						ProgressChanged(DateTime.Now.Subtract(now), num);
					}
				}
			}
			if (ProgressChanged != null)
			{
				ProgressChanged(DateTime.Now.Subtract(now), 100.0);
			}
			finder.SetMerging(false);
		}

		/// <summary>
		/// Totals the trimmed lengths of the non-null value columns per row, clears all marks, and
		/// marks the row with the largest total. The strict &gt; keeps the first row on ties and
		/// never picks a total of 0: totals 12, 15, 15 pick the second row. Rows are skipped when
		/// detached, when column 8 is true, or when the grouper is enabled and column 2 differs
		/// from its sort key.
		/// </summary>
		public static void MarkLongestRow(DuplicateFinder finder, List<DataRow> rows)
		{
			DataRow dataRow = null;
			int num = 0;
			for (int i = 0; i < rows.Count; i++)
			{
				DataRow dataRow2 = rows[i];
				if (!finder.Grouper().IsEnabled() || !((string)dataRow2[2] != finder.Grouper().GetSortKey()))
				{
					if (dataRow2.RowState != DataRowState.Detached && !(bool)dataRow2[8])
					{
						int num2 = 0;
						// The scan covers only the value columns, as CollectLongestValues does;
						// the score columns are left out.
						for (int j = 0; j < dataRow2.Table.Columns.Count; j++)
						{
							object obj = dataRow2[j];
							if (finder.IsValueColumn(j) && obj != DBNull.Value)
							{
								num2 += obj.ToString().Trim().Length;
							}
						}
						if (num2 > num)
						{
							num = num2;
							dataRow = rows[i];
						}
					}
				}
			}
			ClearMarks(rows);
			if (dataRow != null)
			{
				dataRow[7] = true;
			}
		}

		public void PropagateValues(Dictionary<int, List<DataRow>> groups, string column)
		{
			Reload();
			foreach (KeyValuePair<int, List<DataRow>> item in groups)
			{
				PropagateGroup(item.Value, column);
			}
		}

		/// <summary>
		/// Copies the column from the first live row with column 6 set into the first live marked
		/// row; if either is missing, nothing changes.
		/// </summary>
		private void PropagateGroup(List<DataRow> rows, string column)
		{
			object obj = DBNull.Value;
			bool flag = false;
			int num = 0;
			while (true)
			{
				if (num < rows.Count)
				{
					DataRow dataRow = rows[num];
					if (dataRow.RowState != DataRowState.Detached && (bool)dataRow[6])
					{
						obj = dataRow[column];
						flag = true;
						break;
					}
					num++;
					continue;
				}
				break;
			}
			if (flag)
			{
				for (int i = 0; i < rows.Count; i++)
				{
					DataRow dataRow2 = rows[i];
					if (dataRow2.RowState != DataRowState.Detached && (bool)dataRow2[7])
					{
						dataRow2[column] = obj;
						break;
					}
				}
			}
		}

		public void MergeAll(Dictionary<int, List<DataRow>> groups, bool bSource, DuplicateFinder mf, bool merge, bool verify, bool MaxFromTemp, bool b_option)
		{
			Reload();
			mf.SetMerging(true);
			foreach (KeyValuePair<int, List<DataRow>> item in groups)
			{
				MergeGroup(item.Value, bSource, mf, merge, verify, MaxFromTemp, b_option);
			}
			mf.SetMerging(false);
		}

		/// <summary>
		/// Empty groups are skipped. MaxFromTemp passes no values and makes ApplyValues copy from
		/// the primary row; bSource limits writes to marked rows, merge collects conflicts and
		/// verify tags them by field. The changed rows are then handed to the session.
		/// </summary>
		private void MergeGroup(List<DataRow> mergedRows, bool bSource, DuplicateFinder mf, bool merge, bool verify, bool MaxFromTemp, bool b_option)
		{
			if (mergedRows.Count <= 0)
			{
				return;
			}
			object[] fieldsSum;
			if (MaxFromTemp)
			{
				fieldsSum = null;
			}
			else if (HasActiveFields())
			{
				fieldsSum = CollectSortedValues(mergedRows, false, mf, b_option);
			}
			else
			{
				fieldsSum = CollectLongestValues(mergedRows, mf);
			}
			ApplyValues(mergedRows, fieldsSum, mf, bSource, merge, verify, MaxFromTemp);
			(mf.Source as ProjectDocument).Session().UpdateRows(mergedRows);
		}

		/// <summary>
		/// Needs at least one row; each slot stands for one table column, and null means no value
		/// chosen yet.
		/// </summary>
		private static object[] NewValueArray(List<DataRow> rows)
		{
			object[] array = new object[rows[0].Table.Columns.Count];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = null;
			}
			return array;
		}

		/// <summary>
		/// Records, for each column that has a source row, which row of the group supplied its
		/// value.
		/// </summary>
		private void RecordSources(int groupId, DuplicateFinder finder, DataRow[] sources)
		{
			for (int i = 0; i < sources.Length; i++)
			{
				DataRow dataRow = sources[i];
				if (dataRow != null)
				{
					finder.RowIndex().Add(groupId, i, dataRow);
				}
			}
		}

		/// <summary>
		/// Per value column, keeps the first value whose trimmed text is longer than the one held
		/// so far and notes its row: Jo, John and Jon yield John from the second row. Detached rows
		/// are ignored.
		/// </summary>
		private object[] CollectLongestValues(List<DataRow> rows, DuplicateFinder finder)
		{
			object[] array = NewValueArray(rows);
			DataRow[] array2 = new DataRow[array.Length];
			for (int i = 0; i < rows.Count; i++)
			{
				DataRow dataRow = rows[i];
				if (dataRow.RowState == DataRowState.Detached)
				{
					continue;
				}
				for (int j = 0; j < dataRow.Table.Columns.Count; j++)
				{
					if (finder.IsValueColumn(j) && dataRow[j] != DBNull.Value)
					{
						string text = dataRow[j].ToString().Trim();
						if (finder.IsValueColumn(j) && (array[j] == null || array[j].ToString().Length < text.Length))
						{
							array[j] = dataRow[j];
							array2[j] = dataRow;
						}
					}
				}
			}
			if (rows.Count > 0)
			{
				int groupId = (int)rows[0][0];
				RecordSources(groupId, finder, array2);
			}
			return array;
		}

		/// <summary>
		/// Sorts rows in place with CompareRows, so callers see the new order; currentFinder is set
		/// first because CompareRows reads the catalog through it. Needs at least one row.
		/// </summary>
		private object[] CollectSortedValues(List<DataRow> rows, bool markOnly, DuplicateFinder finder, bool useActiveRow)
		{
			object[] array = NewValueArray(rows);
			currentFinder = finder;
			DataRow[] array2 = new DataRow[array.Length];
			rows.Sort(CompareRows);
			if (markOnly)
			{
				ClearMarks(rows);
			}
			// The default pick is the top row after sorting. The options below can replace it with
			// null when no row matches; then no values are collected.
			DataRow dataRow = rows[0];
			if (useActiveRow)
			{
				dataRow = null;
				ActiveRow activeRow = GetCatalog().GetActiveRow();
				for (int i = 0; i < rows.Count; i++)
				{
					DataRow dataRow2 = rows[i];
					if (activeRow.selections[(int)dataRow2[1]])
					{
						dataRow = dataRow2;
						break;
					}
				}
			}
			else if (IsEnabled())
			{
				// If no row's column 2 matches the sort key, the top sorted row stays the pick.
				for (int j = 0; j < rows.Count; j++)
				{
					DataRow dataRow3 = rows[j];
					if ((string)dataRow3[2] == GetSortKey())
					{
						dataRow = dataRow3;
						break;
					}
				}
			}
			// markOnly just sets column 7 on the pick; otherwise every non-null value column of
			// the pick is copied as a string.
			if (markOnly)
			{
				if (dataRow != null && !(bool)dataRow[7])
				{
					dataRow[7] = true;
				}
			}
			else if (dataRow != null)
			{
				for (int k = 0; k < dataRow.Table.Columns.Count; k++)
				{
					if (finder.IsValueColumn(k) && dataRow[k] != DBNull.Value)
					{
						_ = (int)dataRow[3];
						array2[k] = dataRow;
						array[k] = dataRow[k].ToString();
					}
				}
			}
			if (rows.Count > 0)
			{
				int groupId = (int)rows[0][0];
				RecordSources(groupId, finder, array2);
			}
			return array;
		}

		private static void ClearMarks(List<DataRow> rows)
		{
			for (int i = 0; i < rows.Count; i++)
			{
				DataRow dataRow = rows[i];
				if ((bool)dataRow[7])
				{
					dataRow[7] = false;
				}
			}
		}

		/// <summary>
		/// Writes chosen values into the group's rows and, with collectConflicts, gathers per
		/// column the distinct texts that differ from the primary row; without a primary row
		/// nothing happens. With fromPrimary, the values are the primary row's own and a cell is
		/// overwritten wherever its trimmed text differs; otherwise only a blank cell takes a
		/// non-empty value.
		/// </summary>
		private static void ApplyValues(List<DataRow> rows, object[] values, DuplicateFinder finder, bool markedOnly, bool collectConflicts, bool tagFields, bool fromPrimary)
		{
			Dictionary<string, Dictionary<string, bool>> dictionary = new Dictionary<string, Dictionary<string, bool>>();
			DataRow dataRow;
			if ((dataRow = DuplicateFinder.FindPrimaryRow(rows)) == null)
			{
				return;
			}
			if (fromPrimary)
			{
				values = dataRow.ItemArray;
				for (int i = 0; i < dataRow.Table.Columns.Count; i++)
				{
					if (finder.IsValueColumn(i))
					{
						int groupId = (int)dataRow[0];
						finder.RowIndex().Add(groupId, i, dataRow);
					}
				}
			}
			Dictionary<string, bool> dictionary2 = null;
			for (int j = 0; j < rows.Count; j++)
			{
				DataRow dataRow2 = rows[j];
				// The conflict sets are created while on the first row, before the detached check,
				// so every field column has one.
				if (j == 0)
				{
					for (int k = finder.FirstFieldColumn(); k < dataRow2.Table.Columns.Count; k++)
					{
						dictionary2 = new Dictionary<string, bool>();
						dictionary.Add(dataRow2.Table.Columns[k].ColumnName, dictionary2);
						dictionary2 = null;
					}
				}
				if (dataRow2.RowState == DataRowState.Detached)
				{
					continue;
				}
				if (!(bool)dataRow2[7] && markedOnly)
				{
					continue;
				}
				for (int l = finder.FirstFieldColumn(); l < dataRow2.Table.Columns.Count; l++)
				{
					if (dataRow2.Table.Columns[l].ColumnName == UiText.fp())
					{
						continue;
					}
					string text = ((dataRow2[l] != DBNull.Value) ? dataRow2[l].ToString().Trim() : UiText.Blank());
					object obj = dataRow2[l];
					bool flag = obj == DBNull.Value || obj == null;
					if (obj is string)
					{
						flag = string.IsNullOrEmpty(obj as string);
					}
					if (!fromPrimary && !flag)
					{
						string text2 = dataRow2[l].ToString().Trim();
						flag = (text2 == UiText.Blank());
					}
					if (fromPrimary || (flag && values[l] != null && values[l].ToString().Length > 0))
					{
						string text3 = ((values[l] != DBNull.Value) ? values[l].ToString().Trim() : UiText.Blank());
						if (text != text3 && (fromPrimary || text == UiText.Blank()))
						{
							dataRow2[l] = values[l];
						}
					}
					if (!collectConflicts)
					{
						continue;
					}
					if (l >= finder.LastFieldColumn() && l < finder.ExtraColumnStart())
					{
						continue;
					}
					// A text counts as a conflict only when it and the primary's text are both
					// non-blank and differ: with primary Smith, Smyth is added once per column and
					// another Smith is not.
					string text4 = ((dataRow[l] != DBNull.Value) ? dataRow[l].ToString().Trim() : UiText.Blank());
					if (!(text != UiText.Blank()) || !(text4 != UiText.Blank()) || !(text4 != text))
					{
						continue;
					}
					Dictionary<string, bool> dictionary3 = dictionary[dataRow2.Table.Columns[l].ColumnName];
					if (!dictionary3.ContainsKey(text))
					{
						dictionary3.Add(text, true);
					}
				}
			}
			if (collectConflicts)
			{
				WriteConflictSummary(dataRow, dictionary, tagFields);
			}
		}

		/// <summary>
		/// Needs the fp column and at least one column with conflicts. With tagFields, each column
		/// reads FieldOpen, its name, FieldClose, then its values joined by ValueSeparator.
		/// </summary>
		public static void WriteConflictSummary(DataRow row, Dictionary<string, Dictionary<string, bool>> conflicts, bool tagFields){
			if (!row.Table.Columns.Contains(UiText.fp())){
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(UiText.ConflictPrefix());
			bool flag = false;
			foreach (KeyValuePair<string, Dictionary<string, bool>> item in conflicts)
			{
				string key = item.Key;
				Dictionary<string, bool> value = item.Value;
				if (value.Count <= 0)
				{continue;}
				flag = true;
				if (tagFields)
				{
					stringBuilder.Append(UiText.FieldOpen());
					stringBuilder.Append(key);
					stringBuilder.Append(UiText.FieldClose());
				}
				foreach (KeyValuePair<string, bool> item2 in value)
				{
					stringBuilder.Append(item2.Key);
					stringBuilder.Append(UiText.ValueSeparator());
				}
				// With tags, the trailing separator of each field is trimmed inside the loop.
				// Without tags, only the last one is trimmed once at the end.
				if (tagFields) stringBuilder.Remove(stringBuilder.Length - UiText.ValueSeparator().Length, UiText.ValueSeparator().Length);
			}
			if (flag)
			{
				if (!tagFields) stringBuilder.Remove(stringBuilder.Length - UiText.ValueSeparator().Length, UiText.ValueSeparator().Length);
				row[UiText.fp()] = stringBuilder.ToString();
			}
		}

		/// <summary>
		/// Without a catalog, CellComparer decides and a final field reverses it. With one, each
		/// field's rule decides: Longest puts the longer trimmed text first, Shortest the shorter,
		/// Ascending uses CellComparer and Descending reverses it. A field with no rule or another
		/// mode leaves the result unchanged. Example under Longest: Ann against Anna gives 1, so
		/// Anna sorts first.
		/// </summary>
		private int CompareRows(DataRow first, DataRow second)
		{
			int num = 0;
			// The first active field that tells the rows apart decides the order.
			for (int i = 0; i < GetActiveFields().Count && num == 0; i++)
			{
				MatchField field = GetActiveFields()[i];
				object obj = first[field.Name];
				object obj2 = second[field.Name];
				if (GetCatalog() == null)
				{
					num = CellComparer.Compare(obj, obj2);
					if (num == 0)
					{
						continue;
					}
					if (!field.IsFinal())
					{
						break;
					}
					num *= -1;
					break;
				}
				ActiveRow rule = GetCatalog().FindRule(field.Name);
				if (rule != null)
				{
					switch (rule.Mode)
					{
					case ActiveRow.MergeMode.Longest:
					case ActiveRow.MergeMode.Shortest:
						string text = (obj == null) ? UiText.Blank() : obj.ToString().Trim();
						string text2 = (obj2 == null) ? UiText.Blank() : obj2.ToString().Trim();
						int length = text.Length;
						int length2 = text2.Length;
						if (length == length2)
						{
							num = 0;
						}
						else if (length > length2)
						{
							num = -1;
						}
						else
						{
							num = 1;
						}
						if (rule.Mode != ActiveRow.MergeMode.Shortest)
						{
							continue;
						}
						num *= -1;
						continue;
					case ActiveRow.MergeMode.Ascending:
						num = CellComparer.Compare(obj, obj2);
						continue;
					case ActiveRow.MergeMode.Descending:
						break;
					default:
						continue;
					}
					num = CellComparer.Compare(obj2, obj);
				}
			}
			return num;
		}

		public bool HasActiveFields()
		{
			return GetActiveFields().Count > 0;
		}

		public bool IsEnabled()
		{
			return enabled;
		}

		public void SetEnabled(bool value)
		{
			enabled = value;
		}

		/// <summary>
		/// Grid column numbers are cast to SortKind, so the grid has one column per enum value.
		/// </summary>
		public static int ColumnTypeCount()
		{
			return Enum.GetValues(typeof(SortKind)).Length;
		}

		public List<MatchField> GetFields()
		{
			return fields;
		}

		public void SetFields(List<MatchField> value)
		{
			fields = value;
		}

		public List<MatchField> GetActiveFields()
		{
			return activeFields;
		}

		public void SetActiveFields(List<MatchField> value)
		{
			activeFields = value;
		}

		public bool IsCancelRequested()
		{
			return cancelRequested;
		}

		public void SetCancelRequested(bool value)
		{
			cancelRequested = value;
		}

		public string GetSortKey()
		{
			return sortKey;
		}

		public int GetSortKeyIndex()
		{
			return sortKeyIndex;
		}

		/// <summary>
		/// Null until a merge call sets currentFinder, and CompareRows then falls back to plain
		/// comparison.
		/// </summary>
		private ColumnCatalog GetCatalog()
		{
			if (currentFinder != null)
			{
				return (currentFinder.Source as ProjectDocument).Session();
			}
			return null;
		}

		/// <summary>
		/// Column Default shows the name, DefaultIgnoreCase the prepared flag and Natural the final
		/// flag.
		/// </summary>
		public object GetData(int row, int column)
		{
			object result = null;
			if (matcher.PrimarySource != null && column < ColumnTypeCount())
			{
				switch ((SortKind)column)
				{
				case SortKind.Default:
					result = GetFields()[row].Name;
					break;
				case SortKind.DefaultIgnoreCase:
					result = GetFields()[row].IsPrepared();
					break;
				case SortKind.Natural:
					result = GetFields()[row].IsFinal();
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Only the final and prepared flags are editable. The active list is not rebuilt here, so
		/// a change takes effect at the next Reload or move.
		/// </summary>
		public void SetData(object value, int row, int column)
		{
			if (matcher.PrimarySource != null)
			{
				MatchField field = GetFields()[row];
				if (column < ColumnTypeCount())
				{
					switch ((SortKind)column)
					{
					case SortKind.Natural:
						field.SetFinal((bool)value);
						return;
					case SortKind.DefaultIgnoreCase:
						field.SetPrepared((bool)value);
						return;
					default:
						return;
					}
				}
			}
		}

		/// <summary>
		/// Zero rows while the matcher has no primary source.
		/// </summary>
		public int RecordCount
		{
			get
			{
				int result = 0;
				if (matcher.PrimarySource != null)
				{
					result = GetFields().Count;
				}
				return result;
			}
		}

		public int ColumnCount
		{
			get
			{
				return ColumnTypeCount();
			}
		}

		public string GetColumnName(int column)
		{
			string result = UiText.Blank();
			if (column < ColumnTypeCount())
			{
				switch ((SortKind)column)
				{
				case SortKind.Default:
					result = UiText.NameColumnTitle();
					break;
				case SortKind.Natural:
					result = UiText.FinalColumnTitle();
					break;
				case SortKind.DefaultIgnoreCase:
					result = UiText.PreparedColumnTitle();
					break;
				}
			}
			return result;
		}
	}
}
