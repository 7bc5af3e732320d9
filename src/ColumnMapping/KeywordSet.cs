using System;
using System.Collections.Generic;

namespace ColumnMapping
{
    /// <summary>
    /// A plain set of keywords of the address parser (post-office box and route words). Rank is
    /// the token kind a matching token gets. Case is ignored.
    /// </summary>
    public class KeywordSet
    {
        private readonly int rank;
        private readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public KeywordSet(int rank)
        {
            this.rank = rank;
        }

        public int Rank
        {
            get { return rank; }
        }

        public void Add(string word)
        {
            words.Add(word);
        }

        public bool Matches(string word)
        {
            return word != null && words.Contains(word);
        }
    }
}
