namespace App.Core
{
	using System.Collections.Generic;

	/// <summary>
	/// A list of indexes (pages, sources or rows) handed to a view.
	/// </summary>
	public class IndexList
	{
		private readonly List<int> indexes;

		public IndexList(List<int> indexes)
		{
			this.indexes = indexes;
		}

		public List<int> GetIndexes()
		{
			return this.indexes;
		}
	}
}
