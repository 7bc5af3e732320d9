using System;
using System.Collections.Generic;
using Matching;

namespace App.Core
{
	/// <summary>
	/// The match setting of one field of a source's cleaned rows: the field's distinct values
	/// checked against the two mapping sets of the mapping panel. A value the primary set knows is
	/// a match and is not listed; a value the secondary set maps is listed in the detail
	/// (correction) records with its correction; any other value is listed in the primary
	/// (absence) records. Each record keeps the indexes of the rows holding its value. The records
	/// are made by Compute (the cleaner's Select) and dropped when the setting is disabled.
	/// </summary>
	public class FieldValue
	{
		/// <summary>
		/// The records of one kind: one row per distinct value, GetItem gives the value's rows.
		/// </summary>
		public class ValueTable : ITableData
		{
			/// <summary>
			/// The detail records have Value, Correction, Count; the primary records Value, Count.
			/// </summary>
			public enum Column
			{
				Value,
				Correction,
				Count
			}

			private readonly FieldValue owner;
			private readonly bool withCorrection;
			private readonly List<string> values = new List<string>();
			private readonly List<IndexList> rows = new List<IndexList>();
			private readonly List<string> corrections = new List<string>();
			private bool isEditable;

			public ValueTable(FieldValue owner, bool withCorrection)
			{
				this.owner = owner;
				this.withCorrection = withCorrection;
			}

			internal void Clear()
			{
				values.Clear();
				rows.Clear();
				corrections.Clear();
			}

			internal void Add(string value, List<int> valueRows, string correction)
			{
				values.Add(value);
				rows.Add(new IndexList(valueRows));
				corrections.Add(correction);
			}

			/// <summary>
			/// The rows of the cleaned data holding the value of the record.
			/// </summary>
			public IndexList GetItem(int index)
			{
				return rows[index];
			}

			public bool IsEditable
			{
				get { return isEditable; }
				set { isEditable = value; }
			}

			private Column KindOf(int column)
			{
				return withCorrection || column == 0 ? (Column)column : Column.Count;
			}

			public object GetData(int row, int column)
			{
				switch (KindOf(column))
				{
					case Column.Value:
						return values[row];
					case Column.Count:
						return rows[row].GetIndexes().Count;
					default:
						return corrections[row];
				}
			}

			/// <summary>
			/// Only the correction of a detail record is edited, and only while editable; the new
			/// correction goes into the secondary mapping set too.
			/// </summary>
			public void SetData(object value, int row, int column)
			{
				if (isEditable && KindOf(column) == Column.Correction)
				{
					string text = value == null || value == DBNull.Value ? string.Empty : value.ToString();
					corrections[row] = text;
					if (owner.SecondaryMapping != null)
					{
						owner.SecondaryMapping.Set(values[row], text);
					}
				}
			}

			public int RecordCount
			{
				get { return values.Count; }
			}

			public int ColumnCount
			{
				get { return withCorrection ? 3 : 2; }
			}

			public string GetColumnName(int column)
			{
				return KindOf(column).ToString();
			}
		}

		private readonly IDataCleaner cleaner;
		private readonly int column;
		private readonly ValueTable primaryRecords;
		private readonly ValueTable secondaryRecords;
		private MappingSet primaryMapping;
		private MappingSet secondaryMapping;
		private bool enabled;

		public FieldValue(IDataCleaner cleaner, int column)
		{
			this.cleaner = cleaner;
			this.column = column;
			primaryRecords = new ValueTable(this, false);
			secondaryRecords = new ValueTable(this, true);
		}

		/// <summary>
		/// The name of the field (the cleaner's column name).
		/// </summary>
		public string Name
		{
			get { return cleaner.GetColumnName(column); }
		}

		/// <summary>
		/// Disabling drops the records made so far.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set
			{
				enabled = value;
				if (!enabled)
				{
					primaryRecords.Clear();
					secondaryRecords.Clear();
				}
			}
		}

		public MappingSet PrimaryMapping
		{
			get { return primaryMapping; }
			set { primaryMapping = value; }
		}

		public MappingSet SecondaryMapping
		{
			get { return secondaryMapping; }
			set { secondaryMapping = value; }
		}

		public ValueTable PrimaryRecords
		{
			get { return primaryRecords; }
		}

		public ValueTable SecondaryRecords
		{
			get { return secondaryRecords; }
		}

		public ValueTable GetPrimary()
		{
			return primaryRecords;
		}

		public ValueTable GetDetail()
		{
			return secondaryRecords;
		}

		/// <summary>
		/// Lets the corrections of the detail records be edited.
		/// </summary>
		public void SetEditable(bool value)
		{
			secondaryRecords.IsEditable = value;
		}

		/// <summary>
		/// Reads the field's cleaned values and sorts each distinct value into the records, in the
		/// order the values first appear. Empty values are not listed.
		/// </summary>
		public void Compute()
		{
			primaryRecords.Clear();
			secondaryRecords.Clear();
			List<string> order = new List<string>();
			Dictionary<string, List<int>> rowsByValue = new Dictionary<string, List<int>>();
			for (int row = 0; row < cleaner.RecordCount; row++)
			{
				object data = cleaner.GetData(row, column);
				string text = data == null || data == DBNull.Value ? string.Empty : data.ToString().Trim();
				if (text.Length == 0)
				{
					continue;
				}
				List<int> valueRows;
				if (!rowsByValue.TryGetValue(text, out valueRows))
				{
					valueRows = new List<int>();
					rowsByValue.Add(text, valueRows);
					order.Add(text);
				}
				valueRows.Add(row);
			}
			foreach (string text in order)
			{
				if (primaryMapping != null && primaryMapping.Contains(text))
				{
					continue;
				}
				string correction = secondaryMapping != null ? secondaryMapping.Lookup(text) : null;
				if (correction != null)
				{
					secondaryRecords.Add(text, rowsByValue[text], correction);
				}
				else
				{
					primaryRecords.Add(text, rowsByValue[text], null);
				}
			}
		}
	}
}
