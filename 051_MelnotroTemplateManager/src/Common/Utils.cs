/*
 * Static helpers that map each template kind to its content-type GUID, document-kind string,
 * allowed file extensions and file-dialog filter text, and that wrap calls to the server vault.
 * Vault calls send their results through HandleVaultResult and HandleFirstEditResult, which turn a
 * failed or missing response into an Exception, so code after them runs only on success.
 * GetOrCreateTemplateFolder first asks GetTemplateFolderByContentType and otherwise walks a fixed
 * folder path from GetTemplateFolderStructure, creating and sharing each missing level in turn.
 * The login helpers fetch the DXP server manager on every call and treat an empty session ID as
 * logged out; GetLoggedinVault and IsLifecycleFeatureAvailable build on them.
 */
using Melnotro.TemplateManager.UI;
using static Basic.DotNetHelpers;
using DXP;
using EDP;
using RT_ClientServerInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.CodeDom.Compiler;
using Rt_EDMS;
using RT_Workspace;
using TEDMS_VaultFlag = Rt_EDMS.TEDMS_VaultFlag;
using TEDM_ObjectClass = Rt_EDMS.TEDM_ObjectClass;
using RT_ObjectIterator;
using RT_ProductFeatureInterfaces;
using RT_InterfaceListAdapter;

namespace Melnotro.TemplateManager.Common
{
    public static partial class Utils
    {
        #region Fields

        /// <summary>
        /// Passed as the allowed-permissions value of the organization-scoped ACL entry that
        /// GetOrCreateFolder adds to each folder it creates.
        /// </summary>
        public const int PermissionReadWrite = 15;

        #endregion

        #region Methods

