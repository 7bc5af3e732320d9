using System.Collections.Generic;
using Matching;

namespace App.Core
{
	/// <summary>
	/// The match settings of a cleaner, one FieldValue per field in field order.
	/// </summary>
	public class MatchSettingList
	{
		private readonly List<FieldValue> values = new List<FieldValue>();

		public MatchSettingList(IDataCleaner cleaner)
		{
			for (int i = 0; i < cleaner.ColumnCount; i++)
			{
				values.Add(new FieldValue(cleaner, i));
			}
		}

		public int Count
		{
			get { return values.Count; }
		}

		public FieldValue ValueAt(int index)
		{
			return values[index];
		}

		/// <summary>
		/// The position of the field of that name, or -1.
		/// </summary>
		public int IndexOf(string name)
		{
			for (int i = 0; i < values.Count; i++)
			{
				if (values[i].Name == name)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The setting of the field of that name, or null.
		/// </summary>
		public FieldValue Find(string name)
		{
			int index = IndexOf(name);
			return index >= 0 ? values[index] : null;
		}
	}
}
