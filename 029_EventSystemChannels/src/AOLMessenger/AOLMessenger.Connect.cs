using System.Windows.Forms;
using AccCoreLib;

namespace EventSystem.Channels.AOLMessenger
{
    partial class AOLMessenger
    {
        /// <summary>
        /// Runs on the connection's STA thread: signs on as the user and then runs this thread's
        /// message loop, where the sends are marshalled, until Stop ends it. A sign-on already
        /// refused leaves the error for the connection and ends the thread.
        /// </summary>
        public void Connect()
        {
            // Under Mono, Application.ExitThread does not end a loop run without a main form, so
            // this thread must not keep the process alive after Stop.
            System.Threading.Thread.CurrentThread.IsBackground = true;
            s = new AccSession();
            s.Identity = _messengerUser;
            s.OnStateChange += new AccSessionStateChangeHandler(s_OnStateChange);
            CreateHandle();
            s.SignOn(_messengerPassword);
            if (exception == null)
            {
                Application.Run();
            }
        }
    }
}
