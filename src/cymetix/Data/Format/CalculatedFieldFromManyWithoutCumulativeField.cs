/*
 * Adds to a multi-field calculated field one SubstitutionField per bound source field.
 * SubstituteFields places these into the output list under the source fields' names. ProcessRow
 * loads the source fields' formatted values for a row into the substitution fields, then runs the
 * subclass's applyFieldsLogic. BindToOutputList must run first, because it creates the
 * substitution fields that the other methods index.
 */
namespace cymetix.Data.Format {
    using System.Collections.Generic;
    using Matching;
    using App.Index;

    public abstract class CalculatedFieldFromManyWithoutCumulativeField : CalculatedFieldFromMany {

        public CalculatedFieldFromManyWithoutCumulativeField(List<string> fieldNames)
            : base(fieldNames) {
        }

        /// <summary>
        /// Starts at -1, so the first call loads values even for row 0.
        /// </summary>
        protected int lastProcessedRowIndex = -1;

        /// <summary>
        /// Values are loaded only when the row changes, but the logic runs on every call. For
        /// example, ProcessRow(3, 0) followed by ProcessRow(3, 1) loads row 3 once and applies the
        /// logic twice.
        /// </summary>
        public void ProcessRow(int rowIndex, int colIndex) {
            if (rowIndex != lastProcessedRowIndex) {
                lastProcessedRowIndex = rowIndex;
                getOriginalFieldValues(rowIndex);
            }
            applyFieldsLogic();
        }

        protected readonly List<SubstitutionField> substitutionFieldList = new List<SubstitutionField>();
        
        protected void getOriginalFieldValues(int rowIndex) {
            for (int i = 0; i < boundedFields.RecordCount; i++) {
                MatchField fld = boundedFields.GetField(i);
                // Relies on substitutionFieldList having the same order and length as
                // boundedFields. A bound field that is not a CommonField gets DBNull.
                SubstitutionField subField = substitutionFieldList[i];
                if (fld is CommonField) {
                    CommonField fld2 = fld as CommonField;

                    object fieldValue = fld2.FormatValue(rowIndex);
                    subField.SetValue(fieldValue);
                } else {
                    subField.SetValue(System.DBNull.Value);
                }
            }
        }

        public void CreateSubstitutionFields() {
            substitutionFieldList.Clear();
            for (int i = 0; i < boundedFields.RecordCount; i++) {
                SubstitutionField subField = new SubstitutionField(this, this.boundedFields.GetField(i));
                substitutionFieldList.Add(subField);
            }
        }

        /// <summary>
        /// Each substitution field is appended under its source field's name. The name and mapper
        /// are copied only from CommonField sources.
        /// </summary>
        public void SubstituteFields(FieldCollection outputList) {
            for (int i = 0; i < substitutionFieldList.Count; i++) {
                SubstitutionField subField = substitutionFieldList[i];
                MatchField fld = boundedFields.GetField(i);
                if (fld is CommonField) {
                    subField.Name = fld.Name;
                    subField.FieldFormatMapper = (fld as CommonField).FieldFormatMapper;
                }
                outputList.AppendField(fld.Name, subField);
            }
        }

        protected abstract void applyFieldsLogic();
    }

}
