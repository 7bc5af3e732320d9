/*
 * Holds the list of formatted fields that describe how one input column is split and typed, and
 * shows that list as a two-column grid of names and formats through ITableData. Most reads and
 * edits go through MapperToUse, which, while parent following is on, climbs to the first mapper of
 * each parent list, so several mappers can share one field list and one set of word replacements.
 * Setting SpecType, RegexDescription, RegexStepList or Special can swap the subfields keyed by the
 * mapper's name for a typed, address or regex field. Words of string fields are pooled and sorted
 * after each EnsureStringFormattedFieldExistance call, and ProcessAllSubFieldsByPriorities then
 * fills each field's CachedValue for one row, recording that row in LastProcessedRowIndex. ToTable
 * and FromTable save and restore the fields as nested DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Matching;
using Dialogs;
using App.Core;
using App.Editors;
using SimMetrics.Net.Metric;

namespace cymetix.Data.Format
{
    //! Definition an format of input array
    public class FieldFormatMapper : ITableData
    {
        /// <summary>
        /// Minimum Jaro-Winkler score, from 0 to 1, that GetMostSimilarTypeByName needs before it
        /// accepts a type guessed from a column name; below it the guess falls back to Undefined.
        /// </summary>
        public const double SimilarityForNameTreshold = 0.9;

        private ProjectDocument project;
        int inputFieldIndex;
        /// <summary>
        /// The list that contains this mapper; MapperToUse climbs through its
        /// ParentFieldFormatMappersList to find the mapper whose fields are really used.
        /// </summary>
        FieldFormatMappersList parentList;
        readonly string name;
        bool copy;
        /// <summary>
        /// This instance's own fields; most members act on MapperToUse's list instead, while
        /// ToTable and the scan in RemoveDirectSubFields read this one.
        /// </summary>
        List<FormattedField> formattedFields = new List<FormattedField>();
        WordReplacements wordReplacements;
        bool isGlobal;
        /// <summary>
        /// Starts true, so a new mapper shares its parent's fields until a typed or regex field is
        /// created for it.
        /// </summary>
        bool useParentMapper = true;
        SpecTypes specType;
        string regexDescription;
        bool special;
        RegexSteps regexStepList;
        /// <summary>
        /// Words of every string field with their priorities, in StringsAndPrioritiesComparer
        /// order; rebuilt at the end of each EnsureStringFormattedFieldExistance call.
        /// </summary>
        List<StringsAndPriorities> allStringListMappersFromAllFieldsSorted = new List<StringsAndPriorities>();
        /// <summary>
        /// -1 means no row's words are cached; ProcessAllSubFieldsByPriorities stores the row it
        /// handled and Invalidate resets it.
        /// </summary>
        int lastProcessedRowIndex = -1;

        public FieldFormatMapper(ProjectDocument project, string name, bool isGlobal)
        {
            this.project = project;
            this.name = name;
            this.IsGlobal = isGlobal;
            RegexStepList = new RegexSteps(this);
        }

        private class StorageFieldNames
        {
            public static string FormattedField { get { return "FormattedField"; } }
        }
        /// <summary>
        /// Indexed by the int value of SpecTypes, so this array and the enum must keep the same
        /// order and length, 21 entries each; "place holder" sits at the CustomRegex slot.
        /// </summary>
        private static string[] SpecTypesStrings = { "No Type", "Telephone", "First Name", "Last Name", "Full Name", "Address", "State", "Company", "Email", "Others", "Zip","place holder" ,
                                                       "Prefix", "Middle Name","Suffix", "Gender", "Common Name", "Street", "Street Number", "City", "Country"};

        /// <summary>
        /// The indexer and the list edits below work on the resolved mapper's list, so editing a
        /// mapper that follows its parent changes the parent's fields.
        /// </summary>
        public FormattedField this[int index]
        {
            get { return MapperToUse.formattedFields[index]; }
        }
        public void Add(FormattedField formattedField)
        {
            MapperToUse.formattedFields.Add(formattedField);
        }
        public void Clear()
        {
            MapperToUse.formattedFields.Clear();
        }
        public void RemoveAt(int index)
        {
            MapperToUse.formattedFields.RemoveAt(index);
        }
        public void Remove(FormattedField itemA)
        {
            MapperToUse.formattedFields.Remove(itemA);
        }
        /// <summary>
        /// Looks for fields named like this mapper in this instance's own list, but removes them
        /// through Remove, which works on the resolved mapper's list.
        /// </summary>
        public void RemoveDirectSubFields()
        {
            string nameA = Name;

            for (int j = 0; j < formattedFields.Count; j++)
            {
                MatchField field = formattedFields[j];
                if (field is FormattedField)
                {
                    FormattedField fieldA = field as FormattedField;
                    if (fieldA.Name == nameA)
                    {
                        fieldA.Clear();
                        this.Remove(fieldA);
                    }
                }
            }
        }
        /// <summary>
        /// Clears and removes, from the resolved list, each field whose Name equals
        /// parentFieldName; the Create methods call it with the mapper's Name before they add a new
        /// typed field.
        /// </summary>
        public void RemoveSubFields(string parentFieldName)
        {
            for (int j = 0; j < MapperToUse.formattedFields.Count; j++)
            {
                MatchField field = MapperToUse.formattedFields[j];
                if (field is FormattedField)
                {
                    FormattedField fieldA = field as FormattedField;
                    if (fieldA.Name == parentFieldName)
                    {
                        fieldA.Clear();
                        this.Remove(fieldA);
                    }
                }
            }
        }
        /// <summary>
        /// Either way the resolved mapper's WordReplacements ends up bound to this mapper's
        /// InputFieldIndex; the getter already creates the object on first access.
        /// </summary>
        public void CreateWordReplacements()
        {
            if (WordReplacements == null)
                WordReplacements = new WordReplacements(this, InputFieldIndex);
            else
                WordReplacements.InputFieldIndex = InputFieldIndex;
        }
        /// <summary>
        /// Saves this instance's own list, not MapperToUse's, as a one-column table whose rows each
        /// hold the nested DataTable produced by one field's ToTable.
        /// </summary>
        public DataTable ToTable()
        {
            DataTable tableA = new DataTable("FormattedFields");

            DataColumn columnA = new DataColumn(StorageFieldNames.FormattedField, typeof(DataTable), "", MappingType.Element);
            tableA.Columns.Add(columnA);
            for (int j = 0; j < formattedFields.Count; j++)
            {
                DataRow rowA = tableA.NewRow();
                rowA[StorageFieldNames.FormattedField] = formattedFields[j].ToTable();
                tableA.Rows.Add(rowA);
            }
            return tableA;
        }
        //! Get from table
        public void FromTable(DataTable table)
        {
            // Each outer row carries one nested table, and each row of that nested table becomes
            // one field, picked by its FieldType string.
            foreach (DataRow formattedFieldsRow in table.Rows)
            {
                DataTable formattedFieldTable = formattedFieldsRow[StorageFieldNames.FormattedField] as DataTable;

                foreach (DataRow formattedFieldRow in formattedFieldTable.Rows)
                {
                    FormattedField formattedField = null;

                    if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.NumericType)
                    {
                        formattedField = new NumericFormattedField(this);
                    }
                    else if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.StringType)
                    {
                        formattedField = new StringFormattedField(Project, this);
                    }
                    else if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.FirstNameType)
                    {
                        formattedField = new FirstNameField(this);
                    }
                    else if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.ZipCodeType)
                    {
                        formattedField = new ZipCodeField(this);
                    }
                    else if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.StateType)
                    {
                        formattedField = new StateField(this);
                    }
                    else if ((string)formattedFieldRow[FormattedField.StorageFieldNames.FieldType] == FormattedField.FieldType.RegExType)
                    {
                        formattedField = new RegExField(this);
                    }
                    // A FieldType other than the six checked above yields no field, and the row is
                    // skipped.
                    if (formattedField != null)
                    {
                        formattedField.Name = (string)formattedFieldRow[FormattedField.StorageFieldNames.Name];
                        formattedField.Format = (string)formattedFieldRow[FormattedField.StorageFieldNames.Format];

                        if (formattedField is StringFormattedField)
                        {
                            StringFormattedField stringFormattedField = formattedField as StringFormattedField;
                            // A missing StringValuesName (DBNull) falls back to the literal
                            // "values name".
                            string stringValuesName = formattedFieldRow[FormattedField.StorageFieldNames.StringValuesName] != DBNull.Value ? (string)formattedFieldRow[FormattedField.StorageFieldNames.StringValuesName] : "values name";
                            stringFormattedField.StringValues.Name = stringValuesName;
                        }
                        // Add goes to MapperToUse, so restored fields land in the resolved
                        // mapper's list.
                        Add(formattedField);
                    }

                }
            }
        }
            
        /// <summary>
        /// Outcome of EnsureStringFormattedFieldExistance, telling the caller how the set of string
        /// fields changed.
        /// </summary>
        public enum FieldActions
        {
            Added,
            Removed,
            Renamed,
            Unchanged
        }
   

        /// <summary>
        /// Moves the word value from the string field named fieldOldName to the one named
        /// fieldName, creating, renaming or dropping fields as needed and returning the target
        /// through the out parameter. Example: "Town" holds only "paris" and no "City" exists; Town
        /// is removed, City is created holding "paris", and the result is Renamed. Afterwards the
        /// pooled word list is re-sorted and the row cache invalidated.
        /// </summary>
        public FieldActions EnsureStringFormattedFieldExistance(string fieldName, string fieldOldName, string value, out StringFormattedField stringFormattedField, WordsVisualizator.WordsRow wordsRow)
        {
            stringFormattedField = null;
            FieldActions result = FieldActions.Unchanged;

            StringFormattedField sfieldA = null;
            StringFormattedField sfieldB = null;

            // sfieldA is the field already named fieldName, sfieldB the one named fieldOldName; on
            // repeated names the last match wins, and both point to the same field when the names
            // are equal.
            for (int j = 0; j < RecordCount; j++)
            {
                FormattedField field = this[j];
                if (field is StringFormattedField)
                {
                    StringFormattedField stringField = field as StringFormattedField;

                    if (stringField.Name == fieldName)
                        sfieldA = stringField;
                    if (stringField.Name == fieldOldName)
                        sfieldB = stringField;
                }
            }

            if(sfieldA == null)
            {
                if (sfieldB == null)
                {
                    addNewField(fieldName, value, ref stringFormattedField, wordsRow, ref result);
                }
                else
                {
                    // An old field holding at most one word is used up by the move: it is dropped
                    // and, unless fieldName is empty, replaced by a new field.
                    if (sfieldB.StringValues.RecordCount <= 1)
                    {
                        stringFormattedField = sfieldB;
                        if (string.IsNullOrEmpty(fieldName))
                        {
                            this.Remove(sfieldB);
                            stringFormattedField = null;
                            result = FieldActions.Removed;
                        }
                        else
                        {
                            this.Remove(sfieldB);
                            addNewField(fieldName, value, ref stringFormattedField, wordsRow, ref result);

                            // Overrides the Added that addNewField set, since the old field was
                            // replaced.
                            result = FieldActions.Renamed;
                        }
                    }
                    else
                    {
                        // The old field keeps its other words; only value moves into a new field,
                        // so the result stays Added.
                        sfieldB.StringValues.Remove(value, wordsRow);
                        addNewField(fieldName, value, ref stringFormattedField, wordsRow, ref result);
                    }
                }
            }
            else
            {
                if (sfieldB != null)
                {
                    // A target already exists: an old field with at most one word that is a
                    // different field is removed, otherwise value is only taken out of the old
                    // list (also when both are the same field), and value is then added to the
                    // target; with no old match the result stays Unchanged.
                    if (sfieldB.StringValues.RecordCount <= 1 && sfieldB != sfieldA)
                    {
                        this.Remove(sfieldB);
                        stringFormattedField = null;

                        result = FieldActions.Removed;
                    }
                    else
                    {
                        sfieldB.StringValues.Remove(value, wordsRow);
                    }
                }
                stringFormattedField = sfieldA;
                stringFormattedField.StringValues.Add(value, wordsRow);
            }

            //sort the strings among all mappers in all fields
            allStringListMappersFromAllFieldsSorted = getAllStringListMappersFromAllFieldsSorted();
            return result;

        }

        /// <summary>
        /// Builds a string field named fieldName whose Format starts as value, seeds its word list
        /// with value, adds it to the resolved list and reports it and Added through the ref
        /// arguments.
        /// </summary>
        private void addNewField(string fieldName, string value, ref StringFormattedField stringFormattedField, WordsVisualizator.WordsRow wordsRow, ref FieldActions result)
        {
            StringFormattedField newFormattedField = new StringFormattedField(Project, this);
            newFormattedField.Name = fieldName;
            newFormattedField.Format = value;
            newFormattedField.StringValues.Add(value, wordsRow);
            Add(newFormattedField);

            stringFormattedField = newFormattedField;

            result = FieldActions.Added;
        }
        /// <summary>
        /// Walks backwards so removals don't shift indices still to be visited. In string fields,
        /// SubFormattedField children whose names are not keys of existingColumnsDictionary are
        /// dropped; e.g. with keys {"city"}, a field holding "city" and "zip" keeps only "city".
        /// </summary>
        public void RemoveAllUnusedFormattedFields(Dictionary<string, StringFormattedField> existingColumnsDictionary)
        {
            for (int j = RecordCount - 1; j >= 0; j--)
            {
                FormattedField field = this[j];
                if (field is StringFormattedField)
                {
                    for (int k = field.Count - 1; k >= 0; k--)
                    {
                        SubFormattedField subField = field[k] as SubFormattedField;
                        if (subField != null)
                        {
                            string name = subField.Name;
                            if (!existingColumnsDictionary.ContainsKey(name))
                            {
                                field.RemoveSubField(subField);
                            }
                        }
                    }
                }
                // Holds for every field type, not just string fields: any field left with no
                // children is removed.
                if (field.Count == 0)
                {
                    MapperToUse.formattedFields.Remove(field);
                }
            }
        }
        /// <summary>
        /// Backward walk, so removing a match does not skip the field that follows it.
        /// </summary>
        public void RemoveAllStringFormattedFields()
        {
            for (int j = MapperToUse.formattedFields.Count - 1; j >= 0; j--)
            {
                FormattedField field = MapperToUse.formattedFields[j];
                if (field is StringFormattedField)
                {
                    MapperToUse.formattedFields.Remove(field);
                }
            }
        }

        /// <summary>
        /// Drops the fields keyed by this mapper's name; SpecType uses it for types with no typed
        /// subfield, RegexStepList before a step list with rules is stored.
        /// </summary>
        private void resetTypedFields()
        {
            RemoveSubFields(Name);
        }
        /// <summary>
        /// Sorts by descending Priority, then by descending string length, so with equal priority
        /// "new york" (8 chars) comes before "york" (4) and claims the text first.
        /// </summary>
        public class StringsAndPrioritiesComparer : IComparer<StringsAndPriorities>
        {
            public int Compare(StringsAndPriorities a, StringsAndPriorities b)
            {
                if (a.Priority < b.Priority)
                    return 1;
                else if (a.Priority > b.Priority)
                    return -1;
                else if (a.StringValue.Length < b.StringValue.Length)
                    return 1;
                else if (a.StringValue.Length > b.StringValue.Length)
                    return -1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Pools the (word, priority) entries of each string field, sorts them, and calls
        /// Invalidate because cached row values were computed from the old list.
        /// </summary>
        private List<StringsAndPriorities> getAllStringListMappersFromAllFieldsSorted()
        {
            List<StringsAndPriorities> result = new List<StringsAndPriorities>();

            for (int i = 0; i < RecordCount; i++)
            {
                FormattedField field = this[i];
                if (field is StringFormattedField)
                {
                    StringFormattedField fieldA = field as StringFormattedField;
                    result.AddRange(fieldA.StringValues.GetStringsAndPrioritiesList(fieldA));
                }
            }

            result.Sort(new StringsAndPrioritiesComparer());

            Invalidate();

            return result;
        }

        /// <summary>
        /// Assigns words of one row's text s to string fields in priority order: each entry whose
        /// word occurs as a whole word sets its field's CachedValue, and the matched text is then
        /// taken out of play for the entries after it.
        /// </summary>
        public void ProcessAllSubFieldsByPriorities(string s, int rowIndex)
        {
            List<StringsAndPriorities> list = AllStringListMappersFromAllFieldsSorted;
            // Matching uses a lowercased copy; restLower loses each word as it is consumed.
            string lower = s.ToLower();
            string restLower = lower;
            // Clearing first means a field with no match in this row ends with an empty
            // CachedValue, not one from an earlier row.
            for (int i = 0; i < list.Count; i++)
            {
                StringsAndPriorities stringsAndPriorities = list[i];
                stringsAndPriorities.StringFormattedField.CachedValue = "";
            }
            for (int i = 0; i < list.Count; i++)
            {
                StringsAndPriorities stringsAndPriorities = list[i];
                string word = stringsAndPriorities.WordValue;

                bool isWholeWord = false;
                extractIfWholeWords(restLower, ref isWholeWord, word);

                if (isWholeWord)
                {
                    // A later, lower-ranked entry of the same field that also matches overwrites
                    // this value.
                    stringsAndPriorities.StringFormattedField.CachedValue = stringsAndPriorities.StringValue;
 
                    // Replace swaps every occurrence of word, not only the whole-word one, for a
                    // fixed marker padded with spaces, so no later entry can match those letters
                    // while words next to them still see whitespace boundaries.
                    restLower = restLower.Replace(word, " *&^&%^%$GHF%$$^KJ7784554 ");
                }
            }

            // Tells callers which row the CachedValue strings now belong to.
            this.lastProcessedRowIndex = rowIndex;
        }

        /// <summary>
        /// Checks only the first occurrence found by IndexOf: it counts when it starts the text or
        /// follows whitespace, and ends the text or is followed by a char from
        /// CharacterSets.SpaceAndStopChars. Example: "john smith" with "smith" gives index 5 after
        /// a space and lastIndex 9, the end, so it matches; "johnson" with "john" fails unless 's'
        /// is in that set. On success isFormatted is set and the matched substring returned, else
        /// "" is returned and the flag is left as it was.
        /// </summary>
        private static string extractIfWholeWords(string lower, ref bool isFormatted, string value)
        {
            string wordFrom = "";
            bool isPrevLetterStop = false;
            int index = -1;
            int lastIndex = -1;
            if (lower.Contains(value))
            {
                index = lower.IndexOf(value);
                lastIndex = (index + value.Length - 1);
                if (index > 0)
                    isPrevLetterStop = !Char.IsWhiteSpace(lower[index - 1]);

                if (!isPrevLetterStop && lastIndex < lower.Length - 1)
                {
                    char[] array = CharacterSets.SpaceAndStopChars;
                    char lastChar = lower[lastIndex + 1];
                    // Counts as a stop until the following char is found in the set.
                    isPrevLetterStop = true;
                    for (int j = 0; j < array.Length; j++)
                    {
                        char stopChar = array[j];
                        if (lastChar == stopChar)
                            isPrevLetterStop = false;
                    }
                }

                if(!isPrevLetterStop)
                {
                    wordFrom = lower.Substring(index, value.Length);
                    isFormatted = true;
                }
            }
            return wordFrom;
        }

        /// <summary>
        /// Marks the cached row values as stale so no row is taken as processed.
        /// </summary>
        public void Invalidate()
        {
            this.LastProcessedRowIndex = -1;
        }
        
        /// <summary>
        /// The Create methods share one pattern: drop the fields keyed by Name, then add one new
        /// typed field to the resolved list.
        /// </summary>
        private void CreateStateField()
        {
            RemoveSubFields(Name);
            StateField item = new StateField(this);
            Add(item);
        }
        private void CreateZipCodeField()
        {
            RemoveSubFields(Name);
            ZipCodeField item = new ZipCodeField(this);
            Add(item);
        }
        private void CreateFirstNameSubField()
        {
            RemoveSubFields(Name);
            FirstNameField item = new FirstNameField(this);
            Add(item);
        }
       
        /// <summary>
        /// The full-name field also gets the project's page registry.
        /// </summary>
        private void CreateFullNameSubField()
        {
            RemoveSubFields(Name);
            FullNameField item = new FullNameField(this, Project.PageRegistry);
            Add(item);
        }
        /// <summary>
        /// Without address merging every mapper gets its own address field; with merging only the
        /// first mapper to reach here becomes the list's master and gets one, and later mappers
        /// create nothing.
        /// </summary>
        private void CreateAddressField()
        {
            bool isCreate = !DirectParentList.MergeAddressFields;

            if(DirectParentList.MergeAddressFields && DirectParentList.MasterAddressFormatMapper == null)
            {
                isCreate = true;
                DirectParentList.MasterAddressFormatMapper = this;
            }

            if (isCreate)
            {
                RemoveSubFields(Name);
                AddressField item = new AddressField(this, Project.PageRegistry);
                Add(item);
            }



        }
        /// <summary>
        /// Int values index SpecTypesStrings, so the order here fixes the display names.
        /// </summary>
        public enum SpecTypes
        {
            Undefined,
            Telephone,
            FirstName,
            LastName,
            FullName,
            Address,
            State,
            Company,
            Email,
            Others,
            Zip,
            CustomRegex,
            Prefix,
            MiddleName,
            Suffix,
            Gender,
            CommonName,
            Street,
            StreetNumber,
            City,
            Country
        };

        /// <summary>
        /// A value outside 0 to 20 throws IndexOutOfRangeException.
        /// </summary>
        public static string SpecType2String(SpecTypes typeName)
        {
            return SpecTypesStrings[(int)typeName];
        }

        /// <summary>
        /// Case-insensitive lookup of the display name; "telephone" matches index 1 and gives
        /// Telephone, while any unknown text gives CustomRegex.
        /// </summary>
        public static SpecTypes String2SpecType(string typeNameString)
        {
            SpecTypes type = SpecTypes.CustomRegex;

            for (int i = 0; i < SpecTypesStrings.Length; i++)
            {
                if (SpecTypesStrings[i].ToLower() == typeNameString.ToLower())
                {
                    type = (SpecTypes)i;
                    break;
                }
            }

            return type;
        }

        /// <summary>
        /// Keeps a candidate only if it scores strictly higher, so on a tie the type checked
        /// earlier wins; an empty or null name is never scored.
        /// </summary>
        private static void checkSetSimilarity(string fieldName, string typeName, SpecTypes type, 
                                               ref SpecTypes mostSimilarType, ref double maxSimilarity)
        {
            if (!string.IsNullOrEmpty(fieldName))
            {
                JaroWinkler jaroMetric4 = new JaroWinkler();

                double result = jaroMetric4.GetSimilarity(typeName.ToLower(), fieldName.ToLower());

                if (result > maxSimilarity)
                {
                    maxSimilarity = result;
                    mostSimilarType = type;
                }
            }
        }
        /// <summary>
        /// Scores the lowercased field name against fixed spellings with Jaro-Winkler and keeps the
        /// best; e.g. "Phone" equals "phone", scores 1.0 and gives Telephone. A best score under
        /// 0.9, or an empty name, gives Undefined.
        /// </summary>
        public static SpecTypes GetMostSimilarTypeByName(string fieldName)
        {
            SpecTypes mostSimilarType = SpecTypes.Undefined;
            double maxSimilarity = 0;

             checkSetSimilarity(fieldName, "telephone", SpecTypes.Telephone, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "phone", SpecTypes.Telephone, ref mostSimilarType, ref maxSimilarity);

             checkSetSimilarity(fieldName, "address", SpecTypes.Address, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "company", SpecTypes.Company, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "email", SpecTypes.Email, ref mostSimilarType, ref maxSimilarity);

             checkSetSimilarity(fieldName, "firstname", SpecTypes.FirstName, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "first name", SpecTypes.FirstName, ref mostSimilarType, ref maxSimilarity);

             checkSetSimilarity(fieldName, "lastname", SpecTypes.LastName, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "last name", SpecTypes.LastName, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "surname", SpecTypes.LastName, ref mostSimilarType, ref maxSimilarity);

             checkSetSimilarity(fieldName, "name", SpecTypes.FullName, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "fullname", SpecTypes.FullName, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "firstlastname", SpecTypes.FullName, ref mostSimilarType, ref maxSimilarity);

             checkSetSimilarity(fieldName, "state", SpecTypes.State, ref mostSimilarType, ref maxSimilarity);
             checkSetSimilarity(fieldName, "zip", SpecTypes.Zip, ref mostSimilarType, ref maxSimilarity);

             

             if (maxSimilarity < SimilarityForNameTreshold)
                 mostSimilarType = SpecTypes.Undefined;

            return mostSimilarType;
        }
        /// <summary>
        /// Stops parent following, drops fields keyed by Name, and adds the new regex field only
        /// when the step list has rules; the field is returned either way.
        /// </summary>
        public RegExField CreateRegExSubField()
        {
            UseParentMapper = false;
            RemoveSubFields(Name);
            RegExField item = new RegExField(this);
            if(RegexStepList.RuleCount > 0)
                Add(item);
            return item;
        }

        public ProjectDocument Project
        {
            get { return project; }
        }
        /// <summary>
        /// A mapper whose name is the project table name always reports true here, whatever was
        /// set.
        /// </summary>
        public bool UseParentMapper
        {
            get { return (Name == ProjectDocument.ProjectTableNames.ProjectTableName) || useParentMapper; }
            set { useParentMapper = value; }
        }
        /// <summary>
        /// Climbs while the current mapper follows its parent, taking the first mapper of each
        /// parent list; e.g. A follows B, B follows C, and C does not follow, so C is used. It
        /// reads the useParentMapper field, so the project-table rule of UseParentMapper does not
        /// take part.
        /// </summary>
        public FieldFormatMapper MapperToUse
        {
            get
            {
                FieldFormatMapper mapper = this;
                if (useParentMapper)
                {
                    while (mapper.parentList != null && mapper.parentList.ParentFieldFormatMappersList != null && mapper.parentList.ParentFieldFormatMappersList.Count > 0)
                    {
                        mapper = mapper.parentList.ParentFieldFormatMappersList[0];
                        if (!mapper.useParentMapper)
                            break;
                    }
                }
                return mapper;              
            }
        }
        public int InputFieldIndex
        {
            get { return inputFieldIndex; }
            set { inputFieldIndex = value; }
        }
        /// <summary>
        /// Reads the resolved mapper's list but sets this mapper's own, which DirectParentList
        /// returns.
        /// </summary>
        public FieldFormatMappersList ParentList
        {
            get { return MapperToUse.parentList; }
            set { parentList = value; }
        }
        public FieldFormatMappersList DirectParentList
        {
            get { return parentList; }
        }
        public string Name
        {
            get { return name; }
        }
        public bool Copy 
        { 
            get { return copy; } 
            set {copy = value;}
        }
            /// <summary>
            /// True when a spec type is set, when the resolved mapper has word replacement rows, or
            /// when any of its fields has a valid format.
            /// </summary>
            public bool Formatted
        {
            get
            {
                bool f = SpecType != SpecTypes.Undefined;
                if (!f)
                {
                    if (MapperToUse.WordReplacements != null)
                        f = MapperToUse.WordReplacements.WordsVisualizator.RecordCount > 0;

                    if (!f)
                    {
                        for (int i = 0; i < MapperToUse.RecordCount; i++)
                        {
                            if (MapperToUse[i].IsFormatValid)
                            {
                                f = true;
                                break;
                            }
                        }
                    }
                }


                return f;

            }
        }
        /// <summary>
        /// The getter works on the resolved mapper and creates the object there lazily; the setter
        /// writes this mapper's own field.
        /// </summary>
        public WordReplacements WordReplacements
        {
            get
            {
                FieldFormatMapper fm = MapperToUse;
                if (fm.wordReplacements == null)
                    fm.wordReplacements = new WordReplacements(fm, InputFieldIndex);
                return fm.wordReplacements;
            }
            set { wordReplacements = value; }
        }
        public bool IsGlobal
        {
            get { return isGlobal; }
            set { isGlobal = value; }
        }

        public List<StringsAndPriorities> AllStringListMappersFromAllFieldsSorted
        {
            get { return allStringListMappersFromAllFieldsSorted; }
        }
        public int LastProcessedRowIndex
        {
            get { return lastProcessedRowIndex; }
            set { lastProcessedRowIndex = value; }
        }

        /// <summary>
        /// Acts only when the value changes. Full name, first name, zip, state and address get a
        /// typed subfield; CustomRegex is left to RegexDescription; other types consult the head
        /// data cleaner.
        /// </summary>
        public SpecTypes SpecType
        {
            get { return specType; }
            set
            {
                if (specType != value)
                {
                    specType = value;
                    // A typed subfield is parsed from this mapper's own column, so, as in
                    // RegexDescription, the mapper stops following its parent before it is made.
                    if (specType == SpecTypes.FullName || specType == SpecTypes.FirstName || specType == SpecTypes.Zip || specType == SpecTypes.State || specType == SpecTypes.Address)
                        UseParentMapper = false;
                    if (specType == SpecTypes.FullName)
                        CreateFullNameSubField();
                    else if (specType == SpecTypes.FirstName)
                        CreateFirstNameSubField();
                    else if (specType == SpecTypes.Zip)
                        CreateZipCodeField();
                    else if (specType == SpecTypes.State)
                        CreateStateField();
                    else if (specType == SpecTypes.Address)
                        CreateAddressField();
                    else if (specType == SpecTypes.CustomRegex)
                    { }

                    else
                    {

                        // The head cleaner's filter rule for this column decides: Company and
                        // Telephone are applied by that rule, other types, or no rule at all, just
                        // drop the typed fields.
                        AbstractDataCleaner dc = DirectParentList.DataFormatter.DataCleaner.GetHeadDataCleaner();

                        CleanerRule filter = dc.FilterList.GetRule(Name);
                        if (filter != null)
                        {
                            if (specType == SpecTypes.Company)
                                filter.ApplyCompanySpec(this);
                            else if (specType == SpecTypes.Telephone)
                                filter.ApplyTelephoneSpec(this);
                            else
                                resetTypedFields();
                        }

                        else
                            resetTypedFields();

                    }

                }


            }
        }

        /// <summary>
        /// Always stores the text; only when Project.Pages has a matching entry does it switch to
        /// CustomRegex, copy and rebuild that entry's regex steps, and create the regex subfield.
        /// </summary>
        public string RegexDescription
        {
            get { return regexDescription; }
            set
            {
                regexDescription = value;

                FieldItem regexDescriptionA = Project.Pages.FindEntry(regexDescription);
                if (regexDescriptionA != null)
                {
                    List<Entry> list = regexDescriptionA.RegexStepList;

                    UseParentMapper = false;
                    SpecType = SpecTypes.CustomRegex;

                    RegexStepList.Set(list);
                    RegexStepList.Rebuild();
                    CreateRegExSubField();
                }
            }
        }
        /// <summary>
        /// Re-creates the typed subfield for first name, full name, zip or address after the flag
        /// changes; other types are left as they are.
        /// </summary>
        public bool Special
        {
            get { return special; }
            set { special = value; 
                if (SpecType == SpecTypes.FirstName)
                    CreateFirstNameSubField();
                else if (SpecType == SpecTypes.FullName)
                    CreateFullNameSubField();
                else if (SpecType == SpecTypes.Zip)
                    CreateZipCodeField();
                else if (SpecType == SpecTypes.Address)
                    CreateAddressField();
            }
        }
        /// <summary>
        /// The characters that split a value into words for the word lists: the same set the
        /// word replacement of CommonField splits on.
        /// </summary>
        public string Separator
        {
            get { return new string(CharacterSets.DefaultWhitespaces()); }
        }
        /// <summary>
        /// A new step list with rules first drops the fields keyed by Name; then, if it has
        /// records, the regex subfield is created. The constructor goes through this setter.
        /// </summary>
        public RegexSteps RegexStepList
        {
            get
            {
                RegexSteps returnValue = null;
                returnValue = regexStepList;
                return returnValue;
            }
            set
            {
                if (value != null && value.RuleCount > 0)
                {
                    resetTypedFields();
                }
                regexStepList = value;
                if (regexStepList.RecordCount > 0)
                {
                    CreateRegExSubField();
                }


            }
        }
        /// <summary>
        /// Grid read on the resolved list: column 0 gives the field's Name, column 1 its Format,
        /// any other column null.
        /// </summary>
        public object GetData(int rowIndex, int colIndex)
        {
            object result;

            FormattedField model = MapperToUse[rowIndex];

            switch ((EditNames)colIndex)
            {
                case EditNames.Name:
                    result = model.Name;
                    break;
                case EditNames.Format:
                    result = model.Format;
                    break;
                default:
                    result = null;
                    break;
            }

            return result;
        }

        public enum EditNames
        {
            Name,
            Format      
        };

        /// <summary>
        /// Writes Name or Format of the resolved field and marks the project unsaved; an unknown
        /// column returns before that mark.
        /// </summary>
        public void SetData(object obj, int rowIndex, int colIndex)
        {
            FormattedField model = MapperToUse[rowIndex];

            switch ((EditNames)colIndex)
            {
                case EditNames.Name:
                    model.Name = (string)obj;
                    break;
                case EditNames.Format:
                    model.Format = (string)obj;
                    break;
                default:
                    return;
            }

            Project.IsSaved = false;
        }

        /// <summary>
        /// Counts the resolved mapper's fields, the same list the indexer reads.
        /// </summary>
        public int RecordCount
        {
            get
            {
                return MapperToUse.formattedFields.Count;
            }
        }

        /// <summary>
        /// One column per EditNames value, so 2.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                return Enum.GetValues(typeof(EditNames)).Length;                
            }
        }

        /// <summary>
        /// Header text for the grid columns; an unknown index gives an empty name.
        /// </summary>
        public string GetColumnName(int colndex)
        {
            string name;

            switch ((EditNames)colndex)
            {
                case EditNames.Name:
                    name = "Name New Column";
                    break;
                case EditNames.Format:
                    name = "Format";
                    break;
                default:
                    name = "";
                    break;
            }

            return name;
        }
    }
}
