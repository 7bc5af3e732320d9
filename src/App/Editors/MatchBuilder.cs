/*
 * Splits the positions of a GroupList into IndexNode segments. Callers add or remove segments, and
 * FillGaps sorts them by Start, fills each uncovered range with new nodes that each span one run
 * of equal item Index, then joins qualifying neighbours. LinkNeighbours sets each node's Child to
 * the segment before it and its Parent to the one after. It must run again after any change of
 * order, since MergeAdjacent reads these links. Each node's Rank mirrors the Index of the item at
 * its Start.
 */
using System.Collections.Generic;
using System.Text;
using App.Grid;

namespace App.Editors
{
    public class MatchBuilder
    {
        /// <summary>
        /// AddSegment and RefreshSegments read items[node.Start], so every Start must be a valid
        /// index into this list.
        /// </summary>
        private readonly GroupList items;
        private readonly int groupIndex;
        private List<IndexNode> segments = new List<IndexNode>();

        public MatchBuilder(GroupList itemList, int index)
        {
            items = itemList;
            groupIndex = index;
        }

        public IndexNode this[int index]
        {
            get
            {
                return segments[index];
            }
        }
        public int SegmentCount
        {
            get { return segments.Count; }
        }

        /// <summary>
        /// Recomputes Rank from the item at each segment's Start; FillGaps calls it after adding
        /// gap nodes so they get a Rank too.
        /// </summary>
        public void RefreshSegments()
        {
            for (int i = 0; i < segments.Count; i++)
            {
                IndexNode node = segments[i];
                node.Rank = items[node.Start].Index;
            }
        }

        public void AddSegment(IndexNode node)
        {
            segments.Add(node);
            node.Rank = items[node.Start].Index;
        }

        /// <summary>
        /// Removes the node and sets the caller's variable to null, so the caller no longer holds
        /// it.
        /// </summary>
        public void RemoveSegment(ref IndexNode node)
        {
            segments.Remove(node);
            node = null;
        }

        public void ClearSegments()
        {
            segments.Clear();
        }

        /// <summary>
        /// Example with 10 items and segments 2..4 and 7..7: gaps 0..1, 5..6 and 8..9 are added,
        /// and AddGap splits each one further wherever the item Index changes.
        /// </summary>
        public void FillGaps(int level)
        {
            if (segments.Count > 0)
            {
                SegmentOrder order = new SegmentOrder();
                segments.Sort(order);
                LinkNeighbours();
                int gapStart = 0;
                int gapEnd = 0;
                List<IndexNode> gaps = new List<IndexNode>();
                for (int i = 0; i < segments.Count; i++)
                {
                    IndexNode node = segments[i];
                    if (gapStart < node.Start)
                    {
                        gapEnd = node.Start - 1;
                        AddGap(gapStart, gapEnd, gaps, node);
                    }
                    gapStart = node.End + 1;
                }
                IndexNode last = segments[segments.Count - 1];
                // gapStart now holds last.End + 1, so this covers the tail up to the final item;
                // nothing is added when the last segment already reaches it.
                if (last.End < items.Count - 1)
                {
                    AddGap(gapStart, items.Count - 1, gaps, last);
                }
                for (int i = 0; i < gaps.Count; i++)
                {
                    segments.Add(gaps[i]);
                }
                // Gap nodes were appended after the walk, so a second sort, rank refresh and
                // relink put them in position order with correct neighbours.
                segments.Sort(order);
                RefreshSegments();
                LinkNeighbours();
                if (MergeAdjacent(groupIndex))
                {
                    LinkNeighbours();
                }
            }
        }

