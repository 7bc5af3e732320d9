using System;
using System.Collections.Generic;

namespace App.Core
{
    /// <summary>
    /// A word table of the address parser: each term maps to its normal form (a street type to its
    /// abbreviation, a state name to its code). Rank is the token kind a matching token gets.
    /// Terms are compared without regard to case; the first entry for a term wins.
    /// </summary>
    public class TermTable
    {
        private readonly int rank;
        protected readonly Dictionary<string, string> terms = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public TermTable(int rank)
        {
            this.rank = rank;
        }

        public int Rank
        {
            get { return rank; }
        }

        public void A(string term, string value)
        {
            if (!terms.ContainsKey(term))
            {
                terms.Add(term, value);
            }
        }

        /// <summary>
        /// The normal form of the term, or null when the table does not hold it.
        /// </summary>
        public string a(string term)
        {
            string value;
            if (term == null || !terms.TryGetValue(term, out value))
            {
                return null;
            }
            return value;
        }

        public bool Matches(string term)
        {
            return term != null && terms.ContainsKey(term);
        }
    }
}
