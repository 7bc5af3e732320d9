/*
 * Scores how closely two records agree, field by field, and counts how often record indices occur
 * in groups of matches. The two static Match methods compare value pairs and keep the best score
 * for each field in a MatchResult. Separately, Accumulate counts index hits in one of two layouts,
 * chosen once in the constructor: one counter per record, or a record-by-type table. Each newly
 * seen index is also appended to a compact list. GetSideCount, GetResult and the next reset then
 * touch only the records that were actually hit.
 */
using System;
using System.Collections.Generic;
using Matching;
using App.Core;
using App.Grid;
using Dialogs;
using SimMetrics.Net.Metric;

namespace Analysis
{
    /// <summary>
    /// 匹配算法
    /// </summary>
    class SimilarityScorer
    {
        /// <summary>
        /// 当字符串相似度计算出来后=1之后 哪个字段的权重更大 
        /// </summary>
        public const double PowerExponent = 3.5;

        private DuplicateFinder finder;

        //统计信息变量
        private int[] singleCounts;
        /// <summary>
        /// Single-column mode: singleIndices lists, in order of first hit, the distinct record
        /// indices counted in singleCounts, and singleCount is the length of that list.
        /// </summary>
        private int[] singleIndices;
        /// <summary>
        /// Multi-column mode: counts[record, type] holds hits per record and group type. Column
        /// type of indices lists the distinct records in first-hit order, and matchCounts[type] is
        /// that list's length.
        /// </summary>
        private int[,] counts;
        private int[,] indices;

        /// <summary>
        /// Fixed in the constructor. It decides which pair of arrays is allocated; the other pair
        /// stays null.
        /// </summary>
        private readonly bool isSingleColumn;
        private int singleCount = 0;
        private int[] matchCounts;
        private ScoreResult result = default(ScoreResult);

        public SimilarityScorer(DuplicateFinder wizard)
        {
            this.finder = wizard;
            int v = wizard.Pages.Rows.Count;
            // One slot per member of FieldValues.a. The enum values are used directly as column
            // indices, so they have to run from 0 to n-1.
            this.matchCounts = new int[Enum.GetNames(typeof(FieldValues.a)).Length];
            // Single-column mode is kept only when the summary's A() returns 0 and, as checked
            // below, no field's b() returns true.
            isSingleColumn = finder.Pages.GetSummaryValue().A() == 0;
            //检查是否是单列索引
            if (isSingleColumn)
            {
                //检查是否有模糊查询列
                //如果只是单列匹配可采用特殊处理
                for (int v1 = 0; v1 < finder.Pages.GetFields().Count; v1++)
                {
                    ScoredField item = finder.Pages.GetFields()[v1];
                    if (item.b())
                    {
                        isSingleColumn = false;
                        break;
                    }
                }
            }
            if (isSingleColumn)
            {
                // Both arrays are sized by the row count, so every record index in a group must be
                // below it, and the distinct list can never hold more entries than there are rows.
                this.singleCounts = new int[v];
                this.singleIndices = new int[v];
            }
            else
            {
                this.counts = new int[v, Enum.GetNames(typeof(FieldValues.a)).Length];
                this.indices = new int[v, Enum.GetNames(typeof(FieldValues.a)).Length];
            }
        }
        /// <summary>
        /// One shared instance serves every static Match call.
        /// </summary>
        private static JaroWinkler jaroWinkler = new JaroWinkler();
        /// <summary>
        /// 取得统计信息
        /// </summary>
        public int GetMatchCount(int index, FieldValues.a matchType)
        {
            // Single-column mode keeps one counter per record; otherwise the per-type table is read.
            if (isSingleColumn)
            {
                return this.singleCounts[index];
            }
            // Here index is a record index, not the position in the distinct list that GetResult
            // takes.
            return this.counts[index, (int)matchType];
        }
        /// <summary>
        /// 取得匹配成功的记录数
        /// </summary>
        public int GetSideCount(FieldValues.a matchType)
        {
            int count;
            if (isSingleColumn)
            {
                // In single-column mode matchType is ignored, because one distinct list serves all
                // types.
                count = singleCount;
            }
            else
            {
                count = matchCounts[(int)matchType];
            }
            return count;
        }

