/*
 * RecordSource presents a list of RecordRow objects as a grid through ITableData. Column 0 holds
 * each row's display text. The next columns come one per scored field, with values read from the
 * aux cache. After those come the primary cache's columns, and last one column per
 * RecordBase.SlotState value, read from the row's DataRow. The last slot column is dropped when
 * the finder's Duplicates table lacks the UiText.fp() column. FirstPage and NextPage move every
 * field through its pages and resync the stats block. Dispose releases fields, rows and both
 * caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Matching;
using Dialogs;
using App.Grid;
using Analysis;
using App.Editors;

namespace App.Core
{
    public class RecordSource : ITableData, IDisposable
    {
        /// <summary>
        /// SetTable runs first, so both caches exist before any row is added. The stats block is
        /// built from the same finder.
        /// </summary>
        public RecordSource(DuplicateFinder A, int a)
        {
            this.SetTable(A);
            position = a;
            stats = new StatsBlock(A);
        }

        public DuplicateFinder GetTable()
        {
            return table;
        }

        /// <summary>
        /// Both caches are replaced with new empty DataCache instances, so cell values stored
        /// earlier are no longer reachable from this source.
        /// </summary>
        public void SetTable(DuplicateFinder A)
        {
            table = A;
            primaryData = new DataCache();
            auxData = new DataCache();
        }

        public int GetPosition()
        {
            return position;
        }

        public List<ScoredField> GetFields()
        {
            return fields;
        }

        public T GetSummaryValue()
        {
            return GetStats().b().eco;
        }

        public List<string> GetColumnNames()
        {
            return columnNames;
        }

        public void SetColumnNames(List<string> A)
        {
            columnNames = A;
        }

        public GeometricScale GetLookupKey()
        {
            return lookupKey;
        }

        public void SetLookupKey(GeometricScale A)
        {
            lookupKey = A;
        }

        private bool HasFormatColumn()
        {
            bool i = this.GetTable().Duplicates.Columns.Contains(UiText.fp());
            return i;
        }

        /// <summary>
        /// Counts the SlotState enum members and subtracts one when the format column is missing.
        /// For example, an enum of four values gives 4 with the column and 3 without it, which
        /// hides the Locked column.
        /// </summary>
        private int GetSlotCount()
        {
            int length;

            length = System.Enum.GetValues(typeof(RecordBase.SlotState)).Length;
            if (!this.HasFormatColumn())
            {
                length--;
            }

            return length;
        }

        private int GetPrimaryColumnCount()
        {
            return this.GetPrimaryData().ColumnCount;
        }

        public DataCache GetPrimaryData()
        {
            return primaryData;
        }

        public void SetPrimaryData(DataCache A)
        {
            primaryData = A;
        }

        public DataCache GetAuxData()
        {
            return auxData;
        }

        public void SetAuxData(DataCache A)
        {
            auxData = A;
        }

        /// <summary>
        /// With no fields this returns 1. Otherwise it returns the first field's G().
        /// </summary>
        public int GetRowSpanOrDefault()
        {
            int i = 1;
            if (this.GetFields().Count > 0)
            {
                i = this.GetFields()[0].G();
            }

            return i;
        }

        /// <summary>
        /// Unlike GetRowSpanOrDefault, this falls back to 0 when there are no fields.
        /// </summary>
        public int GetRowSpan()
        {
            int i = 0;
            if (this.GetFields().Count > 0)
            {
                i = this.GetFields()[0].g();
            }

            return i;
        }

        public StatsBlock GetStats()
        {
            return stats;
        }

        public void SetStats(StatsBlock A)
        {
            stats = A;
        }

        public void SetChildrenEnabled(bool A)
        {
            for (int i = 0; i < this.GetFields().Count; i++)
            {
                ScoredField m = this.GetFields()[i];
                m.A(A);
            }
        }

        /// <summary>
        /// count is read before Add, so it is the new row's index and the row number used in the
        /// aux cache. dataRowCount rises once per column, not once per row. A row with 3 columns
        /// and a DataRow adds 3.
        /// </summary>
        public void AddRow(RecordRow A)
        {
            int count = Rows.Count;
            Rows.Add(A);
            for (int m = 0; m < A.ColumnCount; m++)
            {
                A.A(m, RecordRow.atq.A);
                if (A.GetDataRow() != null)
                {
                    dataRowCount++;
                }
                // When both ApplicationState flags are false and the counter has passed
                // ApplicationState.q(), the cache receives ApplicationState.d() instead of the
                // row's own value for that column.
                if (!ApplicationState.ebu && !ApplicationState.ebv && dataRowCount > ApplicationState.q())
                {
                    GetAuxData().SetData(ApplicationState.d(), count, m);
                }
                else
                {
                    GetAuxData().SetData(A.A(m, RecordRow.atq.A), count, m);
                }
            }
        }

        /// <summary>
        /// The key is cleared first. Each phonetic field with E() true gets its own scale built
        /// from d(). The first phonetic field without it creates one shared key from the finder's
        /// MatchThreshold, and later such fields leave that key unchanged.
        /// </summary>
        public void ResetLookupKeys()
        {
            this.SetLookupKey(null);
            for (int i = 0; i < this.GetFields().Count; i++)
            {
                ScoredField m = this.GetFields()[i];
                if (m.D() == MatchField.MatchAlgo.Phonetic)
                {
                    if (m.E())
                    {
                        m.A(new GeometricScale(m.d()));
                    }
                    else if (this.GetLookupKey() == null)
                    {
                        this.SetLookupKey(new GeometricScale(this.GetTable().MatchThreshold()));
                    }
                }
            }
        }

        /// <summary>
        /// The stats block is resynced to the first field's g() only when stats.a() is already
        /// positive.
        /// </summary>
        public void FirstPage()
        {
            for (int i = 0; i < this.GetFields().Count; i++)
            {
                this.GetFields()[i].h();
            }
            if (this.GetStats().a() > 0)
            {
                this.GetStats().a(this.GetRowSpan());
            }
        }

        /// <summary>
        /// Moves every field to its next page. The result is true only when every field had one;
        /// with no fields the result is true.
        /// </summary>
        public bool NextPage()
        {
            bool i = true;
            for (int m = 0; m < this.GetFields().Count; m++)
            {
                // The &= operator does not short-circuit, so every field still advances after an
                // earlier one returns false.
                i &= this.GetFields()[m].I();
            }
            if (this.GetStats().a() > 0)
            {
                GetStats().a(this.GetRowSpan());
            }
            return i;
        }

        /// <summary>
        /// Returns null when there are no rows. Take 2 fields and 3 primary columns. Column 0 is
        /// the display text. Columns 1–2 map to aux columns 0–1. Columns 3–5 map to primary columns
        /// 0–2. Column 6 maps to slot 0, which is Unset.
        /// </summary>
        public object GetData(int A, int a)
        {
            object i = null;
            if (Rows.Count > 0)
            {
                if (a == 0)
                {
                    i = ((RecordBase)Rows[A]).GetDisplayText();
                }
                else
                {
                    a--;
                    if (a < this.GetFields().Count)
                    {
                        i = GetAuxData().GetData(A, a);
                    }
                    else if (a < this.GetFields().Count + this.GetPrimaryColumnCount())
                    {
                        a -= this.GetFields().Count;
                        i = this.GetPrimaryData().GetData(A, a);
                    }
                    else
                    {
                        a -= this.GetFields().Count + this.GetPrimaryColumnCount();

                        i = null;
                        DataRow m = Rows[A].GetDataRow();
                        if (m != null)
                        {
                            // Each slot state reads a fixed position in the DataRow. Locked reads
                            // by column name, and only when that column exists; otherwise it stays
                            // null. An index past the known states also gives null.
                            switch ((RecordBase.SlotState)a)
                            {
                                case RecordBase.SlotState.Unset:
                                    i = m[0];
                                    break;
                                case RecordBase.SlotState.Pending:
                                    i = m[7];
                                    break;
                                case RecordBase.SlotState.Set:
                                    i = m[6];
                                    break;
                                case RecordBase.SlotState.Locked:
                                    if (this.HasFormatColumn())
                                    {
                                        i = m[UiText.fp()];
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Only field columns accept writes, and they go to the row through Rows[a].A, not into the
        /// aux cache that GetData reads. Column 0, primary columns and slot columns are silently
        /// ignored.
        /// </summary>
        public void SetData(object A, int a, int B)
        {
            if (Rows.Count > 0)
            {
                if (B == 0)
                {
                    return;
                }
                else
                {
                    B--;
                    if (B < this.GetFields().Count)
                    {
                        Rows[a].A(B, A);
                    }
                }
            }
        }

        public int RecordCount
        {
            get { return Rows.Count; }
        }

        /// <summary>
        /// The count is 0 while there are no rows. Otherwise it is 1 + fields + primary columns +
        /// slot columns. For example, 2 fields, 3 primary columns and 4 slots give 10.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                int i = 0;
                if (Rows.Count > 0)
                {
                    i = 1 + GetFields().Count + GetPrimaryColumnCount() + GetSlotCount();
                }
                return i;
            }
        }

        /// <summary>
        /// The result falls back to UiText.BQ() when there are no rows or the slot index matches no
        /// case. Indexes are split the same way as in GetData. Primary column names come from
        /// columnNames, which needs at least as many entries as the primary cache has columns.
        /// </summary>
        public string GetColumnName(int A)
        {
            string i = UiText.BQ();
            if (Rows.Count > 0)
            {
                if (A == 0)
                {
                    i = UiText.aJt();
                }
                else
                {
                    A--;
                    if (A < this.GetFields().Count)
                    {
                        i = this.GetFields()[A].A();
                    }
                    else if (A < this.GetFields().Count + this.GetPrimaryColumnCount())
                    {
                        A -= this.GetFields().Count;
                        i = this.GetColumnNames()[A];
                    }
                    else
                    {
                        A -= this.GetFields().Count + this.GetPrimaryColumnCount();
                        switch ((RecordBase.SlotState)A)
                        {
                            case RecordBase.SlotState.Unset:
                                i = UiText.aJU();
                                break;
                            case RecordBase.SlotState.Pending:
                                i = UiText.ap();
                                break;
                            case RecordBase.SlotState.Set:
                                i = UiText.BW();
                                break;
                            case RecordBase.SlotState.Locked:
                                i = UiText.aJu();
                                break;
                        }
                    }
                }
            }
            return i;
        }

        /// <summary>
        /// Each field's F() is reinitialized, and each row is disposed and its slot nulled before
        /// the list is cleared. Both caches are then disposed and set to null, so GetPrimaryData
        /// and GetAuxData return null afterwards. A full GC.Collect runs at the end.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < GetFields().Count; i++)
            {
                ScoredField m = GetFields()[i];
                m.F().Reinitialize();
            }
            for (int k = 0; k < Rows.Count; k++)
            {
                RecordRow cl = Rows[k];
                cl.Dispose();
                Rows[k] = null;
            }
            Rows.Clear();
            if (primaryData != null)
            {
                primaryData.Dispose();
                primaryData = null;
            }
            if (auxData != null)
            {
                auxData.Dispose();
                auxData = null;
            }
            System.GC.Collect();
        }

        public object[] Values;

        /// <summary>
        /// Counts columns added through AddRow for rows that carry a DataRow. It is compared
        /// against ApplicationState.q() and is not reset anywhere here.
        /// </summary>
        private int dataRowCount;

        private int position;

        /// <summary>
        /// A row's index in this list is the row index used for both caches.
        /// </summary>
        public readonly List<RecordRow> Rows = new List<RecordRow>();

        /// <summary>
        /// Starts empty and has no setter here, so GetFields returns this same list for callers to
        /// fill.
        /// </summary>
        private List<ScoredField> fields = new List<ScoredField>();

        private List<string> columnNames = new List<string>();

        private GeometricScale lookupKey;

        private DuplicateFinder table;

        private DataCache primaryData;

        private DataCache auxData;

        /// <summary>
        /// Replaceable through SetStats. FirstPage and NextPage read it on every call.
        /// </summary>
        private StatsBlock stats;
    }
}
