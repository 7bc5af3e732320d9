/*
 * Builds a flat list of column entries from the view's rules. Each rule gives one Value entry, and
 * a rule whose C() is true also gives a Header entry directly after it. The constructor runs
 * Rebuild, and calling Rebuild again rebuilds the entries, the entry-to-rule map and the numbering
 * together. RowPair holds the row pairs used by the grid data source, and ColumnEntry is the
 * record this map stores.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Matching;
using App.Editors;

namespace ColumnMapping
{
    /// <summary>
    /// provide lists of columns for matching data sources;
    /// </summary>
    public class ColumnMap
    {
        private IDataCleaner view;

        private List<ColumnEntry> entries = new List<ColumnEntry>();

        /// <summary>
        /// Maps each entry index to the index of the rule it came from; a rule with a Header entry
        /// has two keys pointing at it.
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> rowIndexes = new System.Collections.Generic.Dictionary<int, int>();

        private bool enabled = true;

        public ColumnMap(IDataCleaner view)
        {
            this.view = view;

            Rebuild();
        }


        #region indexer

        /// <summary>
        /// An index outside the list returns null instead of throwing.
        /// </summary>
        public ColumnEntry this[int index]
        {
            get
            {
                ColumnEntry entry = null;
                if (index >= 0 && index < entries.Count)
                {
                    entry = entries[index];
                }
                return entry;
            }
        }
        #endregion

        #region Rebuild()
        /// <summary>
        /// Example: three rules where only rule 1 has C() true give entries 0 Value of rule 0, 1
        /// Value of rule 1, 2 Header of rule 1, and 3 Value of rule 2.
        /// </summary>
        public void Rebuild()
        {
            Enabled = true;

            entries.Clear();
            rowIndexes.Clear();
            int entryIndex;
            entryIndex = 0;

            for (int i = 0; i < View.B().C().b(); i++)
            {
                CleanerRule rule;
                rule = View.B().C().A(i);
                entries.Add(new ColumnEntry(entryIndex, i, ColumnEntry.EntryKind.Value));
                rowIndexes.Add(entryIndex, i);
                entryIndex++;
                if (rule.C())
                {
                    entries.Add(new ColumnEntry(entryIndex, i, ColumnEntry.EntryKind.Header));
                    rowIndexes.Add(entryIndex, i);
                    entryIndex++;
                }
            }
            // The format list is refreshed only when View.C() returns an object.
            if (View.C() != null)
            {
                View.C().RefreshFormatList();
            }
        }
        #endregion

        #region ToRowIndex(int index)
        /// <summary>
        /// An index with no entry yields 0, the default TryGetValue leaves, which looks the same as
        /// rule 0.
        /// </summary>
        public int ToRowIndex(int index)
        {
            int rowIndex;
            rowIndexes.TryGetValue(index, out rowIndex);
            return rowIndex;
        }
        #endregion
        #region View
        public IDataCleaner View
        {
            get
            {
                return view;
            }
        }
        #endregion

        #region EntryCount
        public int EntryCount
        {
            get
            {
                return entries.Count;
            }
        }
        #endregion

        #region Enabled
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds two rows and their score, with Left being the row whose column 1 value is smaller; on
    /// a tie the first argument goes left. If either row is detached, Left and Right both stay
    /// null.
    /// </summary>
    class RowPair
    {
        double distance;
        DataRow left;
        DataRow right;

        public RowPair(DataRow first, DataRow second, double distance)
        {
            this.distance = distance;

            if (first.RowState != DataRowState.Detached
                && second.RowState != DataRowState.Detached)
            {

                if ((int)first[1] <= (int)second[1])
                {
                    this.left = first;
                    this.right = second;
                }
                else
                {
                    this.left = second;
                    this.right = first;
                }
            }
        }
        #region Distance
        public double Distance
        {
            get
            {
                return distance;
            }
        }
        #endregion
        #region Left
        public DataRow Left
        {
            get
            {
                return left;
            }
        }
        #endregion

        #region Right
        public DataRow Right
        {
            get
            {
                return right;
            }
        }
        #endregion
    }
    public class ColumnEntry
    {
        private int entryIndex;
        private int sourceIndex;
        private EntryKind kind;
        public enum EntryKind { Value, Header };

        public ColumnEntry(int entryIndex, int sourceIndex, EntryKind kind)
        {
            this.entryIndex = entryIndex;
            this.sourceIndex = sourceIndex;
            this.kind = kind;
        }
        #region EntryIndex
        public int EntryIndex
        {
            get
            {
                return entryIndex;
            }
        }
        #endregion

        #region SourceIndex
        public int SourceIndex
        {
            get
            {
                return sourceIndex;
            }
        }
        #endregion

        #region Kind
        public EntryKind Kind
        {
            get
            {
                return kind;
            }
        }
        #endregion
    }
}
