// Stands in for the security service that Seagull.Security.SecurityManager reaches over TCP remoting.
// It answers from a small settings file, read on every call; every permission is granted unless a line denies it:
//   deny <Permission> [<user>]   the permission (name or number) is denied to everyone, or to that user only
//   user <name> <password>       an account the password prompt accepts
//   option <Name> <value>        AllowLoginOverride, EncryptLabelFormats (true/false)
//   key <algorithm> <base64>     a format encryption key; the first is the active one
// Start: mono SecurityService.exe [port (8310)] [settings file (SecurityService.settings beside the exe)]
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using Seagull.Security;

namespace SecurityService
{
    public class SecurityService : MarshalByRefObject, ISecurityService
    {
        readonly string m_settings;

        SecurityService(string settings)
        {
            m_settings = settings;
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8310;
            string settings = args.Length > 1 ? Path.GetFullPath(args[1]) : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SecurityService.settings");
            Start(port, settings);
            Console.WriteLine("Security service on tcp://127.0.0.1:{0}/SecurityService, settings {1}", port, settings);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Serves the stand-in at tcp://127.0.0.1:port/SecurityService; unregister the channel to stop.
        /// </summary>
        public static IChannel Start(int port, string settings)
        {
            Hashtable properties = new Hashtable { { "name", "SecurityService" + port }, { "port", port }, { "bindTo", "127.0.0.1" } };
            TcpServerChannel channel = new TcpServerChannel(properties, null);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(new SecurityService(settings), "SecurityService");
            return channel;
        }

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public bool HasPermission(string user, SecurityPermission permission)
        {
            return !Lines("deny").Any(w => w.Length > 1 && Same(w[1], permission.ToString()) && (w.Length == 2 || Same(w[2], user)));
        }

        public bool Login(string user, string password, SecurityPermission permission)
        {
            return Lines("user").Any(w => w.Length == 3 && Same(w[1], user) && w[2] == password) && HasPermission(user, permission);
        }

        public IDictionary GetOptions()
        {
            Hashtable options = new Hashtable();
            foreach (string[] w in Lines("option").Where(w => w.Length == 3))
                options[w[1]] = w[2];
            return options;
        }

        public EncryptionKey[] GetFormatEncryptionKeys()
        {
            return Lines("key").Where(w => w.Length == 3).Select(w => new EncryptionKey(int.Parse(w[1]), Convert.FromBase64String(w[2]))).ToArray();
        }

        IEnumerable<string[]> Lines(string kind)
        {
            string[] lines = File.Exists(m_settings) ? File.ReadAllLines(m_settings) : new string[0];
            return lines.Select(l => l.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0 && Same(w[0], kind));
        }

        static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