        /// <summary>
        /// Ordinal and case-insensitive, so "abc" equals "ABC"; two nulls compare equal, and null
        /// against any non-null string is false.
        /// </summary>
        public static bool IsSameText(string value1, string value2)
        {
            return string.Equals(value1, value2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Throws on failure with the text description + " " + message, e.g. "Failed to create new
        /// folder. Access denied"; a null or empty description is replaced by the generic
        /// server-problem prefix.
        /// </summary>
        public static void HandleVaultResult(bool success, string message, string description)
        {
            if (!success)
            {
                throw new Exception((string.IsNullOrEmpty(description) ? "A problem has occurred talking to your server:" : description) + " " + message);
            }
        }

        /// <summary>
        /// A null result sends false to the bool overload, which throws, so the next line never
        /// dereferences a null result.
        /// </summary>
        public static void HandleVaultResult(IEDM_Result result, string description)
        {
            if (result == null)
            {
                HandleVaultResult(false, "No response received.", description);
            }
            HandleVaultResult(result.GetSuccess(), result.GetMessage(), description);
        }

        /// <summary>
        /// Unwraps GetOutput and hands it to the IEDM_Result overload, which also throws "No
        /// response received." when that output is null.
        /// </summary>
        public static void HandleVaultResult(IEDM_AsyncResult result, string description)
        {
            if (result == null)
            {
                HandleVaultResult(false, "No response received.", description);
            }
            HandleVaultResult(result.GetOutput(), description);
        }

        /// <summary>
        /// Checks two layers: the inner result from GetResult, using its first error message, and
        /// then the outer result itself, so a failure in either one throws.
        /// </summary>
        public static void HandleFirstEditResult(IEDM_AsyncBasicResult result, string description)
        {
            // The inner check is skipped when the result or its inner result is null; the outer
            // check below still throws on a null result.
            if (result != null && result.GetResult() != null)
            {
                HandleVaultResult(result.GetResult().GetSuccess(), result.GetResult().GetFirstErrorMessage(), description);
            }
            // The outer call goes to an IEDM_Result or IEDM_AsyncResult overload, and both throw
            // "No response received." on null.
            HandleVaultResult(result, description);
        }

        /// <summary>
        /// Same two-layer check as the basic variant, but it reports the inner result's GetMessage
        /// text instead of its first error message.
        /// </summary>
        public static void HandleFirstEditResult(IEDM_AsyncSimpleResult result, string description)
        {
            if (result != null && result.GetResult() != null)
            {
                HandleVaultResult(result.GetResult().GetSuccess(), result.GetResult().GetMessage(), description);
            }
            HandleVaultResult(result, description);
        }

        /// <summary>
        /// Covers seven kinds and throws for every other kind. GetTemplateKindByContentTypeGuid,
        /// GetTemplateFolderStructure and GetChooseDefaultTemplateContentTypeFilter compare against
        /// the same GUID strings, so a change here must be made there too.
        /// </summary>
        public static string GetContentTypeGuidByTemplateKind(TTemplateKind value)
        {
            switch (value)
            {
                case TTemplateKind.BOM:
                    return "0502BBD3-F70C-4433-9350-5399DA61301F";

                case TTemplateKind.DraftsmanDocument:
                    return "AF3131C3-D4E7-446B-9AB4-E602454698AC";

                case TTemplateKind.DraftsmanSheet:
                    return "BE8AD047-6E27-492B-A6D4-89F83F75E362";

                case TTemplateKind.LayerStack:
                    return "CF332978-0B52-4C68-96D3-C08953FA6EEE";

                case TTemplateKind.PCBProject:
                    return "FC1A77C8-015E-41BE-8C61-DDB93FE93299";

                case TTemplateKind.Schematic:
                    return "864DA83E-1A67-4025-B131-2693EB12AAC6";

                case TTemplateKind.PCBLibrary:
                    return "CB09A478-E317-11DF-B822-12313F0024A2";

                default:
                    throw new Exception("Unsupported template kind");
            }
        }

        /// <summary>
        /// Inverse of GetContentTypeGuidByTemplateKind. The comparison ignores case, so a
        /// lower-case GUID such as "cf332978-0b52-4c68-96d3-c08953fa6eee" still yields LayerStack.
        /// Null, or any unlisted text, falls through every test and throws.
        /// </summary>
        public static TTemplateKind GetTemplateKindByContentTypeGuid(string value)
        {
            if (IsSameText(value, "0502BBD3-F70C-4433-9350-5399DA61301F"))
            {
                return TTemplateKind.BOM;
            }

            if (IsSameText(value, "AF3131C3-D4E7-446B-9AB4-E602454698AC"))
            {
                return TTemplateKind.DraftsmanDocument;
            }

            if (IsSameText(value, "BE8AD047-6E27-492B-A6D4-89F83F75E362"))
            {
                return TTemplateKind.DraftsmanSheet;
            }

            if (IsSameText(value, "FC1A77C8-015E-41BE-8C61-DDB93FE93299"))
            {
                return TTemplateKind.PCBProject;
            }

            if (IsSameText(value, "864DA83E-1A67-4025-B131-2693EB12AAC6"))
            {
                return TTemplateKind.Schematic;
            }

            if (IsSameText(value, "CF332978-0B52-4C68-96D3-C08953FA6EEE"))
            {
                return TTemplateKind.LayerStack;
            }

            if (IsSameText(value, "CB09A478-E317-11DF-B822-12313F0024A2"))
            {
                return TTemplateKind.PCBLibrary;
            }

            throw new Exception("Unsupported content type");
        }

        /// <summary>
        /// Only the seven uploadable kinds have a mapping. BOM, PCBProject and LayerStack all share
        /// the one binary document kind, and the remaining kinds throw.
        /// </summary>
        public static string GetDocumentKindByTemplateKindToUpload(TTemplateKind value)
        {
            switch (value)
            {
                case TTemplateKind.BOM:
                case TTemplateKind.PCBProject:
                case TTemplateKind.LayerStack:
                    return "MelnotroBinaryFileDocument";

                case TTemplateKind.Schematic:
                    return "SCH";

                case TTemplateKind.DraftsmanSheet:
                    return "DraftsmanSheetTemplate";

                case TTemplateKind.DraftsmanDocument:
                    return "DraftsmanDocumentTemplate";

                case TTemplateKind.PCBLibrary:
                    return "PCBLIB";

                default:
                    throw new Exception("Unsupported template kind");
            }
        }

        /// <summary>
        /// Gives the document kind used when a template is set as a default. It covers a wider set
        /// of kinds than the upload mapping, but BOM, DraftsmanSheet and LayerStack throw here.
        /// DraftsmanDocument maps to "PcbDrawing", not to its upload kind.
        /// </summary>
        public static string GetDocumentKindByTemplateKindToSetDefault(TTemplateKind value, string subKind)
        {
            switch (value)
            {
                case TTemplateKind.Schematic:
                    return "SCH";

                case TTemplateKind.DraftsmanDocument:
                    return "PcbDrawing";

                case TTemplateKind.PCBProject:
                    // A null or empty subKind counts as "PCBPROJECT". Matching ignores case but
                    // returns fixed casing, so "systemdesign" yields "SystemDesign". Any other
                    // subKind throws.
                    if (string.IsNullOrEmpty(subKind) || IsSameText(subKind, "PCBPROJECT"))
                    {
                        return "PCBPROJECT";
                    }
                    if (IsSameText(subKind, "SystemDesign"))
                    {
                        return "SystemDesign";
                    }

                    throw new Exception("Unsupported template sub kind");

                case TTemplateKind.PCBLibrary:
                    return "PCBLIB";

                case TTemplateKind.SchematicLibrary:
                    return "SCHLIB";

                case TTemplateKind.PCB:
                    return "PCB";

                case TTemplateKind.ActiveBOM:
                    return "BOM";

                case TTemplateKind.OutputJob:
                    return "OUTPUTJOB";

                case TTemplateKind.MultiBoardSchDoc:
                    return "SdDoc";

                case TTemplateKind.MultiBoardAssembly:
                    return "MultiBoardAssembly";

                case TTemplateKind.CAMTastic:
                    return "CAMTASTIC";

                case TTemplateKind.DatabaseLib:
                    return "DATABASELIB";

                case TTemplateKind.DatabaseLink:
                    return "DATABASELINK";

                case TTemplateKind.Pcb3DLib:
                    return "PCB3DLIB";

                case TTemplateKind.ScriptDSUnit:
                    return "EDITSCRIPTDSUNIT";

                case TTemplateKind.ScriptDSForm:
                    return "EDITSCRIPTDSFORM";

                case TTemplateKind.ScriptVBSUnit:
                    return "EDITSCRIPTVBSUNIT";

                case TTemplateKind.ScriptVBSForm:
                    return "EDITSCRIPTVBSFORM";

                case TTemplateKind.ScriptJSUnit:
                    return "EDITSCRIPTJSUNIT";

                case TTemplateKind.ScriptJSForm:
                    return "EDITSCRIPTJSFORM";

                case TTemplateKind.ScriptTclUnit:
                    return "EDITSCRIPTTCL";

                case TTemplateKind.ScriptBasUnit:
                    return "EDITSCRIPTBAS";

                default:
                    throw new Exception("Unsupported template kind");
            }
        }

        /// <summary>
        /// Returns the Consts list of project document kinds for each default-capable kind. BOM,
        /// DraftsmanSheet, LayerStack and PCBProject reach the default branch and throw.
        /// </summary>
        public static string[] GetSupportedProjectDocumentKindsByTemplateKind(TTemplateKind value)
        {
            switch (value)
            {
                case TTemplateKind.Schematic:
                    return Consts.DefaultTemplateProjectDocumentsSchematic;
                case TTemplateKind.DraftsmanDocument:
                    return Consts.DefaultTemplateProjectDocumentsDraftsmanDocument;
                case TTemplateKind.PCBLibrary:
                    return Consts.DefaultTemplateProjectDocumentsFootprint;
                case TTemplateKind.SchematicLibrary:
                    return Consts.DefaultTemplateProjectDocumentsSymbol;
                case TTemplateKind.PCB:
                    return Consts.DefaultTemplateProjectDocumentsPCB;
                case TTemplateKind.ActiveBOM:
                    return Consts.DefaultTemplateProjectDocumentsActiveBOM;
                case TTemplateKind.OutputJob:
                    return Consts.DefaultTemplateProjectDocumentsOutputJob;
                case TTemplateKind.MultiBoardSchDoc:
                    // Multi-board kinds get an empty array, not an exception, when the
                    // system-level design feature is off. ProductFeatures and its system features
                    // are used here without a null check.
                    return EDP.GlobalVars.ProductFeatures.GetSystemFeatures().IsSystemLevelDesign()
                            ? Consts.DefaultTemplateProjectDocumentsMultiBoardSchematic : new string[0];
                case TTemplateKind.MultiBoardAssembly:
                    return EDP.GlobalVars.ProductFeatures.GetSystemFeatures().IsSystemLevelDesign()
                            ? Consts.DefaultTemplateProjectDocumentsMultiBoardAssembly : new string[0];
                case TTemplateKind.CAMTastic:
                    return Consts.DefaultTemplateProjectDocumentsCAMTastic;
                case TTemplateKind.DatabaseLib:
                    return Consts.DefaultTemplateProjectDocumentsDatabaseLib;
                case TTemplateKind.DatabaseLink:
                    return Consts.DefaultTemplateProjectDocumentsDatabaseLink;
                case TTemplateKind.Pcb3DLib:
                    return Consts.DefaultTemplateProjectDocumentsPcb3DLib;
                case TTemplateKind.ScriptDSUnit:
                    return Consts.DefaultTemplateProjectDocumentsScriptDSUnit;
                case TTemplateKind.ScriptDSForm:
                    return Consts.DefaultTemplateProjectDocumentsScriptDSForm;
                case TTemplateKind.ScriptVBSUnit:
                    return Consts.DefaultTemplateProjectDocumentsScriptVBSUnit;
                case TTemplateKind.ScriptVBSForm:
                    return Consts.DefaultTemplateProjectDocumentsScriptVBSForm;
                case TTemplateKind.ScriptJSUnit:
                    return Consts.DefaultTemplateProjectDocumentsScriptJSUnit;
                case TTemplateKind.ScriptJSForm:
                    return Consts.DefaultTemplateProjectDocumentsScriptJSForm;
                case TTemplateKind.ScriptTclUnit:
                    return Consts.DefaultTemplateProjectDocumentsScriptTclUnit;
                case TTemplateKind.ScriptBasUnit:
                    return Consts.DefaultTemplateProjectDocumentsScriptBasUnit;
                default:
                    throw new Exception("Unsupported template kind");
            }
        }

        /// <summary>
        /// Any null or empty fileName throws ArgumentNullException. A kind that
        /// GetTemplateFileExtensions does not support throws from there instead of returning false.
        /// </summary>
        public static bool IsSupportedTemplateFile(string fileName, TTemplateKind kind, bool isDefaultMode)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            // Path.GetExtension keeps the leading dot, so "a.SchDot" gives ".SchDot". The
            // extension lists are matched against that dotted form.
            string fileExtension = Path.GetExtension(fileName);
            string[] fileExtensions = GetTemplateFileExtensions(kind, isDefaultMode);
            // Ignores case, so ".SCHDOT" and ".schdot" match the same list entry.
            return fileExtensions.Contains(fileExtension, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// isDefaultMode changes the result only for Schematic and DraftsmanDocument, which have
        /// separate lists for default-template mode. Kinds not listed throw.
        /// </summary>
        public static string[] GetTemplateFileExtensions(TTemplateKind kind, bool isDefaultMode)
        {
            switch (kind)
            {
                case TTemplateKind.BOM:
                    return Consts.FileTemplateExtensionsBOM;

                case TTemplateKind.Schematic:
                    return isDefaultMode
                        ? Consts.FileTemplateExtensionsSchematicDefault
                        : Consts.FileTemplateExtensionsSchematic;

                case TTemplateKind.DraftsmanSheet:
                    return Consts.FileTemplateExtensionsDraftsmanSheet;

                case TTemplateKind.DraftsmanDocument:
                    return isDefaultMode
                        ? Consts.FileTemplateExtensionsDraftsmanDocumentPCB
                        : Consts.FileTemplateExtensionsDraftsmanDocument;

                case TTemplateKind.PCBProject:
                    // Each level is checked for null before IsSystemLevelDesign is called, so a
                    // missing product-features object falls back to the PCB project extension
                    // list.
                    return (EDP.GlobalVars.ProductFeatures != null)
                        && (EDP.GlobalVars.ProductFeatures.GetSystemFeatures() != null)
                        && EDP.GlobalVars.ProductFeatures.GetSystemFeatures().IsSystemLevelDesign()
                            ? Consts.FileTemplateExtensionsProject
                            : Consts.FileTemplateExtensionsPCBProject;

                case TTemplateKind.PCBLibrary:
                    return Consts.FileTemplateExtensionsPCBLibrary;

                case TTemplateKind.SchematicLibrary:
                    return Consts.FileTemplateExtensionsSchematicLibrary;

                case TTemplateKind.PCB:
                    return Consts.FileTemplateExtensionsPCB;

                case TTemplateKind.ActiveBOM:
                    return Consts.FileTemplateExtensionsActiveBOM;

                case TTemplateKind.OutputJob:
                    return Consts.FileTemplateExtensionsOutputJob;

                case TTemplateKind.MultiBoardSchDoc:
                    return Consts.FileTemplateExtensionsMultiBoardSchematic;

                case TTemplateKind.MultiBoardAssembly:
                    return Consts.FileTemplateExtensionsMultiBoardAssembly;

                case TTemplateKind.LayerStack:
                    return Consts.FileTemplateExtensionsLayerStack;

                case TTemplateKind.CAMTastic:
                    return Consts.FileTemplateExtensionsCAMTastic;

                case TTemplateKind.DatabaseLib:
                    return Consts.FileTemplateExtensionsDatabaseLib;

                case TTemplateKind.DatabaseLink:
                    return Consts.FileTemplateExtensionsDatabaseLink;

                case TTemplateKind.Pcb3DLib:
                    return Consts.FileTemplateExtensionsPcb3DLib;

                case TTemplateKind.ScriptDSUnit:
                    return Consts.FileTemplateExtensionsScriptDSUnit;

                case TTemplateKind.ScriptDSForm:
                    return Consts.FileTemplateExtensionsScriptDSForm;

                case TTemplateKind.ScriptVBSUnit:
                    return Consts.FileTemplateExtensionsScriptVBSUnit;

                case TTemplateKind.ScriptVBSForm:
                    return Consts.FileTemplateExtensionsScriptVBSForm;

                case TTemplateKind.ScriptJSUnit:
                    return Consts.FileTemplateExtensionsScriptJSUnit;

                case TTemplateKind.ScriptJSForm:
                    return Consts.FileTemplateExtensionsScriptJSForm;

                case TTemplateKind.ScriptTclUnit:
                    return Consts.FileTemplateExtensionsScriptTclUnit;

                case TTemplateKind.ScriptBasUnit:
                    return Consts.FileTemplateExtensionsScriptBasUnit;

                default:
                    throw new Exception("Unsupported template kind");
            }
        }

        /// <summary>
        /// Maps a file name to one of the seven uploadable kinds by its extension. It uses the
        /// non-default schematic list and always uses the broader project list, whatever the
        /// product features are.
        /// </summary>
        public static Nullable<TTemplateKind> GetTemplateKindByFileNameForUpload(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            string fileExtension = Path.GetExtension(fileName);

            // The lists are tested in a fixed order and the first match wins, so an extension
            // listed under two kinds resolves to the earlier one.
            if (Consts.FileTemplateExtensionsSchematic.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.Schematic;
            }

            if (Consts.FileTemplateExtensionsProject.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.PCBProject;
            }

            if (Consts.FileTemplateExtensionsPCBLibrary.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.PCBLibrary;
            }

            if (Consts.FileTemplateExtensionsDraftsmanDocument.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.DraftsmanDocument;
            }

            if (Consts.FileTemplateExtensionsDraftsmanSheet.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.DraftsmanSheet;
            }

            if (Consts.FileTemplateExtensionsBOM.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.BOM;
            }

            if (Consts.FileTemplateExtensionsLayerStack.Contains(fileExtension, StringComparer.OrdinalIgnoreCase))
            {
                return TTemplateKind.LayerStack;
            }

            // Null means the extension belongs to no uploadable kind; the method throws only on an
            // empty name.
            return null;
        }

        /// <summary>
        /// The viewer product gets the user's My Documents folder; every other client gets the
        /// design-templates folder.
        /// </summary>
        public static string GetDefaultTemplatePath()
        {
            IClientAPI_Interface clientApi = DXP.GlobalVars.ClientApi;

            return clientApi.IsMelnotroViewer()
                ? clientApi.SpecialFolder_MyDocuments()
                : clientApi.SpecialFolder_DesignTemplates();
        }

        public static bool IsLoggedInToServer()
        {
            // A manager that exists but has an empty session ID counts as logged out.
            IEDMS_DXPServerManager manager = EDP.Utils.GetDXPServerManager();

            return (manager != null) && !string.IsNullOrEmpty(manager.GetSessionID());
        }

        /// <summary>
        /// Applies the same test as IsLoggedInToServer but returns the manager, so callers can
        /// fetch it and check login in a single call.
        /// </summary>
        public static IEDMS_DXPServerManager GetLoggedinDXPServerManager()
        {
            IEDMS_DXPServerManager manager = EDP.Utils.GetDXPServerManager();
            if ((manager == null) || string.IsNullOrEmpty(manager.GetSessionID()))
            {
                return null;
            }

            return manager;
        }

        public static IEDMS_Vault GetLoggedinVault()
        {
            IEDMS_DXPServerManager manager = GetLoggedinDXPServerManager();

            // Null when not logged in, because the null-conditional skips GetEnterpriseVault.
            return manager?.GetEnterpriseVault();
        }

        /// <summary>
        /// GetTemplateFolderByContentType is tried first. Only when it returns null is the default
        /// folder path looked up level by level and created where missing.
        /// </summary>
        public static IULB_Folder GetOrCreateTemplateFolder(IEDMS_Vault vault, string contentTypeGUID)
        {
            IULB_Folder folder = GetTemplateFolderByContentType(vault, contentTypeGUID);
            if (folder == null)
            {
                folder = GetOrCreateTemplateFolderByDefaultPath(vault, contentTypeGUID);
            }

            return folder;
        }

        /// <summary>
        /// Walks the levels from the root down. Each iteration passes the previous level's folder
        /// as parent, and the deepest folder is returned. The path always has at least two levels,
        /// so the result is a folder from GetOrCreateFolder.
        /// </summary>
        private static IULB_Folder GetOrCreateTemplateFolderByDefaultPath(IEDMS_Vault vault, string contentTypeGuid)
        {
            IULB_Folder folder = null;

            var structure = GetTemplateFolderStructure(contentTypeGuid);
            foreach (var item in structure)
            {
                // Example for the BOM content type: "Managed Content" at the root, then
                // "Templates" inside it, then "BOM Templates" inside that, with each level reused
                // if it already exists.
                folder = GetOrCreateFolder(vault, folder, item.Item1, item.Item2);
            }

            return folder;
        }

        /// <summary>
        /// Finds a folder by HRID under its parent, or creates it, registers it in the vault and
        /// shares it with the user's organization. Any failed vault call throws through
        /// HandleFirstEditResult.
        /// </summary>
        private static IULB_Folder GetOrCreateFolder(IEDMS_Vault vault, IULB_Folder parentFolder, string folderHrid, string folderTypeGuid)
        {
            // A null parent becomes an empty parent GUID, which is the lookup and parent value
            // used for root-level folders.
            string folderGUID = parentFolder == null ? string.Empty : parentFolder.GetGUID();

            IULB_Folder folder = vault.FolderByHRID(folderHrid, folderGUID);
            if (folder != null)
            {
                // An existing folder is returned as is; its sharing is never changed here.
                return folder;
            }

            folder = vault.CreateFolder();
            // The GUID is created on the client before the add, so the same value can be used as
            // the ACL entry's object GUID without reading the folder back.
            folder.SetGUID(Guid.NewGuid().ToString());
            folder.SetHRID(folderHrid);
            folder.SetDescription(string.Empty);
            folder.SetFolderTypeGUID(folderTypeGuid);
            folder.SetParentFolderGUID(folderGUID);

            IInterfaceListAdapter folders = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
            folders.Add(folder);
            // Throws if the add fails, so sharing below runs only for a folder that was added. The
            // no-activity-log flag is sent with this edit.
            HandleFirstEditResult(vault.AddFolders(folders.AsInterfaceList(), new TEDMS_VaultFlags(TEDMS_VaultFlag.EDMS_VAULT_NO_ACTIVITY_LOG), null, null), "Failed to create new folder.");

            // Share the created folder.
            string organizationGuid = (vault.GetUserDetails() != null) ? vault.GetUserDetails().GetOrganizationGUID() : string.Empty;
            // Sharing is skipped without error when the vault returns no user details or an empty
            // organization GUID; the folder is then created but not shared.
            if (!string.IsNullOrEmpty(organizationGuid))
            {
                IULB_ACLEntry aclEntry = vault.CreateACLEntry();
                aclEntry.SetObjectGUID(folder.GetGUID());
                aclEntry.SetUserScopeMode(TEDM_ACLUserScopeMode.EDM_ACLUSM_ORGANIZATION);
                aclEntry.SetUserScope(organizationGuid);
                // The entry grants PermissionReadWrite to the whole organization named by
                // organizationGuid.
                aclEntry.SetAllowPermissions(PermissionReadWrite);

                IInterfaceListAdapter aclEntries = Basic.DotNetHelpers.Factory.CreateInterfaceListAdapter();
                aclEntries.Add(aclEntry);

                // A failure here throws after the folder was already added, so the folder stays in
                // the vault unshared.
                HandleFirstEditResult(vault.SetACLEntries(folder.GetGUID(), TEDM_ObjectClass.EDM_OC_FOLDER, true, aclEntries.AsInterfaceList(), new TEDMS_VaultFlags(TEDMS_VaultFlag.EDMS_VAULT_NO_ACTIVITY_LOG), null, null), "Failed to share created folder.");
            }

            return folder;
        }

        /// <summary>
        /// Each tuple is a folder HRID and its folder-type GUID, ordered from root to leaf, for
        /// GetOrCreateTemplateFolderByDefaultPath to walk.
        /// </summary>
        private static List<Tuple<string, string>> GetTemplateFolderStructure(string contentTypeGuid)
        {
            // Every content type starts with these two levels, and both carry the same folder-type
            // GUID.
            var structure = new List<Tuple<string, string>>
            {
                new Tuple<string, string>("Managed Content", "28E8A24F-56A4-4384-93B1-BEC0FB2687AD"),
                new Tuple<string, string>("Templates", "28E8A24F-56A4-4384-93B1-BEC0FB2687AD")
            };

            if (IsSameText(contentTypeGuid, "0502BBD3-F70C-4433-9350-5399DA61301F"))
            {
                structure.Add(new Tuple<string, string>("BOM Templates", "F4AAB530-FDFE-4327-B7CD-2D8532F81E8D"));
            }
            else if (IsSameText(contentTypeGuid, "AF3131C3-D4E7-446B-9AB4-E602454698AC"))
            {
                // Draftsman documents and sheets share the "Draftsman Templates" parent and differ
                // only in the last level.
                structure.Add(new Tuple<string, string>("Draftsman Templates", "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC"));
                structure.Add(new Tuple<string, string>("Document Templates", "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC"));
            }
            else if (IsSameText(contentTypeGuid, "BE8AD047-6E27-492B-A6D4-89F83F75E362"))
            {
                structure.Add(new Tuple<string, string>("Draftsman Templates", "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC"));
                structure.Add(new Tuple<string, string>("Sheet Templates", "AF814A4D-BFB7-4C2E-ABD5-479EF0A03DDC"));
            }
            else if (IsSameText(contentTypeGuid, "CF332978-0B52-4C68-96D3-C08953FA6EEE"))
            {
                structure.Add(new Tuple<string, string>("Layer Stacks", "FE0B1914-B24C-48AD-B1E4-959F05D93254"));
            }
            else if (IsSameText(contentTypeGuid, "FC1A77C8-015E-41BE-8C61-DDB93FE93299"))
            {
                structure.Add(new Tuple<string, string>("Project Templates", "F1BC5252-E4AD-481A-81D8-18F3169E9C4A"));
            }
            else if (IsSameText(contentTypeGuid, "864DA83E-1A67-4025-B131-2693EB12AAC6"))
            {
                structure.Add(new Tuple<string, string>("SCH Templates", "53BD8448-E207-438A-9662-5EEB050EBDA9"));
            }

            // A content type that matches none of the branches, including the PCB library type,
            // stops at "Templates".
            return structure;
        }

        /// <summary>
        /// Appends the query suffix unless the URL already ends with it. For example, ".../vault"
        /// becomes ".../vault?cls=soap", and a URL that already ends in "?cls=soap" is returned
        /// unchanged.
        /// </summary>
        public static string GetVaultServiceUrl(IEDMS_Vault vault)
        {
            string url = vault.GetServiceURL();
            // The check uses EndsWith with its default comparison, so the suffix must match
            // exactly as written.
            if (!url.EndsWith("?cls=soap"))
            {
                url += "?cls=soap";
            }

            return url;
        }

        /// <summary>
        /// Builds a file-dialog filter string. A null kind adds all seven uploadable groups and
        /// then "All Files"; a specific kind adds only its own group; any other kind returns an
        /// empty string.
        /// </summary>
        public static string BuildSupportedTemplateFileExtensionsPattern(TTemplateKind? kind)
        {
            StringBuilder builder = new StringBuilder();

            if (!kind.HasValue || kind == TTemplateKind.Schematic)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Schematic Template File", Consts.FileTemplateExtensionsSchematic);
            }

            if (!kind.HasValue || kind == TTemplateKind.BOM)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Microsoft Excel File", Consts.FileTemplateExtensionsBOM);
            }

            if (!kind.HasValue || kind == TTemplateKind.DraftsmanDocument)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Draftsman Document File", Consts.FileTemplateExtensionsDraftsmanDocument);
            }

            if (!kind.HasValue || kind == TTemplateKind.DraftsmanSheet)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Draftsman Sheet File", Consts.FileTemplateExtensionsDraftsmanSheet);
            }

