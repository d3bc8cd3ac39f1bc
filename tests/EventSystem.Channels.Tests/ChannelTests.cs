using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using EventSystem.Router;
using Seagull.BtSystem;
using Seagull.BtSystem.Diagnostics;
using Xunit;

namespace EventSystem.Channels.Tests
{
    /// <summary>
    /// The messenger and data service channels, loaded by the router from beside it or opened as it
    /// opens them, over the messenger stand-ins and a data service published here over IPC.
    /// </summary>
    public class ChannelTests
    {
        const string Context = "<Event><Computer Name='PrintHost'/></Event>";

        static EventRouter NewRouter()
        {
            EventRouter router = new EventRouter();
            router.MessagesAssembly = typeof(ChannelTests).Assembly;
            router.ApplicationName = "ChannelTests";
            router.ApplicationVersion = "1.0";
            router.ApplicationGuid = Guid.NewGuid().ToString("B");
            router.ApplicationPid = Process.GetCurrentProcess().Id.ToString();
            router.EventHandlersInitialized = true;
            return router;
        }

        static EventData Event()
        {
            return new EventData("<Event><Computer Name='PrintHost'/><Severity ID='Error'>Error</Severity><Message ID='90'>PrintHost is down</Message></Event>");
        }

        [Fact]
        public void RouterReportsAimTargetWithoutAccount()
        {
            ConcurrentQueue<string> traced = new ConcurrentQueue<string>();
            TraceListener listener = new Listener(traced);
            Trace.Listeners.Add(listener);
            EventRouter router = NewRouter();
            try
            {
                router.AddTarget("AIM", "<Channel Name='AOLMessenger'><Configuration><AIM User='' Password=''/>" +
                    "<Message To='friend' Body='{Message}' SMS='false'/></Configuration></Channel>", null);
                router.Event(90, System.Text.Encoding.UTF8.GetBytes(Context));

                Assert.True(SpinWait.SpinUntil(() => Array.Exists(traced.ToArray(), m => m.Contains("AIM") && m.Contains("Invalid length of username")), 15000));
            }
            finally
            {
                router.Shutdown();
                Trace.Listeners.Remove(listener);
            }
        }

        [Fact]
        public void MessengerChannelSendsToAnOnlineContact()
        {
            WindowsMessengerChannel channel = new WindowsMessengerChannel();
            channel.Open("<Configuration><MSNIM User='maestro@example.com' Screenname='Maestro' Password='secret'/>" +
                "<Message To='admin@example.com' Body='{Message}' SMS='false'/></Configuration>", "ChannelTests");
            try
            {
                channel.ProcessEvent(Event());
            }
            finally
            {
                channel.Close();
            }
        }

        [Fact]
        public void AimChannelSendsWhileSignedOnOnly()
        {
            AOLMessengerChannel channel = new AOLMessengerChannel();
            channel.Open("<Configuration><AIM User='maestro' Password='secret'/>" +
                "<Message To='friend' Body='{Message}' SMS='false'/></Configuration>", "ChannelTests");
            channel.ProcessEvent(Event());
            channel.Close();

            Assert.Throws<ChannelsConnectionException>(() => channel.ProcessEvent(Event()));
        }

        [Fact]
        public void RoutedEventIsLoggedByTheDataService()
        {
            Settings settings = new Settings();
            IpcServerChannel server = new IpcServerChannel("channelTestsDataService", settings.IpcPortDataService);
            ChannelServices.RegisterChannel(server, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(DataServices), settings.DataServiceSingleton, WellKnownObjectMode.Singleton);
            EventRouter router = NewRouter();
            try
            {
                router.AddTarget("Log", "<Channel Name='SystemDatabase'/>", null);
                router.Event(90, System.Text.Encoding.UTF8.GetBytes(Context));

                string xml;
                Assert.True(MessageLog.Logged.TryTake(out xml, 15000), "nothing was logged");
                Assert.Contains("PrintHost is down", xml);
                Assert.Contains("ChannelTests", xml);
            }
            finally
            {
                router.Shutdown();
                ChannelServices.UnregisterChannel(server);
            }
        }

        sealed class Listener : TraceListener
        {
            readonly ConcurrentQueue<string> _messages;

            public Listener(ConcurrentQueue<string> messages)
            {
                _messages = messages;
            }

            public override void Write(string message)
            {
                _messages.Enqueue(message);
            }

            public override void WriteLine(string message)
            {
                _messages.Enqueue(message);
            }
        }

        /// <summary>
        /// The data service's root object as the channel reaches it; only the message log answers.
        /// </summary>
        public class DataServices : MarshalByRefObject, IDataServices
        {
            public IMessageLog GetMessageLog() { return new MessageLog(); }
            public IServerProperties GetProperties() { throw new NotSupportedException(); }
            public IBtPrintJob GetBtPrintJob() { throw new NotSupportedException(); }
            public IPrintService GetPrintService() { throw new NotSupportedException(); }
            public ISecurityLog GetSecurityLog() { throw new NotSupportedException(); }
            public IQuery GetQuery() { throw new NotSupportedException(); }
            public ISystemData GetSystemData() { throw new NotSupportedException(); }
            public Seagull.BtSystem.Interfaces.IMaintainDb GetDatabaseMaintenance() { throw new NotSupportedException(); }
        }

        public class MessageLog : MarshalByRefObject, IMessageLog
        {
            public static readonly BlockingCollection<string> Logged = new BlockingCollection<string>();

            public void LogMessageXml(string xml, object data) { Logged.Add(xml); }

            public void LogTraceMessage(Guid messageGuid, string text, MsgNum id, string severity, string type, string reply, string appName, string appVersion, int appVersionId, int appVersionMajor, int appVersionMinor, int appVersionBuild, int appInstancePid, Guid appInstanceGuid)
            {
            }
        }
    }
}
