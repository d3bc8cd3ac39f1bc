namespace Librarian.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Librarian.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string _Action {
            get {
                return ResourceManager.GetString("_Action", resourceCulture);
            }
        }

        internal static string _Comment {
            get {
                return ResourceManager.GetString("_Comment", resourceCulture);
            }
        }

        internal static string _Computer {
            get {
                return ResourceManager.GetString("_Computer", resourceCulture);
            }
        }

        internal static string _Created {
            get {
                return ResourceManager.GetString("_Created", resourceCulture);
            }
        }

        internal static string _DisplayName {
            get {
                return ResourceManager.GetString("_DisplayName", resourceCulture);
            }
        }

        internal static string _FileFields {
            get {
                return ResourceManager.GetString("_FileFields", resourceCulture);
            }
        }

        internal static string _HistoryFields {
            get {
                return ResourceManager.GetString("_HistoryFields", resourceCulture);
            }
        }

        internal static string _LastModified {
            get {
                return ResourceManager.GetString("_LastModified", resourceCulture);
            }
        }

        internal static string _LastModifiedBy {
            get {
                return ResourceManager.GetString("_LastModifiedBy", resourceCulture);
            }
        }

        internal static string _LoginWithDomain {
            get {
                return ResourceManager.GetString("_LoginWithDomain", resourceCulture);
            }
        }

        internal static string _LoginWithoutDomain {
            get {
                return ResourceManager.GetString("_LoginWithoutDomain", resourceCulture);
            }
        }

        internal static string _Name {
            get {
                return ResourceManager.GetString("_Name", resourceCulture);
            }
        }

        internal static string _Revsion {
            get {
                return ResourceManager.GetString("_Revsion", resourceCulture);
            }
        }

        internal static string _Size {
            get {
                return ResourceManager.GetString("_Size", resourceCulture);
            }
        }

        internal static string _State {
            get {
                return ResourceManager.GetString("_State", resourceCulture);
            }
        }

        internal static string _Time {
            get {
                return ResourceManager.GetString("_Time", resourceCulture);
            }
        }

        internal static string _Undefined {
            get {
                return ResourceManager.GetString("_Undefined", resourceCulture);
            }
        }

        internal static string _User {
            get {
                return ResourceManager.GetString("_User", resourceCulture);
            }
        }

        internal static string _UserPrincipalName {
            get {
                return ResourceManager.GetString("_UserPrincipalName", resourceCulture);
            }
        }

        internal static string aboutSubTitle {
            get {
                return ResourceManager.GetString("aboutSubTitle", resourceCulture);
            }
        }

        internal static string addButtonText {
            get {
                return ResourceManager.GetString("addButtonText", resourceCulture);
            }
        }

        internal static string addFiles {
            get {
                return ResourceManager.GetString("addFiles", resourceCulture);
            }
        }

        internal static string addInProgress {
            get {
                return ResourceManager.GetString("addInProgress", resourceCulture);
            }
        }

        internal static string allowOnAddOrCheckingError {
            get {
                return ResourceManager.GetString("allowOnAddOrCheckingError", resourceCulture);
            }
        }

        internal static string blankFileNameWarning {
            get {
                return ResourceManager.GetString("blankFileNameWarning", resourceCulture);
            }
        }

        internal static string blankFileStateSelectionMessage {
            get {
                return ResourceManager.GetString("blankFileStateSelectionMessage", resourceCulture);
            }
        }

        internal static string buttonCancel {
            get {
                return ResourceManager.GetString("buttonCancel", resourceCulture);
            }
        }

        internal static string buttonPurge {
            get {
                return ResourceManager.GetString("buttonPurge", resourceCulture);
            }
        }

        internal static string bytes {
            get {
                return ResourceManager.GetString("bytes", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Cancel {
            get {
                object obj = ResourceManager.GetObject("Cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ChangeState {
            get {
                object obj = ResourceManager.GetObject("ChangeState", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckIn {
            get {
                object obj = ResourceManager.GetObject("CheckIn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string checkInButtonText {
            get {
                return ResourceManager.GetString("checkInButtonText", resourceCulture);
            }
        }

        internal static string checkInFiles {
            get {
                return ResourceManager.GetString("checkInFiles", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap CheckOut {
            get {
                object obj = ResourceManager.GetObject("CheckOut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string checkOutButtonText {
            get {
                return ResourceManager.GetString("checkOutButtonText", resourceCulture);
            }
        }

        internal static string checkOutFileDialogTitle {
            get {
                return ResourceManager.GetString("checkOutFileDialogTitle", resourceCulture);
            }
        }

        internal static string commentRollback {
            get {
                return ResourceManager.GetString("commentRollback", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Comments {
            get {
                object obj = ResourceManager.GetObject("Comments", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string connectingToSystemDatabase {
            get {
                return ResourceManager.GetString("connectingToSystemDatabase", resourceCulture);
            }
        }

        internal static string connectionInProgress {
            get {
                return ResourceManager.GetString("connectionInProgress", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string copyHere {
            get {
                return ResourceManager.GetString("copyHere", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Cut {
            get {
                object obj = ResourceManager.GetObject("Cut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string defaultCommentCopyFile {
            get {
                return ResourceManager.GetString("defaultCommentCopyFile", resourceCulture);
            }
        }

        internal static string defaultCommentCopyFolder {
            get {
                return ResourceManager.GetString("defaultCommentCopyFolder", resourceCulture);
            }
        }

        internal static string defaultCommentMoveFile {
            get {
                return ResourceManager.GetString("defaultCommentMoveFile", resourceCulture);
            }
        }

        internal static string defaultCommentMoveFolder {
            get {
                return ResourceManager.GetString("defaultCommentMoveFolder", resourceCulture);
            }
        }

        internal static string defaultCommentRenameFile {
            get {
                return ResourceManager.GetString("defaultCommentRenameFile", resourceCulture);
            }
        }

        internal static string defaultCommentRenameFolder {
            get {
                return ResourceManager.GetString("defaultCommentRenameFolder", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string deleted {
            get {
                return ResourceManager.GetString("deleted", resourceCulture);
            }
        }

        internal static string denyChangeStateMessage {
            get {
                return ResourceManager.GetString("denyChangeStateMessage", resourceCulture);
            }
        }

        internal static string denyFileStatesMessage {
            get {
                return ResourceManager.GetString("denyFileStatesMessage", resourceCulture);
            }
        }

        internal static string denyMessage {
            get {
                return ResourceManager.GetString("denyMessage", resourceCulture);
            }
        }

        internal static string denyOpenFileMessage {
            get {
                return ResourceManager.GetString("denyOpenFileMessage", resourceCulture);
            }
        }

        internal static string directoryDeletePrompt {
            get {
                return ResourceManager.GetString("directoryDeletePrompt", resourceCulture);
            }
        }

        internal static string directoryDeleteRootNodeError {
            get {
                return ResourceManager.GetString("directoryDeleteRootNodeError", resourceCulture);
            }
        }

        internal static string directoryDropNotAllowed {
            get {
                return ResourceManager.GetString("directoryDropNotAllowed", resourceCulture);
            }
        }

        internal static string draftInProgressWarning {
            get {
                return ResourceManager.GetString("draftInProgressWarning", resourceCulture);
            }
        }

        internal static string duplicateNodeMessage {
            get {
                return ResourceManager.GetString("duplicateNodeMessage", resourceCulture);
            }
        }

        internal static string expiredTrial {
            get {
                return ResourceManager.GetString("expiredTrial", resourceCulture);
            }
        }

        internal static string expiredTrialMessage {
            get {
                return ResourceManager.GetString("expiredTrialMessage", resourceCulture);
            }
        }

        internal static string fileAlreadyExistsTitle {
            get {
                return ResourceManager.GetString("fileAlreadyExistsTitle", resourceCulture);
            }
        }

        internal static string fileDeletePrompt {
            get {
                return ResourceManager.GetString("fileDeletePrompt", resourceCulture);
            }
        }

        internal static string fileFilterBartenderFormats {
            get {
                return ResourceManager.GetString("fileFilterBartenderFormats", resourceCulture);
            }
        }

        internal static string fileFilterWorkflowSettings {
            get {
                return ResourceManager.GetString("fileFilterWorkflowSettings", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap FileHistory {
            get {
                object obj = ResourceManager.GetObject("FileHistory", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string fileLockedMessage {
            get {
                return ResourceManager.GetString("fileLockedMessage", resourceCulture);
            }
        }

        internal static string filePaneItemToolTip {
            get {
                return ResourceManager.GetString("filePaneItemToolTip", resourceCulture);
            }
        }

        internal static string filePaneTitle {
            get {
                return ResourceManager.GetString("filePaneTitle", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Files {
            get {
                object obj = ResourceManager.GetObject("Files", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string folderPaneTitle {
            get {
                return ResourceManager.GetString("folderPaneTitle", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Folders {
            get {
                object obj = ResourceManager.GetObject("Folders", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string getButtonText {
            get {
                return ResourceManager.GetString("getButtonText", resourceCulture);
            }
        }

        internal static string getFiles {
            get {
                return ResourceManager.GetString("getFiles", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Help {
            get {
                object obj = ResourceManager.GetObject("Help", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string historyPaneTitle {
            get {
                return ResourceManager.GetString("historyPaneTitle", resourceCulture);
            }
        }

        internal static string invalidCharacterWarning {
            get {
                return ResourceManager.GetString("invalidCharacterWarning", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Librarian {
            get {
                object obj = ResourceManager.GetObject("Librarian", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap Library {
            get {
                object obj = ResourceManager.GetObject("Library", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string menuItemFieldChooser {
            get {
                return ResourceManager.GetString("menuItemFieldChooser", resourceCulture);
            }
        }

        internal static string menuItemFitToVisibleWidth {
            get {
                return ResourceManager.GetString("menuItemFitToVisibleWidth", resourceCulture);
            }
        }

        internal static string menuItemShowCellBorders {
            get {
                return ResourceManager.GetString("menuItemShowCellBorders", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap MoveDown {
            get {
                object obj = ResourceManager.GetObject("MoveDown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string moveHere {
            get {
                return ResourceManager.GetString("moveHere", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap MoveUp {
            get {
                object obj = ResourceManager.GetObject("MoveUp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string newFileStateName {
            get {
                return ResourceManager.GetString("newFileStateName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap NewFolder {
            get {
                object obj = ResourceManager.GetObject("NewFolder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string newFolderName {
            get {
                return ResourceManager.GetString("newFolderName", resourceCulture);
            }
        }

        internal static string newFolderNameWithNumber {
            get {
                return ResourceManager.GetString("newFolderNameWithNumber", resourceCulture);
            }
        }

        internal static string noItemsToShow {
            get {
                return ResourceManager.GetString("noItemsToShow", resourceCulture);
            }
        }

        internal static string noStatesDefined {
            get {
                return ResourceManager.GetString("noStatesDefined", resourceCulture);
            }
        }

        internal static string notifyChangeRequiresRestart {
            get {
                return ResourceManager.GetString("notifyChangeRequiresRestart", resourceCulture);
            }
        }

        internal static string openWorkflowSetup {
            get {
                return ResourceManager.GetString("openWorkflowSetup", resourceCulture);
            }
        }

        internal static string overwritePromptMessage {
            get {
                return ResourceManager.GetString("overwritePromptMessage", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Plus {
            get {
                object obj = ResourceManager.GetObject("Plus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string progressMessage {
            get {
                return ResourceManager.GetString("progressMessage", resourceCulture);
            }
        }

        internal static string properties {
            get {
                return ResourceManager.GetString("properties", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap PropertiesImage {
            get {
                object obj = ResourceManager.GetObject("PropertiesImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string purgeDeletedWarning {
            get {
                return ResourceManager.GetString("purgeDeletedWarning", resourceCulture);
            }
        }

        internal static string purgeProgressMessage {
            get {
                return ResourceManager.GetString("purgeProgressMessage", resourceCulture);
            }
        }

        internal static string purgeSelectedWarning {
            get {
                return ResourceManager.GetString("purgeSelectedWarning", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Refresh {
            get {
                object obj = ResourceManager.GetObject("Refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Rename {
            get {
                object obj = ResourceManager.GetObject("Rename", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string renameWarning {
            get {
                return ResourceManager.GetString("renameWarning", resourceCulture);
            }
        }

        internal static string requiresEnterpriseLicense {
            get {
                return ResourceManager.GetString("requiresEnterpriseLicense", resourceCulture);
            }
        }

        internal static string restartNotifyTitle {
            get {
                return ResourceManager.GetString("restartNotifyTitle", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Rollback {
            get {
                object obj = ResourceManager.GetObject("Rollback", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string rootDirectoryName {
            get {
                return ResourceManager.GetString("rootDirectoryName", resourceCulture);
            }
        }

        internal static string selectedFilesDoNotExist {
            get {
                return ResourceManager.GetString("selectedFilesDoNotExist", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Settings {
            get {
                object obj = ResourceManager.GetObject("Settings", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string stateExistsError {
            get {
                return ResourceManager.GetString("stateExistsError", resourceCulture);
            }
        }

        internal static string statusCheckedIn {
            get {
                return ResourceManager.GetString("statusCheckedIn", resourceCulture);
            }
        }

        internal static string statusCheckedOut {
            get {
                return ResourceManager.GetString("statusCheckedOut", resourceCulture);
            }
        }

        internal static string trial {
            get {
                return ResourceManager.GetString("trial", resourceCulture);
            }
        }

        internal static string unknownNodeMessage {
            get {
                return ResourceManager.GetString("unknownNodeMessage", resourceCulture);
            }
        }

        internal static string unusedStatesExplanation {
            get {
                return ResourceManager.GetString("unusedStatesExplanation", resourceCulture);
            }
        }

        internal static string unusedStatesHeader {
            get {
                return ResourceManager.GetString("unusedStatesHeader", resourceCulture);
            }
        }

        internal static string updateWorkflowError {
            get {
                return ResourceManager.GetString("updateWorkflowError", resourceCulture);
            }
        }

        internal static string updating {
            get {
                return ResourceManager.GetString("updating", resourceCulture);
            }
        }

        internal static string updatingWorkflowMessage {
            get {
                return ResourceManager.GetString("updatingWorkflowMessage", resourceCulture);
            }
        }

        internal static string useWindowsSetting {
            get {
                return ResourceManager.GetString("useWindowsSetting", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Workflow {
            get {
                object obj = ResourceManager.GetObject("Workflow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string workflowDeletedPrompt {
            get {
                return ResourceManager.GetString("workflowDeletedPrompt", resourceCulture);
            }
        }

        internal static string workflowImportError {
            get {
                return ResourceManager.GetString("workflowImportError", resourceCulture);
            }
        }

        internal static string workflowTitle {
            get {
                return ResourceManager.GetString("workflowTitle", resourceCulture);
            }
        }
    }
}
