using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using App.Grid;

namespace App.Core
{
    /// <summary>
    /// The figures of a finished duplicate search that the printed summary report shows: how many
    /// of the records read were matched, and how the matched records' best scores spread over ten
    /// ranges of ten points each.
    /// </summary>
    public class ReportData
    {
        /// <summary>Number of score ranges; each covers ten points of the 0 to 100 score.</summary>
        public const int RangeCount = 10;

        // Ordinal of the best-score column of DuplicateFinder.Duplicates (0 to 100).
        private const int ScoreColumn = 5;

        private readonly int recordCount;
        private readonly int matchedCount;
        private readonly int groupCount;
        private readonly PriceEntryList distribution = new PriceEntryList();

        public ReportData(DuplicateFinder finder)
        {
            if (finder.Pages != null)
            {
                this.recordCount = finder.Pages.Rows.Count;
            }
            this.matchedCount = finder.Duplicates.Rows.Count;
            this.groupCount = finder.Groups().Count;

            int[] counts = new int[RangeCount];
            foreach (DataRow row in finder.Duplicates.Rows)
            {
                if (row.RowState == DataRowState.Deleted || finder.Duplicates.Columns.Count <= ScoreColumn || row[ScoreColumn] == DBNull.Value)
                {
                    continue;
                }
                double score = Convert.ToDouble(row[ScoreColumn], CultureInfo.InvariantCulture);
                // 100 falls into the last range, together with 90 to 99.99.
                int range = Math.Max(0, Math.Min(RangeCount - 1, (int)(score / 10.0)));
                counts[range]++;
            }
            for (int i = 0; i < RangeCount; i++)
            {
                string label = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", i * 10, (i + 1) * 10);
                this.distribution.A(new PriceEntry(label, counts[i]));
            }
        }

        public int MatchedCount
        {
            get { return this.matchedCount; }
        }

        public int GroupCount
        {
            get { return this.groupCount; }
        }

        /// <summary>The share of the records read that were matched, 0 to 1; 0 when none were read.</summary>
        public double A()
        {
            if (this.recordCount <= 0)
            {
                return 0.0;
            }
            return Math.Min(1.0, (double)this.matchedCount / this.recordCount);
        }

        /// <summary>
        /// The summary line: matched of read records with the rate, then the number of groups, each
        /// behind the caption of the page that lists them.
        /// </summary>
        public string B()
        {
            return string.Format(CultureInfo.CurrentCulture, "{0}: {1} / {2} ({3:P0})    {4}: {5}",
                UiText.DuplicatesPageText(), this.matchedCount, this.recordCount, this.A(), UiText.GroupsPageText(), this.groupCount);
        }

        /// <summary>The score ranges in ascending order.</summary>
        public PriceEntryList b()
        {
            return this.distribution;
        }
    }

    /// <summary>One score range of the summary report: its label and how many matched records fall in it.</summary>
    public class PriceEntry
    {
        private readonly string label;
        private readonly int count;

        public PriceEntry(string label, int count)
        {
            this.label = label;
            this.count = count;
        }

        /// <summary>The number of records in the range.</summary>
        public int A()
        {
            return this.count;
        }

        /// <summary>The range's label, e.g. "90-100".</summary>
        public string B()
        {
            return this.label;
        }
    }

    /// <summary>The ordered score ranges of ReportData.</summary>
    public class PriceEntryList
    {
        private readonly List<PriceEntry> items = new List<PriceEntry>();

        /// <summary>The number of ranges.</summary>
        public int A()
        {
            return this.items.Count;
        }

        public PriceEntry A(int index)
        {
            return this.items[index];
        }

        public void A(PriceEntry entry)
        {
            this.items.Add(entry);
        }
    }
}
