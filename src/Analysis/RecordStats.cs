/*
 * Holds the per-source tallies that StatisticsDataSource fills in and shows as one grid row. They
 * are record and hit counts, per-page lists sized by the finder's page count, and a map from row
 * hash to occurrence count. Count reports the number of distinct hashes unless a fixed value has
 * been set, which is how a summed total row reports its count.
 */
using System.Collections.Generic;

using App.Grid;

namespace Analysis
{
  internal class RecordStats
  {
    private int matchCount;
    private int hits;
    private int subtotal;
    private int extras;
    /// <summary>
    /// -1 marks the value as not set, so Count falls back to the size of Occurrences.
    /// </summary>
    private int fixedCount = -1;
    private List<int> columnHits = new List<int>();
    private List<int> columnExtras = new List<int>();
    private Dictionary<int, int> occurrences = new Dictionary<int, int>();

    public RecordStats(DuplicateFinder finder)
    {
      // One zero slot per page, so callers can index ColumnHits and ColumnExtras by page without
      // growing the lists.
      for (int i = 0; i < finder.PageCount(); i++)
      {
        columnExtras.Add(0);
        columnHits.Add(0);
      }
    }

    public int Count
    {
      get
      {
        if (fixedCount != -1)
        {
          return fixedCount;
        }
        return Occurrences.Count;
      }
    }

    public int FixedCount
    {
      set
      {
        fixedCount = value;
      }
    }

    public int MatchCount
    {
      get
      {
        return matchCount;
      }
      set
      {
        matchCount = value;
      }
    }

    public int Hits
    {
      get
      {
        return hits;
      }
      set
      {
        hits = value;
      }
    }

    public int Subtotal
    {
      get
      {
        return subtotal;
      }
      set
      {
        subtotal = value;
      }
    }

    public int Extras
    {
      get
      {
        return extras;
      }
      set
      {
        extras = value;
      }
    }

    public List<int> ColumnHits
    {
      get
      {
        return columnHits;
      }
      set
      {
        columnHits = value;
      }
    }

    public List<int> ColumnExtras
    {
      get
      {
        return columnExtras;
      }
      set
      {
        columnExtras = value;
      }
    }

    public Dictionary<int, int> Occurrences
    {
      get
      {
        return occurrences;
      }
      set
      {
        occurrences = value;
      }
    }
  }
}
