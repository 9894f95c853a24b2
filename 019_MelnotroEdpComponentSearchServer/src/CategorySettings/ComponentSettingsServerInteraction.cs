/*
 * Exposes the server-side part of component category settings: component-type tags and their tree,
 * folders, template revisions and operation permissions. Every server call goes through one vault
 * client made from the connection's server URL and the session id. Tag and folder lists come back
 * flat and are rebuilt into trees by matching parent GUIDs. Template information is loaded once,
 * then cached behind a semaphore. Changing a template's component type edits the template file of
 * a source revision, picks or creates a target revision, and releases that file through a vault
 * script.
 */
namespace Melnotro.Edp.ComponentSearch.ServerWrapper.CategorySettings
{
    using Melnotro.Edp.ComponentSearch.Interfaces.CategorySettings;
    using Melnotro.Edp.Search.Common.AFS;
    using Melnotro.Edp.Search.Common.Interfaces;
    using Melnotro.Edp.SupplyChain.Contracts.Dto;
    using Melnotro.Sdk;
    using Melnotro.Sdk.DxpAppServer;
    using Melnotro.Sdk.DxpAppServer.Extentions;
    using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary> Main class of interaction with server for settings component categories </summary>
    public class ComponentSettingsServerInteraction : IComponentSettingsServerInteraction
    {
        /// <summary> Default client for interacting with server </summary>
        private readonly VaultClient vaultClient;
        /// <summary>
        /// Used only to ask whether the server supports the permission check feature.
        /// </summary>
        private readonly IAfsConnectionInfo connectionInfo;

        /// <summary>
        /// Set as the tag family of every tag that Convert builds, so all tags sent by this class
        /// belong to one family.
        /// </summary>
        private const string TagFamilyComponentType = "4D9E8D0B-5C9B-43FD-8668-DD6BDD97C109";

        private const string FeatureCheckPermissions = "CheckOperationPermissionsSupport";
        private const string EntityTypeCategory = "AluTag";
        private const string OperationAdd = "Add";
        private const string OperationDelete = "Delete";
        private const string OperationUpdate = "Update";

        /// <summary>
        /// Passed as the timeout of the script that releases a template revision.
        /// </summary>
        private const int ReleaseTimeout = 60000;

        /// <summary>
        /// Filled on the first call to GetAllAvailableTemplatesInfoAsync. Nothing in this class
        /// clears it, so later calls on the same instance return the same list.
        /// </summary>
        private IList<TemplateInfo> templatesCache = null;

        /// <summary>
        /// Lets one caller at a time check or fill templatesCache, so concurrent first calls don't
        /// both query the server.
        /// </summary>
        private readonly SemaphoreSlim templatesSemaphore = new SemaphoreSlim(1, 1);

        private IAfsComponentService afsComponentService;

        /// <summary> Initializes a new instance of the <see cref="ComponentSettingsServerInteraction"/> class. </summary>
        public ComponentSettingsServerInteraction(IAfsConnectionInfo connectionInfo, IAfsComponentService afsComponentService, string sessionId)
        {
            this.afsComponentService = afsComponentService;
            this.connectionInfo = connectionInfo;
            // All later server calls run under this session id.
            this.vaultClient = new VaultClientSM(connectionInfo.ServerUrl)
            {
                SessionID = sessionId
            };
        }

        /// <inheritdoc/>
        public async Task<CategoryTagInfo[]> GetAllCategories()
        {
            // An empty filter string is passed, and the result is treated as the full flat list of
            // tags.
            var aluTags = this.vaultClient.GetTags(string.Empty);
            // Uses the cached list when one exists. The list links each template to a tag through
            // its ComponentTypeGuid.
            var itemTemplates = await this.GetAllAvailableTemplatesInfoAsync().ConfigureAwait(false);
            // Sorting by HRID first keeps siblings in name order, because GenerateTree filters the
            // sorted array without reordering it. An empty parent GUID and an empty path start the
            // walk at the root tags.
            return this.GenerateTree(aluTags.OrderBy(c => c.HRID).ToArray(), string.Empty, string.Empty, itemTemplates).ToArray();
        }

