// Stand-in for part of the DevExpress WinForms suite: the base of the collections whose items learn their owner when added (bars, bar items, report bands and controls).
using System;
using System.Collections.ObjectModel;

namespace DevExpress.Utils
{
    public class OwnedCollection<T> : Collection<T>
    {
        private readonly Action<T> adopt;

        internal OwnedCollection(Action<T> adopt)
        {
            this.adopt = adopt;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            adopt(item);
        }
    }
}
