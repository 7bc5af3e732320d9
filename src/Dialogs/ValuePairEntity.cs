namespace Dialogs
{
	using App.Editors;
	using App.Grid;
	using System.Collections.Generic;

	/// <summary>
	/// The parse result of one group: the group and the match nodes found for it, in the order
	/// they were added.
	/// </summary>
	public class ValuePairEntity
	{
		public readonly RecordGroup Group;

		private readonly List<IndexNode> items = new List<IndexNode>();

		public ValuePairEntity(RecordGroup group)
		{
			this.Group = group;
		}

		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		public IndexNode this[int index]
		{
			get
			{
				return this.items[index];
			}
		}

		public void Add(IndexNode item)
		{
			this.items.Add(item);
		}
	}
}
