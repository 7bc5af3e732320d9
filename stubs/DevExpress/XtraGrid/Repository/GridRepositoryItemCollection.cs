// Stand-in for part of the DevExpress WinForms suite: the in-place editors a grid control holds for its columns.
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraGrid.Repository
{
    public class GridRepositoryItemCollection : List<RepositoryItem>
    {
        public new int Add(RepositoryItem item)
        {
            if (!Contains(item)) base.Add(item);
            return IndexOf(item);
        }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items) Add(item);
        }
    }
}
