/*
 * Holds the merge settings for one column across several batches of rows, and uses them to pick
 * one source row and copy its value into the other rows. SelectRow chooses that row in one of four
 * ways: by trimmed text length, by CellComparer order, by taking the master row, or not at all in
 * LinkToOtherField mode. PropagateValue then reads the chosen row through GetSelectedRow and
 * writes its value into the cells that differ, recording the source row in a dictionary.
 * GetSelectedRow follows ParentColumn links up to the first column with no parent and returns that
 * column's row. SelectRow must run before PropagateValue, because PropagateValue reads the row
 * that SelectRow stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using cymetix.Generics;
using App.Core;
using Dialogs;

namespace ColumnMapping
{
    public class ActiveRow
    {
        #region link method enum

        /// <summary>
        /// GetModeLabel and ParseModeLabel convert each of these six members to and from the
        /// display strings held in the fields below.
        /// </summary>
        public enum MergeMode
        {
            Longest = 0,
            Shortest = 1,
            Ascending = 2,
            Descending = 3,
            FromMaster = 4,
            LinkToOtherField = 5
        }
        #endregion

        #region members

        public readonly string ColumnName;

        public readonly int ColumnIndex;

        private MergeMode linkMethod;

        /// <summary>
        /// One flag per batch, indexed by the int read from column 1 of each row in SelectRow; only
        /// rows whose flag is set are considered. Its length is fixed by the constructor's batch
        /// count.
        /// </summary>
        public readonly List<bool> selections = new List<bool>();

        private string str_longest = "Longest";

        private string str_shortest = "Shortest";

        private string str_asc = "Ascending";

        private string str_desc = "Descending";

        private string str_from_master = "From Master";

        private string str_link_other_field = "Link To Other Field";

        /// <summary>
        /// Row chosen by the last SelectRow call; null when no eligible row qualified. FromMaster
        /// sets it to the master row, and LinkToOtherField leaves it as it was.
        /// </summary>
        private DataRow select_base_row;

        /// <summary>
        /// Column this one follows. GetSelectedRow and HasAncestorColumn walk these links upward,
        /// so the chain must end at a column whose parent is null or the recursion has no end.
        /// </summary>
        private ActiveRow upLink;

        /// <summary>
        /// When true, PropagateValue overwrites only the cells that CellComparer.IsNullValue
        /// reports as null; when false, it overwrites every cell that differs from the source
        /// value.
        /// </summary>
        private bool is_want_to_fill_null;

        #endregion

        #region constructor

        /// <summary>
        /// Starts with one cleared flag per batch. A count of zero or less leaves selections empty,
        /// which makes AnySelected false.
        /// </summary>
        public ActiveRow(string _field_name, int _batch_count)
        {
            this.ColumnName = _field_name;

            for (int i = 0; i < _batch_count; i++)
            {
                this.selections.Add(false);
            }
            
        }

        #endregion

        #region get link method

        /// <summary>
        /// Link method
        /// </summary>
        public MergeMode Mode
        {
            get
            {
                return linkMethod;
            }
            set
            {
                linkMethod = value;
            }
        }
        #endregion

        #region get linked base row

        /// <summary>
        /// Get linked base row
        /// </summary>
        public DataRow GetSelectedRow()
        {
            DataRow ret;

            // A column with no parent returns its own pick; otherwise the call recurses, so every
            // column in a chain returns the row of its topmost column.
            if (this.ParentColumn == null)
            {
                ret = select_base_row;
            }
            else
            {
                ret = this.ParentColumn.GetSelectedRow();
            }

            return ret;
        }
        #endregion

        #region get up link

        /// <summary>
        /// Up link
        /// </summary>
        public ActiveRow ParentColumn
        {
            get
            {
                return upLink;
            }
            set
            {
                upLink = value;
            }
        }
        #endregion

        #region want to link at least one

        /// <summary>
        /// Want to link at least one
        /// </summary>
        public bool AnySelected
        {
            get
            {
                bool ret = false;

                // Stops at the first set flag; an empty list gives false.
                for (int i = 0; i < selections.Count; i++)
                {
                    if (selections[i])
                    {
                        ret = true;
                        break;
                    }
                }

                return ret;
            }
        }

        /// <summary>
        /// Set whether want to link all
        /// </summary>
        public bool SelectAll
        {
            set
            {
                // Assigning false leaves the flags as they are; only true changes them, setting
                // every batch flag.
                if (value)
                {
                    for (int i = 0; i < selections.Count; i++)
                    {
                        selections[i] = true;
                    }
                }
            }
        }
        #endregion

        #region get whether want to fill null value

        /// <summary>
        /// Whether want to fill null value
        /// </summary>
        public bool Enabled
        {
            get
            {
                return is_want_to_fill_null;
            }
            set
            {
                is_want_to_fill_null = value;
            }
        }
        #endregion

        #region get link method string

        /// <summary>
        /// Get link method string
        /// </summary>
        public string GetModeLabel(MergeMode method)
        {
            // Any value outside the six members falls through the switch and returns
            // UiText.EmptyText.
            string ret = UiText.EmptyText;

            switch (method)
            {
                case MergeMode.Longest:

                    ret = str_longest;

                    break;

                case MergeMode.Shortest:

                    ret = str_shortest;

                    break;

                case MergeMode.Ascending:

                    ret = str_asc;

                    break;

                case MergeMode.Descending:

                    ret = str_desc;

                    break;

                case MergeMode.FromMaster:
                    ret = str_from_master;
                    break;

                case MergeMode.LinkToOtherField:
                    ret = this.str_link_other_field;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Get link method enum
        /// </summary>
        public MergeMode ParseModeLabel(string str)
        {
            // Strings are compared exactly and case-sensitively, and an unmatched string parses as
            // Longest. For each of the six members, ParseModeLabel(GetModeLabel(m)) gives back m.
            MergeMode ret = MergeMode.Longest;

            if (str == str_longest)
            {
                ret = MergeMode.Longest;
            }
            else if (str == str_shortest)
            {
                ret = MergeMode.Shortest;
            }
            else if (str == str_asc)
            {
                ret = MergeMode.Ascending;
            }
            else if (str == str_desc)
            {
                ret = MergeMode.Descending;
            }
            else if (str == str_from_master)
            {
                ret = MergeMode.FromMaster;
            }
            else if (str == this.str_link_other_field)
            {
                ret = MergeMode.LinkToOtherField;
            }

            return ret;
        }

        #endregion

        #region pick base row from base table

        /// <summary>
        /// Pick base row from base table
        /// </summary>
        public void SelectRow(List<DataRow> row_list, DataRow master_row)
        {
            // A linked column keeps its earlier select_base_row; when a parent is set,
            // GetSelectedRow takes the row from the parent instead.
            if (this.Mode == MergeMode.LinkToOtherField)
            {
                return;
            }

            if (this.Mode == MergeMode.FromMaster)
            {
                select_base_row = master_row;
                return;
            }

            // Cleared first, so that when no row qualifies GetSelectedRow returns null and
            // PropagateValue writes nothing.
            select_base_row = null;

            object maxondata = DBNull.Value;

            // Longest starts at 0, so a value needs at least one non-blank character to be picked.
            // Shortest starts at int.MaxValue, so the first non-null value is picked at once.
            int max_len = 0;

            if (this.Mode == ActiveRow.MergeMode.Shortest)
            {
                max_len = int.MaxValue;
            }

            int len;

            bool is_maxondata_init = false;

            for (int i = 0; i < row_list.Count; i++)
            {
                DataRow tableRow = row_list[i];

                // Column 1 is read as an int index into selections; it must lie within the list or
                // the lookup throws.
                int tb_idx = (int)tableRow[1];

                if (selections[tb_idx])
                {
                    // Rows whose column 8 is true are left out, whatever the mode.
                    if ((bool)tableRow[8])
                    {
                        continue;
                    }

                    // The first eligible row seeds the Ascending/Descending comparison and is
                    // selected until a row beats it.
                    if (!is_maxondata_init)
                    {
                        is_maxondata_init = true;
                        maxondata = tableRow[this.ColumnName];
                    }

                    object data = tableRow[this.ColumnName];

                    switch (this.Mode)
                    {
                        case MergeMode.Longest:
                        case MergeMode.Shortest:
                            {
                                if (data == DBNull.Value)
                                {
                                    continue;
                                }
                                // Length is measured after trimming, so " ab " counts as 2. Over
                                // the values "ab ", "abcd" and "x" the lengths are 2, 4 and 1:
                                // Longest picks "abcd" and Shortest picks "x". Because both tests
                                // are strict, a tie keeps the earlier row.
                                len = data.ToString().Trim().Length;
                                if (this.Mode == MergeMode.Longest && len > max_len ||
                                   this.Mode == MergeMode.Shortest && len < max_len)
                                {
                                    max_len = len;
                                    select_base_row = tableRow;
                                }
                            }
                            break;

                        case MergeMode.Ascending:
                        case MergeMode.Descending:

                            // The kept value is compared with the new one. Ascending replaces the
                            // kept row only when the result is exactly 1, and Descending only when
                            // it is exactly -1, so ties keep the earlier row. The first eligible
                            // row is always taken because select_base_row is still null. DBNull
                            // values are not skipped in these modes, so CellComparer decides how
                            // they rank.
                            int result = CellComparer.CompareData(maxondata, data);

                            if (select_base_row == null || (this.Mode == MergeMode.Ascending && result == 1) ||
                                (this.Mode == MergeMode.Descending && result == -1))
                            {

                                maxondata = data;

                                select_base_row = tableRow;
                            }

                            break;
                    }
                }

            }
        }
        #endregion

        #region link field data

        /// <summary>
        /// Link field data
        /// </summary>
        public void PropagateValue(List<DataRow> row_list, CloneableTable target_table, TwoIntKeysDictionary<DataRow> linked_dictionary)
        {
            // Nothing is written when no row was selected or when the selected row's value is
            // DBNull.
            if (this.GetSelectedRow() != null)
            {
                object found_data = this.GetSelectedRow()[this.ColumnName];

                if (found_data != DBNull.Value)
                {
                    bool b_modify = false;

                    for (int i = 0; i < row_list.Count; i++)
                    {
                        DataRow tbr = row_list[i];

                        // The source row is skipped by reference. Rows whose value already equals
                        // the source value by CellComparer are left untouched and do not count as
                        // a change.
                        if (tbr != this.GetSelectedRow())
                        {
                            if (CellComparer.CompareData(tbr[this.ColumnName], found_data) == 0)
                            {
                                continue;
                            }

                            bool isMod = Enabled ? CellComparer.IsNullValue(tbr[ColumnName]) : true;

                            if (isMod)
                            {
                                tbr[this.ColumnName] = found_data;
                                b_modify = true;
                            }
                        }
                    }

                    // The entry is added only when at least one cell changed. Its keys are the int
                    // in column 0 of the source row and this column's ordinal in target_table,
                    // which must contain a column of this name.
                    if (b_modify)
                    {
                        int bat_idx = (int)this.GetSelectedRow()[0];

                        int fld_idx = target_table.Columns[this.ColumnName].Ordinal;

                        linked_dictionary.Add(bat_idx, fld_idx, this.GetSelectedRow());
                    }
                }
            }
        }
        #endregion

        #region check if any field name of linked chain equals to field name parameter given

        /// <summary>
        /// Check if any field name of linked chain equals to field name parameter given
        /// </summary>
        public bool HasAncestorColumn(string fld)
        {
            // Walks upward starting from the parent, so the column's own name is never tested and
            // a column with no parent returns false.
            bool ret = false;

            if (this.ParentColumn != null)
            {
                if (this.ParentColumn.ColumnName == fld)
                {
                    ret = true;
                }
                else
                {
                    ret = this.ParentColumn.HasAncestorColumn(fld);
                }
            }

            return ret;
        }

        #endregion

    }
}
