using System.Text.RegularExpressions;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Turns script lines into blocks. Line numbers keep counting across calls until Reset, so
    /// block start lines are positions within the whole file.
    /// </summary>
    class SQLScriptParser
    {
        // Parses lines of SQL script.

        private int m_lineNumber;

        // m_rgxNoOps is a set of standard SQL lines that are inappropriate for a dbcommand.
        private Regex m_rgxNoOps = cnDefaultNoOps;

        // m_rgxBlockEnd is an expression to locate the end of a script block.
        private Regex m_rgxBlockEnd = cnDefaultBlockEnd;

        // m_rgxProcedure is the CREATE PROC expression.
        private Regex m_rgxProcedure = cnDefaultCreateProc;

        // m_rgxUse is the default USE database expression.
        private Regex m_rgxUse = cnDefaultUse;

        /// <summary>
        /// Finds a RESOURCE: marker naming a message ID. Setting any of these expressions to null
        /// turns that check off instead of failing.
        /// </summary>
        private Regex m_rgxMessage = cnDefaultMessage;

        private static readonly string cnsMessage = "message";

        // "begin tran", "commit", error checks and "drop database"
        private static readonly Regex cnDefaultNoOps = new Regex
            (@"(^begin tran|\s+commit|^IF\s+\@\@ERROR\<\>0\s+|^drop database)", RegexOptions.IgnoreCase);

        // "GO" in isolation
        private static readonly Regex cnDefaultBlockEnd = new Regex(@"(^GO$)", RegexOptions.IgnoreCase);

        // a stored procedure
        private static readonly Regex cnDefaultCreateProc = new Regex("create proc", RegexOptions.IgnoreCase);

        // "use [$(dbname)]"
        private static readonly Regex cnDefaultUse = new Regex(@"^use\s+\[\s*\$\(dbname\)\s*\]", RegexOptions.IgnoreCase);

        // "RESOURCE:"
        private static readonly Regex cnDefaultMessage = new Regex("RESOURCE:\\s*(?<" + cnsMessage + ">IDS_\\w+)", RegexOptions.IgnoreCase);

        public Regex NoOpExpression
        {
            get { return m_rgxNoOps; }
            set { m_rgxNoOps = value; }
        }
        public Regex ProcedureExpression
        {
            get { return m_rgxProcedure; }
            set { m_rgxProcedure = value; }
        }
        public Regex EndExpression
        {
            get { return m_rgxBlockEnd; }
            set { m_rgxBlockEnd = value; }
        }
        public Regex UseExpression
        {
            get { return m_rgxUse; }
            set { m_rgxUse = value; }
        }
        public Regex MessageExpression
        {
            get { return m_rgxMessage; }
            set { m_rgxMessage = value; }
        }

        //
        // A line of script is processed here.
        // Returns false if the line is irrelevant, true otherwise.
        // Use SQLScriptBlock.Complete to determine when to execute
        // the current script.
        //
        public bool ParseLine(string sLine, SQLScriptBlock block)
        {
            m_lineNumber++;
            // A StartLine of zero means the block has no lines yet, so the first line after a
            // block reset, blank or not, becomes its start.
            if (block.StartLine == 0)
            {
                block.StartLine = m_lineNumber;
            }

            // Blank and whitespace-only lines still go to the block so its line count stays in
            // step with the file, but they are reported as irrelevant.
            if (string.IsNullOrEmpty(sLine))
            {
                block.AddLine();
                return false;
            }

            string sToParse = sLine.Trim();
            if (string.IsNullOrEmpty(sToParse))
            {
                block.AddLine();
                return false;
            }

            // Set from every non-blank line, so only the latest line decides this flag; a later
            // line without USE clears it again.
            block.HasSelectDatabase = ContainsUse(sToParse);

            string sMessage = GetMessageID(sToParse);
            // A line without a marker keeps the message ID already on the block, so the last
            // marker in a block wins.
            if (!string.IsNullOrEmpty(sMessage))
            {
                block.MessageID = sMessage;
            }

            Match match = m_rgxProcedure.Match(sToParse);
            if (match.Success)
            {
                block.Procedure = true;
            }

            bool bNoOpNecessary = NoOpIsNecessary(sToParse);
            match = m_rgxBlockEnd.Match(sToParse);
            // The trimmed line is passed on, so a "GO" with spaces around it still matches the
            // anchored block-end pattern.
            block.AddLine(sToParse, bNoOpNecessary, match.Success);
            return true;
        }

        public void Reset()
        {
            m_lineNumber = 0;
        }

        private bool NoOpIsNecessary(string sScript)
        {
            if (null == m_rgxNoOps)
            {
                return false;
            }

            Match match = m_rgxNoOps.Match(sScript);
            return match.Success;
        }
        private bool ContainsUse(string sScript)
        {
            if (null == m_rgxUse)
            {
                return false;
            }

            Match match = m_rgxUse.Match(sScript);
            return match.Success;
        }

        private string GetMessageID(string sScript)
        {
            if (null == m_rgxMessage)
            {
                return string.Empty;
            }

            Match match = m_rgxMessage.Match(sScript);
            if (!match.Success)
            {
                return string.Empty;
            }

            return match.Groups[cnsMessage].Value;
        }
    }
}
