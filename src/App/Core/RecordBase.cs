/*
 * Represents one record of a RecordSource table, with its values reached through an abstract
 * column indexer that subclasses supply. The constructor sizes the per-column weights and
 * per-row-span flags from the table as it stands at that moment. Row index and data row are plain
 * per-record state, while the lower and upper bounds read and write the range held in the table's
 * stats. ComputeHashes turns the record's included column values into one or more integer keys,
 * and Dispose drops the weights and the data row.
 */
namespace App.Core
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public abstract class RecordBase : IDisposable
    {
        public readonly RecordSource Table;
        public readonly List<bool> Flags = new List<bool>();
        /// <summary>
        /// Sized to ColumnCount in the constructor and set to null by Dispose, so it must not be
        /// read after disposal.
        /// </summary>
        public float[] Weights;
        public readonly int ColumnCount;
        public int DisplayOrder;
        public int Priority;
        private int rowIndex;
        private DataRow dataRow;

        public RecordBase(RecordSource source)
        {
            this.Table = source;
            // Read once here; fields added to the source later do not change this count or the
            // Weights length.
            this.ColumnCount = source.GetFields().Count;
            this.Weights = new float[this.ColumnCount];
            // One flag is added for each row span from zero up to and including the table's span;
            // MarkChecked indexes this list with the current row span, so it must stay in range.
            for (int index = 0; index <= this.Table.GetRowSpanOrDefault(); index++)
            {
                this.Flags.Add(false);
            }
        }

        public int GetRowIndex()
        {
            return this.rowIndex;
        }

        public void SetRowIndex(int value)
        {
            this.rowIndex = value;
        }

        public string GetDisplayText()
        {
            // Returned when there is no table or the table has no inner table; otherwise the
            // source name is looked up with this record's row index.
            string str = "Master";
            if ((this.Table != null) && (this.Table.GetTable() != null))
            {
                str = this.Table.GetTable().GetSourceName(this.GetRowIndex());
            }
            return str;
        }

        public DataRow GetDataRow()
        {
            return this.dataRow;
        }

        public void SetDataRow(DataRow value)
        {
            this.dataRow = value;
        }

        public int GetLowerBound()
        {
            // These bound accessors act on the range reached through the table's stats, not on a
            // field of this record.
            return this.Table.GetStats().GetRange().GetLower();
        }

        public void SetLowerBound(int value)
        {
            this.Table.GetStats().GetRange().SetLower(value);
        }

        public int GetUpperBound()
        {
            return this.Table.GetStats().GetRange().GetUpper();
        }

        public void SetUpperBound(int value)
        {
            this.Table.GetStats().GetRange().SetUpper(value);
        }

        /// <summary>
        /// Builds a key by joining the lower-cased values of included, mapped, non-lookup columns,
        /// each followed by "|"; for example "Smith" and "London" give "smith|london|". With no
        /// such column and no included lookup column that has values, the result is [0]. When the
        /// summary count is positive and a lookup column applies, the result holds one hash of key
        /// + "|" + value for each lookup column with a non-empty value, so it can be empty. In
        /// every other case it holds the single hash of the key.
        /// </summary>
        public List<int> ComputeHashes()
        {
            string separator = "|";
            List<int> list = new List<int>();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            bool flag = false;
            bool flag2 = false;
            int columnIndex = 0;
            while (columnIndex < this.Table.GetFields().Count)
            {
                ScoredField field = this.Table.GetFields()[columnIndex];
                if (field.IsIncluded())
                {
                    if (field.IsMapped() && !field.IsLookup())
                    {
                        // Set even when the value ends up empty, so an empty key still counts as
                        // mapped.
                        flag = true;
                    }
                    if (field.IsLookup())
                    {
                        if (field.HasValues())
                        {
                            flag2 = true;
                        }
                    }
                    else if (field.IsMapped() && !field.IsLookup())
                    {
                        string item = this[columnIndex].ToString().ToLower();
                        builder.Append(item);
                        builder.Append(separator);
                    }
                }
                columnIndex++;
            }
            string str3 = builder.ToString();
            if (flag || flag2)
            {
                int hashCode = str3.GetHashCode();
                if ((this.Table.GetSummaryValue().GetCount() > 0) && flag2)
                {
                    columnIndex = 0;
                    // This pass does not check IsIncluded; every lookup column that has values
                    // adds a hash.
                    while (columnIndex < this.Table.GetFields().Count)
                    {
                        ScoredField field2 = this.Table.GetFields()[columnIndex];
                        if (field2.IsLookup() && field2.HasValues())
                        {
                            string value = this[columnIndex].ToString().ToLower();
                            if (!string.IsNullOrEmpty(value))
                            {
                                list.Add((str3 + separator + value).GetHashCode());
                            }
                        }
                        columnIndex++;
                    }
                }
                else
                {
                    list.Add(hashCode);
                }
            }
            else
            {
                list.Add(0);
            }
            return list;
        }

        public void MarkChecked()
        {
            // Uses GetRowSpan, unlike the constructor's GetRowSpanOrDefault, so the two must agree
            // for the index to be in range.
            this.Flags[this.Table.GetRowSpan()] = true;
        }

        /// <summary>
        /// Subclasses that override this should call it so that the weights and the row reference
        /// are released.
        /// </summary>
        public virtual void Dispose()
        {
            this.Weights = null;
            this.SetDataRow(null);
        }

        /// <summary>
        /// Indexed by the same positions as the table's GetFields list; ComputeHashes calls
        /// ToString on each value it reads.
        /// </summary>
        public abstract object this[int index] { get; set; }

        public enum SlotState
        {
            Unset,
            Pending,
            Set,
            Locked
        }
    }
}
