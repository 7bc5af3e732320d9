namespace App.Core
{
	using System.Collections.Generic;
	using App.Grid;

	/// <summary>
	/// Per-run figures of a RecordSource: one entry per page holding the page's linked fields,
	/// the page in use, and the running token range.
	/// </summary>
	public class StatsBlock
	{
		public class Entry
		{
			public readonly T eco = new T();
		}

		public class Range
		{
			private int lower;

			private int upper;

			public int GetLower()
			{
				return this.lower;
			}

			public void SetLower(int value)
			{
				this.lower = value;
			}

			public int GetUpper()
			{
				return this.upper;
			}

			public void SetUpper(int value)
			{
				this.upper = value;
			}
		}

		private readonly DuplicateFinder finder;

		private readonly List<Entry> entries = new List<Entry>();

		private readonly Range range = new Range();

		private int current;

		public StatsBlock(DuplicateFinder finder)
		{
			this.finder = finder;
			this.entries.Add(new Entry());
		}

		/// <summary>
		/// Makes one empty entry per page of the records.
		/// </summary>
		public void A(RecordSource records)
		{
			this.entries.Clear();
			for (int i = 0; i < records.GetRowSpanOrDefault(); i++)
			{
				this.entries.Add(new Entry());
			}
			this.current = 0;
		}

		public int a()
		{
			return this.entries.Count;
		}

		public void a(int page)
		{
			this.current = page;
		}

		public Entry b()
		{
			return this.entries[this.current];
		}

		/// <summary>
		/// True when the current page has an active whole-value key field: then only key
		/// candidates are looked for.
		/// </summary>
		public bool B()
		{
			List<ScoredField> fields = this.finder.Pages.GetFields();
			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i].H() && fields[i].b())
				{
					return true;
				}
			}
			return false;
		}

		public Range GetRange()
		{
			return this.range;
		}
	}
}