        /// <inheritdoc/>
        public CategoryTagInfo[] GetAllFolders()
        {
            var folders = this.vaultClient.GetAllFolders();
            // Folders are sorted by name and built into a tree the same way as tags, but no
            // templates are attached.
            return this.GenerateFoldersTree(folders.OrderBy(f => f.HRID).ToArray(), string.Empty, string.Empty).ToArray();
        }

        /// <inheritdoc/>
        public void AddNewCategories(CategoryTagInfo[] newCategoryInfos)
        {
            var task = AddNewCategoriesAsync(newCategoryInfos);
            // AddNewCategoriesAsync does its work before it returns an already-completed task. Any
            // server error is thrown from that call directly, so Wait never blocks here.
            task.Wait();
        }

        /// <inheritdoc/>
        public Task AddNewCategoriesAsync(CategoryTagInfo[] newCategoryInfos)
        {
            // Each category is flattened together with all its nested sub-values, so one call adds
            // a whole subtree.
            var tags = newCategoryInfos.SelectMany(ConvertToTags).ToArray();
            foreach (var tag in tags)
            {
                // Local time is stamped on every tag just before it is sent.
                tag.CreatedAt = DateTime.Now;
            }
            this.vaultClient.AddTags(tags);

            return Task.FromResult(true);
        }

        /// <inheritdoc/>
        public void RemoveCategories(CategoryTagInfo[] categoriesToDelete)
        {
            // Sub-values are flattened too, so removing a category also sends every tag below it.
            var tags = categoriesToDelete.SelectMany(ConvertToTags).ToArray();
            this.vaultClient.RemoveTags(tags);
        }
        /// <inheritdoc/>
        public void UpdateCategories(CategoryTagInfo[] categoriesToUpdate)
        {
            var task = UpdateCategoriesAsync(categoriesToUpdate);
            task.Wait();
        }

        public Task UpdateCategoriesAsync(CategoryTagInfo[] categoriesToUpdate)
        {
            // Flattened the same way as in AddNewCategoriesAsync, and the work also runs
            // synchronously before the completed task is returned.
            var tags = categoriesToUpdate.SelectMany(ConvertToTags).ToArray();
            this.vaultClient.UpdateTags(tags);

            return Task.FromResult(true);
        }

        /// <inheritdoc/>
        public bool CanDeleteCategory(CategoryTagInfo category)
        {
            // Deletion is allowed only when the server reports that no item uses the tag's GUID.
            return !this.vaultClient.IsTagUsed(category.Guid);
        }

        public async Task MergeComponentTypes(IList<CategoryTagInfo> sourceCategory, IList<TemplateInfo> templatesFromSourceCategories, CategoryTagInfo targetCategory)
        {
            // Templates are re-released with the target type first, and existing components are
            // not retagged. The source tags are merged only after every release has succeeded,
            // because a failed release throws and skips the merge.
            await UpdateComponentTypesForTemplates(templatesFromSourceCategories, false);

            await this.vaultClient.MergeTagsAsync(sourceCategory.Select(c => c.Guid).ToList(), targetCategory.Guid);
        }

        public async Task UpdateComponentTypesForTemplates(IList<TemplateInfo> updatedTemplates, bool existingComponentsUpdateNeeded)
        {
            // An empty list returns before any server call is made.
            if (updatedTemplates.Any() == false)
            {
                return;
            }

            // Revisions of every template are fetched once, before any release. Each template's
            // release then chooses its source and target from this snapshot.
            var existingRevisions = this.vaultClient.GetItemRevisionsByItemIds(updatedTemplates.Select(t => t.Guid).ToList());
            var operationResults = new List<IResult>();

            // Awaited, so the retagging of components that use each template finishes before
            // the releases below.
            await UpdateRelatedComponentsIfNeeded(updatedTemplates, existingComponentsUpdateNeeded);

            // Each template is released on its own, so one failure doesn't stop the others.
            // Failures are collected and reported together afterwards.
            foreach (var templateInfo in updatedTemplates)
            {
                try
                {
                    await this.ReleaseNewRevisionForTemplate(existingRevisions, templateInfo);
                    operationResults.Add(Result.Succeeded());
                }
                catch (Exception ex)
                {
                    operationResults.Add(Result.Failed(ex));
                }
            }

            var failures = operationResults.Where(t => t.Success == false).ToList();
            if (failures.Any() == false)
            {
                return;
            }

            var errorMessage = String.Empty;
            // Builds one message with a line per failed template, for example two failures give
            // two lines, and throws it after all releases have been tried.
            failures.ForEach(t => errorMessage += t.Error.Message + Environment.NewLine);
            throw new Exception(errorMessage);
        }

