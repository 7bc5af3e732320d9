/*
 * Shows a list of FieldFormatSet items as a one-column, read-only grid listing each set's field
 * names, and applies every set to a matcher in order.
 */
using Matching;

namespace App.Editors
{
	public class SpecGridModel : SessionContext, ITableData
	{
		public override FieldFormatSet this[int index]
		{
			get
			{
				return this.items[index];
			}
		}

		/// <summary>
		/// From index GetFirstFieldLevel on, validation is reset before each set is configured;
		/// with level 2, sets 0 and 1 are configured without a reset.
		/// </summary>
		public void Populate(FieldMatcher matcher)
		{
			matcher.TrimFieldsFrom(this.Count());
			for (int i = 0; i < this.Count(); i++)
			{
				if (i > matcher.GetFirstFieldLevel - 1)
				{
					matcher.ResetFieldValidation();
					matcher.AllFieldsValid();
				}
				this[i].Configure(matcher);
			}
			matcher.ClearFieldFlags();
		}

		public object GetData(int row, int column)
		{
			return this.items[row].ListFieldNames();
		}

		public void SetData(object value, int row, int column)
		{
		}

		public int RecordCount
		{
			get
			{
				return this.items.Count;
			}
		}

		public int ColumnCount
		{
			get
			{
				return 1;
			}
		}

		public string GetColumnName(int column)
		{
			return UiText.SpecColumnTitle();
		}
	}
}
