namespace Analysis {
    using System.Collections.Generic;
    using System.Text;
    using App.Editors;
    using App.Grid;

    /// <summary>
    /// The token engine shared by the address and name parsers. SetItems cuts the items into
    /// tokens (at white space, and at every IsSeparator character, which becomes a token of its
    /// own) and gives each token its kinds through ExpectedKinds. The derived parser registers its
    /// groups of kind patterns once, in ProcessQueue, and then claims parts with A(group, ...): each
    /// found part becomes a segment of TokenQueue.
    /// </summary>
    public abstract class NameAnalyzerBase {
        /// <summary>
        /// A: the first (leftmost) match in the range; a: the last (rightmost) one.
        /// </summary>
        public enum MatchMode {
            A,
            a,
        }

        /// <summary>
        /// a: the match must lie on tokens no other part has claimed, and claims them; A: the match
        /// may share its tokens and claims nothing (the pre- and post-direction may be the same
        /// token, and AddressParser settles that afterwards).
        /// </summary>
        public enum MatchTarget {
            A,
            a,
        }

        /// <summary>
        /// The tokens of the current input; GroupItem.Index is the number of the item a token
        /// came from. The list object stays the same for the parser's life, so a MatchBuilder made
        /// over it sees every later parse.
        /// </summary>
        protected readonly GroupList btq = new GroupList();

        private readonly List<Dictionary<int, bool>> tokenKinds = new List<Dictionary<int, bool>>();

        private readonly RuleDispatcher ruleDispatcher = new RuleDispatcher();

        private MatchBuilder tokenQueue;

        /// <summary>
        /// Derived field initializers have run by now, so ProcessQueue finds the groups built.
        /// </summary>
        protected NameAnalyzerBase() {
            this.ProcessQueue();
        }

        public MatchBuilder TokenQueue {
            get {
                return tokenQueue;
            }

            set {
                tokenQueue = value;
            }
        }

        protected RuleDispatcher RuleDispatcher {
            get {
                return ruleDispatcher;
            }
        }

        /// <summary>
        /// Gives the groups their kind patterns and registers them with RuleDispatcher.
        /// </summary>
        protected abstract void ProcessQueue();

        /// <summary>
        /// The kinds of one token, as keys.
        /// </summary>
        protected abstract Dictionary<int, bool> ExpectedKinds(string token);

        /// <summary>
        /// The pass that hands the unclaimed segments to the parts.
        /// </summary>
        protected abstract void a();

        public abstract bool IsSeparator(char character);

        /// <summary>
        /// Cuts every item into tokens and types them. The segments of TokenQueue are not touched;
        /// the parser makes a new builder for each input.
        /// </summary>
        public virtual void SetItems(List<string> items) {
            btq.Clear();
            tokenKinds.Clear();
            for (int i = 0; i < items.Count; i++) {
                StringBuilder word = new StringBuilder();
                string item = items[i] ?? string.Empty;
                for (int j = 0; j < item.Length; j++) {
                    char character = item[j];
                    if (char.IsWhiteSpace(character)) {
                        this.AddToken(word, i);
                    } else if (this.IsSeparator(character)) {
                        this.AddToken(word, i);
                        word.Append(character);
                        this.AddToken(word, i);
                    } else {
                        word.Append(character);
                    }
                }

                this.AddToken(word, i);
            }
        }

        public virtual void SetItem(string item) {
            this.SetItems(new List<string> { item });
        }

        private void AddToken(StringBuilder word, int itemIndex) {
            if (word.Length > 0) {
                string token = word.ToString();
                btq.AddGroup(token, itemIndex);
                tokenKinds.Add(this.ExpectedKinds(token));
                word.Length = 0;
            }
        }

        /// <summary>
        /// A number: digits only.
        /// </summary>
        protected bool B(string token) {
            if (string.IsNullOrEmpty(token)) {
                return false;
            }

            for (int i = 0; i < token.Length; i++) {
                if (!char.IsDigit(token[i])) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A code: letters and digits only, with at least one of each ("12B", "A1B").
        /// </summary>
        protected bool b(string token) {
            bool letter = false;
            bool digit = false;
            if (string.IsNullOrEmpty(token)) {
                return false;
            }

            for (int i = 0; i < token.Length; i++) {
                if (char.IsLetter(token[i])) {
                    letter = true;
                } else if (char.IsDigit(token[i])) {
                    digit = true;
                } else {
                    return false;
                }
            }

            return letter && digit;
        }

        /// <summary>
        /// A word: letters, with apostrophes and periods inside or after them ("O'Neil", "St.").
        /// </summary>
        protected bool C(string token) {
            if (string.IsNullOrEmpty(token) || !char.IsLetter(token[0])) {
                return false;
            }

            for (int i = 1; i < token.Length; i++) {
                char character = token[i];
                if (!char.IsLetter(character) && character != '\'' && character != '.') {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds a part of the group whose first token lies between from and to (both included),
        /// picks the first or last one by mode, adds it to TokenQueue and, for MatchTarget.a,
        /// claims its tokens. Null when there is none.
        /// </summary>
        protected IndexNode A(RecordGroup group, int from, int to, MatchMode mode, MatchTarget target) {
            IndexNode chosen = null;
            List<IndexNode> found = ruleDispatcher.Find(group, btq, tokenKinds);
            for (int i = 0; i < found.Count; i++) {
                IndexNode node = found[i];
                if (node.Start < from || node.Start > to) {
                    continue;
                }

                if (target == MatchTarget.a && btq.HasAnyInRange(node.Start, node.End)) {
                    continue;
                }

                if (chosen == null || mode == MatchMode.a) {
                    chosen = node;
                }
            }

            if (chosen != null) {
                if (target == MatchTarget.a) {
                    for (int i = chosen.Start; i <= chosen.End; i++) {
                        btq[i].Matched = true;
                    }
                }

                TokenQueue.AddSegment(chosen);
            }

            return chosen;
        }

        /// <summary>
        /// Gives a part up: its tokens are free again for a later search, its segment leaves
        /// TokenQueue, and the reference becomes null.
        /// </summary>
        protected void A(ref IndexNode node) {
            if (node == null) {
                return;
            }

            for (int i = node.Start; i <= node.End && i < btq.Count; i++) {
                btq[i].Matched = false;
            }

            TokenQueue.RemoveSegment(ref node);
        }
    }
}
