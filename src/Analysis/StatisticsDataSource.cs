/*
 * Builds a read-only statistics grid from the duplicate finder's results, with one row per
 * document source and a final total row. The constructor runs a fixed sequence: create stats per
 * source, count distinct row hashes, tally group matches into hits, extras and per-page counts,
 * then sum them into the total row. GetData and GetColumnName serve the stored numbers over six
 * fixed columns, plus two per page when there is more than one page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using cymetix.Generics;
using cymetix.Aids;
using Matching;
using App.Grid;
using App.Core;
using Dialogs;

namespace Analysis
{
  public class StatisticsDataSource : ITableData
  {
    /// <summary>
    /// Used as the page slot for whole-row counts in the per-group counter, keeping them apart from
    /// per-page counts, which use real page indexes.
    /// </summary>
    private const int flagsMask = 0x00ffffff;

    private ProjectDocument document;
    private DuplicateFinder finder;
    private List<RecordStats> recordList;
    private Dictionary<int, bool> flags = new Dictionary<int, bool>();

    public StatisticsDataSource(ProjectDocument document, DuplicateFinder finder)
    {
      this.document = document;
      this.finder = finder;
      Init();
    }

    private static string NullToken
    {
      get
      {
        return Localization.Parse("{$TEXT_HASH_NULL$}");
      }
    }

    private RecordStats this[int index]
    {
      get
      {
        return recordList[index];
      }
    }

    /// <summary>
    /// Lowercases each value and joins the values with no separator. DBNull adds the localized null
    /// token instead of being skipped, so rows differing only in letter case get the same hash.
    /// </summary>
    private int ComputeHash(object[] values)
    {
      StringBuilder text = new StringBuilder();
      for (int i = 0; i < values.Length; i++)
      {
        if (values[i] != DBNull.Value)
        {
          text.Append((values[i] as string).ToLower());
        }
        else
        {
          text.Append(NullToken);
        }
      }
      int hash = text.ToString().GetHashCode();
      return hash;
    }

    /// <summary>
    /// Takes the field values that sit after the finder's match columns, so the hash covers the
    /// same fields as the RecordRow overload.
    /// </summary>
    private int ComputeHash(DataRow row)
    {
      int first = finder.MatchColumnCount();
      int end = first + finder.Pages.GetFields().Count;
      object[] values = new object[finder.Pages.GetFields().Count];
      for (int i = first; i < end; i++)
      {
        values[i - first] = row[i];
      }
      int hash = ComputeHash(values);
      return hash;
    }

    private int ComputeHash(RecordRow row)
    {
      object[] values = new object[finder.Pages.GetFields().Count];
      for (int i = 0; i < finder.Pages.GetFields().Count; i++)
      {
        values[i] = row[i];
      }
      int hash = ComputeHash(values);
      return hash;
    }

    /// <summary>
    /// Groups every record row by its source index and counts rows per hash; the number of keys
    /// becomes that source's Unique count. Example: hashes A, A, B from source 0 give {A:2, B:1},
    /// so Count is 2.
    /// </summary>
    private void CountOccurrences()
    {
      for (int i = 0; i < finder.Pages.RecordCount; i++)
      {
        RecordRow row = finder.Pages.Rows[i];
        int sourceIndex = row.GetRowIndex();
        int hash = ComputeHash(row);
        int count;
        if (recordList[sourceIndex].Occurrences.TryGetValue(hash, out count))
        {
          recordList[sourceIndex].Occurrences[hash]++;
        }
        else
        {
          recordList[sourceIndex].Occurrences.Add(hash, 1);
        }
      }
    }

    /// <summary>
    /// Sets each source's MatchCount to its reader's record count, then walks every duplicate
    /// group. Group rows are read with column 1 as the source index and column 7 as a flag that
    /// adds a hit. The counter keeps rows per source and flagged rows per source and page.
    /// </summary>
    private void CountMatches(RecordStats total)
    {
      for (int i = 0; i < document.SourceCount; i++)
      {
        recordList[i].MatchCount = document.SourceAt(i).Reader.RecordCount;
      }

      foreach (KeyValuePair<int, List<DataRow>> group in finder.Groups())
      {
        bool started = false;
        int lastSource = 0;
        bool mixed = false;
        TwoIntKeysDictionary<int> counts = new TwoIntKeysDictionary<int>();
        int count;
        for (int i = 0; i < group.Value.Count; i++)
        {
          DataRow row = group.Value[i];
          RecordRow record = finder.RowMap()[row];
          int source = (int)row[1];
          if (!started)
          {
            started = true;
          }
          else if (source != lastSource)
          {
            mixed = true;
          }
          lastSource = source;
          if ((bool)row[7])
          {
            recordList[source].Hits++;
          }
          if (counts.TryGetValue(source, flagsMask, out count))
          {
            counts[source, flagsMask]++;
          }
          else
          {
            counts.Add(source, flagsMask, 1);
          }
          for (int page = 0; page < finder.PageCount(); page++)
          {
            if (record.Flags[page])
            {
              if (counts.TryGetValue(source, page, out count))
              {
                counts[source, page]++;
              }
              else
              {
                counts.Add(source, page, 1);
              }
            }
          }
        }

        // Each counter above 1 adds its surplus. For example, three rows from source 0 add 2 to
        // its Extras, or to ColumnHits[page] for a page counter.
        for (int source = 0; source < document.SourceCount; source++)
        {
          foreach (KeyValuePair<long, int> entry in counts)
          {
            int entrySource;
            int page;
            counts.Decompose(entry.Key, out entrySource, out page);
            if (entrySource == source && entry.Value > 1)
            {
              if (page == flagsMask)
              {
                recordList[source].Extras += entry.Value - 1;
              }
              else
              {
                recordList[source].ColumnHits[page] += entry.Value - 1;
              }
            }
          }
        }

        // Only for groups spanning sources, the full counts go to Subtotal or ColumnExtras. Two
        // rows from source 0 and one from source 1 add 2 and 1.
        if (mixed)
        {
          foreach (KeyValuePair<long, int> entry in counts)
          {
            int entrySource;
            int page;
            counts.Decompose(entry.Key, out entrySource, out page);
            if (counts.TryGetValue(entrySource, page, out count))
            {
              if (page == flagsMask)
              {
                recordList[entrySource].Subtotal += count;
              }
              else
              {
                recordList[entrySource].ColumnExtras[page] += count;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Sums every source row into the total and appends it last, so RecordCount is SourceCount + 1.
    /// </summary>
    private void AddTotals(RecordStats total)
    {
      for (int i = 0; i < recordList.Count; i++)
      {
        RecordStats stats = recordList[i];
        total.MatchCount = total.MatchCount + stats.MatchCount;
        // total.Count starts at 0 because its Occurrences map is empty, and FixedCount pins the
        // running sum: sources with 3 and 5 distinct hashes give 3, then 8.
        total.FixedCount = total.Count + stats.Count;
        for (int page = 0; page < finder.PageCount(); page++)
        {
          total.ColumnHits[page] += stats.ColumnHits[page];
          total.ColumnExtras[page] += stats.ColumnExtras[page];
        }
        total.Hits = total.Hits + stats.Hits;
        total.Subtotal = total.Subtotal + stats.Subtotal;
        total.Extras = total.Extras + stats.Extras;
      }
      recordList.Add(total);
    }

    /// <summary>
    /// recordList must hold stats for every source before the counting steps index it by source,
    /// and the total is appended only after all sources are counted.
    /// </summary>
    private void Init()
    {
      recordList = new List<RecordStats>();
      for (int i = 0; i < document.SourceCount; i++)
      {
        recordList.Add(new RecordStats(finder));
      }
      CountOccurrences();
      RecordStats total = new RecordStats(finder);
      CountMatches(total);
      AddTotals(total);
    }

    /// <summary>
    /// Indexes past the six ColumnKind values are page columns in pairs: half the offset gives the
    /// page, and its parity gives the kind. Example: index 9 is offset 3, so page 1, odd, which is
    /// ColumnExtras.
    /// </summary>
    private bool IsPageColumn(int index, out int pageIndex, out bool even)
    {
      bool result = false;
      pageIndex = -1;
      even = false;
      if (index >= System.Enum.GetValues(typeof(ColumnKind)).Length)
      {
        result = true;
        index -= System.Enum.GetValues(typeof(ColumnKind)).Length;
        even = index % 2 == 0;
        pageIndex = index / 2;
      }
      return result;
    }

    public bool IsIndexedColumn(int index, out int pageIndex)
    {
      bool result = false;
      bool even;
      if (IsPageColumn(index, out pageIndex, out even))
      {
        result = even;
      }
      return result;
    }

    public bool IsInvertedColumn(int index, out int pageIndex)
    {
      bool result = false;
      bool even;
      if (IsPageColumn(index, out pageIndex, out even))
      {
        result = !even;
      }
      return result;
    }

    public Dictionary<int, bool> GetFlags()
    {
      return flags;
    }

    public void SetFlags(Dictionary<int, bool> value)
    {
      flags = value;
    }

    public object GetData(int rowHandle, int field)
    {
      object obj = null;

      int pageIndex;

      if (IsIndexedColumn(field, out pageIndex))
      {
        obj = this[rowHandle].ColumnHits[pageIndex];
      }
      else if (IsInvertedColumn(field, out pageIndex))
      {
        obj = this[rowHandle].ColumnExtras[pageIndex];
      }
      else
      {
        // Rank shows Subtotal and Weight shows Extras; an index outside these cases returns null.
        switch ((ColumnKind)field)
        {
          case ColumnKind.Source:
            // The row after the last source is the total row and gets the total label.
            if (rowHandle < document.SourceCount)
              obj = finder.GetSourceName(rowHandle);
            else
              obj = Localization.Parse("{$TEXT_TOTAL_COUNT$}");
            break;
          case ColumnKind.Total:
            obj = this[rowHandle].MatchCount;
            break;
          case ColumnKind.Unique:
            obj = this[rowHandle].Count;
            break;
          case ColumnKind.Repeats:
            obj = this[rowHandle].Hits;
            break;
          case ColumnKind.Rank:
            obj = this[rowHandle].Subtotal;
            break;
          case ColumnKind.Weight:
            obj = this[rowHandle].Extras;
            break;
        }
      }

      return obj;
    }

    /// <summary>
    /// Grid edits are ignored; every value comes from the counts made at construction.
    /// </summary>
    public void SetData(object data, int row, int column)
    {
    }

    public int RecordCount
    {
      get
      {
        return recordList.Count;
      }
    }

    /// <summary>
    /// With a single page, no page columns are added, so page counters are computed but not shown.
    /// </summary>
    public int ColumnCount
    {
      get
      {
        int res;
        if (finder.PageCount() > 1)
        {
          res = System.Enum.GetNames(typeof(ColumnKind)).Length + finder.PageCount() * 2;
        }
        else
        {
          res = System.Enum.GetNames(typeof(ColumnKind)).Length;
        }
        return res;
      }
    }

    /// <summary>
    /// Page columns get a caption built from a prefix, the 1-based page number and a column suffix.
    /// The switch matches only the six fixed indexes, so that caption stays for higher ones.
    /// </summary>
    public string GetColumnName(int index)
    {
      string name = Localization.Parse("{$ERROR_UNKNOWN$}");
      int pageIndex;
      if (IsIndexedColumn(index, out pageIndex))
      {
        name = Localization.Parse("{$ARI_TEXT_FLAGS_CAPTION$}") + (pageIndex + 1).ToString() + Localization.Parse("{$ARI_TEXT_COLUMN$}");
      }
      if (IsInvertedColumn(index, out pageIndex))
      {
        name = Localization.Parse("{$BCMSR_TEXT_M_CAPTION$}") + (pageIndex + 1).ToString() + Localization.Parse("{$ARI_TEXT_COLUMN$}");
      }
      switch ((ColumnKind)index)
      {
        case ColumnKind.Source:
          name = Localization.Parse("{$ARI_TEXT_SOURCE_CAPTION$}");
          break;
        case ColumnKind.Total:
          name = Localization.Parse("{$ARI_TEXT_TOTAL_CAPTION$}");
          break;
        case ColumnKind.Unique:
          name = Localization.Parse("{$ARI_TEXT_UNIQUE_CAPTION$}");
          break;
        case ColumnKind.Repeats:
          name = Localization.Parse("{$ARI_TEXT_REPEATS_CAPTION$}");
          break;
        case ColumnKind.Rank:
          name = Localization.Parse("{$ARI_TEXT_RANK_CAPTION$}");
          break;
        case ColumnKind.Weight:
          name = Localization.Parse("{$ARI_TEXT_WEIGHT_CAPTION$}");
          break;
      }
      return name;
    }

    public enum ColumnKind
    {
      Source,
      Total,
      Unique,
      Repeats,
      Weight,
      Rank
    }
  }
}
