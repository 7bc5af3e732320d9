/*
 * Keeps an ordered list of Entry rules and runs them over text. Adjacent rules sharing a Group
 * value form a group. Rebuild regroups them, renumbers Group and Number and marks conflicts;
 * Groups, GroupLevel and HasConflicts are current only after it runs. Apply runs each group
 * through RunGroup, chaining replacements within it and collecting match groups, then merges
 * results by group name. Rules are edited cell by cell through ITableData, with a rebuild and an
 * arrayChanged call after each change, and are saved and loaded through a DataTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using cymetix.Data.Format;
using Matching;

namespace Dialogs
{
    public class RegexSteps : ITableData
    {
        public delegate void CatalogChangeHandler(RegexSteps sender);

        /// <summary>
        /// The values index fieldNames and are the field numbers used by GetData, SetData and
        /// GetColumnName, so the enum and the array must stay in the same order.
        /// </summary>
        public enum Column
        {
            Group = 0,
            Number = 1,
            Pattern = 2,
            Replacement = 3,
            IgnoreCase = 4,
            RightToLeft = 5,
            Multiline = 6,
            Singleline = 7,
            IgnorePatternWhitespace = 8,
            EcmaScript = 9,
            ExplicitCapture = 10,
            CultureInvariant = 11
        }

        private static string[] fieldNames = new string[] { "Group", "no", "Regex", "Replacement", "IGNC", "RTL", "ML", "SL", "IWS", "ECMA", "EC", "Cul" };

        private readonly FieldFormatMapper mapper;
        private string tableName;
        private int groupLevel;
        private bool hasConflicts;
        /// <summary>
        /// Set by Rebuild to the pattern of the last PatternOnly rule in the first group; left
        /// unchanged when there is none.
        /// </summary>
        public string FirstPattern;
        /// <summary>
        /// Called at the end of SetData, after Rebuild.
        /// </summary>
        public CatalogChangeHandler arrayChanged;
        private List<Entry> entries = new List<Entry>();
        /// <summary>
        /// Each inner list holds the same Entry objects as entries, grouped by Rebuild.
        /// </summary>
        private List<List<Entry>> groups = new List<List<Entry>>();

        public RegexSteps(FieldFormatMapper mpp)
        {
            mapper = mpp;
        }
        public RegexSteps(string name)
        {
            tableName = name;
        }

        private string OptionsColumnName
        {
            get { return UiText.aje(); }
        }

        public Entry this[int index]
        {
            get
            {
                return this.entries[index];
            }
            set
            {
                entries[index] = value;
            }
        }

        /// <summary>
        /// Comes from the mapper when one was given; the setter writes tableName, which the getter
        /// reads only when mapper is null.
        /// </summary>
        public string SourceName
        {
            get { return mapper == null ? tableName : mapper.Name; }
            set { tableName = value; }
        }
        public int RuleCount
        {
            get { return entries.Count; }
        }
        public int GroupCount
        {
            get { return Groups.Count; }
        }
        public int GroupLevel
        {
            get { return groupLevel; }
            private set { groupLevel = value; }
        }
        public bool HasConflicts
        {
            get { return hasConflicts; }
            private set { hasConflicts = value; }
        }

        protected List<List<Entry>> Groups
        {
            get { return groups; }
            set { groups = value; }
        }

        /// <summary>
        /// True when no rule is in conflict and at most one group has a Complete rule but no
        /// PatternOnly rule; Apply returns an empty list otherwise.
        /// </summary>
        public bool IsSimple
        {
            get { return !HasConflicts && !(GroupLevel > 1); }
        }

        /// <summary>
        /// Places the rule after the last rule with the same Group, or at the end when there is
        /// none or that rule is last; a negative Group becomes 0. Example: groups 0,0,1,2 and a new
        /// group-1 rule go to index 3, giving 0,0,1,1,2. Number is left for Rebuild.
        /// </summary>
        public void InsertRule(Entry relne)
        {
            //the new line is inserted just below the last line of the same group
            int insertPosition = -1;
            if (relne.Group < 0) relne.Group = 0;
            for (int i = 0; i < RuleCount; i++)
            {
                if (this[i].Group == relne.Group)
                {
                    insertPosition = i + 1;
                }
            }

            if (insertPosition < RuleCount && insertPosition != -1)
            {
                entries.Insert(insertPosition, relne);
            }
            else
            {
                entries.Add(relne);
            }
        }

        /// <summary>
        /// Starts a new group one past the last rule's Group, or 0 for an empty list.
        /// </summary>
        public void AddRule(Entry relne)
        {
            int newLineGroup = RuleCount > 0 ? this[RuleCount - 1].Group + 1 : 0;
            relne.Group = newLineGroup;
            relne.Number = 0;
            entries.Add(relne);
        }

        /// <summary>
        /// Neither removal rebuilds, so Groups and Number stay stale until Rebuild runs.
        /// </summary>
        public void RemoveRule(Entry relne)
        {
            entries.Remove(relne);
        }
        public void RemoveRuleAt(int relNo)
        {
            entries.RemoveAt(relNo);
        }

        public void Clear2()
        {
            entries.Clear();
            Groups.Clear();
        }

        /// <summary>
        /// Swaps with the previous rule only when Number &gt; 0, meaning the rule was not first in
        /// its group at the last Rebuild. Any exception, such as an index out of range, is
        /// swallowed and gives false. Number values are not updated here.
        /// </summary>
        public bool MoveUp(int no)
        {
            bool result = false;
            try
            {
                Entry rel = entries[no];
                if (rel.Number > 0)            //that is, in the same group
                {
                    Entry rel1 = entries[no - 1];
                    entries[no - 1] = entries[no];
                    entries[no] = rel1;
                    result = true;
                }
            }
            catch
            {
                //it doesn't work well, exit without doing anything.
            }
            return result;
        }

        /// <summary>
        /// Swaps with the next rule only when Number is below its group's size in Groups from the
        /// last Rebuild; errors give false as in MoveUp.
        /// </summary>
        public bool MoveDown(int no)
        {
            bool result = false;
            try
            {
                Entry rel = entries[no];
                int NofLinesFeGrp = Groups[rel.Group].Count;
                if (rel.Number < NofLinesFeGrp - 1)
                    //that is, in the same group
                {
                    Entry rel1 = entries[no + 1];
                    entries[no + 1] = entries[no];
                    entries[no] = rel1;
                    result = true;
                }
            }
            catch
            {
                //do nothing
            }
            return result;
        }

        public static string ColumnLabel(Column r)
        {
            string result = fieldNames[(int)r];
            return result;
        }

        /// <summary>
        /// Matches labels without regard to case; an unknown name yields Column.Pattern.
        /// </summary>
        public static Column ParseColumn(string fieldName)
        {
            Column result = Column.Pattern;
            for (int i = 0; i < fieldNames.Length; i++)
            {
                string field = fieldNames[i];
                if (field.ToLower() == fieldName.ToLower())
                {
                    result = (Column) i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the four columns used for storage: Group and the options as int, Pattern and
        /// Replacement as string, each with UiText.BQ() as its column expression. Number is not
        /// stored, since Rebuild derives it from order.
        /// </summary>
        DataTable makeRegexTable()
        {
            DataTable resultTable = new DataTable(UiText.ajF());
            DataColumn dc;
            dc = new DataColumn(ColumnLabel(Column.Group), typeof (int), UiText.BQ(),
                                System.Data.MappingType.Element);
            resultTable.Columns.Add(dc);

            dc = new DataColumn(ColumnLabel(Column.Pattern), typeof (string), UiText.BQ(),
                                System.Data.MappingType.Element);
            resultTable.Columns.Add(dc);
            dc = new DataColumn(ColumnLabel(Column.Replacement), typeof (string), UiText.BQ(),
                                System.Data.MappingType.Element);
            resultTable.Columns.Add(dc);
            dc = new DataColumn(OptionsColumnName, typeof (int), UiText.BQ(),
                                System.Data.MappingType.Element);
            resultTable.Columns.Add(dc);

            return resultTable;
        }

        /// <summary>
        /// Replaces all rules. Each row goes through InsertRule, which keeps rows of one Group
        /// together even when the table interleaves them, and through the Options setter, which
        /// re-applies the option exclusions. Example: rows of groups 3, 7, 3 become 3, 3, 7, and
        /// Rebuild renumbers them 0, 0, 1.
        /// </summary>
        public void LoadTable(DataTable dt)
        {
            Clear2();
            Entry rel;
            foreach (DataRow dr in dt.Rows)
            {
                rel = new Entry();
                rel.Group = (int)dr[ColumnLabel(Column.Group)];
                rel.Pattern = (string)dr[ColumnLabel(Column.Pattern)];
                rel.Replacement = (string)dr[ColumnLabel(Column.Replacement)];
                rel.Options = (RegexOptions)dr[OptionsColumnName];
                InsertRule(rel);
            }
            Rebuild();
        }

        public DataTable ToDataTable()
        {
            DataTable resultTable = makeRegexTable();
            DataRow drw;
            foreach (Entry rel in entries)
            {
                drw = resultTable.NewRow();
                drw[ColumnLabel(Column.Group)] = rel.Group;
                drw[ColumnLabel(Column.Pattern)] = rel.Pattern;
                drw[ColumnLabel(Column.Replacement)] = rel.Replacement;
                drw[OptionsColumnName] = rel.Options;
                resultTable.Rows.Add(drw);
            }
            return resultTable;
        }

        /// <summary>
        /// First pass: a group starts wherever Group differs from the previous rule, so equal
        /// Groups that are not adjacent form separate groups. Second pass: Group becomes the
        /// group's position and Number the rule's position within it.
        /// </summary>
        public void Rebuild()
        {
            HasConflicts = false;
            Groups.Clear();
            int currentGroup = int.MinValue;
            List<Entry> newBlock = null;
            for (int i = 0; i < RuleCount; i++)
            {
                Entry rel = this[i];
                if (rel.Group != currentGroup)
                    //we have to make a new group
                {
                    newBlock = new List<Entry>();
                    Groups.Add(newBlock);
                    currentGroup = rel.Group;
                }
                newBlock.Add(rel);
            }

            GroupLevel = 0;
            for (int i = 0; i < Groups.Count; i++)
            {
                newBlock = Groups[i];
                bool patternFound = false;
                bool completeFound = false;
                for (int j = 0; j < newBlock.Count; j++)
                {
                    Entry rel = newBlock[j];
                    rel.Group = i;
                    rel.Number = j;
                    // Within a group, a PatternOnly rule conflicts if another PatternOnly came
                    // before it, and a Complete rule conflicts if any PatternOnly came before it.
                    // A ReplacementOnly rule always conflicts and an Empty rule never does.
                    // Example: PatternOnly followed by Complete marks the Complete rule.
                    switch (rel.Kind)
                    {
                        case Entry.RuleKind.PatternOnly:
                            rel.Status = patternFound ? Entry.EntryKind.Conflict : Entry.EntryKind.Valid;
                            if (i == 0)
                            {
                                FirstPattern = rel.Pattern;
                            }
                            patternFound = true;
                            break;
                        case Entry.RuleKind.Complete:
                            rel.Status = patternFound ? Entry.EntryKind.Conflict : Entry.EntryKind.Valid;
                            completeFound = true;
                            break;
                        case Entry.RuleKind.ReplacementOnly:
                            rel.Status = Entry.EntryKind.Conflict;
                            break;
                        case Entry.RuleKind.Empty:
                            rel.Status = Entry.EntryKind.Valid;
                            break;
                    }
                    if (rel.Status == Entry.EntryKind.Conflict)
                        HasConflicts = true;
                }
                // Each group with a Complete rule but no PatternOnly rule raises GroupLevel, and
                // every such group after the first has all its rules marked Conflict. HasConflicts
                // is not set by this marking, but GroupLevel above 1 already makes IsSimple false.
                if (!patternFound)
                {
                    if (completeFound)
                    {
                        GroupLevel = GroupLevel + 1;

                        if (GroupLevel > 1)
                        {
                            for (int j = 0; j < newBlock.Count; j++)
                            {
                                Entry rel = newBlock[j];
                                rel.Status = Entry.EntryKind.Conflict;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each group runs over the original inputText, so text produced by one group is not passed
        /// to the next. inputTextIsSatisfactory turns false when any group reports no find. When
        /// IsSimple is false, the result and gNames are empty and the flag stays true.
        /// </summary>
        public List<string> Apply(string inputText, out string[] gNames,
                                  out bool inputTextIsSatisfactory)
        {
            List<string> result = new List<string>();
            List<string> gNamesOut = new List<string>();
            gNames = new string[0];
            inputTextIsSatisfactory = true;

            if (IsSimple)
            {
                for (int rgBlock = 0; rgBlock < Groups.Count; rgBlock++)
                {
                    List<Entry> relss_Block = Groups[rgBlock];
                    string blockText;
                    bool Block_is_valid;
                    bool hasFind;
                    List<string> resultFromBlock = RunGroup(rgBlock, relss_Block.Count - 1, inputText, out blockText,
                                                            out gNames, out Block_is_valid, out hasFind);
                    if (!hasFind) inputTextIsSatisfactory = false;
                    if (Block_is_valid)
                    {
                        mergeResults(gNames, result, gNamesOut, resultFromBlock);
                    }
                    else
                    {
                        // For a group that ran a pattern-only rule, when names exist and nothing
                        // is collected yet, the first value (the whole match) is replaced by the
                        // input text before merging.
                        if (gNames.Length > 0 && result.Count == 0)
                        {
                            resultFromBlock[0] = inputText;
                        }
                        mergeResults(gNames, result, gNamesOut, resultFromBlock);
                    }
                }
                gNames = gNamesOut.ToArray();
                int missingGroups = gNames.Length - result.Count;
                for (int i = 0; i < missingGroups; i++) result.Add(UiText.BQ());
            }

            return result;
        }

        /// <summary>
        /// Merges by name: a known name takes the new value unless it is null or empty, and a new
        /// name is appended with its value; a name with no value at its index gets UiText.BQ().
        /// Example: A, x holding "a", "1" merged with A, y and "", "2" gives A "a", x "1", y "2".
        /// </summary>
        private static void mergeResults(string[] gNames, List<string> resultSoFar, List<string> gNamesSofar, List<string> newResults)
        {
            for (int i = 0; i < gNames.Length; i++)
            {
                string gnm = gNames[i];
                string gpt = (i < newResults.Count) ? newResults[i] : UiText.BQ();
                bool ff = false;
                for (int j = 0; j < resultSoFar.Count; j++)
                {
                    if (gnm == gNamesSofar[j])
                    {
                        ff = true;
                        if (String.IsNullOrEmpty(gpt))
                        {
                            break;
                        }
                        else
                        {
                            resultSoFar[j] = gpt;
                        }
                        break;                      //break the for-loop
                    }
                }
                if (!ff)
                {
                    resultSoFar.Add(gpt);
                    gNamesSofar.Add(gnm);
                }
            }
        }

        /// <summary>
        /// fromGrp selects the group and toGrp is the index of its last rule to run, inclusive. A
        /// rule with a replacement makes the rewritten text the sole result, named SourceName, and
        /// feeds it to the next rule except after the last, so the inputText out value is the text
        /// given to the last rule. A pattern-only rule instead yields all group values of the first
        /// match, named by GetGroupNames, and clears blockIsValid.
        /// </summary>
        public List<string> RunGroup(int fromGrp, int toGrp, string parsInputText,
                                     out string inputText, out string[] groupNames,
                                     out bool blockIsValid, out bool hasFind)
        {
            blockIsValid = true;
            List<string> result = new List<string>();
            groupNames = new string[0];
            inputText = parsInputText;
            List<Entry> releasesInBlock = this.Groups[fromGrp];
            for (int i = 0; i <= toGrp; i++)
            {
                Entry rel = releasesInBlock[i];
                if (String.IsNullOrEmpty(rel.Pattern) && String.IsNullOrEmpty(rel.Replacement)) continue;      // there is no regex in this line

                // Built per rule from its pattern and options; the Regex constructor throws
                // ArgumentException when the pattern does not parse.
                Regex rg = new Regex(rel.Pattern, rel.Options);
                if (!String.IsNullOrEmpty(rel.Replacement))
                {
                    result.Clear();
                    string res = rg.Replace(inputText, rel.Replacement);
                    if (i < toGrp)
                        inputText = res;
                    result.Add(res);
                    groupNames = new string[] { SourceName };
                }
                else
                {
                    blockIsValid = false;
                    Match M = rg.Match(inputText);
                    result.Clear();
                    foreach (Group g in M.Groups)
                    {
                        result.Add(g.Value);
                    }
                    groupNames = rg.GetGroupNames();
                    // When the first name equals UiText.Ch(), SourceName is shown in its place.
                    if (groupNames.Length > 0 && groupNames[0] == UiText.Ch())
                    {
                        groupNames[0] = SourceName;
                    }
                }
            }
            // One result counts as a find when, trimmed, it is not blank and differs from the
            // trimmed input. With several results, index 0 (the whole match) is not checked. A
            // failed match gives empty values: one capture group yields two empty strings and
            // hasFind false.
            if (result.Count == 1)
            {
                hasFind = parsInputText.Trim() != result[0].Trim() && !String.IsNullOrEmpty(result[0].Trim());
            }
            else if (result.Count > 1)
            {
                // true only if all results are not empty
                hasFind = true;
                for (int i = 1; i < result.Count; i++)
                    if (String.IsNullOrEmpty(result[i]))
                    {
                        hasFind = false;
                        break;
                    }
            }
            else
            {
                hasFind = false;
            }
            return result;
        }

        /// <summary>
        /// Uses the given list itself as the rule list; Groups is not rebuilt until Rebuild is
        /// called.
        /// </summary>
        public void Set(List<Entry> srcTable)
        {
            this.entries = srcTable;
        }

        #region Implementation of ITableData

        /// <summary>
        /// Option columns return bool, Group and Number int, Pattern and Replacement string.
        /// </summary>
        public object GetData(int location, int field)
        {
            object res = null;
            Entry rel = this[location];
            switch ((Column)field)
            {
                case Column.Pattern:
                    res = rel.Pattern;
                    break;
                case Column.Replacement:
                    res = rel.Replacement;
                    break;
                case Column.Number:
                    res = rel.Number;
                    break;
                case Column.Group:
                    res = rel.Group;
                    break;
                case Column.RightToLeft:
                    res = rel.IsOptionSet(RegexOptions.RightToLeft);
                    break;
                case Column.Multiline:
                    res = rel.IsOptionSet(RegexOptions.Multiline);
                    break;
                case Column.Singleline:
                    res = rel.IsOptionSet(RegexOptions.Singleline);
                    break;
                case Column.IgnorePatternWhitespace:
                    res = rel.IsOptionSet(RegexOptions.IgnorePatternWhitespace);
                    break;
                case Column.EcmaScript:
                    res = rel.IsOptionSet(RegexOptions.ECMAScript);
                    break;
                case Column.IgnoreCase:
                    res = rel.IsOptionSet(RegexOptions.IgnoreCase);
                    break;
                case Column.ExplicitCapture:
                    res = rel.IsOptionSet(RegexOptions.ExplicitCapture);
                    break;
                case Column.CultureInvariant:
                    res = rel.IsOptionSet(RegexOptions.CultureInvariant);
                    break;
            }
            return res;
        }

        /// <summary>
        /// For option columns, data is read as a bool: a bool as is, a string through bool.TryParse
        /// with false on failure, anything else false. Pattern and Replacement cast data to string,
        /// and Group and Number are not changed here. Option changes go through SetOption, so
        /// turning EcmaScript on also clears Singleline and the other options it excludes.
        /// </summary>
        public void SetData (object data, int location, int field)
        {
            Entry rel = this[location];
            bool trueOrFalse = false;
            if (data is bool)
            {
                trueOrFalse = (bool) data;
            }
            else if (data is string)
            {
                bool.TryParse(data as string, out trueOrFalse);
            }
            switch((Column)field)
            {
                case Column.Pattern:
                    rel.Pattern = (string) data;
                    break;
                case Column.Replacement:
                    rel.Replacement = (string)data;
                    break;
                case Column.RightToLeft:
                    rel.SetOption(RegexOptions.RightToLeft, trueOrFalse);
                    break;
                case Column.Multiline:
                    rel.SetOption(RegexOptions.Multiline, trueOrFalse);
                    break;
                case Column.Singleline:
                    rel.SetOption(RegexOptions.Singleline, trueOrFalse);
                    break;
                case Column.IgnorePatternWhitespace:
                    rel.SetOption(RegexOptions.IgnorePatternWhitespace, trueOrFalse);
                    break;
                case Column.EcmaScript:
                    rel.SetOption(RegexOptions.ECMAScript, trueOrFalse);
                    break;
                case Column.IgnoreCase:
                    rel.SetOption(RegexOptions.IgnoreCase, trueOrFalse);
                    break;
                case Column.ExplicitCapture:
                    rel.SetOption(RegexOptions.ExplicitCapture, trueOrFalse);
                    break;
                case Column.CultureInvariant:
                    rel.SetOption(RegexOptions.CultureInvariant, trueOrFalse);
                    break;
            }
            // Rebuild runs before the notification so listeners see current groups, numbers and
            // statuses.
            Rebuild();
            if (arrayChanged != null) arrayChanged(this);
        }

        public int RecordCount
        {
            get { return entries.Count; }
        }

        public int ColumnCount
        {
            // The number of Column members, twelve.
            get { return Enum.GetNames(typeof(Column)).Length; }
        }

        public string GetColumnName(int field)
        {
            return ColumnLabel((Column)field);
        }

        #endregion
    }
}
