using System.Collections.Generic;
using System.IO;
using System.Text;

namespace App.Core
{
    /// <summary>
    /// An ordered list of text entries that can be written to one string or file and read back.
    /// Entries may also be used as key/value pairs: an entry at an even position is a key and the
    /// entry after it its value (the same layout PairTable.Serialize writes).
    /// </summary>
    public class KeyValueList
    {
        private const char Terminator = '\n';
        private const char Escape = '\\';

        private readonly List<string> entries = new List<string>();

        public KeyValueList()
        {
        }

        public int Count
        {
            get { return entries.Count; }
        }

        public string this[int index]
        {
            get { return entries[index]; }
        }

        public void AddEntry(string entry)
        {
            entries.Add(entry == null ? string.Empty : entry);
        }

        /// <summary>
        /// The value stored after the given key, or null when the key is absent.
        /// </summary>
        public string A(string key)
        {
            int index = IndexOfKey(key);
            return index < 0 ? null : entries[index + 1];
        }

        /// <summary>
        /// Replaces the value of the key, or appends the key and the value when it is absent.
        /// </summary>
        public void A(string key, string value)
        {
            int index = IndexOfKey(key);
            if (index < 0)
            {
                AddEntry(key);
                AddEntry(value);
            }
            else
            {
                entries[index + 1] = value == null ? string.Empty : value;
            }
        }

        private int IndexOfKey(string key)
        {
            for (int i = 0; i + 1 < entries.Count; i += 2)
            {
                if (entries[i] == key)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Each entry is written with backslash, carriage return and line feed escaped and ends
        /// with a line feed, so any text, the empty one included, reads back unchanged.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (string entry in entries)
            {
                foreach (char c in entry)
                {
                    if (c == Escape)
                    {
                        text.Append(Escape).Append(Escape);
                    }
                    else if (c == '\n')
                    {
                        text.Append(Escape).Append('n');
                    }
                    else if (c == '\r')
                    {
                        text.Append(Escape).Append('r');
                    }
                    else
                    {
                        text.Append(c);
                    }
                }
                text.Append(Terminator);
            }
            return text.ToString();
        }

        /// <summary>
        /// Replaces the entries with those read from text written by ToString. A last entry
        /// without its line feed is kept as well.
        /// </summary>
        public void LoadFromString(string text)
        {
            entries.Clear();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            StringBuilder entry = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == Escape && i + 1 < text.Length)
                {
                    i++;
                    char next = text[i];
                    entry.Append(next == 'n' ? '\n' : next == 'r' ? '\r' : next);
                }
                else if (c == Terminator)
                {
                    entries.Add(entry.ToString());
                    entry.Length = 0;
                }
                else if (c != '\r')
                {
                    entry.Append(c);
                }
            }
            if (entry.Length > 0)
            {
                entries.Add(entry.ToString());
            }
        }

        public void SaveToFile(string path)
        {
            File.WriteAllText(path, ToString(), Encoding.UTF8);
        }
    }
}
