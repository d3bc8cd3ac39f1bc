using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Seagull.Framework;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Xunit;

namespace Librarian.Tests
{
    public class WorkflowTests
    {
        static FileState State(string name, int id, params int[] previous)
        {
            return new FileState(name, id, true, true, false, false, previous);
        }

        [Fact]
        public void AddRenameReorderAndDeleteStates()
        {
            using (TempVault t = new TempVault())
            {
                Workflow workflow = new Workflow();
                workflow.UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { State("Draft", 10000), State("Review", 10001, 10000) }, FileStatesOrder = new List<int> { 10000, 10001 } });
                FileState draft = workflow.GetStates()[0];
                FileState review = workflow.GetStates()[1];
                Assert.Equal(new[] { draft.Id }, review.AllowedPreviousStates);

                workflow.UpdateWorkflow(new WorkflowChange { FileStatesToUpdate = new List<FileState> { State("Checked", review.Id, draft.Id) }, FileStatesOrder = new List<int> { review.Id, draft.Id } });
                Assert.Equal(new[] { "Checked", "Draft" }, workflow.GetStates().Select(s => s.Name));

                workflow.UpdateWorkflow(new WorkflowChange { FileStatesToDelete = new List<int> { draft.Id } });
                FileState left = Assert.Single(workflow.GetStates());
                Assert.Empty(left.AllowedPreviousStates);
            }
        }

        [Fact]
        public void DeletingAStateInUseMovesItsFilesToTheMappedState()
        {
            using (TempVault t = new TempVault())
            {
                Workflow workflow = new Workflow();
                workflow.UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { State("Old", 10000) } });
                string path = t.Add(Constants.VaultRootString + "a.txt", "v1", state: "Old");
                int old = workflow.GetStates()[0].Id;
                Assert.True(workflow.GetStates()[0].IsInUse);

                workflow.UpdateWorkflow(new WorkflowChange
                {
                    FileStatesToAdd = new List<FileState> { State("New", 10005) },
                    FileStatesToDelete = new List<int> { old },
                    FileStatesToMap = new Dictionary<int, int> { { old, 10005 } }
                });
                Assert.Equal("New", t.Item(path).State);
                Assert.Equal("New", t.History(path).Single().State);
            }
        }

        [Fact]
        public void ImportedStateNamedLikeAnOriginalInOtherCaseTakesOverItsId()
        {
            using (TempVault t = new TempVault())
            {
                new Workflow().UpdateWorkflow(new WorkflowChange { FileStatesToAdd = new List<FileState> { State("Draft", 10000) } });
                using (VaultManagerForm main = new VaultManagerForm(BtEdition.EnterpriseAutomation, false, false))
                using (WorkflowSetupForm form = new WorkflowSetupForm())
                {
                    int original = main.WorkflowInterface.GetStates()[0].Id;
                    uFileState imported = new uFileState("DRAFT", 20001);
                    List<uFileState> states = (List<uFileState>)typeof(WorkflowSetupForm).GetField("_masterStateList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    states.Clear();
                    states.Add(imported);
                    typeof(WorkflowSetupForm).GetMethod("ProcessImportedWorkflow", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    Assert.Equal(original, imported.ID);
                }
            }
        }

        [Fact]
        public void ExportedWorkflowImportsWithItsStates()
        {
            string file = Path.GetTempFileName();
            try
            {
                uFileState draft = new uFileState("Draft", 1) { Published = false, AllowOnAddOrCheckIn = true };
                uFileState released = new uFileState("Released", 2) { Published = true };
                released.AddAllowedPreviousState(1);
                new WorkflowSettings(Identity.Product.WorkflowSettingsVersion) { FileStates = new List<uFileState> { draft, released }, FileStatesSpecified = true }.Export(file);

                WorkflowSettings imported = WorkflowSettings.Import(file);
                Assert.Equal(Identity.Product.WorkflowSettingsVersion, imported.Version);
                Assert.Equal(new[] { "Draft", "Released" }, imported.FileStates.Select(s => s.Name));
                Assert.Equal(new[] { 1 }, imported.FileStates[1].AllowedPreviousStates);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SystemSetupIsSavedInTheStore()
        {
            using (TempVault t = new TempVault())
            {
                VaultSettings settings = VaultSettings.Load();
                Assert.True(settings.RequireCommentOnCheckIn);
                settings.RequireCommentOnCheckIn = false;
                settings.ConfirmOnCheckOut = false;
                settings.Save();
                VaultSettings loaded = VaultSettings.Load();
                Assert.False(loaded.RequireCommentOnCheckIn);
                Assert.False(loaded.ConfirmOnCheckOut);
                Assert.True(loaded.PromptForCheckIn);
            }
        }

        [Fact]
        public void GeneralOptionsAreSavedAndKeptInRange()
        {
            GeneralSettings original = new GeneralSettings();
            original.Load();
            try
            {
                GeneralSettings settings = new GeneralSettings { DataPollingEnabled = false, DataPollingInterval = 1, UserNameStyle = GeneralSettings.DisplayStyle.RealName };
                settings.Save();
                GeneralSettings loaded = new GeneralSettings();
                loaded.Load();
                Assert.False(loaded.DataPollingEnabled);
                Assert.Equal(GeneralSettings.MinimumDataPollingInterval, loaded.DataPollingInterval);
                Assert.Equal(GeneralSettings.DisplayStyle.RealName, loaded.UserNameStyle);
            }
            finally
            {
                original.Save();
            }
        }

        [Fact]
        public void CheckInRefusesAnEmptyCommentWhenTheSetupRequiresOne()
        {
            using (TempVault t = new TempVault())
            using (SubmitForm form = new SubmitForm(new[] { Constants.VaultRootString + "a.txt" }, SubmitForm.SubmitMode.Put))
            {
                form.Show();
                Button ok = (Button)form.AcceptButton;
                form.Comments = "  ";
                Assert.False(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.Comments = "why";
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void NoLicenceGivesNoEdition()
        {
            bool validTrial;
            bool trialFeatures;
            Assert.Equal(BtEdition.None, LicenseInfo.Read(out validTrial, out trialFeatures));
            Assert.False(validTrial);
            Assert.False(trialFeatures);
        }
    }
}
