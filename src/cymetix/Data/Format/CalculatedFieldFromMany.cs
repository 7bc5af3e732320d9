/*
 * Defines a calculated field by a list of source field names. BindToOutputList resolves those
 * names against an output field list. The field's Name is the names joined by "_", and its
 * InputFieldIndex is -1. SaveToTable writes the type name and the field names into a settings
 * table that holds a nested table of names. Through ITableData, the names can also be read as a
 * one-column table.
 */
namespace cymetix.Data.Format {
    using System.Collections.Generic;
    using System.Data;
    using Matching;
    using App.Index;


    public abstract class CalculatedFieldFromMany : CalculatedField, ITableData {
        public static string TypeFieldName = "type name";
        public static string FieldNamesTableName = "field names table";
        public static string FieldName = "field name";

        /// <summary>
        /// This is the list passed to the constructor, kept by reference, not copied.
        /// </summary>
        private List<string> internalFieldNames;

        protected readonly FieldCollection boundedFields = new FieldCollection();

        private bool valid;

        public CalculatedFieldFromMany(string fieldName) {
            List<string> fns = new List<string>();
            fns.Add(fieldName);
            commoninit(fns);
        }

        public CalculatedFieldFromMany(List<string> fieldNames) {
            commoninit(fieldNames);
        }

        /// <summary>
        /// For example, ["First", "Last"] gives "First_Last", a single name gives that name, and an
        /// empty list gives "". Assignments to Name are ignored.
        /// </summary>
        public override string Name {
            get {
                string ss = "";
                for (int i = 0; i < internalFieldNames.Count; i++) {
                    ss += internalFieldNames[i];
                    // Proper separator for columns in calculated fields to avoid potential naming conflicts.
                    if (i < internalFieldNames.Count -1) {
                        ss += "_";
                    }
                }
                return ss;
            }
            set {
                return; // Important, calculated fields may not change their names 
            }
        }

        /// <summary>
        /// A calculated field is tied to no single input column, and -1 signals that.
        /// </summary>
        public override int InputFieldIndex {
            get {
                return -1; // Important
            }
        }

        public bool Valid {
            get { return valid; }
        }

        public abstract string TypeName();

        protected virtual void addCustomFields() {
            return;
        }

        protected virtual void saveCustomFields() {
            return; 
        }

        protected virtual void loadCustomFields() {
            return;
        }

        private void commoninit(List<string> fieldNames) {
            this.internalFieldNames = fieldNames;            
        }

        /// <summary>
        /// Rebinds from scratch on each call. Each name is looked up in order, and at the first
        /// name that is not found, all bindings made so far are dropped and the result is false. An
        /// empty name list also returns false. Valid ends up true only when every name was found.
        /// </summary>
        public override bool BindToOutputList(FieldCollection outputList) {
            bool result = internalFieldNames.Count > 0;

            this.boundedFields.RemoveAllFields();
            for (int i = 0; i < internalFieldNames.Count; i++) {
                string subFieldName = internalFieldNames[i];
                MatchField subField = outputList.GetField(subFieldName);
                if (subField == null) {
                    boundedFields.RemoveAllFields();
                    result = false;
                    break;
                }
                boundedFields.AppendField(subField);
            }            
            // Substitution fields are rebuilt after every binding, even a failed one, so they line
            // up index by index with boundedFields.
            if (this is CalculatedFieldFromManyWithoutCumulativeField) {
                CalculatedFieldFromManyWithoutCumulativeField me = this as CalculatedFieldFromManyWithoutCumulativeField;
                me.CreateSubstitutionFields();
            }
            valid = internalFieldNames.Count == boundedFields.RecordCount;
            return result;
        }

        /// <summary>
        /// Uses ordinal, case-sensitive string equality.
        /// </summary>
        public bool IsNameAlreadyUsed(string testName) {
            bool result = false;
            for (int i = 0; i < internalFieldNames.Count; i++) {
                if (internalFieldNames[i] == testName) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the field's own name list.
        /// </summary>
        public List<string> GetFieldNames() {
            List<string> fieldNames = new List<string>(internalFieldNames);
            return fieldNames;
        }

        /// <summary>
        /// The second column holds a nested DataTable in each cell. Subclasses can extend the table
        /// through addCustomFields.
        /// </summary>
        private DataTable createSettingsTable() {
            DataTable table = new DataTable("calculated fields settings");

            table.Columns.Add(new DataColumn(TypeFieldName, typeof(string)));
            table.Columns.Add(new DataColumn(FieldNamesTableName, typeof(DataTable)));

            addCustomFields();

            return table;
        }

        private DataTable createFieldNamesTable() {
            DataTable fieldListTable = new DataTable("field names");
            fieldListTable.Columns.Add(new DataColumn(FieldName, typeof(string)));
            return fieldListTable;
        }

        /// <summary>
        /// Produces one settings row that holds the type name and a nested table with one row per
        /// field name, in list order.
        /// </summary>
        public DataTable SaveToTable() {
            DataTable settingsTable = createSettingsTable();

            DataRow settingsRow = settingsTable.NewRow();

            settingsRow[TypeFieldName] = this.TypeName();

            DataTable fieldNamesTable = createFieldNamesTable();           

            settingsRow[FieldNamesTableName] = fieldNamesTable;
            settingsTable.Rows.Add(settingsRow);

            List<string> fieldNameList = this.GetFieldNames();
            for (int i = 0; i < fieldNameList.Count; i++) {
                DataRow fn = fieldNamesTable.NewRow();
                fn[FieldName] = fieldNameList[i];
                fieldNamesTable.Rows.Add(fn);
            }

            return settingsTable;
        }        

        #region ITableData Members

        /// <summary>
        /// colIndex is ignored. Row i is the i-th source field name, matching the single column
        /// reported by ColumnCount.
        /// </summary>
        public  object GetData(int rowIndex, int colIndex) {
            return internalFieldNames[rowIndex];
        }

        public void SetData(object obj, int rowIndex, int colIndex) { }

        public int RecordCount {
            get { return internalFieldNames.Count; }
        }

        public int ColumnCount {
            get { return 1; }
        }

        public string GetColumnName(int colIndex) {
            return "Field Name";
        }

        #endregion
    }
}
