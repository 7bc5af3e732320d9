namespace Analysis {
    using System.Collections.Generic;
    using App.Editors;
    using App.Grid;

    /// <summary>
    /// Holds the groups a parser registered (NameAnalyzerBase.ProcessQueue) and finds, for one of
    /// them, every run of tokens that one of its kind patterns covers. A group that was never
    /// registered has no rules and finds nothing.
    /// </summary>
    public class RuleDispatcher {
        private readonly List<RecordGroup> groups = new List<RecordGroup>();

        public void A(RecordGroup group) {
            if (!groups.Contains(group)) {
                groups.Add(group);
            }
        }

        /// <summary>
        /// One node per start position where a pattern matches; where several patterns match at one
        /// start, the longest wins. A node gets its own RecordGroup carrying the group's Index, so
        /// marking the node later leaves the group itself unchanged. The key is the covered tokens
        /// joined with UiText.DV(), as MatchBuilder joins the tokens of a gap.
        /// </summary>
        public List<IndexNode> Find(RecordGroup group, GroupList tokens, List<Dictionary<int, bool>> kinds) {
            List<IndexNode> found = new List<IndexNode>();
            if (!groups.Contains(group)) {
                return found;
            }

            for (int start = 0; start < tokens.Count; start++) {
                int bestLength = 0;
                for (int p = 0; p < group.Children.Count; p++) {
                    IntListView pattern = group.Children[p];
                    if (pattern.Count > bestLength && Covers(pattern, start, kinds)) {
                        bestLength = pattern.Count;
                    }
                }

                if (bestLength > 0) {
                    System.Text.StringBuilder key = new System.Text.StringBuilder();
                    for (int i = start; i < start + bestLength; i++) {
                        if (i > start) {
                            key.Append(UiText.DV());
                        }

                        key.Append(tokens[i].ToString());
                    }

                    found.Add(new IndexNode(new RecordGroup(group.Index), key.ToString(), start, start + bestLength - 1));
                }
            }

            return found;
        }

        private static bool Covers(IntListView pattern, int start, List<Dictionary<int, bool>> kinds) {
            if (start + pattern.Count > kinds.Count) {
                return false;
            }

            for (int i = 0; i < pattern.Count; i++) {
                if (!kinds[start + i].ContainsKey(pattern[i])) {
                    return false;
                }
            }

            return true;
        }
    }
}
