/*
 * Counts gender codes in a column into four buckets (male, female, either sex and unknown) after
 * the base analyzer has seen each value. Values are compared in upper case against the codes
 * defined by Gender.
 */
using System;
using Matching;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ReguLazy;
using Analysis;

namespace cymetix.Data.Format
{
    public class GenderAnalyzer : ColumnAnalyzer
    {
        /// <summary>
        /// Created in the constructor and added to AnalyzedValues in the order Male, Female, Either
        /// Sex, Unknown.
        /// </summary>
        public readonly AnalyzedValue Male;
        public readonly AnalyzedValue Female;
        public readonly AnalyzedValue EitherSex;
        public readonly AnalyzedValue Unknown;

        public GenderAnalyzer(MatchField field, Analyzer analyzer, ColumnAnalyzer parentColumnAnalyzer)
            : base(field, analyzer, parentColumnAnalyzer)
        {
            this.Male = new AnalyzedValue(this, "Male");
            this.AnalyzedValues.Add(this.Male);
            this.Female = new AnalyzedValue(this, "Female");
            this.AnalyzedValues.Add(this.Female);
            this.EitherSex = new AnalyzedValue(this, "Either Sex");
            this.AnalyzedValues.Add(this.EitherSex);
            this.Unknown = new AnalyzedValue(this, "Unknown");
            this.AnalyzedValues.Add(this.Unknown);
        }
        public override void AnalyzeValue(object value)
        {
            // The base analysis runs before the gender bucket is counted.
            base.AnalyzeValue(value);
            // Null becomes empty and falls into Unknown. Uppercasing makes "m" count as Male and
            // "m & f" as Either Sex, while "?" or any other text counts as Unknown.
            string gender = (value == null ? "" : value.ToString());
            gender = gender.ToUpper();
            if (gender == Gender.Male)
            {
                this.Male.Count++;
            }
            else
            if (gender == Gender.Female)
            {
                this.Female.Count++;
            }
            else
            if (gender == Gender.MaleAndFemale || gender == Gender.FemaleAndMale)
            {
                this.EitherSex.Count++;
            }
            else
            {
                this.Unknown.Count++;
            }
        }
    }
}
