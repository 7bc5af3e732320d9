/*
 * Keeps a most-recently-used list of strings, newest at index 0 and capped at Capacity, which is
 * 10 by default. AddRecent moves an existing entry to the front instead of duplicating it, and the
 * cap drops the oldest entries.
 */
using System;
using System.Collections.Generic;

namespace App.Index
{
    public class RecentList
    {
        private System.Collections.ArrayList items;
        private int capacity = 10;

        public RecentList()
        {
            this.items = new System.Collections.ArrayList();
        }

        /// <summary>
        /// An out-of-range index returns null instead of throwing.
        /// </summary>
        public string this[int index]
        {
            get
            {
                if (index>=0 && index<this.items.Count)
                {
                    return ((string)(this.items[index]));
                }
                return null;
            }
        }

        public int Count
        {
            get
            {
                return this.items.Count;
            }
        }

        public int Capacity
        {
            get
            {
                return this.capacity;
            }
            // Lowering the cap trims the oldest entries from the end; example: with 10 items,
            // setting Capacity to 6 removes the last 4.
            set
            {
                this.capacity = value;
                if (this.items.Count > this.capacity)
                    this.items.RemoveRange(this.capacity, this.items.Count - this.capacity);
            }
        }

        /// <summary>
        /// Example with capacity 3 and [c, b, a]: adding d gives [d, c, b]; adding b then gives [b,
        /// d, c] with the count unchanged. Matching uses string equality, so it is case-sensitive.
        /// </summary>
        public void AddRecent(string item)
        {
            if (this.items.Contains(item))
            {
                this.items.Remove(item);
                this.items.Insert(0, item);
            }
            else
            {
                this.items.Insert(0, item);
                if (this.items.Count > this.Capacity)
                    this.items.RemoveAt(this.items.Count - 1);
            }
        }

        /// <summary>
        /// Entries are added in order, so the last one ends up first.
        /// </summary>
        public void AddRange(string[] entries)
        {
            foreach(string entry in entries)
            {
                this.AddRecent(entry);
            }
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public void Remove(string item)
        {
            if (this.items.Contains(item))
                this.items.Remove(item);
        }

        public string[] ToArray()
        {
            string[] result = new string[this.items.Count];
            for (int i = 0; i<this.items.Count; i++)
            {
                result[i] = ((string)(this.items[i]));
            }
            return result;
        }
    }
}
