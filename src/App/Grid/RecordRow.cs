namespace App.Grid
{
	using System;
	using App.Core;

	/// <summary>
	/// One loaded record: the trimmed values of the matched fields, one per field of the table.
	/// </summary>
	public class RecordRow : RecordBase
	{
		/// <summary>
		/// Which value of a field is read.
		/// </summary>
		public enum atq
		{
			A
		}

		private object[] values;

		public RecordRow(RecordSource source) : base(source)
		{
			this.values = new object[this.ColumnCount];
		}

		public override object this[int index]
		{
			get
			{
				return this.values[index];
			}
			set
			{
				this.values[index] = value;
			}
		}

		public void A(int index, object value)
		{
			this.values[index] = value;
		}

		public object A(int index, atq kind)
		{
			return this.values[index];
		}

		/// <summary>
		/// Copies the record at row sourceIndex of another table into this one: values, weights,
		/// numbers, flags and its duplicates row. With copyData its extra data moves along from row
		/// sourceIndex of the source table's primary data to row targetIndex of this table's.
		/// </summary>
		public void A(RecordRow source, int sourceIndex, int targetIndex, bool copyData)
		{
			for (int i = 0; i < this.ColumnCount && i < source.ColumnCount; i++)
			{
				this.values[i] = source.values[i];
				this.Weights[i] = source.Weights[i];
			}
			this.SetRowIndex(source.GetRowIndex());
			this.DisplayOrder = source.DisplayOrder;
			this.Priority = source.Priority;
			for (int j = 0; j < this.Flags.Count && j < source.Flags.Count; j++)
			{
				this.Flags[j] = source.Flags[j];
			}
			this.SetDataRow(source.GetDataRow());
			if (copyData)
			{
				for (int k = 0; k < source.Table.GetPrimaryData().ColumnCount; k++)
				{
					this.Table.GetPrimaryData().SetData(source.Table.GetPrimaryData().GetData(sourceIndex, k), targetIndex, k);
				}
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			this.values = null;
		}
	}
}
