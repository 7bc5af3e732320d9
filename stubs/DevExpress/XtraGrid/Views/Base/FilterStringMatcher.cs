// Stand-in for part of the DevExpress WinForms suite: the row filter behind ActiveFilterString.
// It reads conditions "[Field] like 'pattern'" (% and _ wildcards), "[Field] = value" and
// "[Field] <> value", joined by "and"/"or" ("and" binds first), without case distinction.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DevExpress.XtraGrid.Views.Base
{
    internal class FilterStringMatcher
    {
        private class Condition
        {
            public string Field;
            public string Operator;
            public string Value;
            public Regex Pattern;
        }

        // Alternatives ("or") of conjunctions ("and") of conditions.
        private readonly List<List<Condition>> alternatives = new List<List<Condition>>();

        private static readonly Regex ConditionPattern = new Regex(
            @"^\s*\[(?<field>[^\]]+)\]\s*(?<op>like|=|<>|!=)\s*(?:'(?<text>(?:[^']|'')*)'|(?<bare>[^\s]+))\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        public FilterStringMatcher(string text)
        {
            foreach (string part in Split(text, "or"))
            {
                List<Condition> all = new List<Condition>();
                foreach (string term in Split(part, "and"))
                {
                    Match m = ConditionPattern.Match(Unwrap(term));
                    // A condition in any other form is dropped silently here, and a filter left
                    // with no conditions matches every row. DevExpress's criteria language also
                    // parses other operators and functions, such as >, < and In.
                    if (!m.Success) continue;
                    Condition c = new Condition();
                    c.Field = m.Groups["field"].Value;
                    c.Operator = m.Groups["op"].Value.ToLowerInvariant();
                    c.Value = m.Groups["text"].Success ? m.Groups["text"].Value.Replace("''", "'") : m.Groups["bare"].Value;
                    if (c.Operator == "like") c.Pattern = new Regex("^" + LikeToRegex(c.Value) + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    all.Add(c);
                }
                if (all.Count > 0) alternatives.Add(all);
            }
        }

        public bool Matches(ColumnView view, object item)
        {
            if (alternatives.Count == 0) return true;
            foreach (List<Condition> all in alternatives)
            {
                bool ok = true;
                foreach (Condition c in all)
                {
                    if (!Test(c, view.GetValue(item, c.Field))) { ok = false; break; }
                }
                if (ok) return true;
            }
            return false;
        }

        private static bool Test(Condition c, object value)
        {
            // Cell values are compared here as invariant-culture text without case distinction, so
            // "[Price] = 5" fails for a decimal 5.0, whose text is "5.0". DevExpress compares the
            // typed values instead.
            string text = value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (c.Pattern != null) return c.Pattern.IsMatch(text);
            bool equal = string.Equals(text, c.Value, StringComparison.OrdinalIgnoreCase);
            return c.Operator == "=" ? equal : !equal;
        }

        private static string LikeToRegex(string like)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in like)
            {
                if (ch == '%') sb.Append(".*");
                else if (ch == '_') sb.Append('.');
                else sb.Append(Regex.Escape(ch.ToString()));
            }
            return sb.ToString();
        }

        private static string Unwrap(string term)
        {
            term = term.Trim();
            while (term.Length > 1 && term[0] == '(' && term[term.Length - 1] == ')') term = term.Substring(1, term.Length - 2).Trim();
            return term;
        }

        /// <summary>Splits on a keyword that stands outside quotes and brackets.</summary>
        private static List<string> Split(string text, string keyword)
        {
            List<string> parts = new List<string>();
            int start = 0, depth = 0;
            bool quoted = false, bracket = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (ch == '\'' && !bracket) quoted = !quoted;
                else if (quoted) continue;
                else if (ch == '[') bracket = true;
                else if (ch == ']') bracket = false;
                else if (bracket) continue;
                else if (ch == '(') depth++;
                else if (ch == ')') depth--;
                else if (depth == 0 && i > 0 && char.IsWhiteSpace(text[i - 1])
                    && string.Compare(text, i, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && i + keyword.Length < text.Length && char.IsWhiteSpace(text[i + keyword.Length]))
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + keyword.Length;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }
    }
}
