using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using Maestro.Library.Scripting;
using Maestro.Application.ActionControl;
using System.Threading;
using Maestro.Library.Networking;
using MSG = Seagull.Framework.MessageHandling;
using Maestro.Library.Application;

namespace Maestro.Application.PrintScripts
{
    /// <summary>
    /// Executes a series of print scripts and retains the output.
    /// </summary>
    class PrintScriptSender
    {
        /// <summary>
        /// Wraps a print script with required information before the print script is processed.
        /// </summary>
        private class PrintScriptTicket
        {
            // computer name is separate from script output so that print script results may be returned without ambiguity.

            private string _computerName;
            private XScript _printScript;
            private object _scriptTag;
            internal StringDictionary _scriptOutput;

            /// <summary>
            /// scriptOutput may be null; the callback treats null as a request for no output
            /// values.
            /// </summary>
            internal PrintScriptTicket(string computerName, XScript printScript, object scriptTag, StringDictionary scriptOutput)
            {
                _computerName = computerName;
                _printScript = printScript;
                _scriptTag = scriptTag;
                _scriptOutput = scriptOutput;
            }

            internal string ComputerName
            {
                get
                {
                    return _computerName;
                }
            }

            internal XScript PrintScript
            {
                get
                {
                    return _printScript;
                }
            }

            internal object ScriptTag
            {
                get
                {
                    return _scriptTag;
                }
            }

            internal StringDictionary ScriptOutput
            {
                get
                {
                    return _scriptOutput;
                }
            }
        }

        /// <summary>
        /// This is only updated through Interlocked, because completion callbacks can run
        /// concurrently.
        /// </summary>
        private int _nScriptsCompleted = 0;                         // total number of scripts completed whether in success or failure
        private List<PrintScriptTicket> _printScripts = new List<PrintScriptTicket>(); // all scripts loaded
        private List<PrintScriptResult> _printScriptResults = new List<PrintScriptResult>(); // results of individual completed scripts

        #region Public instance interface

        /// <summary>
        /// Constructor
        /// </summary>
        internal PrintScriptSender()
        {
        }

        /// <summary>
        /// Adds a script to the sender.
        /// </summary>
        /// <param name="computerName">Computer for the script to run on.</param>
        /// <param name="script">Script to run.</param>
        /// <param name="scriptTag">Script tag.</param>
        internal void AddScript(string computerName, XScript script, object scriptTag)
        {
            // lock out other threads while scripts are added.
            lock (_printScripts)
            {
                // A null output dictionary means this script returns no output values.
                _printScripts.Add(new PrintScriptTicket(computerName, script, scriptTag, null));
            }
        }

        /// <summary>
        /// Adds a script to the sender with output dictionary option.
        /// </summary>
        /// <param name="computerName">Computer for the script to run on.</param>
        /// <param name="script">Script to run.</param>
        /// <param name="scriptTag">Script tag.</param>
        internal void AddScriptWithOutputDictionary(string computerName, XScript script, object scriptTag)
        {
            // lock out other threads while scripts are added.
            lock (_printScripts)
            {
                // A fresh dictionary per ticket keeps one computer's output values apart from
                // another's.
                _printScripts.Add(new PrintScriptTicket(computerName, script, scriptTag, new StringDictionary()));
            }
        }

        /// <summary>
        /// Sends all of the added scripts that are not out for processing.
        /// </summary>
		internal PrintScriptResult[] Send()
		{
            // When no scripts are loaded, an empty array is returned rather than null.
            PrintScriptResult[] results = new PrintScriptResult[0]; // the results

            if (_printScripts.Count > 0)
            {
                ActionController controller = new ActionController();

                // Add scripts to the action controller for later processing.
                lock (_printScripts) // lock out other threads while scripts are added.
                {
                    foreach (PrintScriptTicket ticket in _printScripts)
                    {
                        // The ticket is passed as context so the callback gets the script, tag and
                        // output dictionary back.
                        controller.AddAction(ticket.ComputerName, PrintScriptCallback, ticket);
                    }
                }

                // Send all of the scripts.
                controller.Execute();

                // Return results before destroying the context.
                lock (_printScriptResults)
                {
                    // The results are copied while locked. Their order follows completion, not the
                    // order in which scripts were added.
                    results = _printScriptResults.ToArray();
                }
            }

            return results;
		}

        /// <summary>
        /// Gets the number of scripts waiting to be processed.
        /// </summary>
        internal int ScriptCount
        {
            get
            {
                // Send never removes tickets, so this count includes scripts that have already
                // been sent.
                return _printScripts.Count;
            }
        }

        /// <summary>
        /// Gets the number of scripts that have completed processing.
        /// </summary>
        internal int ScriptsCompleted
        {
            get
            {
                return _nScriptsCompleted;
            }
        }

        #endregion

        #region Private instance interface

        /// <summary>
        /// Running a print script is going to be asynchronous.   When it is done, the callback completes the process and does cleanup.
        /// </summary>
        /// <param name="computerName">The name of the computer the script was executed on.</param>
        /// <param name="contextInfo">User state information for this script.</param>
        private void PrintScriptCallback(string computerName, object contextInfo)
        {
            PrintScriptTicket ticket = contextInfo as PrintScriptTicket;
                                                                         
            // Script was successfully completed, add success result to collection.
            try
            {
                PrintManagerProxy ps = new PrintManagerProxy(ticket.ComputerName);
                
                // A null dictionary selects the overload without output. Only
                // AddScriptWithOutputDictionary supplies a dictionary.
                if (ticket.ScriptOutput == null)
                {
                    ps.ExecutePrintScript(ticket.PrintScript.Script);
                }
                else
                {
                    // The ref argument needs a field, not a property, which is why _scriptOutput
                    // is internal. If the proxy replaces the dictionary, the result added below
                    // reads the new one through ScriptOutput.
                    ps.ExecutePrintScript(ticket.PrintScript.Script, ref ticket._scriptOutput);
                }

                // Callbacks may add results at the same time, so every access to
                // _printScriptResults goes through this lock.
                lock (_printScriptResults)
                {
                    // A null exception marks the result as a success. The output dictionary is
                    // null for scripts added through AddScript.
                    _printScriptResults.Add(new PrintScriptResult(ticket.ComputerName, ticket.ScriptTag, null, ticket.ScriptOutput));
                }
            }
            catch (Exception ex)
            {
                // Script threw an exception, add failure result to collection.
                lock (_printScriptResults)
                {
                    // The failure result still carries the output dictionary, which may hold
                    // values written before the exception.
                    _printScriptResults.Add(new PrintScriptResult(ticket.ComputerName, ticket.ScriptTag, ex, ticket.ScriptOutput));
                }
            }

            // Script has been processed so track this.
            Interlocked.Increment(ref _nScriptsCompleted);
        }

        #endregion
    }
}
