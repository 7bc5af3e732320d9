/*
 * MySQL script runner. ParseStatements regroups the lines from SplitScript into statements,
 * closing one at each delimiter line. The schema and seed steps each send a single resource script
 * through ExecuteSql without splitting it.
 */
using System;
using System.Data.Common;
using System.Runtime;
using Matching;

namespace App.Index
{
    class SqlScriptRunner : ScriptRunnerBase
    {
        public SqlScriptRunner(DbProvider aV)
            : base(aV)
        {
        }

        /// <summary>
        /// Always reports ready; nothing is checked.
        /// </summary>
        public override bool IsReady()
        {
            return true;
        }

        protected override void ParseStatements()
        {
            this.Statements().Clear();
            System.Text.StringBuilder stb = new System.Text.StringBuilder();
            for (int c = 0; c < this.statements.Length; c++)
            {
                string text2 = this.statements[c];
                // TrimEnd with an empty array trims trailing whitespace, and the line is
                // lowercased before it is compared with R.MySqlDelimiter.
                bool isDelimiter = text2.TrimEnd(new char[0]).ToLower() == R.MySqlDelimiter;
                // A delimiter line closes the current statement; the last line also closes it and,
                // unless it is a delimiter, is appended first.
                if (isDelimiter || c == (this.statements.Length - 1))
                {
                    if (!isDelimiter)
                    {
                        stb.AppendLine(text2);
                    }
                    string item = stb.ToString();
                    // Example: lines A, B, a delimiter line, then C give two statements, "A" and
                    // "B" joined by newlines, then "C". Blank statements are dropped.
                    if (!this.IsBlank(item))
                    {
                        this.Statements().Add(item);
                    }
                    stb = new System.Text.StringBuilder();
                }
                else
                {
                    stb.AppendLine(text2);
                }
            }
        }

        public override void CreateSchema()
        {
            this.ExecuteSql(R.MySql_CreateTable);
        }

        public override void UpdateSchema()
        {
            this.ExecuteSql(R.MySql_CreateIndex);
        }

        public override void SeedData()
        {
            this.ExecuteSql(R.MySql_CeateViews);
        }        
    }
}
