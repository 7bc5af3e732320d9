namespace App.Core
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Column descriptor of a DataCache: its name and how often each value type was stored in it.
	/// </summary>
	public class t
	{
		public readonly string dgn;

		private readonly Dictionary<Type, int> types = new Dictionary<Type, int>();

		public t(string name)
		{
			this.dgn = name;
		}

		public Dictionary<Type, int> a()
		{
			return this.types;
		}

		public void A(Type type)
		{
			int count;
			this.types.TryGetValue(type, out count);
			this.types[type] = count + 1;
		}

		/// <summary>
		/// The column type: the one value type seen, leaving out empty cells. No values, or values
		/// of several types, make a text column.
		/// </summary>
		public Type A()
		{
			Type result = null;
			foreach (KeyValuePair<Type, int> current in this.types)
			{
				if (current.Key != typeof(DBNull))
				{
					if (result != null && result != current.Key)
					{
						return typeof(string);
					}
					result = current.Key;
				}
			}
			return result ?? typeof(string);
		}

		/// <summary>
		/// Converts a stored cell to the column type; only a text column changes values.
		/// </summary>
		public object A(object value)
		{
			if (value != null && value != DBNull.Value && !(value is string) && this.A() == typeof(string))
			{
				return value.ToString();
			}
			return value;
		}
	}
}
