/*
 * Runs SQL script files block by block, reporting each block to the shared logger and progress
 * reporter. CountScriptBlocks adds each file's block count to a running total, and
 * PerScriptInitialization later turns that total into the progress maximum. RunScript feeds each
 * line to the parser, which fills the single shared block. A complete, enabled block is then sent
 * through the one reused command. The connection and command survive between RunScript calls until
 * a call finishes the transaction or fails, so a sequence of scripts can share one transaction.
 */
using System.IO;
using System.Data.Common;
using System.Collections.Generic;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    //
    // This class will execute collections of files that contain SQL Script broken into lines with
    // a "GO" statement after a block of script.  It will insert a No-op before a block of script
    // that cannot run when it is a part of a transaction.
    //
    class SQLScriptExecutor
    {
        // Current connection.

        private DbConnection m_connection = null;
        /// <summary>
        /// Reused for every block; only its CommandText changes between executions.
        /// </summary>
        private DbCommand m_command = null;

        // Replacements.

        public string ConnectionString
        {
            get { return m_sConnection; }
            set { m_sConnection = value; }
        }
        public Dictionary<string, string> Replacements
        {
            get { return m_replacements; }
            set { m_replacements = value; }
        }

        // Execute a script

        public bool RunScript(string sScriptFile, bool bIsCreationScript, bool bStartTransaction, bool bFinishTransaction)
        {
            ProgressReporter reporter = ProgressReporter.Instance;
            Logger logger = Logger.Instance;

            bool bReturn = true;
            bool bDatabaseCreated = false;

            try
            {
                // Creation scripts always start without a transaction. The transactional
                // connection is opened later, once the script selects the database.
                if (!PerScriptInitialization(bIsCreationScript ? false : bStartTransaction))
                {
                    return false;
                }

                using (FileStream fs = File.OpenRead(sScriptFile))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string sLine;
                        while ((sLine = sr.ReadLine()) != null)
                        {
                            // Parse and enhance the next line.

                            m_parser.ParseLine(sLine, m_block);

                            // If this is a task to create the database, and the database does not exist, and we are about to create it...

                            if (bIsCreationScript && !bDatabaseCreated && m_block.HasSelectDatabase)
                            {
                                // ... then we are creating the database.

                                bDatabaseCreated = true;
                                // This branch runs at most once per call, at the first line that
                                // selects the database.
                                logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_CREATED);

                                // ... the creation script is transactional - destroy the temporary connection first.

                                CleanupConnection(false);
                                if (!PrepareConnection(bStartTransaction))
                                {
                                    return false;
                                }
                            }

                            // If a block is complete (ready to execute)...

                            if (m_block.Complete)
                            {
                                // Disabled blocks still report their message but advance progress
                                // by zero.
                                int nStepSize = m_block.Enabled ? 1 : 0;

                                if (!string.IsNullOrEmpty(m_block.MessageID))
                                {
                                    logger.Info(m_block.GetMessage());
                                    reporter.IncreaseProgressBy(nStepSize, m_block.GetMessage());
                                }
                                else
                                {
                                    reporter.IncreaseProgressBy(nStepSize, null);
                                }

                                if (!m_block.Enabled)
                                {
                                    // ... disabled block - ignore it,
                                    m_block.Reset();
                                    // Resetting before continuing makes the next line start a new
                                    // block instead of extending the disabled one.
                                    continue;
                                }

                                // ... execute the block.

                                m_command.CommandText = m_block.ToString();
                                // The block's first and last script line numbers are passed along
                                // with the command text.
                                bReturn = SqlServerHelper.ExecuteDBCommand(m_command, m_block.StartLine, m_block.EndLine);
                                // The block is cleared before the result is checked, so it is
                                // empty on either path.
                                m_block.Reset();
                                if (!bReturn)
                                {
                                    // The not-created message is logged only when a creation
                                    // script fails before the database was selected.
                                    if (bIsCreationScript && !bDatabaseCreated)
                                    {
                                        logger.Verbose(new string('=', 80));
                                        logger.Verbose(LogStrings.IDS_DATABASE_SCHEMA_NOT_CREATED);
                                    }
                                    // Returning from inside try still runs finally, which cleans
                                    // up the connection because bReturn is false.
                                    return bReturn;
                                }
                            }
                        }

                        // Work on any remaining lines.

                        sr.Close();
                        fs.Close();

                        // Lines after the last block end form a final block, which is executed
                        // only when it has text. Progress still advances by one either way.
                        m_command.CommandText = m_block.ToString();
                        if (!string.IsNullOrEmpty(m_command.CommandText))
                        {
                            bReturn = SqlServerHelper.ExecuteDBCommand(m_command, m_block.StartLine, m_block.EndLine);
                        }

                        if (!string.IsNullOrEmpty(m_block.MessageID))
                        {
                            logger.Info(m_block.GetMessage());
                            reporter.IncreaseProgressBy(1, m_block.GetMessage());
                        }
                        else
                        {
                            reporter.IncreaseProgressBy(1, null);
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // A missing file or any other exception is logged, counted as one progress step
                // and turned into a false result, which makes finally clean up the connection.
                string sMessage = string.Format(BtStringResources.BtStrings.IDS_ERROR_MESSAGE, e.Message);
                logger.Error(sMessage);
                reporter.IncreaseProgressBy(1, sMessage);
                bReturn = false;
            }
            finally
            {
                // After a successful call with bFinishTransaction false, the connection stays open
                // for the next RunScript call. The success flag is passed as the commit argument.
                if (bFinishTransaction || !bReturn)
                {
                    CleanupConnection(bReturn);
                }
            }

            return bReturn;
        }

        /// <summary>
        /// Counts completed enabled blocks, plus one for leftover text after the last block end. It
        /// adds to m_scriptBlocks without clearing it, so totals from several files accumulate.
        /// Errors are swallowed and simply leave the count lower.
        /// </summary>
        public void CountScriptBlocks(string sScriptFile)
        {
            try
            {
                m_block.Reset();

                using (FileStream fs = File.OpenRead(sScriptFile))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        string sLine;
                        while ((sLine = sr.ReadLine()) != null)
                        {
                            m_parser.ParseLine(sLine, m_block);
                            if (m_block.Enabled && m_block.Complete)
                            {
                                m_scriptBlocks++;
                                m_block.Reset();
                            }
                        }

                        sr.Close();
                        fs.Close();

                        if (!string.IsNullOrEmpty(m_block.ToString()))
                        {
                            m_scriptBlocks++;
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                // Leaves the shared block empty for the next count or run.
                m_block.Reset();
            }
        }

        /// <summary>
        /// Clears the running total that CountScriptBlocks adds to.
        /// </summary>
        private void Reset()
        {
            m_scriptBlocks = 0;
        }

        // Each script must be accompanied by:
        //  1. A script parser
        //  2. A script block
        //  3. Variable replacements

        private Dictionary<string, string> m_replacements = new Dictionary<string, string>();
        private SQLScriptParser m_parser = new SQLScriptParser();
        private SQLScriptBlock m_block = new SQLScriptBlock();

        // Finally the connection string.

        private string m_sConnection = string.Empty;
        /// <summary>
        /// Running total of blocks across every file counted since construction or the last Reset.
        /// </summary>
        private int m_scriptBlocks = 0;

        private bool PerScriptInitialization(bool bTransactional)
        {
            // Sets the progress maximum from the counted script blocks,
            // with some headroom.

            ProgressReporter reporter = ProgressReporter.Instance;
            // Example: 50 counted blocks give a maximum of 60. The cast truncates, so 3 blocks
            // give 3.
            reporter.MaximumProgress = (int)(m_scriptBlocks * 1.2);

            m_block.Reset();
            // Copying the replacements on each run means a dictionary assigned after construction
            // applies to the next script.
            m_block.Replacements = m_replacements;
            m_parser.Reset();
            return PrepareConnection(bTransactional);
        }

        private bool PrepareConnection(bool bTransactional)
        {
            // An open connection is reused and bTransactional is ignored, so a transaction started
            // by an earlier call continues into this one.
            if (m_connection != null && m_command != null)
            {
                return true;
            }

            // The helper returns the command through the out parameter, and both the connection
            // and the command must be non-null for success.
            m_connection = SqlServerHelper.PrepareConnection(m_sConnection, bTransactional, out m_command);
            return (m_connection != null && m_command != null);
        }

        private void CleanupConnection(bool bCommit)
        {
            SqlServerHelper.CleanupConnection(m_connection, m_command, bCommit);
            // Nulling both fields is what lets the next PrepareConnection open a new connection.
            m_connection = null;
            m_command = null;
        }
    }
}
