using System;
using System.Collections.Generic;
using System.Data;
using App.Grid;
using Analysis;

namespace App.Editors
{
    /// <summary>
    /// A record that matches another (the key of an IndexEntry), with the score of the pair.
    /// </summary>
    public class IndexValue
    {
        private readonly RecordRow key;
        private readonly MatchResult result;

        public IndexValue(RecordRow key, MatchResult result)
        {
            this.key = key;
            this.result = result;
        }

        public RecordRow GetKey()
        {
            return key;
        }

        public float GetScore()
        {
            return result.a();
        }
    }

    /// <summary>
    /// A record (the key) and the records that match it.
    /// </summary>
    public class IndexEntry
    {
        private readonly RecordRow key;
        private readonly List<IndexValue> values;

        public IndexEntry(RecordRow key, List<IndexValue> values)
        {
            this.key = key;
            this.values = values;
        }

        public RecordRow GetKey()
        {
            return key;
        }

        public int GetValueCount()
        {
            return values.Count;
        }

        public IndexValue GetValue(int index)
        {
            return values[index];
        }

        /// <summary>
        /// An entry without matching records groups nothing.
        /// </summary>
        public bool IsRemovable()
        {
            return values.Count == 0;
        }

        /// <summary>
        /// Drops values that name the key itself or a record already listed, keeping the first.
        /// </summary>
        public void Compact()
        {
            Dictionary<RecordRow, bool> seen = new Dictionary<RecordRow, bool>();
            seen.Add(key, true);
            for (int i = 0; i < values.Count; i++)
            {
                if (seen.ContainsKey(values[i].GetKey()))
                {
                    values.RemoveAt(i);
                    i--;
                }
                else
                {
                    seen.Add(values[i].GetKey(), true);
                }
            }
        }

        /// <summary>
        /// Orders the values best score first; equal scores keep record order.
        /// </summary>
        public void Arrange()
        {
            List<IndexValue> ordered = new List<IndexValue>(values);
            ordered.Sort(delegate(IndexValue x, IndexValue y)
            {
                int result = y.GetScore().CompareTo(x.GetScore());
                if (result == 0)
                {
                    result = x.GetKey().DisplayOrder.CompareTo(y.GetKey().DisplayOrder);
                }
                return result;
            });
            values.Clear();
            values.AddRange(ordered);
        }

        /// <summary>
        /// Drops the values whose record has no row left in the finder's results; returns how many.
        /// </summary>
        internal int RemoveMissing(DuplicateFinder finder)
        {
            int removed = 0;
            for (int i = values.Count - 1; i >= 0; i--)
            {
                DataRow row = values[i].GetKey().GetDataRow();
                if (row == null || row.RowState == DataRowState.Detached || !finder.RowMap().ContainsKey(row))
                {
                    values.RemoveAt(i);
                    removed++;
                }
            }
            return removed;
        }
    }

    /// <summary>
    /// The entries that involve one record, as key or as value.
    /// </summary>
    public class IndexGroup
    {
        private readonly RecordRow key;
        private readonly List<IndexEntry> entries = new List<IndexEntry>();

        public IndexGroup(RecordRow key)
        {
            this.key = key;
        }

        public bool Contains(IndexEntry entry)
        {
            return entries.Contains(entry);
        }

        public void Add(IndexEntry entry)
        {
            entries.Add(entry);
        }

        /// <summary>
        /// Drops from the entries the records that are no longer among the finder's duplicates, so
        /// emptied entries become removable. Returns the number of values dropped.
        /// </summary>
        public int Collect(DuplicateFinder finder)
        {
            int count = 0;
            for (int i = 0; i < entries.Count; i++)
            {
                count += entries[i].RemoveMissing(finder);
            }
            return count;
        }

        /// <summary>
        /// Puts the entries whose own key is the given record first.
        /// </summary>
        public void Read(RecordRow record)
        {
            List<IndexEntry> ordered = entries.FindAll(e => e.GetKey() == record);
            ordered.AddRange(entries.FindAll(e => e.GetKey() != record));
            entries.Clear();
            entries.AddRange(ordered);
        }
    }
}
