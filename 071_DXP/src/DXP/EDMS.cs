/*
 * Finds the EDMS manager objects and answers questions about vault documents. GetDxpServerManager
 * and GetAfsManager load a native library on first use and keep its handle in one shared static
 * field. Each then calls an exported entry point and wraps the returned COM pointer. The
 * connectivity, comments-preference and workspace queries build on these getters and return null
 * or false as soon as any link in the chain is missing. IsDocumentFileLessEditing checks a
 * revision info file that sits next to a document. EvaluateEDM_SpecialString formats item and
 * revision identifiers.
 */
using System;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using System.IO;
using Melnotro.Dxp.Interfaces;

namespace DXP
{
    public static class Edms
    {
        /// <summary>
        /// Parameter names used as keys in the revision info parameter list. IsVaultFileLessEditing
        /// requires FullDocumentPath and the vault, item, content type and revision keys.
        /// </summary>
        public static class Consts
        {
            public const string cParamName_VaultGUID       = "VaultGUID";
            public const string cParamName_ItemGUID        = "ItemGUID";
            public const string cParamName_FolderGUID      = "FolderGUID";
            public const string cParamName_RevisionGUID    = "RevisionGUID";
            public const string cParamName_VaultHRID       = "VaultHRID";
            public const string cParamName_ContentTypeGUID = "ContentTypeGUID";
            public const string cParamName_RevisionHRID    = "RevisionHRID";
            public const string cParamName_FullDocPath     = "FullDocumentPath";
            public const string cParamName_SimpleMode      = "SimpleUploadMode";
            public const string cParamName_HideMode        = "HideMode";
            public const string cParamName_FileExt         = "FileExt";
            public const string cParamName_DocType         = "DocType";
            public const string cParamName_DocExt          = "DocExt";
        }

        /// <summary>
        /// This file must sit in the same directory as the document being checked.
        /// </summary>
        private const string cFileLessEditingRevisionInfoFileName = "Revision.Info";
        private const int cFileLessEditingRevisionInfoHeaderSize = 4;   // first 4b are version

        /// <summary>
        /// Shared by both manager getters. While it stays zero after a failed load, every later
        /// call tries to load the library again.
        /// </summary>
        private static IntPtr edmsInterfaceLibraryHandle;

        public static Rt_EDMS.IEDMS_DXPServerManager GetDxpServerManager()
        {
            Rt_EDMS.IEDMS_DXPServerManager result = null;
            if (edmsInterfaceLibraryHandle == IntPtr.Zero)
            {
                // The system path is concatenated directly with the file name, so it has to end
                // with a directory separator.
                edmsInterfaceLibraryHandle = WindowsAPI.LoadLibrary(Utils.MelnotroSystemPath + "EDMSInterface.dll");
            }
            if (edmsInterfaceLibraryHandle != IntPtr.Zero)
            {
                // The entry point is looked up on every call. The delegate writes an interface
                // pointer to its out parameter, and a zero return means success.
                var getDXPServerManagerFunction = (InterfaceEntry)WindowsAPI.GetFunctionAddress(edmsInterfaceLibraryHandle,
                    "API_GetEDMS_DXPServerManager", typeof(InterfaceEntry));

                if (getDXPServerManagerFunction(out var getDXPServerManagerFunctionResult) == 0)
                {
                    // The as cast yields null if the object lacks the interface, which sends
                    // control to the fallback below.
                    result = Marshal.GetObjectForIUnknown(getDXPServerManagerFunctionResult) as Rt_EDMS.IEDMS_DXPServerManager;
                }
            }
            // A managed host without the EDMS library is its own server manager.
            return result ?? GlobalVars.Client as Rt_EDMS.IEDMS_DXPServerManager;
        }
        /// <summary>
        /// Same loading steps as GetDxpServerManager but with no fallback, so this returns null
        /// whenever the library, the entry point or the cast fails.
        /// </summary>
        public static Rt_EDMS.IEDMS_AFSManager GetAfsManager()
        {
            Rt_EDMS.IEDMS_AFSManager result = null;
            if (edmsInterfaceLibraryHandle == IntPtr.Zero)
            {
                edmsInterfaceLibraryHandle = WindowsAPI.LoadLibrary(Utils.MelnotroSystemPath + "EDMSInterface.dll");
            }
            if (edmsInterfaceLibraryHandle != IntPtr.Zero)
            {
                var getAfsManagerFunction = (InterfaceEntry)WindowsAPI.GetFunctionAddress(edmsInterfaceLibraryHandle,
                    "API_GetEDMS_AFSManager", typeof(InterfaceEntry));

                if (getAfsManagerFunction(out var getAfsManagerFunctionResult) == 0)
                {
                    result = Marshal.GetObjectForIUnknown(getAfsManagerFunctionResult) as Rt_EDMS.IEDMS_AFSManager;
                }
            }
            return result;
        }

