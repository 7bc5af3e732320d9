using System.Collections.Generic;
using System.Data;
using App.Index;

namespace Matching
{
	/// <summary>
	/// The field names of a source as stored with the project, so a source whose columns have
	/// changed since the project was saved can be told apart (ProjectDocument.ValidateFieldCounts).
	/// </summary>
	public class SourceLayout
	{
		private readonly List<string> names = new List<string>();

		public int FieldCount
		{
			get { return names.Count; }
		}

		/// <summary>
		/// Takes the current field names of the source.
		/// </summary>
		public void Capture(FieldCollection fields)
		{
			names.Clear();
			for (int i = 0; i < fields.RecordCount; i++)
			{
				names.Add(fields[i].Name);
			}
		}

		public DataTable ToTable()
		{
			DataTable table = new DataTable(typeof(SourceLayout).Name);
			table.Columns.Add(typeof(FieldCollection).Name, typeof(string));
			foreach (string name in names)
			{
				table.Rows.Add(name);
			}
			return table;
		}

		/// <summary>
		/// Replaces the names with those of a table written by ToTable; null changes nothing.
		/// </summary>
		public void LoadFromTable(DataTable table)
		{
			if (table == null)
			{
				return;
			}
			names.Clear();
			foreach (DataRow row in table.Rows)
			{
				names.Add(row[0] as string);
			}
		}
	}
}
