using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using Matching;
using cymetix.Data.Format;

namespace App.Index
{
	/// <summary>
	/// The ordered list of MatchField of one source, looked up by position or by name (names
	/// compare ignoring case). A field added to a list that does not own it yet becomes owned by
	/// that list and takes its position as Level; lists that only collect fields of another list
	/// (merged reader fields, sub-lists) leave owner and Level alone. An extra source maps one of
	/// its fields onto a primary field by holding the primary field's name in the field's Text.
	/// </summary>
	public class FieldCollection
	{
		/// <summary>
		/// Column names of the layout table (ToDataTable / FromTable / ApplyLayout) and of the
		/// definition table (byf / A(DataTable)).
		/// </summary>
		private enum LayoutColumn
		{
			Name,
			Alias,
			ValueType,
			Selected,
			Pending,
			Enabled,
			Marked,
			Confirmed,
			SortOrder,
			Prepared,
			Final,
			Checkpoint,
			GroupId,
			Text,
			Definitions
		}

		private readonly List<MatchField> items = new List<MatchField>();
		private bool throwNotFoundExceptions;
		private bool sorted;

		public FieldCollection()
		{
		}

		#region list access

		public List<MatchField> Items
		{
			get { return items; }
		}

		public List<MatchField> GetList()
		{
			return items;
		}

		public int RecordCount
		{
			get { return items.Count; }
		}

		/// <summary>
		/// When true, a name that is not in the list makes this[string] throw instead of giving
		/// null.
		/// </summary>
		public bool ThrowNotFoundExceptions
		{
			get { return throwNotFoundExceptions; }
			set { throwNotFoundExceptions = value; }
		}

		public MatchField this[int index]
		{
			get { return items[index]; }
		}

		public MatchField this[string name]
		{
			get
			{
				MatchField field = Find(name);
				if (field == null && ThrowNotFoundExceptions)
				{
					throw new KeyNotFoundException(name);
				}
				return field;
			}
		}

		public MatchField A(int index)
		{
			return items[index];
		}

		public MatchField GetField(int index)
		{
			return items[index];
		}

		public MatchField GetItem(int index)
		{
			return items[index];
		}

		/// <summary>
		/// Null when no field has this name.
		/// </summary>
		public MatchField GetField(string name)
		{
			return Find(name);
		}

		/// <summary>
		/// Null when no field has this name.
		/// </summary>
		public MatchField A(string name)
		{
			return Find(name);
		}

		public int GetIndexFromName(string name)
		{
			return items.FindIndex(field => SameName(field.Name, name));
		}

		private MatchField Find(string name)
		{
			int index = GetIndexFromName(name);
			return index >= 0 ? items[index] : null;
		}

