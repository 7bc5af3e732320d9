using System;
using System.Collections.Generic;
using System.Data;
using App.Editors;
using cymetix.Data.Format;

namespace Matching
{
	/// <summary>
	/// A list of cleaning rules (CleanerRule), one grid row each: the project's own list (the
	/// "Clean All" rule every field rule inherits from) and each source's per-field list. Saved
	/// with the project as a table of the same columns the grid shows.
	/// </summary>
	public class FieldMapper : ITableData
	{
		/// <summary>
		/// The grid columns, in grid order; also the column names of the saved table.
		/// Column0 name, Column1 hidden, Column2 upper case, Column3 lower case, Column4
		/// capitalized, Column5 digits dropped, Column6 trimmed, Column7 use default, Column8 default
		/// value, Column9 prefix, Column10 suffix, Column11 contains, Column12 inherit settings,
		/// Column13 starts with, Column14 ends with, Column15 truncated, Column16 caption,
		/// Column17 label, Column18 active.
		/// </summary>
		public enum Column
		{
			Column0, Column1, Column2, Column3, Column4, Column5, Column6, Column7, Column8, Column9,
			Column10, Column11, Column12, Column13, Column14, Column15, Column16, Column17, Column18
		}

		/// <summary>
		/// One grid row as the field panels read it.
		/// </summary>
		public class RuleRecord
		{
			private readonly CleanerRule rule;

			public RuleRecord(CleanerRule rule)
			{
				this.rule = rule;
			}

			public string FieldName
			{
				get { return rule.GetName(); }
			}

			public bool IsSelected
			{
				get { return rule.GetActive(); }
			}

			public string LabelInfo
			{
				get { return rule.GetLabel(); }
				set { rule.SetLabel(value); }
			}
		}

		private readonly ProjectDocument project;
		private readonly List<CleanerRule> rules = new List<CleanerRule>();
		private bool isEditable;

		public FieldMapper(ProjectDocument project)
		{
			this.project = project;
		}

		public bool IsEditable
		{
			get { return isEditable; }
			set { isEditable = value; }
		}

		public int FieldCount
		{
			get { return rules.Count; }
		}

		public void AddRule(CleanerRule rule)
		{
			rules.Add(rule);
		}

		public void A(CleanerRule rule)
		{
			AddRule(rule);
		}

		public CleanerRule GetRule(int index)
		{
			return rules[index];
		}

		/// <summary>
		/// The rule of that field name, or null.
		/// </summary>
		public CleanerRule GetRule(string name)
		{
			return FindRule(name);
		}

		public CleanerRule FindRule(string name)
		{
			CleanerRule found = null;
			foreach (CleanerRule rule in rules)
			{
				if (rule.GetName() == name || rule.GetMappedName() == name)
				{
					found = rule;
					break;
				}
			}
			return found;
		}

		public int b()
		{
			return rules.Count;
		}

		public CleanerRule A(int index)
		{
			return GetRule(index);
		}

		public CleanerRule A(string name)
		{
			return FindRule(name);
		}

		public RuleRecord GetDataRecordField(int index)
		{
			return new RuleRecord(rules[index]);
		}

		/// <summary>
		/// A row is highlighted when it is the focused row, or when both it and the focused row
		/// take their settings from the shared parent rule; out-of-range rows give false.
		/// </summary>
		public bool IsRowActive(int testRowIndex, int focusedRowIndex)
		{
			bool active = false;
			if (focusedRowIndex >= 0 && focusedRowIndex < rules.Count && testRowIndex >= 0 && testRowIndex < rules.Count)
			{
				active = testRowIndex == focusedRowIndex
					|| (rules[testRowIndex].GetInheritSettings() && rules[focusedRowIndex].GetInheritSettings());
			}
			return active;
		}

		public void ClearMapper()
		{
			rules.Clear();
		}

		#region ITableData

		public int RecordCount
		{
			get { return rules.Count; }
		}

		public int ColumnCount
		{
			get { return Enum.GetValues(typeof(Column)).Length; }
		}

		public string GetColumnName(int column)
		{
			return ((Column)column).ToString();
		}

		public object GetData(int row, int column)
		{
			object value = null;
			if (row >= 0 && row < rules.Count)
			{
				value = Read(rules[row], (Column)column);
			}
			return value;
		}

		/// <summary>
		/// Edits are taken only while the list is editable; the name column is never edited.
		/// </summary>
		public void SetData(object value, int row, int column)
		{
			if (IsEditable && row >= 0 && row < rules.Count && (Column)column != Column.Column0 && value != null && value != DBNull.Value)
			{
				Write(rules[row], (Column)column, value);
				if (project != null)
				{
					project.IsSaved = false;
				}
			}
		}

