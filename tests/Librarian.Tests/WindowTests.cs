using System;
using System.Diagnostics;
using System.Windows.Forms;
using Seagull.Framework;
using Seagull.Librarian.Core;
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

        [Fact]
        public void WithoutAnEditionTheWindowIsAnExpiredTrial()
        {
            using (VaultManagerForm form = new VaultManagerForm(BtEdition.None, false, false))
                Assert.True(form.IsExpiredTrial);
        }
    }
}
