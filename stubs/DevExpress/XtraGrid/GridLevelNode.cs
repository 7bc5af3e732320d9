// Stand-in for part of the DevExpress WinForms suite: the tree of detail levels of a grid control
// (master-detail relations; only the main level is shown here).
using System.Collections.Generic;

namespace DevExpress.XtraGrid
{
    public class GridLevelNode
    {
        public GridLevelNode()
        {
            RelationName = string.Empty;
            Nodes = new GridLevelNodeCollection();
        }

        /// <summary>The data relation whose rows the level shows.</summary>
        public string RelationName { get; set; }

        public GridLevelNodeCollection Nodes { get; private set; }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        public void AddRange(GridLevelNode[] nodes)
        {
            base.AddRange(nodes);
        }
    }

    public class GridLevelTree : GridLevelNode
    {
    }
}
