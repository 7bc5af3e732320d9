using Matching;

namespace cymetix.Data.Format
{
    /// <summary>
    /// Reads one cell of a formatter by column name. A name ending in "_original" stands for the
    /// input column of that name as it came from the cleaner, before formatting.
    /// </summary>
    public static class InputValueHelper
    {
        public const string OriginalSuffix = "_original";

        /// <summary>
        /// The value of the named column in the given row: an output column of the formatter
        /// first, then an input column of the cleaned data. Null when neither has the name.
        /// </summary>
        public static object A(DataFormatter formatter, int rowIndex, string columnName)
        {
            object value = null;
            int outputIndex = formatter.OutputFieldsList.GetIndexFromName(columnName);
            if (outputIndex >= 0)
            {
                value = formatter.GetData(rowIndex, outputIndex);
            }
            else
            {
                string inputName = columnName;
                if (inputName.EndsWith(OriginalSuffix))
                {
                    inputName = inputName.Substring(0, inputName.Length - OriginalSuffix.Length);
                }
                int inputIndex = findColumn(formatter.InputData, inputName);
                if (inputIndex >= 0)
                {
                    value = formatter.InputData.GetData(rowIndex, inputIndex);
                }
            }
            return value;
        }

        /// <summary>
        /// The first column of data with the given name; -1 when there is none (MatchingFinder too).
        /// </summary>
        internal static int findColumn(ITableData data, string name)
        {
            int index = -1;
            if (data != null)
            {
                for (int i = 0; i < data.ColumnCount; i++)
                {
                    if (data.GetColumnName(i) == name)
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }
    }
}
