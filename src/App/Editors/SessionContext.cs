using System.Collections.Generic;
using Matching;

namespace App.Editors
{
    /// <summary>
    /// The match-key sets of one analysis run (AnalysisForm.RunAnalysis, PickerForm): read from
    /// the matcher's match definitions, extended or trimmed by the user, checked, and then applied
    /// to the matcher by SpecGridModel.Populate.
    /// </summary>
    public class SessionContext
    {
        /// <summary>
        /// The analysis method; AnalysisForm casts its radio group index to it, so the order is
        /// the order of the radio items.
        /// </summary>
        public enum ViewMode
        {
            Match,
            Duplicate,
            Empty
        }

        protected List<FieldFormatSet> items = new List<FieldFormatSet>();
        private List<bool> deleted = new List<bool>();
        private ViewMode mode;

        public virtual FieldFormatSet this[int index]
        {
            get { return items[index]; }
        }

        public int Count()
        {
            return items.Count;
        }

        /// <summary>
        /// Items marked for deletion still count until B removes them.
        /// </summary>
        public int GetCount()
        {
            return Count();
        }

        public void Add(FieldFormatSet item)
        {
            items.Add(item);
            deleted.Add(false);
        }

        public void MarkForDeletion(int index)
        {
            if (index >= 0 && index < deleted.Count)
            {
                deleted[index] = true;
            }
        }

        public void A(ViewMode value)
        {
            mode = value;
        }

        /// <summary>
        /// Replaces the sets with one set per match definition of the matcher: a definition's set
        /// holds the spec type of each field it uses, fuzzy with the field's score when the field
        /// is matched fuzzily. In Empty mode the list starts empty instead.
        /// </summary>
        public void A(FieldMatcher matcher)
        {
            items.Clear();
            deleted.Clear();
            if (mode == ViewMode.Empty)
            {
                return;
            }
            // The number of match definitions: the record count of the first output field.
            int definitions = matcher[0] != null ? matcher[0].RecordCount() : 0;
            for (int d = 0; d < definitions; d++)
            {
                FieldFormatSet set = new FieldFormatSet();
                for (int i = 0; i < matcher.LastRecordIndex(); i++)
                {
                    MatchField field = matcher[i];
                    if (field == null)
                    {
                        continue;
                    }
                    // The field is put back on its own definition after reading this one.
                    int current = field.CurrentIndex();
                    field.MoveToIndex(d);
                    if (field.IsCurrentActive())
                    {
                        // Scores are kept on the 0–100 scale, AddSpec takes 0–1.
                        set.AddSpec(field.SpecType(), true, field.Score() / 100f);
                    }
                    else if (field.IsCurrentMarked())
                    {
                        set.AddSpec(field.SpecType(), false, 0f);
                    }
                    field.MoveToIndex(current);
                }
                if (set.SpecCount() > 0)
                {
                    Add(set);
                }
            }
        }

        /// <summary>
        /// Removes the sets marked for deletion, then checks the rest: true when at least one set
        /// is left and every set's spec types are all among the matcher's output fields.
        /// </summary>
        public bool B(FieldMatcher matcher)
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (deleted[i])
                {
                    items.RemoveAt(i);
                    deleted.RemoveAt(i);
                }
            }
            bool valid = items.Count > 0;
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Apply(matcher);
                if (!items[i].Validate(matcher))
                {
                    valid = false;
                }
            }
            return valid;
        }
    }
}
