namespace App.Editors
{
	using System.Collections.Generic;

	/// <summary>
	/// Tracks which column of the duplicates table belongs to which matched field.
	/// </summary>
	public class l
	{
		private readonly List<ColumnDetails> details = new List<ColumnDetails>();

		public void a()
		{
			this.details.Clear();
		}

		public void A(ColumnDetails item)
		{
			this.details.Add(item);
		}

		/// <summary>
		/// The details of the field shown in a column, or null for any other column.
		/// </summary>
		public ColumnDetails GetDetails(int column)
		{
			for (int i = 0; i < this.details.Count; i++)
			{
				if (this.details[i].Ordinal == column)
				{
					return this.details[i];
				}
			}
			return null;
		}
	}
}
