/*
 * Builds a read-only three-column table (value text, count, percent of total) from a map of values
 * to counts, with rows ordered by count from highest to lowest. The constructor sums the counts
 * and sorts once, so GetData and RecordCount read a fixed list and SetData discards writes.
 */
namespace App.Index {
    using System;
    using System.Collections.Generic;

    public class UsageTable : Matching.ITableData {
        private readonly int totalValue;
        private readonly List<IndexedValue> values = new List<IndexedValue>();

        public UsageTable(Dictionary<object, int> counts) {
            this.totalValue = 0;
            foreach (KeyValuePair<object, int> pair in counts) {
                this.values.Add(new IndexedValue(pair.Key, pair.Value));
                // The running sum is the percent denominator; counts 3 and 1 give 4, so the first
                // row shows 75.
                this.totalValue += pair.Value;
            }
            // Sorting here fixes what each rowIndex in GetData refers to.
            this.values.Sort(new ValueComparer());
        }

        public int GetTotalValue() {
            return this.totalValue;
        }

        public object GetData(int rowIndex, int columnIndex) {
            object obj2 = null;
            IndexedValue item = this.values[rowIndex];
            switch (((Column) columnIndex)) {
                case Column.Name:
                    // DBNull keys show a UI placeholder text instead of their own string.
                    obj2 = (item.Value != DBNull.Value) ? item.Value.ToString() : UiText.NullValueText();
                    break;

                case Column.Value:
                    obj2 = item.Index;
                    break;

                case Column.Percent:
                {
                    // A zero total, from all-zero counts, yields 0 rather than dividing by zero.
                    double num = (this.totalValue == 0) ? 0.0 : ((100.0 * item.Index) / ((double) this.totalValue));
                    obj2 = num;
                    break;
                }
            }
            // Column indexes outside the enum fall through and return null.
            return obj2;
        }

        public void SetData(object value, int rowIndex, int columnIndex) {
        }

        public string GetColumnName(int columnIndex) {
            string str;
            switch (((Column) columnIndex)) {
                case Column.Name:
                    str = UiText.ValueColumnCaption();
                    break;

                case Column.Value:
                    str = UiText.CountColumnCaption();
                    break;

                case Column.Percent:
                    str = UiText.PercentColumnCaption();
                    break;

                default:
                    // Unknown indexes get the prefix plus the number, such as the prefix followed
                    // by 5.
                    str = UiText.ColumnCaptionPrefix() + columnIndex.ToString();
                    break;
            }
            return str;
        }

        public int ColumnCount {
            get {
                // Follows the enum, so three columns.
                return Enum.GetValues(typeof(Column)).Length;
            }
        }

        public int RecordCount {
            get {
                return this.values.Count;
            }
        }

        public enum Column {
            Name,
            Value,
            Percent
        }

        private class ValueComparer : IComparer<IndexedValue> {
            /// <summary>
            /// Reversed order puts larger counts first; equal counts return 0, and List.Sort is
            /// unstable, so ties have no fixed order.
            /// </summary>
            public int Compare(IndexedValue x, IndexedValue y) {
                int num = 0;
                if (x.Index < y.Index) {
                    num = 1;
                } else if (x.Index > y.Index) {
                    num = -1;
                }
                return num;
            }
        }
    }
}
