/*
 * Prunes, groups and orders a list of IndexEntry objects, then binds every key they carry to a row
 * of the DuplicateFinder's Duplicates table. Build runs fixed passes over the shared Entries list.
 * It drops removable entries, compacts each entry, and files every entry in Groups under its own
 * key and under each value's key. Next it optionally lets each group collect from the finder and
 * prunes again, then compacts and arranges, and finally assigns table rows. keyRows records the
 * row each key ended on so IsDifferentRow can answer later, and each pass reports progress through
 * ProgressChanged when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using App.Grid;
using Dialogs;
using Analysis;

namespace App.Editors
{
    public class IndexBuilder
    {
        public delegate void ProgressCallback(int step, MatchResult result, RecordRow row, int index, bool flag);
        private DuplicateFinder finder;
        /// <summary>
        /// Cursor into finder.Duplicates.Rows; AssignKey resets it to zero and it advances once per
        /// key visited.
        /// </summary>
        private int rowCounter;
        /// <summary>
        /// Build does nothing at all while this hook is null.
        /// </summary>
        public ProgressCallback Progress = null;
        /// <summary>
        /// Receives (null, percent) from each pass; the percent values are thresholds stepped by
        /// DuplicateFinder.ProgressStep, and every pass except group collection ends with a 100.
        /// </summary>
        public DuplicateFinder.ScoreProgressHandler ProgressChanged;

        private List<IndexEntry> entries = new List<IndexEntry>();
        /// <summary>
        /// Maps each key to the group of entries that mention it, either as their own key or
        /// through one of their values.
        /// </summary>
        public Dictionary<RecordRow, IndexGroup> Groups = new Dictionary<RecordRow, IndexGroup>();
        /// <summary>
        /// Maps each key to the Duplicates row index it was last bound to; rebuilt from empty on
        /// every AssignKey pass.
        /// </summary>
        private Dictionary<RecordRow, int> keyRows = new Dictionary<RecordRow, int>();


        public IndexBuilder(DuplicateFinder finder)
        {
            this.finder = finder;
        }

        public List<IndexEntry> Entries
        {
            get
            {
                return entries;
            }
            set
            {
                entries = value;
            }
        }

        /// <summary>
        /// Removal runs before grouping so dropped entries never enter Groups, and compaction
        /// precedes grouping so the groups see compacted values.
        /// </summary>
        public void Build()
        {
            if (this.Progress != null)
            {
                RemoveSearchOption();
                RemoveMultiRow();
                ApplyIndicate();
                // The collect-and-prune step runs only when the finder reports it is not dirty.
                if (!this.finder.IsDirty())
                {
                    this.CollectIndicate(this.finder);
                    RemoveSearchOption();
                }
                ArrangeGenetic();
                this.AssignKey();
            }
        }

        /// <summary>
        /// Returns the sum of the counts from each group's Collect; unlike the other passes it
        /// sends no closing 100.
        /// </summary>
        private int CollectIndicate(DuplicateFinder duplicateFinder)
        {
            int cnt = 0;
            int last = 0;

            int ii = 0;
            foreach (KeyValuePair<RecordRow, IndexGroup> i in this.Groups)
            {

                // Reports the threshold last, not percent, and advances it by one step at most per
                // item: with 4 groups and a step of 10 the calls carry 0, 10 and 20 while percent
                // reaches 75. Count is never zero here because the loop body runs only for
                // existing groups.
                if (ProgressChanged != null)
                {
                    int percent = ii * 100 / Groups.Count;
                    if (percent > last)
                    {
                        ProgressChanged(null, last);
                        last += DuplicateFinder.ProgressStep();
                    }
                }
                ii++;

                IndexGroup mv = i.Value;
                cnt += mv.Collect(duplicateFinder);
            }
            return cnt;
        }

        /// <summary>
        /// Passes each group its own key through Read.
        /// </summary>
        private void ReadIndicate()
        {
            foreach (KeyValuePair<RecordRow, IndexGroup> i in this.Groups)
            {
                RecordRow isv = i.Key;
                IndexGroup mv = i.Value;
                mv.Read(isv);
            }
        }

        /// <summary>
        /// Files the entry under key k, creating the group the first time the key is seen; an entry
        /// already in the group is not added again, so an entry whose value repeats its own key
        /// appears there once.
        /// </summary>
        private void Add_BlvcIndicate(RecordRow k, IndexEntry da)
        {
            IndexGroup mv;
            if (Groups.TryGetValue(k, out mv))
            {
                if (!mv.Contains(da))
                {
                    mv.Add(da);
                }
            }
            else
            {
                mv = new IndexGroup(k);
                mv.Add(da);
                Groups.Add(k, mv);
            }
        }

        /// <summary>
        /// Registers every surviving entry in Groups under its own key and under the key of each of
        /// its values.
        /// </summary>
        private void ApplyIndicate()
        {
            int last = 0;

            for (int r = 0; r < this.Entries.Count; r++)
            {
                if (ProgressChanged != null)
                {
                    int percent = r * 100 / this.Entries.Count;
                    if (percent > last)
                    {
                        ProgressChanged(null, last);
                        last += DuplicateFinder.ProgressStep();
                    }
                }

                IndexEntry da = this.Entries[r];
                this.Add_BlvcIndicate(da.GetKey(), da);
                for (int c = 0; c < da.GetValueCount(); c++)
                {
                    IndexValue val = da.GetValue(c);
                    this.Add_BlvcIndicate(val.GetKey(), da);
                }
            }
            if (ProgressChanged != null)
            {
                ProgressChanged(null, 100);
            }
        }

        /// <summary>
        /// Visits keys entry by entry, own key first and then each value's key, taking one
        /// Duplicates row per key; an entry with two values uses three rows. Duplicates must hold
        /// at least as many rows as keys visited.
        /// </summary>
        private void AssignKey()
        {
            int last = 0;
            this.rowCounter = 0;
            this.keyRows.Clear();
            for (int r = 0; r < this.Entries.Count; r++)
            {
                if (ProgressChanged != null)
                {
                    int percent = r * 100 / this.Entries.Count;
                    if (percent > last)
                    {
                        ProgressChanged(null, last);
                        last += DuplicateFinder.ProgressStep();
                    }
                }
                IndexEntry da = this.Entries[r];

                RecordRow aa = da.GetKey();
                this.AssignKey(aa, true);

                for (int s = 0; s < da.GetValueCount(); s++)
                {
                    IndexValue val = da.GetValue(s);
                    aa = val.GetKey();
                    this.AssignKey(aa, false);
                }
            }
            if (ProgressChanged != null)
            {
                ProgressChanged(null, 100);
            }
        }



        /// <summary>
        /// Binds k to the current row unless k is already bound and this is a value key; an entry's
        /// own key (qy true) always rebinds. If key A is a value at row 0 and an entry key at row
        /// 5, it ends on row 5; in the reverse order it stays on row 0.
        /// </summary>
        private void AssignKey(RecordRow k, bool qy)
        {
            int cs;
            DataRow ke = this.finder.Duplicates.Rows[this.rowCounter];
            if (keyRows.TryGetValue(k, out cs))
            {
                if (qy)
                {
                    keyRows[k] = this.rowCounter;
                    k.SetDataRow(ke);
                }
            }
            else
            {
                keyRows.Add(k, this.rowCounter);
                k.SetDataRow(ke);
            }
            // Advances even when nothing was bound, so row positions stay aligned with the
            // visiting order.
            this.rowCounter++;
        }

        /// <summary>
        /// True only when k has a bound row and that row differs from index; an unknown key gives
        /// false.
        /// </summary>
        public bool IsDifferentRow(RecordRow k, int index)
        {
            bool isRow = false;
            int iv = -1;
            if (this.keyRows.TryGetValue(k, out iv))
            {
                isRow = (index != iv);
            }
            return isRow;
        }


        /// <summary>
        /// Walks backwards so RemoveAt never shifts entries still to be visited; because r counts
        /// down, percent starts near 100 and a threshold is reported on each of the first entries.
        /// </summary>
        private void RemoveSearchOption()
        {
            int last = 0;
            for (int r = this.Entries.Count - 1; r >= 0; r--)
            {
                if (ProgressChanged != null)
                {
                    int percent = r * 100 / this.Entries.Count;
                    if (percent > last)
                    {
                        ProgressChanged(null, last);
                        last += DuplicateFinder.ProgressStep();
                    }
                }

                IndexEntry val = this.Entries[r];
                if (val.IsRemovable())
                {
                    this.Entries.RemoveAt(r);
                }
            }
            if (ProgressChanged != null)
            {
                ProgressChanged(null, 100);
            }
        }

        /// <summary>
        /// Compacts every entry in place without removing any, so the forward loop is fine.
        /// </summary>
        private void RemoveMultiRow()
        {
            int last = 0;
            for (int r = 0; r < this.Entries.Count; r++)
            {
                if (ProgressChanged != null)
                {
                    int percent = r * 100 / this.Entries.Count;
                    if (percent > last)
                    {
                        ProgressChanged(null, last);
                        last += DuplicateFinder.ProgressStep();
                    }
                }
                IndexEntry val = this.Entries[r];
                val.Compact();
            }
            if (ProgressChanged != null)
            {
                ProgressChanged(null, 100);
            }
        }


        /// <summary>
        /// Repeats the compaction pass with its own progress reports, then calls Arrange on each
        /// entry without reporting progress.
        /// </summary>
        private void ArrangeGenetic()
        {
            this.RemoveMultiRow();
            for (int r = 0; r < this.Entries.Count; r++)
            {
                IndexEntry val = this.Entries[r];
                val.Arrange();
            }
        }




    }
}
