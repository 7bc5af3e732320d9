/*
 * Base for a per-column analysis tree that mirrors formatted fields. Each analyzer registers with
 * its Analyzer on construction, and a formatted field gets one child analyzer per sub field. For
 * each row, AnalyzeValue first pulls every sub field's raw value from the Analyzer's input data at
 * its current row into SubValues. It then hands each value to the matching child, which can read
 * its siblings through the parent's SubValues. Subclasses can override AnalyzeValue and Summarize
 * and collect results in AnalyzedValues.
 */
using System;
using System.Collections.Generic;
using Matching;

namespace cymetix.Data.Format
{
    public abstract class ColumnAnalyzer
    {
        public readonly ColumnAnalyzer ParentColumnAnalyzer;
        public readonly Analyzer Analyzer;
        public readonly MatchField Field;

        public readonly int InputColumnIndex;

        /// <summary>
        /// Field initialisers run before this body, so SubValues and SubAnalyzedColumns already
        /// exist when children are added. InputColumnIndex is looked up by the field's name in the
        /// input data's output field list. Analyzer.CreateColumnAnalyzer may return null, and such
        /// a sub field gets no child and no SubValues key.
        /// </summary>
        public ColumnAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
        {
            this.Analyzer = analyzer;
            this.ParentColumnAnalyzer = parentColumnAnalyzer;
            this.Analyzer.OutputColumnAnalyzersList.Add(this);

            this.Field = field;
            this.InputColumnIndex = Analyzer.InputData.OutputFieldsList.GetIndexFromName(Field.Name);

            #region Creating SubFormatted fields analyzers
            if (field is FormattedField)
            {
                FormattedField collectiveField = field as FormattedField;
                for (int i = 0; i < collectiveField.Count; i++)
                {
                    ColumnAnalyzer columnAnalyzer = Analyzer.CreateColumnAnalyzer(collectiveField[i], this.Analyzer,
                        this);
                    if (columnAnalyzer != null)
                    {
                        this.SubAnalyzedColumns.Add(columnAnalyzer);
                        string name = removeSeparatorFromEndOfFieldName(collectiveField[i].Name);
                        // Each key starts as an empty string and is overwritten with the extracted
                        // value on every AnalyzeValue call.
                        this.SubValues.Add(name, "");
                    }
                }
            }
            #endregion
        }

        public readonly Dictionary<string, object> SubValues = new Dictionary<string, object> ();
        public readonly List<AnalyzedValue> AnalyzedValues = new List<AnalyzedValue>();
        public readonly List<ColumnAnalyzer> SubAnalyzedColumns = new List<ColumnAnalyzer>();

        public AnalyzedValue this[int index]
        {
            get
            {
                return AnalyzedValues[index];
            }
        }
        /// <summary>
        /// Sub formatted fields are qualified by their parent's source field name: parent "Address"
        /// with sub field "Zip" gives "Address.Zip".
        /// </summary>
        public string Name
        {
            get
            {
                string name;
                if (Field is SubFormattedField)
                {
                    SubFormattedField field = Field as SubFormattedField;
                    name = field.ParentField.SourceFieldName + "." + field.Name;
                }
                else
                {
                    name = Field.Name;
                }
                return name;
            }
        }
        public int Count
        {
            get
            {
                return AnalyzedValues.Count;
            }
        }

        /// <summary>
        /// Keys are stored without the separator, so the lookup strips it the same way. With no
        /// parent the result is null, and a key the parent lacks throws from the dictionary
        /// indexer.
        /// </summary>
        protected object getParentsSubValue(string fieldName)
        {
            fieldName = removeSeparatorFromEndOfFieldName(fieldName);
            object value = null;
            if (ParentColumnAnalyzer != null)
            {
                value = ParentColumnAnalyzer.SubValues[fieldName];
            }
            return value;
        }

        /// <summary>
        /// Null, including the no-parent case, reads as false; any other value has to be a boxed
        /// bool for the cast to succeed.
        /// </summary>
        protected bool getParentsBooleanSubValue(string fieldName)
        {
            bool test = false;
            object obj = getParentsSubValue(fieldName);

            if (obj != null)
            {
                test = (bool)obj;
            }
            return test;
        }

        /// <summary>
        /// Finds the formatted field that owns the sub fields: the parent for a sub formatted
        /// field, or the field itself for a formatted one. It looks up the sub field by name and
        /// reads the input data at the Analyzer's current row and the column given by that sub
        /// field's Level(). Any other kind of field yields null.
        /// </summary>
        protected object getExtractedValue(string fieldName)
        {
            object value = null;
            FormattedField collectiveField = null;
            CommonField field = null;

            if (Field is SubFormattedField)
            {
                collectiveField = (Field as SubFormattedField).ParentField;
            }
            else if (Field is FormattedField)
            {
                collectiveField = Field as FormattedField;
            }

            if (collectiveField != null)
            {
                field = collectiveField[fieldName];
            }

            if (field != null)
            {
                value = Analyzer.InputData.GetData(Analyzer.RowIndex, field.Level());
            }

            return value;
        }

        /// <summary>
        /// Only names ending in an underscore change, and then every underscore is removed, not
        /// only the last one: "first_name_" becomes "firstname", while "first_name" comes back as
        /// is.
        /// </summary>
        private string removeSeparatorFromEndOfFieldName(string fieldName)
        {
            string name = fieldName;

            if (fieldName.EndsWith("_"))
            {
                name = name.Replace("_", "");
            }
            return name;
        }

        /// <summary>
        /// Works in two passes so that every sub value of the row is stored before any child
        /// analyzes. A child reading a sibling through getParentsSubValue therefore sees the same
        /// row's value and not the previous row's.
        /// </summary>
        public virtual void AnalyzeValue(object value)
        {
            // Extract Subvalues
            for (int i = 0; i < SubAnalyzedColumns.Count; i++)
            {
                ColumnAnalyzer columnAnalyzer = SubAnalyzedColumns[i];
                string subFieldName = columnAnalyzer.Field.Name;

                object subValue = getExtractedValue(subFieldName);
                subFieldName = removeSeparatorFromEndOfFieldName(subFieldName);
                SubValues[subFieldName] = subValue;
            }

            // Analyze Subvalues
            for (int i = 0; i < SubAnalyzedColumns.Count; i++)
            {
                ColumnAnalyzer columnAnalyzer = SubAnalyzedColumns[i];
                string subFieldName = removeSeparatorFromEndOfFieldName(columnAnalyzer.Field.Name);
                object subValue = SubValues[subFieldName];
                columnAnalyzer.AnalyzeValue(subValue);
            }
        }
        public virtual void Summarize()
        {
        }

        /// <summary>
        /// Zeroes each AnalyzedValue's Count but keeps the entries themselves.
        /// </summary>
        public void ResetCounters()
        {
            for (int i = 0; i < AnalyzedValues.Count; i++)
            {
                AnalyzedValues[i].Count = 0;
            }
        }
    }
}
