using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DevExpress.XtraEditors;
using System.IO;
using DevExpress.Data;
using Matching;
using App.Index;
using ColumnMapping;
using Analysis;


namespace cymetix.Data.Format
{
    public class WordReplacements
    {
        /// <summary>
        /// Upper limit of words per group collected from the input fields.
        /// </summary>
        public const int MaxWordCount = 3;
        
        #region Delegates & Events

        public delegate void WordsChangedDelegate(bool toRefresh);
        public WordsChangedDelegate OnWordsChanged;
        public delegate void RefreshProgressDelegate(int pass, int records, int percent);
        public RefreshProgressDelegate OnRefreshProgress;
        public delegate void SortingWordsStartedDelegate();
        public SortingWordsStartedDelegate OnSortingWordsStarted;

        #endregion


        #region Objects & Properties

        private int refreshPass;
        private int refreshCounter;
        private int refreshPercent;
        private int refreshLastPercent;
        private int refreshTotalRecords;

        private Dictionary<string, string> replacementsDictionary = new Dictionary<string, string>();
        private Dictionary<string, ReplacementInfo> replacementInfoDictionary = new Dictionary<string, ReplacementInfo>();
        private WordsVisualizator wordsVisualizator;
        private FieldFormatMapper fieldFormatMapper;
        private int inputFieldIndex;        
        private bool multipleReplacements = true;

        public WordReplacements(FieldFormatMapper fieldFormatMapper, int inputFieldIndex)
        {
            this.fieldFormatMapper = fieldFormatMapper;
            this.wordsVisualizator = new WordsVisualizator(this, FieldFormatMapper);
            this.inputFieldIndex = inputFieldIndex;
        }


        public bool IsGlobal
        {
            get
            {
                return fieldFormatMapper.IsGlobal;
            }
        }

        private FieldFormatMappersList.GetInputDataDelegate OnGetInputData
        {
            get
            {
                return FieldFormatMapper.ParentList.OnGetInputData;
            }
        }

        public WordsVisualizator WordsVisualizator
        {
            get
            {
                return wordsVisualizator;
            }
            set
            {
                wordsVisualizator = value;
            }
        }

        public ITableData[] InputData
        {
            get
            {
                ITableData[] inputData = null;
                if (OnGetInputData != null)
                {
                    inputData = OnGetInputData();
                }
                return inputData;
            }
        }

        public FieldFormatMapper FieldFormatMapper
        {
            get
            {
                return fieldFormatMapper;
            }
        }

        public string Name
        {
            get
            {
                string s = "";
                if (WordsVisualizator != null)
                {
                    s = WordsVisualizator.Name;
                }
                return s;
            }
            set
            {
                if (WordsVisualizator != null && !string.IsNullOrEmpty(value))
                {
                    WordsVisualizator.Name = value;
                    // Setting a non-empty name also loads the file of that name from the logs
                    // folder, replacing the current replacements.
                    string filenameAndPath = StoragePaths.GetLogsFolder() + value;
                    Load(filenameAndPath);
                }
            }
        }

        public int InputFieldIndex
        {
            get
            {
                return inputFieldIndex;
            }
            set
            {
                inputFieldIndex = value;
            }
        }

        public Dictionary<string, string> ReplacementsDictionary
        {
            get
            {
                return replacementsDictionary;
            }
        }

        public Dictionary<string, ReplacementInfo> ReplacementInfoDictionary
        {
            get
            {
                return replacementInfoDictionary;
            }
        }

        public bool MultipleReplacements
        {
            get
            {
                return multipleReplacements;
            }
            set
            {
                multipleReplacements = value;
            }
        }

        #endregion


