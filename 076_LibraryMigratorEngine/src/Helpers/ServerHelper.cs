using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Services;
using PartCatalog.Contracts;
using Melnotro.Edp.Classes.DataHelpers;
using Melnotro.Edp.Interfaces;
using Melnotro.Edp.SupplyChain.Contracts;
using Rt_EDMS;
using Rt_EDesignData;
using RT_CommonInterfaces;

namespace LibraryMigrator.Engine.Helpers
{
    /// <summary>
    /// Reads plug-in settings, resolves the target vault and part catalog, and creates vault
    /// folders.
    /// </summary>
    public static class ServerHelper
    {
        /// <summary>
        /// Name of LibraryMigrator settings file.
        /// </summary>
        private const string SettingsFileName = "LibraryMigratorSettings.ini";

        /// <summary>
        /// Section name within <see cref="SettingsFileName"/> contained settings for release in regular file system.
        /// </summary>
        private const string SettingsSectionMain = "Main";

        /// <summary>
        /// <see cref="SettingsSectionMain"/> GUID key within preferred vault GUID value contained.
        /// </summary>
        private const string SettingsKeyPreferredVaultGUID = "PreferredVaultGUID";

        /// <summary>
        /// <see cref="SettingsSectionMain"/> value within preferred part catalog URL value contained.
        /// </summary>
        private const string SettingsKeyPreferredPartCatalogURL = "PreferredPartCatalogURL";

        /// <summary>
        /// Read permission.
        /// </summary>
        public const int PermissionRead = 1;

        /// <summary>
        /// Update permission.
        /// </summary>
        public const int PermissionUpdate = 2;

        /// <summary>
        /// Create permission.
        /// </summary>
        public const int PermissionCreate = 4;

        /// <summary>
        /// Delete permission.
        /// </summary>
        public const int PermissionDelete = 8;

        /// <summary>
        /// Read/write permission.
        /// </summary>
        public const int PermissionReadWrite = PermissionRead | PermissionUpdate | PermissionCreate | PermissionDelete;

        /// <summary>
        /// No any folder attributes.
        /// </summary>
        public const int FolderAttributeNone = 0x0;

        /// <summary>
        /// Folder should be invisible.
        /// </summary>
        public const int FolderAttributeInvisible = 0x1;

        /// <summary>
        /// Preferred vault GUID value from <see cref="SettingsSectionMain"/> of <see cref="SettingsFileName"/> file.
        /// </summary>
        private static string preferredVaultGUID = String.Empty;

        /// <summary>
        /// Preferred part catalog URL value from <see cref="SettingsSectionMain"/> of <see cref="SettingsFileName"/> file.
        /// <see cref="SettingsKeyPreferredPartCatalogURL"/> point to custom server if it's not empty.
        /// </summary>
        private static string preferredPartCatalogURL = String.Empty;

        /// <summary>
        /// Handle vault result and throw exception if operation was failed.
        /// </summary>
        /// <param name="success">True if operation was succeeded</param>
        /// <param name="message">Error message which describe issue</param>
        /// <param name="description">Human friendly description of target operation</param>
        public static void HandleVaultResult(bool success, string message, string description)
        {
            // The message is appended after either the description or the generic vault text,
            // separated by a space.
            if (!success)
            {
                throw new Exception((String.IsNullOrWhiteSpace(description) ? "A problem has occurred talking to your release vault:" : description) + " " + message);
            }
        }

        /// <summary>
        /// Handle vault result and throw exception if operation was failed.
        /// </summary>
        /// <param name="result">Result of any operation with vault</param>
        /// <param name="description">Human friendly description of target operation</param>
        public static void HandleVaultResult(IEDM_Result result, string description)
        {
            if (result == null)
            {
                // A null result throws here, so the following line is only reached with a non-null
                // result.
                HandleVaultResult(false, "No response received.", description);
            }

            HandleVaultResult(result.GetSuccess(), result.GetMessage(), description);
        }

        /// <summary>
        /// Handle vault result and throw exception if operation was failed.
        /// </summary>
        /// <param name="result">Result of any asynchronous operation with vault</param>
        /// <param name="description">Human friendly description of target operation</param>
        public static void HandleVaultResult(IEDM_AsyncResult result, string description)
        {
            if (result == null)
            {
                HandleVaultResult(false, "No response received.", description);
            }

            HandleVaultResult(result.GetOutput(), description);
        }

