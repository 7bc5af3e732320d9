/*
 * Formats an address column into fifteen string sub-fields: recipient, zip, zip+4, state,
 * directions, street, suffix, box, number, secondary unit and its number, city and country.
 * FormatValue builds the row's input strings, either from this column alone or, when
 * MergeAddressFields is set, from every Address-type column. parse hands those strings to the
 * AddressParser, unless they equal the last inputs, and then fills every sub-field's Value through
 * getFormattedValue. For zip, state, city and country, an optionally linked field that has a
 * non-blank value for the row takes precedence over the parser. Sub-field indices are positions in
 * creation order, and getFormattedValue relies on them.
 */
namespace cymetix.Data.Format {
    using System;
    using System.Collections.Generic;
    using cymetix.Data.Format;
    using cymetix.Data;
    using Analysis;
    using App.Grid;

    public class AddressField:TypedFormatField {
        #region Public members

        public readonly int RecipientIndex;
        public readonly int ZipCodeIndex;
        public readonly int Zip9CodeIndex;
        public readonly int StateIndex;
        public readonly int PreDirectionIndex;
        public readonly int StreetIndex;
        public readonly int PostDirectionIndex;
        public readonly int StreetSuffixIndex;
        public readonly int BoxIndex;
        public readonly int BoxNumberIndex;
        public readonly int StreetNumberIndex;
        public readonly int SecondaryAddressUnitIndex;
        public readonly int SecondaryAddressUnitNumberIndex;
        public readonly int CityIndex;
        public readonly int CountryIndex;
        /// <summary>
        /// Also used by AddressAnalyzer, so a parse there replaces the result this field last
        /// produced.
        /// </summary>
        public readonly AddressParser AddressParser;

        private readonly static string RecipientName = "A Recipient";
        private readonly static string ZipCodeName = "A Zip";
        private readonly static string Zip9CodeName = "A Zip+4";
        private readonly static string StateName = "A State";
        private readonly static string PreDirectionName = "A Pre Direction";
        private readonly static string StreetName = "A Street";
        private readonly static string PostDirectionName = "A Post Direction";
        private readonly static string StreetSuffixName = "A Street Suffix";
        private readonly static string SuiteName = "A Suite";
        private readonly static string SuiteNumberName = "A Suite Number";
        private readonly static string BoxName = "A Box";
        private readonly static string BoxNumberName = "A Box Number";
        private readonly static string StreetNumberName = "A Street Number";
        private readonly static string SecondaryAddressUnitName = "A Sec.Add.Unit";
        private readonly static string SecondaryAddressUnitNumberName = "A Sec.Add.Unit";
        private readonly static string CityName = "A City";
        private readonly static string CountryName = "A Country";
        #endregion
        /// <summary>
        /// The linked fields start as null and are set only through the properties below. While a
        /// linked field is null, the matching sub-field always comes from the parser.
        /// </summary>
        private ZipCodeField zipCodeField;
        private CommonField cityField;
        private CommonField countryField;
        private StateField stateField;

        /// <summary>
        /// Holds the inputs of the last parse so repeated calls with the same inputs reuse the
        /// parse.
        /// </summary>
        private List<string> lastParsedString = new List<string>();
        public AddressField(FieldFormatMapper fieldFormatMapper, PredefinedStringTypes predefinedStringTypes)
            : base(fieldFormatMapper) {

                AddressParser = new AddressParser(predefinedStringTypes);

            AddressParser.setLastTryParseName(4);

            // The indices follow the call order, 0 to 14, because addSubField returns the position
            // of each new sub-field.
            RecipientIndex = this.addSubField(fieldFormatMapper, RecipientName, FieldFormatMapper.SpecTypes.Undefined);

            // Support merging address component fiels by default;
            ZipCodeIndex = this.addSubField(fieldFormatMapper, ZipCodeName, FieldFormatMapper.SpecTypes.Zip);
            this[ZipCodeIndex].IsMerged = true;
            // Only the zip and state sub-fields are marked IsMerged here.
            Zip9CodeIndex = this.addSubField(fieldFormatMapper, Zip9CodeName, FieldFormatMapper.SpecTypes.Zip);


            StateIndex = this.addSubField(fieldFormatMapper, StateName, FieldFormatMapper.SpecTypes.State);
            this[StateIndex].IsMerged = true;

            PreDirectionIndex = this.addSubField(fieldFormatMapper, PreDirectionName, FieldFormatMapper.SpecTypes.Undefined);

            StreetIndex = this.addSubField(fieldFormatMapper, StreetName, FieldFormatMapper.SpecTypes.Street);


            PostDirectionIndex = this.addSubField(fieldFormatMapper, PostDirectionName, FieldFormatMapper.SpecTypes.Undefined);
            StreetSuffixIndex = this.addSubField(fieldFormatMapper, StreetSuffixName, FieldFormatMapper.SpecTypes.Undefined);
            StreetNumberIndex = this.addSubField(fieldFormatMapper, StreetNumberName, FieldFormatMapper.SpecTypes.StreetNumber);

            BoxIndex = this.addSubField(fieldFormatMapper, BoxName, FieldFormatMapper.SpecTypes.Undefined);
            BoxNumberIndex = this.addSubField(fieldFormatMapper, BoxNumberName, FieldFormatMapper.SpecTypes.Undefined);

            SecondaryAddressUnitIndex
 = this.addSubField(fieldFormatMapper, SecondaryAddressUnitName, FieldFormatMapper.SpecTypes.Undefined);
            SecondaryAddressUnitNumberIndex
 = this.addSubField(fieldFormatMapper, SecondaryAddressUnitName, FieldFormatMapper.SpecTypes.Undefined);

            CityIndex = this.addSubField(fieldFormatMapper, CityName, FieldFormatMapper.SpecTypes.City);

            CountryIndex = this.addSubField(fieldFormatMapper, CountryName, FieldFormatMapper.SpecTypes.Country);
        }

