/*
 * Keeps an ordered list of name/value string pairs and presents it as a two-column table through
 * ITableData: column 0 gives each pair's Name and column 1 gives its Value. Serialize writes the
 * pairs into one KeyValueList as alternating name and value entries. Deserialize reads such a list
 * back two entries at a time and appends the pairs to those already held.
 */
using System;
using System.Collections.Generic;
using App.Core;

namespace App.Grid
{
    /// <summary>
    /// 主要是顯示左邊的資料列以及對應表，"for the GridView"
    /// </summary>
    public class PairTable : global::Matching.ITableData
    {
        /// <summary>
        /// The numeric values double as the column indexes in GetData, SetData and GetColumnName,
        /// and the number of members sets ColumnCount, so adding a member adds a column.
        /// </summary>
        public enum ColumnKind : int
        {
            Name = 0,
            Value = 1,
        }

        private List<NameValuePair> _columnPairs = new List<NameValuePair>();

        #region PROPERTIES

        /// <summary>接受或輸出對話中元素</summary>
        public NameValuePair this[int elementIndex]
        {
            // Indexes the list directly, so a row outside 0..RecordCount-1 throws from the list.
            get { return _columnPairs[elementIndex]; }
        }

        public string Serialize()
        {
            KeyValueList info = new KeyValueList();
            for (int idx = 0; idx < _columnPairs.Count; idx++)
            {
                info.AddEntry(_columnPairs[idx].Name);
                info.AddEntry(_columnPairs[idx].Value);
            }
            return info.ToString();
        }

        public void Deserialize(string value)
        {
            KeyValueList settingString = new KeyValueList();
            if (!string.IsNullOrEmpty(value)) settingString.LoadFromString(value);
            // Stops at Count - 1 so each step has a second entry to read. With five entries the
            // pairs are (0,1) and (2,3), and the fifth entry is ignored. A null or empty string
            // loads nothing and adds no pairs. Existing pairs are not cleared first.
            for (int idx = 0; idx < settingString.Count - 1; idx++)
            {
                string column1 = settingString[idx];
                // This extra increment, together with the loop's own, moves two entries per pair.
                idx++;
                string column2 = settingString[idx];
                this.AddPair(column1, column2);
            }
        }

        #endregion

        #region FUNCTIONS

        public void AddPair(string name, string value)
        {
            NameValuePair pair = new NameValuePair();
            pair.Name = name;
            pair.Value = value;
            _columnPairs.Add(pair);
        }
        public void RemovePairAt(int index)
        {
            _columnPairs.RemoveAt(index);
        }
        public void ClearPairs()
        {
            _columnPairs.Clear();
        }

        #endregion

        #region override

        public object GetData(int row, int column)
        {
            object value = null;
            NameValuePair row_t = this[row];
            // A column number outside the enum matches no case, so null is returned.
            switch ((ColumnKind)column)
            {
                case ColumnKind.Name:
                    value = row_t.Name;
                    break;
                case ColumnKind.Value:
                    value = row_t.Value;
                    break;
            }
            return value;
        }

        public void SetData(object v, int row, int column)
        {
            NameValuePair row_t = this[row];
            switch ((ColumnKind)column)
            {
                case ColumnKind.Name:
                    // The cast throws when v is not a string. An unknown column leaves the pair
                    // unchanged.
                    row_t.Name = (string)v;
                    break;
                case ColumnKind.Value:
                    row_t.Value = (string)v;
                    break;
            }
        }

        public int RecordCount
        {
            get { return _columnPairs.Count; }
        }

        public int ColumnCount
        {
            // Counts the ColumnKind names, which gives 2.
            get { return Enum.GetNames(typeof(ColumnKind)).Length; }
        }

        public string GetColumnName(int column)
        {
            string colName = null;
            switch ((ColumnKind)column)
            {
                case ColumnKind.Name:
                    colName = global::UiText.gC();
                    break;
                case ColumnKind.Value:
                    colName = global::UiText.gc();
                    break;
                default:
                    // Any other column number gets a generated header that ends in that number.
                    colName = global::UiText.gD() + column.ToString();
                    break;
            }
            return colName;
        }

        #endregion
    }
}
