/*
 * Holds the outcome of one script run on a named computer: a caller-supplied tag, any exception
 * raised and the output as a string dictionary. Values are set only in the internal constructor
 * and exposed through read-only properties.
 */
using System;
using System.Collections.Specialized;


namespace Maestro.Application.PrintScripts {
  class PrintScriptResult {
    internal PrintScriptResult(string computerName, object scriptTag, Exception exception, StringDictionary scriptOutput) {
      this._computerName = computerName;
      this._scriptTag = scriptTag;
      this._exception = exception;
      this._scriptOutput = scriptOutput;
    }

    internal string ComputerName => _computerName; 

    /// <summary>
    /// Returned exactly as passed to the constructor; this class never inspects it.
    /// </summary>
    internal object ScriptTag => _scriptTag;

    ///<summary>returns exception encountered or null on success</summary>
    internal Exception ScriptException => _exception;

    internal StringDictionary ScriptOutput => _scriptOutput; 

    private string _computerName;
    private object _scriptTag;
    private Exception _exception;
    private StringDictionary _scriptOutput;
  }
}
