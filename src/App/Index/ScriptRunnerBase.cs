/*
 * Base class for running SQL scripts on a connection obtained from a DbProvider. SplitScript
 * breaks a script into lines, a subclass's ParseStatements groups those lines into the commands
 * list, and ExecuteAll sends each command through provider.a in order. ParseStatements reads what
 * SplitScript stored, so SplitScript has to run first. Open and Close report failure as false
 * instead of throwing, while ExecuteSql lets provider errors reach the caller.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using Matching;

namespace App.Index
{
    public abstract class ScriptRunnerBase
    {
        protected string[] statements;
        private List<string> commands = new List<string>();
        protected readonly DbProvider provider;
        protected readonly DbConnection connection;

        public abstract bool IsReady();

        protected abstract void ParseStatements();

        public ScriptRunnerBase(DbProvider aV)
        {
            this.provider = aV;
            if (this.provider != null)
            {
                // A null provider leaves connection null; Open then returns false because the
                // exception is caught.
                this.connection = aV.GetConnection();
            }
        }

        public List<string> Statements()
        {
            return this.commands;
        }

        public void SetStatements(List<string> snippetList)
        {
            this.commands = snippetList;
        }

        public void SplitScript(string sql)
        {
            // Splits on R.MySqlDelimiters and on the platform newline. StringSplitOptions.None
            // keeps empty pieces as empty lines.
            this.statements = sql.Split( new string[] {R.MySqlDelimiters, Environment.NewLine}, StringSplitOptions.None);
        }
	
        public bool Open()
        {
            bool done = false;
            try
            {
                connection.Open();
                done = true;
            }
            catch
            {}
            return done;
        }

        public bool Close()
        {
            bool done = false;
            try
            {
                connection.Close();
                done = true;
            }
            catch
            {
            }
            return done;
        }

        protected bool IsBlank(string text)
        {
            bool strIsBlank = true;
            if (text != null)
            {
                for (int c = 0; c < text.Length; c++)
                {
                    if (!char.IsWhiteSpace(text[c]))
                    {
                        strIsBlank = false;
                    }
                }
            }
            return strIsBlank;
        }

        public bool ExecuteSql(string sql)
        {
            bool done = false;
            // Whitespace-only text is not sent and returns false.
            if (!string.IsNullOrEmpty(sql.Trim()))
            {
                try
                {                   
                    this.provider.a(sql, this.connection);
                    done = true;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            return done;
        }

        public bool ExecuteAll()
        {
            bool done = true;
            // Stops at the first command that returns false, so a blank entry halts the run. An
            // empty list returns true.
            for (int c = 0; c < this.commands.Count; c++)
            {
                string s = this.commands[c];
                done &= this.ExecuteSql(s);
                if (!done)
                {
                    break;
                }
            }
            return done;
        }

        public virtual void CreateSchema()
        {
        }

        public virtual void UpdateSchema()
        {
        }

        public virtual void SeedData()
        {
        }    
    }
}
