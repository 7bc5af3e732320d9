/*
 * Presents the primary data source's merge output fields as a grid, with one row per field plus a
 * spare row, a column for each ColumnOption value, then one column per extra data source naming
 * the extra field mapped onto that row. Refresh takes the document's selected source as primary
 * and every other tree-selected source as extra; the Source setter, and so the constructor, runs
 * it. Each field holds several match definitions, and SetFieldGroup picks the one that the Current
 * accessors, Validate and ToDataTable use. ApplyFieldMatches maps extra fields by exact name and
 * type, then by Jaro-Winkler name similarity, and ToDataTable and LoadFromDataTable save and
 * restore the settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using App.Core;
using App.Index;
using ColumnMapping;
using cymetix.Data.Format;
using SimMetrics.Net.Metric;

namespace Matching
{
    public class FieldMatcher : ITableData
    {
        #region Variables
        private ProjectDocument source;
        private DataSource primarySource;
        /// <summary>
        /// SetData compares values written into the spare row against this text and creates no new
        /// field when they are equal.
        /// </summary>
        public static string NoMatchText = "no match";
        #endregion

        #region Delegates       
        /// <summary>
        /// Raised with no arguments at the end of every Refresh, even when no primary source was
        /// found.
        /// </summary>
        public delegate void ChangedHandler();
        #endregion

        #region Members
        /// <summary>
        /// Assigning the document reruns Refresh, which rebuilds PrimarySource and ExtraSources
        /// from it; the value must not be null, because Refresh calls into it straight away.
        /// </summary>
        public ProjectDocument Source { get { return source; } set { source = value; Refresh(); } }
        public DataSource PrimarySource { get { return primarySource; } set { primarySource = value; } }
        public List<DataSource> ExtraSources { get { return extraSources; } set { extraSources = value; } }
        public ChangedHandler Changed = null;
        private List<DataSource> extraSources = new List<DataSource>();
        /// <summary>
        /// Number of ColumnOption values; it is both the count of option columns and the column
        /// index where the extra-source columns begin.
        /// </summary>
        public int GetFieldKindCount { get { return Enum.GetValues(typeof(ColumnOption)).Length; } }
        public int CountSelectedFields
        {
            get
            {
                int count = 0;
                // Reads PrimarySource without a null check, so it needs a primary source to be
                // set.
                for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
                {
                    MatchField field = PrimarySource.MergeFormat.OutputFieldsList[i];
                    if (field.HasSelectedRecord())
                        count++;
                }
                return count;
            }
        }
        /// <summary>
        /// The number of match definitions on the first output field, taken as the number for all
        /// fields; it is 0 when there is no primary source or no field.
        /// </summary>
        public int GetFirstFieldLevel
        {
            get
            {
                int level = 0;
                if (PrimarySource != null && PrimarySource.MergeFormat.OutputFieldsList.RecordCount > 0 && PrimarySource.MergeFormat != null)
                {
                    MatchField first = PrimarySource.MergeFormat.OutputFieldsList[0];
                    level = first.RecordCount();
                }
                return level;
            }
        }
        /// <summary>
        /// Current match-definition index of the first field, which SetFieldGroup keeps the same on
        /// all fields.
        /// </summary>
        public int GetFirstFieldOrdinal
        {
            get
            {
                int ordinal = 0;
                if (PrimarySource != null && PrimarySource.MergeFormat.OutputFieldsList.RecordCount > 0 && PrimarySource.MergeFormat != null)
                {
                    MatchField first = PrimarySource.MergeFormat.OutputFieldsList[0];
                    ordinal = first.CurrentIndex();
                }
                return ordinal;
            }
        }
        /// <summary>
        /// Because RecordCount counts the spare row, this equals the number of real output fields.
        /// </summary>
        public int LastRecordIndex() { return RecordCount - 1; }
        #endregion

        #region Indexer
        public MatchField this[int Index]
        {
            get
            {
                MatchField field = null;
                // Out-of-range indexes, including the spare row at RecordCount - 1, return null
                // instead of throwing.
                if (PrimarySource != null && Index >= 0 && Index < PrimarySource.MergeFormat.OutputFieldsList.RecordCount)
                {
                    field = PrimarySource.MergeFormat.OutputFieldsList[Index];
                }
                return field;
            }
        }
        public MatchField GetOutputField(int Index) { return this[Index]; }
        #endregion

        #region Constructors
        public FieldMatcher(ProjectDocument dataHolder)
        {
            // Goes through the property so Refresh runs and the primary and extra sources are
            // filled in before the object is used.
            Source = dataHolder;
        }
        #endregion
                
        #region Methods
        public bool Validate(out string errText)
        {
            bool retVal = true;
            StringBuilder errMsg = new StringBuilder();
            // An empty grid is taken to mean the sources were not yet gathered, so Refresh runs
            // before checking.
            if (RecordCount == 0)
                Refresh();// must have come from being loaded

            if (primarySource != null)
            {                
                FieldCollection mergeDataFormat = primarySource.MergeFormat.OutputFieldsList;
                // must have at least one field selected for the merge
                int count;
                int myAlgSetMatchCount;
                int mymyTransferSetMatchCount;
                bool fieldSelected = false;

                // Lookups by name throw while the check runs and are set back to returning null
                // after the block.
                mergeDataFormat.ThrowNotFoundExceptions = true;
                // Each pass moves every field to definition count, so Validate leaves the fields
                // on the last definition and not on the one selected before the call.
                for (count = 0 ; count < GetFirstFieldLevel; count++)
                {
                    fieldSelected = false;
                    SetFieldGroup(count);
                    myAlgSetMatchCount = 0;
                    mymyTransferSetMatchCount = 0;                    
                    // Counts final fields split by their marked flag; checked fields only need one
                    // to exist.
                    for (int i = 0; i < primarySource.MergeFormat.OutputFieldsList.Items.Count ; i++)
                    {
                        MatchField idf = primarySource.MergeFormat.OutputFieldsList.Items[i];
                        if (idf.IsCurrentChecked())
                            fieldSelected = true;
                        if (idf.IsCurrentFinal())
                        {
                            if (idf.IsCurrentMarked())
                                myAlgSetMatchCount++;
                            else
                                mymyTransferSetMatchCount++;
                        }
                    }
                    // Exactly one marked final field is an error, while none or two or more pass.
                    // With two definitions where the second has one such field, the message gets a
                    // header for definition 2.
                    if (myAlgSetMatchCount == 1)
                    {
                        retVal = false;
                        InsertFieldHeader(errMsg, count);
                        errMsg.AppendLine(UiText.MergeFieldErrNoTwoField());
                    }
                    // The same single-field rule holds for final fields that are not marked.
                    if (mymyTransferSetMatchCount == 1)
                    {
                        retVal = false;
                        InsertFieldHeader(errMsg, count);
                        errMsg.AppendLine(UiText.MergeFieldErrNoOneSelected());
                    }
                    if (!fieldSelected)
                    {
                        retVal = false;
                        InsertFieldHeader(errMsg, count);
                        errMsg.AppendLine(UiText.MergeFieldErrNoSelected());
                    }
                }  
                // check the fields map onto each other correctly
                if(retVal)
                {
                    // Mapping is checked only when every definition passed; because &= evaluates
                    // its right side each time, all extra sources are matched even after one
                    // fails.
                    for (int i = 0; i < ExtraSources.Count; i++)
                    {
                        DataSource idc = ExtraSources[i];
                        idc.MergeFormat.OutputFieldsList.ThrowNotFoundExceptions = false;
                        retVal &= idc.MergeFormat.OutputFieldsList.TryMatchingFields(primarySource.MergeFormat.OutputFieldsList);
                    }
                    if (!retVal)
                    {
                        errMsg.AppendLine(UiText.Empty());
                        errMsg.AppendLine(UiText.MergeFieldErrPleaseReview());
                        errMsg.AppendLine(UiText.MergeFieldErrViewInMatchingForm());
                    }
                }
                // Past the block, missing names give null again.
                mergeDataFormat.ThrowNotFoundExceptions = false;
            }            

            errText = errMsg.ToString();
            return retVal;
        }
        private static void InsertFieldHeader(StringBuilder errMsg, int i)
        {
            errMsg.Append(UiText.MergeFieldErrHeader());
            // The header shows a 1-based number, so definition index 0 is reported as 1.
            errMsg.Append((i+1).ToString());
            errMsg.AppendLine(UiText.MergeFieldErrFooter());
        }
        public void Refresh()
        {
            // Extras are rebuilt from scratch, so sources added earlier with AddSource are
            // dropped.
            ExtraSources.Clear();
            PrimarySource = Source.FindSelectedSource();
        
            if (PrimarySource != null)
            {
                PrimarySource.MergeFormat.OutputFieldsList.ThrowNotFoundExceptions = false;
                for (int i = 0; i < Source.SourceCount; i++)
                {
                    DataSource dataMatchCriteria = Source.SourceAt(i);
                    // The primary is skipped by reference, and only sources whose tree node is
                    // selected become extras, kept in the document's order, which sets the extra
                    // column order.
                    if (dataMatchCriteria != PrimarySource && dataMatchCriteria.TreeNodeSelected)
                        AddSource(dataMatchCriteria);
                }
            }
            // Listeners run after the lists are rebuilt, so they see the new column count.
            if (Changed != null)
            {
                Changed();
            }            
        }                        
        public bool HasMatchingFields(DataSource definableMatchCriteria)
        {
            bool retVal = false;
            // The primary source never counts as having matches with itself.
            if (definableMatchCriteria != PrimarySource)
            {
                FieldCollection inners = definableMatchCriteria.MergeFormat.OutputFieldsList;

                for (int i = 0; i < inners.RecordCount; i++)
                {
                    MatchField inner = inners[i];
                    // True as soon as any field of the source has non-empty Text, meaning it is
                    // mapped onto a primary field.
                    retVal = (!string.IsNullOrEmpty(inner.Text));
                    if (retVal)
                        break;
                }
            }
            return retVal;
        }
        public void ApplyFieldMatches(DataSource definableMatchCriteria, double tm)
        {
            if (PrimarySource != null && definableMatchCriteria != PrimarySource)
            {
                FieldCollection inner = definableMatchCriteria.MergeFormat.OutputFieldsList;
                FieldCollection thisdf = PrimarySource.MergeFormat.OutputFieldsList;
                // All mappings of the source are cleared first, so automatic matching starts from
                // no mappings and does not keep earlier manual choices.
                ChangeRestrictions(inner);

                // Exact matches are made before fuzzy ones, so the similarity pass can only pair
                // fields that still have no mapping.
                ChangeNamesAndTypes(definableMatchCriteria, inner, thisdf);
                // tm is the similarity threshold; only pairs scoring strictly above it are mapped.
                ChangeMatches(definableMatchCriteria, inner, thisdf, tm);
            }
        }
        private static void ChangeRestrictions(FieldCollection inner)
        {
            for (int i = 0; i < inner.RecordCount; i++)
            {
                MatchField inn = inner[i];
                inn.SetText(UiText.Empty());
            }
        }
        private static void ChangeNamesAndTypes(DataSource definableMatchCriteria, FieldCollection inner, FieldCollection outsideMap)
        {
            for (int i = 0; i < inner.RecordCount; i++)
            {
                MatchField inn = inner[i];
                for (int j = 0; j < outsideMap.RecordCount; j++)
                {
                    MatchField outs = outsideMap[j];
                    bool ok = false;
                    // Names are compared without case, and the value types must also be equal:
                    // "ID" int matches "id" int but not "id" string.
                    if (inn.Name.ToLower() == outs.Name.ToLower() && inn.ValueType == outs.ValueType)
                    {
                        ok = true;
                    }
                    // A nonzero SpecType equal on both sides also matches, whatever the names, but
                    // only while the extra field still has empty Text.
                    if (inn.SpecType() != 0 && inn.SpecType() == outs.SpecType() && string.IsNullOrEmpty(inn.Text))
                    {
                        ok = true;
                    }
                    if (ok)
                    {
                        definableMatchCriteria.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(inn, outs.Name);
                    }
                }
            }
        }
        private static void ChangeMatches(DataSource definableMatchCriteria, FieldCollection inner, FieldCollection outsideMap, double tm)
        {
            // Builds every pairing of extra and primary fields, so 10 extra and 8 primary fields
            // give 80 scored pairs.
            List<ScoredFieldPair> local = new List<ScoredFieldPair>();
            for (int i = 0; i < inner.RecordCount; i++)
            {
                for (int j = 0; j < outsideMap.RecordCount; j++)
                {
                    MatchField outs = outsideMap[j];
                    MatchField inn = inner[i];
                    ScoredFieldPair m = new ScoredFieldPair(outs, inn);
                    local.Add(m);
                }
            }
            // Sorting best score first lets each field take its closest partner before weaker
            // pairs are looked at.
            local.Sort(compareMatchy);
            for (int i = 0; i < local.Count; i++)
            {
                ScoredFieldPair m = local[i];
                // A pair is applied only while both its fields still have empty Text. With tm 0.9,
                // a pair scoring exactly 0.9 is not mapped.
                if (m.Score > tm && m.BothUnmapped())
                {
                    definableMatchCriteria.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(m.Second, m.First.Name);
                }
            }
        }
        private static int compareMatchy(ScoredFieldPair a, ScoredFieldPair b)
        {
            // Orders by descending score; equal scores compare as 0, so their relative order after
            // sorting is not fixed.
            int retVal = 0;
            if (a.Score > b.Score)
                retVal = -1;
            else if (a.Score < b.Score)
                retVal = 1;
            return retVal;
        }
        public void AddSource(DataSource definableMatchCriteria)
        {
            ExtraSources.Add(definableMatchCriteria);
        }
        private DataTable BuildMappedDataTable()
        {
            DataTable dataTable = new DataTable(UiText.ExtractTemplate());
            dataTable.Columns.Add(new DataColumn(ColumnOption.Name.ToString(), typeof(System.String), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.PrimaryKey.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.Selected.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.ToTransfer.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.CrossColumn.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.Fuzzy.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            // This column holds a nested DataTable per row, with one row per extra source naming
            // the mapped extra field.
            dataTable.Columns.Add(new DataColumn(ColumnOption.MappedOrdinal.ToString(), typeof(System.Data.DataTable), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.HierarchyIndex.ToString(), typeof(System.Int32), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.Algo.ToString(), typeof(System.Int32), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.FuzzyLevel.ToString(), typeof(System.Int32), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.Acronym.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            // Column names come from enum member names, so renaming a ColumnOption or MergeMode
            // member stops saved tables from loading.
            dataTable.Columns.Add(new DataColumn(MergeMode.Ascending.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(MergeMode.MergePriorityIndex.ToString(), typeof(System.Int32), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(MergeMode.MergeUsingThisField.ToString(), typeof(System.Boolean), UiText.Empty(), MappingType.Element));
            dataTable.Columns.Add(new DataColumn(ColumnOption.MatchDefinitionIndex.ToString(), typeof(int), UiText.Empty(), MappingType.Element));
            return dataTable;
        }
        private DataTable BuildMappedOrdinalDataTable()
        {
            DataTable dataTable = new DataTable(UiText.MappedOrdinalTemplate());
            dataTable.Columns.Add(new DataColumn(UiText.MappedOrdinalColumnTitle(), typeof(System.String), UiText.Empty(), MappingType.Element));
            return dataTable;
        }
        public DataTable ToDataTable()
        {
            DataTable dataTable = BuildMappedDataTable();
            for (int k = 0; k < GetFirstFieldLevel; k++)
            {
                SetFieldGroup(k);
                // Runs over the real fields only, because LastRecordIndex equals the field count
                // and the spare row has no data.
                for (int i = 0; i < LastRecordIndex(); i++)
                {
                    DataRow row = dataTable.NewRow();
                    row[ColumnOption.Name.ToString()] = GetData(i, (int)ColumnOption.Name);
                    row[ColumnOption.PrimaryKey.ToString()] = GetData(i, (int)ColumnOption.PrimaryKey);
                    row[ColumnOption.Selected.ToString()] = GetData(i, (int)ColumnOption.Selected);
                    row[ColumnOption.ToTransfer.ToString()] = GetData(i, (int)ColumnOption.ToTransfer);
                    row[ColumnOption.CrossColumn.ToString()] = GetData(i, (int)ColumnOption.CrossColumn);
                    row[ColumnOption.Fuzzy.ToString()] = GetData(i, (int)ColumnOption.Fuzzy);
                    row[ColumnOption.HierarchyIndex.ToString()] = GetData(i, (int)ColumnOption.HierarchyIndex);
                    // GetData gives the algorithm as formatted text, so it is parsed back and
                    // saved as the enum's int value.
                    var Algo = GetData(i, (int)ColumnOption.Algo);
                    MatchField.MatchAlgo AlgoText = MatchField.ParseAlgo((string)Algo);
                    row[ColumnOption.Algo.ToString()] = (int)AlgoText;

                    row[ColumnOption.FuzzyLevel.ToString()] = GetData(i, (int)ColumnOption.FuzzyLevel);
                    row[ColumnOption.Acronym.ToString()] = GetData(i, (int)ColumnOption.Acronym);

                    DataTable mappedDataTable = BuildMappedOrdinalDataTable();
                    // Nested row j belongs to extra source j, so loading expects the same extra
                    // sources in the same order.
                    for (int j = 0; j < ExtraSources.Count; j++)
                    {
                        DataRow row2 = mappedDataTable.NewRow();

                        row2[0] = GetData(i, j + GetFieldKindCount);
                        mappedDataTable.Rows.Add(row2);
                    }

                    row[ColumnOption.MappedOrdinal.ToString()] = mappedDataTable;
                    row[ColumnOption.MatchDefinitionIndex.ToString()] = k;
                    // These three values are not per definition and are copied the same into each
                    // definition's row.
                    row[MergeMode.Ascending.ToString()] = PrimarySource.MergeFormat.OutputFieldsList[i].IsFinal();
                    row[MergeMode.MergePriorityIndex.ToString()] = PrimarySource.MergeFormat.OutputFieldsList[i].GetCheckpoint();
                    row[MergeMode.MergeUsingThisField.ToString()] = PrimarySource.MergeFormat.OutputFieldsList[i].IsPrepared();

                    dataTable.Rows.Add(row);
                }                
            }
            return dataTable;
        }
        public void LoadFromDataTable(DataTable savedTable)
        {
            // All definitions after the first are removed, so loading rebuilds them from the saved
            // rows.
            TrimFieldsFrom(1);
            int lastDefinition = 0;
            for (int i = 0; i < savedTable.Rows.Count; i++)
            {
                DataRow row = savedTable.Rows[i];
                string fieldName = (string)row[ColumnOption.Name.ToString()];
                int matchDefinition  = 0;
                // Tables without this column load every row into definition 0.
                if (row.Table.Columns.Contains(ColumnOption.MatchDefinitionIndex.ToString()))
                {
                    matchDefinition = (int)row[ColumnOption.MatchDefinitionIndex.ToString()];
                }
                MatchField field = PrimarySource.MergeFormat.OutputFieldsList[fieldName];
                // A name not found in definition 0 becomes a new empty extra field only when the
                // row index equals the current field count. With 3 fields, row 3 named "X" is
                // appended, but a missing name at row 1 is skipped.
                if (field == null && matchDefinition == 0 && i == PrimarySource.MergeFormat.OutputFieldsList.RecordCount)
                {                    
                    field = PrimarySource.MergeFormat.AddExtraEmptyField();
                    field.Name = fieldName;                    
                }
                // Rows must be grouped by definition in ascending order: when the index changes, a
                // new definition is added to every field and made current. Rows for definitions 0,
                // 0, 1, 1 add one definition at the third row.
                if (lastDefinition != matchDefinition)
                {                    
                    ResetFieldValidation();
                    AllFieldsValid();
                    lastDefinition = matchDefinition;
                }

                if (field != null)
                {
                    field.SetCurrentChecked((bool)row[ColumnOption.Selected.ToString()]);
                    field.SetPending((bool)row[ColumnOption.ToTransfer.ToString()]);
                    field.SetCurrentMarked((bool)row[ColumnOption.CrossColumn.ToString()]);
                    field.SetCurrentValue((bool)row[ColumnOption.Fuzzy.ToString()]);

                    // Optional columns are read only when present; when a column is missing, the
                    // field keeps its current value.
                    if (row.Table.Columns.Contains(ColumnOption.Acronym.ToString()))
                        field.SetCurrentLocked((bool)row[ColumnOption.Acronym.ToString()]);
                    if (row.Table.Columns.Contains(ColumnOption.HierarchyIndex.ToString()))
                        field.SetGroupId((int)row[ColumnOption.HierarchyIndex.ToString()]);
                    if (row.Table.Columns.Contains(ColumnOption.Algo.ToString()))
                        field.SetAlgo((MatchField.MatchAlgo)row[ColumnOption.Algo.ToString()]);

                    DataTable dataTable = (DataTable) row[ColumnOption.MappedOrdinal.ToString()];
                    // Each nested row must exist for every current extra source, so a table saved
                    // with fewer extra sources fails here.
                    for (int j = 0; j < ExtraSources.Count; j++)
                    {
                        DataSource myAppDataModel = ExtraSources[j];
                        // DBNull means the primary field had no mapped field in that extra source.
                        object myo = dataTable.Rows[j][0];
                        if (myo != DBNull.Value)
                        {
                            string mapped = (string)myo;
                            MatchField field2 = myAppDataModel.MergeFormat.OutputFieldsList[mapped];
                            if (field2 != null)
                            {
                                // Mapping is restored by writing the primary field's name into the
                                // extra field's Text.
                                field2.SetText(fieldName);
                            }
                        }
                    }  
                    // These merge settings are written for each row, so the last definition's row
                    // for a field sets their final value.
                    field.SetFinal((bool)row[MergeMode.Ascending.ToString()]);
                    field.SetGroupCheckpoint((int)row[MergeMode.MergePriorityIndex.ToString()]);
                    field.SetPrepared((bool)row[MergeMode.MergeUsingThisField.ToString()]);
                }
            }
        }        
        public bool TryGetFieldType(int fieldIndex, out Type Type)
        {
            bool retVal = true;
            // The out value starts as string and is returned unchanged when the index is out of
            // range or the types conflict.
            Type = typeof(string);
            if (fieldIndex >0 && fieldIndex < PrimarySource.MergeFormat.OutputFieldsList.RecordCount)
            {
                retVal = true;
                MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[fieldIndex];
                // An empty extra field has no type of its own, so the first mapped extra field
                // with a value supplies it.
                Type type = mergeDataField is EmptyExtraField ? null : mergeDataField.ValueType;
                for (int j = 0; j < ExtraSources.Count; j++)
                {
                    DataSource iamd = ExtraSources[j];
                    MatchField outField = iamd.MergeFormat.OutputFieldsList.FindMappedField(mergeDataField.Name);
                    if (outField != null && !string.IsNullOrEmpty(outField.Text))
                    {
                        if (type == null)
                            type = outField.ValueType;
                        // Any mapped extra field of another type fails the check: a primary int
                        // with mapped int and string fields returns false.
                        if (outField.ValueType != type)
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
                // With an empty extra field and no mapped values the out type stays null and the
                // method returns true.
                if (retVal)
                    Type = type;
            }
            return retVal;
        }
        public bool HasSourceValue(int fieldIndex)
        {
            // True once any extra source has a field mapped to this field's name with non-empty
            // Text.
            bool retVal = false;            
            MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[fieldIndex];            
            for (int j = 0; j < ExtraSources.Count; j++)
            {
                DataSource iamd = ExtraSources[j];
                MatchField outField = iamd.MergeFormat.OutputFieldsList.FindMappedField(mergeDataField.Name);
                if (outField != null && !string.IsNullOrEmpty(outField.Text))
                {
                    retVal = true;
                    break;
                }
            }            
            return retVal;
        }
        public static string BuildFieldName(string baseName , int index)
        {
            // Puts the index between the two UiText ordinal delimiters after the base name;
            // GetColumnName passes a 1-based index.
            string retVal = baseName + UiText.OrdinalExpressionStart() + index.ToString() + UiText.OrdinalExpressionEnd();
            return retVal;
        }
        public void ClearFieldFlags()
        {
            if (PrimarySource != null)
            {
                for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
                {
                    MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[i];
                    // Resets each field's current definition index, as the last step after
                    // trimming definitions.
                    mergeDataField.ResetIndex();
                }
            }
        }
        public void SetFieldGroup(int MergeFieldNumber)
        {
            if (PrimarySource != null)
            {
                for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
                {
                    MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[i];
                    // Moves every field to the same definition so the Current accessors in GetData
                    // and SetData read and write that one.
                    mergeDataField.MoveToIndex(MergeFieldNumber);
                }
            }
        }
        public bool AllFieldsValid()
        {
            bool result = true;
            for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
            {
                MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[i];
                // Moves each field to its next definition and stops at the first that cannot move,
                // leaving fields before it advanced and those after it unchanged.
                if (!mergeDataField.MoveNext())
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
        public void ResetFieldValidation()
        {
            for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
            {
                MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[i];
                // Adds one more definition record to each field; LoadFromDataTable follows it with
                // AllFieldsValid to step onto it.
                mergeDataField.AddRecord();
            }
        }
        public void ClampFieldValues(int MergeFieldNumber)
        {
            for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
            {
                MatchField mergeDataField = PrimarySource.MergeFormat.OutputFieldsList[i];
                // Only fields that have a record at that index lose it, so fields with fewer
                // definitions are left alone.
                if (mergeDataField.RecordCount() > MergeFieldNumber)
                    mergeDataField.RemoveRecord(MergeFieldNumber);
            }
        }
        public void TrimFieldsFrom(int MergeFieldNumber)
        {
            // Removes definitions from the highest index down to MergeFieldNumber, so earlier
            // removals never shift the ones still to go: with 4 definitions, TrimFieldsFrom(1)
            // removes 3, 2, 1.
            for (int i = GetFirstFieldLevel - 1; i >= MergeFieldNumber; i--)
            {
                ClampFieldValues(i);
            }
            ClearFieldFlags();            
        }
        public bool NoneExcluded()
        {
            bool retVal = true;
            // Runs through the spare row too, where the indexer returns null, hence the null
            // check.
            for (int i = 0; i < RecordCount; i++)
            {
                MatchField field = this[i];
                if (field != null && field.HasPendingState())
                {
                    retVal = false;
                    break;
                }
            }
            return retVal;
        }

        #endregion

        #region DataGridHolder        
        public int RecordCount
        {
            get
            {
                int count = 0;
                if (PrimarySource != null && PrimarySource.MergeFormat != null)
                    count = PrimarySource.MergeFormat.OutputFieldsList.RecordCount + 1;
                return count;
            }
        }
        /// <summary>
        /// Option columns come first, then one column per extra source in ExtraSources order.
        /// </summary>
        public int ColumnCount { get { return GetFieldKindCount + ExtraSources.Count; } }
        public string GetColumnName(int columnIndex)
        {
            string retVal = UiText.Empty();
            if (columnIndex < GetFieldKindCount)
            {
                switch ((ColumnOption)columnIndex)
                {
                    case ColumnOption.Name:
                        if (PrimarySource != null)
                        {
                            ExportTarget fn = PrimarySource.FileLayout.FileHeader;
                            // The Name column title shows the primary file header's name with its
                            // Spec between the ordinal delimiters.
                            retVal = fn.Name + UiText.OrdinalExpressionStart() + fn.Spec.ToString() + UiText.OrdinalExpressionEnd();
                        }
                        else
                            retVal = UiText.ColumnName();
                        break;
                    case ColumnOption.PrimaryKey:
                        retVal = UiText.ColumnPrimaryKey();
                        break;
                    case ColumnOption.Selected:
                        retVal = UiText.ColumnSelected();
                        break;
                    case ColumnOption.ToTransfer:
                        retVal = UiText.ColumnToTransfer();
                        break;
                    case ColumnOption.Fuzzy:
                        retVal = UiText.ColumnFuzzy();
                        break;
                    case ColumnOption.ExactMatch:
                        retVal = UiText.ColumnExactMatch();
                        break;
                    case ColumnOption.CrossColumn:
                        retVal = UiText.ColumnCrossColumn();
                        break;
                    case ColumnOption.MappedOrdinal:
                        retVal = UiText.ColumnMappedOrdinal();
                        break;
                    case ColumnOption.HierarchyIndex:
                        retVal = UiText.ColumnHierarchyIndex();
                        break;
                    case ColumnOption.Algo:
                        retVal = UiText.ColumnAlgo();
                        break;
                    case ColumnOption.FuzzyLevel:
                        retVal = UiText.ColumnFuzzyLevel();
                        break;
                    case ColumnOption.Acronym:
                        retVal = UiText.ColumnAcronym();
                        break;
                    case ColumnOption.MasterOnThis:
                        retVal = UiText.ColumnMasterOnThis();
                        break;
                    case ColumnOption.Order:
                        retVal = UiText.ColumnOrder();
                        break;
                    case ColumnOption.MatchDefinitionIndex:
                        retVal = UiText.ColumnMatchDefinitionIndex();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                int index = columnIndex - GetFieldKindCount;
                if (index >= 0 && index < ExtraSources.Count)
                {
                    DataSource definableMatchCriteria = ExtraSources[index];
                    ExportTarget fn = definableMatchCriteria.FileLayout.FileHeader;
                    // Extra columns are numbered from 1: the first column after the option columns
                    // is titled with index 1.
                    retVal = BuildFieldName(fn.Name, index + 1);
                }
            }
            return retVal;
        }

        public object GetData(int rowIndex, int columnIndex)
        {
            object retval = null;
            // The spare row and any row past it return null for every column.
            if (PrimarySource != null && rowIndex < PrimarySource.MergeFormat.OutputFieldsList.RecordCount)
            {
                if (columnIndex < GetFieldKindCount)
                {
                    switch ((ColumnOption)columnIndex)
                    {
                        case ColumnOption.Name:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].Name;
                            break;
                        case ColumnOption.PrimaryKey:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsSelected();
                            break;
                        case ColumnOption.Selected:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsCurrentChecked();
                            break;
                        case ColumnOption.ToTransfer:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsPending();
                            break;
                        case ColumnOption.Fuzzy:
                            // Several columns read flags under other names, so Fuzzy shows
                            // IsCurrentActive and CrossColumn shows IsCurrentFinal.
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsCurrentActive();
                            break;
                        case ColumnOption.ExactMatch:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsCurrentMarked();
                            break;
                        case ColumnOption.CrossColumn:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsCurrentFinal();
                            break;
                        case ColumnOption.HierarchyIndex:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].GroupId();
                            break;
                        case ColumnOption.Algo:
                            // The algorithm is returned as text, which ToDataTable parses back to
                            // an int.
                            retval = MatchField.FormatAlgo(PrimarySource.MergeFormat.OutputFieldsList[rowIndex].Algo());
                            break;
                        case ColumnOption.FuzzyLevel:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].GetOrder();
                            break;
                        case ColumnOption.Acronym:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsCurrentLocked();
                            break;
                        case ColumnOption.MasterOnThis:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsMarked();
                            break;
                        case ColumnOption.Order:
                            retval = PrimarySource.MergeFormat.OutputFieldsList[rowIndex].IsConfirmed();
                            break;                       
                        default:
                            break;
                    }
                }
                else
                {
                    // Shows the name of the extra field mapped to this row's primary field, or
                    // null when none is mapped.
                    int index = columnIndex - GetFieldKindCount;
                    if (index >= 0 && index < ExtraSources.Count)
                    {
                        DataSource definableMatchCriteria = ExtraSources[index];
                        MatchField outerField = PrimarySource.MergeFormat.OutputFieldsList[rowIndex];
                        MatchField outfield = definableMatchCriteria.MergeFormat.OutputFieldsList.FindMappedField(outerField.Name);
                        if (outfield != null)
                        {
                            retval = outfield.Name;
                        }
                    }
                }
            }
            return retval;
        }
        /// <summary>
        /// Writing any flag column sets IsSaved to false. Writing an extra-source cell maps the
        /// named extra field to this primary field, or clears the old mapping when the name is
        /// unknown. Writing into the spare row creates an empty extra field named after the value
        /// and then calls itself again for the same cell.
        /// </summary>
        public void SetData(object value, int rowIndex, int columnIndex)
        {
            if (PrimarySource != null)
            {
                if (rowIndex < PrimarySource.MergeFormat.OutputFieldsList.RecordCount)
                {
                    MatchField outerField = PrimarySource.MergeFormat.OutputFieldsList[rowIndex];
                    // Called before every change in a real row, whichever column is written.
                    PrimarySource.MergeFormat.OutputFieldsList.DisableClearCriteriaStatus();                   
                    if (columnIndex < GetFieldKindCount)
                    {
                        switch ((ColumnOption)columnIndex)
                        {
                            // Name and PrimaryKey writes are ignored, so these columns cannot be
                            // edited through the grid.
                            case ColumnOption.Name:
                                break;
                            case ColumnOption.PrimaryKey:
                                break;
                            case ColumnOption.Selected:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCurrentChecked((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.ToTransfer:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetPending((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.Fuzzy:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCurrentValue((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.ExactMatch:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCurrentFlag((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.CrossColumn:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCurrentMarked((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.Acronym:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCurrentLocked((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.MasterOnThis:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetMarked((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.Order:
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetConfirmed((bool)value);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.HierarchyIndex:
                                // Text that does not parse and any other type both give 0 because
                                // TryParse sets 0 on failure.
                                int num = 0;
                                if (value is string)
                                    int.TryParse( (string)value, out num);
                                else if (value is int)
                                    num = (int)value;
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetGroupId(num);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.Algo:                                
                                MatchField.MatchAlgo algo = MatchField.MatchAlgo.None;
                                // A failed cast or parse is swallowed, and the algorithm falls
                                // back to None.
                                try
                                {
                                    if (value is int)
                                        algo = (MatchField.MatchAlgo)value;
                                    else if (value is string)
                                        algo = MatchField.ParseAlgo((string)value);
                                }
                                catch
                                {
                                }
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetAlgo(algo);
                                Source.IsSaved = false;
                                break;
                            case ColumnOption.FuzzyLevel:
                                int level = 0;
                                if (value is string)
                                    int.TryParse((string)value, out level);
                                else if (value is int)
                                    level = (int)value;
                                PrimarySource.MergeFormat.OutputFieldsList[rowIndex].SetCheckpoint(level);
                                Source.IsSaved = false;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        int index = columnIndex - GetFieldKindCount;
                        if (index >= 0 && index < ExtraSources.Count)
                        {
                            DataSource definableMatchCriteria = ExtraSources[index];
                            // The written value must be a string, since it is cast before the
                            // lookup by name.
                            MatchField outField = definableMatchCriteria.MergeFormat.OutputFieldsList[(string)value];
                            if (outField != null)
                            {
                                // The field this primary field had gives way to the one named.
                                definableMatchCriteria.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(definableMatchCriteria.MergeFormat.OutputFieldsList.FindMappedField(outerField.Name), UiText.Empty());
                                definableMatchCriteria.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(outField, outerField.Name);
                            }
                            else
                            {
                                // An unknown name removes the current mapping for this row; when
                                // nothing is mapped, GetData returns null and nothing changes.
                                var outerFieldName = (string)GetData(rowIndex, columnIndex);
                                if (outerFieldName is string)
                                {
                                    outField = definableMatchCriteria.MergeFormat.OutputFieldsList[(string)outerFieldName];
                                    definableMatchCriteria.MergeFormat.OutputFieldsList.MapMergeInFieldToOuterFieldName(outField, UiText.Empty()); // sets to empty
                                }
                            }
                        }
                    }
                    // Runs after every edit so empty extra fields left without any mapped value
                    // are handed on for remapping.
                    SetFieldCannotBeEmpty();
                }
                else
                {
                    // Only extra-source columns of the spare row create fields; option columns
                    // there are ignored.
                    if (rowIndex == PrimarySource.MergeFormat.OutputFieldsList.RecordCount && columnIndex >= GetFieldKindCount)
                    {
                        // This is the same selected source that Refresh made primary, so the new
                        // field is added to the primary list.
                        DataSource definableMatchCriteria = Source.FindSelectedSource();
                        if (definableMatchCriteria != null && value is string)
                        {                            
                            string newValue = (value as String);
                            if(newValue != NoMatchText)
                            {
                                EmptyExtraField inner = definableMatchCriteria.MergeFormat.AddExtraEmptyField();
                                // The name may be changed to avoid clashing with an existing
                                // field, and the new field takes the adjusted name.
                                DataFormatter.CheckNameInFieldsList(definableMatchCriteria.MergeFormat.OutputFieldsList, ref newValue);
                                inner.Name = newValue;
                                // Once the new field is in the list the row count has grown, so
                                // the second call takes the first branch and maps the extra field
                                // named value onto the new row.
                                SetData(value, rowIndex, columnIndex);                                
                            }
                        }
                    }
                }
            }
        }
        private void SetFieldCannotBeEmpty()
        {
            if (PrimarySource != null)
            {
                for (int i = 0; i < PrimarySource.MergeFormat.OutputFieldsList.RecordCount; i++)
                {
                    MatchField outerField = PrimarySource.MergeFormat.OutputFieldsList[i];
                    // Only empty extra fields that no extra source maps with a value are passed to
                    // ReMapInnerFieldToMasterField.
                    if (outerField is EmptyExtraField && !HasSourceValue(i))
                    {
                        primarySource.MergeFormat.OutputFieldsList.ReMapInnerFieldToMasterField(outerField);
                    }
                }
            }
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Pairs a primary field (First) with an extra field (Second) and scores their names once,
        /// when built.
        /// </summary>
        private class ScoredFieldPair
        {
            private MatchField first;
            private MatchField second;
            private double score;

            public ScoredFieldPair(MatchField first, MatchField second)
            {
                this.first = first;
                this.second = second;
                JaroWinkler metric = new JaroWinkler();
                // Names are lowercased before scoring so case never changes the score; a new
                // metric object is created for each pair.
                score = metric.GetSimilarity(first.Name.ToLower(), second.Name.ToLower());
            }
            public MatchField First { get { return first; } }
            public MatchField Second { get { return second; } }
            public double Score { get { return score; } }
            public bool BothUnmapped()
            {
                // Both fields need empty Text, so a pair is skipped when either side already has a
                // mapping.
                bool retVal = string.IsNullOrEmpty(first.Text) && string.IsNullOrEmpty(second.Text);
                return retVal;
            }
        }
        #endregion
    }    
}
