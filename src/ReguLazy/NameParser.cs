using System.Collections.Generic;
using System.Text;
using Analysis;
using App.Editors;
using App.Grid;
using cymetix.Data.Format;

namespace ReguLazy
{
    /// <summary>
    /// Splits a person's name into prefix, first, middle and last name and suffix on the token
    /// engine of NameAnalyzerBase: "Dr. John A. Smith Jr." gives "Dr.", "John", "A", "Smith",
    /// "Jr.", and the reversed form "Smith, John A." gives the same names. The prefix and suffix
    /// keep their spelling; a trailing period is taken off the name parts.
    /// </summary>
    public class NameParser : NameAnalyzerBase
    {
        /// <summary>
        /// The token kinds of a name. A token may be both a prefix or suffix and a word; the
        /// groups below decide which it is by position.
        /// </summary>
        public enum NameKind : int
        {
            None = 0,
            Prefix = 1,
            Suffix = 2,
            Word = 3,
            Comma = 4
        }

        /// <summary>
        /// Title (without its period, lower case) to the gender it implies.
        /// </summary>
        private static readonly Dictionary<string, string> prefixes = new Dictionary<string, string>();
        private static readonly HashSet<string> suffixes = new HashSet<string>();

        private readonly RecordGroup prefixGroup = new RecordGroup(1);
        private readonly RecordGroup suffixGroup = new RecordGroup(2);
        private RegExType type = RegExType.FullName;
        private IndexNode prefixNode;
        private IndexNode suffixNode;
        private string firstName = "";
        private string middleName = "";
        private string lastName = "";

        static NameParser()
        {
            foreach (string male in new string[] { "mr", "master", "sir", "lord", "messrs" })
            {
                prefixes.Add(male, Gender.Male);
            }
            foreach (string female in new string[] { "mrs", "ms", "miss", "madam", "madame", "mme", "dame", "lady", "mlle" })
            {
                prefixes.Add(female, Gender.Female);
            }
            foreach (string either in new string[] { "dr", "prof", "rev", "fr", "hon", "capt", "col", "maj", "gen", "lt", "sgt", "mx" })
            {
                prefixes.Add(either, Gender.Undefined);
            }
            foreach (string suffix in new string[] { "jr", "sr", "ii", "iii", "iv", "phd", "md", "dds", "esq", "cpa", "rn", "jd", "mba", "dvm" })
            {
                suffixes.Add(suffix);
            }
        }

        /// <summary>
        /// The name parser keeps no predefined word lists; the types are taken so both parsers of
        /// a project are made alike.
        /// </summary>
        public NameParser(PredefinedStringTypes types)
        {
        }

        public void SetType(RegExType type)
        {
            this.type = type;
        }

        /// <summary>
        /// The gender a title implies ("mr" and "mr." give Gender.Male); Gender.Undefined for any
        /// other text.
        /// </summary>
        public static string GetGender(string lowerPrefix)
        {
            string gender;
            if (lowerPrefix == null || !prefixes.TryGetValue(Bare(lowerPrefix), out gender))
            {
                gender = Gender.Undefined;
            }
            return gender;
        }

        public void ProcessString(string text)
        {
            prefixNode = null;
            suffixNode = null;
            firstName = "";
            middleName = "";
            lastName = "";
            TokenQueue = new MatchBuilder(btq, 0);
            SetItem(text ?? "");
            if (type == RegExType.FullName)
            {
                a();
            }
        }

        public string PersonalNamePrefix()
        {
            return prefixNode == null ? "" : prefixNode.Key;
        }

        public string FirstName()
        {
            return firstName;
        }

        public string MiddleName()
        {
            return middleName;
        }

        public string LastName()
        {
            return lastName;
        }

        public string Suffix()
        {
            return suffixNode == null ? "" : suffixNode.Key;
        }

        protected override void ProcessQueue()
        {
            System.Type kindType = typeof(NameKind);
            prefixGroup.AddChild(new IntListView(new List<int> { (int)NameKind.Prefix }, prefixGroup, kindType));
            RuleDispatcher.A(prefixGroup);
            suffixGroup.AddChild(new IntListView(new List<int> { (int)NameKind.Suffix }, suffixGroup, kindType));
            RuleDispatcher.A(suffixGroup);
        }

        protected override Dictionary<int, bool> ExpectedKinds(string token)
        {
            Dictionary<int, bool> kinds = new Dictionary<int, bool>();
            if (token == ",")
            {
                kinds.Add((int)NameKind.Comma, false);
                return kinds;
            }
            string bare = Bare(token);
            if (prefixes.ContainsKey(bare))
            {
                kinds.Add((int)NameKind.Prefix, false);
            }
            if (suffixes.Contains(bare))
            {
                kinds.Add((int)NameKind.Suffix, false);
            }
            kinds.Add((int)NameKind.Word, false);
            return kinds;
        }

        /// <summary>
        /// The comma is a token of its own, so "Smith, John" shows its reversed order.
        /// </summary>
        public override bool IsSeparator(char character)
        {
            return character == ',';
        }

        /// <summary>
        /// A title counts only as the first token, a suffix only after the first name (after two name tokens without a comma)
        /// (as the last token, or the last before the comma). The words left, outside the comma,
        /// are the names: one word is the last name after a title and the first name otherwise;
        /// of more, the first is the first name, the last the last name and those between the
        /// middle name. With a comma that has words on both sides, the words before it are the
        /// last name and those after it the first and middle names.
        /// </summary>
        protected override void a()
        {
            int count = btq.Count;
            int comma = -1;
            for (int i = 0; i < count; i++)
            {
                if (btq[i].ToString() == ",")
                {
                    comma = i;
                    btq[i].Matched = true;
                    break;
                }
            }
            if (count > 1)
            {
                prefixNode = A(prefixGroup, 0, 0, MatchMode.A, MatchTarget.a);
            }
            int firstNamePosition = prefixNode == null ? 0 : 1;
            int nameEnd = comma > 0 ? comma - 1 : count - 1;
            suffixNode = A(suffixGroup, firstNamePosition + (comma > 0 ? 1 : 2), nameEnd, MatchMode.a, MatchTarget.a);
            if (suffixNode == null && comma > 0)
            {
                suffixNode = A(suffixGroup, comma + 1, count - 1, MatchMode.a, MatchTarget.a);
            }

            List<string> before = new List<string>();
            List<string> after = new List<string>();
            for (int i = 0; i < count; i++)
            {
                if (!btq[i].Matched)
                {
                    (comma >= 0 && i > comma ? after : before).Add(btq[i].ToString().TrimEnd('.'));
                }
            }
            if (before.Count > 0 && after.Count > 0)
            {
                lastName = Join(before, 0, before.Count);
                firstName = after[0];
                middleName = Join(after, 1, after.Count);
                return;
            }
            before.AddRange(after);
            if (before.Count == 1)
            {
                if (prefixNode != null)
                {
                    lastName = before[0];
                }
                else
                {
                    firstName = before[0];
                }
            }
            else if (before.Count > 1)
            {
                firstName = before[0];
                lastName = before[before.Count - 1];
                middleName = Join(before, 1, before.Count - 1);
            }
        }

        private static string Join(List<string> words, int from, int to)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = from; i < to; i++)
            {
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                sb.Append(words[i]);
            }
            return sb.ToString();
        }

        private static string Bare(string token)
        {
            return token.Replace(".", "").ToLowerInvariant();
        }
    }
}
