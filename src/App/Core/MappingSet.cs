using System;
using System.Collections.Generic;
using Matching;

namespace App.Core
{
	/// <summary>
	/// A list of value mappings, one grid row each: a field value (Key) and the value it stands for
	/// (Value). The mapping panel's primary set lists the values taken as known (a value found
	/// there is a match); its secondary set lists corrections (a value found there is to be
	/// replaced by its Value). Keys are compared trimmed and without regard to case.
	/// </summary>
	public class MappingSet : ITableData
	{
		public enum Column
		{
			Key,
			Value
		}

		private readonly List<string[]> entries = new List<string[]>();

		private static string Normalize(string key)
		{
			return key == null ? string.Empty : key.Trim().ToLower();
		}

		private int Find(string key)
		{
			string wanted = Normalize(key);
			for (int i = 0; i < entries.Count; i++)
			{
				if (Normalize(entries[i][(int)Column.Key]) == wanted)
				{
					return i;
				}
			}
			return -1;
		}

		public bool Contains(string key)
		{
			return Find(key) >= 0;
		}

		/// <summary>
		/// The value the key is mapped to, or null when the key is not in the set.
		/// </summary>
		public string Lookup(string key)
		{
			int index = Find(key);
			return index >= 0 ? entries[index][(int)Column.Value] : null;
		}

		/// <summary>
		/// Maps the key to the value, adding the key when it is new.
		/// </summary>
		public void Set(string key, string value)
		{
			int index = Find(key);
			if (index < 0)
			{
				Add(key, value);
			}
			else
			{
				entries[index][(int)Column.Value] = value;
			}
		}

		public void Add(string key, string value)
		{
			entries.Add(new string[] { key, value });
		}

		public void RemoveAt(int index)
		{
			entries.RemoveAt(index);
		}

		#region ITableData

		public object GetData(int row, int column)
		{
			return entries[row][column];
		}

		public void SetData(object value, int row, int column)
		{
			entries[row][column] = value == null || value == DBNull.Value ? string.Empty : value.ToString();
		}

		public int RecordCount
		{
			get { return entries.Count; }
		}

		public int ColumnCount
		{
			get { return Enum.GetValues(typeof(Column)).Length; }
		}

		public string GetColumnName(int column)
		{
			return ((Column)column).ToString();
		}

		#endregion
	}
}
