using System.Collections.Generic;
using SimMetrics.Net.Metric;
using cymetix.Data.Format;

namespace cymetix.Aids
{
    /// <summary>
    /// A pair of field names from two lists, found similar: I1 is the position in the first list,
    /// I2 in the second, and Distance is 1 minus their Jaro-Winkler similarity (0 for equal
    /// names, ignoring case).
    /// </summary>
    public class MatchResult
    {
        public readonly int I1;
        public readonly string I1Name;
        public readonly int I2;
        public readonly string I2Name;
        public readonly double Distance;

        public MatchResult(int i1, string i1Name, int i2, string i2Name, double distance)
        {
            this.I1 = i1;
            this.I1Name = i1Name;
            this.I2 = i2;
            this.I2Name = i2Name;
            this.Distance = distance;
        }
    }

    /// <summary>
    /// Pairs the field names of one source with those of another by name similarity.
    /// </summary>
    public static class MatchHelper
    {
        /// <summary>
        /// For each name of the second list, the most similar name of the first list, when their
        /// Jaro-Winkler similarity reaches FieldFormatMapper.SimilarityForNameTreshold. Ties keep
        /// the earlier name; names of the second list with no such partner give no pair.
        /// Example: ["Phone", "City"] and ["phone", "Zip"] give one pair (Phone, phone, 0).
        /// </summary>
        public static List<MatchResult> FindSimilarFields(List<string> firstNames, List<string> secondNames)
        {
            List<MatchResult> result = new List<MatchResult>();
            JaroWinkler metric = new JaroWinkler();
            for (int j = 0; j < secondNames.Count; j++)
            {
                string second = secondNames[j];
                if (string.IsNullOrEmpty(second))
                {
                    continue;
                }
                int best = -1;
                double bestSimilarity = 0;
                for (int i = 0; i < firstNames.Count; i++)
                {
                    string first = firstNames[i];
                    if (string.IsNullOrEmpty(first))
                    {
                        continue;
                    }
                    double similarity = metric.GetSimilarity(first.ToLower(), second.ToLower());
                    if (similarity > bestSimilarity)
                    {
                        bestSimilarity = similarity;
                        best = i;
                    }
                }
                if (best >= 0 && bestSimilarity >= FieldFormatMapper.SimilarityForNameTreshold)
                {
                    result.Add(new MatchResult(best, firstNames[best], j, second, 1.0 - bestSimilarity));
                }
            }
            return result;
        }
    }
}