        /// <summary>
        /// index is a position in the distinct list, from 0 to GetSideCount(matchType)-1, and
        /// srcIndex returns the record index stored there. The counts read are that record's hits
        /// for types 0, 1 and 2. The shared struct is returned by value, so callers get a copy.
        /// </summary>
        public ScoreResult GetResult(int index, out int srcIndex, FieldValues.a matchType)
        {
            if (isSingleColumn)
            {
                srcIndex = this.singleIndices[index];
                result.Primary = singleCounts[srcIndex];
            }
            else
            {
                srcIndex = this.indices[index, (int)matchType];
                result.Primary = counts[srcIndex, 0];
                result.Secondary = counts[srcIndex, 1];
                result.Tertiary = counts[srcIndex, 2];
            }
            return result;
        }
        /// <summary>
        /// 看看是否包涵
        /// </summary>
        private bool Contains(FieldValues.a matchType, FieldValues.a[] types)
        {
            bool success = false;
            for (int c = 0; c < types.Length; c++)
            {
                if (matchType == types[c])
                {
                    success = true;
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// Replaces the previous tallies: each mode first clears only what its last run recorded,
        /// then counts the new groups.
        /// </summary>
        public void Accumulate(List<FieldValues> groups, FieldValues.a[] types)
        {
            if (isSingleColumn)
            {
                this.AccumulateSimple(groups);
                return;
            }
            this.AccumulateMultiple(groups, types);
        }

        private void AccumulateMultiple(List<FieldValues> groups, FieldValues.a[] types)
        {
            // Only the columns of the requested types are cleared, so tallies for other types from
            // earlier calls survive.
            ResetCounts(types);
            for (int group = 0, v = groups.Count; group < v; group++)
            {
                FieldValues item = groups[group];
                List<int> ls = item.ctz;
                int count = ls.Count;
                // Groups whose ctw type is not among the requested types are skipped entirely.
                if (!Contains(item.ctw, types)) continue;
                int matchIdx = (int)item.ctw;
                for (int group1 = 0; group1 < count; group1++)
                {
                    int sameTimes = ls[group1];
                    // Example: for one type, groups listing records [3,5] and [5,7] give counts
                    // 3→1, 5→2 and 7→1, matchCounts 3, and the list 3,5,7.
                    counts[sameTimes, matchIdx]++;
                    // Only the first hit on a record appends it to the type's list, so the list
                    // holds no duplicates.
                    if (counts[sameTimes, matchIdx] == 1)
                    {
                        matchCounts[matchIdx] += 1;
                        indices[matchCounts[matchIdx] - 1, matchIdx] = sameTimes;
                    }
                }
            }
        }

        /// <summary>
        /// 如果只是单列匹配可采用特殊方法
        /// </summary>
        public void AccumulateSimple(List<FieldValues> groups)
        {
            // ResetSimple walks the list using the old singleCount, so it has to run before
            // singleCount is zeroed.
            ResetSimple();
            int v = groups.Count;
            singleCount = 0;
            for (int group = 0; group < v; group++)
            {
                FieldValues item = groups[group];
                List<int> ls = item.ctz;
                int count = ls.Count;
                //保存成功的记录
                for (int i1 = 0; i1 < count; i1++)
                {
                    int sameTimes = ls[i1];

                    // Unlike the multi-column path, every group is counted whatever its type.
                    singleCounts[sameTimes]++;
                    //只要成功次数大于1说明这个位置的值已经有记录了，就不重新保存了
                    if (singleCounts[sameTimes] != 1) continue;
                    singleCount++;
                    singleIndices[singleCount - 1] = sameTimes;
                }
            }
        }

        private void ResetSimple()
        {
            // Clearing only the listed indices avoids a full pass over singleCounts, since every
            // entry not in the list is already 0.
            for (int v = 0; v < singleCount; v++)
            {
                this.singleCounts[singleIndices[v]] = 0;
            }
        }

        //清除之前统计的信息
        private void ResetCounts(FieldValues.a[] types)
        {
            for (int v = 0; v < Enum.GetNames(typeof(FieldValues.a)).Length; v++)
            {
                if (Contains((FieldValues.a)v, types))
                {
                    //保存了头域，所以必须全部清零
                    for (int matchIdx = 0; matchIdx < matchCounts[v]; matchIdx++)
                    {
                        // Zeroes only the records listed for this type; the list is then emptied.
                        int oldIdx = indices[matchIdx, v];
                        counts[oldIdx, v] = 0;
                    }
                    matchCounts[v] = 0;
                }
            }
        }

        #region match

        /// <summary>
        /// Builds a MatchResult for s against d. Plain fields, those with H() true and c() false,
        /// are compared with themselves. Then every summary field from A(i, true) is paired with
        /// every such field, and the same is done for A(i, false). Each pairing keeps the higher
        /// score for its field. If a plain field flags deletion, that loop stops and all column
        /// scores are set to 0 at the end.
        /// </summary>
        public static MatchResult Match(RecordBase s, RecordBase d, DuplicateFinder wizard)
        {
            MatchResult mr = new MatchResult(s, wizard.CheckAllFields());
            bool deleted = false;
            int i;
            for (i = 0; i < s.ColumnCount; i++)
            {
                ScoredField fields = wizard.Pages.GetFields()[i];
                if (!fields.H())
                {
                    continue;
                }
                if (!fields.c())
                {
                    deleted = Match(s, d, wizard, fields, fields, mr);
                    // Stops at the first deletion. The summary loops still run, but their scores
                    // are wiped below.
                    if (deleted) break;
                }
            }
            //普通匹配
            for (i = 0; i < s.Table.GetSummaryValue().a(); i++)
            {
                ScoredField fields = s.Table.GetSummaryValue().A(i, true);
                // A full cross product: with 3 such fields there are 9 comparisons, each taking
                // the source value of field i against the destination value of field c.
                for (int c = 0; c < s.Table.GetSummaryValue().a(); c++)
                {
                    ScoredField sd = s.Table.GetSummaryValue().A(c, true);
                    Match(s, d, wizard, fields, sd, mr);
                }
            }
            //模糊匹配
            for (i = 0; i < s.Table.GetSummaryValue().B(); i++)
            {
                ScoredField fields = s.Table.GetSummaryValue().A(i, false);
                for (int c = 0; c < s.Table.GetSummaryValue().B(); c++)
                {
                    ScoredField sd = s.Table.GetSummaryValue().A(c, false);
                    Match(s, d, wizard, fields, sd, mr);
                }
                // Checked after all pairings for field i, against its best score so far rather
                // than the result of any single comparison.
                if (fields.E() && mr.A(fields.a()) < fields.d())
                {
                    mr.A(true);
                }
            }

            if (deleted)
            {
                for (i = 0; i < s.ColumnCount; i++)
                {
                    mr.A(i, 0f);
                }
            }
            return mr;
        }


        /// <summary>
        /// Scores one value pair and stores the score in mr only if it beats the field's current
        /// score. It returns true when E() is set and the score falls below the field's d().
        /// </summary>
        private static bool Match(RecordBase s, RecordBase d, DuplicateFinder wizard, ScoredField fields, ScoredField sd, MatchResult mr)
        {
            bool isDeleted = false;
            float p;
            //获取数据
            string f = s[fields.a()].ToString().ToLower();
            string f1 = d[sd.a()].ToString().ToLower();
            MatchField.MatchAlgo type = fields.D();
            if (type == MatchField.MatchAlgo.Fuzzy)
            {
                // For Fuzzy, both values pass through TextHelper.A before scoring.
                f = TextHelper.A(f, fields.e());
                f1 = TextHelper.A(f1, fields.e());
            }
            //如果是数字型或浮点型，那么1.21==121==121.0，需要进行数学计算
            if (type == MatchField.MatchAlgo.Phonetic)
            {
                double math = 0;
                double math1, math2;
                // Numbers are compared by their ratio, folded so it is at most 1: 50 and 100 give
                // 0.5 either way round, two zeros give 1, a single zero gives 0, and an unparsable
                // side leaves 0. This branch skips the power curve.
                if (double.TryParse(f, out math1) && double.TryParse(f1, out math2))
                {
                    if (math2 != 0)
                    {
                        math = math1 / math2;
                    }
                    else if (math1 != 0)
                    {
                        math = math2 / math1;
                    }
                    else
                    {
                        math = 1;
                    }
                }
                if (math > 1)
                {
                    math = 1 / math;
                }
                p = (float)math;
            }
            else
            {
                double match;
                //若是常规匹配法，只能匹配和不匹配
                if (fields.b())
                {
                    // Equality counts only when both values are non-empty, so two empty values
                    // score 0.
                    if (f.Length > 0 && f1.Length > 0)
                    {
                        match = f == f1 ? 1 : 0;
                    }
                    else
                    {
                        match = 0;
                    }
                }
                else if (f.Length == 1 && f1.Length == 1)
                {
                    match = f == f1 ? 1 : 0;
                }
                else
                {
                    match = jaroWinkler.GetSimilarity(f, f1);

                    //产生同音词
                    if (fields.e())
                    {
                        // Variants from CharacterSets.C that are at least two characters long are
                        // each compared with the other side's original value, and the best of up
                        // to three scores wins.
                        string HomophoneS = CharacterSets.C(f);
                        string HomophoneD = CharacterSets.C(f1);

                        if (HomophoneS.Length >= 2)
                        {
                            match = Math.Max(match, jaroWinkler.GetSimilarity(HomophoneS, f1));
                        }

                        if (HomophoneD.Length >= 2)
                        {
                            match = Math.Max(match, jaroWinkler.GetSimilarity(f, HomophoneD));
                        }
                    }

                }

                // Scores of exactly 1 or 0 are unchanged, while partial scores shrink.
                p = (float)Math.Pow(match, PowerExponent);
            }
            //如果是删除记录则保存信息。
            if (fields.E() && p < fields.d())
            {
                isDeleted = true;
                mr.A(true);
            }
            // Keeps the maximum over all pairings for this field, so the order of comparisons does
            // not change the final score.
            if (mr.A(fields.a()) < p)
            {
                mr.A(fields.a(), p);
            }
            return isDeleted;
        }
        #endregion

        /// <summary>
        /// Per-record hit counts for three group types. GetValue maps FieldValues.a.A, .a and .B to
        /// Primary, Secondary and Tertiary, and any other member to 0.
        /// </summary>
        public struct ScoreResult
        {
            public int Primary;
            public int Secondary;
            public int Tertiary;
            public int Total;

            public int GetValue(FieldValues.a matchType)
            {
                int c;
                switch (matchType)
                {
                    case FieldValues.a.A:
                        c = Primary;
                        break;
                    case FieldValues.a.a:
                        c = Secondary;
                        break;
                    case FieldValues.a.B:
                        c = Tertiary;
                        break;
                    default:
                        c = 0;
                        break;
                }
                return c;
            }
        }
    }
}
