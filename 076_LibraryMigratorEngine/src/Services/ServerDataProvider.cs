/*
 * Wraps the current vault session and keeps in-memory caches of component templates, component
 * type tags, folders, type-to-template associations and manufacturer aliases that the migration
 * engine queries. Initialize must run first: it records the vault GUID and HRID that every later
 * login check compares against, so a session on a different vault makes the Vault property throw.
 * Each Reload method clears one cache and refills it from the server or the part provider. The
 * Find and Get methods then answer from those caches, so lookups see server changes only after a
 * reload, apart from tags created through AddComponentTypeTag. Component type tags and folders
 * form trees linked by parent GUIDs, and full names are built by walking those links and joining
 * HRIDs with backslashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Melnotro.Dxp.Classes;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using static Basic.DotNetHelpers;
using DXP;
using LibraryMigrator.Contracts;
using LibraryMigrator.Engine.Helpers;
using LibraryMigrator.Engine.Interfaces;
using rt_basic;
using RT_InterfaceListAdapter;
using Rt_ComponentLibrary;
using Rt_EDMS;
using TEDMS_VaultFlag = Rt_EDMS.TEDMS_VaultFlag;
using Utils = LibraryMigrator.Contracts.Utils;

namespace LibraryMigrator.Engine.Services
{
    public partial class ServerDataProvider : IServerDataProvider
    {
        /// <summary>
        /// Filled with vaultHrid so the message names the vault captured by Initialize, not
        /// whichever vault is current.
        /// </summary>
        private const string FmtLoginRequired = "Please login to server '{0}' to perform this action";
        private const string ManufacturerNameUnknown = "Unknown";

        /// <summary>
        /// Stays null until GetFeatureAllowance first runs while logged in; after that the same
        /// object is returned and never recomputed.
        /// </summary>
        FeatureAllowance serverFeatures = null;
        /// <summary>
        /// Returned whenever no matching login or user details exist; it is never written into
        /// serverFeatures, so a later logged-in call still queries the server.
        /// </summary>
        FeatureAllowance dummyFeatures = FeatureAllowance.Empty;
        /// <summary>
        /// Set once by Initialize and used as the identity check for every login test.
        /// </summary>
        string vaultGuid;
        string vaultHrid;
        /// <summary>
        /// When this returns true, the template and association reloads stop after clearing,
        /// leaving those lists empty; being virtual, a derived class can replace the source of the
        /// flag.
        /// </summary>
        protected virtual bool ModelsOnlyMigration {  get { return Utils.ModelsOnlyMigration; } }

        private IPartProvider partProvider;
        private LifeCycleDefinitionManager lifeCycleDefinitionManager;
        private RevisionNamingSchemeManager revisionNamingSchemeManager;

        /// <summary>
        /// GetComponentTemplateInfoList hands out this same instance, so callers holding it see
        /// later reloads and additions.
        /// </summary>
        private List<ComponentTemplateInfo> componentTemplateInfoList = new List<ComponentTemplateInfo>();
        /// <summary>
        /// Keyed by template revision GUID; a failed load is stored as null so it is not attempted
        /// again.
        /// </summary>
        private Dictionary<string, IComponentTemplate> componentTemplateCache = new Dictionary<string, IComponentTemplate>();
        private List<IComponentTypeComponentTemplatePair> associatedComponentTemplateList = new List<IComponentTypeComponentTemplatePair>();

        private List<IULB_Tag> componentTypeTagList = new List<IULB_Tag>();

        /// <summary>
        /// Inactive folders are stored here with a null value, so their GUID is known but resolves
        /// to no folder.
        /// </summary>
        private Dictionary<string, IULB_Folder> folderCacheByGuid = new Dictionary<string, IULB_Folder>();
        /// <summary>
        /// Root folders are listed under the empty-string key, since a null parent GUID is
        /// normalised to empty.
        /// </summary>
        private Dictionary<string, List<IULB_Folder>> folderCacheByParentGuid = new Dictionary<string, List<IULB_Folder>>();

        private IReadOnlyList<ManufacturerInfo> manufacturerInfoList; // List of available manufacturers in Melnotro account
        /// <summary>
        /// Unknown names are cached with an empty list, so repeated misses skip the scan of
        /// manufacturerInfoList.
        /// </summary>
        private Dictionary<string, IReadOnlyList<string>> manufacturerAliasNameCache = new Dictionary<string, IReadOnlyList<string>>(StringComparer.OrdinalIgnoreCase); // (manufacturerName, list of aliases)

        /// <summary>
        /// The part provider is optional; when it is null, ReloadManufacturerInfoList leaves the
        /// manufacturer list null and every alias lookup returns an empty list.
        /// </summary>
        public void Initialize(IPartProvider partProvider = null)
        {
            this.partProvider = partProvider;

            IEDMS_Vault vault = ServerHelper.GetCurrentVault();
            // Fails when there is no current vault, or when an enterprise vault has no settings
            // service yet; the message differs by vault kind.
            if (vault == null || (ServerHelper.IsEnterpriseVault() && ServerHelper.GetCurrentSettingsService() == null))
            {
                throw new Exception(ServerHelper.IsEnterpriseVault() ? "Please login to server first (version Melnotro Vault 2.6 or above)" : "Preferred server is not found");
            }

            // These two values become the baseline that Vault, IsLoggedinToServer and the error
            // messages compare against.
            this.vaultGuid = vault.GetVaultGUID();
            this.vaultHrid = vault.GetHRID();

            // Calling Initialize again replaces both managers with fresh instances.
            this.lifeCycleDefinitionManager = new LifeCycleDefinitionManager();
            this.revisionNamingSchemeManager = new RevisionNamingSchemeManager();
        }

        /// <summary>
        /// Re-reads the current vault on every access and throws if it is missing or has a
        /// different GUID, so every server call in this class fails fast after a vault switch.
        /// </summary>
        public IEDMS_Vault Vault
        {
            get
            {
                IEDMS_Vault vault = ServerHelper.GetCurrentVault();
                if (vault == null || !Utils.IsSameText(vault.GetVaultGUID(), this.vaultGuid))
                {
                    throw new Exception(string.Format(FmtLoginRequired, this.vaultHrid));
                }

                return vault;
            }
        }

        /// <summary>
        /// Interactive variant: shows the error in a WPF message box and returns false instead of
        /// handing the message back.
        /// </summary>
        public bool CheckLoginToServer()
        {
            string errorMessage;
            if (!CheckLoginToServer(out errorMessage))
            {
                Melnotro.Controls.Wpf.MessageBox.ShowError(errorMessage, "Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Non-interactive variant; errorMessage is empty on success.
        /// </summary>
        public bool CheckLoginToServer(out string errorMessage)
        {
            if (!IsLoggedinToServer())
            {
                errorMessage = string.Format(FmtLoginRequired, this.vaultHrid);
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        public FeatureAllowance GetFeatureAllowance()
        {
            // The login test runs first, so the throwing Vault getter is only reached when the
            // session matches.
            if (!IsLoggedinToServer() || Vault?.GetUserDetails() == null)
            {
                return this.dummyFeatures;
            }

            if (serverFeatures == null)
            {
                // The three feature flags are fetched together once and the result is reused for
                // the rest of the object's life.
                serverFeatures = new FeatureAllowance(
                        DXP.Utils.IsFeatureAllowed(Vault, "Melnotro_AFS_Component_Templates"),
                        DXP.Utils.IsFeatureAllowed(Vault, "Melnotro_AFS_Lifecycle"),
                        DXP.Utils.IsFeatureAllowed(Vault, "Melnotro_AFS_RevisionScheme"));
            }

            return serverFeatures;
        }

        public LifeCycleDefinitionManager GetLifeCycleDefinitionManager()
        {
            return this.lifeCycleDefinitionManager;
        }

        public RevisionNamingSchemeManager GetRevisionNamingSchemeManager()
        {
            return this.revisionNamingSchemeManager;
        }

        public void ReloadComponentTemplateInfoList()
        {
            // Cleared before the mode check so models-only migration ends with an empty list
            // rather than stale templates.
            this.componentTemplateInfoList.Clear();
            if (ModelsOnlyMigration)
            {
                return;
            }

            List<IULB_ItemRevision> templateRevisions = SearchTemplateRevisions();
            // A null search result leaves the list empty instead of failing.
            if (templateRevisions != null)
            {
                this.componentTemplateInfoList.AddRange(templateRevisions.Select(i => new ComponentTemplateInfo(
                    DXP.Utils.GetRevisionDisplayName(i, true),
                    i.GetItemGUID(), 
                    i.GetGUID(), 
                    i.GetHRID(), 
                    i.GetItemHRID())));
            }
        }

        public List<ComponentTemplateInfo> GetComponentTemplateInfoList()
        {
            return this.componentTemplateInfoList;
        }

        public async Task ReloadComponentTypeTagListAsync()
        {
            // The fetch completes before the clear, so an exception from the fetch keeps the
            // previous tags; an unsuccessful result, however, makes FillComponentTypeTagList throw
            // after the clear, leaving the list empty.
            var result = await FilterTagTreeAsync("", false, false, false, 0);
            this.componentTypeTagList.Clear();
            FillComponentTypeTagList(result);
        }

        /// <summary>
        /// Builds a tree from the flat tag list sorted by HRID; roots are tags whose parent GUID is
        /// null or empty, and each node's children are gathered eagerly while the top level is
        /// yielded lazily.
        /// </summary>
        public IEnumerable<ComponentTypeTreeItem> GetComponentTypes()
        {
            IULB_Tag[] tags = this.componentTypeTagList.OrderBy(c => c.GetHRID()).ToArray();
            return ReadTreeItems(tags, string.Empty);

            IEnumerable<ComponentTypeTreeItem> ReadTreeItems(IULB_Tag[] collection, string rootGuid)
            {
                // A null parent GUID is treated as empty so root tags match the initial empty
                // rootGuid.
                var thisLevelTags = collection.Where(tag => (tag.GetParentTagGUID() ?? string.Empty).Equals(rootGuid, StringComparison.OrdinalIgnoreCase));

                foreach (var tag in thisLevelTags)
                {
                    yield return new ComponentTypeTreeItem
                    {
                        Name = tag.GetHRID(),
                        Children = ReadTreeItems(collection, tag.GetGUID()).ToList()
                    };
                }
            }
        }

        /// <summary>
        /// Yields each tag's HRID paired with its full path from the root; for a tag "SMD" under
        /// "Resistors", EnumeratePath gives SMD then Resistors, and the reversal passes Resistors
        /// then SMD to ComponentTypePathHelper.Concat.
        /// </summary>
        public IEnumerable<(string Value, string DisplayName)> GetComponentTypesFlat()
        {
            IULB_Tag[] tags = this.componentTypeTagList.OrderBy(c => c.GetHRID()).ToArray();
            foreach(var tag in tags)
            {
                yield return (tag.GetHRID(), ComponentTypePathHelper.Concat(EnumeratePath(tag).Reverse().Select(t => t.GetHRID())));
            }

            // Walks from the given tag up through its ancestors, yielding leaf first; the walk
            // ends when FindParentTag finds no tag with the parent GUID.
            IEnumerable<IULB_Tag> EnumeratePath(IULB_Tag tag)
            {
                var currentTag = tag;
                yield return currentTag;
                while((currentTag = FindParentTag(currentTag)) != null)
                {
                    yield return currentTag;
                }
            }

            // Searches only the sorted snapshot taken at the start, so a parent GUID absent from
            // that snapshot ends the path.
            IULB_Tag FindParentTag(IULB_Tag tag)
            {
                string parentTagGuid = tag.GetParentTagGUID() ?? string.Empty;
                return tags.FirstOrDefault(tg => (tg.GetGUID() ?? string.Empty).Equals(parentTagGuid, StringComparison.OrdinalIgnoreCase));
            }
        }

        public IULB_Tag AddComponentTypeTag(string componentTypeTagName, string parentComponentTypeTagGuid)
        {
            IULB_Tag componentTag = this.Vault.CreateTag();
            // Each new tag gets a fresh upper-case GUID; the tag family GUID on the next line is a
            // fixed value.
            componentTag.SetGUID(Guid.NewGuid().ToString().ToUpper());
            componentTag.SetHRID(componentTypeTagName);
            componentTag.SetTagFamilyGUID("4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109");
            componentTag.SetParentTagGUID(parentComponentTypeTagGuid);

            IInterfaceListAdapter componentTagAdapter = Factory.CreateInterfaceListAdapter();
            componentTagAdapter.Add(componentTag);

            // The tag is sent to the server as a one-element interface list with no vault flags.
            IULB_TagsResult result = this.Vault.AddTags(componentTagAdapter.AsInterfaceList(), new TEDMS_VaultFlags(TEDMS_VaultFlag.eEDMS_VaultFlagNone), null, null);
            if (!result.GetResult().GetSuccess())
            {
                string failedReason = result.GetResult().GetMessage();
                // A server rejection whose message starts with the invalid-HRID text is reported
                // with the user's type name; any other failure passes the server message through.
                if (!string.IsNullOrEmpty(failedReason) && failedReason.StartsWith("Invalid tag HRID.", StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("Unallowable component type name '" + componentTypeTagName + "'");
                }

                throw new Exception(failedReason);
            }

            // Appending locally lets the Find methods see the new tag without a full reload.
            this.componentTypeTagList.Add(componentTag);
            return componentTag;
        }

        /// <summary>
        /// Matches the HRID case-insensitively under a given parent; an empty or null parentTagGuid
        /// matches only root tags, whose own parent GUID is empty.
        /// </summary>
        public IULB_Tag FindComponentTypeTag(string componentTypeTagName, string parentTagGuid)
        {
            foreach (IULB_Tag tag in this.componentTypeTagList)
            {
                if (tag != null 
                    && !string.IsNullOrEmpty(tag.GetHRID())
                    && Utils.IsSameText(tag.GetHRID(), componentTypeTagName))
                {
                    if ((string.IsNullOrEmpty(parentTagGuid) && string.IsNullOrEmpty(tag.GetParentTagGUID()))
                        || (!string.IsNullOrEmpty(parentTagGuid) && Utils.IsSameText(tag.GetParentTagGUID(), parentTagGuid)))
                    {
                        return tag;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves a backslash-separated path one segment at a time, each under the previous
        /// match; for "Passive\Resistors" it finds root "Passive", then "Resistors" whose parent is
        /// that tag, and returns null as soon as a segment is missing.
        /// </summary>
        public IULB_Tag FindComponentTypeTagByName(string componentTypeName)
        {
            IULB_Tag foundTag = null;
            IULB_Tag foundParentTag = null;
            string[] names = componentTypeName.Trim().Split(new char[] { '\\' });
            for (int index = 0; index < names.Length; index++)
            {
                string tagHrid = names[index];
                // Empty segments from doubled, leading or trailing backslashes are skipped, so
                // "Passive\\Resistors" resolves like "Passive\Resistors".
                if (string.IsNullOrEmpty(tagHrid))
                    continue;

                // Before the first match the parent is empty, so the first segment is searched
                // among root tags.
                string parentTagGuid = foundParentTag?.GetGUID() ?? string.Empty;
                foundTag = FindComponentTypeTag(tagHrid, parentTagGuid);
                if (foundTag == null)
                {
                    return null;
                }

                foundParentTag = foundTag;
            }

            return foundTag;
        }

        public IULB_Tag FindComponentTypeTag(string componentTypeTagGuid)
        {
            foreach (IULB_Tag tag in this.componentTypeTagList)
            {
                if (tag != null && !string.IsNullOrEmpty(tag.GetGUID()) && Utils.IsSameText(tag.GetGUID(), componentTypeTagGuid))
                {
                    return tag;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the path by prepending HRIDs while climbing parent links; starting at "Resistors"
        /// whose parent is root "Passive" gives "Passive\Resistors". Returns null if any tag on the
        /// chain is not in the cached list.
        /// </summary>
        public string FindFullComponentTypeByTagGuid(string componentTypeTagGuid)
        {
            StringBuilder result = new StringBuilder();
            string tagGuid = componentTypeTagGuid;

            do
            {
                IULB_Tag tag = FindComponentTypeTag(tagGuid);
                if (tag == null)
                    return null;

                if (result.Length > 0)
                {
                    result.Insert(0, "\\");
                }

                result.Insert(0, tag.GetHRID());
                tagGuid = tag.GetParentTagGUID();
            }
            while(!string.IsNullOrEmpty(tagGuid));

            return result.ToString();
        }

        /// <summary>
        /// Matches the bare HRID regardless of parent, so with duplicate names under different
        /// parents the first tag in list order decides the path.
        /// </summary>
        public string FindFullComponentTypeStrict(string componentType)
        {
            foreach(var tag in this.componentTypeTagList)
            {
                if (tag != null && Utils.IsSameText(tag.GetHRID(), componentType))
                {
                    return FindFullComponentTypeByTagGuid(tag.GetGUID());
                }
            }

            return null;
        }

        /// <summary>
        /// Prefix match, so "Res" selects the first cached tag whose HRID begins with "Res", such
        /// as "Resistors", in list order.
        /// </summary>
        public string FindFullComponentTypeStartsWith(string componentType)
        {
            foreach (var tag in this.componentTypeTagList)
            {
                if (tag != null
                    && !string.IsNullOrEmpty(tag.GetHRID())
                    && tag.GetHRID().StartsWith(componentType, StringComparison.OrdinalIgnoreCase))
                {
                    return FindFullComponentTypeByTagGuid(tag.GetGUID());
                }
            }

            return null;
        }

        public async Task ReloadFolderListAsync()
        {
            // Both maps are cleared before the fetch, so a failed fetch leaves the folder caches
            // empty rather than stale.
            this.folderCacheByGuid.Clear();
            this.folderCacheByParentGuid.Clear();

            var result = await FilterFolderTreeAsync("", false);
            if (!result.GetResult().GetSuccess())
            {
                throw new Exception("Get folder list error: " + result.GetResult().GetMessage());
            }

            // Each top-level entry is added with all of its active descendants by the recursive
            // AddFolderToCache.
            for (int index = 0; index < result.GetFolders().GetCount(); index++)
            {
                AddFolderToCache(result.GetFolders().GetItem(index) as IULB_Folder, folderCacheByGuid, folderCacheByParentGuid);
            }
        }

        public IULB_Folder FindFolderByName(string parentFolderGuid, string name)
        {
            // A null parent GUID selects root folders, which are filed under the empty key.
            string parentGuid = parentFolderGuid ?? string.Empty;
            this.folderCacheByParentGuid.TryGetValue(parentGuid, out List<IULB_Folder> folders);
            if (folders == null)
                return null;

            return folders.FirstOrDefault(i => Utils.IsSameText(i.GetHRID(), name));
        }

        public IULB_Folder FindFolderByNamePattern(string parentFolderGuid, string pattern)
        {
            string parentGuid = parentFolderGuid ?? string.Empty;
            this.folderCacheByParentGuid.TryGetValue(parentGuid, out List<IULB_Folder> folders);
            if (folders == null)
                return null;

            // The pattern is a regular expression matched anywhere in the HRID, ignoring case;
            // "^Lib" would select the first child whose name begins with "Lib".
            return folders.FirstOrDefault(i => System.Text.RegularExpressions.Regex.IsMatch(i.GetHRID(), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        public string GetFolderFullPath(string folderGuid)
        {
            // A null or empty GUID yields an empty path, and so does any folder on the chain that
            // GetFolderByGuid cannot resolve.
            if (string.IsNullOrEmpty(folderGuid)) return string.Empty;

            string currentParentGuid = folderGuid;
            StringBuilder result = new StringBuilder();

            do
            {
                IULB_Folder folder = GetFolderByGuid(currentParentGuid);
                if (folder == null)
                    return string.Empty;

                if (result.Length > 0)
                {
                    result.Insert(0, "\\");
                }
                result.Insert(0, folder.GetHRID());

                // Climbing stops at a folder with no parent GUID, which is the root of the path.
                currentParentGuid = folder.GetParentFolderGUID();
            }
            while (!string.IsNullOrEmpty(currentParentGuid));

            return result.ToString();
        }

        public void ReloadAssociatedComponentTemplateList()
        {
            // As with template reload, clearing comes first so models-only mode leaves no
            // associations.
            this.associatedComponentTemplateList.Clear();

            if (ModelsOnlyMigration)
            {
                return;
            }

            IComponentLibraryManager libManager = CommonHelper.GetComponentLibraryManager();
            this.associatedComponentTemplateList.AddRange(libManager.GetComponentTypeComponentTemplatePairList().GetEnumerable<IComponentTypeComponentTemplatePair>());
        }

        /// <summary>
        /// Resolves the full backslash path to a tag, then returns the template revision GUID of
        /// the first association whose component type GUID equals that tag's GUID; null if either
        /// step finds nothing.
        /// </summary>
        public string GetAssociatedComponentTemplateRevisionGuid(string fullComponentTypeName)
        {
            IULB_Tag tag = FindComponentTypeTagByName(fullComponentTypeName);
            if (tag == null)
            {
                return null;
            }

            foreach (var template in this.associatedComponentTemplateList)
            {
                if (Utils.IsSameText(template.GetComponentTypeGUID(), tag.GetGUID()))
                {
                    return template.GetComponentTemplateRevisionGUID();
                }
            }

            return null;
        }

        public IComponentTemplate FindOrLoadComponentTemplate(string revisionGuid)
        {
            if (string.IsNullOrEmpty(revisionGuid))
                return null;

            // A cached null is returned here too, so a revision that failed to load once is not
            // retried.
            if (this.componentTemplateCache.ContainsKey(revisionGuid))
                return this.componentTemplateCache[revisionGuid];

            IComponentTemplate componentTemplate = CommonHelper.GetComponentLibraryManager().CreateTemplate();
            // The template is loaded against the current vault's GUID, which throws via the Vault
            // getter if the session changed.
            IComponentTemplate result = componentTemplate.LoadComponentTemplateFromRevisionGUID(this.Vault.GetVaultGUID(), revisionGuid) ? componentTemplate : null;
            this.componentTemplateCache.Add(revisionGuid, result);

            return result;
        }

        public string GetItemNamingScheme(IULB_Folder folder, bool checkTemplate, out DataSource source)
        {
            // Reset on every call, including each recursive call, so a chain with no usable scheme
            // ends with None.
            source = DataSource.None;

            //  Get naming scheme from component template
            if (checkTemplate)
            {
                // The template revision comes from the folder parameter's default value; this load
                // does not use or fill componentTemplateCache.
                string templateRevitionGuid = GetFolderParameter(folder, "TemplateRevisionGUID");
                if (!string.IsNullOrEmpty(templateRevitionGuid))
                {
                    IComponentTemplate template = CommonHelper.GetComponentLibraryManager().CreateTemplate();
                    if (template.LoadComponentTemplateFromRevisionGUID(this.Vault.GetVaultGUID(), templateRevitionGuid))
                    {
                        string templateNamingScheme = template.GetItemNamingTemplate()?.GetItemNamingTemplate();
                        // The template's scheme wins only if it is usable; otherwise the search
                        // falls through to the folder's own scheme.
                        if (IsValidItemNamingScheme(templateNamingScheme))
                        {
                            source = DataSource.ComponentTemplate;
                            return templateNamingScheme;
                        }
                    }
                }
            }

            // Get naming scheme from folder
            string folderNamingScheme = folder.GetNamingScheme();
            if (IsValidItemNamingScheme(folderNamingScheme))
            {
                source = DataSource.ItemFolder;
                return folderNamingScheme;
            }

            // goto parent folder
            string parentFolderGuid = folder.GetParentFolderGUID();
            // Falls back to the parent folder with the same checkTemplate setting; a folder with
            // no scheme under a parent that has one returns the parent's scheme with source
            // ItemFolder.
            if (!string.IsNullOrEmpty(parentFolderGuid))
            {
                IULB_Folder parentFolder = GetFolderByGuid(parentFolderGuid);
                if (parentFolder != null)
                    return GetItemNamingScheme(parentFolder, checkTemplate, out source);
            }

            // Reached at a root folder with no usable scheme, or when the parent GUID does not
            // resolve.
            return string.Empty;
        }

        public void ReloadManufacturerInfoList()
        {
            // Both the list and the alias cache are reset even when no part provider is set, so
            // old aliases never outlive a reload.
            this.manufacturerInfoList = null;
            this.manufacturerAliasNameCache.Clear();

            if (partProvider == null)
            {
                return;
            }

            try
            {
                // Any exception from the provider leaves the list null, which makes alias lookups
                // return empty lists.
                this.manufacturerInfoList = partProvider.GetAllManufactures();
            }
            catch { }
        }

        public IReadOnlyList<string> GetManufacturerAliasNameList(string manufacturerName)
        {
            // These early returns give a new empty list that is not cached.
            if (manufacturerInfoList == null || string.IsNullOrEmpty(manufacturerName))
                return new List<string>();

            // The lock makes the check-then-add on the cache a single step for concurrent callers.
            lock (manufacturerAliasNameCache)
            {
                if (manufacturerAliasNameCache.ContainsKey(manufacturerName))
                    return manufacturerAliasNameCache[manufacturerName];

                // Always treat 'Unknown' manufacturer as a special case so that we always have unique name in result.
                if (Utils.IsSameText(manufacturerName, ManufacturerNameUnknown))
                {
                    // The result is an empty list cached under the queried name.
                    return AddEmptyManufacturerAliasNameListToCache(manufacturerName, this.manufacturerAliasNameCache);
                }

                foreach (ManufacturerInfo info in manufacturerInfoList)
                {
                    // Ignore 'Unknown' manufacturer since it may conflict with different manufacturerName in Melnotro account.
                    // For instance, there are such manufacturers: "Unknown, mnf1(mnf1 alias1, mnf1 alias2), mnf2(Unknown alias)".
                    // "Unknown alias" should be treated as mnf2's alias.
                    if (Utils.IsSameText(info.Name, ManufacturerNameUnknown))
                    {
                        continue;
                    }

                    // comparing name and aliases in ignore case
                    if (Utils.IsSameText(info.Name, manufacturerName))
                    {
                        // The cached value is the provider's own Aliases list for that
                        // manufacturer.
                        this.manufacturerAliasNameCache.Add(manufacturerName, info.Aliases);
                        return info.Aliases;
                    }
                    else if (info.Aliases.Any(i => Utils.IsSameText(i, manufacturerName)))
                    {
                        // if we found it among aliases, add the Manufacturer.Name to the aliases list and remove the found alias from it.
                        var result = info.Aliases.Where(i => !Utils.IsSameText(i, manufacturerName)).ToList();
                        // For a manufacturer "mnfA" with aliases "A1" and "A2", a query for "A1"
                        // yields "A2" followed by "mnfA".
                        result.Add(info.Name);
                        this.manufacturerAliasNameCache.Add(manufacturerName, result);
                        return result;
                    }
                }

                // No name or alias matched, so an empty list is cached for this spelling.
                return AddEmptyManufacturerAliasNameListToCache(manufacturerName, this.manufacturerAliasNameCache);
            }
        }

        /// <summary>
        /// Same test as the Vault getter but returns false instead of throwing.
        /// </summary>
        private bool IsLoggedinToServer()
        {
            IEDMS_Vault vault = ServerHelper.GetCurrentVault();
            return vault != null && Utils.IsSameText(vault.GetVaultGUID(), this.vaultGuid);
        }

        private bool IsInInitialState(IULB_ItemRevision itemRevision)
        {
            // Goes through Vault, so this throws when logged out; an unknown life cycle state GUID
            // gives false.
            IEDMS_Vault vault = this.Vault;
            IULB_LifeCycleState lifeCycleState = vault.LifeCycleStateByGUID(itemRevision.GetLifeCycleStateGUID());
            return lifeCycleState != null && lifeCycleState.GetIsInitialState();
        }

        private ComponentTemplateInfo AddComponentTemplateInfoToList(IULB_ItemRevision templateRevision)
        {
            // Builds the same entry as ReloadComponentTemplateInfoList does, but for one revision
            // appended to the existing list.
            ComponentTemplateInfo info = new ComponentTemplateInfo(DXP.Utils.GetRevisionDisplayName(templateRevision, true), templateRevision.GetItemGUID(), templateRevision.GetGUID(), templateRevision.GetHRID(), templateRevision.GetItemHRID());
            this.componentTemplateInfoList.Add(info);

            return info;
        }

        private void FillComponentTypeTagList(IULB_TagsResult result)
        {
            // Throws on an unsuccessful result; on success the tags are appended, so callers clear
            // the list first.
            if (!result.GetResult().GetSuccess())
            {
                throw new Exception("Get component type tag list error: " + result.GetResult().GetMessage());
            }

            this.componentTypeTagList.AddRange(result.GetTags()?.GetEnumerable<IULB_Tag>());
        }

        private string GetFolderParameter(IULB_Folder folder, string name)
        {
            // Returns the default value of the first parameter whose HRID matches
            // case-insensitively, or an empty string when none does.
            for (int index = 0; index < folder.GetParameterCount(); index++)
            {
                IULB_FolderParameter parameter = folder.GetParameter(index);
                if (parameter != null && Utils.IsSameText(parameter.GetHRID(), name))
                {
                    return parameter.GetDefaultValue();
                }
            }

            return string.Empty;
        }

        private bool IsValidItemNamingScheme(string value)
        {
            // The literal "[NO ITEM NAMING SCHEME]" is treated like an empty value, so the search
            // moves on to the next source.
            if (string.IsNullOrEmpty(value) || Utils.IsSameText(value, "[NO ITEM NAMING SCHEME]"))
                return false;

            return true;
        }

        /// <summary>
        /// Recursive: every folder is recorded by GUID, but an inactive one is stored as null, left
        /// out of its parent's child list, and its subfolders are not visited.
        /// </summary>
        private void AddFolderToCache(IULB_Folder folder, Dictionary<string, IULB_Folder> folderCacheByGuid, Dictionary<string, List<IULB_Folder>> folderCacheByParentGuid)
        {
            string folderGuid = folder.GetGUID() ?? string.Empty;
            // When a GUID appears more than once, the first entry seen keeps the by-GUID slot.
            if (!folderCacheByGuid.ContainsKey(folderGuid))
            {
                IULB_Folder storedFolder = folder.GetIsActive() ? folder : null;
                folderCacheByGuid.Add(folderGuid, storedFolder);
            }

            if (!folder.GetIsActive())
            {
                return;
            }

            string parentFolderGuid = folder.GetParentFolderGUID() ?? string.Empty;
            if (!folderCacheByParentGuid.TryGetValue(parentFolderGuid, out List<IULB_Folder> folders))
            {
                folders = new List<IULB_Folder>();
                folderCacheByParentGuid.Add(parentFolderGuid, folders);
            }

            // The GUID check stops a folder seen twice from being listed twice under its parent.
            if (!folders.Exists(i => Utils.IsSameText(i.GetGUID(), folder.GetGUID())))
            {
                folders.Add(folder);
            }

            for (int index = 0; index < folder.GetSubFolderCount(); index++)
            {
                AddFolderToCache(folder.GetSubFolder(index), folderCacheByGuid, folderCacheByParentGuid);
            }
        }

        /// <summary>
        /// Caches a new empty list for the name; the caller already holds the cache lock.
        /// </summary>
        private IReadOnlyList<string> AddEmptyManufacturerAliasNameListToCache(string manufacturerName, Dictionary<string, IReadOnlyList<string>> cache)
        {
            List<string> result = new List<string>();
            cache.Add(manufacturerName, result);

            return result;
        }
    }
}
