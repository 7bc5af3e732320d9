/*
 * Moves non-empty values toward the front of the substitution list, so the empty ones end up at
 * the back while the values keep their order.
 */
using System;
using System.Collections.Generic;

namespace cymetix.Data.Format
{
    public class ShiftedFields : CalculatedFieldFromManyWithoutCumulativeField
    {
        public const string TypeNameConstant = "Shifted";


        public ShiftedFields(List<string> fieldNames)
            : base(fieldNames)
        {
        }


        public override string TypeName()
        {
            return TypeNameConstant;
        }


        /// <summary>
        /// Walks the positions in order, and each empty one takes the next non-empty value after
        /// it. Example: [empty, A, empty, B] becomes [A, empty, empty, B] at i=0, then [A, B,
        /// empty, empty] at i=1.
        /// </summary>
        protected override void applyFieldsLogic()
        {
            for (int i = 0; i < substitutionFieldList.Count; i++)
            {
                SubstitutionField subField = substitutionFieldList[i];
                if (global::App.Core.CellComparer.IsDBNullOrEmptyString(subField.Value))
                {
                    moveFirstNotNullFieldToPosition(i);
                }
            }
        }


        private void moveFirstNotNullFieldToPosition(int position)
        {
            SubstitutionField fieldToSet = substitutionFieldList[position];
            for (int i = position + 1; i < substitutionFieldList.Count; i++)
            {
                SubstitutionField currentField = substitutionFieldList[i];
                if (!global::App.Core.CellComparer.IsDBNullOrEmptyString(currentField.Value))
                {
                    fieldToSet.SetValue(currentField.Value);
                    // The vacated field gets an empty string if the moved value was a string, and
                    // DBNull otherwise.
                    if (currentField.Value is string)
                    {
                        currentField.SetValue(String.Empty);
                    }
                    else
                    {
                        currentField.SetValue(DBNull.Value);
                    }
                    break;
                }
            }
        }
    }
}
