using System.Collections.Generic;
using App.Core;
using App.Editors;

namespace App.Grid
{
    /// <summary>
    /// The registry of the field patterns a project knows (its MappingCollection, ProjectDocument
    /// Pages): it tells which patterns recognise a value, for the name and address parsers and the
    /// column filters, and passes its progress messages to whoever subscribed (AnalysisForm).
    /// </summary>
    public class PredefinedStringTypes
    {
        /// <summary>
        /// Receives a progress message.
        /// </summary>
        public delegate void FieldSettings(string message);

        private MappingCollection records;
        private FieldSettings messageHandler;

        public PredefinedStringTypes()
        {
        }

        public MappingCollection Records
        {
            get { return records; }
            set { records = value; }
        }

        /// <summary>
        /// Registers the pattern list built from this registry (ProjectDocument).
        /// </summary>
        public void Register(MappingCollection list)
        {
            Records = list;
        }

        public void A(FieldSettings handler)
        {
            messageHandler = handler;
        }

        public FieldSettings E()
        {
            return messageHandler;
        }

        /// <summary>
        /// Reloads the stored patterns and reads every pattern's word list, reporting each pattern
        /// by name. Without a registered list the registry builds its own.
        /// </summary>
        public void LoadAll()
        {
            if (records == null)
            {
                records = new MappingCollection(this);
            }
            else
            {
                records.LoadEntries();
            }
            for (int i = 0; i < records.RecordCount; i++)
            {
                FieldItem item = records[i];
                if (messageHandler != null)
                {
                    messageHandler(((FilterBase)item).Pattern);
                }
                item.LoadWords();
            }
        }

        /// <summary>
        /// The names of the patterns that recognise the text, in list order; empty when none does
        /// or no list is registered.
        /// </summary>
        public List<string> KeysFor(string text)
        {
            List<string> keys = new List<string>();
            if (records != null)
            {
                for (int i = 0; i < records.RecordCount; i++)
                {
                    FieldItem item = records[i];
                    if (item.Matches(text))
                    {
                        keys.Add(((FilterBase)item).Pattern);
                    }
                }
            }
            return keys;
        }

        /// <summary>
        /// One enabled filter per pattern that recognises the text (a column name for
        /// MappingCollection.CollectMatches, a value for ExistenceFilter.Matches). Never null.
        /// </summary>
        public List<ExistenceFilter> FindEntries(string text)
        {
            List<ExistenceFilter> entries = new List<ExistenceFilter>();
            foreach (string key in KeysFor(text))
            {
                entries.Add(new ExistenceFilter(key, this, true));
            }
            return entries;
        }

        public List<ExistenceFilter> a(string text)
        {
            return FindEntries(text);
        }
    }
}
