/*
 * Base for formatted fields: it holds a format string, an ordered list of sub-fields, a
 * name-to-position index over that list, and a cached string value. ToTable serializes the field
 * into a one-row DataTable, picking a one-letter type code by testing the runtime subclass. The
 * string indexer builds its name index lazily on first lookup, and Clear and RemoveSubField empty
 * that index so the next lookup rebuilds it from the current list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace cymetix.Data.Format
{
    public class FormattedField : CommonField
    {
        /// <summary>
        /// Column names shared by createStorageTable and ToTable; the row keys written in ToTable
        /// must match these names.
        /// </summary>
        public class StorageFieldNames
        {
            public static string FieldType
            {
                get
                {
                    return "FieldType";
                }
            }
            public static string Format
            {
                get
                {
                    return "Format";
                }
            }
            public static string Name
            {
                get
                {
                    return "Name";
                }
            }
            public static string StringValuesName
            {
                get
                {
                    return "StringValuesName";
                }
            }
        }
        /// <summary>
        /// One-letter codes that ToTable writes to the FieldType column; U is used when no listed
        /// subclass matches.
        /// </summary>
        public class FieldType
        {
            public static string NumericType
            {
                get
                {
                    return "N";
                }
            }
            public static string StringType
            {
                get
                {
                    return "S";
                }
            }
            public static string FirstNameType
            {
                get
                {
                    return "F";
                }
            }
            public static string RegExType
            {
                get
                {
                    return "R";
                }
            }
            public static string ZipCodeType
            {
                get
                {
                    return "Z";
                }
            }
            public static string StateType
            {
                get
                {
                    return "T";
                }
            }
            public static string Undefined
            {
                get
                {
                    return "U";
                }
            }
        }
        protected string format;
        /// <summary>
        /// Sub-fields in position order; the int indexer and the name index both refer to positions
        /// in this list.
        /// </summary>
        protected List<SubFormattedField> subFormattedFieldList = new List<SubFormattedField>();
        /// <summary>
        /// Maps each sub-field Name to its position in subFormattedFieldList; an empty map means
        /// the index has not been built yet.
        /// </summary>
        private Dictionary<string, int> subformattedFieldNamesDictionary = new Dictionary<string, int>();
        private string cachedValue = "";
        
        /// <summary>
        /// Leaves format at null, because only the public constructor assigns it an empty string.
        /// </summary>
        protected FormattedField()
        {
        }
        /// <summary>
        /// Starts with an empty format and string as the value type.
        /// </summary>
        public FormattedField(FieldFormatMapper fieldFormatMapper)
            : base(fieldFormatMapper)
        {
            this.format = "";
            SetValueType(typeof(string));
        }

        public virtual string Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }
        public string CachedValue
        {
            get
            {
                return cachedValue;
            }
            set
            {
                cachedValue = value;
            }
        }
        
        /// <summary>
        /// Copies IsGlobal, the mapper, InputData, the value type and Name, but not the format, the
        /// sub-field list or the cached value.
        /// </summary>
        public virtual void Assign(FormattedField source)
        {
            IsGlobal = source.IsGlobal;
            this.FieldFormatMapper = source.FieldFormatMapper;
            this.InputData = source.InputData;
            SetValueType(source.ValueType);
            this.Name = source.Name;
        }
        /// <summary>
        /// Builds four string columns; ToTable never writes StringValuesName, so that cell keeps
        /// its default DBNull in the row.
        /// </summary>
        private DataTable createStorageTable()
        {
            DataTable table = new DataTable("FieldFormatMapperList");
            DataColumn column;

            column = new DataColumn(FormattedField.StorageFieldNames.FieldType, typeof(System.String),
            "", System.Data.MappingType.Element);
            table.Columns.Add(column);

            column = new DataColumn(FormattedField.StorageFieldNames.Format, typeof(System.String),
            "", System.Data.MappingType.Element);
            table.Columns.Add(column);

            column = new DataColumn(FormattedField.StorageFieldNames.Name, typeof(System.String),
            "", System.Data.MappingType.Element);
            table.Columns.Add(column);

            column = new DataColumn(FormattedField.StorageFieldNames.StringValuesName, typeof(System.String),
            "", System.Data.MappingType.Element);
            table.Columns.Add(column);
            return table;
        }
        public virtual DataTable ToTable()
        {
            DataTable table = createStorageTable();
            DataRow row;

            row = table.NewRow();
            // The tests run in order and the first match wins, so a class related to more than one
            // listed type gets the code of the earliest match.
            string fieldTypeValue = FormattedField.FieldType.Undefined;
            if (this is NumericFormattedField)
            {
                fieldTypeValue = FormattedField.FieldType.NumericType;
            }
            else if (this is StringFormattedField)
            {
                fieldTypeValue = FormattedField.FieldType.StringType;
            }
            else if (this is FirstNameField)
            {
                fieldTypeValue = FormattedField.FieldType.FirstNameType;
            }
            else if (this is ZipCodeField)
            {
                fieldTypeValue = FormattedField.FieldType.ZipCodeType;
            }
            else if (this is StateField)
            {
                fieldTypeValue = FormattedField.FieldType.StateType;
            }
            else if (this is RegExField)
            {
                fieldTypeValue = FormattedField.FieldType.RegExType;
            }

            row[FormattedField.StorageFieldNames.FieldType] = fieldTypeValue;
            row[FormattedField.StorageFieldNames.Format] = this.Format;
            row[FormattedField.StorageFieldNames.Name] = this.Name;
            
            table.Rows.Add(row);
            return table;
        }

        /// <summary>
        /// Positional access; an index outside 0..Count-1 throws from the underlying List.
        /// </summary>
        public CommonField this[int index]
        {
            get
            {
                return subFormattedFieldList[index];
            }
        }
        /// <summary>
        /// Returns null when there are no sub-fields or when no sub-field has the given name.
        /// </summary>
        public CommonField this[string subFieldName]
        {
            get
            {
                CommonField subfield = null;
                if (this.subFormattedFieldList.Count > 0)
                {
                    // The name index is built on first lookup and rebuilt after removal or Clear;
                    // sub-fields added later are not reflected while it is non-empty, and two
                    // sub-fields with the same name make Add throw.
                    if (this.subformattedFieldNamesDictionary.Count == 0)
                    {
                        int index;
                        for(index = 0; index < this.subFormattedFieldList.Count; index++)
                        {
                            this.subformattedFieldNamesDictionary.Add(this.subFormattedFieldList[index].Name, index);
                        }
                    }
                    int subfieldIndex;
                    // Example: with sub-fields First Name and Middle Name, the index is {First
                    // Name: 0, Middle Name: 1}, and a lookup of "Middle Name" returns list[1].
                    if (this.subformattedFieldNamesDictionary.TryGetValue(subFieldName, out subfieldIndex))
                    {
                        subfield = this.subFormattedFieldList[subfieldIndex];
                    }
                }
                return subfield;
            }
        }
        public int Count
        {
            get
            {
                return subFormattedFieldList.Count;
            }
        }
        /// <summary>
        /// True when at least one sub-field exists; only when Count is 0 does it read
        /// FieldFormatMapper.SpecType, so the mapper must be set in that case.
        /// </summary>
        public virtual bool IsFormatValid
        {
            get
            {
                return (Count > 0 || FieldFormatMapper.SpecType != FieldFormatMapper.SpecTypes.Undefined);
            }
        }
        /// <summary>
        /// Resets the Formatted flag on every sub-field so that each one is treated as not yet
        /// formatted.
        /// </summary>
        public void MarkSubFieldsNonFormatted()
        {
            foreach (SubFormattedField subField in this.subFormattedFieldList)
            {
                subField.Formatted = false;
            }
        }
        /// <summary>
        /// Empties the sub-field list and the name index built by the string indexer.
        /// </summary>
        public void Clear()
        {
            this.subFormattedFieldList.Clear();
            this.subformattedFieldNamesDictionary.Clear();
        }
        /// <summary>
        /// Removal shifts the positions of later sub-fields, so the name index is emptied and
        /// rebuilt on the next name lookup.
        /// </summary>
        public void RemoveSubField(SubFormattedField subFormattedField)
        {
            this.subFormattedFieldList.Remove(subFormattedField);
            this.subformattedFieldNamesDictionary.Clear();
        }
    }
}
