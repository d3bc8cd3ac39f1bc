// Stands in for the AOL messenger COM library (AccCoreLib), whose service is gone: signing on
// succeeds when a screen name is set and reports a bad name when none is, and instant messages go
// nowhere. The library's own session factory (acccore.dll) is not here: create the session with
// new AccSession().
namespace AccCoreLib
{
    public enum AccSessionState
    {
        ACCSESSIONSTATE_OFFLINE,
        ACCSESSIONSTATE_SIGNEDON
    }

    /// <summary>
    /// Failure codes; a successful state change carries the default value.
    /// </summary>
    public enum AccResult
    {
        AR_E_BADNAME = 1,
        AR_E_INCORRECTPASSWORD,
        AR_E_CLIENTEXPIRED,
        AR_E_THROTTLE_FORCE
    }

    public enum AccImSessionType
    {
        ACCIMSESSIONTYPE_TOCONTACT
    }

    public delegate void AccSessionStateChangeHandler(AccSession session, AccSessionState state, AccResult hr);

    public interface IAccIm
    {
    }

    public interface IAccImSession
    {
        void SendIm(IAccIm im);
    }

    public class AccSession
    {
        public string Identity { get; set; }

        public AccSessionState State { get; private set; }

        public event AccSessionStateChangeHandler OnStateChange;

        /// <summary>
        /// Raises OnStateChange before returning: signed on, or offline with a bad name when no
        /// screen name is set.
        /// </summary>
        public void SignOn(string password)
        {
            AccResult result = default(AccResult);
            if (string.IsNullOrEmpty(Identity))
                result = AccResult.AR_E_BADNAME;
            else
                State = AccSessionState.ACCSESSIONSTATE_SIGNEDON;
            if (OnStateChange != null)
                OnStateChange(this, State, result);
        }

        public void SignOff()
        {
            State = AccSessionState.ACCSESSIONSTATE_OFFLINE;
        }

        public IAccImSession CreateImSession(string contact, AccImSessionType type)
        {
            return new ImSession(this);
        }

        public IAccIm CreateIm(string text, object mimeType)
        {
            return new Im();
        }

        private class Im : IAccIm
        {
        }

        private class ImSession : IAccImSession
        {
            private readonly AccSession _session;

            internal ImSession(AccSession session)
            {
                _session = session;
            }

            public void SendIm(IAccIm im)
            {
                if (_session.State != AccSessionState.ACCSESSIONSTATE_SIGNEDON)
                    throw new System.InvalidOperationException("Not signed on.");
            }
        }
    }
}