        /// <inheritdoc/>
        public void UpdateCategoriesCache()
        {
            UpdateCategoriesCacheAsync();
        }

        private static async void UpdateCategoriesCacheAsync()
        {
            await Task.Run(() =>
            {
            });
        }

        /// <summary> Get temp folder </summary>
        /// <returns> PathToTempFolder </returns>
        private static string GetTempFolder()
        {
            // A random name is drawn again for as long as a directory with that name already
            // exists.
            var folder = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
            while (System.IO.Directory.Exists(folder))
            {
                folder = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName();
            }

            // Removes any file that has the chosen name, since CreateDirectory can't create a
            // directory over an existing file.
            System.IO.File.Delete(folder);
            System.IO.Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Builds the full backslash path of a folder by walking up its parents. For example,
        /// folder B under root A gives "A\B". An id that matches no folder gives an empty string.
        /// </summary>
        private static string GetFolderNameById(string id, VaultFolderList folders)
        {
            var foldersCollection = folders.ToList();
            var folder = foldersCollection.FirstOrDefault(f => string.Equals(f.GUID, id, StringComparison.InvariantCulture));
            string result = string.Empty;
            ProceedFolder(ref result, folder);
            return result;

            void ProceedFolder(ref string name, VaultFolder parentFolder)
            {
                if (parentFolder != null)
                {
                    // Each step up puts the parent's name in front of what has been built so far.
                    // The first folder adds no separator because the name is still empty.
                    result = name.Any() ? parentFolder.HRID + "\\" + name : parentFolder.HRID;
                    if (string.IsNullOrEmpty(parentFolder.ParentFolderGUID) == false)
                    {
                        var parentTag = foldersCollection.FirstOrDefault(f => 
                        string.Equals(f.GUID, parentFolder.ParentFolderGUID, StringComparison.InvariantCulture));

                        ProceedFolder(ref result, parentTag);
                    }
                }
            }
        }

        /// <summary>
        /// The resulting list holds the category first, then its sub-values depth-first, so every
        /// parent comes before its children.
        /// </summary>
        private static List<ALU_Tag> ConvertToTags(CategoryTagInfo info)
        {
            var result = new List<ALU_Tag>();
            Convert(info, result);
            return result;
        }

        private static void Convert(CategoryTagInfo info, List<ALU_Tag> result)
        {
            result.Add(new ALU_Tag
            {
                HRID = info.Value,
                GUID = info.Guid,
                ParentTagGUID = info.ParentGuid,
                TagFamilyGUID = TagFamilyComponentType
            });

            foreach (var subValue in info.SubValues)
            {
                Convert(subValue, result);
            }
        }

        private async Task ReleaseNewRevisionForTemplate(_ALU_ItemRevisionList existingRevisions, TemplateInfo templateInfo)
        {
            // GUIDs are compared without regard to case. The newest revision by creation time is
            // the starting point for the release.
            var lastCreatedRevision = existingRevisions
                .Where(r => string.Equals(r.ItemGUID, templateInfo.Guid, StringComparison.InvariantCultureIgnoreCase))
                .OrderByDescending(r => r.CreatedAt)
                .FirstOrDefault();
            if (lastCreatedRevision == null)
            {
                throw new Exception("No previous revisions found for " + templateInfo.Name);
            }

            // lastCreatedRevision may be replaced here. After this call it is the revision whose
            // file is read, and newRevision is the revision that gets released.
            var newRevision = this.CreateNewRevisionOrUpdateExisting(existingRevisions, templateInfo, ref lastCreatedRevision);
            var revisionFileContent = await this.LoadRevisionFileContent(templateInfo, lastCreatedRevision);
            // The first component type default value in the template file is replaced by the
            // template's new component type GUID.
            var pattern = "\"ComponentTypes\":[{\"DefaultValue\":\"";
            var templateFileContent = this.ChangeComponentTypeInTemplateFile(revisionFileContent, pattern, templateInfo.ComponentTypeGuid);
            var revisionPattern = "\"RevisionGUID\":\"";
            // The revision GUID inside the file is pointed at the revision being released, so the
            // file matches its new revision.
            templateFileContent = this.ChangeComponentTypeInTemplateFile(templateFileContent, revisionPattern, newRevision.GUID);
            this.ReleaseNewTemplateRevision(VaultTypesHelper.ConvertAluRevision(newRevision), templateFileContent);
        }

        private ALU_ItemRevision CreateNewRevisionOrUpdateExisting(_ALU_ItemRevisionList existingRevisions, TemplateInfo templateInfo, ref ALU_ItemRevision lastCreatedRevision) 
        {
            ALU_ItemRevision newRevision;
            // A set release date means the newest revision is already released. In that case a new
            // revision is created after it, and the released one stays the content source.
            if (lastCreatedRevision.ReleaseDate != DateTime.MinValue)
            {
                var newItemRevision = this.CreateNewRevision(lastCreatedRevision);
                this.vaultClient.AddItemRevision(newItemRevision);

                // The new revision is found by fetching the item's revisions again and taking the
                // newest one by creation time.
                var existingLastRevision = this.vaultClient.GetItemRevisionsByItemIds(new List<string> { templateInfo.Guid });
                newRevision = existingLastRevision
                    .OrderByDescending(r => r.CreatedAt)
                    .FirstOrDefault();

                if (newRevision == null)
                {
                    throw new Exception("New revision for " + templateInfo.Name + " template was not created");
                }
            }
            else
            {
                // Otherwise the newest revision is still unreleased. The newest released revision
                // in the snapshot becomes the content source.
                newRevision = existingRevisions
                    .Where(r => r.ReleaseDate != DateTime.MinValue
                        && string.Equals(r.ItemGUID, templateInfo.Guid, StringComparison.InvariantCultureIgnoreCase))
                    .OrderByDescending(r => r.CreatedAt)
                    .FirstOrDefault();

                if (newRevision == null)
                {
                    throw new Exception("New revision for " + templateInfo.Name + " template was not created");
                }

                // The two revisions are swapped. The unreleased revision is returned to be
                // released, and the caller's reference now points at the released revision to read
                // from.
                var temp = lastCreatedRevision;
                lastCreatedRevision = newRevision;
                newRevision = temp;
            }

            return newRevision;
        }

        private async Task<string> LoadRevisionFileContent(TemplateInfo templateInfo, ALU_ItemRevision lastCreatedRevision)
        {
            // The file is always read from the source revision, never from the revision being
            // released.
            var fileContent = await this.afsComponentService.GetTemplateFileContent(this.vaultClient, lastCreatedRevision);

            if (fileContent == null)
            {
                throw new Exception("Couldn't load revision of '" + templateInfo.Name + "' template from server");
            }

            return fileContent;
        }

        /// <summary>
        /// Exceptions here reach UpdateComponentTypesForTemplates through the returned task. Limit
        /// int.MaxValue asks for every using item in one page.
        /// </summary>
        private async Task UpdateRelatedComponentsIfNeeded(IList<TemplateInfo> updatedTemplates, bool existingComponentsUpdateNeeded)
        {
            if (existingComponentsUpdateNeeded)
            {
                foreach (var templateInfo in updatedTemplates)
                {
                    // Totals and relations are returned as well, but only the list of using items
                    // is needed.
                    this.vaultClient.GetWhereUsedByItem(
                        new WhereUsedByItemParams { ItemGuid = templateInfo.Guid, Start = 0, Limit = int.MaxValue },
                        out VaultItemList usedItems,
                        out List<WhereUsedRelation> relations,
                        out int totalCount,
                        new VaultRequestOptions());
                    // Every item that uses the template gets the template's new component type
                    // tag.
                    await this.vaultClient.UpdateTagsForItems(usedItems.Select(i => i.GUID).ToList(), templateInfo.ComponentTypeGuid);
                }
            }
        }

        private VaultRevisionNamingScheme GetRevisionNamingScheme(string revisionItemGuid)
        {
            // The naming scheme belongs to the item, so the item is looked up first, then its
            // scheme by GUID. First throws if no scheme is returned.
            var revisionItem = this.vaultClient.GetItems(DatabaseExtensions.GenerateSqlInClause(new List<string> { revisionItemGuid }, "GUID")).FirstOrDefault();
            var sqlClause = DatabaseExtensions.GenerateSqlInClause(
                new List<string> { revisionItem.RevisionNamingSchemeGUID }, 
                "GUID");
            var namingScheme =
                this.vaultClient.GetRevisionNamingSchemes(
                    sqlClause,
                    new VaultRequestOptions(VaultRequestOption.Pessimistic));
            return namingScheme.First();
        }

        private VaultItemRevision CreateNewRevision(ALU_ItemRevision oldRevision)
        {
            var namingScheme = this.GetRevisionNamingScheme(oldRevision.ItemGUID);
            var result = new VaultItemRevision(true);
                
            // The next revision id is derived from a temporary revision that holds only the old id
            // levels, under the item's naming scheme.
            result.SetNextRevisionID(
                namingScheme, 
               new VaultItemRevision { RevisionIdLevels = oldRevision.RevisionIdLevels.ToList() });
            
            result.ItemGUID = oldRevision.ItemGUID;
            result.ItemHRID = oldRevision.ItemHRID;
            // The revision name is the item name, the scheme's separator and the new id. For
            // example, item "RES-001", separator "-" and id "2" give "RES-001-2".
            result.HRID = oldRevision.ItemHRID + namingScheme.ItemRevisionSeparator + result.RevisionId;

            result.ContentTypeGUID = oldRevision.ContentTypeGUID;
            result.FolderGUID = oldRevision.FolderGUID;
            result.Description = oldRevision.Description;
            result.Comment = oldRevision.Comment;
            return result;
        }

        private string ChangeComponentTypeInTemplateFile(string fileContent, string searchPattern, string newValue)
        {
            // Only the first match is changed. The value runs from the end of the pattern up to
            // the next double quote. For example, "RevisionGUID":"abc" has abc replaced by
            // newValue.
            var startIndex = fileContent.IndexOf(searchPattern, StringComparison.InvariantCulture) + searchPattern.Length;
            var endIndex = fileContent.IndexOf('\"', startIndex);
            return fileContent.Remove(startIndex, endIndex - startIndex).Insert(startIndex, newValue);
        }

        private void ReleaseNewTemplateRevision(VaultItemRevision itemRevision, string templateFileContent)
        {
            var tempFolderPath = GetTempFolder();
            var releasedFolder = tempFolderPath + @"//Released";
            try
            {
                System.IO.Directory.CreateDirectory(releasedFolder);
                // The template file is written into a Released subfolder, named after the
                // revision's HRID with a .CMPT extension. The release command then gets the temp
                // folder as its file location.
                System.IO.File.WriteAllText(System.IO.Path.Combine(releasedFolder, itemRevision.HRID + ".CMPT"), templateFileContent);

                var script = new VaultScript();
                script.TimeOut = ReleaseTimeout;
                script.AddCommandGroup("ReleaseALU_ItemRevisions")
                    .CreateCommandReleaseItemRevision()
                    .AddReleaseItem(
                        itemRevision,
                        new VaultItemRevisionLinkList(),
                        tempFolderPath,
                        string.Empty);
                this.vaultClient.ExecuteScript(script, true);
            }
            finally
            {
                // The temp folder and its contents are deleted whether or not the release
                // succeeds.
                System.IO.Directory.Delete(tempFolderPath, true);
            }
        }

        public void CheckCategoriesPermissions(out bool canAdd, out bool canUpdate, out bool canDelete)
        {
            // When the server doesn't support the permission check feature, all three operations
            // are allowed.
            if (this.connectionInfo.IsFeatureSupported(FeatureCheckPermissions) == false)
            {
                canAdd = canUpdate = canDelete = true;
                return;
            }

            this.vaultClient.CheckActionPermissions(EntityTypeCategory, out var actions);
            // Each flag is true only if the server returned that operation's name among the
            // allowed actions.
            canAdd = actions.Contains(OperationAdd);
            canUpdate = actions.Contains(OperationUpdate);
            canDelete = actions.Contains(OperationDelete);
        }

        public async Task<IList<TemplateInfo>> GetAllAvailableTemplatesInfoAsync()
        {
            await templatesSemaphore.WaitAsync();
            try
            {
                if (templatesCache != null)
                {
                    return templatesCache;
                }

                const string componentTypeDefinition = "D26647D6-2546-4945-852E-CDE06B7E55AD";

                var itemsFilter = $"CONTENTTYPEGUID='{componentTypeDefinition}'";
                var requestOptions = new VaultRequestOptions(VaultRequestOption.FolderPessimistic, VaultRequestOption.RevisionPesimistic);
                // The blocking GetItems call runs on a separate task, so this method can be
                // awaited.
                var dbItems = await Task.Factory.StartNew(() => this.vaultClient.GetItems(itemsFilter, requestOptions)).ConfigureAwait(false);
                // Only the first revision of each item is used. Items without revisions are
                // dropped, and duplicate revision GUIDs are kept once.
                var uniqueRevisions = dbItems
                    .Select(item => item.Revisions.FirstOrDefault())
                    .Where(r => r != null).GroupBy(r => r.GUID)
                    .Select(g => g.First()).ToList();
                // Only the GUID and comment of each revision are passed on to read the template
                // details.
                var templatesInfo = await this.afsComponentService.GetComponentTemplatesInfoAsync(this.vaultClient, uniqueRevisions.Select(r => new ALU_ItemRevision
                {
                    GUID = r.GUID,
                    Comment = r.Comment
                })).ConfigureAwait(false);

                var folders = this.vaultClient.GetAllFolders();
                this.templatesCache = uniqueRevisions
                    .Select(r =>
                    {
                        // A revision with no matching template details gets an empty default
                        // folder and component type. An empty folder GUID resolves to an empty
                        // folder name.
                        var componentTemplate = templatesInfo.FirstOrDefault(t => string.Equals(t.AluRevisionGuid, r.GUID));
                        var defaultFolderGuid = componentTemplate == null ? string.Empty : componentTemplate.DefaultFolder.DefaultFolderGUID;
                        var componentTypeGuid = componentTemplate == null ? string.Empty : componentTemplate.ComponentTypeGuid;
                        var defaultFolderFullName = GetFolderNameById(defaultFolderGuid, folders);
                        // The revision comment is used as the template's display name.
                        return new TemplateInfo(r.Comment, r.ItemGUID, r.FolderGUID, defaultFolderFullName, componentTypeGuid);
                    })
                    .ToList();

                return this.templatesCache;
            }
            finally
            {
                // Runs on every exit, including the early return from the cache, so later callers
                // are never blocked.
                templatesSemaphore.Release();
            }
        }

        /// <summary>
        /// Yields the tags whose parent GUID equals rootId, with a null parent treated as empty so
        /// root tags match an empty rootId. Each node's path ends with a backslash, for example
        /// "Passive\Resistors\". Children are passed as a lazy sequence built by the same method.
        /// </summary>
        private IEnumerable<CategoryTagInfo> GenerateTree(ALU_Tag[] collection, string path, string rootId, IList<TemplateInfo> itemTemplates)
        {
            foreach (var tag in collection.Where(c => (c.ParentTagGUID ?? string.Empty).Equals(rootId)))
            {
                var pathForNode = path + tag.HRID + "\\";

                // Each template is attached to the tag whose GUID equals the template's component
                // type. A template whose component type matches no tag appears under no node.
                var templatesForNode = itemTemplates.Where(it => string.Equals(it.ComponentTypeGuid, tag.GUID)).Select(it => it.Guid).ToList();
                yield return new CategoryTagInfo(
                     pathForNode,
                     tag.GUID,
                     tag.HRID,
                     tag.ParentTagGUID,
                     templatesForNode,
                     GenerateTree(collection, pathForNode, tag.GUID, itemTemplates));
            }
        }

        /// <summary>
        /// Works like GenerateTree but over folders, with the parent folder GUID as the link and no
        /// templates.
        /// </summary>
        private IEnumerable<CategoryTagInfo> GenerateFoldersTree(VaultFolder[] folders, string path, string rootId)
        {
            foreach (var folder in folders.Where(c => (c.ParentFolderGUID ?? string.Empty).Equals(rootId)))
            {
                var pathForNode = path + folder.HRID + "\\";

                yield return new CategoryTagInfo(
                     pathForNode,
                     folder.GUID,
                     folder.HRID,
                     folder.ParentFolderGUID,
                     new List<string>(),
                     GenerateFoldersTree(folders, pathForNode, folder.GUID));
            }
        }
    }
}
