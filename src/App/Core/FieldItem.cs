using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Dialogs;

namespace App.Core
{
    /// <summary>
    /// A named field pattern (MappingCollection): the name is FilterBase.Pattern; the item knows
    /// its values by a list of regex steps (Pattern()) and by a word list read from a text file
    /// (Pattern(string) sets that file), one word a line. Built-in items come with their first
    /// step; items the user adds are the ones saved to the XML file (isFromDefault).
    /// </summary>
    public class FieldItem : FilterBase
    {
        public enum FilterOption
        {
            Option0,
            Option1,
            Option2,
            Option3,
            Option4,
            Option5,
            Option6,
            Option7,
            Option8,
            Option9
        }

        /// <summary>
        /// Set for the items the user made (the Option9 constructor); MappingCollection saves and
        /// reloads only those.
        /// </summary>
        public bool isFromDefault;

        private readonly FilterOption option;
        private readonly RegexSteps steps;
        private string fileName = string.Empty;
        private readonly HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private string loadedFile;

        /// <summary>
        /// A built-in item: key is its name and text its pattern, held as the first regex step.
        /// </summary>
        public FieldItem(string key, string text, FilterOption option)
        {
            this.pattern = key;
            this.option = option;
            this.steps = new RegexSteps(key);
            Entry entry = new Entry();
            entry.Pattern = text;
            entry.Options = RegexOptions.IgnoreCase;
            this.steps.AddRule(entry);
            this.steps.Rebuild();
            this.isFromDefault = false;
        }

        /// <summary>
        /// An item the user adds; it starts without name, steps or word file.
        /// </summary>
        public FieldItem(FilterOption option)
        {
            this.pattern = string.Empty;
            this.option = option;
            this.steps = new RegexSteps(string.Empty);
            this.isFromDefault = true;
        }

        /// <summary>
        /// The regex steps of the item.
        /// </summary>
        public RegexSteps Pattern()
        {
            return steps;
        }

        /// <summary>
        /// Sets the word-list file; its words are read on the next LoadWords.
        /// </summary>
        public void Pattern(string file)
        {
            fileName = file == null ? string.Empty : file;
        }

        public string GetFileName()
        {
            return fileName;
        }

        public string GetFileBaseName()
        {
            return string.IsNullOrEmpty(fileName) ? string.Empty : Path.GetFileName(fileName);
        }

        public List<Entry> RegexStepList
        {
            get
            {
                List<Entry> list = new List<Entry>();
                for (int i = 0; i < steps.RuleCount; i++)
                {
                    list.Add(steps[i]);
                }
                return list;
            }
        }

        /// <summary>
        /// Reads the word file when it changed since the last read; a missing file leaves the item
        /// with no words. PredefinedStringTypes.LoadAll calls this for every item.
        /// </summary>
        public void LoadWords()
        {
            if (loadedFile == fileName)
            {
                return;
            }
            words.Clear();
            loadedFile = fileName;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName))
                {
                    string word = line.Trim();
                    if (word.Length > 0)
                    {
                        words.Add(word);
                    }
                }
            }
        }

        /// <summary>
        /// True when the trimmed text is one of the item's words (case ignored) or a regex step
        /// with a pattern matches it. A step whose pattern is not a valid regex matches nothing.
        /// </summary>
        public override bool Matches(string text)
        {
            if (text == null)
            {
                return false;
            }
            LoadWords();
            if (words.Contains(text.Trim()))
            {
                return true;
            }
            for (int i = 0; i < steps.RuleCount; i++)
            {
                Entry entry = steps[i];
                if (!string.IsNullOrEmpty(entry.Pattern))
                {
                    try
                    {
                        if (Regex.IsMatch(text, entry.Pattern, entry.Options))
                        {
                            return true;
                        }
                    }
                    catch (ArgumentException)
                    {
                    }
                }
            }
            return false;
        }
    }
}
