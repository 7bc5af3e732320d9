using System;
using System.Collections.Generic;

namespace App.Core
{
    /// <summary>
    /// A TermTable whose terms also belong to a category (a state or province to its country).
    /// Through the base type a(term) gives the normal form; through this type it gives the
    /// category.
    /// </summary>
    public class KindTable : TermTable
    {
        private readonly Dictionary<string, string> categories = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public KindTable(int rank)
            : base(rank)
        {
        }

        /// <summary>
        /// The number of terms held.
        /// </summary>
        public int A()
        {
            return terms.Count;
        }

        public void A(string term, string value, string category)
        {
            A(term, value);
            if (!categories.ContainsKey(term))
            {
                categories.Add(term, category);
            }
        }

        /// <summary>
        /// The category of a term or of a normal form ("CA" as well as "California"), or null.
        /// </summary>
        public new string a(string term)
        {
            string category;
            if (term == null)
            {
                return null;
            }
            if (categories.TryGetValue(term, out category))
            {
                return category;
            }
            foreach (KeyValuePair<string, string> entry in terms)
            {
                if (string.Equals(entry.Value, term, StringComparison.OrdinalIgnoreCase))
                {
                    return categories[entry.Key];
                }
            }
            return null;
        }
    }
}