        public static Rt_EDMS.IEDMS_ConnectivityMonitor GetConnectivityMonitor()
        {
            // Null when no server manager can be obtained.
            return GetDxpServerManager()?.GetConnectivityMonitor();
        }

        /// <summary>
        /// True only when the document exists, Revision.Info exists in its directory, and the info
        /// file's parameters describe this exact document.
        /// </summary>
        public static bool IsDocumentFileLessEditing(string fileName)
        {
            string infoFile = Path.Combine(Path.GetDirectoryName(fileName), cFileLessEditingRevisionInfoFileName);
            // The && chain short-circuits, so the info file is opened only after both files are
            // confirmed to exist.
            return System.IO.File.Exists(fileName) && System.IO.File.Exists(infoFile) &&
                   IsVaultFileLessEditing(fileName, infoFile);
        }
        /// <summary>
        /// Returns an empty string when the needed item or revision is null, when a requested level
        /// does not exist, or when stringType has no case here.
        /// </summary>
        public static string EvaluateEDM_SpecialString(Rt_EDMS.IULB_Item item, Rt_EDMS.IULB_ItemRevision revision, Rt_EDMS.TEDM_SpecialString stringType)
        {
            string result = string.Empty;
            switch (stringType)
            {
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_ItemHRID:
                    if (item != null)
                        result = item.GetHRID();
                    break;                
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionId:
                    if (revision != null)
                        result = revision.GetRevisionId();
                    break;
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionHRID:
                    if (revision != null)
                        result = revision.GetHRID();
                    break;
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionIdMajor:
                    // Level cases need enough levels. Major needs one, minor two and sub-minor
                    // three, so asking for minor on a one-level revision returns an empty string.
                    if ((revision != null ? revision.GetRevisionIdLevelCount() : 0) > 0)
                        result = revision.GetRevisionIdLevel(0);
                    break;
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionIdMinor:
                    if ((revision != null ? revision.GetRevisionIdLevelCount() : 0) > 1)
                        result = revision.GetRevisionIdLevel(1);
                    break;
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionIdSubMinor:
                    if ((revision != null ? revision.GetRevisionIdLevelCount() : 0) > 2)
                        result = revision.GetRevisionIdLevel(2);
                    break;
                // Builds the string by prepending: level 0 first, then separator 0, then level 1.
                // With levels "A", "1" and separator "." the trace is "A" → ".A" → "1.A".
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionIdMajorMinor:
                    if (revision != null)
                    {
                        int idLevelCnt = revision.GetRevisionIdLevelCount();
                        if (idLevelCnt > 0)
                            result = revision.GetRevisionIdLevel(0);
                        if (revision.GetRevisionIdSeparatorCount() > 0)
                            result = revision.GetRevisionIdSeparator(0) + result;
                        if (idLevelCnt > 1)
                            result = revision.GetRevisionIdLevel(1) + result;
                    }                   
                    break;
                // Same prepending pattern, giving separator 2 + level 2 + separator 1 + level 1.
                // Any part whose level or separator is missing is left out.
                case Rt_EDMS.TEDM_SpecialString.kEDM_SS_RevisionIdMinorSubMinor:
                    if (revision != null)
                    {
                        int idLevelCnt = revision.GetRevisionIdLevelCount();
                        if (idLevelCnt > 1)
                            result = revision.GetRevisionIdLevel(1);
                        if (revision.GetRevisionIdSeparatorCount() > 1)
                            result = revision.GetRevisionIdSeparator(1) + result;
                        if (idLevelCnt > 2)
                            result = revision.GetRevisionIdLevel(2) + result;
                        if (revision.GetRevisionIdSeparatorCount() > 2)
                            result = revision.GetRevisionIdSeparator(2) + result;
                    }                   
                    break;
            }

            return result;
        }

