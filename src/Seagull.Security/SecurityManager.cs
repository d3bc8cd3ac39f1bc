using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Seagull.Security
{
    /// <summary>
    /// Asks the security service, over TCP remoting, whether the current Windows user holds a
    /// permission. The service address is read from the SEAGULL_SECURITY_URL environment variable.
    /// Answers are kept until a check asks to refresh them.
    /// </summary>
    public class SecurityManager : IDisposable
    {
        public const string UrlVariable = "SEAGULL_SECURITY_URL";
        const string DefaultUrl = "tcp://127.0.0.1:8310/SecurityService";
        const string ChannelName = "SecurityClient";
        // A dynamic permission (one per library file state ...) holds its application + 1 in the
        // high word and its id in the low word, above every static permission.
        const int DynamicShift = 16;

        // Answers on dynamic permissions, shared by all managers once initialized.
        static Dictionary<SecurityPermission, bool> s_dynamic;

        ISecurityService m_service;
        IDictionary m_options;
        ReadOnlyCollection<EncryptionKey> m_keys;
        Dictionary<SecurityPermission, bool> m_granted = new Dictionary<SecurityPermission, bool>();
        string m_user = WindowsIdentity.GetCurrent().Name;
        bool m_impersonate;

        public SecurityManager()
        {
            InteractiveSession = true;
        }

        /// <summary>Owner of the password prompt.</summary>
        public IntPtr ParentWindow { get; set; }

        /// <summary>When true, a denied check offers the password prompt (if the service allows login override).</summary>
        public bool InteractiveSession { get; set; }

        public bool AllowLoginOverride
        {
            get { return Option("AllowLoginOverride"); }
        }

        public bool EncryptLabelFormats
        {
            get { return Option("EncryptLabelFormats"); }
        }

        public ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys
        {
            get
            {
                if (m_keys == null)
                    m_keys = new ReadOnlyCollection<EncryptionKey>(Service.GetFormatEncryptionKeys());
                return m_keys;
            }
        }

        public EncryptionKey ActiveFormatEncryptionKey
        {
            get { return FormatEncryptionKeys.Count == 0 ? null : FormatEncryptionKeys[0]; }
        }

        /// <summary>
        /// Connects to the service now, over TCP, instead of on the first check.
        /// </summary>
        public void ConnectTcp()
        {
            m_service = Connect();
            m_options = m_service.GetOptions();
        }

        public bool HasPermission(SecurityPermission permission)
        {
            bool promptShown;
            return HasPermission(permission, ParentWindow, false, out promptShown);
        }

        /// <summary>
        /// refresh asks the service again instead of using a kept answer. promptShown tells whether
        /// the password prompt was shown.
        /// </summary>
        public bool HasPermission(SecurityPermission permission, IntPtr owner, bool refresh, out bool promptShown)
        {
            promptShown = false;
            if (Ask(permission, refresh))
                return true;
            if (!InteractiveSession || !AllowLoginOverride)
                return false;
            promptShown = true;
            using (PasswordForm form = new PasswordForm(SecurityPermissionText(permission)))
            {
                if (form.ShowDialog(Control.FromHandle(owner)) != DialogResult.OK
                    || !Service.Login(form.UserName, form.Password, permission))
                    return false;
                // With impersonation allowed, later checks are made as the user who logged in.
                if (m_impersonate)
                {
                    m_user = form.UserName;
                    ClearAnswers();
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the permissions of the list that are granted.
        /// </summary>
        public ICollection<SecurityPermission> HasPermissions(ICollection<SecurityPermission> permissions)
        {
            List<SecurityPermission> granted = new List<SecurityPermission>();
            foreach (SecurityPermission permission in permissions)
            {
                if (HasPermission(permission))
                    granted.Add(permission);
            }
            return granted;
        }

        /// <summary>
        /// True when the permission is granted or could be granted through the password prompt;
        /// shows no prompt.
        /// </summary>
        public bool HasPotentialPermission(SecurityPermission permission)
        {
            return Ask(permission, false) || AllowLoginOverride;
        }

        public void AllowImpersonation()
        {
            m_impersonate = true;
        }

        /// <summary>
        /// Ends impersonation: checks are made as the Windows user again.
        /// </summary>
        public void Revert()
        {
            m_impersonate = false;
            m_user = WindowsIdentity.GetCurrent().Name;
            ClearAnswers();
        }

        public void RefreshEditionInformation()
        {
            m_options = null;
            m_keys = null;
        }

        public void Dispose()
        {
            m_service = null;
        }

        public static void InitializeDynamicPermissions()
        {
            if (s_dynamic == null)
                s_dynamic = new Dictionary<SecurityPermission, bool>();
        }

        public static void RefreshDynamicPermissions()
        {
            s_dynamic = new Dictionary<SecurityPermission, bool>();
        }

        public static SecurityPermission GetSecurityPermission(SecurityApplication application, uint id)
        {
            return (SecurityPermission)(((int)application + 1) << DynamicShift | (int)id);
        }

        public static string SecurityPermissionText(SecurityPermission permission)
        {
            return Text(permission.ToString());
        }

        public static string SecurityApplicationText(SecurityApplication application)
        {
            return Text(application.ToString());
        }

        /// <summary>
        /// Text of the application the permission belongs to.
        /// </summary>
        public static string SecurityApplicationText(SecurityPermission permission)
        {
            SecurityApplication application;
            if (!SecurityPermissions.PermissionMap.TryGetValue(permission, out application))
                application = (SecurityApplication)(((int)permission >> DynamicShift) - 1);
            return SecurityApplicationText(application);
        }

        static string Text(string name)
        {
            return Regex.Replace(name.Replace('_', ' '), "(?<=[a-z])(?=[A-Z])", " ");
        }

        static ISecurityService Connect()
        {
            if (ChannelServices.GetChannel(ChannelName) == null)
                ChannelServices.RegisterChannel(new TcpClientChannel(ChannelName, null), false);
            return (ISecurityService)Activator.GetObject(typeof(ISecurityService),
                Environment.GetEnvironmentVariable(UrlVariable) ?? DefaultUrl);
        }

        ISecurityService Service
        {
            get
            {
                if (m_service == null)
                    m_service = Connect();
                return m_service;
            }
        }

        bool Ask(SecurityPermission permission, bool refresh)
        {
            Dictionary<SecurityPermission, bool> answers = s_dynamic != null && (int)permission >> DynamicShift != 0 ? s_dynamic : m_granted;
            bool granted;
            if (refresh || !answers.TryGetValue(permission, out granted))
                answers[permission] = granted = Service.HasPermission(m_user, permission);
            return granted;
        }

        bool Option(string name)
        {
            if (m_options == null)
                m_options = Service.GetOptions();
            return string.Equals(m_options[name] as string, "true", StringComparison.OrdinalIgnoreCase);
        }

        void ClearAnswers()
        {
            m_granted.Clear();
            if (s_dynamic != null)
                s_dynamic.Clear();
        }
    }
}
