/*
 * Keeps the word list for one string field. Words are lower-cased, listed once in insertion order
 * for display as a one-column table, and mapped to every WordsRow that added them. Saved turns
 * false on each change and true after a name change, and setting Name asks before discarding
 * unsaved edits, then loads the list from an .xml file in the private data folder named after it.
 * GetStringsAndPrioritiesList turns the rows into match candidates for StringFormattedField.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO; //for file.exists in the set name accesor
using static cymetix.Data.Format.WordsVisualizator;
using cymetix;

namespace cymetix.Data.Format
{
    public class StringListMapper : Matching.ITableData, Analysis.IMapper
    {
        private Matching.ProjectDocument project;
        private string name;
        /// <summary>
        /// stringList and stringDict hold the same keys: the list gives the row order and the
        /// dictionary gives the rows for each word.
        /// </summary>
        private List<string> stringList = new List<string>();
        private Dictionary<string, List<WordsRow>> stringDict = new Dictionary<string, List<WordsRow>>();
		private bool saved = true;

		public StringListMapper(Matching.ProjectDocument project)
        {
            this.project = project;
        }

		public static string Extension
		{
			get
			{
				return ".xml";
			}
		}

		public string this[int index]
        {
            get
            {
                return stringList[index];
            }
            set
            {
                stringList[index] = value;
            }
        }

		/// <summary>
		/// A duplicate word in any letter case is not listed again, and its row is added to the
		/// existing entry, so "Main" and "main" share one list row with two WordsRows.
		/// </summary>
		public void Add(string s,WordsRow wordsRow)
		{
            s = s.ToLower(); //all stored in the dictionary is lowercase
			if (!stringDict.ContainsKey(s))
			{
				stringList.Add(s);
                List<WordsRow> rows = new List<WordsRow>();
                rows.Add(wordsRow);
                stringDict.Add(s, rows);
			}
            else
            {
                stringDict[s].Add(wordsRow);
            }
			Saved = false;
		}

        /// <summary>
        /// Removes a word that is already on the stringListMapper.
        /// It removes also the words row
        /// </summary>
        /// <param name="s"></param>
        /// <param name="wordsRow"></param>
        public void Remove(string s, WordsRow wordsRow)
        {
            s = s.ToLower();
            if (stringDict.ContainsKey(s))
            {
                List<WordsRow> rows = stringDict[s];
                if (rows != null)
                {
                    int idx= rows.IndexOf(wordsRow);
                    if (idx >= 0)
                    {
                        rows.RemoveAt(idx);
                    }

                    // The word leaves the list and the dictionary only when its last row is
                    // removed; a row that is not found leaves the rows as they were but still
                    // marks the list unsaved.
                    if (rows.Count == 0)
                    {
                        stringList.Remove(s);
                        stringDict.Remove(s);
                    }

                    Saved = false;
                }
            }
        }

		public void Clear()
		{
			stringList.Clear();
			stringDict.Clear();
			Saved = false;
		}

        public List<StringsAndPriorities> GetStringsAndPrioritiesList(StringFormattedField stringFormattedField)
        {
            List<StringsAndPriorities> list = new List<StringsAndPriorities>();

            // Yields one candidate per WordsRow, so a word added by two rows appears twice, each
            // time with that row's replacement and priority.
            foreach (KeyValuePair<string, List<WordsRow>> pair in stringDict)
            {
                List<WordsRow> rows = pair.Value;
                for (int i = 0; i < rows.Count; i++)
                {
                    WordsRow row = pair.Value[i];
                    StringsAndPriorities strPriority = new StringsAndPriorities(row, stringFormattedField);
                    list.Add(strPriority);
                }
            }

            return list;
        }

        public Matching.ProjectDocument Project
        {
            get
            {
                return project;
            }
        }

		public bool Saved
		{
			get
			{
				return saved;
			}
			set
			{
				saved = value;
			}
		}

        public string Name
		{
			get
			{
				return name;
			}
			set
			{
                string fileName = Analysis.StoragePaths.GetPrivateDataFolder() + value + Extension;

				if (!Saved)
				{
                    // Answering No keeps the old name and its unsaved words.
                    if (DevExpress.XtraEditors.XtraMessageBox.Show("Data not saved, do you want to continue?", "Warning", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
				}
				
				// Setting the same name again neither clears nor reloads the words; a new name
				// clears them, loads the file if it exists, and marks the list saved either way.
				if(name != value)
				{
					name = value;
					Clear();
					if(File.Exists(fileName))
					{
                        ColumnMapping.DocumentWriter.OpenItem(this, fileName);
					}

					Saved = true;
				}
			}
		}



		public string FileName
		{
			get
			{
                return Analysis.StoragePaths.GetPrivateDataFolder() + Name + Extension;
			}
		}

		/// <summary>
		/// colIndex is not needed because there is a single column.
		/// </summary>
		public object GetData(int rowIndex, int colIndex)
		{
			return stringList[rowIndex];
		}

		public void SetData(object obj, int rowIndex, int colIndex)
		{
            // Renaming a word moves its rows to the new key; renaming onto a word already present merges into it.
            string newString = ((string)obj).ToLower();
            string oldString = stringList[rowIndex];

            // An edit that changes only the letter case lower-cases to the same key, so nothing
            // changes.
            if (newString == oldString)
            {
                return;
            }

            if (stringDict.ContainsKey(oldString))
            {
                List<WordsRow> rows = stringDict[oldString];
                stringDict.Remove(oldString);

                if (!stringDict.ContainsKey(newString))
                {
                    stringDict.Add(newString, rows);
                }
                else
                {
                    // Merging drops the old list row, so later rows shift up by one and the word
                    // appears once.
                    stringDict[newString].AddRange(rows);
                    stringList.RemoveAt(rowIndex);
                    Saved = false;
                    return;
                }
            }

			stringList[rowIndex] = newString;
            Saved = false;
		}

		public int RecordCount
		{
			get
			{
				return stringList.Count;
			}
		}

		public int ColumnCount
		{
			get
			{
				return 1;
			}
		}

		public string GetColumnName(int colIndex)
		{
			return "Value";
		}

#region Mapper rows
        /// <summary>
        /// Adds an empty word with no row; a second call only adds another null row to the same
        /// empty-word entry, so the list gains at most one row.
        /// </summary>
        public void AddMapperRow(System.Data.DataRow dataRow, out bool rowCopied)
        {
            Add("", null);
            rowCopied = false;
        }
        public void AddMapperRow(Matching.IMapperDataSource iReader, out bool rowCopied)
        {
            System.Data.DataRow dataRow = null;
            AddMapperRow(dataRow, out rowCopied);
        }


        public void ClearMapper()
        {
            Clear();
        }

        #endregion
    }
}
