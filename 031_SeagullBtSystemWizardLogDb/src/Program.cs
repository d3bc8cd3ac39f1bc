/*
 * Entry point that runs the log database wizard, turns its dialog result into a process exit code,
 * and shows a message when a SeagullMessageException escapes.
 */
using System;
using System.Windows.Forms;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb {

  /// <summary>
  /// Program class.
  /// </summary>
  class Program {
    [STAThread]
    static void Main(string[] args) {

      // Set first so that a failed parameter check, or a caught exception, leaves the exit code at
      // -1.
      Environment.ExitCode = -1;   // 0 -> success, 1 -> error, -1 -> undefined error.

      try {
        LogDBWizardProgram DBWizardProgram = new LogDBWizardProgram();

        DBWizardProgram.SetPassive(false);

        if (DBWizardProgram.EvaluateBaseParameters(args)) {
          DBWizardProgram.Run(null);

          // Abort and Cancel both map to 1; every other dialog result gives 0.
          if (DBWizardProgram.Result == DialogResult.Abort || DBWizardProgram.Result == DialogResult.Cancel) {
            Environment.ExitCode = 1;
          }
          else {
            Environment.ExitCode = 0;
          }
        }
      }
      catch (SeagullMessageException Exp) {
        // Parameters are passed only when there are some; the exit code stays -1 in this path.
        if (Exp.Parameters.Length > 0) {
          SeagullMessage.Show(Exp.MsgNum, Exp.Parameters);
        }
        else {
          SeagullMessage.Show(Exp.MsgNum);
        }
      }
    }
  }
}
