namespace App.Editors
{
	using App.Core;
	using App.Grid;

	/// <summary>
	/// The candidate set of one record while its partners are sought: the record and the linked
	/// fields of the page it is matched on.
	/// </summary>
	public class k
	{
		public readonly RecordRow Record;

		public readonly T Linked;

		public k(RecordRow record, T linked)
		{
			this.Record = record;
			this.Linked = linked;
		}
	}
}
