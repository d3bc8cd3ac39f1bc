/*
 * Delegate signatures for string and parameterless callbacks, and for task run and completion
 * events.
 */
using System;
using System.Windows.Forms;

namespace Librarian
{
    internal delegate void DelegateString(string s);
    internal delegate void DelegateVoid();

    public delegate void RunTaskEventHandler(object sender, object[] args);
    public delegate void TaskCompletedEventHandler(object sender, object[] args,Exception ex);
}
