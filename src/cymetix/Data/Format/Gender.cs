/*
 * Looks up a gender code for a first name, ignoring case. A static dictionary is filled on first
 * use from a table file in the shared data folder, keyed by the lowercased first name. Names not
 * in the table give "?".
 */
using System;
using System.Collections.Generic;
using System.Data;
using Analysis;
using System.IO;
using App.Editors;

namespace cymetix.Data.Format
{
    public class Gender
    {
        /// <summary>
        /// Shared by every caller; an empty dictionary means the table has not been loaded.
        /// </summary>
        private static Dictionary<string, string> genderDictionary = new Dictionary<string, string>();
        
        public static string Undefined
        {
            get
            {
                return "?";
            }
        }
        public static string Male
        {
            get
            {
                return "M";
            }
        }
        public static string MaleAndFemale
        {
            get
            {
                return "M & F";
            }
        }
        public static string Female
        {
            get
            {
                return "F";
            }
        }
        public static string FemaleAndMale
        {
            get
            {
                return "F & M";
            }
        }
        private static void loadDictionary()
        {
            DataTable table = new DataTable("Gender");
            TableLoader.LoadTable(table, Path.Combine(StoragePaths.GetSharedDataFolder(), "gender.archive"));
            for (int rowIndex = 0; rowIndex < table.Rows.Count; rowIndex++)
            {
                DataRow row = table.Rows[rowIndex];
                // The casts need both cells to hold strings; a DBNull cell throws
                // InvalidCastException.
                string firstName = ((string)row["FirstName"]).ToLower();
                string gender = (string)row["Gender"];
                string genderInDictionary;
                // For names that are equal after lowercasing, the first row wins: with rows "Ann"
                // then "ANN", only the first gender is kept.
                if (!genderDictionary.TryGetValue(firstName, out genderInDictionary))
                {
                    genderDictionary.Add(firstName, gender);
                }
            }
        }
        public static string Get(string name)
        {
            // If the table yields no rows, the dictionary stays empty and the load is attempted
            // again on every call.
            if (genderDictionary.Count == 0)
            {
                loadDictionary();
            }
            string result;
            // A null name throws when lowercased; other names are matched in lower case.
            if (!genderDictionary.TryGetValue(name.ToLower(), out result))
            {
                result = Gender.Undefined;
            }
            return result;
        }
    }
}