        /// <summary>
        /// Handle complex vault result and throw exception if operation was failed.
        /// </summary>
        /// <param name="result">Result of any asynchronous edit operation with vault</param>
        /// <param name="description">Human friendly description of target operation</param>
        public static void HandleFirstEditResult(IEDM_AsyncBasicResult result, string description)
        {
            // Prefers the edit's own first error message; if that reports success, the outer async
            // result is still checked below.
            if (result != null && result.GetResult() != null)
            {
                HandleVaultResult(result.GetResult().GetSuccess(), result.GetResult().GetFirstErrorMessage(), description);
            }

            HandleVaultResult(result, description);
        }

        /// <summary>
        /// Handle complex vault result and throw exception if operation was failed.
        /// </summary>
        /// <param name="result">Result of any asynchronous simple edit operation with vault</param>
        /// <param name="description">Human friendly description of target operation</param>
        public static void HandleFirstEditResult(IEDM_AsyncSimpleResult result, string description)
        {
            if (result != null && result.GetResult() != null)
            {
                HandleVaultResult(result.GetResult().GetSuccess(), result.GetResult().GetMessage(), description);
            }

            HandleVaultResult(result, description);
        }

        /// <summary>
        /// Re-read vault and CIS library settings from LibraryMigrator settings file.
        /// </summary>
        public static void ReloadVaultSettings()
        {
            // Both values are reset first, so a missing file, section or key falls back to empty.
            preferredVaultGUID = String.Empty;
            preferredPartCatalogURL = String.Empty;

            var settingsFilePath = GetSettingsFilePath();
            if (!File.Exists(settingsFilePath))
            {
                return;
            }

            var fileIniDataParser = new IniParser.FileIniDataParser();
            var fileIniData = fileIniDataParser.ReadFile(settingsFilePath);
            if (fileIniData.Sections.ContainsSection(SettingsSectionMain))
            {
                var sectionIniData = fileIniData.Sections[SettingsSectionMain];
                var preferredVaultGUIDKeyData = sectionIniData.GetKeyData(SettingsKeyPreferredVaultGUID);
                if (preferredVaultGUIDKeyData != null)
                {
                    preferredVaultGUID = preferredVaultGUIDKeyData.Value;
                }

                var preferredPartCatalogURLKeyData = sectionIniData.GetKeyData(SettingsKeyPreferredPartCatalogURL);
                if (preferredPartCatalogURLKeyData != null)
                {
                    preferredPartCatalogURL = preferredPartCatalogURLKeyData.Value;
                }
            }
        }


        /// <summary>
        /// Check if current workspace is enterprise workspace.
        /// </summary>
        /// <returns>True if current workspace is enterprise workspace</returns>
        public static bool IsEnterpriseVault()
        {
            // An empty preferred vault GUID means the enterprise vault from the server manager is
            // used; any value selects a specific vault by GUID.
            return String.IsNullOrEmpty(preferredVaultGUID);
        }