        /// <summary>
        /// Walks from the end so that removing index i does not shift the entries still to be
        /// visited. A node joins its Child when node.Record.Index and node.ChildIndex both equal
        /// groupIndex, MatchesChild holds and the ranges touch. For example, child 3..5 and node
        /// 6..8 become one node 3..8 keyed child key, UiText.DV(), node key. The joined node takes
        /// the slot at i - 1.
        /// </summary>
        private bool MergeAdjacent(int level)
        {
            bool merged = false;
            for (int i = segments.Count - 1; i >= 0; i--)
            {
                IndexNode node = segments[i];
                if (node.Record.Index == groupIndex && node.ChildIndex == groupIndex && node.MatchesChild && node.Start == node.Child.End + 1)
                {
                    string key = node.Child.Key + UiText.DV() + node.Key;
                    IndexNode joined = new IndexNode(node.Record, key, node.Child.Start, node.End);
                    segments.RemoveAt(i);
                    segments[i - 1] = joined;
                    merged = true;
                }
            }
            return merged;
        }

        /// <summary>
        /// Removes the node only when before's record Index is among its children and after's among
        /// its parents; any null argument returns false with the list unchanged.
        /// </summary>
        public bool RemoveIfBounded(ref IndexNode node, IndexNode before, IndexNode after)
        {
            bool removed = false;
            if (node != null && before != null && after != null && node.ContainsInChildren(before.Record.Index) && node.ContainsInParents(after.Record.Index))
            {
                RemoveSegment(ref node);
                removed = true;
            }
            return removed;
        }

        public bool RemoveIfLinked(ref IndexNode node, IndexNode other)
        {
            bool removed = false;
            if (node != null && other != null && node.ContainsInChildren(other.Record.Index))
            {
                RemoveSegment(ref node);
                removed = true;
            }
            return removed;
        }

        public bool RemoveIfChained(ref IndexNode node, IndexNode other)
        {
            bool removed = false;
            if (node != null && other != null && node.ContainsInParents(other.Record.Index))
            {
                RemoveSegment(ref node);
                removed = true;
            }
            return removed;
        }

        /// <summary>
        /// One node per run of equal item Index. Each node ends at the last position of its own
        /// run, and its key covers only that run.
        /// </summary>
        private void AddGap(int from, int to, List<IndexNode> gaps, IndexNode neighbour)
        {
            bool done;
            do
            {
                int start = from;
                // CollectKey moves from to the first position whose Index differs from the run's,
                // and sets done once it reaches to without a change.
                string key = CollectKey(ref from, to, out done);
                RecordGroup record = new RecordGroup(groupIndex);
                // Example with item Index 1,1,2 at positions 5..7: the first pass gives node 5..6
                // and leaves from at 7; the second gives 7..7 with done set, so it ends at to.
                gaps.Add(new IndexNode(record, key, start, done ? to : from - 1));
            } while (!done);
        }

        /// <summary>
        /// The first node gets a null Child and the last a null Parent.
        /// </summary>
        private void LinkNeighbours()
        {
            for (int i = 0; i < segments.Count; i++)
            {
                IndexNode previous = i > 0 ? segments[i - 1] : null;
                IndexNode next = i < segments.Count - 1 ? segments[i + 1] : null;
                IndexNode node = segments[i];
                node.Child = previous;
                node.Parent = next;
            }
        }

        /// <summary>
        /// Appends items from position from onward, with a UiText.DV() separator after each one
        /// other than the item at to. It stops at to or at an item whose Index differs from that at
        /// the start.
        /// </summary>
        private string CollectKey(ref int from, int to, out bool done)
        {
            done = true;
            StringBuilder sb = new StringBuilder();
            int index = items[from].Index;
            for (int i = from; i <= to; i++)
            {
                if (items[i].Index != index)
                {
                    from = i;
                    done = false;
                    break;
                }
                sb.Append(items[i]);
                if (i != to)
                {
                    sb.Append(UiText.DV());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Orders by Start alone; equal starts compare as 0, and List.Sort is not stable, so such
        /// nodes may come out in any order.
        /// </summary>
        private class SegmentOrder : IComparer<IndexNode>
        {
            public SegmentOrder()
            {
            }

            public int Compare(IndexNode x, IndexNode y)
            {
                int result = 0;
                if (x.Start > y.Start)
                {
                    result = 1;
                }
                else if (x.Start < y.Start)
                {
                    result = -1;
                }
                return result;
            }
        }
    }
}
