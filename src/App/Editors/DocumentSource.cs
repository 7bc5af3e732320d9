using System.Collections.Generic;
using App.Index;
using cymetix.Data.Format;
using Matching;

namespace App.Editors
{
    /// <summary>
    /// The attribute list of a project for the attribute picker (PickerForm): one single-spec
    /// FieldFormatSet per field type of the master source (the matcher's output fields) and,
    /// when non-master sources are included, per further type found in the other sources. Each
    /// item is checked against the project's matcher, so IsValid tells whether it can be used.
    /// Columns: 0 the attribute, 1 the source it comes from.
    /// </summary>
    public class DocumentSource : ITableData
    {
        private readonly ProjectDocument document;
        private readonly List<FieldFormatSet> items = new List<FieldFormatSet>();
        private readonly List<string> origins = new List<string>();
        private bool includeNonMaster;

        public DocumentSource(ProjectDocument document)
        {
            this.document = document;
            Rebuild();
        }

        public void SetIncludeNonMaster(bool value)
        {
            includeNonMaster = value;
            Rebuild();
        }

        public FieldFormatSet GetItem(int index)
        {
            return items[index];
        }

        private void Rebuild()
        {
            items.Clear();
            origins.Clear();
            List<FieldFormatMapper.SpecTypes> seen = new List<FieldFormatMapper.SpecTypes>();
            FieldMatcher matcher = document.Host;
            DataSource master = document.FindSelectedSource();
            string masterTitle = master != null ? master.Title : null;
            for (int i = 0; i < matcher.LastRecordIndex(); i++)
            {
                MatchField field = matcher[i];
                if (field != null)
                {
                    AddType(field.SpecType(), masterTitle, seen);
                }
            }
            if (includeNonMaster)
            {
                foreach (DataSource source in document.SourcesExcludingSelected(null))
                {
                    FieldCollection fields = source.Data.OutputFieldsList;
                    for (int i = 0; i < fields.RecordCount; i++)
                    {
                        AddType(fields[i].SpecType(), source.Title, seen);
                    }
                }
            }
        }

        private void AddType(FieldFormatMapper.SpecTypes type, string origin, List<FieldFormatMapper.SpecTypes> seen)
        {
            if (seen.Contains(type))
            {
                return;
            }
            seen.Add(type);
            FieldFormatSet set = new FieldFormatSet();
            set.AddSpec(type, false, 0f);
            set.Validate(document.Host);
            items.Add(set);
            origins.Add(origin);
        }

        public object GetData(int row, int column)
        {
            object value = null;
            if (column == 0)
            {
                value = items[row].Describe();
            }
            else if (column == 1)
            {
                value = origins[row];
            }
            return value;
        }

        /// <summary>
        /// The list is read-only; attributes are chosen, not edited.
        /// </summary>
        public void SetData(object value, int row, int column)
        {
        }

        public int RecordCount
        {
            get { return items.Count; }
        }

        public int ColumnCount
        {
            get { return 2; }
        }

        public string GetColumnName(int column)
        {
            return column == 0 ? UiText.SpecColumnTitle() : UiText.SourceColumn();
        }
    }
}
