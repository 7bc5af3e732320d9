using App.Editors;

namespace cymetix.Data.Format
{
    /// <summary>
    /// The cleaning settings a typed field asks of the cleaner rule of its input column. Settings
    /// the rule holds itself (defaults, trimming) are written through to it; the others are only
    /// recorded here.
    /// </summary>
    public class CleaningOptions
    {
        private readonly CleanerRule rule;
        private bool prefix;
        private bool removePrefix;
        private bool suffix;
        private bool removeSuffix;
        private bool removeCredentials;
        private bool removeMasterStrings;
        private bool firstInitial;
        private bool trimSpace;
        private bool extraChars = true;
        private bool deleteLeadingZeroes;
        private string obfuscationChars = "";
        private bool checkSpelling;

        public CleaningOptions(CleanerRule rule)
        {
            this.rule = rule;
        }

        /// <summary>
        /// Back to the plain settings: nothing removed or added, and the rule's own defaults.
        /// </summary>
        public void SetDefault()
        {
            prefix = false;
            removePrefix = false;
            suffix = false;
            removeSuffix = false;
            removeCredentials = false;
            removeMasterStrings = false;
            firstInitial = false;
            trimSpace = false;
            extraChars = true;
            deleteLeadingZeroes = false;
            obfuscationChars = "";
            checkSpelling = false;
            if (rule != null)
            {
                rule.ResetSettings();
            }
        }

        public void SetPrefix(bool value) { prefix = value; }
        public void SetRemovePrefix(bool value) { removePrefix = value; }
        public void SetSuffix(bool value) { suffix = value; }
        public void SetRemoveSuffix(bool value) { removeSuffix = value; }
        public void SetRemoveCredentials(bool value) { removeCredentials = value; }
        public void SetRemoveMasterStrings(bool value) { removeMasterStrings = value; }
        public void SetFirstInitial(bool value) { firstInitial = value; }

        /// <summary>
        /// Spaces around the value are trimmed, by the rule as well.
        /// </summary>
        public void TrimSpace()
        {
            trimSpace = true;
            if (rule != null)
            {
                rule.SetTrimmed(true);
            }
        }

        public void ExtraChars(bool value) { extraChars = value; }

        public void DeleteLeadingZeroes(bool value) { deleteLeadingZeroes = value; }

        /// <summary>
        /// The characters that mask a value; "" means none.
        /// </summary>
        public string ObfuscationChars
        {
            get { return obfuscationChars; }
            set { obfuscationChars = value == null ? "" : value; }
        }

        public void CheckSpelling(bool value) { checkSpelling = value; }

        // The short names ZipCodeField.SyncWithCleaner calls for the same settings.
        public void A() { TrimSpace(); }
        public void a(bool value) { ExtraChars(value); }
        public void A(bool value) { DeleteLeadingZeroes(value); }
        public void B(string value) { ObfuscationChars = value; }
        public void D(bool value) { CheckSpelling(value); }
    }
}
