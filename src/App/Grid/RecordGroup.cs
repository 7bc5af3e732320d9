using System.Collections.Generic;

namespace App.Grid
{
    /// <summary>
    /// A numbered group of token-kind patterns (IntListView children) that the name and address
    /// parsers search for. Index is the group's number; the parsers change it on a found segment's
    /// own group to mark what the segment was taken for.
    /// </summary>
    public class RecordGroup
    {
        private int index;
        private readonly List<IntListView> children = new List<IntListView>();

        public RecordGroup(int index)
        {
            this.index = index;
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// The patterns in the order they were added; RuleDispatcher tries them in this order.
        /// </summary>
        public List<IntListView> Children
        {
            get { return children; }
        }

        public void AddChild(IntListView child)
        {
            children.Add(child);
        }
    }
}