		private static bool SameName(string a, string b)
		{
			return a != null && b != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region adding and removing

		public void Add(MatchField field)
		{
			items.Insert(sorted ? SortedIndex(field) : items.Count, field);
			if (field.Owner() == null || field.Owner() == this)
			{
				field.SetOwner(this);
				Renumber();
			}
		}

		public void A(MatchField field)
		{
			Add(field);
		}

		/// <summary>
		/// Appends a field of another list without taking it over.
		/// </summary>
		public void AppendField(MatchField field)
		{
			items.Add(field);
		}

		/// <summary>
		/// Puts the field in the place of the field called name, or appends it when there is none.
		/// </summary>
		public void AppendField(string name, MatchField field)
		{
			int index = GetIndexFromName(name);
			if (index >= 0)
			{
				items[index] = field;
			}
			else
			{
				items.Add(field);
			}
		}

		public void SetItem(int index, MatchField field)
		{
			items[index] = field;
		}

		public void Clear()
		{
			items.Clear();
		}

		public void RemoveAllFields()
		{
			items.Clear();
		}

		public void D()
		{
			items.Clear();
		}

		/// <summary>
		/// A sorted list keeps its fields in SortOrder; the merged reader's list is built unsorted
		/// so its positions stay as added.
		/// </summary>
		public void SetSorted(bool value)
		{
			sorted = value;
			if (sorted)
			{
				List<MatchField> ordered = new List<MatchField>(items);
				items.Clear();
				foreach (MatchField field in ordered)
				{
					items.Insert(SortedIndex(field), field);
				}
				Renumber();
			}
		}

		/// <summary>
		/// Where a sorted list takes the field: it keeps ascending SortOrder, equal orders in their
		/// adding order.
		/// </summary>
		private int SortedIndex(MatchField field)
		{
			int index = items.Count;
			while (index > 0 && items[index - 1].GetSortOrder() > field.GetSortOrder())
			{
				index--;
			}
			return index;
		}

		/// <summary>
		/// Prepares the fields for reading: with false every owned field takes its position as
		/// Level, so a reader's Value(field.Level()) reads the field's own column.
		/// </summary>
		public void A(bool keepLevels)
		{
			if (!keepLevels)
			{
				for (int i = 0; i < items.Count; i++)
				{
					items[i].SetLevel(i);
				}
			}
		}

		/// <summary>
		/// Moves every field back to its first match definition and renumbers the levels.
		/// </summary>
		public void Reset()
		{
			for (int i = 0; i < items.Count; i++)
			{
				items[i].ResetIndex();
			}
			Renumber();
		}

		private void Renumber()
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].Owner() == this)
				{
					items[i].SetLevel(i);
				}
			}
		}

		#endregion

		#region sub-lists

		/// <summary>
		/// The fields that are not cross-column fields in the current match definition.
		/// </summary>
		public List<MatchField> VisibleFields
		{
			get
			{
				return items.FindAll(field => !field.IsCurrentFinal());
			}
		}

		/// <summary>
		/// The cross-column fields of the current match definition: the merged reader gives one
		/// sub-row per such field for each record.
		/// </summary>
		public List<MatchField> TransposedFields
		{
			get
			{
				return items.FindAll(field => field.IsCurrentFinal());
			}
		}

		/// <summary>
		/// The fields checked in some match definition.
		/// </summary>
		public List<MatchField> A()
		{
			return items.FindAll(field => field.HasSelectedRecord());
		}

		/// <summary>
		/// The plain source fields: every field not marked to transfer.
		/// </summary>
		public List<MatchField> B()
		{
			return items.FindAll(field => !field.IsPending());
		}

		/// <summary>
		/// The extra fields marked to transfer.
		/// </summary>
		public List<MatchField> a()
		{
			return items.FindAll(field => field.IsPending());
		}

		#endregion

		#region groups

		/// <summary>
		/// Gives the field the next group id after the highest one in use.
		/// </summary>
		public void AddToGroup(MatchField field)
		{
			int next = 0;
			foreach (MatchField other in items)
			{
				if (other != field && other.GroupId() >= next)
				{
					next = other.GroupId() + 1;
				}
			}
			field.SetGroupId(next);
		}

		public void RemoveFromGroup(MatchField field)
		{
			field.SetGroupId(MatchField.NoGroup);
		}

		#endregion

		#region mapping between sources

		/// <summary>
		/// Maps field (of this extra list) onto the primary field called outerName; an empty name
		/// unmaps it. A primary field takes one field of a list: while another field of this list
		/// is mapped to the same name, the earlier mapping stays and field is left as it is.
		/// </summary>
		public void MapMergeInFieldToOuterFieldName(MatchField field, string outerName)
		{
			if (field == null)
			{
				return;
			}
			if (!string.IsNullOrEmpty(outerName))
			{
				foreach (MatchField other in items)
				{
					if (other != field && SameName(other.Text, outerName))
					{
						return;
					}
				}
			}
			field.SetText(outerName);
		}

		public void MapField(MatchField field, string outerName)
		{
			MapMergeInFieldToOuterFieldName(field, outerName);
		}

		/// <summary>
		/// The field of this list mapped onto the primary field outerName, or null.
		/// </summary>
		public MatchField FindMappedField(string outerName)
		{
			MatchField found = null;
			if (!string.IsNullOrEmpty(outerName))
			{
				foreach (MatchField field in items)
				{
					if (SameName(field.Text, outerName))
					{
						found = field;
						break;
					}
				}
			}
			return found;
		}

		/// <summary>
		/// A user-added primary field that no extra source fills any more is mapped onto itself,
		/// the master list's own field of that name.
		/// </summary>
		public void ReMapInnerFieldToMasterField(MatchField field)
		{
			if (field != null)
			{
				field.SetText(field.Name);
			}
		}

		/// <summary>
		/// Editing the match definitions ends any strict lookups.
		/// </summary>
		public void DisableClearCriteriaStatus()
		{
			ThrowNotFoundExceptions = false;
		}

		/// <summary>
		/// True when every mapped field of this extra list names an existing field of primary and
		/// no primary field is taken by two fields.
		/// </summary>
		public bool TryMatchingFields(FieldCollection primary)
		{
			bool ok = true;
			List<string> taken = new List<string>();
			foreach (MatchField field in items)
			{
				string target = field.Text;
				if (string.IsNullOrEmpty(target))
				{
					continue;
				}
				if (primary.Find(target) == null)
				{
					ok = false;
					break;
				}
				string key = target.ToLowerInvariant();
				if (taken.Contains(key))
				{
					ok = false;
					break;
				}
				taken.Add(key);
			}
			return ok;
		}

		/// <summary>
		/// For each field of selectedFields, the position in this list of the field mapped onto
		/// it, or -1 when none is.
		/// </summary>
		public int[] GetOverlapIndices(FieldCollection selectedFields)
		{
			int[] indices = new int[selectedFields.RecordCount];
			for (int i = 0; i < indices.Length; i++)
			{
				MatchField mapped = FindMappedField(selectedFields[i].Name);
				indices[i] = mapped != null ? items.IndexOf(mapped) : -1;
			}
			return indices;
		}

		#endregion

		#region tables

		/// <summary>
		/// The field definitions (name and value type), as a source target keeps them.
		/// </summary>
		public DataTable byf()
		{
			DataTable table = new DataTable(typeof(FieldCollection).Name);
			table.Columns.Add(LayoutColumn.Name.ToString(), typeof(string));
			table.Columns.Add(LayoutColumn.ValueType.ToString(), typeof(string));
			foreach (MatchField field in items)
			{
				DataRow row = table.NewRow();
				row[0] = field.Name;
				row[1] = field.ValueType != null ? field.ValueType.FullName : UiText.Empty();
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// Rebuilds the list from a definition table written by byf. A null table leaves the list
		/// unchanged.
		/// </summary>
		public void A(DataTable table)
		{
			if (table == null)
			{
				return;
			}
			items.Clear();
			foreach (DataRow row in table.Rows)
			{
				MatchField field = new MatchField();
				field.Name = row[LayoutColumn.Name.ToString()] as string;
				string typeName = table.Columns.Contains(LayoutColumn.ValueType.ToString()) ? row[LayoutColumn.ValueType.ToString()] as string : null;
				if (!string.IsNullOrEmpty(typeName))
				{
					field.SetValueType(Type.GetType(typeName));
				}
				Add(field);
			}
		}

		/// <summary>
		/// The per-field settings, one row per field in list order.
		/// </summary>
		public DataTable ToDataTable()
		{
			DataTable table = new DataTable(typeof(MatchField).Name);
			table.Columns.Add(LayoutColumn.Name.ToString(), typeof(string));
			table.Columns.Add(LayoutColumn.Alias.ToString(), typeof(string));
			table.Columns.Add(LayoutColumn.Selected.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Pending.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Enabled.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Marked.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Confirmed.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.SortOrder.ToString(), typeof(int));
			table.Columns.Add(LayoutColumn.Prepared.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Final.ToString(), typeof(bool));
			table.Columns.Add(LayoutColumn.Checkpoint.ToString(), typeof(int));
			table.Columns.Add(LayoutColumn.GroupId.ToString(), typeof(int));
			table.Columns.Add(LayoutColumn.Text.ToString(), typeof(string));
			table.Columns.Add(LayoutColumn.Definitions.ToString(), typeof(string));
			foreach (MatchField field in items)
			{
				DataRow row = table.NewRow();
				row[LayoutColumn.Name.ToString()] = field.Name;
				row[LayoutColumn.Alias.ToString()] = field.Alias();
				row[LayoutColumn.Selected.ToString()] = field.IsSelected();
				row[LayoutColumn.Pending.ToString()] = field.IsPending();
				row[LayoutColumn.Enabled.ToString()] = field.IsEnabled();
				row[LayoutColumn.Marked.ToString()] = field.IsMarked();
				row[LayoutColumn.Confirmed.ToString()] = field.IsConfirmed();
				row[LayoutColumn.SortOrder.ToString()] = field.GetSortOrder();
				row[LayoutColumn.Prepared.ToString()] = field.IsPrepared();
				row[LayoutColumn.Final.ToString()] = field.IsFinal();
				row[LayoutColumn.Checkpoint.ToString()] = field.GetCheckpoint();
				row[LayoutColumn.GroupId.ToString()] = field.GroupId();
				row[LayoutColumn.Text.ToString()] = field.Text;
				row[LayoutColumn.Definitions.ToString()] = DefinitionsText(field);
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// Puts the settings of a layout table back on the fields of the same name. Fields the
		/// table does not name, and names no field has, are left alone. A null table changes
		/// nothing.
		/// </summary>
		public void ApplyLayout(DataTable table, FormatMapperTypeInfo specTypes)
		{
			if (table == null)
			{
				return;
			}
			foreach (DataRow row in table.Rows)
			{
				MatchField field = Find(row[LayoutColumn.Name.ToString()] as string);
				if (field == null)
				{
					continue;
				}
				field.SetAlias(GetString(row, LayoutColumn.Alias, field.Alias()));
				field.SetEnabled(GetBool(row, LayoutColumn.Enabled, field.IsEnabled()));
				field.SetSelected(GetBool(row, LayoutColumn.Selected, field.IsSelected()));
				field.SetPending(GetBool(row, LayoutColumn.Pending, field.IsPending()));
				field.SetSortOrder(GetInt(row, LayoutColumn.SortOrder, field.GetSortOrder()));
				field.SetGroupCheckpoint(GetInt(row, LayoutColumn.Checkpoint, field.GetCheckpoint()));
				field.SetText(GetString(row, LayoutColumn.Text, field.Text));
				// Marking needs the field's pending state, which is in place by now; confirmed and
				// final follow the mark, and prepared is written last as the stored value.
				field.SetMarked(GetBool(row, LayoutColumn.Marked, field.IsMarked()));
				field.SetConfirmed(GetBool(row, LayoutColumn.Confirmed, field.IsConfirmed()));
				field.SetFinal(GetBool(row, LayoutColumn.Final, field.IsFinal()));
				field.SetPrepared(GetBool(row, LayoutColumn.Prepared, field.IsPrepared()));
				ApplyDefinitions(field, GetString(row, LayoutColumn.Definitions, null));
				int groupId = GetInt(row, LayoutColumn.GroupId, field.GroupId());
				if (groupId != field.GroupId())
				{
					field.SetGroupId(groupId);
				}
			}
		}

		/// <summary>
		/// The field's match-definition records as text: the current index, then per definition
		/// checked, active, marked, locked, algorithm and order. A formatter that rebuilds its
		/// fields puts them back through ApplyLayout, so the definitions outlive the rebuild.
		/// </summary>
		private static string DefinitionsText(MatchField field)
		{
			int current = field.CurrentIndex();
			StringBuilder text = new StringBuilder(current.ToString(CultureInfo.InvariantCulture));
			for (int i = 0; i < field.RecordCount(); i++)
			{
				field.MoveToIndex(i);
				text.Append(i == 0 ? "|" : ";");
				text.Append(string.Join(",", new string[] { Flag(field.IsCurrentChecked()), Flag(field.IsCurrentActive()), Flag(field.IsCurrentFinal()), Flag(field.IsCurrentLocked()), ((int)field.Algo()).ToString(CultureInfo.InvariantCulture), field.GetOrder().ToString(CultureInfo.InvariantCulture) }));
			}
			field.MoveToIndex(current);
			return text.ToString();
		}

		private static string Flag(bool value)
		{
			return value ? "1" : "0";
		}

		private static void ApplyDefinitions(MatchField field, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			string[] parts = text.Split('|');
			string[] records = parts[1].Split(';');
			while (field.RecordCount() < records.Length)
			{
				field.AddRecord();
			}
			for (int i = 0; i < records.Length; i++)
			{
				string[] values = records[i].Split(',');
				field.MoveToIndex(i);
				field.SetCurrentChecked(values[0] == "1");
				field.SetCurrentValue(values[1] == "1");
				field.SetCurrentMarked(values[2] == "1");
				field.SetCurrentLocked(values[3] == "1");
				field.SetAlgo((MatchField.MatchAlgo)int.Parse(values[4], CultureInfo.InvariantCulture));
				field.SetCheckpoint(int.Parse(values[5], CultureInfo.InvariantCulture));
			}
			field.MoveToIndex(int.Parse(parts[0], CultureInfo.InvariantCulture));
		}

		public void FromTable(DataTable table, FormatMapperTypeInfo specTypes)
		{
			ApplyLayout(table, specTypes);
		}

		private static string GetString(DataRow row, LayoutColumn column, string fallback)
		{
			string name = column.ToString();
			return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? (string)row[name] : fallback;
		}

		private static bool GetBool(DataRow row, LayoutColumn column, bool fallback)
		{
			string name = column.ToString();
			return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? (bool)row[name] : fallback;
		}

		private static int GetInt(DataRow row, LayoutColumn column, int fallback)
		{
			string name = column.ToString();
			return row.Table.Columns.Contains(name) && row[name] != DBNull.Value ? (int)row[name] : fallback;
		}

		#endregion
	}
}