        #region Methods
        /// <summary>
        /// This method returns the replacements dictionary with the pairs that contains an empty replacent removed. In this way the new words in the 
        /// new inputData will be added without any replacement but the others already existing with its replacement.
        /// </summary>
        private Dictionary<string, string> getReplacementsWithoutEmptyPairs()
        {
            resetRefreshVariables();
            Dictionary<string, string> replacements = new Dictionary<string,string>();
            foreach (KeyValuePair<string, string> keyValuePair in replacementsDictionary)
            {
                //progress bar
                if (OnRefreshProgress != null)
                {
                    // The percent is taken before the counter is incremented, so the loop reports
                    // 0 to 99 and 100 is reported only where a caller sends it. The loop body
                    // never runs on an empty dictionary, so the division cannot be by zero.
                    refreshPercent = (refreshCounter * 100) / replacementsDictionary.Count;
                    if (refreshPercent > refreshLastPercent)
                    {
                        refreshLastPercent = refreshPercent;
                        OnRefreshProgress(refreshPass, replacementsDictionary.Count, refreshPercent);
                    }
                }
                refreshCounter++;
                if (!string.IsNullOrEmpty(keyValuePair.Key) && !string.IsNullOrEmpty(keyValuePair.Value))
                {
                    replacements.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }
            return replacements;
        }

        /// <summary>
        /// Loops through every input cell and adds all words to the replacements dictionary and visualizator list.
        /// </summary>
        public void Refresh(bool includeFullText)
        {
            refreshPass = 0;
            char[] separator = FieldFormatMapper.Separator.ToCharArray();

            // Column settings are saved before Clear() and restored after sorting so a refresh
            // keeps them.
            Dictionary<string, StringFormattedField> existingColumnsDictionary = WordsVisualizator.GetExistingColumns(true);
            // Must run before WordsVisualizator.Clear(), since the replacements kept here are
            // copied back into replacementsDictionary after the new counts are gathered.
            Dictionary<string, string> replacementsWithoutEmptyPairs = getReplacementsWithoutEmptyPairs();
            WordsVisualizator.Clear();
            resetRefreshVariables();
            foreach (KeyValuePair<string, ReplacementInfo> keyValuePair in ReplacementInfoDictionary)
            {
                //progress bar
                if (OnRefreshProgress != null)
                {
                    refreshPercent = (refreshCounter * 100) / ReplacementInfoDictionary.Count;
                    if (refreshPercent > refreshLastPercent)
                    {
                        refreshLastPercent = refreshPercent;
                        // The records argument passes the replacement count in every pass, not the
                        // number of items being walked.
                        OnRefreshProgress(refreshPass, replacementsDictionary.Count, refreshPercent);
                    }
                }
                refreshCounter++;
                // Counts are zeroed rather than the dictionary cleared, so each word's delete
                // flag, priority and group survive a refresh while the count reflects only the
                // current input.
                keyValuePair.Value.DistinctCount = 0;
            }
            ITableData[] inputDataArray = InputData;
            resetRefreshVariables();
            //Get all words from modified input
            foreach (ITableData inputData in inputDataArray)
            {
                // All record counts are summed first so the percent runs across every table in one
                // pass; with no records at all the division below is never reached.
                refreshTotalRecords += inputData.RecordCount;
            }
            foreach (ITableData inputData in inputDataArray)
            {
                List<int> indexList = getIndexesOfFieldsUsingParentMapper(inputData);
                for (int recordIndex = 0; recordIndex < inputData.RecordCount; recordIndex++)
                {
                    //progress bar
                    if (OnRefreshProgress != null)
                    {
                        refreshPercent = (refreshCounter * 100) / (refreshTotalRecords);
                        if (refreshPercent > refreshLastPercent)
                        {
                            refreshLastPercent = refreshPercent;
                            OnRefreshProgress(refreshPass, replacementsDictionary.Count, refreshPercent);
                        }
                        refreshCounter++;
                    }
                    // A non-global table reads only its own field; a global one reads every field
                    // whose mapper uses the parent mapper. Non-string cells are skipped.
                    if (!IsGlobal)
                    {
                        object obj = inputData.GetData(recordIndex, inputFieldIndex);
                        if (obj is string)
                        {
                            extractToDictionary(ReplacementInfoDictionary, ref separator, obj, includeFullText, false);                            
                        }
                    }
                    else
                    {
                        for (int i = 0; i < indexList.Count; i++)
                        {
                            int fieldIndex = indexList[i];
                            object obj = inputData.GetData(recordIndex, fieldIndex);
                            if (obj is string)
                            {
                                extractToDictionary(ReplacementInfoDictionary, ref separator, obj, includeFullText, false);
                            }
                        }
                    }
                }
            }
            resetRefreshVariables();
            //Go through dictionary
            foreach (KeyValuePair<string, ReplacementInfo> keyValuePair in ReplacementInfoDictionary)
            {
                //progress bar
                if (OnRefreshProgress != null)
                {
                    refreshPercent = (refreshCounter * 100) / (ReplacementInfoDictionary.Count);
                    if (refreshPercent > refreshLastPercent)
                    {
                        refreshLastPercent = refreshPercent;
                        OnRefreshProgress(refreshPass, replacementsDictionary.Count, refreshPercent);
                    }
                    refreshCounter++;
                }
                

                string originalWord = keyValuePair.Key;
                string replacement = "";
                string comment = "";
                //A word in the replacement table and for a given field can exists with more than one different replacement
                //The replacemnt on the Window form will have all the replacements. That means we have to find out
                //which one is the current replacement.

                //We will only do it in case the new replacement is not empty

                //The reason we have to remove the empty pairs instead of just getting the replacement from the existing replacement dictionary
                //is to fill it with the new words if we do a refresh

                replacementsWithoutEmptyPairs.TryGetValue(originalWord, out replacement);
                if (!string.IsNullOrEmpty(replacement))
                {
                    // Only non-empty replacements are written back; words with no replacement keep
                    // whatever value replacementsDictionary already holds.
                    replacementsDictionary[originalWord] = replacement;
                }
                int distinctCount = keyValuePair.Value.DistinctCount;
                bool toDelete = keyValuePair.Value.ToDelete;
                int priority = keyValuePair.Value.ReplacementPriority;
                int groupId = keyValuePair.Value.GroupId;
                int originalWordHashValue = keyValuePair.Value.OriginalHashValue;

                WordsVisualizator.Add(originalWord, replacement, comment, toDelete, distinctCount, priority, groupId, originalWordHashValue);                
            }

            if (OnRefreshProgress != null)
            {
                OnRefreshProgress(refreshPass, replacementsDictionary.Count, 100);
            }

            if (OnSortingWordsStarted != null)
            {
                OnSortingWordsStarted();
            }

            // Sorting and duplicate removal run once after all words are added, so Add does not
            // need to check for repeats.
            WordsVisualizator.SortAndRemoveDuplicates();
            WordsVisualizator.RestoreExistingColumns(existingColumnsDictionary);
            // Refreshed contents count as unsaved until Save or Load sets the flag again.
            WordsVisualizator.Saved = false;
        }

        /// <summary>
        /// Resets the variables used to calculate the refresh progress percentage, one pass is done each time we are going through all the data
        /// </summary>
        private void resetRefreshVariables()
        {
            // Each reset starts a new pass number, so progress listeners can tell the passes of
            // one Refresh apart.
            refreshPass++;
            refreshCounter = 0;
            refreshPercent = 0;
            refreshLastPercent = 0;
            refreshTotalRecords = 0;
        }

        /// <summary>
        /// Returns the indexes of those fields that this replacement table has to consider global. Those field have use parent mapper activated.
        /// </summary>
        private static List<int> getIndexesOfFieldsUsingParentMapper(ITableData inputData)
        {
            List<int> indexList = new List<int>();
            for (int fieldIndex = 0; fieldIndex < inputData.ColumnCount; fieldIndex++)
            {
                // Fields are collected only for IDataCleaner tables; any other table gives an
                // empty list, so a global mapper reads nothing from it.
                if (inputData is IDataCleaner)
                {
                    IDataCleaner inputDataOLEDB = inputData as IDataCleaner;
                    FieldFormatMappersList fieldFormatMappersList = inputDataOLEDB.Parent.FieldFormatMappersList;
                    FieldFormatMapper fieldFormatMapper = fieldFormatMappersList[inputDataOLEDB.GetColumnName(fieldIndex)];
                    if (fieldFormatMapper != null && fieldFormatMapper.UseParentMapper)
                    {
                        indexList.Add(fieldIndex);
                    }
                }
            }
            return indexList;
        }

        /// <summary>
        /// //This method splits the original text into combined words up to the maxCount.
        /// </summary>
        public static string[] GetCombinedWords(string text, int maxCount, ref char[] separator, bool includeFullText)
        {
            //This method splits the original text into combined words up to the maxCount.
            //Ex: for max count 3, a text like "Branch & Buckle" returns
            //["Branch", "&" ,"Buckle", "Branch &", "& Buckle", "Branch & Buckle"]


            //We split the text into words (into a temporal array)
            string[] splittedWords = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);

            // Text with zero or one word returns the split result as is, so includeFullText adds
            // nothing here; an empty or all-separator text gives an empty array.
            if (splittedWords.Length <= 1)
            {
                return splittedWords;
            }

            //We preoccupy an array by calculating how many words we are going to have (From Max to 1, combining the words together)
            int finalArrayLength = splittedWords.Length;
            // Count of word groups of size i over n words is n - i + 1. Example: 4 words with
            // maxCount 3 give 4 + 3 + 2 = 9 entries.
            for (int i = 2; i <= maxCount; i++)
            {
                if (i <= splittedWords.Length)//if i>length, the for would never start (prevents stack issues in case i>length)
                {
                    finalArrayLength += (splittedWords.Length - i + 1);
                }
            }

            // The full text gets its own slot only when it is longer than the largest group;
            // otherwise it is already one of the combined groups.
            if (includeFullText && splittedWords.Length > maxCount)
            {
                finalArrayLength = finalArrayLength + 1;
            }

            //We create the new array and copy the existing words on it
            string[] combinedWords = new string[finalArrayLength];

            //We add the fulltext (not combined/splitted) at the end (after this method, the array is reorganized, so this value will be sorted by length)
            if (includeFullText)
            {
                // When the text has no more words than maxCount, this slot is later overwritten by
                // the last combined group, which rebuilds the same words joined by single spaces.
                combinedWords[finalArrayLength - 1] = text;
            }

            //The splitted words are just a subset of the combined. We copy them at the beginning.
            Array.Copy(splittedWords, combinedWords, splittedWords.Length);


            //Now we combine them in case the max count is greater than 1
            //Ex:
            //[Branch, and, Buckle]
            //[Branch and, and Buckle]
            //[Branch and Buckle]
            int currentWordCount = splittedWords.Length;
            // Groups are written in size order after the single words, so the single words keep
            // positions 0 to n-1.
            for (int combCount = 2; combCount <= maxCount; combCount++)
            {
                for (int i = 0; i <= (splittedWords.Length - combCount); i++)
                {
                    StringBuilder sb = new StringBuilder();
                    for (int j = 0; j < combCount; j++)
                    {
                        sb.Append(splittedWords[i + j]);
                        if (j < combCount - 1)
                        {
                            sb.Append(" ");
                        }
                    }
                    // Groups are joined with a single space whatever the separator was, so
                    // dictionary keys never keep the original separator characters.
                    combinedWords[currentWordCount] = sb.ToString();
                    currentWordCount++;
                }
            }
            return combinedWords;
        }
        /// <summary>
        /// //This method splits the original text into combined words up to the maxCount.
        /// It returns the list of replacements for the words found in the original text, and their proper priority and sorting.
        /// This ordering is used to avoid replacement collision (for example).
        /// 
        /// Example:
        /// In the database, the are these two words:
        ///  "Flap" (replacement is "F"), with ToDelete=false
        ///  "the"  (replacement is "Th"), with ToDelete=true
        ///  "Pocket", with ToDelete=false
        /// 
        /// Text: "Flap the Pocket"
        /// Words found: "Flap" "the" "Pocket"
        /// Resulting word-replacements for this words and combinations:
        /// ------------
        /// ["Flap the Pocket-->"] Priority:1
        /// ["the Pocket-->"]      Priority:1
        /// ["Pocket-->Pocket"]    Priority:1
        /// ["Flap-->F"]           Priority:0
        /// ["the-->Th"]           Priority:0
        /// ------------
        /// 
        /// </summary>
        public List<ReplacingStep> GetSortedReplacingSteps(string text, int maxCount, ref char[] separator, bool includeFullText)
        {
            List<ReplacingStep> wordReplacementsSteps = new List<ReplacingStep>();

            string[] combinedWords = GetCombinedWords(text, maxCount, ref separator, includeFullText);
            foreach (string combinedWord in combinedWords)
            {
                ReplacementInfo replacementInfo;
                // Lookup keys are lower case because extractToDictionary stores every word
                // lower-cased.
                string word = combinedWord.ToLower();
                if (ReplacementInfoDictionary.TryGetValue(word, out replacementInfo))
                {
                    ReplacingStep wordReplacementStep = new ReplacingStep();
                    wordReplacementStep.Word = word;
                    // The replacement comes from replacementsDictionary, so a word known only
                    // through counting has a null replacement here.
                    wordReplacementStep.Replacement = GetReplacement(word);
                    wordReplacementStep.Priority = replacementInfo.ReplacementPriority;
                    wordReplacementStep.ToDelete = replacementInfo.ToDelete;
                    wordReplacementsSteps.Add(wordReplacementStep);
                }
            }

            //Return the words ordered by the ReplacementPriorityComparer at first, then by word length
            wordReplacementsSteps.Sort(new ReplacingStepPriorityComparer());
            return wordReplacementsSteps;
        }

