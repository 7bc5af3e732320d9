namespace App.Editors
{
	using System.Collections.Generic;
	using App.Core;

	/// <summary>
	/// A field column of the duplicates table: its ordinal, its field, and the pages on which
	/// the field is matched (the header shows one marker for each).
	/// </summary>
	public class ColumnDetails
	{
		public readonly ScoredField Field;

		public readonly int Ordinal;

		public readonly IndexList Sources;

		public ColumnDetails(ScoredField field, int ordinal)
		{
			this.Field = field;
			this.Ordinal = ordinal;
			List<int> pages = new List<int>();
			int current = field.g();
			for (int i = 0; i < field.G(); i++)
			{
				field.a(i);
				if (field.H())
				{
					pages.Add(i);
				}
			}
			field.a(current);
			this.Sources = new IndexList(pages);
		}
	}
}
