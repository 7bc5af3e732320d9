/*
 * Fills the first field of the set when it is null: it takes the first non-null value among the
 * remaining fields, or DBNull if all are null, and leaves a non-null first field unchanged; for
 * example null, null, "x", "y" sets it to "x".
 */
using System;
using System.Collections.Generic;
using App.Core;

namespace cymetix.Data.Format
{
	public class FillIfNullFields : CalculatedFieldFromManyWithoutCumulativeField
	{
		public const string TypeNameConstant = "Fill if null";

		public FillIfNullFields(List<string> fieldNames)
			: base(fieldNames)
		{
		}

		public override string TypeName()
		{
			return TypeNameConstant;
		}

		protected override void applyFieldsLogic()
		{
			if (substitutionFieldList.Count > 0)
			{
				object newValue = DBNull.Value;

				SubstitutionField field = substitutionFieldList[0];
				if (CellComparer.isNull(field.Value))
				{
					for (int i = 1; i < substitutionFieldList.Count; i++)
					{
						SubstitutionField valueField = substitutionFieldList[i];
						if (!CellComparer.isNull(valueField.Value))
						{
							newValue = valueField.Value;
							break;
						}
					}
					field.SetValue(newValue);
				}
			}
		}
	}
}
