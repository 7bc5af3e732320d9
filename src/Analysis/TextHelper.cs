using System.Globalization;
using System.Text;

namespace Analysis
{
    /// <summary>
    /// Normalises values before fuzzy matching (DuplicateFinder, SimilarityScorer) and for the
    /// full-text hint of a match column (AnalysisWorkspace).
    /// </summary>
    public static class TextHelper
    {
        /// <summary>
        /// Lower case, accents removed, and every run of characters that are not letters or digits
        /// treated as one word break. With keepWords the words are joined by single spaces, so the
        /// initials form (CharacterSets.C) still sees them; without it they are joined directly.
        /// Example: "  O'Neil-Smith,  Ann " gives "o neil smith ann", or "oneilsmithann".
        /// </summary>
        public static string A(string text, bool keepWords)
        {
            return Format(text, keepWords);
        }

        public static string Format(string text, bool keepWords)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            string decomposed = text.ToLowerInvariant().Normalize(NormalizationForm.FormD);
            StringBuilder result = new StringBuilder(decomposed.Length);
            bool pendingBreak = false;
            foreach (char ch in decomposed)
            {
                UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(ch);
                if (category == UnicodeCategory.NonSpacingMark)
                {
                    // The accent of the previous letter.
                    continue;
                }
                if (char.IsLetterOrDigit(ch))
                {
                    if (pendingBreak && keepWords && result.Length > 0)
                    {
                        result.Append(' ');
                    }
                    pendingBreak = false;
                    result.Append(ch);
                }
                else
                {
                    pendingBreak = true;
                }
            }
            return result.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
