/*
 * Caches a static, case-insensitive map from first names to the name each is a form of, loaded
 * from the CommonNames archive in the shared data folder on first use. Get returns the mapped
 * name, or an empty string when the name has no entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Analysis;
using App.Editors;

namespace cymetix.Data.Format
{
    internal class CommonNames
    {
        public CommonNames()
        {
        }

        public static Dictionary<string, string> CommonNamesDictionary
            = new Dictionary<string, string>();

        public static void LoadDictionary()
        {
            // Loading only happens while the dictionary is empty, so later calls reuse the cached
            // entries.
            if (CommonNamesDictionary.Count == 0)
            {
                DataTable table = new DataTable("CommonNames");
                TableLoader.LoadTable(table, Path.Combine(StoragePaths.GetSharedDataFolder(), "CommonNames.archive"));

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    DataRow row = table.Rows[i];
                    // Rows missing either column are skipped. Keys are lowercased, and the first
                    // row for a name wins over later duplicates.
                    if (row["Form Of"] != DBNull.Value && row["FirstName"] != DBNull.Value)
                    {
                        string name = ((string)row["FirstName"]).ToLower();
                        string formOf = (string)row["Form Of"];
                        string temp;
                        if (!CommonNamesDictionary.TryGetValue(name, out temp))
                        {
                            CommonNamesDictionary.Add(name, formOf);
                        }
                    }
                }
            }
        }

        public static string Get(string name)
        {
            if (CommonNamesDictionary.Count == 0)
            {
                LoadDictionary();
            }

            string nickName;
            // The argument is lowercased to match the stored keys, so "BOB" and "bob" hit the same
            // entry.
            if (!CommonNamesDictionary.TryGetValue(name.ToLower(), out nickName))
            {
                nickName = "";
            }
            return nickName;
        }
    }
}
