using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Librarian.Refresh;
using Xunit;

namespace Librarian.Tests
{
    /// <summary>
    /// Points the vault at a temporary store folder for one test.
    /// </summary>
    public class TempVault : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "librarian-test-" + Guid.NewGuid().ToString("N"));
        public readonly Vault Vault = new Vault();

        public TempVault()
        {
            Environment.SetEnvironmentVariable("LIBRARIAN_TEST_VAULT", Folder);
            Vault.Connect();
        }

        public string Add(string path, string text, string comment = "added", string state = null)
        {
            VaultItem item = new VaultItem { FileData = Encoding.UTF8.GetBytes(text), Comment = comment, State = state };
            Vault.Put(path, item, false);
            return path;
        }

        public VaultItem Item(string path)
        {
            return Vault.Get(path, new VaultItem(), false);
        }

        public string Text(string path)
        {
            string local = Path.Combine(Folder, "got.txt");
            Vault.Get(path, local, false);
            return File.ReadAllText(local);
        }

        public List<VaultItem> History(string path)
        {
            DataManager manager = new DataManager();
            manager.SetHistoryPath(path);
            return manager.Refresh(new[] { ItemType.History }).Transactions.Items.Select(i => i.Data).OrderBy(i => i.Transaction).ToList();
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(Folder, true);
        }
    }

    public class VaultTests
    {
        const string Root = Constants.VaultRootString;

        [Fact]
        public void CreateFolderMakesItOnceAndShowsItInTheTree()
        {
            using (TempVault t = new TempVault())
            {
                t.Vault.MakeDirectory(Root + "Labels/2024");
                VaultException ex = Assert.Throws<VaultException>(() => t.Vault.MakeDirectory(Root + "labels"));
                Assert.Equal(VaultException.Code.AlreadyExists, ex.ExceptionCode);

                RefreshChange<VaultItem> tree = new DataManager().FullRefresh().Directories;
                RefreshItem<VaultItem> labels = Assert.Single(tree.Items);
                Assert.Equal(ChangeType.New, labels.ChangeType);
                Assert.Equal(Root + "Labels", labels.Data.Path);
                Assert.Equal(Root + "Labels/2024", Assert.Single(labels.Items).Data.Path);
            }
        }

        [Fact]
        public void RenameFolderMovesItsFiles()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "Old/a.txt", "A");
                t.Vault.Rename(Root + "Old", Root + "New", "renamed");
                Assert.False(t.Vault.Exists(Root + "Old/a.txt"));
                Assert.Equal("A", t.Text(Root + "New/a.txt"));
            }
        }

        [Fact]
        public void DeleteFolderHidesItAndUndeleteBringsItBack()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "Docs/a.txt", "A");
                DataManager manager = new DataManager();
                manager.FullRefresh();

                t.Vault.Delete(Root + "Docs", null);
                Assert.True(t.Item(Root + "Docs/a.txt").IsDeleted);
                Assert.Equal(ChangeType.Removed, Assert.Single(manager.FullRefresh().Directories.Items).ChangeType);

                t.Vault.Undelete(Root + "Docs", null);
                Assert.False(t.Item(Root + "Docs/a.txt").IsDeleted);
                Assert.Equal(ChangeType.New, Assert.Single(manager.FullRefresh().Directories.Items).ChangeType);
            }
        }

        [Fact]
        public void PurgeRemovesTheFolderAndItsData()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "Docs/a.txt", "A");
                t.Vault.Purge(Root + "Docs");
                Assert.False(t.Vault.Exists(Root + "Docs"));
                Assert.Empty(System.IO.Directory.GetFiles(Path.Combine(t.Folder, "data")));
            }
        }

        [Fact]
        public void PurgeDeletedKeepsLiveItems()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "a.txt", "A");
                t.Add(Root + "b.txt", "B");
                t.Vault.Delete(Root + "a.txt", null);
                t.Vault.PurgeDeleted();
                Assert.False(t.Vault.Exists(Root + "a.txt"));
                Assert.True(t.Vault.Exists(Root + "b.txt"));
            }
        }

        [Fact]
        public void AddFileMakesRevisionOneInTheFolderListing()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "Docs/a.txt", "hello", "first");
                DataManager manager = new DataManager();
                manager.SetFilesPath(Root + "Docs");
                RefreshItem<VaultItem> added = Assert.Single(manager.Refresh(new[] { ItemType.File }).Files.Items);
                Assert.Equal(ChangeType.Add, added.ChangeType);
                Assert.Equal(1, added.Data.Revision);
                Assert.Equal(5, added.Data.Size);
                Assert.Equal("first", added.Data.Comment);
                Assert.Equal("hello", t.Text(Root + "Docs/a.txt"));
            }
        }

        [Fact]
        public void CheckOutThenCheckInWithCommentAndStateMakesANewRevision()
        {
            using (TempVault t = new TempVault())
            {
                new Workflow().UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { new FileState("Approved", 10000, true, true, false, false, null) } });
                string path = t.Add(Root + "a.txt", "v1");
                t.Vault.Lock(path);
                VaultItem locked = t.Item(path);
                Assert.True(locked.Locked);
                Assert.Equal(Utility.GetDomainUserName(), locked.LockUser);
                Assert.True(SupportApp.IsFileCheckedOut(locked));

                t.Vault.Put(path, new VaultItem { FileData = Encoding.UTF8.GetBytes("v2"), Comment = "fixed", State = "Approved" }, false);
                VaultItem item = t.Item(path);
                Assert.Equal(2, item.Revision);
                Assert.False(item.Locked);
                Assert.Equal("Approved", item.State);
                Assert.Equal("fixed", item.Comment);
                Assert.Equal(new[] { "Added", "Checked Out", "Checked In" }, t.History(path).Select(h => h.Action));
            }
        }

        [Fact]
        public void UndoCheckOutUnlocks()
        {
            using (TempVault t = new TempVault())
            {
                string path = t.Add(Root + "a.txt", "v1");
                t.Vault.Lock(path);
                t.Vault.Unlock(path);
                Assert.False(t.Item(path).Locked);
                Assert.Equal(1, t.Item(path).Revision);
            }
        }

        [Fact]
        public void DeleteRefusesACheckedOutFile()
        {
            using (TempVault t = new TempVault())
            {
                string path = t.Add(Root + "a.txt", "v1");
                t.Vault.Lock(path);
                Assert.Equal(VaultException.Code.Locked, Assert.Throws<VaultException>(() => t.Vault.Delete(path, null)).ExceptionCode);
            }
        }

        [Fact]
        public void RenameFileKeepsItsHistory()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "a.txt", "v1");
                t.Vault.Rename(Root + "a.txt", Root + "b.txt", "renamed");
                Assert.False(t.Vault.Exists(Root + "a.txt"));
                Assert.Equal(2, t.History(Root + "b.txt").Count);
                Assert.Equal(VaultException.Code.AlreadyExists,
                    Assert.Throws<VaultException>(() => { t.Add(Root + "c.txt", "c"); t.Vault.Rename(Root + "c.txt", Root + "B.TXT", null); }).ExceptionCode);
            }
        }

        [Fact]
        public void DeletedFileIsHiddenUntilUndeleted()
        {
            using (TempVault t = new TempVault())
            {
                string path = t.Add(Root + "a.txt", "v1");
                t.Vault.Delete(path, null);
                DataManager manager = new DataManager();
                manager.SetFilesPath(Root);
                Assert.Empty(manager.Refresh(new[] { ItemType.File }).Files.Items);
                manager.ShowDeleted = true;
                Assert.True(Assert.Single(manager.Refresh(new[] { ItemType.File }).Files.Items).Data.IsDeleted);

                t.Vault.Undelete(path, null);
                Assert.False(manager.UpdateVaultItem(path).IsDeleted);
            }
        }

        [Fact]
        public void AddCommentBecomesTheFileCommentAndEditChangesTheEntry()
        {
            using (TempVault t = new TempVault())
            {
                string path = t.Add(Root + "a.txt", "v1", "first");
                t.Vault.Put(path, new VaultItem { Comment = "note" }, false);
                Assert.Equal("note", t.Item(path).Comment);

                VaultItem added = t.History(path).First();
                t.Vault.Put(path + "?t" + added.Transaction, new VaultItem { Comment = "edited" }, false);
                Assert.Equal("edited", t.History(path).First().Comment);
            }
        }

        [Fact]
        public void ChangeStateSetsTheRevisionState()
        {
            using (TempVault t = new TempVault())
            {
                Workflow workflow = new Workflow();
                workflow.UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { new FileState("Draft", 10000, false, true, true, false, null), new FileState("Released", 10001, true, false, false, false, new[] { 10000 }) } });
                string path = t.Add(Root + "a.txt", "v1");
                Assert.Equal("Draft", t.Item(path).State);
                Assert.False(new RepositoryClientSupport().GetCurrentState(path).Published);

                FileState released = workflow.GetStates().Single(s => s.Name == "Released");
                workflow.SetFileState(path + "?r1", released.Id, "ok");
                Assert.Equal("Released", t.Item(path).State);
                Assert.True(workflow.GetStates().Single(s => s.Name == "Released").IsInUse);
            }
        }

        [Fact]
        public void GetRevisionAndPublishedOnly()
        {
            using (TempVault t = new TempVault())
            {
                new Workflow().UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { new FileState("Released", 10000, true, true, false, false, null), new FileState("Draft", 10001, false, true, false, false, null) } });
                string path = t.Add(Root + "a.txt", "one", state: "Released");
                t.Vault.Put(path, new VaultItem { FileData = Encoding.UTF8.GetBytes("two"), State = "Draft" }, false);

                Assert.Equal("one", t.Text(path + "?1"));
                Assert.Equal("two", t.Text(path));
                Assert.Equal(1, t.Vault.Get(path, new VaultItem(), true).Revision);
            }
        }

        [Fact]
        public void RollbackMakesANewRevisionWithTheOldData()
        {
            using (TempVault t = new TempVault())
            {
                string path = t.Add(Root + "a.txt", "one");
                t.Vault.Put(path, new VaultItem { FileData = Encoding.UTF8.GetBytes("two") }, false);
                t.Vault.Rollback(path + "?1", "back", null);
                Assert.Equal(3, t.Item(path).Revision);
                Assert.Equal("one", t.Text(path));
                Assert.Equal("Rolled Back", t.History(path).Last().Action);
            }
        }

        [Fact]
        public void CopyFolderCopiesTheLiveFilesIntoTheDestination()
        {
            using (TempVault t = new TempVault())
            {
                t.Add(Root + "Src/a.txt", "A");
                t.Add(Root + "Src/b.txt", "B");
                t.Vault.Delete(Root + "Src/b.txt", null);
                t.Vault.MakeDirectory(Root + "Dst");
                t.Vault.Copy(Root + "Src", Root + "Dst", "copied");
                Assert.Equal("A", t.Text(Root + "Dst/Src/a.txt"));
                Assert.False(t.Vault.Exists(Root + "Dst/Src/b.txt"));
                Assert.Equal(VaultException.Code.InvalidPath, Assert.Throws<VaultException>(() => t.Vault.Copy(Root + "Dst", Root + "Dst/Src", null)).ExceptionCode);
            }
        }
    }
}
