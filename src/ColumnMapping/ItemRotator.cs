/*
 * Cycles through a fixed list of twenty category names taken from UiText, keeping a current
 * position. MoveNext and MovePrevious step that position with wrap-around, and PickRandom jumps to
 * a random entry. Current reads whichever entry the position points at.
 */
using System;
using System.Collections.Generic;

namespace ColumnMapping
{
    public class ItemRotator
    {
        #region members util

        /// <summary>
        /// Starts at 0, so Current is the first category until a move.
        /// </summary>
        private int current_index = 0;

        private List<string> cate_list = new List<string>();

        #endregion

        #region constructor

        public ItemRotator()
        {
            this.LoadItems();
        }

        #endregion

        #region current item

        public string Current
        {
            get
            {
                return this.cate_list[this.current_index];
            }
        }

        #endregion

        #region rand item

        public string PickRandom()
        {
            // The drawn index also becomes the current position, so a later MoveNext or
            // MovePrevious continues from the picked entry.
            Random r = new Random();

            int found = r.Next(this.cate_list.Count - 1);

            this.current_index = found;

            string ret = this.cate_list[found];

            return ret;
        }
        #endregion

        #region select next item

        public string MoveNext()
        {
            this.current_index++;

            // Wraps past the end: from index 19, MoveNext returns the entry at 0.
            if (this.current_index >= this.cate_list.Count)
            {
                this.current_index = 0;
            }

            return this.Current;
        }

        #endregion

        #region select previous item

        public string MovePrevious()
        {
            this.current_index--;

            // Wraps below zero: from index 0, MovePrevious returns the last entry, at index 19.
            if (this.current_index < 0)
            {
                this.current_index = this.cate_list.Count - 1;
            }

            return this.Current;
        }

        #endregion

        #region query categories

        /// <summary>
        /// Called once, from the constructor; the order of the adds fixes each category's index.
        /// </summary>
        private void LoadItems()
        {
            this.cate_list.Add(UiText.CategoryName1());
            this.cate_list.Add(UiText.CategoryName2());
            this.cate_list.Add(UiText.CategoryName3());
            this.cate_list.Add(UiText.CategoryName4());
            this.cate_list.Add(UiText.CategoryName5());
            this.cate_list.Add(UiText.CategoryName6());
            this.cate_list.Add(UiText.CategoryName7());
            this.cate_list.Add(UiText.CategoryName8());
            this.cate_list.Add(UiText.CategoryName9());
            this.cate_list.Add(UiText.CategoryName10());
            this.cate_list.Add(UiText.CategoryName11());
            this.cate_list.Add(UiText.CategoryName12());
            this.cate_list.Add(UiText.CategoryName13());
            this.cate_list.Add(UiText.CategoryName14());
            this.cate_list.Add(UiText.CategoryName15());
            this.cate_list.Add(UiText.CategoryName16());
            this.cate_list.Add(UiText.CategoryName17());
            this.cate_list.Add(UiText.CategoryName18());
            this.cate_list.Add(UiText.CategoryName19());
            this.cate_list.Add(UiText.CategoryName20());
        }
        #endregion

    }
}
