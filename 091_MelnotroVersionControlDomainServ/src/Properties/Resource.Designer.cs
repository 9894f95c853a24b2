namespace Melnotro.VersionControl.DomainServices.Properties
{
    using System.Reflection;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melnotro.VersionControl.DomainServices.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string AheadOfServer {
            get {
                return ResourceManager.GetString("AheadOfServer", resourceCulture);
            }
        }

        public static string ConflictStatus {
            get {
                return ResourceManager.GetString("ConflictStatus", resourceCulture);
            }
        }
       
        public static string CopyPasteService_PathTooLong {
            get {
                return ResourceManager.GetString("CopyPasteService_PathTooLong", resourceCulture);
            }
        }

        public static string CopyPasteService_SamePasteSource {
            get {
                return ResourceManager.GetString("CopyPasteService_SamePasteSource", resourceCulture);
            }
        }

        public static string DeleteCommand_MultipleFileConfirmation {
            get {
                return ResourceManager.GetString("DeleteCommand_MultipleFileConfirmation", resourceCulture);
            }
        }

        public static string DeleteCommand_SingleFileConfirmation {
            get {
                return ResourceManager.GetString("DeleteCommand_SingleFileConfirmation", resourceCulture);
            }
        }

        public static string DeletedStatus {
            get {
                return ResourceManager.GetString("DeletedStatus", resourceCulture);
            }
        }

        public static string DeleteReadOnlyFile {
            get {
                return ResourceManager.GetString("DeleteReadOnlyFile", resourceCulture);
            }
        }

        public static string DialogCaption_ServerModuleName {
            get {
                return ResourceManager.GetString("DialogCaption_ServerModuleName", resourceCulture);
            }
        }

        public static string EventCommitToVCS {
            get {
                return ResourceManager.GetString("EventCommitToVCS", resourceCulture);
            }
        }

        public static string EventModifyDocument {
            get {
                return ResourceManager.GetString("EventModifyDocument", resourceCulture);
            }
        }
        public static string EventOpenDocument {
            get {
                return ResourceManager.GetString("EventOpenDocument", resourceCulture);
            }
        }

        public static string EventSaveToFile {
            get {
                return ResourceManager.GetString("EventSaveToFile", resourceCulture);
            }
        }

        public static string EventSaveToHistory {
            get {
                return ResourceManager.GetString("EventSaveToHistory", resourceCulture);
            }
        }

        public static string FolderAlreadyExists {
            get {
                return ResourceManager.GetString("FolderAlreadyExists", resourceCulture);
            }
        }

        public static string InconsistentStatus {
            get {
                return ResourceManager.GetString("InconsistentStatus", resourceCulture);
            }
        }

        public static string Label_NoLabel {
            get {
                return ResourceManager.GetString("Label_NoLabel", resourceCulture);
            }
        }

        public static string Label_Revision {
            get {
                return ResourceManager.GetString("Label_Revision", resourceCulture);
            }
        }

        public static string Label_Version {
            get {
                return ResourceManager.GetString("Label_Version", resourceCulture);
            }
        }

        public static string LabelConfirmationMessage_Newlabel {
            get {
                return ResourceManager.GetString("LabelConfirmationMessage_Newlabel", resourceCulture);
            }
        }

        public static string LastSavedContents {
            get {
                return ResourceManager.GetString("LastSavedContents", resourceCulture);
            }
        }

        public static string LatestSavedVersionString {
            get {
                return ResourceManager.GetString("LatestSavedVersionString", resourceCulture);
            }
        }

        public static string LockedByMeStatus {
            get {
                return ResourceManager.GetString("LockedByMeStatus", resourceCulture);
            }
        }

        public static string LockedBySomeoneElseStatus {
            get {
                return ResourceManager.GetString("LockedBySomeoneElseStatus", resourceCulture);
            }
        }

        public static string LostChangesConfirmation {
            get {
                return ResourceManager.GetString("LostChangesConfirmation", resourceCulture);
            }
        }

        public static string MissingStatus {
            get {
                return ResourceManager.GetString("MissingStatus", resourceCulture);
            }
        }

        public static string ModifiedAndLockedByMeStatus {
            get {
                return ResourceManager.GetString("ModifiedAndLockedByMeStatus", resourceCulture);
            }
        }

        public static string ModifiedAndLockedBySomeoneElseStatus {
            get {
                return ResourceManager.GetString("ModifiedAndLockedBySomeoneElseStatus", resourceCulture);
            }
        }

        public static string ModifiedOpenDocumentString {
            get {
                return ResourceManager.GetString("ModifiedOpenDocumentString", resourceCulture);
            }
        }

        public static string ModifiedStatus {
            get {
                return ResourceManager.GetString("ModifiedStatus", resourceCulture);
            }
        }

        public static string NewFolderName {
            get {
                return ResourceManager.GetString("NewFolderName", resourceCulture);
            }
        }

        public static string NoModificationStatus {
            get {
                return ResourceManager.GetString("NoModificationStatus", resourceCulture);
            }
        }

        public static string NotInVersionControlStatus {
            get {
                return ResourceManager.GetString("NotInVersionControlStatus", resourceCulture);
            }
        }

        public static string OpenDocument {
            get {
                return ResourceManager.GetString("OpenDocument", resourceCulture);
            }
        }

        public static string OutOfDateStatus {
            get {
                return ResourceManager.GetString("OutOfDateStatus", resourceCulture);
            }
        }

        public static string RefreshingStatus {
            get {
                return ResourceManager.GetString("RefreshingStatus", resourceCulture);
            }
        }

        public static string ResolveConflictConfirmationMessage {
            get {
                return ResourceManager.GetString("ResolveConflictConfirmationMessage", resourceCulture);
            }
        }

        public static string RevertMultipleFilesConfirmationMessage {
            get {
                return ResourceManager.GetString("RevertMultipleFilesConfirmationMessage", resourceCulture);
            }
        }

        public static string RevertSingleFileConfirmationMessageMask {
            get {
                return ResourceManager.GetString("RevertSingleFileConfirmationMessageMask", resourceCulture);
            }
        }

        public static string SavingToCloudStatus {
            get {
                return ResourceManager.GetString("SavingToCloudStatus", resourceCulture);
            }
        }

        public static string ScheduledForAdditionStatus {
            get {
                return ResourceManager.GetString("ScheduledForAdditionStatus", resourceCulture);
            }
        }

        public static string ScheduledForDeletionStatus {
            get {
                return ResourceManager.GetString("ScheduledForDeletionStatus", resourceCulture);
            }
        }

        public static string RenamedStatus {
            get {
                return ResourceManager.GetString("RenamedStatus", resourceCulture);
            }
        }

        public static string SvnDbLib_ConfirmCheckoutMessage {
            get {
                return ResourceManager.GetString("SvnDbLib_ConfirmCheckoutMessage", resourceCulture);
            }
        }

        public static string UnchangedOpenDocumentString {
            get {
                return ResourceManager.GetString("UnchangedOpenDocumentString", resourceCulture);
            }
        }
    }
}
