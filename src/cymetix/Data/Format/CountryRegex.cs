using System.Text.RegularExpressions;

namespace cymetix.Data.Format
{
    /// <summary>
    /// A country's name and a regular expression which indicates what is the zip code length
    /// and format for the country.
    /// </summary>
    public class CountryRegex
    {
        public readonly string CountryName;

        private readonly Regex regex;
        private int count = 0;

        /// <summary>
        /// The pattern must define capture group 1, which holds the zip. It is parsed once per
        /// instance, and an invalid pattern throws ArgumentException here.
        /// </summary>
        public CountryRegex (string countryName, string regexPattern)
        {
            CountryName = countryName;
            regex = new Regex(regexPattern);
        }

        /// <summary>
        /// Indicates the number of strings that matches with this countryRegex.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }
            // Never changed inside this class; callers keep the tally.
            set
            {
                count = value;
            }
        }

        /// <summary>
        /// Extracts the zip inside the value if the regex matches.
        /// </summary>
        /// <param name="value">Value to extract.</param>
        /// <param name="extracted">Set to <c>true</c> if the value satisfies the regex.</param>
        /// <returns>The zip extracted.</returns>
        public string ExtractZip(string value, out bool extracted)
        {
            string extractedValue = "";
            extracted = false;

            Match match = regex.Match(value);

            if (match.Success)
            {
                extracted = true;
                extractedValue = match.Groups[1].Value;
            }

            return extractedValue;
        }
    }
}
