using System;
using System.Collections.Generic;
using System.Text;

namespace App.Grid
{
    /// <summary>
    /// One pattern of a RecordGroup: a sequence of token kinds, read against the kind enum given
    /// (AddressParser.ColumnKind). A run of tokens matches when the i-th token carries the i-th kind.
    /// </summary>
    public class IntListView
    {
        private readonly List<int> kinds;
        private readonly RecordGroup parent;
        private readonly Type kindType;

        public IntListView(List<int> kinds, RecordGroup parent, Type kindType)
        {
            this.kinds = kinds;
            this.parent = parent;
            this.kindType = kindType;
        }

        public int Count
        {
            get { return kinds.Count; }
        }

        public int this[int index]
        {
            get { return kinds[index]; }
        }

        /// <summary>
        /// The kinds by their enum names, e.g. "Header Join Gap" for 14, 18, 13.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < kinds.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(' ');
                }
                string name = kindType != null ? Enum.GetName(kindType, kinds[i]) : null;
                sb.Append(name ?? kinds[i].ToString());
            }
            return sb.ToString();
        }
    }
}
