/*
 * Collects the SQL text of one block of a script, line by line, together with the block's line
 * range and state flags. Lines marked as no-op outside a procedure are turned into PRINT
 * statements, so they show as text instead of running as SQL. The caller's placeholder
 * replacements are applied to the SQL when ToString is called and to the resource message returned
 * by GetMessage. Reset lets one instance be reused for the next block.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Holds one block's SQL text and its line range. ToString changes the held text in place.
    /// </summary>
    class SQLScriptBlock
    {
        /// <summary>
        /// Wraps a commented line as a PRINT statement. The closing quote comes from
        /// cnsCommentPostfix.
        /// </summary>
        private readonly static string cnsCommentPrefix = "PRINT '";
        private readonly static string cnsCommentPostfix = "'";

        #region member variables

        /// <summary>
        /// Maps each placeholder to its value. Reset does not clear this map, so the same
        /// replacements carry over to later blocks.
        /// </summary>
        private Dictionary<string, string> m_replacements = new Dictionary<string, string>();

        private StringBuilder m_builder = new StringBuilder();
        private string m_sMessageID = string.Empty;

        private int m_startLine = 0;
        private int m_lineCount = 0;

        private bool m_bProcedure = false;
        private bool m_bComplete = false;
        private bool m_bEnabled = false;
        private bool m_bHasSelectDatabase = false;
        #endregion

        public SQLScriptBlock()
        {
        }

        #region properties

        public Dictionary<string,string> Replacements
        {
            get { return m_replacements; }
            set { m_replacements = value;  }
        }

        public string MessageID
        {
            get { return m_sMessageID;  }
            set { m_sMessageID=value; }
        }

        public int StartLine
        {
            get { return m_startLine; }
            set { m_startLine=value; }
        }

        /// <summary>
        /// Last script line in the block. For example, StartLine 10 with 3 counted lines gives 10 +
        /// 3 - 1 = 12.
        /// </summary>
        public int EndLine
        {
            get { return (m_startLine + m_lineCount - 1);  }
        }

        public int LineCount
        {
            get { return m_lineCount; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
        }

        public bool Complete
        {
            get { return m_bComplete; }
        }

        public bool Procedure
        {
            get { return m_bProcedure; }
            set { m_bProcedure = value; }
        }

        public bool HasSelectDatabase
        {
            get { return m_bHasSelectDatabase; }
            set { m_bHasSelectDatabase = value; }
        }

        #endregion

        #region interface methods

        /// <summary>
        /// StringBuilder.Replace changes m_builder itself, so the replacements stay in the stored
        /// text after this call. A null map leaves the text as it is.
        /// </summary>
        public override string ToString()
        {
            if (m_replacements != null)
            {
                foreach (KeyValuePair<string, string> pair in m_replacements)
                {
                    m_builder = m_builder.Replace(pair.Key, pair.Value);
                }
            }

            return m_builder.ToString();
        }

        /// <summary>
        /// The end line is counted in LineCount but is not added to the text.
        /// </summary>
        public void AddLine(string sLine, bool bNoOp, bool bIsEnd)
        {
            if (!bIsEnd)
            {
                // Inside a procedure, a no-op line is kept as SQL. Outside one, it becomes a PRINT
                // statement.
                if (!m_bProcedure && bNoOp)
                {
                    AddCommentedLine(sLine);
                }
                else
                {
                    m_builder.AppendLine(sLine);
                }
            }

            ++m_lineCount;

            // Once a line that is neither no-op nor the end line has been added, the block stays
            // enabled.
            m_bEnabled = m_bEnabled || (!bNoOp && !bIsEnd);
            // Complete tracks only the most recent call, so adding a line after the end line
            // clears it again.
            m_bComplete = bIsEnd;
        }

        /// <summary>
        /// Adds an empty line so the text stays in step with the script's line numbers.
        /// </summary>
        public void AddLine() //skip some lines
        {
            m_builder.AppendLine();
            ++m_lineCount;
        }

        /// <summary>
        /// Returns an empty string when there is no message ID or no resource string for it.
        /// Otherwise it returns the resource text with the same replacements applied.
        /// </summary>
        public string GetMessage()
        {
            if (string.IsNullOrEmpty(m_sMessageID))
            {
                return string.Empty;
            }

            //get message from resources
            string msg = Resources.ResourceManager.GetString(m_sMessageID, Resources.Culture);
            if (string.IsNullOrEmpty(msg))
            {
                return string.Empty;
            }

            StringBuilder info = new StringBuilder(msg);
            foreach (KeyValuePair<string, string> pair in m_replacements)
            {
                info = info.Replace(pair.Key, pair.Value);
            }

            return info.ToString();
        }

        /// <summary>
        /// Clears the text, line range and flags, but keeps the Replacements map.
        /// </summary>
        public void Reset()
        {
            m_builder.Remove(0, m_builder.Length);
            m_sMessageID = string.Empty;

            m_startLine = 0;
            m_lineCount = 0;

            m_bProcedure = false;
            m_bComplete = false;
            m_bEnabled = false;
            m_bHasSelectDatabase = false;
        }

        #endregion

        #region privateimplementation

        /// <summary>
        /// Doubles every single quote so the line stays one T-SQL string literal. For example, it's
        /// becomes it''s.
        /// </summary>
        private void AddCommentedLine(string sLine)
        {
            m_builder.Append(cnsCommentPrefix);
            m_builder.Append(sLine.Replace("'", "''"));
            m_builder.AppendLine(cnsCommentPostfix);
        }

        #endregion
    }
}