        /// <summary>
        /// Prefers the manager's existing comments service and otherwise gets or creates a custom
        /// one with two empty arguments. Null if the manager or both services are unavailable.
        /// </summary>
        public static Rt_EDMS.IEDMS_CommentsServicePreferences GetCurrentCommentsServicePreferences()
        {
            Rt_EDMS.IEDMS_DXPServerManager manager = GetDxpServerManager();
            if (manager == null)
                return null;

            Rt_EDMS.IEDMS_CommentsService service = manager.GetCommentsService();
            if (service == null)
                service = manager.GetOrCreateCustomCommentsService(string.Empty, string.Empty);
            if (service == null)
                return null;

            return service.Preferences();
        }

        /// <summary>
        /// Reads the info file's first text line after the header and requires it to name this
        /// document and carry every identifying key.
        /// </summary>
        private static bool IsVaultFileLessEditing(string fileName, string infoFile)
        {
            string infoFileData = string.Empty;
            using (FileStream fileStream = File.OpenRead(infoFile))
            {
                var buffer = new byte[cFileLessEditingRevisionInfoHeaderSize];
                // Consumes the version header so that the StreamReader starts at the text that
                // follows it.
                fileStream.Read(buffer, 0, cFileLessEditingRevisionInfoHeaderSize);
                // Disposing the reader also disposes the file stream. The outer using then
                // disposes it a second time, which FileStream allows.
                using (var reader = new StreamReader(fileStream))
                {
                    infoFileData = reader.ReadLine();
                }
            }

            ParameterList pairs = new ParameterList(infoFileData);

            var docPathPair = pairs.FindParameter(Consts.cParamName_FullDocPath);
            var fullDocPathInfo = docPathPair?.Value;

            // The recorded path must equal fileName ignoring case. The other six keys only have to
            // be present, and their values are not checked.
            bool isValid = docPathPair != null && fileName.Equals(fullDocPathInfo, StringComparison.OrdinalIgnoreCase)
                && pairs.FindParameter(Consts.cParamName_VaultGUID) != null
                && pairs.FindParameter(Consts.cParamName_VaultHRID) != null
                && pairs.FindParameter(Consts.cParamName_ItemGUID) != null
                && pairs.FindParameter(Consts.cParamName_ContentTypeGUID) != null
                && pairs.FindParameter(Consts.cParamName_RevisionGUID) != null
                && pairs.FindParameter(Consts.cParamName_RevisionHRID) != null
                ;

            return isValid;
        }

        /// <summary>
        /// True only when the server manager, its enterprise vault and the AFS manager all exist
        /// and the AFS manager reports that vault as a workspace.
        /// </summary>
        public static bool IsConnectedToWorkspace()
        {
            Rt_EDMS.IEDMS_DXPServerManager manager = GetDxpServerManager();
            if (manager == null)
                return false;

            Rt_EDMS.IEDMS_Vault vault = manager.GetEnterpriseVault();
            if (vault == null)
                return false;

            Rt_EDMS.IEDMS_AFSManager afsManager = GetAfsManager();
            if (afsManager == null)
                return false;

            return afsManager.IsWorkspace(vault);
        }
    }
}
