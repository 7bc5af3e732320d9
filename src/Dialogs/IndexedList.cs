/*
 * Groups ValuePairEntity objects by their group's Index. A dictionary serves lookup and a list
 * keeps insertion order. Entries that arrive for an index already present are merged into the
 * stored entity.
 */
namespace Dialogs
{
	using App.Grid;
	using System;
	using System.Collections.Generic;

	public class IndexedList
	{
		private Dictionary<int, ValuePairEntity> itemsByIndex = new Dictionary<int, ValuePairEntity>();

		private List<ValuePairEntity> items = new List<ValuePairEntity>();

		/// <summary>
		/// Returns the type's default value, rather than throwing, when nothing is stored under
		/// index.
		/// </summary>
		public ValuePairEntity this[int index]
		{
			get
			{
				ValuePairEntity result;
				this.itemsByIndex.TryGetValue(index, out result);
				return result;
			}
		}

		/// <summary>
		/// Counts distinct group indexes, since merged entities are never appended to the list.
		/// </summary>
		public int Count
		{
			get
			{
				return this.items.Count;
			}
		}

		/// <summary>
		/// For a repeated index, the passed entity is not kept; its items are copied by position
		/// into the stored one.
		/// </summary>
		public void Add(ValuePairEntity entity)
		{
			if (!this.itemsByIndex.ContainsKey(entity.Group.Index))
			{
				this.itemsByIndex.Add(entity.Group.Index, entity);
				this.items.Add(entity);
				return;
			}
			for (int i = 0; i < entity.Count; i++)
			{
				this.itemsByIndex[entity.Group.Index].Add(entity[i]);
			}
		}

		/// <summary>
		/// A new entity is built on every call but discarded when the index exists, so callers
		/// always get the stored instance.
		/// </summary>
		public ValuePairEntity GetOrAdd(RecordGroup group)
		{
			ValuePairEntity entity = new ValuePairEntity(group);
			if (!this.itemsByIndex.ContainsKey(group.Index))
			{
				this.itemsByIndex.Add(group.Index, entity);
				this.items.Add(entity);
			}
			else
			{
				entity = this.itemsByIndex[group.Index];
			}
			return entity;
		}

		public void Clear()
		{
			this.itemsByIndex.Clear();
			this.items.Clear();
		}
	}
}
