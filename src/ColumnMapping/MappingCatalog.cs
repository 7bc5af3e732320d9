using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using App.Grid;

namespace ColumnMapping
{
	/// <summary>
	/// The per-project export choices of a matching job (ProjectDocument.Catalog; the options
	/// panel edits them): which records of a finished search are exported (ChoiceKind), the
	/// chosen algorithm (ModeKind) and, in ele, one include flag per source. Once a search has
	/// grouped its records (A(DuplicateFinder)), A() gives the row filter the export copies
	/// records through. Saved with the project as a one-row table.
	/// </summary>
	public class MappingCatalog
	{
		/// <summary>
		/// a: every record; B: unique records plus the master of each duplicate group; b: unique
		/// records only; C: the records of duplicate groups; c: the masters of duplicate groups.
		/// </summary>
		public enum ChoiceKind
		{
			a = 0,
			B = 1,
			b = 2,
			C = 3,
			c = 4
		}

		public enum ModeKind
		{
			A = 0,
			a = 1,
			B = 2
		}

		private enum CatalogColumn
		{
			Choice,
			Mode,
			Sources
		}

		// Ordinals of the search result table (DuplicateFinder.AddFixedColumns).
		private const int MasterColumn = 7;
		private const int ExcludedColumn = 8;

		private ChoiceKind choice = ChoiceKind.a;
		private ModeKind mode = ModeKind.A;
		private DuplicateFinder finder;

		/// <summary>
		/// One include flag per source, in source order.
		/// </summary>
		public bool[] ele = new bool[0];

		public MappingCatalog()
		{
		}

		public ChoiceKind B()
		{
			return choice;
		}

		public void A(ChoiceKind value)
		{
			choice = value;
		}

		public ModeKind a()
		{
			return mode;
		}

		public void A(ModeKind value)
		{
			mode = value;
		}

		/// <summary>
		/// The finished search whose groups the filter reads.
		/// </summary>
		public void A(DuplicateFinder value)
		{
			finder = value;
		}

		/// <summary>
		/// The export filter, or null while no search has grouped its records.
		/// </summary>
		public DuplicateFinder.RecordFilterHandler A()
		{
			DuplicateFinder.RecordFilterHandler filter = null;
			if (finder != null)
			{
				filter = new DuplicateFinder.RecordFilterHandler(Accepts);
			}
			return filter;
		}

		private bool Accepts(RecordRow row)
		{
			int source = row.GetRowIndex();
			if (source >= 0 && source < ele.Length && !ele[source])
			{
				return false;
			}
			// A record is in a duplicate group when the search gave it a result row that was not
			// excluded from its group.
			DataRow resultRow = row.GetDataRow();
			bool grouped = resultRow != null && !IsSet(resultRow, ExcludedColumn);
			bool master = grouped && IsSet(resultRow, MasterColumn);
			bool accepted;
			switch (choice)
			{
				case ChoiceKind.B:
					accepted = !grouped || master;
					break;
				case ChoiceKind.b:
					accepted = !grouped;
					break;
				case ChoiceKind.C:
					accepted = grouped;
					break;
				case ChoiceKind.c:
					accepted = master;
					break;
				default:
					accepted = true;
					break;
			}
			return accepted;
		}

		private static bool IsSet(DataRow row, int column)
		{
			return column < row.Table.Columns.Count && row[column] is bool && (bool)row[column];
		}

		public DataTable ToTable()
		{
			DataTable table = new DataTable(typeof(MappingCatalog).Name);
			table.Columns.Add(CatalogColumn.Choice.ToString(), typeof(int));
			table.Columns.Add(CatalogColumn.Mode.ToString(), typeof(int));
			table.Columns.Add(CatalogColumn.Sources.ToString(), typeof(string));
			StringBuilder sources = new StringBuilder();
			for (int i = 0; i < ele.Length; i++)
			{
				sources.Append(ele[i] ? '1' : '0');
			}
			DataRow row = table.NewRow();
			row[CatalogColumn.Choice.ToString()] = (int)choice;
			row[CatalogColumn.Mode.ToString()] = (int)mode;
			row[CatalogColumn.Sources.ToString()] = sources.ToString();
			table.Rows.Add(row);
			return table;
		}

		/// <summary>
		/// Takes the choices of a table written by ToTable; an empty table or a missing column
		/// keeps the current value.
		/// </summary>
		public void FromTable(DataTable table)
		{
			if (table == null || table.Rows.Count == 0)
			{
				return;
			}
			DataRow row = table.Rows[0];
			if (table.Columns.Contains(CatalogColumn.Choice.ToString()) && row[CatalogColumn.Choice.ToString()] != DBNull.Value)
			{
				choice = (ChoiceKind)Convert.ToInt32(row[CatalogColumn.Choice.ToString()]);
			}
			if (table.Columns.Contains(CatalogColumn.Mode.ToString()) && row[CatalogColumn.Mode.ToString()] != DBNull.Value)
			{
				mode = (ModeKind)Convert.ToInt32(row[CatalogColumn.Mode.ToString()]);
			}
			if (table.Columns.Contains(CatalogColumn.Sources.ToString()) && row[CatalogColumn.Sources.ToString()] != DBNull.Value)
			{
				string sources = (string)row[CatalogColumn.Sources.ToString()];
				ele = new bool[sources.Length];
				for (int i = 0; i < sources.Length; i++)
				{
					ele[i] = sources[i] == '1';
				}
			}
		}

		/// <summary>
		/// A scheduled job's stored choices replace the project's own.
		/// </summary>
		public void A(DataTable table)
		{
			FromTable(table);
		}
	}
}
