namespace App.Core
{
	using System;
	using App.Index;
	using Dialogs;
	using Matching;

	/// <summary>
	/// A matched field of a RecordSource. It reads its per-page match settings from the MatchField
	/// (one page per match definition of the field) and holds the token index of the field.
	/// </summary>
	public class ScoredField
	{
		/// <summary>
		/// Longest trimmed value seen in this field.
		/// </summary>
		public int dks;

		private readonly RecordSource table;

		private readonly MatchField field;

		private int ordinal;

		private bool enabled = true;

		private MultiLevelIndex index;

		private GeometricScale scale;

		public ScoredField(RecordSource table, MatchField field)
		{
			this.table = table;
			this.field = field;
		}

		public string A()
		{
			return this.field.Name;
		}

		/// <summary>
		/// Set by the finder from CheckAllFields: only then do key fields take part in the
		/// grouping hashes.
		/// </summary>
		public void A(bool value)
		{
			this.enabled = value;
		}

		public void A(int value)
		{
			this.ordinal = value;
		}

		/// <summary>
		/// The column of this field in the records.
		/// </summary>
		public int a()
		{
			return this.ordinal;
		}

		public void A(MultiLevelIndex value)
		{
			this.index = value;
		}

		public MultiLevelIndex F()
		{
			return this.index;
		}

		public void A(GeometricScale value)
		{
			this.scale = value;
		}

		/// <summary>
		/// The field's own numeric scale when it has its own level, otherwise the one the table
		/// shares.
		/// </summary>
		public GeometricScale f()
		{
			if (this.E() && this.scale != null)
			{
				return this.scale;
			}
			return this.table.GetLookupKey();
		}

		public int g()
		{
			return this.field.CurrentIndex();
		}

		/// <summary>
		/// Moves the field and its index to one page.
		/// </summary>
		public void a(int page)
		{
			this.field.MoveToIndex(page);
			if (this.index != null)
			{
				this.index.SetLevel(this.field.CurrentIndex());
			}
		}

		public int G()
		{
			return this.field.RecordCount();
		}

		/// <summary>
		/// Back to the first page.
		/// </summary>
		public void h()
		{
			this.field.ResetIndex();
			if (this.index != null)
			{
				this.index.ResetLevels();
			}
		}

		/// <summary>
		/// On to the next page; false on the last page, where the field stays.
		/// </summary>
		public bool I()
		{
			bool moved = this.field.MoveNext();
			if (moved && this.index != null)
			{
				this.index.NextLevel();
			}
			return moved;
		}

		/// <summary>
		/// The field is matched on this page.
		/// </summary>
		public bool H()
		{
			return this.field.IsCurrentChecked();
		}

		public MatchField.MatchAlgo D()
		{
			return this.field.Algo();
		}

		/// <summary>
		/// The field's own level on this page (0 when it has none).
		/// </summary>
		public float d()
		{
			return this.field.Score();
		}

		public bool E()
		{
			return this.field.IsAlgoSet();
		}

		/// <summary>
		/// Whole-value (exact) key on this page.
		/// </summary>
		public bool b()
		{
			return this.field.IsCurrentMarked();
		}

		/// <summary>
		/// Cross-column field on this page.
		/// </summary>
		public bool c()
		{
			return this.field.IsCurrentFinal();
		}

		/// <summary>
		/// Acronym option on this page.
		/// </summary>
		public bool e()
		{
			return this.field.IsCurrentLocked();
		}

		public bool IsIncluded()
		{
			return this.enabled;
		}

		/// <summary>
		/// A primary-key field groups the records by its value.
		/// </summary>
		public bool IsMapped()
		{
			return this.field.IsSelected();
		}

		public bool IsLookup()
		{
			return this.c();
		}

		public bool HasValues()
		{
			return this.field.IsSelected();
		}
	}
}
