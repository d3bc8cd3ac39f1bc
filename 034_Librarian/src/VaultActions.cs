/*
 * Runs library commands from the vault manager UI: each action checks permission or the
 * connection, asks the user to confirm or fill a SubmitForm, then passes its data to a
 * LibrarianBackgroundTask. The values given to Start come back to the matching RunTask handler as
 * args in the same order; handlers loop over the items, call the server per item, report progress
 * and may overwrite args[0]. Lock, Unlock, Delete, Undelete and Purge share Operate and one
 * handler that switches on SimpleOperationType. Helpers build library-to-local file maps, find
 * workflow states and test the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Librarian
{
    // A simple static class that contains methods to perform common actions in library commands.
    static class VaultActions
    {

        /// <summary>
        /// Selects which server call operateTask_RunTask makes for each item, and which local flags
        /// it updates to match.
        /// </summary>
        enum SimpleOperationType
        {
            Lock,
            Unlock,
            Delete,
            Undelete,
            Purge
        }

        /// <summary>
        /// Deletes the file or directory in the library.
        /// </summary>
        /// <param name="items">files or directories</param>
        public static void Delete(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            if (!VaultManagerForm.HasPermission((Seagull.Security.SecurityPermission)LibrarianPermissions.Write))
            {
                return;
            }

            if (items == null || items.Count == 0)
            {
                return;
            }

            // When SupportApp.IsLocked reports true for the selection, nothing is deleted and the
            // confirmation prompt is never shown.
            if (SupportApp.IsLocked(items))
            {
                return;
            }
            else
            {
                DialogResult result = MessageBox.Show(VaultManagerForm.Instance, Properties.Resources.fileDeletePrompt, Seagull.Librarian.Core.Identity.Product.Name, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                if (result != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                Operate(items, SimpleOperationType.Delete, handler);
            }
        }

        /// <summary>
        /// Undeletes the file or directory in the library.
        /// </summary>
        /// <param name="items">files or directories</param>
        public static void Undelete(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            if (!VaultManagerForm.HasPermission((Seagull.Security.SecurityPermission)LibrarianPermissions.Write))
            {
                return;
            }

            if (items == null || items.Count == 0)
            {
                return;
            }

            Operate(items, SimpleOperationType.Undelete, handler);
        }

        /// <summary>
        /// Checks out a file or recursively a directory.
        /// </summary>
        public static void Lock(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            //Remove files that are already locked
            List<VaultItem> unlockedItems = new List<VaultItem>();
            foreach (VaultItem item in items)
            {
                // Dropping already-locked items keeps them out of the server Lock calls; if every
                // item is locked, Operate still runs with an empty list and its handler loops zero
                // times.
                if (!item.Locked)
                {
                    unlockedItems.Add(item);
                }
            }

            Operate(unlockedItems, SimpleOperationType.Lock, handler);
        }

        /// <summary>
        /// Unlock a file or recursively a folder.
        /// </summary>
        public static void Unlock(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            foreach (VaultItem item in items)
            {
                // One refusal or failed lookup aborts the whole unlock, including items already
                // validated, so the user may get one prompt per in-draft item before that happens.
                if (!ValidateDraftState(item.Path))
                {
                    return;
                }
            }

            Operate(items, SimpleOperationType.Unlock, handler);
        }

        public static bool ValidateDraftState(string path)
        {
            //Check the draft status of the file
            VaultItem current = new VaultItem();
            // Get receives an item whose only set entry is IsInDraft and returns a new item, which
            // replaces current.
            current[VaultItem.Property.IsInDraft] = null;
            current = VaultManagerForm.Instance.Interface.Get(path, current, false);
            // A null result from the server counts as failed validation, so the unlock is skipped
            // just as if the user had said No.
            if (current == null)
            {
                return false;
            }
            if (current.IsInDraft)
            {
                string message = string.Format(Properties.Resources.draftInProgressWarning, path);
                // The default button is the second one (No), so pressing Enter keeps the item
                // locked; only an explicit Yes lets the unlock go on.
                if (Support.ShowMessage(message, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Purges the file or directory in the library, along with all of its versions.
        /// </summary>
        /// <param name="items">files or directories</param>
        public static void Purge(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            if (!VaultManagerForm.HasPermission((Seagull.Security.SecurityPermission)LibrarianPermissions.Purge))
            {
                return;
            }

            if (items == null || items.Count == 0)
            {
                return;
            }

            // Purge uses its own dialog with a renamed accept button rather than a MessageBox, and
            // any result other than OK cancels.
            CustomMessageForm customMessageForm = new CustomMessageForm();
            customMessageForm.Message = Properties.Resources.purgeSelectedWarning;
            customMessageForm.AcceptButtonText = Properties.Resources.buttonPurge;

            if (customMessageForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            Operate(items, SimpleOperationType.Purge, handler);
        }

        /// <summary>
        /// Returns true once the background task has started, not when the states have changed;
        /// false means no connection, the dialog was cancelled or no state was picked.
        /// </summary>
        public static bool ChangeState(List<VaultItem> items, TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return false;
            }

            //Get the selected file revisions
            List<string> selectedFiles = new List<string>();
            string path;
            foreach (VaultItem item in items)
            {
                // Each entry names a specific revision, for example Path "/docs/a.txt" with
                // Revision 3 gives "/docs/a.txt?r3", the same form changeStateTask_RunTask sends
                // to SetFileState.
                path = string.Format("{0}?r{1}", item.Path, item.Revision);
                selectedFiles.Add(path);
            }

            //Show a modal dialog to get a file state
            SubmitForm form = new SubmitForm(selectedFiles.ToArray(), SubmitForm.SubmitMode.ChangeFileState);

            // Only Cancel stops here; any other dialog result continues to the state check.
            if (form.ShowDialog(VaultManagerForm.Instance) == DialogResult.Cancel)
            {
                return false;
            }

            FileState targetState = form.SelectedFileState;
            if (targetState == null)
            {
                return false;
            }

            //Process the state change in the worker
            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.ProgressMessage = string.Format(Properties.Resources.progressMessage, 0, items.Count);
            task.ProgressBarStyle = ProgressBarStyle.Continuous;
            task.AllowCancel = true;

            task.RunTask += new RunTaskEventHandler(changeStateTask_RunTask);
            if (handler != null)
            {
                task.TaskCompleted += handler;
            }
            // The form itself is passed on so the worker can read SelectedFileState and Comments
            // from it after the dialog has closed.
            task.Start(items, form);

            return true;
        }

        /// <summary>
        /// Maps library paths (keys) to local files (values), keeping each path relative to the
        /// parent folder of the first local path. For example with libDirectory "/dir0" and first
        /// path "C:\data\proj", the top folder is "C:\data" and the file "C:\data\proj\a\b.txt"
        /// maps from "/dir0/proj/a/b.txt".
        /// </summary>
        public static void AddToFileMap(Dictionary<string, string> fileMap, string libDirectory, IEnumerable<string> localPaths)
        {
            string localTopLevelFolder = null;
            foreach (string localPath in localPaths)
            {
                // The top-level folder is taken from the first path only, so every later path is
                // assumed to share that parent folder.
                if (localTopLevelFolder == null)
                {
                    // Backslash is tried first and forward slash only when no backslash is
                    // present.
                    int slashIndex = localPath.LastIndexOf('\\');
                    if (slashIndex == -1)
                    {
                        slashIndex = localPath.LastIndexOf('/');
                    }
                    localTopLevelFolder = localPath.Substring(0, slashIndex);
                }

                // Folders are expanded recursively, without hidden or system files; a path that is
                // neither an existing folder nor an existing file is skipped.
                if (System.IO.Directory.Exists(localPath))
                {
                    string[] localFiles = GetLocalFiles(localPath).ToArray();
                    foreach (string localFile in localFiles)
                    {
                        //We need to add the file mapping as we enumerate the array,
                        //in case it is modified in the loop
                        AddFileMapping(fileMap, libDirectory, localTopLevelFolder, localFile);
                    }
                }
                else if (File.Exists(localPath))
                {
                    AddFileMapping(fileMap, libDirectory, localTopLevelFolder, localPath);
                }
            }
        }

        //NOTE: The libDirectory does not include the name of the top level folder (localDirectory)
        private static void AddFileMapping(Dictionary<string, string> fileMap, string libDirectory, string localDirectory, string localFile)
        {
            //Strip the top level local folder + slash to get a relative path
                string relativePath = localFile.Substring(localDirectory.Length);
                // Only one leading backslash is stripped; the remaining backslashes become forward
                // slashes for the library path.
                if (relativePath.StartsWith("\\"))
                {
                    relativePath = relativePath.Remove(0, 1);
                }
                relativePath = relativePath.Replace("\\", "/");

                // NOTE:
                // Have to add a back-slash in case the current directory refers to the
                // root of the vaultManager library. Otherwise, the produced string will refer
                // to /dir0/file.txt when it should be /dir0//file.txt
                if (libDirectory.EndsWith("/") == false)
                {
                    libDirectory += "/";
                }

                string libFile = libDirectory + relativePath;
                // Indexer assignment means a second local file mapping to the same library path
                // replaces the first instead of throwing.
                fileMap[libFile] = localFile;
        }

        /// <summary>
        /// Uploads every file in fileMap (library path to local path) in the background; returns
        /// false without starting anything when there is no connection, the map is empty or the
        /// dialog is cancelled.
        /// </summary>
        public static bool PutFiles(Dictionary<string, string> fileMap,
            TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return false;
            }

            //Nothing selected
            if (fileMap.Count == 0)
            {
                return false;
            }

            //Build the list of paths
            List<string> destPaths = new List<string>();
            // The dialog lists the library destinations, not the local sources.
            foreach (String path in fileMap.Keys)
            {
                destPaths.Add(path);
            }

            //Display a submit dialog to the user
            SubmitForm putForm = new SubmitForm(destPaths.ToArray(), SubmitForm.SubmitMode.Put);

            if (putForm.ShowDialog(VaultManagerForm.Instance) == DialogResult.Cancel)
            {
                return false;
            }

            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.ProgressCaption = Properties.Resources.addInProgress;
            task.ProgressMessage = string.Format(Properties.Resources.progressMessage, 0, fileMap.Keys.Count);
            task.ProgressBarStyle = ProgressBarStyle.Continuous;
            task.AllowCancel = true;
            task.RunTask += new RunTaskEventHandler(putTask_RunTask);
            if (handler != null)
            {
                task.TaskCompleted += handler;
            }
            task.Start(fileMap, putForm);

            return true;
        }

        /// <summary>
        /// Runs on the task, reading the comment once and then uploading each map entry in key
        /// order with the form's comment, optional state and leave-checked-out choice.
        /// </summary>
        private static void putTask_RunTask(object sender, object[] args)
        {
            LibrarianBackgroundTask task = (LibrarianBackgroundTask)sender;
            Dictionary<string, string> fileMap = (Dictionary<string, string>)args[0];
            SubmitForm putForm = (SubmitForm)args[1];

            string strComment = putForm.Comments;

            int processed = 0;
            foreach (string destFile in fileMap.Keys)
            {
                // Cancellation is checked before each file, so files already put stay in the
                // library and the rest are skipped.
                if (task.Cancelled)
                {
                    return;
                }

                string sourceFile = fileMap[destFile];

                VaultItem putItem = new VaultItem();
                putItem.Comment = strComment;
                // The whole file is read into memory before the Put call.
                putItem.FileData = File.ReadAllBytes(sourceFile);

                //Add the preview data only if its smaller than the file ...
                byte[] previewData = Seagull.Librarian.Core.FilePreviewUtility.GetPreviewFromFile(sourceFile);
                // The preview is kept only when it is under half the file size, for example with a
                // 1000-byte file a 400-byte preview is sent and a 600-byte one is dropped.
                if (previewData != null && previewData.LongLength < putItem.FileData.LongLength * 0.5)
                {
                    putItem.PreviewData = previewData;
                }

                if (putForm.SelectedFileState != null)
                {
                    putItem.State = putForm.SelectedFileState.Name;
                }

                VaultManagerForm.Instance.Interface.Put(destFile, putItem, putForm.LeaveCheckedOut);

                processed++;
                // Integer percentage of files done, for example 3 of 8 gives 300 / 8 = 37.
                int progressPercentage = (100 * processed) / fileMap.Keys.Count;

                string progressMessage = string.Format(Properties.Resources.progressMessage, processed, fileMap.Keys.Count);
                task.ReportProgress(progressPercentage, progressMessage);
            }
        }

        /// <summary>
        /// Shared launcher for the five simple operations; it only checks the connection, and any
        /// confirmation or permission check happens in the public caller.
        /// </summary>
        static void Operate(List<VaultItem> items,
            SimpleOperationType operationType,
            TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return;
            }

            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.ProgressMessage = string.Format(Properties.Resources.progressMessage, 0, items.Count);
            task.ProgressBarStyle = ProgressBarStyle.Continuous;
            task.AllowCancel = true;

            task.RunTask += new RunTaskEventHandler(operateTask_RunTask);
            task.TaskCompleted += handler;
            // The list and the operation type become args[0] and args[1] in operateTask_RunTask.
            task.Start(items, operationType);
        }

        static void operateTask_RunTask(object sender, object[] args)
        {
            LibrarianBackgroundTask task = (LibrarianBackgroundTask)sender;
            List<VaultItem> items = (List<VaultItem>)args[0];
            SimpleOperationType operationType = (SimpleOperationType)args[1];

            int processed = 0;
            int total = items.Count;
            foreach (VaultItem item in items)
            {
                // Checked before each item, so a cancel leaves the earlier items changed on the
                // server and in memory and skips the rest, including the args reset at the end.
                if (task.Cancelled)
                {
                    return;
                }

                switch (operationType)
                {
                    case SimpleOperationType.Lock:
                        VaultManagerForm.Instance.Interface.Lock(item.Path);
                        // After each server call the in-memory item is updated to match, so its
                        // Locked, LockUser or IsDeleted flags reflect the change without another
                        // Get.
                        item.Locked = true;
                        // The lock owner recorded locally is the current Windows account name.
                        item.LockUser = WindowsIdentity.GetCurrent().Name;
                        break;

                    case SimpleOperationType.Unlock:
                        VaultManagerForm.Instance.Interface.Unlock(item.Path);
                        item.Locked = false;
                        item.LockUser = "";
                        break;

                    case SimpleOperationType.Delete:
                        VaultManagerForm.Instance.Interface.Delete(item.Path, null);
                        item.IsDeleted = true;
                        break;

                    case SimpleOperationType.Undelete:
                        VaultManagerForm.Instance.Interface.Undelete(item.Path, null);
                        item.IsDeleted = false;
                        break;

                    // Purge changes no item flags; the item list is cleared from args after the
                    // loop instead.
                    case SimpleOperationType.Purge:
                        VaultManagerForm.Instance.Interface.Purge(item.Path);
                        break;
                }

                processed++;
                int progressPercentage = (100 * processed) / total;

                string progressMessage = string.Format(Properties.Resources.progressMessage, processed, total);
                task.ReportProgress(progressPercentage, progressMessage);
            }

            // Only a completed purge replaces args[0] with null; the other operations leave their
            // item list in args after the loop.
            if (operationType == SimpleOperationType.Purge)
            {
                args[0] = null;
            }
        }

        /// <summary>
        /// Sends the state picked in the dialog for each selected revision and copies its name into
        /// the in-memory item; cancellation is checked before each item.
        /// </summary>
        private static void changeStateTask_RunTask(object sender, object[] args)
        {
            LibrarianBackgroundTask task = (LibrarianBackgroundTask)sender;
            List<VaultItem> items = (List<VaultItem>)args[0];
            SubmitForm submitForm = (SubmitForm)args[1];

            int processed = 0;
            int total = items.Count;
            foreach (VaultItem item in items)
            {
                if (task.Cancelled)
                {
                    return;
                }

                string path = item.Path + "?r" + item.Revision.ToString();
                VaultManagerForm.Instance.WorkflowInterface.SetFileState(path, submitForm.SelectedFileState.Id, submitForm.Comments);
                item.State = submitForm.SelectedFileState.Name;

                processed++;
                int progressPercentage = (100 * processed) / total;
                string progressMessage = string.Format(Properties.Resources.progressMessage, processed, total);
                task.ReportProgress(progressPercentage, progressMessage);
            }
        }

        /// <summary>
        /// Copies each item into destinationFolder on the server, the item list and folder reaching
        /// copyTask_RunTask as args[0] and args[1].
        /// </summary>
        public static void Copy(List<VaultItem> items,
            string destinationFolder,
            TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return;
            }

            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.ProgressMessage = string.Format(Properties.Resources.progressMessage, 0, items.Count);
            task.ProgressBarStyle = ProgressBarStyle.Continuous;
            task.AllowCancel = true;

            task.RunTask += new RunTaskEventHandler(copyTask_RunTask);
            task.TaskCompleted += handler;
            task.Start(items, destinationFolder);
        }

        static void copyTask_RunTask(object sender, object[] args)
        {
            LibrarianBackgroundTask task = (LibrarianBackgroundTask)sender;
            List<VaultItem> items = (List<VaultItem>)args[0];
            string destinationFolder = (string)args[1];

            int processed = 0;
            int total = items.Count;
            foreach (VaultItem item in items)
            {
                // The combined destination path is used only in the comment; the server Copy call
                // receives the folder.
                string destinationPath = VaultPath.Combine(destinationFolder, item.Name);

                // Folders and files get different default comment texts, both filled with the
                // source path and the destination path.
                string comment = item.IsDirectory ?
                    string.Format(Properties.Resources.defaultCommentCopyFolder, item.Path, destinationPath) :
                    string.Format(Properties.Resources.defaultCommentCopyFile, item.Path, destinationPath);

                //Call the server to perform the copy action
                VaultManagerForm.Instance.Interface.Copy(item.Path, destinationFolder, comment);

                processed++;
                int progressPercentage = (100 * processed) / total;

                string progressMessage = string.Format(Properties.Resources.progressMessage, processed, total);
                task.ReportProgress(progressPercentage, progressMessage);
            }

            //We are done with the data. So the original dragged items can be removed.
            args[0] = null;
        }

        /// <summary>
        /// Copies one source folder in a single server call, so no progress message is set or
        /// reported for it.
        /// </summary>
        public static void CopyDirectory(string sourceDirectory,
            string destinationFolder,
            TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return;
            }

            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.AllowCancel = true;
            task.ProgressBarStyle = ProgressBarStyle.Continuous;

            task.RunTask += new RunTaskEventHandler(copyDirectoryTask_RunTask);
            task.TaskCompleted += handler;
            task.Start(sourceDirectory, destinationFolder);
        }

        static void copyDirectoryTask_RunTask(object sender, object[] args)
        {
            string sourceDirectory = (string) args[0];
            string destDirectory = (string) args[1];

            // The comment names the source and the destination directory as passed in.
            string comment = string.Format
                              (Properties.Resources.defaultCommentCopyFolder, sourceDirectory, destDirectory);

            //Call the server to perform the copy action
            VaultManagerForm.Instance.Interface.Copy(sourceDirectory, destDirectory, comment);
        }

        /// <summary>
        /// Moves the item to the target folder
        /// </summary>
        public static void Move(string item,
            string destinationFolder,
            TaskCompletedEventHandler handler)
        {
            // Wraps a single path in a VaultItem with just Path and Name; Path.GetFileName takes
            // the text after the last separator, for example "/docs/a.txt" gives "a.txt".
            List<VaultItem> items = new List<VaultItem>();
            VaultItem vItem = new VaultItem();
            vItem.Path = item;
            vItem.Name = Path.GetFileName(item);
            items.Add(vItem);
            Move(items, destinationFolder, handler);
        }

        /// <summary>
        /// Moves items in the background by renaming each to destinationFolder plus its Name; items
        /// whose target already exists are not moved.
        /// </summary>
        public static void Move(List<VaultItem> items,
            string destinationFolder,
            TaskCompletedEventHandler handler)
        {
            //Test for a valid connection
            if (!VaultActions.CanConnect())
            {
                return;
            }

            //start the background task
            LibrarianBackgroundTask task = new LibrarianBackgroundTask(VaultManagerForm.Instance);
            task.AllowCancel = true;
            task.ProgressBarStyle = ProgressBarStyle.Continuous;
            task.ProgressMessage = string.Format(Properties.Resources.progressMessage, 0, items.Count);


            task.RunTask += new RunTaskEventHandler(moveTask_RunTask);
            task.TaskCompleted += handler;
            task.Start(items, destinationFolder);
        }

        static void moveTask_RunTask(object sender, object[] args)
        {
            LibrarianBackgroundTask task = (LibrarianBackgroundTask)sender;
            List<VaultItem> items = (List<VaultItem>)args[0];
            List<VaultItem> conflicts = new List<VaultItem>();
            string destinationFolder = (string)args[1];

            int processed = 0;
            int total = items.Count;
            foreach (VaultItem item in items)
            {
                string destinationPath = VaultPath.Combine(destinationFolder, item.Name);

                // A destination that already exists is left untouched and the item is recorded as
                // a conflict rather than overwritten.
                if (VaultManagerForm.Instance.Interface.Exists(destinationPath) == false)
                {
                    string comment = string.Format(Properties.Resources.defaultCommentMoveFile, item.Path, destinationPath);

                    VaultManagerForm.Instance.Interface.Rename(item.Path, destinationPath, comment);
                }
                else
                {
                    conflicts.Add(item);
                }

                // Conflicts count as processed, so the bar still reaches 100 percent.
                processed++;

                //Update the progress bar
                int progressPercentage = (100 * processed) / total;

                string progressMessage = string.Format(Properties.Resources.progressMessage, processed, total);
                task.ReportProgress(progressPercentage, progressMessage);
            }

            //By default everything was moved successfully, no need to return
            //the source data back.
            if (conflicts.Count > 0)
            {
                // args[0] ends up holding only the unmoved items, or null when every item was
                // moved.
                args[0] = conflicts;
            }
            else
            {
                args[0] = null;
            }
        }

        /// <summary>
        /// Records a new comment by putting an item that carries only that comment to the path
        /// currently shown in the history pane, then refreshes that pane.
        /// </summary>
        public static void AddComment(VaultItem item)
        {
            if (!CanConnect())
            {
                return;
            }

            string[] path = { item.Path };

            SubmitForm form = new SubmitForm(path, SubmitForm.SubmitMode.Comment);
            // The dialog starts with an empty comment rather than any prefilled text.
            form.Comments = string.Empty;
            if (form.ShowDialog(VaultManagerForm.Instance) == DialogResult.Cancel)
            {
                return;
            }

            try
            {
                //Record the comment in the selected item and update the comment panel.
                item.Comment = form.Comments;

                //Send it to the server as a Put and update the history pane.
                string historyPath = VaultManagerForm.Instance.HistoryPane.GetCurrentPath();
                VaultItem historyItem = new VaultItem();
                historyItem.Comment = form.Comments;
                // The third argument is the leave-checked-out flag, passed as false here.
                VaultManagerForm.Instance.Interface.Put(historyPath, historyItem, false);

                VaultManagerForm.Instance.HistoryPane.RefreshView();
            }
            catch (Exception ex)
            {
                // Any failure in Put or the refresh is reported through Support.HandleException
                // instead of reaching the caller.
                Support.HandleException(ex);
            }
        }

        public static bool FileExists(string vaultDirectory, string fileName)
        {
            string vaultFile = VaultPath.Combine(vaultDirectory, fileName);

            // Joins the folder and name with VaultPath.Combine and asks the server whether that
            // path exists.
            return FileExists(vaultFile);
        }

        public static bool FileExists(string vaultFile)
        {
            return VaultManagerForm.Instance.Interface.Exists(vaultFile);
        }

        /// <summary>
        /// Returns full paths of every file below directory, searching all subfolders.
        /// </summary>
        static List<string> GetLocalFiles(string directory)
        {
            List<string> files = new List<string>();

            string[] filePaths = System.IO.Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories);

            foreach (string path in filePaths)
            {
                var fileInfo = new FileInfo(path);
                //Exclude system/hidden files
                if ((fileInfo.Attributes & (FileAttributes.Hidden | FileAttributes.System)) == 0)
                {
                    files.Add(fileInfo.FullName);
                }
            }

            return files;
        }

        public static FileState GetFileState(VaultItem item)
        {
            return GetFileState(item, null);
        }

        /// <summary>
        /// Finds the workflow state whose Name equals item.State; passing states lets a caller
        /// reuse one list for many items instead of fetching the states from the server each time.
        /// </summary>
        public static FileState GetFileState(VaultItem item,
            System.Collections.ObjectModel.ReadOnlyCollection<FileState> states)
        {
            System.Collections.ObjectModel.ReadOnlyCollection<FileState> stateCollection = null;
            if (states != null)
            {
                stateCollection = states;
            }
            else
            {
                try
                {
                    stateCollection = VaultManagerForm.Instance.WorkflowInterface.GetStates();
                }
                catch (VaultException ex)
                {
                    Support.HandleException(ex);
                    stateCollection = null;
                }
            }

            if (stateCollection != null)
            {
                foreach (FileState fileState in stateCollection)
                {
                    // Plain string equality, so the match is case-sensitive and the first matching
                    // state wins.
                    if (fileState.Name == item.State)
                    {
                        return fileState;
                    }
                }
            }
            //State not found, send null state
            return null;
        }

        /// <summary>
        /// Test to that we can connect to the default repository
        /// </summary>
        public static bool CanConnect()
        {
            // Every background action above calls this before starting its task; a failed Connect
            // is reported to the user here, so callers just return.
            try
            {
                VaultManagerForm.Instance.Interface.Connect();
            }
            catch (Exception ex)
            {
                Support.HandleException(ex);
                return false;
            }

            return true;
        }
    }
}