        private static void extractToDictionary(Dictionary<string, ReplacementInfo> replacementInfoDictionary, ref char[] separator, object obj, bool includeFullText, bool toDelete)
        {
            //This method splits the original text into combined words up to the maxCount.
            //Ex: for max count 3, a text like "Branch & Buckle" returns
            //["Branch", "&" ,"Buckle", "Branch &", "& Buckle", "Branch & Buckle"]
            string text = (obj as string);
            
            // Input words are always grouped up to MaxWordCount, independent of the maxCount given
            // to GetSortedReplacingSteps.
            string[] combinedWords = GetCombinedWords(text, MaxWordCount, ref separator, includeFullText);
            foreach (string combinedWord in combinedWords)
            {
                string word = combinedWord;
                word = word.ToLower();
                addReplacementInfo(replacementInfoDictionary, text, word.ToLower(), toDelete);                
            }
        }

        private static void addReplacementInfo(Dictionary<string, ReplacementInfo> replacementInfoDictionary, string text, string lowerWord, bool toDelete)
        {
            ReplacementInfo replacementInfo;
            if (replacementInfoDictionary.ContainsKey(lowerWord))
            {
                replacementInfo = replacementInfoDictionary[lowerWord];
                // An existing word has its count raised by one; a new word starts at 1. The delete
                // flag is only ever set here, never cleared, so one delete request keeps the word
                // deleted.
                replacementInfo.DistinctCount = replacementInfo.DistinctCount + 1;                
            }
            else
            {
                replacementInfo = new ReplacementInfo(1, false);
                replacementInfoDictionary.Add(lowerWord, replacementInfo);
            }
            if (toDelete)
            {
                replacementInfo.ToDelete = toDelete;
            }            
            // Holds the hash of the last text the word was seen in, overwriting any earlier value.
            replacementInfo.OriginalHashValue = text.ToLower().GetHashCode();
        }

