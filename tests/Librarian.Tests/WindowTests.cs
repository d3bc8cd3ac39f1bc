using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using Librarian.Files;
using Seagull.Framework;
using Seagull.Librarian.Core;
using Seagull.Security;
using Xunit;

namespace Librarian.Tests
{
    public class WindowTests
    {
        [Fact]
        public void StartOpensTheWindowWithItsPanesFilledFromTheVault()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Constants.VaultRootString + "Docs/a.txt", "A");
                using (VaultManagerForm form = new VaultManagerForm(BtEdition.EnterpriseAutomation, false, false))
                {
                    form.Show();
                    Stopwatch watch = Stopwatch.StartNew();
                    while (form.DataManager.GetVaultItem(Constants.VaultRootString + "Docs") == null && watch.Elapsed < TimeSpan.FromSeconds(15))
                        Application.DoEvents();

                    Assert.False(form.IsExpiredTrial);
                    Assert.NotNull(form.DataManager.GetVaultItem(Constants.VaultRootString + "Docs"));
                    Assert.True(form.DirectoryPane.Visible && form.FilesPane.Visible && form.HistoryPane.Visible);
                    form.Close();
                }
            }
        }

        static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(15))
                Application.DoEvents();
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Selects the file's row, waits for its history, then renames it in place with Enter; the
        /// message a refusal shows is closed.
        /// </summary>
        static void Rename(VaultManagerForm form, ListView files, string name, string newName)
        {
            foreach (ListViewItem item in files.Items)
            {
                item.Focused = item.Text == name;
                item.Selected = item.Focused;
            }
            WaitFor(() => Field<ToolStripLabel>(form.HistoryPane, "historyPaneToolStrip_FileText").Text.EndsWith("/" + name));
            typeof(FilePane).GetMethod("RenameFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form.FilesPane, null);
            TextBox box = files.Controls.OfType<TextBox>().Single();
            box.Text = newName;
            using (Timer answer = new Timer { Interval = 100, Enabled = true })
            {
                answer.Tick += delegate { foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) open.Close(); };
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
            }
        }

        [Fact]
        public void RenameInTheFilesPaneShowsTheOldNameWhenRefusedAndTakesTheHistoryAlongWhenAccepted()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string settings = Path.GetTempFileName();
            IChannel security = SecurityService.SecurityService.Start(port, settings);
            Environment.SetEnvironmentVariable(SecurityManager.UrlVariable, "tcp://127.0.0.1:" + port + "/SecurityService");
            string docs = Constants.VaultRootString + "Docs";
            try
            {
                using (TempVault t = new TempVault())
                {
                    t.Add(docs + "/a.txt", "A");
                    t.Add(docs + "/b.txt", "B");
                    using (VaultManagerForm form = new VaultManagerForm(BtEdition.EnterpriseAutomation, false, false))
                    {
                        form.Show();
                        WaitFor(() => form.DataManager.GetVaultItem(docs) != null);
                        TreeView tree = Field<TreeView>(form.DirectoryPane, "directoryTreeView");
                        tree.SelectedNode = tree.Nodes.Find(docs, true)[0];
                        ListView files = (ListView)Field<Control>(form.FilesPane, "fileReportControl").Controls[0].Controls[0];
                        ListView history = (ListView)Field<Control>(form.HistoryPane, "historyReportControl").Controls[0].Controls[0];
                        WaitFor(() => files.Items.Count == 2);

                        Func<bool> renamedShown = () => history.Items.Cast<ListViewItem>().Any(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(c => c.Text == "Renamed"));
                        Rename(form, files, "a.txt", "c.txt");
                        WaitFor(renamedShown);
                        Assert.Equal(docs + "/c.txt", Field<ToolStripLabel>(form.HistoryPane, "historyPaneToolStrip_FileText").Text);
                        Assert.True(renamedShown());

                        Rename(form, files, "c.txt", "b.txt");
                        Assert.True(t.Vault.Exists(docs + "/c.txt"));
                        Assert.Equal(new[] { "b.txt", "c.txt" }, files.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                        form.Close();
                    }
                }
            }
            finally
            {
                ChannelServices.UnregisterChannel(security);
                File.Delete(settings);
            }
        }

        [Fact]
        public void WithoutAnEditionTheWindowIsAnExpiredTrial()
        {
            using (VaultManagerForm form = new VaultManagerForm(BtEdition.None, false, false))
                Assert.True(form.IsExpiredTrial);
        }
    }
}
