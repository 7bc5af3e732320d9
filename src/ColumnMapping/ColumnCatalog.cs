using System;
using System.Collections.Generic;
using System.Data;
using App.Grid;
using cymetix.Aids;
using cymetix.Generics;
using Matching;

namespace ColumnMapping
{
    /// <summary>
    /// The merge rules of a finished duplicate search (ProjectDocument.Session), one ActiveRow per
    /// value column of the finder's Duplicates table, in the order they are applied. As the
    /// ITableData of the rules grid each rule is a row with these columns: the field, the field it
    /// links to, the merge method, the fill-empty-cells option, its place in the order, the
    /// field's match weight, and one flag per source telling whether that source's rows may supply
    /// the value. Apply runs the rules over every duplicate group.
    /// </summary>
    public class ColumnCatalog : ITableData
    {
        /// <summary>
        /// What a column of the rules grid holds; None for a column that is shown only.
        /// </summary>
        public enum ColumnRole
        {
            Field,
            Target,
            Method,
            Enabled,
            Order,
            None,
            Setting
        }

        /// <summary>
        /// Raised while Apply runs, with the number of groups done so far.
        /// </summary>
        public event DuplicateFinder.ReadProgressHandler ColumnChanged;

        // The fixed columns; the per-source Setting columns follow them.
        private static readonly ColumnRole[] FixedColumns = new ColumnRole[]
        {
            ColumnRole.Field, ColumnRole.Target, ColumnRole.Method, ColumnRole.Enabled, ColumnRole.Order, ColumnRole.None
        };

        // Apply reports its progress after this many groups, and once at the end.
        private const int ReportStep = 100;

        private readonly DuplicateFinder finder;
        private readonly List<ActiveRow> rules = new List<ActiveRow>();
        private readonly List<int> ruleColumns = new List<int>();
        private readonly int sourceCount;
        private ActiveRow activeRow;

        public ColumnCatalog(DuplicateFinder finder)
        {
            this.finder = finder;
            ProjectDocument project = finder.Source as ProjectDocument;
            if (project != null)
            {
                while (project.SourceAt(sourceCount) != null)
                {
                    sourceCount++;
                }
            }
            for (int i = 0; i < finder.Duplicates.Columns.Count; i++)
            {
                if (finder.IsValueColumn(i))
                {
                    rules.Add(new ActiveRow(finder.Duplicates.Columns[i].ColumnName, sourceCount));
                    ruleColumns.Add(i);
                }
            }
        }

        public int RecordCount
        {
            get { return rules.Count; }
        }

        public int ColumnCount
        {
            get { return FixedColumns.Length + sourceCount; }
        }

        public ActiveRow GetRow(int index)
        {
            return index >= 0 && index < rules.Count ? rules[index] : null;
        }

        /// <summary>
        /// The rule index of a grid row handle: the rows are not regrouped, so a handle inside the
        /// list is the index itself; -1 otherwise.
        /// </summary>
        public int GetRowIndex(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rules.Count ? rowHandle : -1;
        }

