using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using Seagull.Security;
using Xunit;

namespace Seagull.Security.Tests
{
    public class ServiceFixture : IDisposable
    {
        public readonly string Settings = Path.GetTempFileName();
        readonly IChannel m_channel;

        public ServiceFixture()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            m_channel = SecurityService.SecurityService.Start(port, Settings);
            Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
        }

        public void Dispose()
        {
            ChannelServices.UnregisterChannel(m_channel);
            File.Delete(Settings);
        }
    }

    public class SecurityManagerTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture m_service;

        public SecurityManagerTests(ServiceFixture service)
        {
            m_service = service;
        }

        [Fact]
        public void PermissionIsGrantedUnlessDenied()
        {
            File.WriteAllText(m_service.Settings, "deny Spire_Main someone-else\n");
            using (SecurityManager manager = new SecurityManager())
            {
                manager.ConnectTcp();
                Assert.True(manager.HasPermission(SecurityPermission.Spire_Main));
            }
        }

        [Fact]
        public void PermissionDeniedBySettingsIsDenied()
        {
            File.WriteAllText(m_service.Settings, "deny Spire_Main\n");
            using (SecurityManager manager = new SecurityManager())
            {
                manager.ConnectTcp();
                Assert.False(manager.HasPermission(SecurityPermission.Spire_Main));
            }
        }

        [Fact]
        public void KeptAnswerHoldsUntilRefreshed()
        {
            File.WriteAllText(m_service.Settings, "");
            using (SecurityManager manager = new SecurityManager())
            {
                bool promptShown;
                Assert.True(manager.HasPermission(SecurityPermission.DB_SETUP, IntPtr.Zero, false, out promptShown));
                File.WriteAllText(m_service.Settings, "deny DB_SETUP");
                Assert.True(manager.HasPermission(SecurityPermission.DB_SETUP, IntPtr.Zero, false, out promptShown));
                Assert.False(manager.HasPermission(SecurityPermission.DB_SETUP, IntPtr.Zero, true, out promptShown));
                Assert.False(promptShown);
            }
        }

        [Fact]
        public void DynamicPermissionBelongsToItsApplication()
        {
            SecurityPermission state = SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, 3);
            Assert.NotEqual(SecurityManager.GetSecurityPermission(SecurityApplication.LibrarianFileState, 4), state);
            Assert.Equal("Librarian File State", SecurityManager.SecurityApplicationText(state));
        }
    }
}
