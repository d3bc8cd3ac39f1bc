using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using EventSystem.Router;
using Maestro;
using Maestro.Tests;
using Xunit;

namespace EventSystem.Tests
{
    public class EventRouterTests : IDisposable
    {
        const string SmtpChannel = "<Channel Name='SMTP'><Configuration><SMTP Server='127.0.0.1' User='maestro' Password='secret'/>" +
            "<Mail To='admin@example.com' From='maestro@example.com' Subject='{Message}' Body='From {Computer.Name}' Cc='' Bcc='' Importance='Automatic' Encoding='us-ascii'/>" +
            "</Configuration></Channel>";

        readonly EventRouter _router = new EventRouter();

        public EventRouterTests()
        {
            _router.MessagesAssembly = typeof(EventRouterTests).Assembly;
            _router.ApplicationName = "EventSystemTests";
            _router.EventHandlersInitialized = true;
        }

        public void Dispose()
        {
            _router.Shutdown();
        }

        static byte[] Context(string computerName)
        {
            EventParameters parameters = new EventParameters();
            parameters.Set("Computer.Name", computerName);
            return parameters.GetXml();
        }

        [Fact]
        public void RoutedEventIsMailedBySmtpTarget()
        {
            using (SmtpListener smtp = new SmtpListener(2525))
            {
                _router.AddTarget("Mail", SmtpChannel, null);
                _router.Event(90, Context("PrintHost"));

                string mail = smtp.WaitForMail(15000);
                Assert.True(mail != null, "no mail arrived");
                Assert.Contains("Subject: PrintHost is down", mail);
                Assert.Contains("admin@example.com", mail);
                Assert.Contains("From PrintHost", mail);
                Assert.Contains("Importance: high", mail);
            }
        }

        [Fact]
        public void FilterThatDoesNotMatchSendsNothing()
        {
            using (SmtpListener smtp = new SmtpListener(2525))
            {
                _router.AddTarget("Mail", SmtpChannel, "<Filter><FilterGroup Operator='And'><Criteria Field='Message.ID' Condition='Equals'><Value>90</Value></Criteria></FilterGroup></Filter>");
                _router.Event(1, Context("Skipped"));
                _router.Event(90, Context("Sent"));

                // Events reach a target in order, so a mail for event 1 would come first.
                Assert.Contains("Subject: Sent is down", smtp.WaitForMail(15000) ?? "no mail arrived");
            }
        }

        [Fact]
        public void RoutedEventIsWrittenByEventLogTarget()
        {
            string logDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + logDirectory);
            try
            {
                _router.AddTarget("Log", "<Channel Name='EventLog'/>", null);
                _router.Event(90, Context(Environment.MachineName));

                EventLogEntry entry = null;
                for (int i = 0; i < 150 && entry == null; i++)
                {
                    Thread.Sleep(100);
                    try
                    {
                        entry = new EventLog("Application").Entries[0];
                    }
                    catch (Exception)
                    {
                        // Not written yet.
                    }
                }
                Assert.NotNull(entry);
                Assert.Equal("EventSystemTests", entry.Source);
                Assert.Equal(Environment.MachineName + " is down", entry.Message);
                Assert.Equal(EventLogEntryType.Error, entry.EntryType);
                Assert.Equal(90, entry.InstanceId);
            }
            finally
            {
                _router.Shutdown();
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                if (Directory.Exists(logDirectory))
                    Directory.Delete(logDirectory, true);
            }
        }

        [Fact]
        public void FilterGroupsCombineCriteria()
        {
            EventTree filter = new EventTree("<Filter><FilterGroup Operator='Or'>" +
                "<Criteria Field='Message.ID' Condition='Equals'><Value>5, 90</Value></Criteria>" +
                "<FilterGroup Operator='And'><Criteria Field='Severity' Condition='Equals'><Value>error</Value></Criteria>" +
                "<Criteria Field='Printer.Name' Condition='NotEquals'><Value>Lab</Value></Criteria></FilterGroup>" +
                "</FilterGroup></Filter>");

            Assert.True(filter.IsAllowed(Event("90", "Information", "Lab")));
            Assert.True(filter.IsAllowed(Event("1", "Error", "Office")));
            Assert.False(filter.IsAllowed(Event("1", "Error", "Lab")));
            Assert.False(filter.IsAllowed(Event("1", "Warning", "Office")));
        }

        static EventData Event(string messageID, string severity, string printerName)
        {
            return new EventData("<Event><Printer Name='" + printerName + "'/><Severity ID='" + severity + "'>" + severity +
                "</Severity><Message ID='" + messageID + "'>text</Message></Event>");
        }
    }
}
