namespace Analysis
{
	using App.Core;

	/// <summary>
	/// The score of one record against another: a score per field, and the total, weighted by
	/// the length of the record's values.
	/// </summary>
	public class MatchResult
	{
		private readonly RecordBase record;

		private readonly bool checkAll;

		private readonly float[] scores;

		private bool rejected;

		public MatchResult(RecordBase record, bool checkAll)
		{
			this.record = record;
			this.checkAll = checkAll;
			this.scores = new float[record.ColumnCount];
		}

		public float A(int field)
		{
			return this.scores[field];
		}

		public void A(int field, float score)
		{
			this.scores[field] = score;
		}

		/// <summary>
		/// A field below its own level rejects the pair.
		/// </summary>
		public void A(bool value)
		{
			this.rejected = value;
		}

		/// <summary>
		/// Field scores of the fields matched on the current page, averaged with the value lengths
		/// as weights. With checkAll an empty field still counts (weight 1, score 0); without it,
		/// empty fields are left out. A rejected pair scores 0.
		/// </summary>
		public float a()
		{
			if (this.rejected)
			{
				return 0f;
			}
			float total = 0f;
			float weights = 0f;
			for (int i = 0; i < this.scores.Length; i++)
			{
				if (this.record.Table.GetFields()[i].H())
				{
					float weight = this.record.Weights[i];
					if (weight == 0f && this.checkAll)
					{
						weight = 1f;
					}
					total += this.scores[i] * weight;
					weights += weight;
				}
			}
			if (weights == 0f)
			{
				return 0f;
			}
			return total / weights;
		}
	}
}