        /// <summary>
        /// parse stores the very list it was given. FormatValue builds a fresh list on every call,
        /// so the stored list is not changed afterwards.
        /// </summary>
        public List<string> LastParsedString {
            get {
                return lastParsedString;
            }
            set {
                lastParsedString = value;
            }
        }

        public ZipCodeField ZipCodeField {
            get { return zipCodeField; }
            set { zipCodeField = value; }
        }

        public CommonField CityField {
            get { return cityField; }
            set { cityField = value; }
        }

        public CommonField CountryField {
            get { return countryField; }
            set { countryField = value; }
        }        

        public StateField StateField {
            get { return stateField; }
            set { stateField = value; }
        }
        
        /// <summary>
        /// The returned index is the list count before the add, which is the new sub-field's
        /// position. For example, when the list holds 4 sub-fields, the new one gets index 4. Every
        /// sub-field is typed as string and named with the given display name.
        /// </summary>
        protected int addSubField(FieldFormatMapper fieldFormatMapper, string subFieldName, FieldFormatMapper.SpecTypes predefinedType) {
            int Count = subFormattedFieldList.Count;
            SubFormattedField subField = new SubFormattedField(fieldFormatMapper, this, Count);
            subField.SetValueType(typeof(string));
            subField.SetSpecType(predefinedType);
            subField.Name = subFieldName;
            subFormattedFieldList.Add(subField);
            return Count;
        }

        /// <summary>
        /// Reads from the parser's last result, so it is only meaningful right after SetItems for
        /// the same row.
        /// </summary>
        protected virtual object getFormattedValue(int rowIndex, int colIndex, int subIndex) {
            // Any subIndex that matches no branch yields "".
            object formattedValue = "";
            
            if (subIndex == RecipientIndex) {
                formattedValue = AddressParser.getRecepinentName();
            } else if (subIndex == ZipCodeIndex) {
                bool toParse = true;
                // When the linked zip field has a non-blank value for this row, that value is
                // already in formattedValue and toParse is false, so the parser is skipped.
                checkIfFieldOutsideOfParserHasValue(rowIndex, ZipCodeField, ref formattedValue, ref toParse);
                if (toParse) {
                    formattedValue = AddressParser.ZipPrefix;
                }
            } else if (subIndex == Zip9CodeIndex) {
                formattedValue = AddressParser.ZipCode;
            } else if (subIndex == StateIndex) {

                bool toParse = true;
                checkIfFieldOutsideOfParserHasValue(rowIndex, StateField, ref formattedValue, ref toParse);
                if (toParse) {
                    formattedValue = AddressParser.HouseNumber;
                }
                else {
                    // When the linked state field has a value, the result is taken from that
                    // field's first sub-field, which replaces the FormatValue result just stored
                    // by the check.
                    formattedValue = (StateField[0] as SubFormattedField).Value;
                }



            } else if (subIndex == PreDirectionIndex) {
                formattedValue = AddressParser.GivenName;
            } else if (subIndex == StreetIndex) {
                formattedValue = AddressParser.Subcategory;
            } else if (subIndex == PostDirectionIndex) {
                formattedValue = AddressParser.MiddleName;
            } else if (subIndex == StreetSuffixIndex) {
                formattedValue = AddressParser.Prefix;
            } else if (subIndex == BoxIndex) {
                formattedValue = AddressParser.Locale;
            } else if (subIndex == BoxNumberIndex) {
                formattedValue = AddressParser.Country;
            } else if (subIndex == StreetNumberIndex) {
                formattedValue = AddressParser.FullName;
            } else if (subIndex == SecondaryAddressUnitIndex) {
                formattedValue = AddressParser.NormalizedCode;
            } else if (subIndex == SecondaryAddressUnitNumberIndex) {
                formattedValue = AddressParser.Note;
            } else if (subIndex == CityIndex) {

                bool toParse = true;
                checkIfFieldOutsideOfParserHasValue(rowIndex, CityField, ref formattedValue, ref toParse);
                if (toParse) {
                    formattedValue = AddressParser.StreetAddress;
                }

            } else if (subIndex == CountryIndex) {
                bool toParse = true;
                checkIfFieldOutsideOfParserHasValue(rowIndex, CountryField, ref formattedValue, ref toParse);
                if (toParse) {
                    formattedValue = AddressParser.Summary;
                }
                
            }
            return formattedValue;
        }

