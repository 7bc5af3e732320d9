using System.IO;
using System.Text;

namespace Dialogs
{
    /// <summary>
    /// Character sets and text helpers shared by the cache, the matcher and the field formats:
    /// the text codec of stored values, word separators, whole-word search and the initials form
    /// of a text.
    /// </summary>
    public static class CharacterSets
    {
        private static readonly Encoding TextEncoding = Encoding.UTF8;

        /// <summary>
        /// Characters that may follow a whole word (FieldFormatMapper): blanks and punctuation.
        /// </summary>
        public static char[] SpaceAndStopChars = new char[] { ' ', '\t', '\r', '\n', ',', '.', ';', ':', '!', '?', '-', '/', '\\', '(', ')', '[', ']', '"', '\'' };

        /// <summary>
        /// Characters that separate the words of a value (CommonField word replacement).
        /// </summary>
        public static char[] DefaultWhitespaces()
        {
            return new char[] { ' ', '\t', '\r', '\n', '\v', '\f', '\u00A0', ',', '.', ';', ':', '!', '?', '(', ')', '[', ']', '"', '/', '\\' };
        }

        /// <summary>
        /// Encodes a text value for the disk cache.
        /// </summary>
        public static byte[] c(string text)
        {
            return TextEncoding.GetBytes(text);
        }

        /// <summary>
        /// Decodes the first length bytes written by c. The caller's scratch stream is not needed
        /// for that.
        /// </summary>
        public static string A(MemoryStream buffer, int length, byte[] bytes)
        {
            return TextEncoding.GetString(bytes, 0, length);
        }

        public static string A(byte[] bytes)
        {
            return TextEncoding.GetString(bytes);
        }

        /// <summary>
        /// Makes a text usable as a file or folder name: every character that a file name may not
        /// hold becomes '_'. TableCatalog uses the result as a folder name.
        /// </summary>
        public static string a(string text)
        {
            StringBuilder result = new StringBuilder(text.Length);
            char[] invalid = Path.GetInvalidFileNameChars();
            foreach (char ch in text)
            {
                result.Append(System.Array.IndexOf(invalid, ch) >= 0 ? '_' : ch);
            }
            return result.ToString();
        }

        /// <summary>
        /// The initials of the words of a text, e.g. "international business machines" gives
        /// "ibm". A word is a run of letters or digits. SimilarityScorer compares this form with
        /// the other value, so an abbreviation matches its full form; its length is the number of
        /// words (DuplicateFinder).
        /// </summary>
        public static string C(string text)
        {
            StringBuilder initials = new StringBuilder();
            bool inWord = false;
            foreach (char ch in text)
            {
                if (char.IsLetterOrDigit(ch))
                {
                    if (!inWord)
                    {
                        initials.Append(ch);
                        inWord = true;
                    }
                }
                else
                {
                    inWord = false;
                }
            }
            return initials.ToString();
        }

        /// <summary>
        /// Index of the first occurrence of word in text that stands as a whole word, i.e. has no
        /// letter or digit right before or after it; -1 when there is none. Example: "jo" is found
        /// in "jo smith" at 0 but not in "john".
        /// </summary>
        public static int FindWholeWord(string text, string word)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(word))
            {
                return -1;
            }
            int index = text.IndexOf(word, System.StringComparison.Ordinal);
            while (index != -1)
            {
                int end = index + word.Length;
                bool startOk = index == 0 || !char.IsLetterOrDigit(text[index - 1]);
                bool endOk = end >= text.Length || !char.IsLetterOrDigit(text[end]);
                if (startOk && endOk)
                {
                    return index;
                }
                index = text.IndexOf(word, index + 1, System.StringComparison.Ordinal);
            }
            return -1;
        }
    }
}