		#endregion

		private static Type TypeOf(Column column)
		{
			switch (column)
			{
				case Column.Column0:
				case Column.Column8:
				case Column.Column9:
				case Column.Column10:
				case Column.Column16:
				case Column.Column17:
					return typeof(string);
				default:
					return typeof(bool);
			}
		}

		private static object Read(CleanerRule rule, Column column)
		{
			switch (column)
			{
				case Column.Column0: return rule.GetName();
				case Column.Column1: return rule.GetHidden();
				case Column.Column2: return rule.GetUppercase();
				case Column.Column3: return rule.GetLowercase();
				case Column.Column4: return rule.GetCapitalized();
				case Column.Column5: return rule.GetDigits();
				case Column.Column6: return rule.GetTrimmed();
				case Column.Column7: return rule.GetUseDefaultValue();
				case Column.Column8: return rule.GetDefaultValue();
				case Column.Column9: return rule.GetPrefix();
				case Column.Column10: return rule.GetSuffix();
				case Column.Column11: return rule.GetContains();
				case Column.Column12: return rule.GetInheritSettings();
				case Column.Column13: return rule.GetStartsWith();
				case Column.Column14: return rule.GetEndsWith();
				case Column.Column15: return rule.GetTruncated();
				case Column.Column16: return rule.GetCaption();
				case Column.Column17: return rule.GetLabel();
				default: return rule.GetActive();
			}
		}

		private static void Write(CleanerRule rule, Column column, object value)
		{
			switch (column)
			{
				case Column.Column0: rule.SetName((string)value); break;
				case Column.Column1: rule.SetHidden((bool)value); break;
				case Column.Column2: rule.SetUppercase((bool)value); break;
				case Column.Column3: rule.SetLowercase((bool)value); break;
				case Column.Column4: rule.SetCapitalized((bool)value); break;
				case Column.Column5: rule.SetDigits((bool)value); break;
				case Column.Column6: rule.SetTrimmed((bool)value); break;
				case Column.Column7: rule.SetUseDefaultValue((bool)value); break;
				case Column.Column8: rule.SetDefaultValue((string)value); break;
				case Column.Column9: rule.SetPrefix((string)value); break;
				case Column.Column10: rule.SetSuffix((string)value); break;
				case Column.Column11: rule.SetContains((bool)value); break;
				case Column.Column12: rule.SetInheritSettings((bool)value); break;
				case Column.Column13: rule.SetStartsWith((bool)value); break;
				case Column.Column14: rule.SetEndsWith((bool)value); break;
				case Column.Column15: rule.SetTruncated((bool)value); break;
				case Column.Column16: rule.SetCaption((string)value); break;
				case Column.Column17: rule.SetLabel((string)value); break;
				default: rule.SetActive((bool)value); break;
			}
		}

		public DataTable ToTable()
		{
			DataTable table = new DataTable(typeof(FieldMapper).Name);
			foreach (Column column in Enum.GetValues(typeof(Column)))
			{
				table.Columns.Add(column.ToString(), TypeOf(column));
			}
			foreach (CleanerRule rule in rules)
			{
				DataRow row = table.NewRow();
				foreach (Column column in Enum.GetValues(typeof(Column)))
				{
					object value = Read(rule, column);
					row[column.ToString()] = value != null ? value : DBNull.Value;
				}
				table.Rows.Add(row);
			}
			return table;
		}

		/// <summary>
		/// Puts saved settings back on the rules of the same names, adding a rule for each name
		/// the list lacks. Existing rule objects stay, so field rules keep their parent rule.
		/// Inheriting is set last, so the saved values land on the rule itself.
		/// </summary>
		public void FromTable(DataTable table)
		{
			if (table == null)
			{
				return;
			}
			foreach (DataRow row in table.Rows)
			{
				string name = row[Column.Column0.ToString()] as string;
				CleanerRule rule = FindRule(name);
				if (rule == null)
				{
					rule = new CleanerRule();
					rule.SetName(name);
					AddRule(rule);
				}
				bool inherit = rule.GetInheritSettings();
				rule.SetInheritSettings(false);
				foreach (Column column in Enum.GetValues(typeof(Column)))
				{
					string columnName = column.ToString();
					if (column == Column.Column0 || !table.Columns.Contains(columnName) || row[columnName] == DBNull.Value)
					{
						continue;
					}
					if (column == Column.Column12)
					{
						inherit = (bool)row[columnName];
						continue;
					}
					Write(rule, column, row[columnName]);
				}
				rule.SetInheritSettings(inherit);
			}
		}
	}
}
