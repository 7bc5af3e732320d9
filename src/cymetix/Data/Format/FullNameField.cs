/*
 * Splits a full-name cell into first, middle and last name, prefix and suffix, plus two flags that
 * say whether the prefix was generated or changed. The constructor registers seven sub-fields and
 * keeps the position returned for each one. For a cell, getFormattedValue reads the base value,
 * runs analyseFullName, then returns the part that matches the requested sub-index.
 * analyseFullName parses with the shared NameParser only when the text differs from
 * lastParsedString, so the parser's getters read afterwards reflect that string. It also derives a
 * gender and may replace or generate the prefix.
 */
using System;
using System.Collections.Generic;
using Matching;
using App.Grid;
using App.Core;
using ReguLazy;

namespace cymetix.Data.Format
{
    public class FullNameField : FirstNameField
    {
        /// <summary>
        /// These names become sub-field names and so serve as keys for the inherited string
        /// indexer.
        /// </summary>
        public static string PrefixName
        {
            get
            {
                return "Prefix";
            }
        }
        public static string SuffixName
        {
            get
            {
                return "Suffix";
            }
        }
        public static string FirstNameFieldName
        {
            get
            {
                return "First Name";
            }
        }
        public static string MiddleNameFieldName
        {
            get
            {
                return "Middle Name";
            }
        }
        public static string LastNameFieldName
        {
            get
            {
                return "Last Name";
            }
        }
        public static string GeneratedPrefixFieldName
        {
            get
            {
                return "Generated Prefix";
            }
        }
        public static string ChangedPrefixFieldName
        {
            get
            {
                return "Changed Prefix";
            }
        }
        /// <summary>
        /// Positions returned by addSubField in constructor call order; getFormattedValue matches
        /// the requested subIndex against them.
        /// </summary>
        public readonly int PrefixIndex;
        public readonly int SuffixIndex;
        public readonly int FirstNameIndex;
        public readonly int MiddleNameIndex;
        public readonly int LastNameIndex;
        public readonly int GeneratedPrefixIndex;
        public readonly int ChangedPrefixIndex;
        /// <summary>
        /// Holds the results of the most recently parsed string and is reused across calls and
        /// cells.
        /// </summary>
        private readonly NameParser fullNameParser;
        /// <summary>
        /// An empty full name equals this initial value, so it is not parsed when no other name has
        /// been parsed before it.
        /// </summary>
        private string lastParsedString = "";

        private static readonly Dictionary<string, bool> prefixesDictionary = new Dictionary<string, bool>();
        private static readonly Dictionary<string, bool> suffixesDictionary = new Dictionary<string, bool>();