        /// <summary>
        /// Returns the replacement string found in dictionary
        /// </summary>
        public string GetReplacement(string word)
        {
            string replacement;
            replacementsDictionary.TryGetValue(word, out replacement);
            // Returns null when the word has no replacement.
            return replacement;
        }

        /// <summary>
        /// Loads a wpl file and populates the replacements dictionary
        /// </summary>        
        public void Load(string fileName)
        {
            try
            {
                replacementsDictionary.Clear();
                ReplacementInfoDictionary.Clear();
                WordsVisualizator.Load(fileName);
                // The dictionary is rebuilt from the rows only when it is still empty after
                // WordsVisualizator.Load; the first row per word wins.
                if (replacementsDictionary.Count == 0)
                {
                    for (int index = 0; index < WordsVisualizator.RecordCount; index++)
                    {
                        WordsVisualizator.WordsRow wordsRow = WordsVisualizator[index];
                        // Rows with neither a replacement nor a delete flag are not loaded into
                        // the dictionaries.
                        if (!string.IsNullOrEmpty(wordsRow.Replacement) || wordsRow.ToDelete)
                        {
                            if (!replacementsDictionary.ContainsKey(wordsRow.Word))
                            {
                                replacementsDictionary.Add(wordsRow.Word, wordsRow.Replacement);
                                // The word itself stands in as the source text, so
                                // OriginalHashValue is the hash of the word.
                                addReplacementInfo(ReplacementInfoDictionary, wordsRow.Word, wordsRow.Word, wordsRow.ToDelete);
                            }
                        }
                    }
                }
                WordsVisualizator.Saved = true;
            }
            catch
            {
                XtraMessageBox.Show("Problem:\r\n\r\nNot a Wordsmith File");
            }
        }

