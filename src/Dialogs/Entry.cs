/*
 * Holds one rewrite rule: a pattern, a replacement, its place as Group and Number (both -1 until
 * set), and RegexOptions kept free of certain combinations. Kind is derived from which of pattern
 * and replacement are filled. Status is assigned by RegexSteps.Rebuild. Option changes go through
 * ApplyOptionExclusive, which only acts on other options when one is turned on.
 */
using System;
using System.Text.RegularExpressions;

namespace Dialogs
{
    public class Entry
    {
        private RegexOptions options;
        private EntryKind status;
        private string pattern = "";
        private string replacement = "";
        private int group = -1;
        private int number = -1;

        public Entry()
        {
        }

        public string Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }
        public string Replacement
        {
            get { return replacement; }
            set { replacement = value; }
        }
        public int Group
        {
            get { return group; }
            set { group = value; }
        }
        public int Number
        {
            get { return number; }
            set { number = value; }
        }
        public RegexOptions Options
        {
            get { return options; }
            // Stores the value, then re-applies Multiline, Singleline and ECMAScript in that order
            // so their exclusions take effect; when both Multiline and Singleline arrive,
            // Multiline wins. Example: Multiline|Singleline|ECMAScript|RightToLeft ends as
            // Multiline|ECMAScript.
            set
            {
                options = value;
                SetOption(RegexOptions.Multiline, IsOptionSet(RegexOptions.Multiline));
                SetOption(RegexOptions.Singleline, IsOptionSet(RegexOptions.Singleline));
                SetOption(RegexOptions.ECMAScript, IsOptionSet(RegexOptions.ECMAScript));
            }
        }
        public RuleKind Kind
        {
            // Defaults to ReplacementOnly, the one case left when the pattern is empty and the
            // replacement is not.
            get
            {
                RuleKind result = RuleKind.ReplacementOnly;
                if (!String.IsNullOrEmpty(this.Pattern) && String.IsNullOrEmpty(this.Replacement))
                {
                    result = RuleKind.PatternOnly;
                }
                else if (!String.IsNullOrEmpty(this.Pattern) && !String.IsNullOrEmpty(this.Replacement))
                {
                    result = RuleKind.Complete;
                }
                else if (String.IsNullOrEmpty(this.Pattern) && String.IsNullOrEmpty(this.Replacement))
                {
                    result = RuleKind.Empty;
                }
                return result;
            }
        }
        public EntryKind Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Clears by XOR only when every bit of option is present, since XOR on an absent option
        /// would set it.
        /// </summary>
        private static void ToggleOption(ref RegexOptions opts, RegexOptions option, bool on)
        {
            if (on)
            {
                opts = opts | option;
                return;
            }
            if (HasOption(opts, option))
            {
                opts = opts ^ option;
            }
        }

        public void SetOption(RegexOptions option, bool on)
        {
            ApplyOptionExclusive(ref options, option, on);
        }

        /// <summary>
        /// Turning an option off never touches others. Turning Singleline or Multiline on clears
        /// the other. ECMAScript is kept apart from ExplicitCapture, Singleline,
        /// IgnorePatternWhitespace, RightToLeft and CultureInvariant, which the .NET Regex
        /// constructor rejects in combination with ECMAScript.
        /// </summary>
        public static void ApplyOptionExclusive(ref RegexOptions opts, RegexOptions option, bool on)
        {
            ToggleOption(ref opts, option, on);
            if (on)
            {
                if (option == RegexOptions.Singleline)
                {
                    ToggleOption(ref opts, RegexOptions.Multiline, false);
                }
                else if (option == RegexOptions.Multiline)
                {
                    ToggleOption(ref opts, RegexOptions.Singleline, false);
                }
                switch (option)
                {
                    case RegexOptions.ExplicitCapture:
                    case RegexOptions.Singleline:
                    case RegexOptions.IgnorePatternWhitespace:
                    case RegexOptions.RightToLeft:
                    case RegexOptions.CultureInvariant:
                        ToggleOption(ref opts, RegexOptions.ECMAScript, false);
                        break;
                    case RegexOptions.ECMAScript:
                        ToggleOption(ref opts, RegexOptions.ExplicitCapture, false);
                        ToggleOption(ref opts, RegexOptions.Singleline, false);
                        ToggleOption(ref opts, RegexOptions.IgnorePatternWhitespace, false);
                        ToggleOption(ref opts, RegexOptions.RightToLeft, false);
                        ToggleOption(ref opts, RegexOptions.CultureInvariant, false);
                        break;
                }
            }
        }

        private static bool HasOption(RegexOptions opts, RegexOptions option)
        {
            // True only when all bits of option are set in opts.
            return (opts & option) == option;
        }

        public bool IsOptionSet(RegexOptions option)
        {
            return HasOption(this.Options, option);
        }

        public enum EntryKind
        {
            Valid = 0, Conflict = 1
        }
        public enum RuleKind
        {
            PatternOnly = 0, Complete = 1, ReplacementOnly = 2, Empty = 3
        }
    }
}
