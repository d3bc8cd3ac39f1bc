using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using Seagull.BtSystem.UI;
using System.Windows.Forms;
using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Singleton Logger
    /// </summary>
    /// 
    /// <remarks>
    /// This class is strictly to be used for logging events to a provided device.
    /// <para/>
    /// Due to the internal implementation of the .Net IO, this class <b>is not</b> Thread-Safe.
    /// This means concurrent writing to the log device might not work as expected, ordering
    /// of written messages might be off, or locking of the log device might occur on accessing 
    /// the log device. 
    /// This issue is raised in April 2004 in http://support.microsoft.com/?kbid=821248. To fix
    /// the issues it is suggested to use the <see cref="p:Stream.Synchronized"/>, which
    /// is not currently used in this implementation. However, to eliminate some of these issues 
    /// this class uses another method where several attempts are made at writing to the log device.
    /// <para/>
    /// Therefore, log writing should be taken care of in the project e.g. only from the main thread.
    /// <para/>
    /// We recommend to use this class with caution as it has met some of our heavy duty 
    /// requirements, but your might be different.
    ///	</remarks>
    /// 
    internal class Logger
    {
        #region Delegates
        /// <summary>
        /// Both delegate types share one signature. One is for writers and the other for proposers
        /// that see each entry first.
        /// </summary>
        public delegate void MessageWriteHandler(object sender, LoggerEventArgs e);
        public delegate void MessageProposeHandler(object sender, LoggerEventArgs e);
        #endregion

        //-------------------------------------------------------------------------------------
        #region Member variables

        // To enforce the implementation of Singleton Pattern
        static private Logger m_Instance = null;
        /// <summary>
        /// This is static but is also read and written through the instance property
        /// ApplicationName.
        /// </summary>
        static private string m_sAppName = string.Empty;
        /// <summary>
        /// This gates the SeagullMessage dialogs in the id overloads. It is set only when the
        /// message-box delegate is added through OnWriteEntry.
        /// </summary>
        private bool m_showSeagullMessage;
        static private Win32Handle m_winhandle = new Win32Handle();
        static private System.Windows.Forms.Form m_parentForm = null;
        #endregion

        //-------------------------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initialises the singleton logger
        /// </summary> 
        static Logger()
        {
            // The single instance is built when the type is first used. The constructor is
            // protected, so Instance is the only way to reach it.
            m_Instance = new Logger();
        }

        /// <summary>
        /// Constructor used by the singleton.
        /// </summary>
        protected Logger()
        {
            // The application name defaults to the simple name of the executing assembly. It stays
            // empty if that can't be read.
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            if (thisAssembly != null)
            {
                AssemblyName name = thisAssembly.GetName();
                if (name != null)
                {
                    m_sAppName = name.Name;
                }
            }
            m_showSeagullMessage = false;

            // By default this class will start with writing messages to the message box.
            // as long as there is no OutputStream set for usage in WriteEntry.
            d_MessageBoxWritter = null;
            // This call assigns d_MessageBoxWritter itself, overwriting the null above. Internal
            // error reports therefore go to that delegate, whose body is empty.
            m_internalErrorMessageBox = GetMessageBoxDelegator();
        }
        #endregion

        //-------------------------------------------------------------------------------------
        #region Events

        /// <summary>
        /// Each OnWriteEntry gets as parameter a different destination to where it writes entries.
        /// The parameter is set at the moment the OnWriteEntry handler is set to an event. In other
        /// words, there is no way to remove an OnWriteEntry handler once set to another destination
        /// than the message-box.<br/>
        /// Beside the possibility to write to a log-file or/and message-box.  
        /// Other outputs signals can be connected to OnWriteEntry. To do this, a user should create
        /// a delegate MessageWriteHandler that is binded to a certain Stream-Object, from there on, 
        /// this stream-delegate can be added to OnWriteEntry, in under following condition.
        /// </summary>
        private event MessageWriteHandler m_OnWriteEntry
        {
            // Synchronized accessors on an instance member lock on the instance. SafeLogWriter's
            // lock(this) uses the same monitor.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // This shares the backing field m_MessageWritters with the public OnWriteEntry
                // event.
                m_MessageWritters += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_MessageWritters -= value;
            }
        }
        /// <summary>
        /// This event is only used for message to message-box as last writer. Has it no more writers
        /// left, then is this the only writer and failover in m_MessageWritters mechanism.
        /// </summary>
        private event MessageWriteHandler m_lastMessageBoxWritter
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                d_MessageBoxWritter += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                d_MessageBoxWritter -= value;
            }
        }
        #endregion

        //-------------------------------------------------------------------------------------
        #region Public Properties

        /// <summary>
        /// Gets or Sets the parent window.
        /// </summary>
        static public Win32Handle ParentWindow
        {
            get { return m_winhandle; }
            set { m_winhandle = value; }
        }

        /// <summary>
        /// Gets or Sets the parent form.
        /// </summary>
        static public System.Windows.Forms.Form ParentForm
        {
            get { return m_parentForm; }
            set { m_parentForm = value; }
        }

        /// <summary>
        /// Gets the Instance of the singleton class Logger
        /// </summary>
        static public Logger Instance
        {
            get
            {
                return m_Instance;
            }
        }

        /// <summary>
        /// Gets or Sets the Name of the current Application for logging purposes 
        /// </summary>
        public string ApplicationName
        {
            get
            {
                return m_sAppName;
            }
            set
            {
                m_sAppName = value;
            }
        }

        /// <summary>
        /// Signal to the OnWriteEntry delegates.
        /// </summary>
        public event MessageWriteHandler OnWriteEntry
        {
            add
            {
                m_MessageWritters += value;
                // Delegate equality compares invocation lists. Only the delegate most recently
                // returned by GetMessageBoxDelegator matches here.
                if (value == d_MessageBoxWritter)
                {
                    m_showSeagullMessage = true;
                }
            }

            remove
            {
                m_MessageWritters -= value;
                if (value == d_MessageBoxWritter)
                {
                    m_showSeagullMessage = false;
                }
            }
        }
        /// <summary>
        /// Signal to the OnProposeMessage delegates.
        /// </summary>
        public event MessageProposeHandler OnProposeMessage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ProposeMessage += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ProposeMessage -= value;
            }
        }

        #endregion

        //
        // Logger methods
        //

        #region Messages

        /// <summary>
        /// Writes a start message to debug output, that can be viewed using SysInternals
        /// DebugView utility
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Start(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Start);
        }

        /// <summary>
        /// Writes a transfer message to debug output, that can be viewed using SysInternals
        /// DebugView utility
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Transfer(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Transfer);
        }

        /// <summary>
        /// Writes a suspended message to debug output, that can be viewed using SysInternals
        /// DebugView utility
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Suspend(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Suspend);
        }

        /// <summary>
        /// Writes a resume message to debug output, that can be viewed using SysInternals
        /// DebugView utility
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Resume(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Resume);
        }

        /// <summary>
        /// Writes a verbose message to debug output, that can be viewed using SysInternals
        /// DebugView utility
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Verbose(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Verbose);
        }

        /// <summary>
        /// Writes an information message to the log device
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Info(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Information);
        }

        /// <summary>
        /// Writes a pre-defined information message to the log/event device.
        /// </summary>
        /// <param name="id">Pre-defined message id.</param>
        /// <param name="parameters">Parameters for pre-defined message.</param>
        /// <returns><b>True</b> if success, <b>false</b> otherwise.</returns>
        public bool Info(SeagullMessage.MsgNum id, params string[] parameters)
        {
            // The dialog appears only while some writer is attached and the message-box delegate
            // has been added. The cursor is reset so no wait cursor stays over the dialog.
            if (m_MessageWritters != null && m_showSeagullMessage)
            {
                Cursor.Current = Cursors.Default;
                SeagullMessage.Show(ParentForm, id, parameters);
            }
            // The text logged is the description built from the id and its parameters. The id
            // itself is carried in MessageID.
            return WriteEntry(id, SeagullMessage.GetDescription(id, parameters), string.Empty, TraceEventType.Information);
        }

        /// <summary>
        /// Writes an error message to the log/event device
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Error(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Error);
        }

        /// <summary>
        /// Writes an error message to the log/event device, with added detailed explanation
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <param name="details">The detailed explanation of your error.</param>
        /// <returns><b>True</b> if success, <b>false</b> otherwise.</returns>
        public bool Error(string message, string details)
        {
            return WriteEntry(message, details, TraceEventType.Error);
        }

        /// <summary>
        /// Writes a pre-defined error message to the log/event device.
        /// </summary>
        /// <param name="id">Pre-defined message id.</param>
        /// <param name="parameters">Parameters for pre-defined message.</param>
        /// <returns><b>True</b> if success, <b>false</b> otherwise.</returns>
        public bool Error(SeagullMessage.MsgNum id, params string[] parameters)
        {
            if (m_MessageWritters != null && m_showSeagullMessage)
            {
                Cursor.Current = Cursors.Default;
                SeagullMessage.Show(ParentForm, id, parameters);
            }
            return WriteEntry(id, SeagullMessage.GetDescription(id, parameters), string.Empty, TraceEventType.Error);
        }

        /// <summary>
        /// Writes a fatal error message to the log/event device
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns><b>False</b> in all cases.</returns>
        public bool FatalError(string message)
        {
            // The return value of WriteEntry is ignored here. FatalError always returns false.
            WriteEntry(message, string.Empty, TraceEventType.Error);

            Process currentProcess = Process.GetCurrentProcess();
            currentProcess.Kill();
            return false;
        }

        /// <summary>
        /// Writes a fatal pre-defined error message to the log/event device.
        /// </summary>
        /// <param name="id">Pre-defined message id.</param>
        /// <param name="parameters">Parameters for pre-defined message.</param>
        /// <returns><b>False</b> in all cases.</returns>
        public bool FatalError(SeagullMessage.MsgNum id, params string[] parameters)
        {
            if (m_MessageWritters != null && m_showSeagullMessage)
            {
                Cursor.Current = Cursors.Default;
                SeagullMessage.Show(ParentForm, id, parameters);
            }
            // Unlike the gated call above, this shows the message whether or not a message-box
            // writer is attached.
            SeagullMessage.Show(id, parameters);
            WriteEntry(id, SeagullMessage.GetDescription(id, parameters), string.Empty, TraceEventType.Error);

            Process currentProcess = Process.GetCurrentProcess();
            currentProcess.Kill();
            return false;
        }

        /// <summary>
        /// Writes a fatal error message to the log/event device, with
        /// added detailed explanation.
        /// </summary>
        /// <param name="message">The error message to be written.</param>
        /// <param name="details">The detailed explanation of your error.</param>
        /// <returns>False in all cases.</returns>
        public bool FatalError(string message, string details)
        {
            WriteEntry(message, details, TraceEventType.Error);

            Process currentProcess = Process.GetCurrentProcess();
            currentProcess.Kill();
            return false;
        }

        /// <summary>
        /// Writes a warning-message to the log/event device
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool Warning(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Warning);
        }

        /// <summary>
        /// Writes a successnote to the log device.
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool SuccessNote(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Stop);
        }

        /// <summary>
        /// Writes a failurenote to the log device
        /// </summary>
        /// <param name="message">The message to be written.</param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        public bool FailureNote(string message)
        {
            return WriteEntry(message, string.Empty, TraceEventType.Critical);
        }

        #endregion

        //
        // MessageOutput methods
        //
        private MessageWriteHandler d_MessageBoxWritter;

        /// <summary>
        /// Each call makes a new delegate and replaces d_MessageBoxWritter. Delegates returned by
        /// earlier calls no longer match in OnWriteEntry.
        /// </summary>
        public MessageWriteHandler GetMessageBoxDelegator()
        {
            MessageWriteHandler messageWritter =
                new MessageWriteHandler(
                    delegate(object sender, LoggerEventArgs e)
                    {
                    }
                );
            d_MessageBoxWritter = messageWritter;
            return messageWritter;
        }

        /// <summary>
        /// A simple method to write the message to a logfile in a multithreaded environment.
        /// We simply make several tries if there is a system I/O exception so the logging
        /// can continue, or a max. iteration is reached
        /// </summary>
        /// <param name="logfile"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool SafeLogWriter(string logfile, string message)
        {
            // There are at most 3 attempts. Each failure waits 100 to 1100 ms, because Next(1001)
            // yields 0 to 1000. The lock is held throughout, so the worst case blocks other
            // writers for about 3.3 s.
            int iteration = 0;

            lock (this)
            {
                do
                {
                    try
                    {
                        // The file is opened in append mode and is created if missing.
                        StreamWriter sw = new StreamWriter(logfile, true);
                        // With a null message the file is only opened and closed, which creates it
                        // if needed. This still counts as success.
                        if (message != null)
                        {
                            sw.WriteLine(message);
                            sw.Flush();
                        }
                        sw.Close();
                        return true;
                    }
                    catch
                    {
                        // Random 100 - 1100 msec. write delay
                        Random oRnd = new Random();
                        // Every exception type is caught and retried, not just I/O errors.
                        Thread.Sleep(100 + oRnd.Next(1001));
                        iteration++;
                    }
                } while (iteration < 3);
            }
            
            // This is reached only after the third failed attempt.
            return false;
        }


        /// <summary>
        /// MessageWriteHandler method which is an event handler for the case user wants to write to a logfile.
        /// Therefore a logFile will be created and MessageWriteHandler will be returned to the user for adding
        /// to the OnWriteEntry Event.
        /// </summary>
        /// <example> Implementation:
        /// Logger.Instance.OnWriteEntry += Logger.Instance.GetLogFileDelegator(myLogFile);
        /// </example>
        /// <param name="logfile">
        /// 	<para>The complete path including the file.</para>
        /// 	<para>if not yet existing, new logfile created in that case.</para>
        /// </param>
        /// <returns></returns>
        public MessageWriteHandler GetLogFileDelegator(string logfile)
        {
            // A null or empty path yields null. Adding null to an event leaves it unchanged.
            if (string.IsNullOrEmpty(logfile))
                return null;

            // Create the complete path if it doesn't exist
            string sFullName = logfile;
            int pos = 0;
            // The search starts at pos + 1, so a separator at index 0 never gives an empty path.
            // For example, "C:\Logs\App\run" checks "C:", "C:\Logs" and "C:\Logs\App". The last
            // part is never made a directory because no separator follows it.
            while ((pos = sFullName.IndexOf(Path.DirectorySeparatorChar, pos + 1)) != -1)
            {
                string sPartialPath = sFullName.Substring(0, pos);
                if (!Directory.Exists(sPartialPath))
                    Directory.CreateDirectory(sPartialPath);
            }
            logfile = sFullName;

            // Give it a default extension if not exists
            if (Path.GetExtension(logfile) == string.Empty)
                logfile += ".log";

            // Test the log writer, if the file is not selected, there is no contention
            SafeLogWriter(logfile, null);

            // The closure captures logfile after the ".log" extension is added, so every entry
            // goes to that exact path.
            MessageWriteHandler messageWritter =
                new MessageWriteHandler(
                    delegate(object sender, LoggerEventArgs e)
                    {
                        TraceEventType type = e.MessageType;
                        string sLogMessage;
                        // The stamp is formatted with the current culture, so the date and time
                        // separators follow it. "hh" is a 12-hour clock with no AM/PM marker.
                        if (e.DetailMessage.Length > 0)
                            sLogMessage =
                                string.Format(
                                    "[{0:MM/dd/yy,hh:mm:ss}] {1} : {2}",
                                    e.Occurred,
                                    e.Message,
                                    e.DetailMessage
                                );
                        else
                            sLogMessage =
                                string.Format(
                                    "[{0:MM/dd/yy,hh:mm:ss}] {1}",
                                    e.Occurred,
                                    e.Message
                                );
                        // try to write to the output device while on default mode, we dont care
                        // about failures. No failure assumed on MessageBox-StreamWriter when default mode.
                        SafeLogWriter(logfile, sLogMessage);
                    }
                );

            // A caller adds this to OnWriteEntry. Writes fail silently, because the SafeLogWriter
            // result inside is dropped.
            return messageWritter;
        }

        #region Implementation methods
        //-------------------------------------------------------------------------------------
        private MessageWriteHandler m_MessageWritters;
        private MessageProposeHandler m_ProposeMessage;
        private MessageWriteHandler m_internalErrorMessageBox;
        /// <summary>
        /// Overload for plain messages. It passes no message id.
        /// </summary>
        private bool WriteEntry(
            string message,
            string details,
            TraceEventType eventType
            )
        {
            return WriteEntry(null, message, details, eventType);
        }

        /// <summary>
        /// Implementation method. Each write method from Logger calls this method.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="eventType"></param>
        /// <returns>True if the message could be written to the log/event device, 
        /// otherwise false.</returns>
        private bool WriteEntry(
            SeagullMessage.MsgNum? id,
            string message,
            string details,
            TraceEventType eventType
            )
        {
            bool bRet = false;
            try
            {
                // Messages longer than 32767 characters never reach proposers or writers. Only the
                // too-long notice is raised, with the message as its {0}, and false is returned.
                if (message != null && message.Length > 32767)
                {
                    this.m_internalErrorMessageBox(this,
                         new LoggerEventArgs(
                                string.Format(Seagull.BtSystem.BtStringResources.BtStrings.IDS_MESSAGETOOLONG, message),
                                details,
                                TraceEventType.Error
                                )
                        );
                    return bRet;
                }


                LoggerEventArgs args = new LoggerEventArgs(message, details, eventType);
                if (id.HasValue)
                {
                    // Converting the boxed enum yields its underlying number, stored as a decimal
                    // string.
                    int msgID = Convert.ToInt32(id);
                    args.MessageID = msgID.ToString();
                }
                // Proposers get the same args instance before the writers do. The empty check
                // below reads args.Message after they return.
                if (m_ProposeMessage != null)
                {
                    m_ProposeMessage(this, args);
                }
                // An empty message goes to proposers but not to writers.
                if (m_MessageWritters != null && args.Message != string.Empty)
                {
                    m_MessageWritters(this, args);
                }
                // True means no handled exception occurred, even with no writers attached. A
                // failed file write inside a writer does not make this false.
                bRet = true;
            }
            catch (FormatException exF)
            {
                // Only these four exception types are handled, including those thrown by
                // subscribers. Any other exception propagates to the caller.
                this.m_internalErrorMessageBox(this,
                     new LoggerEventArgs(
                            Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR,
                            exF.Message,
                            TraceEventType.Error
                            )
                    );
            }
            catch (IOException exIO)
            {
                this.m_internalErrorMessageBox(this,
                     new LoggerEventArgs(
                            Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR,
                            exIO.Message,
                            TraceEventType.Error
                            )
                    );
            }
            catch (ArgumentException exArg)
            {
                this.m_internalErrorMessageBox(this,
                     new LoggerEventArgs(
                            Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR,
                            exArg.Message,
                            TraceEventType.Error
                            )
                    );
            }
            catch (ObjectDisposedException exO)
            {
                this.m_internalErrorMessageBox(this,
                     new LoggerEventArgs(
                            Seagull.BtSystem.BtStringResources.BtStrings.IDS_ERROR,
                            exO.Message,
                            TraceEventType.Error
                            )
                        );
            }
            return (bRet);
        }

        #endregion
    }
}