        /// <summary>
        /// Exports the replacements into a semi-colon delimited text file
        /// </summary>
        public void Export()
        {
            App.Index.ExportDialog.OpenForTable(WordsVisualizator);
        }

        /// <summary>
        /// Opens a SaveAs dialog and saves the replacements into a file.
        /// </summary>
        public bool Save(out string fileName)
        {
            bool result = false;
            result = App.Index.ExportDialog.SaveTableToFile(WordsVisualizator, out fileName, true);
            // The name is updated only when a file name came back from the dialog.
            if (WordsVisualizator != null && !string.IsNullOrEmpty(fileName))
            {
                WordsVisualizator.Name = fileName;
            }
            return result;
        }

        /// <summary>
        /// Saves the replacements into a file.
        /// </summary>
        public void Save(string fileName)
        {
            DocumentWriter.ExportToFile(WordsVisualizator, "Replacements", fileName);
            // The stored name has no folder or extension.
            WordsVisualizator.Name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            WordsVisualizator.Saved = true;
        }

        /// <summary>
        /// Clears the replacements dictionary and dataGrid
        /// </summary>
        public void Clear()
        {
            if (WordsVisualizator != null)
            {
                WordsVisualizator.Name = "";
            }
            replacementsDictionary.Clear();
            ReplacementInfoDictionary.Clear();
            // WordsVisualizator is checked for null above but used here without a check, so it
            // must not be null when Clear is called.
            WordsVisualizator.Clear();            
        }

        private class ReplacingStepPriorityComparer : IComparer<ReplacingStep>
        {
            public ReplacingStepPriorityComparer()
            { }

            #region IComparer<ReplacingStep> Members

            /// <summary>
            /// Higher priority sorts first; on equal priority the longer word sorts first, so "the
            /// pocket" is applied before "pocket" and the shorter word cannot break the longer
            /// match. Equal priority and length compare as 0, and List.Sort is not stable, so their
            /// order is not fixed.
            /// </summary>
            public int Compare(ReplacingStep a, ReplacingStep b)
            {
                //We will sort comparing by Priority, or Word Length in case Priority is the same
                int compareResult = 0;
                if (a.Priority > b.Priority)
                {
                    compareResult = -1;
                }
                else if (a.Priority < b.Priority)
                {
                    compareResult = 1;
                }
                else
                {
                    if (a.Word.Length > b.Word.Length)
                    {
                        compareResult = -1;
                    }
                    else if (a.Word.Length < b.Word.Length)
                    {
                        compareResult = 1;
                    }
                }
                return compareResult;
            }

            #endregion
        }

        #endregion
    }
}
