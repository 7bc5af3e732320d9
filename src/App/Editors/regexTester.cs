/*
 * Models the word list that the editor matches against and the results built from it. GroupList
 * holds GroupItems, each a text with an integer Index and a Matched flag. A MatchCapture copies a
 * run of those texts and records its position, shifted by an offset. A MatchSegment gathers
 * distinct captures and files each one under its start and end positions. PreviewSettings is a
 * separate holder of preview options.
 */
using System.Collections.Generic;
using System.Text;
using Matching;

namespace App.Editors
{
    public class PreviewSettings
    {
        private bool enabled;
        private float scale;
        private List<MatchField> entries = new List<MatchField>();
        public PreviewSettings()
        {
        }
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        public List<MatchField> Entries
        {
            get { return entries; }
            set { entries = value; }
        }
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }
    }

    /// <summary>
    /// Start and End read the first and last added captures and throw on an empty segment; End is
    /// that of the most recently added capture, not the largest EndIndex.
    /// </summary>
    public class MatchSegment
    {
        private readonly List<MatchCapture> captures = new List<MatchCapture>();
        /// <summary>
        /// ByStart[p] lists the captures starting at position p; positions with none hold empty
        /// lists.
        /// </summary>
        public readonly List<List<MatchCapture>> ByStart = new List<List<MatchCapture>>();
        public readonly List<List<MatchCapture>> ByEnd = new List<List<MatchCapture>>();
        public MatchSegment()
        {
        }
        public MatchCapture this[int index]
        {
            get
            {
                return captures[index];
            }
        }
        public int Count
        {
            get { return captures.Count; }
        }
        public int End
        {
            get { return captures[Count - 1].EndIndex; }
        }
        public int Start
        {
            get { return captures[0].StartIndex; }
        }
        public bool Contains(MatchCapture g)
        {
            return captures.Contains(g);
        }
        /// <summary>
        /// A capture already present is ignored, so it is never filed twice; MatchCapture has no
        /// Equals override, so this compares references.
        /// </summary>
        public void Add2(MatchCapture g)
        {
            if (!captures.Contains(g))
            {
                captures.Add(g);
                // Grows ByStart to at least StartIndex+1 lists, then adds to the one at StartIndex: from 0
                // lists with StartIndex 3, it adds four and g lands in ByStart[3].
                for (int gc = ByStart.Count; gc < g.StartIndex + 1; gc++)
                {
                    ByStart.Add(new List<MatchCapture>());
                }
                ByStart[g.StartIndex].Add(g);

                // Example: a capture at StartIndex 3 with two words has EndIndex 4, so ByEnd grows
                // to five lists and it lands in ByEnd[4].
                for (int gc = ByEnd.Count; gc < g.EndIndex + 1; gc++)
                {
                    ByEnd.Add(new List<MatchCapture>());
                }
                ByEnd[g.EndIndex].Add(g);
            }
        }
        /// <summary>
        /// All three lists are cleared together so the position lists never refer to removed
        /// captures.
        /// </summary>
        public void Clear()
        {
            captures.Clear();
            ByStart.Clear();
            ByEnd.Clear();
        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < captures.Count; i++)
            {
                MatchCapture gv = captures[i];
                sb.Append(gv.ToString());
                if (i < captures.Count -1)
                {
                    sb.Append(UiText.DV());
                }
            }
            return sb.ToString();
        }

    }

    public class GroupList
    {
        List<GroupItem> rgxs = new List<GroupItem>();
        public GroupList()
        {
        }
        public GroupItem this[int index]
        {
            get
            {
                return rgxs[index];
            }
        }
        public int Count
        {
            get { return rgxs.Count; }
        }
        /// <summary>
        /// Checks positions k through l inclusive and stops at the first Matched item; returns
        /// false when k &gt; l, and an index outside the list throws.
        /// </summary>
        public bool HasAnyInRange(int k, int l)
        {
            bool stat = false;
            for (int i = k; i <= l; i++)
            {
                if (rgxs[i].Matched)
                {
                    stat = true;
                    break;
                }
            }
            return stat;
        }
        public void AddGroup(string rgx, int n)
        {
            rgxs.Add(new GroupItem(rgx, n));
        }
        /// <summary>
        /// Adds the same GroupItem objects, so a Matched change made through either list is seen in
        /// both.
        /// </summary>
        public void AddRange(GroupList tir)
        {
            for (int i = 0; i < tir.Count; i++)
            {
                rgxs.Add(tir[i]);
            }
        }
        public void Clear()
        {
            rgxs.Clear();
        }
    }
    public class MatchCapture
    {
        public readonly int StartIndex;
        private MatchSegment segment;
        /// <summary>
        /// Null until a caller assigns it.
        /// </summary>
        private Dictionary<int, bool> flags;
        private List<string> sts = new List<string>();
        /// <summary>
        /// StartIndex is the source position plus the offset, while texts are read from unshifted
        /// positions: with txclStart 2, Length 3 and offset 10 it copies items 2..4 with StartIndex
        /// 12 and EndIndex 14. The capture does not add itself to r.
        /// </summary>
        public MatchCapture(MatchSegment r, GroupList vcl, int txclStart, int Length, int Grp_normalizationConstant)
        {
            StartIndex = txclStart + Grp_normalizationConstant;
            this.Segment = r;
            for (int j = 0; j < Length; j++)
            {
                sts.Add(vcl[j + txclStart].ToString());
            }
        }

        public MatchSegment Segment
        {
            get { return segment; }
            set { segment = value; }
        }
        public Dictionary<int, bool> Flags
        {
            get { return flags; }
            set { flags = value; }
        }
        public int EndIndex
        {
            // With no words this is StartIndex - 1.
            get { return StartIndex + sts.Count - 1; }
        }
        public int WordCount
        {
            get { return sts.Count; }
        }
        /// <summary>
        /// Words are joined with single spaces, whereas MatchSegment joins captures with
        /// UiText.DV().
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < sts.Count; i++)
            {
                string ttt = sts[i];
                sb.Append(ttt);
                if (i < sts.Count - 1)
                {
                    sb.Append(' ');
                }
            }
            return sb.ToString();
        }
    }
    public class GroupItem
    {
        private readonly string _rgx;
        public readonly int Index;
        private bool val;
        public GroupItem(string rgx, int n)
        {
            _rgx = rgx;
            Index = n;
        }

        public bool Matched
        {
            get { return val; }
            set { val = value; }
        }

        public override string ToString()
        {
            return _rgx;
        }

    }
}
