/*
 * Profiles the formatted data of a data source column by column. The constructor creates one
 * ColumnAnalyzer for each top-level output field. Analyze resets every counter, then passes each
 * row's value for each column, as a string, to that column's analyzer. After the last row it calls
 * Summarize on every analyzer. Progress is reported through OnAnalyzerProgress, which may be left
 * null.
 */
namespace cymetix.Data.Format {
    using System;
    using System.Collections.Generic;
    using cymetix.Data;
    using Matching;
    using App.Core;


    public class Analyzer
    {
        #region Analysis support
        public readonly DataFormatter InputData;
        private readonly FieldFormatMappersList fieldFormatMappersList;
        private readonly DataSource dataSource;
        private int rowIndex;

        private readonly List<ColumnAnalyzer> ColumnAnalyzersList = new List<ColumnAnalyzer>();
        public readonly List<ColumnAnalyzer> OutputColumnAnalyzersList = new List<ColumnAnalyzer>();
        #endregion

        public enum FieldNames
        {
            Name,
        };

        public Analyzer(DataSource dataSource)
        {
            this.dataSource = dataSource;
            // Both the data and the field mappers come from the data source's formatted data.
            InputData = dataSource.getFormattedData();
            this.fieldFormatMappersList = dataSource.getFormattedData().FieldFormatMappersList;
            initialize();
        }

        public int RowIndex
        {
            get
            {
                return rowIndex;
            }
            private set
            {
                rowIndex = value;
            }
        }

        private void initialize()
        {
            // A column without an analyzer is simply left out, so ColumnAnalyzersList may hold
            // fewer entries than there are fields.
            var fieldList = InputData.GetOutputTopFields();
            for (int i = 0; i < fieldList.RecordCount; i++)
            {
                var field = fieldList.GetField(i);
                // we need to analyze only parent fields. skip all the children fields
                if (field is SubFormattedField)
                {
                    continue;
                }

                ColumnAnalyzer cA = CreateColumnAnalyzer(field, this, null);
                if (cA != null)
                {
                    this.ColumnAnalyzersList.Add(cA);
                }
            }
        }
        public delegate void OnAnalyzerProgressDelegate(string description, int progressPercent);

        public OnAnalyzerProgressDelegate OnAnalyzerProgress;
        /// <summary>
        /// The checks run in order, and the first match wins. A RegExField gets a RegexAnalyzer
        /// whatever its SpecType is, and the Gender spec type is tested before the ZipCodeField and
        /// AddressField types. Any field that matches nothing gets an OrdinaryFieldAnalyzer. The
        /// only null result is for a sub-field of an AddressField.
        /// </summary>
        public static ColumnAnalyzer CreateColumnAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
        {
            ColumnAnalyzer result = null;
            // avoid analyzing children fields that are actually parts of more complex fields; they are analyzed as a part of the parent analysis
            if (field is SubFormattedField)
            {
                SubFormattedField fld = field as SubFormattedField;
                if (fld.ParentField is AddressField)
                {
                    return null;
                }
            }

            if (field is RegExField)
            {
                result = new RegexAnalyzer(field, analyzer, parentColumnAnalyzer);
            } 
            else if (field.SpecType() == FieldFormatMapper.SpecTypes.Gender)
            {
                result = new GenderAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else if (field is ZipCodeField)
            {
                result = new ZipAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else if (field is AddressField)
            {
                result = new AddressAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else if (field.SpecType() == FieldFormatMapper.SpecTypes.Prefix)
            {
                result = new PrefixAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else if (field.SpecType() == FieldFormatMapper.SpecTypes.Suffix)
            {
                result = new SuffixAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else if (field.SpecType() == FieldFormatMapper.SpecTypes.FirstName)
            {
                result = new FirstNameAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            else
            {
                result = new OrdinaryFieldAnalyzer(field, analyzer, parentColumnAnalyzer);
            }
            return result;
        }

        private void resetCounters()
        {
            for (int i = 0; i < this.ColumnAnalyzersList.Count; i++)
            {
                ColumnAnalyzer cA = ColumnAnalyzersList[i];
                cA.ResetCounters();
            }
        }
        public void Analyze()
        {
            // Counters are cleared first, so running Analyze again does not add to the totals of
            // an earlier run.
            resetCounters();
            int lastProgressPercentage = 0;
            for (int i = 0; i < this.InputData.RecordCount; i++)
            {
                this.RowIndex = i;
                for (int j = 0; j < this.ColumnAnalyzersList.Count; j++)
                {
                    ColumnAnalyzer cA = ColumnAnalyzersList[j];
                    object dataValue = InputData.GetData(i, cA.InputColumnIndex);
                    string s = "";
                    // Null and DBNull both reach the analyzer as "", so AnalyzeValue never
                    // receives null from this loop.
                    if (dataValue == null || dataValue == DBNull.Value)
                    {
                    }
                    else
                    {
                        s = dataValue.ToString();
                    }
                    cA.AnalyzeValue(s);
                }

                // Integer percentage of rows done so far, reported only when it rises. For
                // example, with 200 rows, row 0 gives 0 and is not reported, row 2 gives 1, and
                // the last row gives 99. With 0 rows the loop body never runs, so there is no
                // division by zero.
                int p = (i * 100) / this.InputData.RecordCount;
                if (p > lastProgressPercentage)
                {
                    lastProgressPercentage = p;
                    if (OnAnalyzerProgress != null)
                    {
                        OnAnalyzerProgress(dataSource.GetProgressCaption(), lastProgressPercentage);
                    }
                }
            }            

            // Summaries run only after all rows are counted. The 100% report comes after them.
            for (int i = 0; i < this.ColumnAnalyzersList.Count; i++)
            {
                ColumnAnalyzer cA = ColumnAnalyzersList[i];
                cA.Summarize();
            }
            if (OnAnalyzerProgress != null)
            {
                OnAnalyzerProgress(dataSource.GetProgressCaption(), 100);
            }
        }
    }
}
