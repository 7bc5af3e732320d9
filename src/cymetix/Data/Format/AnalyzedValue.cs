/*
 * Holds a named counter that belongs to one ColumnAnalyzer. The analyzers raise Count directly,
 * for example once for each value that fits this category.
 */
namespace cymetix.Data.Format {
    public class AnalyzedValue {
        public readonly string Name;
        public readonly ColumnAnalyzer ColumnAnalyzer;
        private int count;

        public AnalyzedValue(ColumnAnalyzer columnAnalyzer, string name) {
            this.ColumnAnalyzer = columnAnalyzer;
            this.Name = name;
        }
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        public double Percentage
        {
            get
            {
                int a = 0;
                return a;
            }
        }
    }
}
