/*
 * Immutable bundle for one queued action: a computer name, a callback and its context object. They
 * are set once in the constructor, and ActionStart calls the callback with the name and the
 * context.
 */
namespace Maestro.Application.ActionControl
{
    internal class ActionTicket
    {
        private string _computerName;
        private object _contextInfo;
        private ActionCallback _actionCallback;

        internal ActionTicket(string computerName, ActionCallback actionCallback, object contextInfo)
        {
            _computerName = computerName;
            _actionCallback = actionCallback;
            _contextInfo = contextInfo;
        }

        internal string ComputerName
        {
            get { return _computerName; }
        }

        internal ActionCallback CallbackMethod
        {
            get { return _actionCallback; }
        }

        internal object ContextInfo
        {
            get { return _contextInfo; }
        }
    }
}
