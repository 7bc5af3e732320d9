namespace Analysis
{
	using System.Collections.Generic;
	using App.Core;

	/// <summary>
	/// The records that share one token with a record: the hits of that token in a field's index,
	/// and the kind of token it is.
	/// </summary>
	public class FieldValues
	{
		/// <summary>
		/// A: a token of an ordinary field; a: a token of a linked (cross-column) field; B: the
		/// whole value of a key field.
		/// </summary>
		public enum a
		{
			A,
			a,
			B
		}

		public readonly RecordBase Record;

		public readonly ScoredField Field;

		public readonly int Length;

		public readonly List<int> ctz;

		public readonly FieldValues.a ctw;

		public FieldValues(RecordBase record, ScoredField field, int length, List<int> hits, FieldValues.a kind)
		{
			this.Record = record;
			this.Field = field;
			this.Length = length;
			this.ctz = hits;
			this.ctw = kind;
		}
	}
}