        /// <summary>
        /// Changes result and toParse only when externalField is set and its formatted value,
        /// trimmed, is non-empty. For example, "  " leaves result as "" and toParse true. The value
        /// stored is the untrimmed original.
        /// </summary>
        private void checkIfFieldOutsideOfParserHasValue(int rowIndex, CommonField externalField, ref object result, ref bool toParse) {
            if (externalField != null) {
                object valueFromOutsideField = externalField.FormatValue(rowIndex);
                if (valueFromOutsideField != null) {
                    string sFromOutsideField = valueFromOutsideField.ToString().Trim();
                    if (!string.IsNullOrEmpty(sFromOutsideField)) {
                        result = valueFromOutsideField;
                        toParse = false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns the raw input value of this field's own column, whether or not merging is on.
        /// The parsed sub-field values are a side effect.
        /// </summary>
        public override object FormatValue(int rowIndex) {
            object v = base.getFormattedValue(rowIndex, this.InputFieldIndex);

            // In merged mode, every mapper in the parent list whose SpecType is Address
            // contributes, in list order, including this field's own column. Null and DBNull
            // values are skipped, but empty strings are kept.
            if (this.FieldFormatMapper.ParentList.MergeAddressFields) {

                List<string> mergedValues = new List<string>();

                for (int i = 0; i < this.FieldFormatMapper.ParentList.RecordCount; i++) {
                    FieldFormatMapper currentFieldFormatMapper = this.FieldFormatMapper.ParentList[i];
                    if (FieldFormatMapper.SpecTypes.Address == currentFieldFormatMapper.SpecType) {
                        object vv = base.getFormattedValue(rowIndex, currentFieldFormatMapper.InputFieldIndex);
                        if (vv != null && vv != DBNull.Value) {
                            mergedValues.Add(vv.ToString());
                        }
                    }
                }

                // When no column gives a value, a single "" is parsed. This matches the non-merged
                // null case and resets the sub-fields for the row.
                if (mergedValues.Count > 0) {
                    parse(rowIndex, mergedValues);
                } else {
                    mergedValues.Add("");
                    parse(rowIndex, mergedValues);
                }
            } else {
                // Without merging a null or DBNull value is parsed as one empty string, so the
                // sub-fields are reset for this row.
                if (v != null && v != System.DBNull.Value) {
                    string s = v.ToString();
                    parse(rowIndex, new List<string> {s});
                } else {
                    parse(rowIndex, new List<string> {""});
                }
            }
            return v;

        }

        /// <summary>
        /// Two lists match when they have equal counts and equal strings at each position, compared
        /// ordinally. Two empty lists match. LastParsedString starts empty, and FormatValue never
        /// passes an empty list, so the first call always parses.
        /// </summary>
        private bool areStringListsSame(List<string> a, List<string> b) {
            bool same = (a.Count == b.Count);
            if (same) {
                for (int i = 0; i < a.Count; i++) {

                    same = a[i] == b[i];
                    if (!same) break;
                }
            }
            return same;
        }

        private void parse(int rowIndex, List<string> s) {
            
            // The parse is skipped when the inputs equal the last ones, even if the row index
            // differs, so identical addresses reuse the parser's result; the sub-field values are
            // still taken for this row, as linked zip, state, city and country fields differ by row.
            if (!areStringListsSame(s, LastParsedString)) {
                this.AddressParser.SetItems(s);
                LastParsedString = s;
            }
            // The loop position i is used as the subIndex. This works only because addSubField
            // returns each sub-field's position.
            for (int i = 0; i < subFormattedFieldList.Count; i++) {
                SubFormattedField fld = subFormattedFieldList[i];
                fld.Value = getFormattedValue(rowIndex, InputFieldIndex, i);
            }
        }
    }
}