        #region Methods
        public FullNameField(FieldFormatMapper fieldFormatMapper, PredefinedStringTypes predefinedStringTypes)
            : base(fieldFormatMapper)
        {
            this.fullNameParser = new NameParser(predefinedStringTypes);
            // The parser is set to full-name mode before any string is processed.
            this.fullNameParser.SetType(RegExType.FullName);

            FirstNameIndex = this.addSubField(fieldFormatMapper, FirstNameFieldName,
                typeof(string), FieldFormatMapper.SpecTypes.FirstName);
            
            MiddleNameIndex = this.addSubField(fieldFormatMapper, MiddleNameFieldName,
                typeof(string), FieldFormatMapper.SpecTypes.MiddleName);
            
            LastNameIndex = this.addSubField(fieldFormatMapper, LastNameFieldName,
                typeof(string), FieldFormatMapper.SpecTypes.LastName);

            PrefixIndex = this.addSubField(fieldFormatMapper, FullNameField.PrefixName,
                typeof(string), FieldFormatMapper.SpecTypes.Prefix);

            SuffixIndex = this.addSubField(fieldFormatMapper, FullNameField.SuffixName,
                typeof(string), FieldFormatMapper.SpecTypes.Suffix);

            // These two bool sub-fields, with an undefined spec type, report the generatedPrefix
            // and changedPrefix flags from analyseFullName.
            GeneratedPrefixIndex = this.addSubField(fieldFormatMapper, FullNameField.GeneratedPrefixFieldName,
                typeof(bool), FieldFormatMapper.SpecTypes.Undefined);
    
            ChangedPrefixIndex = this.addSubField(fieldFormatMapper, FullNameField.ChangedPrefixFieldName,
                typeof(bool), FieldFormatMapper.SpecTypes.Undefined);
        }
        public string LastParsedString
        {
            get
            {
                return lastParsedString;
            }
            set
            {
                lastParsedString = value;
            }
        }
        /// <summary>
        /// Example: for "Mr Mary Smith", where Gender.Get("Mary") gives F, the prefix gender M
        /// conflicts, so prefix becomes "Mrs" and changedPrefix is true; for "John Smith" with no
        /// prefix and John male, prefix becomes "Mr" and generatedPrefix is true.
        /// </summary>
        private void analyseFullName(string fullName, out string gender, out string prefix,
            out bool generatedPrefix, out bool changedPrefix)
        {
            changedPrefix = false;
            generatedPrefix = false;
            gender = Gender.Undefined;
            // Skips re-parsing when the same text is analysed again, for example once per
            // sub-field of one cell.
            if (this.LastParsedString != fullName)
            {
                fullNameParser.ProcessString(fullName);
                this.LastParsedString = fullName;
            }
            prefix = fullNameParser.PersonalNamePrefix();
            string lowercasedPrefix = prefix.ToLower();
            // With no first name parsed, gender stays Undefined, the parsed prefix is kept, and
            // both flags stay false.
            if (!string.IsNullOrEmpty(fullNameParser.FirstName()))
            {
                if (!string.IsNullOrEmpty(fullNameParser.PersonalNamePrefix()))
                {
                    string prefixGender = NameParser.GetGender(lowercasedPrefix);
                    gender = Gender.Get(fullNameParser.FirstName());
                    // An unknown first name takes its gender from the prefix and leaves the prefix
                    // unchanged.
                    if (gender == Gender.Undefined)
                    {
                        gender = prefixGender;
                    }
                    else
                    {
                        // Only a direct male/female conflict rewrites the prefix; a mixed value
                        // such as "M & F" from Gender.Get leaves it as parsed.
                        if (prefixGender == Gender.Male)
                        {
                            if (gender == Gender.Female)
                            {
                                prefix = "Mrs";
                                changedPrefix = true;
                            }
                        }
                        else if (prefixGender == Gender.Female)
                        {
                            if (gender == Gender.Male)
                            {
                                prefix = "Mr";
                                changedPrefix = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no prefix parsed, a known male or female first name produces a
                    // generated "Mr" or "Mrs".
                    gender = Gender.Get(fullNameParser.FirstName());
                    if (gender == Gender.Female)
                    {
                        prefix = "Mrs";
                        generatedPrefix = true;
                        return;
                    }
                    else if (gender == Gender.Male)
                    {
                        prefix = "Mr";
                        generatedPrefix = true;
                        return;
                    }
                    else if (gender == Gender.Undefined)
                    {
                        // Here gender comes from the lowercased parsed prefix and generatedPrefix
                        // is set only if that gives a defined gender; prefix itself is not
                        // replaced, and a mixed gender from Gender.Get reaches none of these
                        // branches.
                        gender = NameParser.GetGender(lowercasedPrefix);
                        if (gender != Gender.Undefined)
                        {
                            generatedPrefix = true;
                        }
                    }
                }
            }
        }
        protected override object getFormattedValue(int rowIndex, int colIndex, int subIndex)
        {
            object result = null;
            string prefix;
            string gender;
            bool generatedPrefix;
            bool changedPrefix;
            // Reads the raw full-name value of the cell, which is then split into the requested
            // part.
            object value = base.getFormattedValue(rowIndex, colIndex);
            // A null or DBNull cell yields null for every sub-index.
            if (value != null && value != DBNull.Value)
            {
                string fullName = (string)value;
                analyseFullName(fullName, out gender, out prefix, out generatedPrefix, out changedPrefix);
                if (subIndex == GenderIndex)
                {
                    result = gender;
                }
                else if (subIndex == CommonNameIndex)
                {
                    // The first name is mapped through CommonNames, and the first name itself is
                    // used when that lookup gives null or empty.
                    string commonName = CommonNames.Get(fullNameParser.FirstName());
                    result = string.IsNullOrEmpty(commonName) ? fullNameParser.FirstName() : commonName;
                }
                else if (subIndex == PrefixIndex)
                {
                    result = prefix;
                }
                else if (subIndex == SuffixIndex)
                {
                    result = fullNameParser.Suffix();
                }
                else if (subIndex == FirstNameIndex)
                {
                    result = fullNameParser.FirstName();
                }
                else if (subIndex == MiddleNameIndex)
                {
                    result = fullNameParser.MiddleName();
                }
                else if (subIndex == LastNameIndex)
                {
                    result = fullNameParser.LastName();
                }
                else if (subIndex == GeneratedPrefixIndex)
                {
                    result = generatedPrefix;
                }
                else if (subIndex == ChangedPrefixIndex)
                {
                    result = changedPrefix;
                }
            }
            // A subIndex that matches none of the known positions also returns null.
            return result;
        }
        #endregion Methods
    }
}
