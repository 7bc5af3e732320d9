using System.Text.RegularExpressions;

namespace cymetix.Aids
{
    /// <summary>
    /// Resolves the text tokens written as {$KEY$} in captions and messages (FieldFormatTable,
    /// StatisticsDataSource). Like the program's other hidden strings (UiText), a token resolves
    /// to its own key; any text around the tokens is kept.
    /// Example: "{$TEXT_NULL$}" gives "TEXT_NULL", "a {$B$} c" gives "a B c".
    /// </summary>
    public static class Localization
    {
        private static readonly Regex Token = new Regex(@"\{\$(?<key>[^${}]*)\$\}", RegexOptions.Compiled);

        public static string Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            return Token.Replace(text, delegate(Match match) { return match.Groups["key"].Value; });
        }
    }
}
