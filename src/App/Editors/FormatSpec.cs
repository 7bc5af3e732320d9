using System.Collections.Generic;
using Matching;

namespace App.Editors
{
    /// <summary>
    /// One spec of a FieldFormatSet: whether its type is matched fuzzily, the fuzzy level on a
    /// 0–100 scale, and the output fields of that type.
    /// </summary>
    public class FormatSpec
    {
        private bool isFuzzy;
        private float fuzzyLevel;
        private List<MatchField> fields = new List<MatchField>();

        public FormatSpec()
        {
        }

        public bool IsFuzzy
        {
            get { return isFuzzy; }
            set { isFuzzy = value; }
        }

        public float FuzzyLevel
        {
            get { return fuzzyLevel; }
            set { fuzzyLevel = value; }
        }

        public List<MatchField> Fields
        {
            get { return fields; }
            set { fields = value; }
        }
    }
}