        /// <summary>
        /// The rule last edited; before any edit, the first rule with a source flag set.
        /// </summary>
        public ActiveRow GetActiveRow()
        {
            if (activeRow != null)
            {
                return activeRow;
            }
            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i].AnySelected)
                {
                    return rules[i];
                }
            }
            return null;
        }

        public ActiveRow FindRule(string fieldName)
        {
            for (int i = 0; i < rules.Count; i++)
            {
                if (rules[i].ColumnName == fieldName)
                {
                    return rules[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The role of a column; ruleIndex is the source index of a Setting column (which also
        /// picks its colour) and -1 for the other columns.
        /// </summary>
        public ColumnRole GetRole(int column, out int ruleIndex)
        {
            ruleIndex = -1;
            if (column >= 0 && column < FixedColumns.Length)
            {
                return FixedColumns[column];
            }
            if (column >= FixedColumns.Length && column < ColumnCount)
            {
                ruleIndex = column - FixedColumns.Length;
                return ColumnRole.Setting;
            }
            return ColumnRole.None;
        }

        /// <summary>
        /// The column of a role; for Setting, the column of source index, otherwise index is not
        /// used. -1 when there is no such column.
        /// </summary>
        public int FindColumn(ColumnRole role, int index)
        {
            if (role == ColumnRole.Setting)
            {
                return index >= 0 && index < sourceCount ? FixedColumns.Length + index : -1;
            }
            return Array.IndexOf(FixedColumns, role);
        }

        public string GetColumnName(int column)
        {
            int ruleIndex;
            switch (GetRole(column, out ruleIndex))
            {
                case ColumnRole.Field:
                    return UiText.FieldColumn();
                case ColumnRole.Target:
                    return UiText.SourceColumn();
                case ColumnRole.Method:
                    return UiText.MethodColumn();
                case ColumnRole.Enabled:
                    return UiText.OptionColumn();
                case ColumnRole.Order:
                    return UiText.LevelColumn();
                case ColumnRole.Setting:
                    return finder.GetSourceName(ruleIndex);
                default:
                    return UiText.WeightColumn();
            }
        }

        public object GetData(int row, int column)
        {
            ActiveRow rule = rules[row];
            int ruleIndex;
            switch (GetRole(column, out ruleIndex))
            {
                case ColumnRole.Field:
                    return rule.ColumnName;
                case ColumnRole.Target:
                    return rule.ParentColumn != null ? rule.ParentColumn.ColumnName : string.Empty;
                case ColumnRole.Method:
                    return MethodLabel(rule);
                case ColumnRole.Enabled:
                    return rule.Enabled;
                case ColumnRole.Order:
                    return row + 1;
                case ColumnRole.Setting:
                    return rule.selections[ruleIndex];
                default:
                    return Weight(row);
            }
        }

        /// <summary>
        /// Edits a rule and makes it the active one. A link that would make a rule its own
        /// ancestor is refused; a new order value moves the rule to that place.
        /// </summary>
        public void SetData(object value, int row, int column)
        {
            ActiveRow rule = rules[row];
            int ruleIndex;
            switch (GetRole(column, out ruleIndex))
            {
                case ColumnRole.Target:
                    SetTarget(rule, value as string);
                    break;
                case ColumnRole.Method:
                    rule.Mode = ParseMethod(rule, Convert.ToString(value));
                    if (rule.Mode != ActiveRow.MergeMode.LinkToOtherField)
                    {
                        rule.ParentColumn = null;
                    }
                    break;
                case ColumnRole.Enabled:
                    rule.Enabled = Convert.ToBoolean(value);
                    break;
                case ColumnRole.Order:
                    MoveRule(row, Convert.ToInt32(value) - 1);
                    break;
                case ColumnRole.Setting:
                    rule.selections[ruleIndex] = Convert.ToBoolean(value);
                    break;
                default:
                    return;
            }
            activeRow = rule;
        }

        private void SetTarget(ActiveRow rule, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                rule.ParentColumn = null;
                if (rule.Mode == ActiveRow.MergeMode.LinkToOtherField)
                {
                    rule.Mode = ActiveRow.MergeMode.Longest;
                }
                return;
            }
            ActiveRow target = FindRule(name);
            if (target != null && target != rule && !target.HasAncestorColumn(rule.ColumnName))
            {
                rule.ParentColumn = target;
                rule.Mode = ActiveRow.MergeMode.LinkToOtherField;
            }
        }

        private void MoveRule(int from, int to)
        {
            to = Math.Max(0, Math.Min(rules.Count - 1, to));
            if (to == from)
            {
                return;
            }
            ActiveRow rule = rules[from];
            int column = ruleColumns[from];
            rules.RemoveAt(from);
            ruleColumns.RemoveAt(from);
            rules.Insert(to, rule);
            ruleColumns.Insert(to, column);
        }

        /// <summary>
        /// The first five methods are the choices of the rules grid's method editor
        /// (AnalysisWorkspace: MethodChoice1 to 5); a link shows the rule's own label.
        /// </summary>
        private static string MethodLabel(ActiveRow rule)
        {
            string[] choices = MethodChoices();
            int index = (int)rule.Mode;
            return index < choices.Length ? choices[index] : rule.GetModeLabel(rule.Mode);
        }

        private static ActiveRow.MergeMode ParseMethod(ActiveRow rule, string text)
        {
            int index = Array.IndexOf(MethodChoices(), text);
            return index >= 0 ? (ActiveRow.MergeMode)index : rule.ParseModeLabel(text);
        }

        private static string[] MethodChoices()
        {
            return new string[] { UiText.MethodChoice1(), UiText.MethodChoice2(), UiText.MethodChoice3(), UiText.MethodChoice4(), UiText.MethodChoice5() };
        }

        /// <summary>
        /// The match weight of a matched field (the finder's default where the field has none);
        /// DBNull for the other value columns.
        /// </summary>
        private object Weight(int row)
        {
            int field = ruleColumns[row] - finder.FirstFieldColumn();
            if (ruleColumns[row] < finder.LastFieldColumn() && field >= 0 && field < finder.Pages.GetFields().Count)
            {
                float weight = finder.Pages.GetFields()[field].d();
                return weight != 0f ? weight : finder.DefaultWeight();
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Applies the rules to one duplicate group: each rule picks its row (the group's primary
        /// row for FromMaster), then, in order, copies its value to the group's other rows,
        /// logging the copies in the finder's row index.
        /// </summary>
        public void UpdateRows(List<DataRow> rows)
        {
            if (rows == null || rows.Count == 0)
            {
                return;
            }
            DataRow master = DuplicateFinder.FindPrimaryRow(rows);
            TwoIntKeysDictionary<DataRow> log = finder.RowIndex();
            // Every rule picks its row before any value is copied, so a linked rule follows the
            // row its target picked in this group whatever their order, and each pick sees the
            // group's values as they were.
            for (int i = 0; i < rules.Count; i++)
            {
                rules[i].SelectRow(rows, master);
            }
            for (int i = 0; i < rules.Count; i++)
            {
                rules[i].PropagateValue(rows, finder.Duplicates, log);
            }
        }

        /// <summary>
        /// Applies the rules to every duplicate group of the finder, reporting the groups done.
        /// </summary>
        public void Apply()
        {
            int done = 0;
            foreach (KeyValuePair<int, List<DataRow>> group in finder.Groups())
            {
                UpdateRows(group.Value);
                done++;
                if (done % ReportStep == 0 && ColumnChanged != null)
                {
                    ColumnChanged(finder, done);
                }
            }
            if (ColumnChanged != null)
            {
                ColumnChanged(finder, done);
            }
        }

        /// <summary>
        /// A merge by the active rule needs that rule and at least one source flagged in it.
        /// </summary>
        public bool TryValidate(out string message)
        {
            message = string.Empty;
            ActiveRow rule = GetActiveRow();
            if (rule == null)
            {
                message = Localization.Parse("{$MERGE_TEXT_NO_ACTIVE_RULE$}");
                return false;
            }
            if (!rule.AnySelected)
            {
                message = Localization.Parse("{$MERGE_TEXT_NO_SOURCE_SELECTED$}");
                return false;
            }
            return true;
        }
    }
}
