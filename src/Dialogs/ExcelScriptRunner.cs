using System;
using App.Index;
using Matching;

namespace Dialogs
{
    /// <summary>
    /// Script runner of a workbook export target. A workbook has no schema to create, so it is
    /// never ready for save-to-new; statements are the script's non-blank lines.
    /// </summary>
    public class ExcelScriptRunner : ScriptRunnerBase
    {
        public ExcelScriptRunner(DbProvider aV)
            : base(aV)
        {
        }

        public override bool IsReady()
        {
            return false;
        }

        protected override void ParseStatements()
        {
            this.Statements().Clear();
            for (int c = 0; c < this.statements.Length; c++)
            {
                if (!this.IsBlank(this.statements[c]))
                {
                    this.Statements().Add(this.statements[c].Trim());
                }
            }
        }
    }
}
