/*
 * Presents the duplicate matches of a DuplicateFinder as a flat grid in which each record is a
 * pair of rows shown side by side. The constructor builds the pair list once from finder.Groups().
 * GetData, SetData and GetColumnName then map each grid column to one of three things: a fixed
 * pair column, a flag column, or a field of the left or right row. They do this through a chain of
 * offset properties derived from the enum sizes and the finder's field counts. Only the four
 * Master and Selected flag columns can be written, and they write straight into the underlying
 * DataRow objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Matching;
using App.Grid;
using ColumnMapping;

namespace App.Editors
{
    public class GridDataSource : ITableData
    {
        /// <summary>
        /// Supplies groups, page rows, scores and column bases; the offsets below read its field
        /// counts again on every call.
        /// </summary>
        private DuplicateFinder finder;
        /// <summary>
        /// Grid records, built once in the constructor; the record argument of GetData and SetData
        /// indexes this list directly.
        /// </summary>
        private List<RowPair> pairs = new List<RowPair>();

        /// <summary>
        /// Six names, so FieldAttributeCount is 6 and the left Master and Selected columns sit at 6
        /// and 7.
        /// </summary>
        public enum FieldAttribute { Name, Caption, Type, Width, Alignment, Format };
        private enum RowAttribute { Primary, Secondary };

        public GridDataSource(DuplicateFinder finder) {
            this.finder = finder;
            BuildPairs();
        }

        /// <summary>
        /// Pairs each non-detached row of a group with the row its column 4 points to, and scores
        /// the pair with ComputeScore on both rows' column 3 ids. A pair is added when at least one
        /// of its two rows is new within the group. For example, rows A and B pointing at each
        /// other yield one pair, while A and B both pointing at P yield two.
        /// </summary>
        private void BuildPairs()
        {
            pairs.Clear();

            foreach (KeyValuePair<int, List<System.Data.DataRow>> group in finder.Groups())
            {
                // The set is rebuilt for each group, so a row appearing in two groups can be
                // paired again in each.
                Dictionary<System.Data.DataRow, bool> seen = new Dictionary<System.Data.DataRow, bool>();
                for (int i = 0; i < group.Value.Count; i++)
                {
                    System.Data.DataRow row;
                    row = group.Value[i];
                    if (row.RowState != System.Data.DataRowState.Detached)
                    {
                        System.Data.DataRow primary;
                        // Column 4 of a row is used as an index into finder.Pages.Rows to find the
                        // row it is paired with.
                        primary = finder.Pages.Rows[((int)row[4])].GetDataRow();
                        if (primary == null)
                        {
                            // A row without a partner is skipped; the remaining rows and groups
                            // are still paired.
                            continue;
                        }
                        bool rowSeen;
                        rowSeen = false;
                        seen.TryGetValue(row, out rowSeen);
                        bool primarySeen;
                        primarySeen = false;
                        seen.TryGetValue(primary, out primarySeen);

                        if (!rowSeen || !primarySeen)
                        {
                            if (!rowSeen)
                            {
                                seen.Add(row, true);
                            }
                            // This is re-read after adding row because a row may be its own
                            // partner; it is then already marked, and skipping the second Add
                            // avoids a duplicate-key exception.
                            seen.TryGetValue(primary, out primarySeen);

                            if (!primarySeen)
                            {
                                seen.Add(primary, true);
                            }
                            int rowId;
                            int primaryId;
                            rowId = (int)row[3];
                            primaryId = (int)primary[3];

                            double score;
                            score = finder.ComputeScore(rowId, primaryId);
                            // RowPair orders the two rows by their column 1 value, so row does not
                            // necessarily end up as Left.
                            pairs.Add(new RowPair(row, primary, score));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Read from Enum.GetNames, so adding a name to either enum shifts every offset below.
        /// </summary>
        public int FieldAttributeCount
        {
            get { return System.Enum.GetNames(typeof(GridDataSource.FieldAttribute)).Length; }
        }
        public int RowAttributeCount
        {
            get { return System.Enum.GetNames(typeof(GridDataSource.RowAttribute)).Length; }
        }
        public int DetailRowCount
        {
            get { return finder.Pages.GetFields().Count; }
        }
        public int SummaryCount
        {
            get { return finder.ExtraFieldCount(); }
        }
        public int MasterRowOffset
        {
            get { return FieldAttributeCount; }
        }
        public int SelectedRowOffset
        {
            get { return FieldAttributeCount + 1; }
        }
        /// <summary>
        /// Right-hand Master column, placed after 6 fixed columns, 2 left flags, D left fields and
        /// S left extras; with D = 3 and S = 1 it is 12, and SelectedDetailOffset is 13.
        /// </summary>
        public int MasterDetailOffset
        {
            get { return FieldAttributeCount + (RowAttributeCount + DetailRowCount + (SummaryCount)); }
        }
        public int SelectedDetailOffset
        {
            get { return (FieldAttributeCount + (RowAttributeCount + DetailRowCount + (SummaryCount))) + 1; }
        }

        /// <summary>
        /// Worked layout with D = 3 page fields and S = 1 extra: 0 to 5 fixed, 6 and 7 left flags,
        /// 8 to 10 left fields, 11 left extra, 12 and 13 right flags, 14 to 16 right fields, 17
        /// right extra. That gives FixedColumnEnd 8, DetailColumnStart 11, SummaryColumnStart 14
        /// and TotalColumnCount 17, where the right extras begin.
        /// </summary>
        public int FixedColumnEnd
        {
            get { return FieldAttributeCount + RowAttributeCount; }
        }
        public int DetailColumnStart
        {
            get { return FixedColumnEnd + DetailRowCount; }
        }
        public int SummaryColumnStart
        {
            get { return DetailColumnStart + SummaryCount + RowAttributeCount; }
        }
        public int TotalColumnCount
        {
            get { return (SummaryColumnStart + DetailRowCount); }
        }

        /// <summary>
        /// Columns 0 to 5 are left items 0, 2 and 3, the score, then right items 2 and 3. They are
        /// tested before the offsets, which start at 6, so the two ranges never overlap.
        /// </summary>
        public object GetData(int record, int column)
        {
            object value = null;
            if (column == 0)
            {
                value = pairs[record].Left[0];
            }
            else if (column == 1)
            {
                value = pairs[record].Left[2];
            }
            else if (column == 2)
            {
                value = pairs[record].Left[3];
            }
            else if (column == 3)
            {
                value = pairs[record].Distance;
            }
            else if (column == 4)
            {
                value = pairs[record].Right[2];
            }
            else if (column == 5)
            {
                value = pairs[record].Right[3];
            }
            else if (column == MasterRowOffset)
            {
                // On both sides, item 7 of a row holds the Master flag and item 6 the Selected
                // flag.
                value = pairs[record].Left[7];
            }
            else if (column == SelectedRowOffset)
            {
                value = pairs[record].Left[6];
            }
            else if (column == MasterDetailOffset)
            {
                value = pairs[record].Right[7];
            }
            else if (column == SelectedDetailOffset)
            {
                value = pairs[record].Right[6];
            }
            else
            {
                // Each branch turns the column into an offset within its block and adds the
                // finder's base column. With the layout above, column 9 reads
                // Left[FirstFieldColumn() + 1], column 15 reads Right[FirstFieldColumn() + 1], and
                // column 17 reads Right[ExtraColumnStart()].
                if (column < DetailColumnStart)
                {
                    int fieldIndex;
                    fieldIndex = finder.FirstFieldColumn() + column - FixedColumnEnd;

                    value = pairs[record].Left[fieldIndex];
                }
                else if (column < SummaryColumnStart)
                {
                    int fieldIndex;
                    fieldIndex = finder.ExtraColumnStart() + column - DetailColumnStart;
                    value = pairs[record].Left[fieldIndex];
                }
                else
                {
                    if (column < TotalColumnCount)
                    {
                        int fieldIndex;
                        fieldIndex = finder.FirstFieldColumn() + column - SummaryColumnStart;
                        value = pairs[record].Right[fieldIndex];
                    }
                    else
                    {
                        int fieldIndex;
                        fieldIndex = finder.ExtraColumnStart() + column - TotalColumnCount;
                        value = pairs[record].Right[fieldIndex];
                    }
                }
            }
            return value;
        }
        /// <summary>
        /// Values go through Convert.ToBoolean into the DataRow itself, so a row shared by several
        /// pairs shows the change in each of them. Writes to any other column do nothing.
        /// </summary>
        public void SetData(object value, int record, int column)
        {
            if (column == MasterRowOffset)
            {
                pairs[record].Left[7] = Convert.ToBoolean(value);
            }
            else if (column == SelectedRowOffset)
            {
                pairs[record].Left[6] = Convert.ToBoolean(value);
            }
            else if (column == MasterDetailOffset)
            {
                pairs[record].Right[7] = Convert.ToBoolean(value);
            }
            else if (column == SelectedDetailOffset)
            {
                pairs[record].Right[6] = Convert.ToBoolean(value);
            }
        }

        public int RecordCount
        {
            get
            {
                return pairs.Count;
            }
        }
        /// <summary>
        /// Six fixed columns plus two mirrored blocks, each of 2 flags, D fields and S extras; with
        /// D = 3 and S = 1 that is 18.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                var count = FieldAttributeCount + 2 * (RowAttributeCount + DetailRowCount + SummaryCount);
                return count;
            }
        }

        /// <summary>
        /// Uses the same column layout as GetData. Field names come from finder.Duplicates.Columns
        /// at the same field index GetData reads. Left-side names get the UiText.aoV() suffix and
        /// right-side names UiText.aov().
        /// </summary>
        public String GetColumnName(int index)
        {
            string name = UiText.kM();
            if (index == 0)
            {
                name = UiText.aND();
            }
            else
            if (index == 1)
            {
                name = UiText.aoT();
            }
            else
            if (index == 2)
            {
                name = UiText.aot();
            }
            else
            if (index == 3)
            {
                name = UiText.fo();
            }
            else
            if (index == 4)
            {
                name = UiText.aoU();
            }
            else
            if (index == 5)
            {
                name = UiText.aou();
            }
            else
            if (index == MasterRowOffset)
            {
                name = GridColumn2.Master.ToString() + UiText.aoV();
            }
            else
            if (index == SelectedRowOffset)
            {
                name = GridColumn2.Selected.ToString() + UiText.aoV();
            }
            else
            if (index == MasterDetailOffset)
            {
                name = GridColumn2.Master.ToString() + UiText.aov();
            }
            else
            if (index == SelectedDetailOffset)
            {
                name = GridColumn2.Selected.ToString() + UiText.aov();
            }
            else
            {
                if (index < DetailColumnStart)
                {
                    int fieldIndex;
                    fieldIndex = finder.FirstFieldColumn() + index - FixedColumnEnd;
                    name = finder.Duplicates.Columns[fieldIndex].ColumnName + UiText.aoV();
                }
                else if (index < SummaryColumnStart)
                {
                    int fieldIndex;
                    fieldIndex = finder.ExtraColumnStart() + index - DetailColumnStart;
                    name = finder.Duplicates.Columns[fieldIndex].ColumnName+ UiText.aoV();
                }
                else
                {
                    if (index < TotalColumnCount)
                    {
                        int fieldIndex;
                        fieldIndex = finder.FirstFieldColumn() + index - SummaryColumnStart;
                        name = finder.Duplicates.Columns[fieldIndex].ColumnName + UiText.aov();
                    }
                    else
                    {
                        int fieldIndex;
                        fieldIndex = finder.ExtraColumnStart() + index - TotalColumnCount;
                        name = finder.Duplicates.Columns[fieldIndex].ColumnName + UiText.aov();
                    }
                }
            }
            return name;
        }
    }
}