            if (!kind.HasValue || kind == TTemplateKind.PCBProject)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Project File", Consts.FileTemplateExtensionsProject);
            }

            if (!kind.HasValue || kind == TTemplateKind.LayerStack)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "Layer Stack-up File", Consts.FileTemplateExtensionsLayerStack);
            }

            if (!kind.HasValue || kind == TTemplateKind.PCBLibrary)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "PCB Library File", Consts.FileTemplateExtensionsPCBLibrary);
            }

            // "All Files" is added last and only in the all-kinds case, so it appears at the end
            // of the filter list.
            if (!kind.HasValue)
            {
                BuildSupportedTemplateFileExtensionPattern(builder, "All Files", Consts.FileTemplateExtensionsAny);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builds the default-mode filter for one kind. Kinds without a case, such as BOM,
        /// DraftsmanSheet, PCBProject and LayerStack, give an empty string instead of throwing.
        /// </summary>
        public static string BuildSupportedDefaultTemplateFileExtensionsPattern(TTemplateKind kind)
        {
            StringBuilder builder = new StringBuilder();

            switch (kind)
            {
                case TTemplateKind.Schematic:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Schematic File", Consts.FileTemplateExtensionsSchematicDefault);
                    break;
                case TTemplateKind.PCB:
                    BuildSupportedTemplateFileExtensionPattern(builder, "PCB File", Consts.FileTemplateExtensionsPCB);
                    break;
                case TTemplateKind.DraftsmanDocument:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Draftsman Document File", Consts.FileTemplateExtensionsDraftsmanDocumentPCB);
                    break;
                case TTemplateKind.SchematicLibrary:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Schematic Library", Consts.FileTemplateExtensionsSchematicLibrary);
                    break;
                case TTemplateKind.PCBLibrary:
                    BuildSupportedTemplateFileExtensionPattern(builder, "PCB Library", Consts.FileTemplateExtensionsPCBLibrary);
                    break;
                case TTemplateKind.ActiveBOM:
                    BuildSupportedTemplateFileExtensionPattern(builder, "ActiveBOM Document File", Consts.FileTemplateExtensionsActiveBOM);
                    break;
                case TTemplateKind.OutputJob:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Output Job File", Consts.FileTemplateExtensionsOutputJob);
                    break;
                case TTemplateKind.MultiBoardSchDoc:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Multi-board Schematic File", Consts.FileTemplateExtensionsMultiBoardSchematic);
                    break;
                case TTemplateKind.MultiBoardAssembly:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Multi-board Assembly File", Consts.FileTemplateExtensionsMultiBoardAssembly);
                    break;
                case TTemplateKind.CAMTastic:
                    BuildSupportedTemplateFileExtensionPattern(builder, "CAM Document File", Consts.FileTemplateExtensionsCAMTastic);
                    break;
                case TTemplateKind.DatabaseLib:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Database Lib File", Consts.FileTemplateExtensionsDatabaseLib);
                    break;
                case TTemplateKind.DatabaseLink:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Database Link File", Consts.FileTemplateExtensionsDatabaseLink);
                    break;
                case TTemplateKind.Pcb3DLib:
                    BuildSupportedTemplateFileExtensionPattern(builder, "PCB3D Library File", Consts.FileTemplateExtensionsPcb3DLib);
                    break;
                case TTemplateKind.ScriptDSUnit:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Delphi Script Unit File", Consts.FileTemplateExtensionsScriptDSUnit);
                    break;
                case TTemplateKind.ScriptDSForm:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Delphi Script Form File", Consts.FileTemplateExtensionsScriptDSForm);
                    break;
                case TTemplateKind.ScriptVBSUnit:
                    BuildSupportedTemplateFileExtensionPattern(builder, "VB Script Unit File", Consts.FileTemplateExtensionsScriptVBSUnit);
                    break;
                case TTemplateKind.ScriptVBSForm:
                    BuildSupportedTemplateFileExtensionPattern(builder, "VB Script Form File", Consts.FileTemplateExtensionsScriptVBSForm);
                    break;
                case TTemplateKind.ScriptJSUnit:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Java Script Unit File", Consts.FileTemplateExtensionsScriptJSUnit);
                    break;
                case TTemplateKind.ScriptJSForm:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Java Script Form File", Consts.FileTemplateExtensionsScriptJSForm);
                    break;
                case TTemplateKind.ScriptTclUnit:
                    BuildSupportedTemplateFileExtensionPattern(builder, "TCL Script Unit File", Consts.FileTemplateExtensionsScriptTclUnit);
                    break;
                case TTemplateKind.ScriptBasUnit:
                    BuildSupportedTemplateFileExtensionPattern(builder, "Enable Basic Script Unit File", Consts.FileTemplateExtensionsScriptBasUnit);
                    break;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Joins a base content-type GUID with the kind's own GUID using "|", e.g. base + "|" + the
        /// schematic GUID. Kinds without a case get the base GUID alone.
        /// </summary>
        public static string GetChooseDefaultTemplateContentTypeFilter(TTemplateKind kind)
        {
            string baseContentTypeFilter = "B953ABBB-897D-493B-96D2-85DABE1896C4";

            switch (kind)
            {
                case TTemplateKind.Schematic:
                    return baseContentTypeFilter + "|" + "864DA83E-1A67-4025-B131-2693EB12AAC6";

                case TTemplateKind.PCBProject:
                    return baseContentTypeFilter + "|" + "FC1A77C8-015E-41BE-8C61-DDB93FE93299";

                case TTemplateKind.SchematicLibrary:
                    return baseContentTypeFilter + "|" + "CB22DA24-E317-11DF-B822-12313F0024A2";

                case TTemplateKind.PCBLibrary:
                    return baseContentTypeFilter + "|" + "CB09A478-E317-11DF-B822-12313F0024A2";
            }

            return baseContentTypeFilter;
        }

        public static bool IsVaultItemLink(string value)
        {
            // A null or empty value is never a link; the prefix test ignores case.
            return !string.IsNullOrEmpty(value) && value.StartsWith("dxp://VaultExplorer:Navigate_URL", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Both out values start empty and are set only when both parameters are found. On any
        /// failure they stay empty and the method returns false.
        /// </summary>
        public static bool TryToParseVaultItemLink(string value, out string vaultGuid, out string itemGuid)
        {
            vaultGuid = string.Empty;
            itemGuid = string.Empty;

            if (!IsVaultItemLink(value))
            {
                return false;
            }

            string tempVaultGuid = string.Empty;
            string tempItemGuid = string.Empty;

            // Removes every case-insensitive copy of the prefix. For
            // "...Navigate_URL?VaultGUID=A&ItemGUID=B" this leaves "?VaultGUID=A&ItemGUID=B".
            string input = Regex.Replace(value, "dxp://VaultExplorer:Navigate_URL", string.Empty, RegexOptions.IgnoreCase);
            // Continuing the example, "VaultGUID=A|ItemGUID=B" is the pipe-separated form handed
            // to GetParamterValue. Every "?" is removed, including any inside a value.
            input = input.Replace("?", string.Empty).Replace('&', '|');
            // The && means ItemGUID is looked up only after VaultGUID has been found.
            bool result = DXP.Utils.GetParamterValue(input, "VaultGUID", ref tempVaultGuid) &&
                DXP.Utils.GetParamterValue(input, "ItemGUID", ref tempItemGuid);

            if (result)
            {
                vaultGuid = tempVaultGuid;
                itemGuid = tempItemGuid;
            }

            return result;
        }

        public static bool IsSupportedDefaultTemplateKind(TTemplateKind kind)
        {
            // True only for kinds listed in Consts.SupportedDefaultTemplateKinds.
            return Consts.SupportedDefaultTemplateKinds.Contains(kind);
        }

        public static bool IsLifecycleFeatureAvailable()
        {
            IEDMS_Vault vault = GetLoggedinVault();

            // Returns false without querying features when no vault is logged in.
            return (vault != null) && DXP.Utils.IsFeatureAllowed(vault, "Melnotro_AFS_Lifecycle");
        }

        /// <summary>
        /// Appends one "description (patterns)|patterns" pair in file-dialog filter format, adding
        /// a "|" first unless the builder is still empty, so pairs never start or end with a stray
        /// separator.
        /// </summary>
        private static void BuildSupportedTemplateFileExtensionPattern(StringBuilder builder, string description, string[] fileExtensions)
        {
            if (!string.IsNullOrEmpty(builder.ToString()))
            {
                builder.Append("|");
            }

            // Each extension gets a "*" prefix and the results are joined with ";". For { ".a",
            // ".b" } this gives "*.a;*.b", and the appended segment is "Desc (*.a;*.b)|*.a;*.b".
            string fileExtensionPattern = string.Join(";", fileExtensions.Select(s => "*" + s));

            string fileExtension = description + " (" + fileExtensionPattern + ")" + "|" + fileExtensionPattern;

            builder.Append(fileExtension);
        }

        #endregion

        /// <summary>
        /// Turns a hex colour into RGB order by reversing its three byte pairs. "112233" gives
        /// "332211"; "FF112233" (8 characters) skips "FF" and also gives "332211". Input of any
        /// other length is read from index 0 and needs at least six characters, or Substring
        /// throws.
        /// </summary>
        public static string GetRevisionStateTrueColor(string value)
        {
            //If in ARGB mode, ignore the first two letters. Some Hex colors use the Alpha byte to
            //determine transparency
            var index = value.Length == 8 ? 2 : 0;
            //Switch from BGR to RGB byte order
            var color = value.Substring(index + 4, 2) + value.Substring(index + 2, 2) + value.Substring(index, 2);
            return color;
        }

        /// <summary>
        /// Extension method that copies each string into a new ADWideStrings in enumeration order,
        /// enumerating the sequence exactly once.
        /// </summary>
        public static ADWideStrings ToWideStrings(this IEnumerable<string> enumerable)
        {
            var r = new ADWideStrings();
            foreach (var item in enumerable)
            {
                r.Add(item);
            }

            return r;
        }
    }
}
