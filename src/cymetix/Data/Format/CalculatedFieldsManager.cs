/*
 * Holds the calculated fields of three kinds (concatenated, fill-if-null and shifted) in separate
 * lists and presents them as one sequence. The indexer, RecordCount and the grid methods treat the
 * three lists as laid end to end in that order. AlterOutputFieldsList wires the fields into an
 * output field list: it appends concatenated fields as new entries and lets the other two kinds
 * substitute existing entries. SaveToTable and FromTable archive the fields as nested DataTables,
 * and FromTable rebuilds each field from its type string and its list of source field names.
 * GetAvailableFieldNames offers the output names that no calculated field has claimed yet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Matching;
using App.Index;

namespace cymetix.Data.Format
{
    public class CalculatedFieldsManager : ITableData
    {
        /// <summary>
        /// The three lists are readonly and created with the manager. Absolute indices run across
        /// them in this declaration order, so reordering them changes which field a grid row or an
        /// index shows.
        /// </summary>
        public readonly CalculatedFieldsList<ConcatenatedField> ConcatenatedFieldsList = new CalculatedFieldsList<ConcatenatedField>();
        public readonly CalculatedFieldsList<FillIfNullFields> FillIfNullFieldsList = new CalculatedFieldsList<FillIfNullFields>();
        public readonly CalculatedFieldsList<ShiftedFields> ShiftedFieldsList = new CalculatedFieldsList<ShiftedFields>();

        public CalculatedFieldsManager ()
        {
        }

        /// <summary>
        /// Read-only absolute index over all three lists; getFieldByAbsoluteIndex splits it into a
        /// list and a position.
        /// </summary>
        public CalculatedFieldFromMany this[int index]
        {
            get
            {
                return getFieldByAbsoluteIndex(index);
            }
        }

        /// <summary>
        /// Routes the field to the list matching its runtime type. A null, or a field of any other
        /// type, is stored nowhere, so the null that FromTable builds for an unknown type string
        /// adds nothing.
        /// </summary>
        public void Add(CalculatedFieldFromMany calculatedFieldFromMany)
        {
            if (calculatedFieldFromMany is ConcatenatedField)
            {
                ConcatenatedFieldsList.Add(calculatedFieldFromMany as ConcatenatedField);
            }
            else if (calculatedFieldFromMany is FillIfNullFields)
            {
                FillIfNullFieldsList.Add(calculatedFieldFromMany as FillIfNullFields);
            }
            else if (calculatedFieldFromMany is ShiftedFields)
            {
                ShiftedFieldsList.Add(calculatedFieldFromMany as ShiftedFields);
            }
        }

        public void Clear()
        {
            ConcatenatedFieldsList.Clear();
            FillIfNullFieldsList.Clear();
            ShiftedFieldsList.Clear();
        }

        /// <summary>
        /// Mirrors Add: the removal goes to the list matching the runtime type, and fields of other
        /// types are ignored.
        /// </summary>
        public void Remove(CalculatedFieldFromMany calculatedFieldFromMany)
        {
            if (calculatedFieldFromMany is ConcatenatedField)
            {
                ConcatenatedFieldsList.Remove(calculatedFieldFromMany as ConcatenatedField);
            }
            else if (calculatedFieldFromMany is FillIfNullFields)
            {
                FillIfNullFieldsList.Remove(calculatedFieldFromMany as FillIfNullFields);
            }
            else if (calculatedFieldFromMany is ShiftedFields)
            {
                ShiftedFieldsList.Remove(calculatedFieldFromMany as ShiftedFields);
            }
        }
        #region Output fields list handling

        /// <summary>
        /// Kept from the last AlterOutputFieldsList call; addConcatenatedFields appends into it, so
        /// it has to be set before that method runs.
        /// </summary>
        private FieldCollection outputFieldsList;   // merging/formatting outputfields

        /// <summary>
        /// Stores the list and binds every calculated field list to it. Concatenated fields are
        /// then appended as new entries, while fill-if-null and shifted fields substitute into
        /// existing ones. The result is true on every path.
        /// </summary>
        public bool AlterOutputFieldsList(FieldCollection outputFieldsList)
        {
            bool ok = true;
            this.outputFieldsList = outputFieldsList;

            ConcatenatedFieldsList.BindToOutputList(outputFieldsList);
            FillIfNullFieldsList.BindToOutputList(outputFieldsList);
            ShiftedFieldsList.BindToOutputList(outputFieldsList);

            // Concatenated fields are appended before the two substitution passes run, so those
            // passes see a list that already contains them.
            addConcatenatedFields();
            FillIfNullFieldsList.SubstituteFields(outputFieldsList);
            ShiftedFieldsList.SubstituteFields(outputFieldsList);

            return ok;
        }

        private void addConcatenatedFields()
        {
            for (int i = 0; i < ConcatenatedFieldsList.Count; i++)
            {
                outputFieldsList.Add(ConcatenatedFieldsList[i]);
            }
        }
        #endregion
        /// <summary>
        /// Maps an absolute index onto the lists by subtracting each earlier list's count. With 2
        /// concatenated, 3 fill-if-null and 1 shifted field, index 4 becomes 2 and returns
        /// FillIfNullFieldsList[2], and index 5 becomes 0 in ShiftedFieldsList. An index at or past
        /// RecordCount falls through to ShiftedFieldsList's own indexer.
        /// </summary>
        private CalculatedFieldFromMany getFieldByAbsoluteIndex(int index)
        {
            CalculatedFieldFromMany field = null;
            int absoluteIndex = index;
            if (absoluteIndex < ConcatenatedFieldsList.Count)
            {
                field = ConcatenatedFieldsList[absoluteIndex];
            }
            else
            {
                absoluteIndex -= ConcatenatedFieldsList.Count;
                if (absoluteIndex < FillIfNullFieldsList.Count)
                {
                    field = FillIfNullFieldsList[absoluteIndex];
                }
                else
                {
                    absoluteIndex -= FillIfNullFieldsList.Count;
                    field = ShiftedFieldsList[absoluteIndex];
                }
            }

            return field;
        }

        /// <summary>
        /// True as soon as any managed field reports the name as used; the check itself is left to
        /// each field's IsNameAlreadyUsed.
        /// </summary>
        private bool isNameAlreadyUsed(string testName)
        {
            bool alreadyDefined = false;
            for (int i = 0; i < RecordCount; i++)
            {
                if (this[i].IsNameAlreadyUsed(testName))
                {
                    alreadyDefined = true;
                    break;
                }
            }
            return alreadyDefined;
        }

        /// <summary>
        /// Uses the parameter, not the stored outputFieldsList. Skips SubstitutionField entries and
        /// keeps, in output list order, each remaining name that no calculated field already uses.
        /// </summary>
        public List<string> GetAvailableFieldNames(FieldCollection outputFieldsList)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < outputFieldsList.RecordCount; i++)
            {
                MatchField field = outputFieldsList[i];
                if (field is SubstitutionField)
                {
                    continue;
                }

                string name = field.Name;

                if (!isNameAlreadyUsed(name))
                {
                    list.Add(name);
                }
            }

            return list;
        }

        #region Archive Methods
        /// <summary>
        /// Builds a one-column table in absolute index order. Each row holds, in column "t", the
        /// DataTable returned by one field's own SaveToTable.
        /// </summary>
        public DataTable SaveToTable()
        {
            DataTable returnTable = createSettingsTable(); // Main Table
            for (int i = 0; i < RecordCount; i++)
            {
                CalculatedFieldFromMany field = this[i];
                DataRow row = returnTable.NewRow();

                row["t"] = field.SaveToTable();

                returnTable.Rows.Add(row);
            }
            return returnTable;
        }

        /// <summary>
        /// Reads the nested layout: the first column of each outer row is a field table, and each
        /// row of that table holds a type string and a nested table of source field names. Both
        /// nested tables must be present, since the as-casts are dereferenced without a null check.
        /// </summary>
        public void FromTable(DataTable dataTable)
        {
            for (int rowNum = 0; rowNum < dataTable.Rows.Count; rowNum++)
            {
                DataRow row = dataTable.Rows[rowNum];

                DataTable calculatedFieldsTable = row[0] as DataTable;
                for (int tableIndex = 0; tableIndex < calculatedFieldsTable.Rows.Count; tableIndex++)
                {
                    DataRow calculatedFieldRow = calculatedFieldsTable.Rows[tableIndex];
                    string type = (string)calculatedFieldRow[CalculatedFieldFromMany.TypeFieldName];
                    DataTable fieldsNamesTable = calculatedFieldRow[CalculatedFieldFromMany.FieldNamesTableName] as DataTable;
                    List<string> fieldsNames = new List<string>();
                    for (int i = 0; i < fieldsNamesTable.Rows.Count; i++)
                    {
                        DataRow fieldRow = fieldsNamesTable.Rows[i];
                        fieldsNames.Add((string)fieldRow[CalculatedFieldFromMany.FieldName]);
                    }
                    // An unrecognised type string leaves field null, and Add then stores nothing
                    // for it.
                    CalculatedFieldFromMany field = null;
                    if (type == ConcatenatedField.TypeNameConstant)
                    {
                        field = new ConcatenatedField(fieldsNames);
                    }
                    else if (type == "Fill if null")
                    {
                        field = new FillIfNullFields(fieldsNames);
                    }
                    else if (type == "Shifted")
                    {
                        field = new ShiftedFields(fieldsNames);
                    }
                    // Loaded fields are appended, so any fields the manager already holds are kept
                    // alongside them.
                    this.Add(field);
                }
            }
        }

        private DataTable createSettingsTable()
        {
            // Its single column is typed DataTable so that each row can nest one field's own
            // settings table.
            DataTable dt = new DataTable("calculated fields manager settings");
            dt.Columns.Add(new DataColumn(CalculatedFieldFromManyTableName, typeof(DataTable), "",
                System.Data.MappingType.Element));       //table containing fields cont'ing settings for each field
            return dt;
        }
        #endregion
        private const string CalculatedFieldFromManyTableName = "t";

        #region ITableData Members
        /// <summary>
        /// Grid column order: 0 shows the field name and 1 shows its type label.
        /// </summary>
        public enum GridFields { Content, Type }

		/// <summary>
		/// Returns the name or the type label of the field at an absolute row. A column index
		/// outside GridFields returns an empty string.
		/// </summary>
		public object GetData(int rowIndex, int colIndex)
		{
			string fieldData = "";
            string content = "";
            string typeString = "";

            CalculatedFieldFromMany field = getFieldByAbsoluteIndex(rowIndex);
            if (field != null)
            {
                content = field.Name;
                if (field is ConcatenatedField)
                {
                    typeString = ConcatenatedField.TypeNameConstant;
                }
                else if (field is FillIfNullFields)
                {
                    typeString = "Fill If Null";
                }
                else if (field is ShiftedFields)
                {
                    typeString = "Shifted";
                }
            }

			switch((GridFields)colIndex)
			{
				case GridFields.Content:
					fieldData = content;
					break;
				case GridFields.Type:
					fieldData = typeString;
					break;
			}
			return fieldData;
		}

		public void SetData(object obj, int rowIndex, int colIndex)
		{
		}

		/// <summary>
		/// Sum of the three lists, which is the range that getFieldByAbsoluteIndex resolves without
		/// falling off the end.
		/// </summary>
		public int RecordCount
		{
			get
			{
                return ConcatenatedFieldsList.Count + FillIfNullFieldsList.Count + ShiftedFieldsList.Count;
            }
		}

		public int ColumnCount
		{
			// One column per GridFields value, so two; adding an enum value adds a grid column.
			get { return Enum.GetValues(typeof(GridFields)).Length; }
		}

		/// <summary>
		/// Indices outside GridFields get a generic heading, for example 5 gives "Col 5".
		/// </summary>
		public string GetColumnName(int colIndex)
		{
			string result = "";
			switch((GridFields)colIndex)
			{
				case GridFields.Content:
					result = "Content";
					break;
				case GridFields.Type:
					result = "Type";
					break;
				default:
					result = "Col " + colIndex.ToString();
					break;
			}
			return result;
		}
		#endregion
    }
}
