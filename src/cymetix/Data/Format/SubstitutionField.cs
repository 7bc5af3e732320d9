/*
 * Holds one value of a calculated field built from several fields. Reading it through
 * getFormattedValue first asks the parent list to process that row and column, then returns
 * whatever was last set with SetValue, for example by ShiftedFields when it moves values.
 */
namespace cymetix.Data.Format
{
    public class SubstitutionField : CommonField
    {
        private readonly Matching.MatchField originalField;
        private readonly CalculatedFieldFromManyWithoutCumulativeField parentList;
        private object value;

        public SubstitutionField(CalculatedFieldFromManyWithoutCumulativeField parentList, Matching.MatchField originalField)
        {
            this.parentList = parentList;
            this.originalField = originalField;
        }

        public object Value
        {
            get
            {
                return this.value;
            }
        }

        public void SetValue(object value)
        {
            this.value = value;
        }

        protected override object getFormattedValue(int rowIndex, int colIndex)
        {
            parentList.ProcessRow(rowIndex, colIndex);

            return value;
        }
    }
}