        /// <summary>
        /// Lookup for the last exists folder by path.
        /// This method required only for case when user release components into non-existent folder, but previously created folder hierarchy which doesn't point into folder search index.
        /// </summary>
        /// <param name="vault">Enterprise vault which is accessed to folder</param>
        /// <param name="fullPath">Folder path for search existent root folder</param>
        /// <param name="folderPath">Existent folder path if any subfolder was found</param>
        /// <returns>Existent root folder if any was found; otherwise null</returns>
        public static IULB_Folder GetLastExistsFolder(IEDMS_Vault vault, string fullPath, out string folderPath)
        {
            folderPath = String.Empty;

            if (vault == null || String.IsNullOrEmpty(fullPath))
            {
                return null;
            }

            IULB_Folder result = null;
            var existingFolderPath = String.Empty;
            // Walks the path from the root and stops at the first missing segment, so for "A\B\C"
            // with only A and B present it returns folder B with path "A\B".
            foreach (var folderHrid in fullPath.Split(new[] { ComponentTypePathHelper.Separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parentGuid = result == null ? String.Empty : result.GetGUID();
                var current = vault.FolderByHRID(folderHrid, parentGuid);
                if (current == null)
                {
                    break;
                }

                // Path.Combine also uses a backslash on Windows, so the returned path keeps the
                // same separator.
                existingFolderPath = Path.Combine(existingFolderPath, folderHrid);
                result = current;
            }

            folderPath = existingFolderPath;
            return result;
        }

        /// <summary>
        /// Return requested folder if exist or create new folder if no.
        /// </summary>
        /// <param name="vault">Enterprise vault which is accessed to folder</param>
        /// <param name="parentFolder">Parent folder</param>
        /// <param name="folderHrid">Folder human-readable identifier</param>
        /// <param name="folderTypeGuid">Folder type GUID</param>
        /// <param name="folderAttributes">New folder attributes if folder is not exist</param>
        /// <returns>Found or created folder and flag that folder was created</returns>
        public static async Task<(IULB_Folder Item, bool IsCreated)> GetOrCreateFolder(IEDMS_Vault vault, IULB_Folder parentFolder, string folderHrid, string folderTypeGuid, int folderAttributes)
        {
            // Searches system and invisible folders first, then falls back to a lookup under the
            // parent.
            var existentFolder = await FindSystemFolderByHrid(vault, folderHrid, parentFolder?.GetGUID()) ??
                                 (IULB_Folder)vault.FolderByHRID(folderHrid, parentFolder?.GetGUID());
            if (existentFolder != null)
            {
                // The attributes must match exactly, not merely contain the requested flags.
                var hasCorrectInvisibleAttribute = existentFolder.GetAttribute() == folderAttributes;
                if (existentFolder.GetFolderTypeGUID() == folderTypeGuid && hasCorrectInvisibleAttribute)
                {
                    return (existentFolder, false);
                }

                // An existing folder of the wrong type or attributes is updated in place and still
                // reported as not created.
                var result = existentFolder.Edit().SetFolderTypeGuid(folderTypeGuid).SetAttribute(folderAttributes).CanUpdateContentType(false).Save();
                HandleFirstEditResult(result, "update folder type");
                return (existentFolder, false);
            }

            existentFolder = vault.NewFolder();
            var editResult = existentFolder.Edit();
            editResult = editResult.SetHRID(folderHrid);

            if (parentFolder != null)
            {
                editResult = editResult.SetParent(parentFolder);
            }

            // The folder type and attributes are set before saving, so the new folder is never
            // saved without them.
            editResult = editResult.SetFolderTypeGuid(folderTypeGuid).SetAttribute(folderAttributes).SetAlwaysAddFirst((int)Rt_EDMSFolderAddFirstType.EDMS_FOLDER_ADD_FIRST_TYPE_PARENTREF);
            HandleFirstEditResult(editResult.Save(), "create folder");

            // The folder is fetched again by GUID after saving so the following permission calls
            // work on the stored folder.
            var createdFolder = vault.FolderByGUID(existentFolder.GetGUID());

            // A child of an existing folder takes that parent's workgroup; a top-level folder gets
            // everyone read-write access instead.
            var workgroupResult = parentFolder?.SetVaultWorkGroup(createdFolder);
            if (workgroupResult != null)
            {
                HandleFirstEditResult(workgroupResult, "set vault workgroup");
            }
            else
            {
                var readWriteACLResult = vault.SetDefaultAppliedEveryoneReadWritePermissions(createdFolder);
                HandleFirstEditResult(readWriteACLResult, "set default everyone read-write in ACL");
            }

            return (createdFolder, true);
        }

        /// <summary>
        /// Create complex folder structure by many folder names.
        /// </summary>
        /// <param name="vault">Enterprise vault which is accessed to folder</param>
        /// <param name="fullPath">Complex folder structure contained all folders path</param>
        /// <param name="folderType">New folder type if folder is not created yet</param>
        /// <param name="folderAttributes">New folder attributes if folder is not created yet</param>
        /// <returns>Last created folder and flag that any subfolder was created</returns>
        public static async Task<(IULB_Folder Item, bool IsCreated)> CreateFolder(IEDMS_Vault vault, string fullPath, string folderType, int folderAttributes)
        {
            if (string.IsNullOrEmpty(fullPath) || vault == null)
            {
                return (null, false);
            }

            var subFolderCreated = false;
            // Folders are created one level at a time, each under the folder returned for the
            // previous segment, starting from no parent.
            var folder = await fullPath.Split(new[] { ComponentTypePathHelper.Separator }, StringSplitOptions.RemoveEmptyEntries).AggregateAsync(null as IULB_Folder, async (current, folderHrid) =>
            {
                var result = await GetOrCreateFolder(vault, current, folderHrid, folderType, folderAttributes);
                var parent = result.Item;
                // The flag is true if any level was newly created, not just the last one.
                subFolderCreated |= result.IsCreated;
                return parent;
            });

            return (folder, subFolderCreated);
        }

        /// <summary>
        /// Create complex folder structure by many folder names for target item folder and support special folder structure for exclusive items.
        /// </summary>
        /// <param name="vault">Enterprise vault which is accessed to folder</param>
        /// <param name="folderPath">Complex folder structure contained all folders path</param>
        /// <param name="targetFolderType">New target folder type if folder is not created yet</param>
        /// <param name="rootFolderType">New root folder type if folder is not created yet</param>
        /// <returns>Last created folder and flag that any subfolder was created</returns>
        public static async Task<(IULB_Folder Item, bool IsCreated)> CreateFolderWithType(IEDMS_Vault vault, string folderPath, string targetFolderType, string rootFolderType)
        {
            return await CreateFolderWithTypeAndAttributes(vault, folderPath, targetFolderType, FolderAttributeNone, rootFolderType, FolderAttributeNone);
        }

        public static async Task<(IULB_Folder Item, bool IsCreated)> CreateFolderWithTypeAndAttributes(IEDMS_Vault vault, string folderPath, string targetFolderType, int targetFolderAttributes, string rootFolderType, int rootFolderAttributes)
        {
            // The last segment becomes the target folder and all earlier segments become its
            // parent chain, each with its own type and attributes.
            var folderPathParts = folderPath.Split(new[] { ComponentTypePathHelper.Separator }, StringSplitOptions.RemoveEmptyEntries);
            var parentFolderPath = string.Empty;
            for (var i = 0; i < folderPathParts.Length - 1; i++)
            {
                parentFolderPath += $@"{folderPathParts[i]}\";
            }
            // An empty or separator-only path leaves no segments, so this index is out of range
            // and throws.
            var componentsFolderName = folderPathParts[folderPathParts.Length - 1];

            // With a single segment the parent path is empty, so CreateFolder returns no parent
            // and the target is created at the top level.
            var parentFolderAndIsCreatedTuple = await CreateFolder(vault, parentFolderPath, rootFolderType, rootFolderAttributes);
            var parentFolder = parentFolderAndIsCreatedTuple.Item;
            var parentFolderCreated = parentFolderAndIsCreatedTuple.IsCreated;

            var folderAndIsCreatedTuple = await GetOrCreateFolder(vault, parentFolder, componentsFolderName, targetFolderType, targetFolderAttributes);
            var folder = folderAndIsCreatedTuple.Item;
            var folderCreated = folderAndIsCreatedTuple.IsCreated;
            var anyFolderCreated = parentFolderCreated || folderCreated;

            return new ValueTuple<IULB_Folder, bool>(folder, anyFolderCreated);
        }

        public static bool IsMigratePartChoicesSupports(IEDMS_Vault vault)
        {
            return !string.IsNullOrEmpty(GetPartCatalogURL(vault));
        }

        public static IStrings GetItemHrids(IEDMS_Vault vault, string namingScheme, int count)
        {
            var strings = new DXP.ADStrings();
            var server = GetEDesignDataServer();
            // Asks the server to reserve count identifiers from the naming scheme and fill the
            // strings list with them.
            server.GenerateItemHRIDList(vault.GetVaultGUID(), namingScheme, count, strings);
            return strings;
        }

        /// <summary>
        /// Get current target vault based on settings.
        /// </summary>
        /// <returns>Current vault or null if not found</returns>
        public static IEDMS_Vault GetCurrentVault()
        {
            if (!IsEnterpriseVault())
            {
                return new VaultHelperService().GetVaultByGUID(preferredVaultGUID);
            }

            return DXP.Edms.GetDxpServerManager()?.GetEnterpriseVault();
        }

        /// <summary>
        /// Get current vault settings service of null for local vaults.
        /// </summary>
        /// <returns>Current settings service or null for local vault</returns>
        public static IEDMS_SettingsService GetCurrentSettingsService()
        {
            if (!IsEnterpriseVault())
            {
                return null;
            }

            return DXP.Edms.GetDxpServerManager()?.GetSettingsService();
        }

        /// <summary>
        /// Get CIS server URL for target vault.
        /// </summary>
        /// <param name="vault">Target vault</param>
        /// <returns>Custom CIS server URL if set in settings; otherwise CIS server URL stored in target vault</returns>
        public static string GetPartCatalogURL(IEDMS_Vault vault)
        {
            // A URL from the settings file overrides the catalog URL stored in the vault.
            if (string.IsNullOrEmpty(preferredPartCatalogURL))
            {
                return vault.GetCatalogURL();
            }

            return preferredPartCatalogURL;
        }

        /// <summary>
        /// Create new CIS service instance for current vault.
        /// </summary>
        /// <param name="vault">Target vault</param>
        /// <returns>New CIS service instance or null if is not supported</returns>
        public static IPartCatalogService CreatePartCatalog(IEDMS_Vault vault)
        {
            var url = GetPartCatalogURL(vault);
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            // Large quotas and long timeouts allow big catalog responses and slow calls.
            var binding = new System.ServiceModel.BasicHttpBinding
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                OpenTimeout = TimeSpan.FromMinutes(20),
                SendTimeout = TimeSpan.FromMinutes(20),
                ReceiveTimeout = TimeSpan.FromMinutes(20),
                CloseTimeout = TimeSpan.FromMinutes(5)
            };

            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;

            // Throws if the URL is not absolute, including a malformed value from the settings
            // file.
            var catalogUri = new Uri(url);
            if (catalogUri.Scheme == Uri.UriSchemeHttps)
            {
                // An https URL needs transport security; otherwise the default http binding would
                // reject that scheme.
                binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            }

            var service = new PartCatalogService(url, binding);
            return service.Channel;
        }

        public static IEDesignDataInterface GetEDesignDataServer()
        {
            var server = DXP.GlobalVars.Client.GetServerModuleByName("EDesignData") as IEDesignDataInterface;
            if (server == null)
            {
                throw new Exception("EDesignData server module is not found");
            }

            return server;
        }

        public static string GetFolderTypeCodeFromFolderTypeGUID(string folderTypeGUID)
        {
            var server = GetEDesignDataServer();
            return server.GetFolderTypeCodeFromFolderTypeGUID(folderTypeGUID);
        }

        public static string GetContentTypeCodeFromContentTypeGUID(string contentTypeGUID)
        {
            var server = GetEDesignDataServer();
            return server.GetContentTypeCodeFromContentTypeGUID(contentTypeGUID);
        }

        /// <summary>
        /// Check if release component license is available for enterprise vault.
        /// </summary>
        /// <returns>True if release component license is available or the vault is not an enterprise vault; otherwise false</returns>
        public static bool CheckReleaseComponentsLicense()
        {
            // Vaults chosen by GUID need no licence check, so this returns true for them.
            if (!IsEnterpriseVault())
            {
                return true;
            }

            var userInfo = DXP.Edms.GetDxpServerManager()?.GetUserInfo();
            if (userInfo == null)
            {
                // No server manager or user info counts as no licence.
                return false;
            }

            return userInfo.StrictFeatureAllowed("Melnotro_Vault_Component_Management");
        }

        private static string GetSettingsFilePath()
        {
            // The settings file is read from the directory of this assembly, not from the working
            // directory.
            var directoryPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(directoryPath, SettingsFileName);
        }

        private static async Task<IULB_Folder> FindSystemFolderByHrid(IEDMS_Vault vault, string folderHrid, string parentFolderGuid)
        {
            var folderResult = await vault.FoldersByHRIDAsync(folderHrid);
            HandleVaultResult(folderResult, "Finding folders");

            // The HRID search can return loose matches, so only a case-insensitive exact HRID
            // match under the given parent is accepted.
            var folder = folderResult.GetFolders().Cast<IULB_Folder>().FirstOrDefault(i => Contracts.Utils.IsSameText(i.GetHRID(), folderHrid) && Contracts.Utils.IsSameText(i.GetParentFolderGUID(), parentFolderGuid));
            if (folder != null)
            {
                return folder;
            }

            var folderUlbResult = await vault.ListInvisibleFoldersAsync();
            HandleVaultResult(folderUlbResult, "Finding folders");

            var subFolders = folderUlbResult.GetResult() as IULB_Folders;
            if (subFolders == null)
            {
                throw new Exception($"Error trying get folders");
            }

            // Invisible folders are searched by HRID under the given parent too.
            return subFolders.Cast<IULB_Folder>().FirstOrDefault(i => Contracts.Utils.IsSameText(i.GetHRID(), folderHrid) && Contracts.Utils.IsSameText(i.GetParentFolderGUID(), parentFolderGuid));
        }
    }
}
