namespace App.Core
{
	using System.Collections.Generic;
	using Matching;

	/// <summary>
	/// The cross-column (linked) fields of one page. Their values are matched against each other,
	/// the fuzzy ones apart from the others.
	/// </summary>
	public class T
	{
		private readonly List<ScoredField> fields = new List<ScoredField>();

		public void A(ScoredField field)
		{
			this.fields.Add(field);
		}

		public int A()
		{
			return this.fields.Count;
		}

		public int GetCount()
		{
			return this.fields.Count;
		}

		public ScoredField A(int index)
		{
			return this.fields[index];
		}

		/// <summary>
		/// Number of linked fields that are not fuzzy.
		/// </summary>
		public int a()
		{
			return this.Select(true).Count;
		}

		/// <summary>
		/// Number of fuzzy linked fields.
		/// </summary>
		public int B()
		{
			return this.Select(false).Count;
		}

		/// <summary>
		/// The index-th linked field that is not fuzzy (plain true) or that is fuzzy (plain false).
		/// </summary>
		public ScoredField A(int index, bool plain)
		{
			return this.Select(plain)[index];
		}

		private List<ScoredField> Select(bool plain)
		{
			List<ScoredField> list = new List<ScoredField>();
			for (int i = 0; i < this.fields.Count; i++)
			{
				if ((this.fields[i].D() == MatchField.MatchAlgo.Fuzzy) != plain)
				{
					list.Add(this.fields[i]);
				}
			}
			return list;
		}
	}
}
