using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Seagull.Librarian.Core
{
    public static class Utility
    {
        // Temporary copies of opened files live below this folder until the program closes.
        static readonly string TempOpenFolder = Path.Combine(Path.GetTempPath(), Identity.Product.Name + "." + Process.GetCurrentProcess().Id);

        public static string GetDomainUserName()
        {
            return WindowsIdentity.GetCurrent().Name;
        }

        public static string GetUserName()
        {
            string name = GetDomainUserName();
            return name.Substring(name.LastIndexOf('\\') + 1);
        }

        /// <summary>
        /// No directory service is asked here, so the real name is the account name.
        /// </summary>
        public static string GetDisplayName()
        {
            return GetUserName();
        }

        /// <summary>
        /// Empty: the account has no user principal name without a domain.
        /// </summary>
        public static string GetUserPrincipalName()
        {
            return string.Empty;
        }

        /// <summary>
        /// Opens the file with the program the desktop associates with it.
        /// </summary>
        public static void OpenFile(string fileName, string arguments)
        {
            Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = true });
        }

        /// <summary>
        /// A new local path, keeping the vault file's name, for a temporary copy to open.
        /// </summary>
        public static string CreateTempOpenFileName(string vaultPath)
        {
            string name = Path.GetFileName(vaultPath.Split('?')[0]);
            return Path.Combine(Path.Combine(TempOpenFolder, Guid.NewGuid().ToString("N")), name);
        }

        public static void CleanUpTempOpenFiles()
        {
            try
            {
                if (Directory.Exists(TempOpenFolder))
                    Directory.Delete(TempOpenFolder, true);
            }
            catch (IOException)
            {
                // A copy still open in another program stays behind.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        public static string ToHumanReadableBytes(long bytes)
        {
            if (bytes < 1024)
                return string.Format(global::Librarian.Properties.Resources.bytes, bytes);
            string[] units = { "KB", "MB", "GB", "TB" };
            double value = bytes / 1024.0;
            int unit = 0;
            for (; value >= 1024 && unit < units.Length - 1; unit++)
                value /= 1024;
            return value.ToString(value < 10 ? "0.#" : "0") + " " + units[unit];
        }
    }

    public static class HelpUtility
    {
        /// <summary>
        /// Opens the help topic from the Help folder beside the program.
        /// </summary>
        public static void ShowTopic(Form owner, string topic)
        {
            try
            {
                Utility.OpenFile(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help"), topic), string.Empty);
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
            }
        }
    }

    /// <summary>
    /// Orders strings as people read them: "file2" before "file10", ignoring case.
    /// </summary>
    public class NaturalStringComparer : IComparer<string>
    {
        static readonly Regex Parts = new Regex(@"\d+|\D+");

        public int Compare(string x, string y)
        {
            if (x == null || y == null)
                return x == null ? (y == null ? 0 : -1) : 1;
            MatchCollection a = Parts.Matches(x);
            MatchCollection b = Parts.Matches(y);
            for (int i = 0; i < a.Count && i < b.Count; i++)
            {
                string p = a[i].Value;
                string q = b[i].Value;
                int result;
                if (char.IsDigit(p[0]) && char.IsDigit(q[0]))
                {
                    string pn = p.TrimStart('0');
                    string qn = q.TrimStart('0');
                    result = pn.Length != qn.Length ? pn.Length.CompareTo(qn.Length) : string.CompareOrdinal(pn, qn);
                }
                else
                {
                    result = string.Compare(p, q, StringComparison.CurrentCultureIgnoreCase);
                }
                if (result != 0)
                    return result;
            }
            return a.Count.CompareTo(b.Count);
        }
    }

    public static class FilePreviewUtility
    {
        const int PreviewSize = 96;

        /// <summary>
        /// A small PNG of the file when it is a picture; null for any other file.
        /// </summary>
        public static byte[] GetPreviewFromFile(string fileName)
        {
            try
            {
                using (Image image = Image.FromFile(fileName))
                using (Image preview = image.GetThumbnailImage(PreviewSize, Math.Max(1, PreviewSize * image.Height / Math.Max(1, image.Width)), null, IntPtr.Zero))
                using (MemoryStream stream = new MemoryStream())
                {
                    preview.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
