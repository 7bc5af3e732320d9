/*
 * Stores sorted integer lists under pairs of integer keys. In Direct mode they live in memory, one
 * dictionary per level. A cursor (ResetLevels, NextLevel, SetLevel) picks the dictionary that
 * lookups, inserts and Reinitialize use. In Remote mode levels are ignored and every call goes to
 * a ColumnMapping.ExternalSorter, built in the constructor and rebuilt by Reinitialize.
 */
using System;
using System.Collections.Generic;
using cymetix.Generics;
using App.Core;

namespace App.Index
{
    public class MultiLevelIndex
    {
        public enum IndexMode : int
        {
            Direct = 0,
            Remote = 1
        }

        #region  辅助结构

        /// <summary>
        /// One dictionary per level; the count is fixed by the constructor.
        /// </summary>
        private List<TwoIntKeysDictionary<List<int>>> IndexContainer = new List<TwoIntKeysDictionary<List<int>>>();

        /// <summary>
        /// Always the entry of IndexContainer at CurrentIndex; every method that changes one also
        /// changes the other.
        /// </summary>
        private TwoIntKeysDictionary<List<int>> CurrentDictionary;

        private int CurrentIndex;

        #endregion

        private readonly IndexMode _IndexMode;

        private ColumnMapping.ExternalSorter RemoteStore;

        private readonly int BlockSize;

        private readonly string DataTableName;

        public MultiLevelIndex(ScoredField srcT, IndexMode mode, int BlockLen, string TableName)
        {
            for (int i = 0; i < srcT.G(); i++)
            {
                TwoIntKeysDictionary<List<int>> q = new TwoIntKeysDictionary<List<int>>();
                IndexContainer.Add(q);
            }
            // Needs srcT.G() to be at least 1, otherwise indexing 0 throws.
            CurrentDictionary = IndexContainer[0];
            BlockSize = BlockLen;
            _IndexMode = mode;
            DataTableName = TableName;
            if (mode == IndexMode.Remote)
            {
                this.CreateRemoteStore();
            }
        }

        public void Reinitialize()
        {
            // In Direct mode only the current level is emptied; the other levels keep their
            // entries.
            if (_IndexMode == IndexMode.Direct)
            {
                this.ClearCurrent();
                return;
            }
            this.CreateRemoteStore();
        }

        private void CreateRemoteStore()
        {
            // The old store is cleared before it is replaced by a new one with the same block size
            // and table name.
            if (RemoteStore != null)
            {
                RemoteStore.Clear();
            }
            RemoteStore = new ColumnMapping.ExternalSorter(BlockSize, DataTableName);
        }

        private void ClearCurrent()
        {
            CurrentDictionary.Clear();
        }

        public List<int> FindByName(int key1, string str)
        {
            if (_IndexMode == IndexMode.Direct)
            {
                return this.FindLocalByName(key1, str);
            }
            return RemoteStore.FindByHash(key1, str);
        }

        private List<int> FindLocalByName(int key1, string str)
        {
            // A name is reduced to string.GetHashCode, so it only matches entries added with that
            // hash as key2, and names with equal hashes share one list.
            return this.FindLocalByKey(key1, str.GetHashCode());
        }

        public List<int> FindByKey(int key1, int key2)
        {
            if (_IndexMode == IndexMode.Direct)
            {
                return this.FindLocalByKey(key1, key2);
            }
            return RemoteStore.Find(key1, key2);
        }

        private List<int> FindLocalByKey(int key1, int key2)
        {
            // Returns null, not an empty list, when the key pair is absent.
            List<int> I = null;
            CurrentDictionary.TryGetValue(key1, key2, out I);
            return I;
        }

        /// <summary>
        /// 添加索引
        /// </summary>
        public void AddValues(List<int> keys1, int key2, int value)
        {
            for (int i = 0; i < keys1.Count; i++)
                AddValue(keys1[i], key2, value);
        }

        private void AddValue(int key1, int key2, int value)
        {
            if (_IndexMode == IndexMode.Direct)
            {
                List<int> I;
                if (!CurrentDictionary.TryGetValue(key1, key2, out I))
                {
                    I = new List<int>();
                    CurrentDictionary.Add(key1, key2, I);
                }
                // Keeps each list ascending and free of duplicates: for [2,5,9], adding 7 gives
                // BinarySearch -3, inserted at ~(-3)=2 giving [2,5,7,9]; adding 5 gives 1 and is
                // skipped.
                int n = I.BinarySearch(value);
                if (n < 0)
                    I.Insert(~n, value);
            }
            else
            {
                RemoteStore.Add(key1, key2, value);
            }
        }

        public void ResetLevels()
        {
            CurrentIndex = 0;
            CurrentDictionary = IndexContainer[0];
        }

        public bool NextLevel()
        {
            bool b = false;
            // At the last level nothing changes and false is returned; with 3 levels, index 2
            // stays 2.
            if (CurrentIndex < IndexContainer.Count - 1)
            {
                CurrentIndex++;
                CurrentDictionary = IndexContainer[CurrentIndex];
                b = true;
            }
            return b;
        }

        public void SetLevel(int i)
        {
            // i must lie between 0 and the level count minus 1, or the list indexer throws.
            CurrentIndex = i;
            CurrentDictionary = IndexContainer[i];
        }
    }
}
