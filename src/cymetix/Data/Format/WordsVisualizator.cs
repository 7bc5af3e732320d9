/*
 * Holds a table of words with their replacement, target field, delete flag, count, priority, group
 * and originating signature, and serves it by row and column through GetData and SetData and as a
 * forward-only reader through ExecuteReader, Read and Value. Rows live in two lists that share the
 * same WordsRow objects: one sorted by word for binary search, one sorted by descending count that
 * gives every row index. Add, reached directly or through the AddMapperRow overloads, only appends
 * to the word list, so SortAndRemoveDuplicates must run before rows can be reached by index or by
 * word. Edits to replacements, deletion and row attributes are copied into the WordReplacements
 * object passed to the constructor, which is the state shared with the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using Matching;
using Analysis;
using App.Index;
using ColumnMapping;

namespace cymetix.Data.Format
{
    public class WordsVisualizator : ITableData, IDataSource, IFieldsProvider, IMapper
    {
        /// <summary>
        /// Registers two fields named with the titles GetColumnName gives the word and
        /// originating-signature columns; these match the two columns that Value serves to readers.
        /// </summary>
        public WordsVisualizator(WordReplacements wordReplacements, FieldFormatMapper fieldFormatMapper)
        {
            this.wordReplacements = wordReplacements;
            this.fieldFormatMapper = fieldFormatMapper;
            MatchField field = new MatchField();
            field.Name = GetColumnName((int)EditNames.Word);
            field.SetCurrentValue(true);
            Fields.A(field);

            field = new MatchField();
            field.Name = GetColumnName((int)EditNames.OriginalHashValue);
            field.SetPending(true);
            Fields.A(field);
            Fields.A(false);
        }

        /// <summary>
        /// The member values are the column indices used by GetData, SetData and GetColumnName, and
        /// ColumnCount counts the members, so adding a member adds a column.
        /// </summary>
        public enum EditNames :int { Word = 0, Replacement = 1, NewField = 2, ToDelete = 3, DistinctCount = 4, WordsCount = 5, ReplacementPriority = 6, GroupId = 7, OriginalHashValue = 8 }

        /// <summary>
        /// One table row; the same instance sits in both sorted lists, so a change made through
        /// either list is seen through the other.
        /// </summary>
        public class WordsRow
        {
            /// <summary>
            /// A priority's int value is its index here: 0 is Low, 1 is Medium and 2 is High.
            /// </summary>
            public static string[] ReplacementPriorityStrings = new string[] { "Low", "Medium", "High" };

            public string Word;
            public string Replacement;
            public string FieldName;
            public bool ToDelete;
            public int DistinctCount;
            public StringFormattedField StringFormattedField;
            /// <summary>
            /// Holds one of the priority names, or X when an out-of-range int was given; Priority
            /// converts it back to an int.
            /// </summary>
            public string ReplacementPriority;

            private int groupId;
            private int originalHashValue;

            /// <summary>
            /// Number of words separated by space
            /// </summary>
            public int WordsCount
            {
                get
                {
                    int wordsCount = 0;
                    if (Word != null)
                    {
                        // Only the space character separates words, and runs of spaces add no
                        // empty words: "new  york " gives 2, and a null Word gives 0.
                        wordsCount = Word.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Length;
                    }
                    return wordsCount;
                }
            }

            public int GroupId
            {
                get { return groupId; }
                set { groupId = value; }
            }

            public int OriginalHashValue
            {
                get { return originalHashValue; }
                set { originalHashValue = value; }
            }


            public WordsRow()
            {}

            public static string PriorityInt2String(int priority)
            {
                // Out-of-range values such as -1 or 3 become X, which PriorityString2Int later
                // reads back as 0.
                string priorityString = "X";

                if (priority >= 0 && priority < ReplacementPriorityStrings.Length)
                {
                    priorityString = ReplacementPriorityStrings[priority];
                }

                return priorityString;
            }

            public static int PriorityString2Int(string priority)
            {
                // The match is exact and case-sensitive, so null, X or any unknown text falls
                // through to 0, the Low priority.
                int priorityInt = 0;

                for (int i = 0; i < ReplacementPriorityStrings.Length; i++)
                {
                    if (ReplacementPriorityStrings[i] == priority)
                    {
                        priorityInt = i;
                        break;
                    }
                }

                return priorityInt;
            }

            public int Priority
            {
                get
                {
                    return PriorityString2Int(ReplacementPriority);
                }
            }

            /// <summary>
            /// Total Number of ReplacementPriorityStrings
            /// </summary>
            public static int PriorityCount
            {
                get
                {
                    return ReplacementPriorityStrings.Length;
                }
            }
        }

        /// <summary>
        /// Orders rows by DistinctCount, highest first, then by word ascending; counts 5, 3, 3 put
        /// the 5 first and the two 3s in alphabetical order.
        /// </summary>
        public class WordsRowDistinctCountComparer : IComparer<WordsVisualizator.WordsRow>
        {
            public WordsRowDistinctCountComparer()
            { }

            public int Compare(WordsVisualizator.WordsRow a, WordsVisualizator.WordsRow b)
            {
                int result = 0;
                if (a.DistinctCount > b.DistinctCount)
                {
                    result = -1;
                }
                else if (a.DistinctCount < b.DistinctCount)
                {
                    result = 1;
                }

                if (result == 0)
                {
                    WordsRowStringComparer stringCompare = new WordsRowStringComparer();
                    result = stringCompare.Compare(a, b);
                }

                return result;
            }
        }

        public class WordsRowStringComparer : IComparer<WordsVisualizator.WordsRow>
        {
            public WordsRowStringComparer()
            { }

            public int Compare(WordsVisualizator.WordsRow a, WordsVisualizator.WordsRow b)
            {
                // String.Compare with two strings is culture-sensitive; the word indexer and add
                // binary-search with this same comparer, so the word list must have been sorted by
                // it.
                int result = String.Compare(a.Word, b.Word);
                return result;
            }
        }

        /// <summary>
        /// Orders rows by GroupId descending, then OriginalHashValue descending, then longer Word
        /// first, so each group's rows are contiguous, ungrouped rows with -1 come after every
        /// non-negative group, and within each signature the longest word leads.
        /// </summary>
        public class WordsRowGroupHashWordLengthComparer : IComparer<WordsVisualizator.WordsRow>
        {
            public WordsRowGroupHashWordLengthComparer()
            { }

            public int Compare(WordsVisualizator.WordsRow a, WordsVisualizator.WordsRow b)
            {
                int result = 0;
                if (a.GroupId > b.GroupId)
                {
                    result = -1;
                }
                else if (a.GroupId < b.GroupId)
                {
                    result = 1;
                }

                if (result == 0)
                {
                    if (a.OriginalHashValue > b.OriginalHashValue)
                    {
                        result = -1;
                    }
                    else if (a.OriginalHashValue < b.OriginalHashValue)
                    {
                        result = 1;
                    }

                    if (result == 0)
                    {
                        if (a.Word.Length > b.Word.Length)
                        {
                            result = -1;
                        }
                        else if (a.Word.Length < b.Word.Length)
                        {
                            result = 1;
                        }
                    }
                }

                return result;
            }
        }

        private FieldFormatMapper fieldFormatMapper;

        /// <summary>
        /// Gives the order behind every row index used by the indexer, GetData, SetData and the
        /// reader; it is filled only by SortAndRemoveDuplicates.
        /// </summary>
        private List<WordsRow> sortedValuesByDistinctCount = new List<WordsRow>();
        /// <summary>
        /// Add appends here without sorting; binary searches on this list give reliable results
        /// only after SortAndRemoveDuplicates has sorted it.
        /// </summary>
        private List<WordsRow> sortedValuesByWord = new List<WordsRow>();

        private WordReplacements wordReplacements;

        /// <summary>
        /// Add fetches formatted fields for rows only while the state is Loading, which Load sets
        /// around reading a file.
        /// </summary>
        public enum StateValues { Loading, Sorting, DoingSomethingElse }

        private StateValues state = StateValues.DoingSomethingElse;

        public WordsRow this[int rowIndex]
        {
            // Indexes the count-ordered list, the same order GetData and SetData use.
            get { return sortedValuesByDistinctCount[rowIndex]; }
        }

        public WordsRow this[string word]
        {
            get
            {
                WordsRow foundrow = null;
                WordsRow row = new WordsRow();
                row.Word = word;
                // Searches with a probe row holding only the word; a miss returns null, and the
                // search depends on the list already being in word order.
                int found = sortedValuesByWord.BinarySearch(row, new WordsRowStringComparer());
                if (found >= 0)
                {
                    foundrow = sortedValuesByWord[found];
                }
                return foundrow;
            }
        }

        private FieldFormatMapper FieldFormatMapper
        {
            get { return fieldFormatMapper; }
        }

        public StateValues State
        {
            get { return state; }
            set { state = value; }
        }

        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Indicates whether changes to wordrows has been saved.
        /// </summary>
        private bool saved = true;
        public bool Saved
        {
            get { return saved; }
            set { saved = value; }
        }

        public WordReplacements WordReplacements
        {
            get { return wordReplacements; }
        }

        /// <summary>
        /// Appends to the word list only; the row gets an index after SortAndRemoveDuplicates. The
        /// int priority is stored as its name, so 1 becomes Medium and 7 becomes X.
        /// </summary>
        public void Add(string word, string replacement, string fieldName,
            bool toDelete, int distinctCount,
            int replacementPriority, int groupId,
            int originalHashValue)
        {

            WordsRow wordsRow = new WordsRow();
            wordsRow.Word = word;
            wordsRow.Replacement = replacement;
            wordsRow.FieldName = fieldName;
            wordsRow.ToDelete = toDelete;
            wordsRow.DistinctCount = distinctCount;
            wordsRow.ReplacementPriority = WordsRow.PriorityInt2String(replacementPriority);
            wordsRow.GroupId = groupId;
            wordsRow.OriginalHashValue = originalHashValue;

            sortedValuesByWord.Add(wordsRow);

            // Only while loading does a row with a field name get a formatted field from the
            // mapper, with the replacement as sample text, or the word when the replacement is
            // null or empty.
            if (State == StateValues.Loading)
            {
                string sampleWord;
                sampleWord = String.IsNullOrEmpty(wordsRow.Replacement) ? wordsRow.Word : wordsRow.Replacement;

                if (!string.IsNullOrEmpty(fieldName))
                {
                    StringFormattedField stringFormattedSubField;
                    FieldFormatMapper.EnsureStringFormattedFieldExistance(fieldName, "", sampleWord, out stringFormattedSubField, wordsRow);

                    wordsRow.StringFormattedField = stringFormattedSubField;
                }
            }
        }

        /// <summary>
        /// Empties both row lists but leaves WordReplacements, Name and Saved as they are.
        /// </summary>
        public void Clear()
        {
            sortedValuesByDistinctCount.Clear();
            sortedValuesByWord.Clear();
        }

        /// <summary>
        /// Keeps the word list sorted by inserting at the BinarySearch position, or copies count
        /// and signature onto an existing row with the same word; the count-ordered list is not
        /// touched. Example: in [apple, pear], banana is not found, BinarySearch returns ~1, and
        /// banana is inserted at index 1.
        /// </summary>
        private void add(WordsRow wordsRow)
        {
            int found = sortedValuesByWord.BinarySearch(wordsRow, new WordsRowStringComparer());
            // Not found if less than zero
            if (found < 0)
            {
                sortedValuesByWord.Insert(~found, wordsRow);
            }
            else
            {
                WordsRow rowset = sortedValuesByWord[found];
                rowset.DistinctCount = wordsRow.DistinctCount;
                rowset.OriginalHashValue = wordsRow.OriginalHashValue;
            }
        }

        /// <summary>
        /// Rebuilds the count order from the word list, so it has to run after rows are added and
        /// before any use of row indices or the reader.
        /// </summary>
        public void SortAndRemoveDuplicates()
        {
            State = StateValues.Sorting;
            sortedValuesByWord.Sort(new WordsRowStringComparer());

            string lastWord = "";
            // Walking backwards after the sort, a row whose word equals the next row's word is
            // removed, so [a, b, b, c] keeps one b; List.Sort is not stable, so which of two equal
            // rows survives does not follow insertion order.
            for (int i = sortedValuesByWord.Count - 1; i >= 0; i--)
            {
                string word = sortedValuesByWord[i].Word;
                if (word == lastWord)
                {
                    sortedValuesByWord.RemoveAt(i);
                }
                lastWord = word;
            }

            // Copies references, not rows, so both lists keep sharing the same objects.
            sortedValuesByDistinctCount.Clear();
            for (int i = 0; i < sortedValuesByWord.Count; i++)
            {
                sortedValuesByDistinctCount.Add(sortedValuesByWord[i]);
            }
            sortedValuesByDistinctCount.Sort(new WordsRowDistinctCountComparer());

            State = StateValues.DoingSomethingElse;
        }

        /// <summary>
        /// When the file does not exist, the lists are still cleared and Name keeps its previous
        /// value.
        /// </summary>
        public void Load(string fileName)
        {
            State = StateValues.Loading;
            Clear();
            if (System.IO.File.Exists(fileName))
            {
                // State is Loading for the whole call, the only time Add fetches formatted fields
                // for new rows.
                DocumentWriter.A(this, fileName);
                SortAndRemoveDuplicates();
                // Name is the file name without its directory.
                Name = System.IO.Path.GetFileName(fileName);
                // Runs after sorting because it walks rows by index; every count is reset to 0
                // through SetData, which also copies each row into an existing ReplacementInfo.
                setDistinctCountToZero();
            }
            State = StateValues.DoingSomethingElse;
        }

        private void setDistinctCountToZero()
        {
            for (int recordIndex = 0; recordIndex < RecordCount; recordIndex++)
            {
                SetData(0, recordIndex, (int)EditNames.DistinctCount);
            }
        }

        /// <summary>
        /// Within each group, keeps only the longest word of each originating signature and
        /// ungroups the rest by setting GroupId to -1 on the row and in ReplacementInfoDictionary,
        /// looked up by word; a group left with a single signature is ungrouped as well, and the
        /// surviving groups are then renumbered. Example: group 5 holds nyc with signature 20 and
        /// new york city and new york with signature 10; new york gets -1, and the group keeps two
        /// signatures, so it survives.
        /// </summary>
        public void RemoveDerivedWordsFromGroups()
        {
            List<WordsRow> rowsByGroupAndLength = new List<WordsRow>();
            // Sorts a copy of the list, but the rows themselves are shared, so GroupId changes
            // show up in both row lists.
            rowsByGroupAndLength.AddRange(sortedValuesByWord);
            rowsByGroupAndLength.Sort(new WordsRowGroupHashWordLengthComparer());

            // MaxValue marks a group or signature not yet seen, and a hash count of -1 keeps the
            // single-signature check from firing on the first row.
            int currentGroupId = int.MaxValue;
            int currentHashValue = int.MaxValue;

            int currentGroupCount = 0;
            int currentHashCount = -1;
            int groupStartingIndex = 0;



            for (int i = 0; i < rowsByGroupAndLength.Count; i++)
            {
                WordsVisualizator.WordsRow row = rowsByGroupAndLength[i];

                // If new group
                if (row.GroupId != currentGroupId)
                {
                    // check if only one rows from hash
                    if (currentHashCount == 1)
                    {
                        WordsVisualizator.WordsRow rowToNegate = rowsByGroupAndLength[groupStartingIndex];
                        rowToNegate.GroupId = -1;
                        wordReplacements.ReplacementInfoDictionary[rowToNegate.Word].GroupId = -1;
                    }
                    currentHashCount = 0;
                    currentHashValue = int.MaxValue;
                    groupStartingIndex = i;
                }

                // If new group or new originating signature
                if (row.GroupId != currentGroupId || row.OriginalHashValue != currentHashValue)
                {
                    // increment hashvalue count if new
                    if (row.OriginalHashValue != currentHashValue)
                    {
                        currentHashCount++;
                    }

                    currentGroupCount = 0;
                    // Rows with -1 sort after every non-negative group, so reaching one ends the
                    // scan; the check for the previous group has already run above.
                    if (row.GroupId == -1)
                    {
                        break;
                    }
                    else
                    {
                        currentGroupId = row.GroupId;
                        currentHashValue = row.OriginalHashValue;
                    }
                }
                currentGroupCount++;

                // The first row of each group-and-signature run is its longest word; every later
                // row in the run is ungrouped.
                if (currentGroupCount > 1)
                {
                    row.GroupId = -1;
                    wordReplacements.ReplacementInfoDictionary[row.Word].GroupId = -1;
                }
            }

            // Re-sorting moves the newly ungrouped rows to the end, which renumberGroups depends
            // on.
            rowsByGroupAndLength.Sort(new WordsRowGroupHashWordLengthComparer());
            renumberGroups(rowsByGroupAndLength);
        }

        /// <summary>
        /// Walks from the end, where the -1 rows sit followed by the lowest group ids, and gives
        /// the groups new ids 0, 1, 2 in ascending order of old id; rows with -1 keep it. Example:
        /// old groups 3, 7 and 12 become 0, 1 and 2.
        /// </summary>
        private void renumberGroups(List<WordsRow> wordRowsSortedByGroupHashAndWordLength)
        {
            int currentNewGroupId = -1;
            int currentOldGroupId = -1;
            for (int i = wordRowsSortedByGroupHashAndWordLength.Count - 1; i >= 0; i--)
            {
                WordsVisualizator.WordsRow row = wordRowsSortedByGroupHashAndWordLength[i];
                // A change of old id starts a new number; -1 rows never update currentOldGroupId,
                // so the first real group after them still counts as new.
                if (row.GroupId != currentOldGroupId)
                {
                    currentNewGroupId++;
                }

                if (row.GroupId != -1)
                {
                    currentOldGroupId = row.GroupId;
                    row.GroupId = currentNewGroupId;
                    wordReplacements.ReplacementInfoDictionary[row.Word].GroupId = currentNewGroupId;
                }
            }
        }

        /// <summary>
        /// Goes through SetData, so each word also gets an empty-string entry in
        /// ReplacementsDictionary and Saved becomes false.
        /// </summary>
        public void MarkAllForDeletion()
        {
            for (int i = 0; i < sortedValuesByDistinctCount.Count; i++)
            {
                SetData(true, i, (int)EditNames.ToDelete);
            }
        }

        /// <summary>
        /// Copies group, count, delete flag, signature and priority from every indexed row into
        /// ReplacementInfoDictionary and creates entries for words that have none, which the sync
        /// in SetData never does; ReplacementsDictionary is not touched.
        /// </summary>
        public void Resync()
        {
            for (int i = 0; i < sortedValuesByDistinctCount.Count; i++)
            {
                WordsRow wordRow = sortedValuesByDistinctCount[i];

                ReplacementInfo replacementInfo;

                if (!wordReplacements.ReplacementInfoDictionary.TryGetValue(wordRow.Word, out replacementInfo))
                {
                    replacementInfo = new ReplacementInfo(0,false);
                    wordReplacements.ReplacementInfoDictionary.Add(wordRow.Word, replacementInfo);
                }
                replacementInfo.GroupId = wordRow.GroupId;
                replacementInfo.DistinctCount = wordRow.DistinctCount;
                replacementInfo.ToDelete = wordRow.ToDelete;
                replacementInfo.OriginalHashValue = wordRow.OriginalHashValue;
                replacementInfo.ReplacementPriority = WordsRow.PriorityString2Int(wordRow.ReplacementPriority);
            }
        }

        /// <summary>
        /// Collects the formatted fields assigned to the rows, keyed by word or by field name
        /// </summary>
        public Dictionary<string, StringFormattedField> GetExistingColumns(bool useWordAsKey)
        {
            Dictionary<string, StringFormattedField> existingColumnsDictionary = new Dictionary<string, StringFormattedField>();
            for (int i = 0; i < RecordCount; i++)
            {
                WordsRow row = sortedValuesByDistinctCount[i];
                if (row.StringFormattedField != null)
                {
                    // Rows are read in count order and the first key wins, so when several words
                    // share one field and field names are the keys, the highest-count row supplies
                    // the entry.
                    string key = useWordAsKey ? row.Word : row.StringFormattedField.Name;
                    if (!existingColumnsDictionary.ContainsKey(key))
                    {
                        existingColumnsDictionary.Add(key, row.StringFormattedField);
                    }
                }
            }
            return existingColumnsDictionary;

        }

        /// <summary>
        /// Keys are matched against Word, so this pairs with GetExistingColumns(true); rows whose
        /// word has no entry keep their current field.
        /// </summary>
        public void RestoreExistingColumns(Dictionary<string, StringFormattedField> existingColumnsDictionary)
        {
            for (int i = 0; i < RecordCount; i++)
            {
                WordsRow wordsRow = sortedValuesByDistinctCount[i];
                string key = wordsRow.Word;
                StringFormattedField stringFormattedField;
                if (existingColumnsDictionary.TryGetValue(key, out stringFormattedField))
                {
                    wordsRow.StringFormattedField = stringFormattedField;
                }
            }
        }

        /// <summary>
        /// Reads by position in count order; colIndex is an EditNames value, an unknown index gives
        /// null, and NewField gives an empty string when the row has no formatted field.
        /// </summary>
        public object GetData(int rowIndex, int colIndex)
        {
            object data;
            WordsRow wordRow = sortedValuesByDistinctCount[rowIndex];

            switch ((EditNames)colIndex)
            {
                case EditNames.Word:
                    data = wordRow.Word;
                    break;
                case EditNames.Replacement:
                    data = wordRow.Replacement;
                    break;
                case EditNames.NewField:
                    data = wordRow.StringFormattedField != null ? wordRow.StringFormattedField.Name : "";
                    break;
                case EditNames.ToDelete:
                    data = wordRow.ToDelete;
                    break;
                case EditNames.DistinctCount:
                    data = Convert.ToInt32(wordRow.DistinctCount);
                    break;
                case EditNames.WordsCount:
                    data = Convert.ToInt32(wordRow.WordsCount);
                    break;
                case EditNames.ReplacementPriority:
                    data = wordRow.ReplacementPriority;
                    break;
                case EditNames.GroupId:
                    data = wordRow.GroupId;
                    break;
                case EditNames.OriginalHashValue:
                    data = wordRow.OriginalHashValue;
                    break;
                default:
                    data = null;
                    break;
            }
            return data;
        }

        /// <summary>
        /// Row indices at or past RecordCount are ignored. Only Replacement, DistinctCount,
        /// ToDelete and ReplacementPriority are written; other columns change nothing but still
        /// trigger the ReplacementInfo sync at the end.
        /// </summary>
        public void SetData(object obj, int rowIndex, int colIndex)
        {
            if (rowIndex < sortedValuesByDistinctCount.Count)
            {
                WordsRow wordRow = sortedValuesByDistinctCount[rowIndex];
                string replacement;
                switch ((EditNames)colIndex)
                {
                    case EditNames.Replacement:
                        // DBNull becomes empty text, which the next step stores as null.
                        replacement = (obj == DBNull.Value) ? "" : (string)obj;

                        // Legacy: Empty string should be just replacement not another separate column
                        if (replacement == "")
                            replacement = null;

                        wordRow.Replacement = replacement;

                        // While the row is marked for deletion, only the row's Replacement changes
                        // and the dictionary keeps the empty string that ToDelete put there.
                        if (!wordRow.ToDelete)
                        {
                            if (wordReplacements.ReplacementsDictionary.ContainsKey(wordRow.Word))
                            {
                                // Clearing the replacement removes an existing entry rather than
                                // storing null in it.
                                if (String.IsNullOrEmpty(replacement))
                                {
                                    wordReplacements.ReplacementsDictionary.Remove(wordRow.Word);
                                }
                                else
                                {
                                    wordReplacements.ReplacementsDictionary[wordRow.Word] = replacement;
                                }
                            }
                            else
                            {
                                wordReplacements.ReplacementsDictionary.Add(wordRow.Word, replacement);
                            }
                        }
                        Saved = false;
                        break;
                    case EditNames.DistinctCount:
                        // obj must be a boxed int; unboxing any other numeric type throws
                        // InvalidCastException.
                        wordRow.DistinctCount = (int)obj;
                        break;
                    case EditNames.ToDelete:
                        // DBNull is treated as not marked for deletion.
                        if (obj == DBNull.Value) obj = false;
                        wordRow.ToDelete = Convert.ToBoolean(obj);
                        // Marking stores an empty string for the word in ReplacementsDictionary;
                        // unmarking puts back the row's Replacement, which may be null.
                        if (wordRow.ToDelete)
                        {
                            if (wordReplacements.ReplacementsDictionary.ContainsKey(wordRow.Word))
                            {
                                wordReplacements.ReplacementsDictionary[wordRow.Word] = "";
                            }
                            else
                            {
                                wordReplacements.ReplacementsDictionary.Add(wordRow.Word, "");
                            }
                        }
                        else
                        {
                            if (wordReplacements.ReplacementsDictionary.ContainsKey(wordRow.Word))
                            {
                                wordReplacements.ReplacementsDictionary[wordRow.Word] = wordRow.Replacement;
                            }
                            else
                            {
                                wordReplacements.ReplacementsDictionary.Add(wordRow.Word, wordRow.Replacement);
                            }
                        }
                        Saved = false;
                        break;
                    case EditNames.ReplacementPriority:
                        // A string is stored without being checked against the priority names; an
                        // unknown name reads back as 0.
                        if (obj is string)
                        {
                            wordRow.ReplacementPriority = (string)obj;
                        }
                        else
                        {
                            // Legacy: Should not be getting ints, but got anyway, so keep this
                            wordRow.ReplacementPriority = WordsRow.PriorityInt2String((int)obj);
                        }
                        break;
                }

                // Must always update this to sync it with wordReplacements
                ReplacementInfo replacementInfo = null;
                // Only an existing entry is updated here; words without one are skipped, and
                // Resync is what creates them.
                if (wordReplacements.ReplacementInfoDictionary.TryGetValue(wordRow.Word, out replacementInfo))
                {
                    replacementInfo.GroupId = wordRow.GroupId;
                    replacementInfo.DistinctCount = wordRow.DistinctCount;
                    replacementInfo.ToDelete = wordRow.ToDelete;
                    replacementInfo.OriginalHashValue = wordRow.OriginalHashValue;
                    replacementInfo.ReplacementPriority = WordsRow.PriorityString2Int(wordRow.ReplacementPriority);
                }
            }
        }

        public int RecordCount
        {
            get { return sortedValuesByDistinctCount.Count; }
        }

        public int ColumnCount
        {
            // EditNames has nine members, so there are nine columns, and GetData and GetColumnName
            // each handle all nine.
            get { return Enum.GetValues(typeof(EditNames)).Length; }
        }

        public string GetColumnName(int colIndex)
        {
            string colName;
            switch ((EditNames)colIndex)
            {
                case EditNames.Word:
                    colName = "Word (lower case)";
                    break;
                case EditNames.Replacement:
                    colName = "Replacement";
                    break;
                case EditNames.NewField:
                    colName = "New Column";
                    break;
                case EditNames.ToDelete:
                    colName = "To Delete";
                    break;
                case EditNames.DistinctCount:
                    colName = "Count";
                    break;
                case EditNames.WordsCount:
                    colName = "Word count";
                    break;
                case EditNames.ReplacementPriority:
                    colName = "Priority";
                    break;
                case EditNames.GroupId:
                    colName = "Group";
                    break;
                case EditNames.OriginalHashValue:
                    colName = "Originating Signature";
                    break;
                default:
                    colName = "";
                    break;
            }
            // An index outside EditNames gets an empty title.
            return colName;
        }

        /// <summary>
        /// Reads columns by position: 0 word, 1 replacement, 2 field name, 3 delete flag, 4 count,
        /// 6 priority, 7 group and 8 signature; column 5 is skipped because WordsCount is derived
        /// from the word. Missing trailing columns give priority 0, group -1 and signature 0, while
        /// a DBNull group gives 0.
        /// </summary>
        public void AddMapperRow(DataRow dataRow, out bool rowCopied)
        {
            string replacement = (dataRow[1] == DBNull.Value) ? "" : (string)dataRow[1];
            string fieldName = (dataRow[2] == DBNull.Value) ? "" : (string)dataRow[2];
            // Unlike the reader overload, the word is kept exactly as given, without lowering or
            // trimming.
            string word = (dataRow[0] == DBNull.Value) ? "" : (string)dataRow[0];

            bool toDelete = (dataRow[3] == DBNull.Value) ? false : Convert.ToBoolean(dataRow[3]);
            int distinctCount = (dataRow[4] == DBNull.Value) ? 0 : Convert.ToInt32(dataRow[4]);

            int replacementPriority = 0;
            int groupId = -1;
            int originalHashValue = 0;
            // Priority may arrive as a name or an int; any other type, such as a double, leaves it
            // at 0.
            if (dataRow.Table.Columns.Count > 6)
            {
                object priorityValue = dataRow[6];
                if (priorityValue == DBNull.Value)
                {
                    replacementPriority = 0;
                }
                else if (priorityValue is string)
                {
                    replacementPriority = WordsRow.PriorityString2Int((string)priorityValue);
                }
                else if (priorityValue is int)
                {
                    replacementPriority = (int)priorityValue;
                }
            }

            if (dataRow.Table.Columns.Count > 7)
            {
                groupId = (dataRow[7] == DBNull.Value) ? 0 : Convert.ToInt32(dataRow[7]);
            }

            if (dataRow.Table.Columns.Count > 8)
            {
                originalHashValue = (dataRow[8] == DBNull.Value) ? 0 : Convert.ToInt32(dataRow[8]);
            }

            Add(word, replacement, fieldName, toDelete, distinctCount, replacementPriority, groupId, originalHashValue);
            rowCopied = true;
        }

        /// <summary>
        /// Uses the same column layout as the DataRow overload, but here the word is lowered and
        /// trimmed, a missing group column gives 0 rather than -1, the delete flag must be a boxed
        /// bool, and the priority goes through Convert.ToInt32, so it has to be numeric.
        /// </summary>
        public void AddMapperRow(IMapperDataSource iReader, out bool rowCopied)
        {
            string replacement = (iReader.Value(1) == DBNull.Value) ? "" : (string)iReader.Value(1);


            string fieldName = (iReader.Value(2) == DBNull.Value) ? "" : (string)iReader.Value(2);
            string word = (iReader.Value(0) == DBNull.Value) ? "" : ((string)iReader.Value(0)).ToLower().Trim();

            bool toDelete = (iReader.Value(3) == DBNull.Value) ? false : (bool)iReader.Value(3);
            int distinctCount = (iReader.Value(4) == DBNull.Value) ? 0 : Convert.ToInt32(iReader.Value(4));
            int replacementPriority = 0;
            int groupId = 0;
            int originalHashValue = 0;
            if (iReader.FieldCount > 7)
            {
                groupId = (iReader.Value(7) == DBNull.Value) ? 0 : Convert.ToInt32(iReader.Value(7));
            }

            if (iReader.FieldCount > 6)
            {
                replacementPriority = (iReader.Value(6) == DBNull.Value) ? 0 : Convert.ToInt32(iReader.Value(6));
            }

            if (iReader.FieldCount > 8)
            {
                originalHashValue = (iReader.Value(8) == DBNull.Value) ? 0 : Convert.ToInt32(iReader.Value(8));
                // A signature column that is present but 0 is replaced by the hash code of the
                // lowered word; when column 8 is absent, the signature stays 0.
                if (originalHashValue == 0 && word != null)
                {
                    originalHashValue = word.ToLower().GetHashCode();
                }
            }

            // The text NULL, after trimming, in the replacement or field name becomes a real null,
            // which Add treats like an empty value.
            if (replacement.Trim() == "NULL")
            {
                replacement = null;
            }
            if (fieldName.Trim() == "NULL")
            {
                fieldName = null;
            }
            if (word.Trim() == "NULL")
            {
                word = null;
            }

            Add(word, replacement, fieldName, toDelete, distinctCount, replacementPriority, groupId, originalHashValue);
            rowCopied = true;
        }

        public void ClearMapper()
        {
            Clear();
        }

        /// <summary>
        /// Cursor into the count-ordered rows for the reader methods; -1 means before the first
        /// row.
        /// </summary>
        int currentReaderIndex;

        public void ExecuteReader(string cmdText, bool toDetermineFields)
        {
            // Both arguments are ignored; the call only rewinds the cursor, so each query reads
            // every row from the start.
            currentReaderIndex = -1;
        }

        public void MarkFieldsForRead()
        {
        }

        public bool Read()
        {
            // Advances first, so the first call after ExecuteReader lands on row 0; the result is
            // false once the cursor reaches RecordCount.
            currentReaderIndex++;
            bool result = currentReaderIndex < RecordCount;
            return result;
        }

        public int FieldCount
        {
            // Counts the fields registered in the constructor, which describe the columns Value
            // serves.
            get { return Fields.RecordCount; }
        }

        /// <summary>
        /// The reader's columns are the two fields: the word, then its originating signature.
        /// </summary>
        public object Value(int columnIndex)
        {
            // Any index other than 0 returns the signature, taken from the row Read last moved to.
            return GetData(currentReaderIndex, columnIndex == 0 ? (int)EditNames.Word : (int)EditNames.OriginalHashValue);
        }

        public int DataSourceId
        {
            // Always 0; any value assigned is discarded.
            get { return 0; }
            set
            { }
        }

        public string GetDataSourceName(int dataSourceId)
        {
            // Returns the same name whatever id is passed.
            return "Words...";
        }

        private FieldCollection fields = new FieldCollection();

        public FieldCollection Fields
        {
            get { return fields; }
        }
    }
}
