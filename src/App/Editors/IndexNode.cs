/*
 * Links nodes, each backed by a RecordGroup, into a doubly linked chain through Parent and Child
 * and compares neighbours by Rank. Each node's key and start/end pair are fixed at construction,
 * while callers set the rank and links afterwards. Lookups walk the chain recursively and match on
 * the record's Index.
 */
using System;
using App.Grid;

namespace App.Editors
{
    public class IndexNode
    {
        private const int NoIndex = -1;
        public readonly RecordGroup Record;
        public readonly string Key;
        public readonly int Start;
        public readonly int End;
        public readonly int Weight;

        private IndexNode parent;
        private IndexNode child;
        /// <summary>
        /// Unranked nodes hold -1, so two unranked neighbours count as matching in MatchesChild and
        /// MatchesParent.
        /// </summary>
        private int rank = -1;

        /// <summary>
        /// The header argument becomes Key, index becomes Start and headerIndex becomes End.
        /// </summary>
        public IndexNode(RecordGroup record, string header, int index, int headerIndex)
        {
            this.Record = record;
            this.Key = header;
            this.Start = index;
            this.End = headerIndex;
        }

        /// <summary>
        /// True only when a child exists and has this node's rank; a node without a child gives
        /// false.
        /// </summary>
        public bool MatchesChild
        {
            get
            {
                bool isDuplicated = false;
                if (this.Child != null)
                {
                    isDuplicated = this.Rank == this.Child.Rank;
                }
                return isDuplicated;
            }
        }

        public bool MatchesParent
        {
            get
            {
                bool isDuplicated = false;
                if (this.Parent != null)
                {
                    isDuplicated = this.Rank == this.Parent.Rank;
                }
                return isDuplicated;
            }
        }

        public bool HasNoChild
        {
            get
            {
                return this.Child == null;
            }
        }

        public bool HasNoParent
        {
            get
            {
                return this.Parent == null;
            }
        }

        /// <summary>
        /// Searches strictly below this node, not the node itself, checking each child's record
        /// index in turn; reaching the chain's end gives false. Recursion depth grows with chain
        /// length, and a looped chain would recurse without end.
        /// </summary>
        public bool ContainsInChildren(int blvc)
        {
            bool isDuplicated = false;
            if (this.child != null)
            {
                if (child.Record.Index == blvc)
                {
                    isDuplicated = true;
                }
                else
                {
                    return child.ContainsInChildren(blvc);
                }
            }
            return isDuplicated;
        }

        /// <summary>
        /// Mirrors ContainsInChildren, walking upward through parents and excluding this node.
        /// </summary>
        public bool ContainsInParents(int blvc)
        {
            bool isDuplicated = false;
            if (this.parent != null)
            {
                if (parent.Record.Index == blvc)
                {
                    isDuplicated = true;
                }
                else
                {
                    return parent.ContainsInParents(blvc);
                }
            }
            return isDuplicated;

        }

        /// <summary>
        /// Returns the parent's record index, or -1 when this node heads the chain.
        /// </summary>
        public int ParentIndex
        {
            get
            {
                if (parent == null)
                {
                    return -1;
                }
                else
                {
                    return parent.Record.Index;
                }
            }
        }

        /// <summary>
        /// Returns the child's record index, or -1 when this node ends the chain.
        /// </summary>
        public int ChildIndex
        {
            get
            {
                if (child == null)
                {
                    return -1;
                }
                else
                {
                    return child.Record.Index;
                }
            }
        }

        public int Rank
        {
            get
            {
                return rank;
            }
            set
            {
                rank = value;
            }
        }

        /// <summary>
        /// Setting Parent does not set the other node's Child, so callers must link both directions
        /// themselves.
        /// </summary>
        public IndexNode Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }
        public IndexNode Child
        {
            get
            {
                return child;
            }
            set
            {
                child = value;
            }
        }

    }

}
