/*
 * Reads component data from a vault through a VaultClient and turns it into preview and template
 * objects, using a local revision file cache for the files behind each revision.
 * GetComponentDetails drives the main path: it loads one revision, the lifecycle state list, and
 * the revision's child links with their revisions. GetFootprints, GetSymbols and GetSimulations
 * then filter those children by content type GUID and attach lazy file lookups that resolve
 * through GetFileInfoAsync against the cache. Component templates come either from cached revision
 * files or from zip archives downloaded by URL; both paths deserialize a .cmpt JSON file and then
 * fill type names through one GetComponentTypeNamesAsync query. The Async wrappers run the
 * synchronous vault calls on the thread pool, and the cache service set in the constructor is the
 * only instance state shared across calls.
 */
using Melnotro.Edp.Search.Common.AFS.ComponentTemplates;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.CachingClients;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using Ionic.Zip;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using VaultItem = Melnotro.Sdk.DxpAppServer.VaultItem;

namespace Melnotro.Edp.Search.Common.AFS
{
    public class AfsComponentService : IAfsComponentService
    {
        /// <summary>
        /// Component template files are found in the cache and inside downloaded archives by this
        /// extension; the "*.cmpt" pattern form feeds Directory.EnumerateFiles.
        /// </summary>
        const string ComponentTemplateFileExtension = ".cmpt";
        const string ComponentTemplateFilePattern = "*" + ComponentTemplateFileExtension;

        /// <summary>
        /// Resolves a revision GUID to its local cache folder; every file lookup in this class goes
        /// through it, and the protected setter lets a derived class replace it.
        /// </summary>
        protected IRevisionCachingService RevisionCachingService { get; set; }

        public AfsComponentService(ISpecialFolderProvider specialFolderProvider)
        {
            // The cache root folder is resolved once, at construction, and handed to the file
            // caching service.
            RevisionCachingService = new RevisionFileCachingService(specialFolderProvider.GetMelnotroAllUserApplicationData());
        }

        public Task<ComponentDetails> GetRevisionDetailsAsync(VaultClient vaultClient, string revisionGuid)
        {
            // Each Async wrapper like this one runs its synchronous vault call on the thread pool
            // so the caller's thread is not blocked; exceptions surface through the returned task.
            return Task.Run(() =>
            {
                return GetComponentDetails(vaultClient, revisionGuid);
            });
        }

        public Task<ALU_ItemRevision> GetRevisionAsync(VaultClient vaultClient, string revisionGuid)
        {
            return Task.Run(() =>
            {
                return GetRevision(vaultClient, revisionGuid);
            });
        }

        public Task<List<(ALU_ItemRevisionLink Link, ALU_ItemRevision Revision)>> GetChildRevisionLinksWithRevisionsAsync(VaultClient vaultClient, string revisionGuid)
        {
            return Task.Run(() =>
            {
                return GetChildRevisionLinksWithRevisions(vaultClient, revisionGuid);
            });
        }

        public Task<string> GetDataSheetPathAsync(VaultClient vaultClient, string itemGuid, string dataSheetFileName)
        {
            return Task.Run(() =>
            {
                return GetDatasheetPath(vaultClient, itemGuid, dataSheetFileName);
            });
        }

        public Task<VaultItemLinkList> GetItemLinksAsync(VaultClient vaultClient, string itemGuid)
        {
            return Task.Run(() =>
            {
                return GetItemLinks(vaultClient, itemGuid);
            });
        }

        public Task<_ALU_LifeCycleStateList> GetLifecycleStatesAsync(VaultClient vaultClient)
        {
            return Task.Run(() =>
            {
                return GetLifecycleStates(vaultClient);
            });
        }

        public Task<ALU_Folder> GetFolderForPlacementAsync(VaultClient vaultClient, string folderGuid) 
        {
            return Task.Run(() =>
            {
                return GetFolderForPlacement(vaultClient, folderGuid);
            });
        }

        public Task<ALU_Folder> GetFolderAsync(VaultClient vaultClient, string folderGuid) 
        {
            return Task.Run(() =>
            {
                return GetFolder(vaultClient, folderGuid);
            });
        }

        /// <summary>
        /// Single quotes are doubled before the GUID goes into the filter text, so a'b becomes
        /// 'a''b' in the IN clause; a null GUID yields IN('') because interpolating null gives an
        /// empty string.
        /// </summary>
        public VaultItemLinkList GetItemLinks(VaultClient client, string itemGuid)
        {
            var escapedItemGuid = itemGuid?.Replace("'", "''");
            return client.GetItemLinks(
                $"ParentItemGUID IN('{escapedItemGuid}')",
                new VaultRequestOptions(VaultRequestOption.LinkedItemRevisions));
        }

        public _ALU_LifeCycleStateList GetLifecycleStates(VaultClient vaultClient)
        {
            // The state list is requested with an empty filter list through ExecuteWithMemCache;
            // GetComponentDetails fetches it once and passes it to every preview builder.
            return vaultClient.ExecuteWithMemCache(c => c.GetLifeCycleStates(new List<string>(), null));
        }

        /// <summary>
        /// Builds the summary for the component's own revision; the same fields are set inline for
        /// every preview type below, and vaultClient is not read here.
        /// </summary>
        public RevisionInfoDto GetRevisionInfo(VaultClient vaultClient, ALU_ItemRevision revision, _ALU_LifeCycleStateList lifeCycleStates)
        {
            return new RevisionInfoDto
            {
                RevisionGuid = revision.GUID,
                RevisionId   = revision.RevisionId,
                LifeCycleStateHrid = GetRevisionLifecycleStateHrid(lifeCycleStates, revision.LifeCycleStateGUID),
                LifeCycleStateColor = GetRevisionLifecycleStateColor(lifeCycleStates, revision.LifeCycleStateGUID),
                FolderId = revision.FolderGUID
            };
        }

        public List<Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews.SchPreview> GetSymbols(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates)
        {
            var symbols = new List<Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews.SchPreview>();

            // Only children whose content type GUID equals this constant become symbol previews;
            // all other revisions in the list are skipped.
            foreach (var revision in revisions.Where(m => m.ContentTypeGUID == "CB22DA24-E317-11DF-B822-12313F0024A2"))
            {
                // Nothing is fetched until FilePath or Pattern is first read, and because both
                // lazies await the same info task, the cache folder is resolved at most once per
                // preview even when both are read.
                var info = new Lazy<Task<(string, string)>>(() => GetFileInfoAsync(vaultClient, revision, ".SchLib"));

                var fileName = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item1);
                var pattern  = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item2);

                symbols.Add(new Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews.SchPreview
                {
                    Description = revision.Description,
                    DisplayName = revision.HRID,
                    FilePath    = fileName,
                    Guid        = revision.GUID,
                    Name        = revision.HRID,
                    Pattern     = pattern,
                    RevisionInfo = new RevisionInfoDto
                    {
                        RevisionGuid = revision.GUID,
                        RevisionId   = revision.RevisionId,
                        LifeCycleStateHrid = GetRevisionLifecycleStateHrid(lifeCycleStates, revision.LifeCycleStateGUID),
                        LifeCycleStateColor = GetRevisionLifecycleStateColor(lifeCycleStates, revision.LifeCycleStateGUID),
                        FolderId = revision.FolderGUID
                    }
                });
            }

            return symbols;
        }

        public List<PcbPreview> GetFootprints(VaultClient vaultClient, List<(ALU_ItemRevision Revision, string Data)> revisionsEx, _ALU_LifeCycleStateList lifeCycleStates)
        {
            var footprints = new List<PcbPreview>();

            // metadata is the link's Data string, carried alongside the revision so the default
            // flag and index can be read from it.
            foreach (var (revision, metadata) in revisionsEx)
            {
                if (revision.ContentTypeGUID != "CB09A478-E317-11DF-B822-12313F0024A2")
                {
                    continue;
                }

                var info = new Lazy<Task<(string, string)>>(() => GetFileInfoAsync(vaultClient, revision, ".PcbLib"));

                var fileName = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item1);
                var pattern  = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item2);

                var footprint = new Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews.PcbPreview
                {
                    Description = revision.Description,
                    FilePath    = fileName,
                    Guid        = revision.GUID,
                    Name        = revision.Comment,
                    Pattern     = pattern,
                    RevisionInfo = new RevisionInfoDto
                    {
                        RevisionGuid = revision.GUID,
                        RevisionId = revision.RevisionId,
                        LifeCycleStateHrid = GetRevisionLifecycleStateHrid(lifeCycleStates, revision.LifeCycleStateGUID),
                        LifeCycleStateColor = GetRevisionLifecycleStateColor(lifeCycleStates, revision.LifeCycleStateGUID),
                        FolderId = revision.FolderGUID
                    }
                };

                // Link data is JSON such as
                // {"Footprint":{"FootprintIndex":2,"IsDefaultFootprint":true}}, which sets Index
                // to 2 and IsDefault to true; a null or empty string, or JSON without a Footprint
                // object, leaves both at their initial values, and malformed JSON throws out of
                // this method.
                if (!string.IsNullOrEmpty(metadata))
                {
                    var linkData = JsonConvert.DeserializeObject<FootprintLinkData>(metadata);
                    if (linkData?.Footprint != null)
                    {
                        footprint.IsDefault = linkData.Footprint.IsDefaultFootprint;
                        footprint.Index     = linkData.Footprint.FootprintIndex;
                    }
                }

                footprints.Add(footprint);
            }

            // OrderBy is stable, so footprints with equal Index, including any without link data,
            // keep the order of revisionsEx; indexes 2, 0, 1 come out as 0, 1, 2.
            return footprints.OrderBy(fp => fp.Index).ToList();
        }

        /// <summary>
        /// Matches the JSON held in a footprint link's Data string; only these members are read.
        /// </summary>
        private class FootprintLinkData
        {
            public Footprint Footprint { get; set; }
        }

        private class Footprint
        {
            public int FootprintIndex { get; set; }
            public bool IsDefaultFootprint { get; set; }
        }

        public List<SimPreview> GetSimulations(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates)
        {
            var simulations = new List<SimPreview>();

            // Only children whose content type GUID equals this constant become simulation
            // previews.
            foreach (var revision in revisions.Where(m => m.ContentTypeGUID == "CB8A2ED6-E317-11DF-B822-12313F0024A2"))
            {
                var info = new Lazy<Task<(string, string)>>(() => GetFileInfoAsync(vaultClient, revision, ".SimModel"));

                var fileName = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item1);
                var pattern  = new Lazy<Task<string>>(async () => (await info.Value.ConfigureAwait(false)).Item2);

                simulations.Add(new SimPreview
                {
                    Description = revision.Description,
                    DisplayName = revision.HRID,
                    FilePath    = fileName,
                    Guid        = revision.GUID,
                    Name        = revision.HRID,
                    Pattern     = pattern,
                    RevisionInfo = new RevisionInfoDto
                    {
                        RevisionGuid = revision.GUID,
                        RevisionId = revision.RevisionId,
                        LifeCycleStateHrid = GetRevisionLifecycleStateHrid(lifeCycleStates, revision.LifeCycleStateGUID),
                        LifeCycleStateColor = GetRevisionLifecycleStateColor(lifeCycleStates, revision.LifeCycleStateGUID),
                        FolderId = revision.FolderGUID
                    }
                });
            }

            return simulations;
        }

        public List<OtherModel> GetOtherPreviews(VaultClient vaultClient, List<ALU_ItemRevision> revisions, _ALU_LifeCycleStateList lifeCycleStates)
        {
            var others = new List<OtherModel>();

            // A revision is included only when its content type GUID is a key of
            // OtherModelContentTypeToEnum, and that key picks Type; no cache file lookup is made
            // for these models.
            foreach (var revision in revisions.Where(m => OtherModelContentTypeToEnum.ContainsKey(m.ContentTypeGUID)))
            {
                others.Add(new OtherModel
                {
                    Type = OtherModelContentTypeToEnum[revision.ContentTypeGUID],
                    Name = revision.Comment,
                    RevisionInfo = new RevisionInfoDto
                    {
                        RevisionGuid = revision.GUID,
                        RevisionId = revision.RevisionId,
                        LifeCycleStateHrid = GetRevisionLifecycleStateHrid(lifeCycleStates, revision.LifeCycleStateGUID),
                        LifeCycleStateColor = GetRevisionLifecycleStateColor(lifeCycleStates, revision.LifeCycleStateGUID),
                        FolderId = revision.FolderGUID
                    }
                });
            }

            return others;
        }

        /// <summary>
        /// Shared request options: withParameters is used when loading revisions by GUID,
        /// withRevisions when loading an item for its datasheet.
        /// </summary>
        private static readonly VaultRequestOptions withParameters = new VaultRequestOptions(VaultRequestOption.ParametersInEffectiveRevision);
        private static readonly VaultRequestOptions withRevisions = new VaultRequestOptions(VaultRequestOption.Revisions);

        /// <summary>
        /// Maps content type GUIDs to OtherModelType for GetOtherPreviews; a GUID not listed here
        /// produces no OtherModel.
        /// </summary>
        private static readonly Dictionary<string, OtherModelType> OtherModelContentTypeToEnum = new Dictionary<string, OtherModelType>
        {
            { "CB8A2ED6-E317-11DF-B822-12313F0024A2", OtherModelType.SPI },
            { "CBA51F0C-E317-11DF-B822-12313F0024A2", OtherModelType.SI }
        };

        /// <summary>
        /// Used for every ComponentTemplate deserialization so that JSON members the template class
        /// does not declare are skipped rather than raising an error.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        /// <summary>
        /// Delegates to the cache service; no vault request is made here.
        /// </summary>
        public bool IsRevisionFileCacheExists(string serverGuid, string revisionGuid)
        {
            return RevisionCachingService.IsRevisionCacheExists(serverGuid, revisionGuid);
        }

        public async Task<IList<ComponentTemplateDescriptor>> SearchComponentTemplateGuidsAsync(VaultClient vaultClient)
        {
            // Items are filtered by a fixed content type GUID, and RevisionsWithParameters asks
            // for their revisions in the same call.
            var itemsFilter = "CONTENTTYPEGUID='D26647D6-2546-4945-852E-CDE06B7E55AD'";

            // Only the first revision of each item is kept and items with no revisions are
            // dropped; each descriptor carries the revision Comment as its name and the revision
            // GUID.
            return (await Task.Factory.StartNew(() => vaultClient.GetItems(itemsFilter, VaultRequestOptions.RevisionsWithParameters))
                     .ConfigureAwait(false))
                   .Select(item => item.Revisions.FirstOrDefault())
                   .Where(r => r != null)
                   .Select(r => new ComponentTemplateDescriptor(r.Comment, r.GUID))
                   .ToList();
        }

        /// <summary>
        /// Retrieve the component template metadata from the corresponding item revisions.
        /// </summary>
        /// <param name="client"> The connected vault client. </param>
        /// <param name="itemRevisions"> The list of component template item revisions. </param>
        /// <returns> A list of component templates. </returns>
        public async Task<IList<ComponentTemplate>> GetComponentTemplatesInfoAsync(VaultClient client, IEnumerable<ALU_ItemRevision> itemRevisions)
        {
            // The list is materialized so revisionsList[i] lines up with result[i]; Task.WhenAll
            // returns results in the order of its input tasks.
            var revisionsList = itemRevisions.ToList();
            var result = await Task.WhenAll(revisionsList
                .Select(revision => ConvertRevisionFileContent(client, revision)));

            // Only the first ComponentTypes entry of each template counts, and its DefaultValue is
            // taken as the component type GUID; empty values are left out of the lookup.
            var componentTypeGuids = result
                .Where(item => item != null)
                .Select(item => item.ComponentTypes?.FirstOrDefault()?.DefaultValue)
                .Where(id => !string.IsNullOrEmpty(id))
                .ToList();

            // All type names are fetched in one tag query rather than one query per template.
            var typeNamesByGuids = await GetComponentTypeNamesAsync(client, componentTypeGuids).ConfigureAwait(false);

            for (var i = 0; i < result.Length; i++)
            {
                if (result[i] != null)
                {
                    // The template name comes from the revision Comment and overrides whatever the
                    // file held.
                    result[i].Name = revisionsList[i].Comment;

                    if (result[i].ComponentTypes?.FirstOrDefault() != null)
                    {
                        var guid = result[i].ComponentTypes.First().DefaultValue;
                        // The lookup dictionary ignores case, so a GUID differing only in case
                        // still matches; when no tag matches, ComponentTypeGuid and
                        // ComponentTypeName stay unset.
                        if (guid != null && typeNamesByGuids.TryGetValue(guid, out var name))
                        {
                            result[i].ComponentTypeGuid = guid;
                            result[i].ComponentTypeName = name;
                        }
                    }
                }
            }

            // Templates that failed to load are null and are dropped, so the returned list can be
            // shorter than itemRevisions.
            return result.Where(item => item != null).ToList();
        }

        private async Task<ComponentTemplate> ConvertRevisionFileContent(VaultClient vaultClient, ALU_ItemRevision itemRevision)
        {
            try
            {
                // The first tuple element is the file path in the revision cache; if no .cmpt file
                // exists there, reading it throws and the catch below returns null.
                var (pattern, _) = await GetFileInfoAsync(vaultClient, itemRevision, ComponentTemplateFileExtension).ConfigureAwait(false);
                var fileContent = File.ReadAllText(pattern);
                var componentTemplate = JsonConvert.DeserializeObject<ComponentTemplate>(fileContent, serializerSettings);
                // The revision GUID is stored on the template so it can be traced back to the
                // revision it was read from.
                componentTemplate.AluRevisionGuid = itemRevision.GUID;

                return componentTemplate;
            }
            catch (Exception)
            {
                // Any failure, whether in the cache lookup, the file read or the JSON parse,
                // yields null for this revision; the caller filters nulls out.
                return null;
            }
        }

        /// <summary>
        /// Returns the raw .cmpt text from the revision cache, or null when the lookup or the read
        /// fails.
        /// </summary>
        public async Task<string> GetTemplateFileContent(VaultClient vaultClient, ALU_ItemRevision itemRevision)
        {
            try
            {
                var (pattern, _) = await GetFileInfoAsync(vaultClient, itemRevision, ComponentTemplateFileExtension).ConfigureAwait(false);
                return File.ReadAllText(pattern);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Download component templates contents from Melnotro 365.
        /// </summary>
        /// <param name="client"> Connected vault client. </param>
        /// <param name="descriptors"> List of instances of ComponentTemplateDescriptor. </param>
        /// <returns> The list of component templates received or null for ones hat could not be downloaded. </returns>
        public async Task<IList<ComponentTemplate>> DownloadComponentTemplatesAsync(VaultClient client, IEnumerable<ComponentTemplateDescriptor> descriptors)
        {
            // Each download extracts into its own random folder under the system temp path, so
            // concurrent downloads do not share files.
            var tempBasePath = Path.GetTempPath();

            var descriptorsList = descriptors.ToList();
            var revisionGuids   = descriptorsList.Select(d => d.RevisionGuid).ToList();
            
            // An empty descriptor list skips the vault call and starts no downloads, giving an
            // empty result.
            var urls = await GetItemRevisionDownloadUrls(client, revisionGuids).ConfigureAwait(false);
            
            // One HttpClient instance serves all downloads made in this call.
            var httpClient = new HttpClient();

            // All downloads run at once; the loop below pairs result[i] with descriptorsList[i] by
            // position, which relies on urls following the order of revisionGuids.
            var result = await Task.WhenAll(urls
                .Select(url => DownloadAndExtractComponentTemplate(httpClient, url, tempBasePath))).ConfigureAwait(false);

            // The null-conditional on item covers downloads that returned null, so failed
            // templates add no GUID.
            var componentTypeGuids = result.Select(item => item?.ComponentTypes?.FirstOrDefault()?.DefaultValue)
                .Where(id => !string.IsNullOrEmpty(id)).ToList();

            var typeNamesByGuids = await GetComponentTypeNamesAsync(client, componentTypeGuids).ConfigureAwait(false);

            for (var i = 0; i < result.Length; i++)
            {
                if (result[i] != null)
                {
                    // Names come from the descriptors, which SearchComponentTemplateGuidsAsync
                    // fills from the revision Comment.
                    result[i].Name = descriptorsList[i].Name;

                    if (result[i].ComponentTypes?.FirstOrDefault() != null)
                    {
                        var guid = result[i].ComponentTypes.First().DefaultValue;
                        if (guid != null && typeNamesByGuids.TryGetValue(guid, out var name))
                        {
                            result[i].ComponentTypeGuid = guid;
                            result[i].ComponentTypeName = name;
                        }
                    }
                }
            }

            return result.Where(item => item != null).ToList();
        }

        private static async Task<ComponentTemplate> DownloadAndExtractComponentTemplate(HttpClient httpClient, string url, string tempBasePath)
        {
            // The folder is created before the try so the finally block can remove it whatever the
            // outcome.
            var tempPath = FileUtils.CreateRandomDirectory(tempBasePath);

            try
            {
                // The whole archive is held in memory before it is opened as a zip.
                var data = await httpClient.GetByteArrayAsync(url).ConfigureAwait(false);

                using (var ms = new MemoryStream(data))
                {
                    using (var zipFile = ZipFile.Read(ms))
                    {
                        foreach (var entry in zipFile.Entries)
                        {
                            // Entries whose name resolves outside tempPath, such as ../x.cmpt, are
                            // skipped and never written.
                            if (!IsPathInsideFolder(tempPath, entry.FileName))
                            {
                                continue;
                            }

                            entry.Extract(tempPath);
                        }
                    }
                }

                // search for the extracted file by pattern
                var extractedFileToRead = Directory.EnumerateFiles(tempPath, ComponentTemplateFilePattern, SearchOption.AllDirectories).FirstOrDefault();
                // Only the first .cmpt file found anywhere under the folder is read; an archive
                // without one gives null.
                if (string.IsNullOrEmpty(extractedFileToRead))
                {
                    return null;
                }

                var jsonContent = File.ReadAllText(extractedFileToRead);

                var componentTemplate = JsonConvert.DeserializeObject<ComponentTemplate>(jsonContent, serializerSettings);

                return componentTemplate;
            }
            catch (Exception)
            {
                // Network, zip, file or JSON failures all give null for this URL instead of
                // failing the whole batch.
                return null;
            }
            finally
            {
                // The extraction folder and everything in it are deleted on every exit path,
                // including the early null return.
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
            }
        }

        private static bool IsPathInsideFolder(string folderPath, string relativePath)
        {
            // The root is normalized to end with exactly one separator, so C:\t\abc\x does not
            // count as inside C:\t\ab; the joined entry path is normalized, which resolves ..
            // parts, and must start with that root, compared without regard to case.
            var root = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var target = Path.GetFullPath(Path.Combine(root, relativePath));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private static async Task<List<string>> GetItemRevisionDownloadUrls(VaultClient client, List<string> revisionGuids)
        {
            // Skips the vault request when there is nothing to ask for.
            if (!revisionGuids.Any())
            {
                return new List<string>(0);
            }

            return await Task.Factory.StartNew(() => client.GetItemRevisionDownloadUrls(revisionGuids));
        }

        /// <summary>
        /// The lists start empty so callers never see null lists, even when the revision is missing
        /// or has no children; RevisionInfo stays unset when the revision is not found.
        /// </summary>
        ComponentDetails GetComponentDetails(VaultClient vaultClient, string revisionGuid)
        {
            var details = new ComponentDetails()
            {
                Footprints = new List<PcbPreview>(),
                Symbols = new List<SchPreview>(),
                Simulations = new List<SimPreview>()
            };

            var revision = GetRevision(vaultClient, revisionGuid);
            if (revision == null)
            {
                return details;
            }

            // Lifecycle states are fetched once and shared by the revision info and all three
            // preview builders.
            var lifeCycleStates = GetLifecycleStates(vaultClient);
            details.RevisionInfo = GetRevisionInfo(vaultClient, revision, lifeCycleStates);

            var childRevisionLinkWithRevisions = GetChildRevisionLinksWithRevisions(vaultClient, revisionGuid);

            if (!childRevisionLinkWithRevisions.Any())
            {
                return details;
            }

            // Footprints need each link's Data alongside the child revision; symbols and
            // simulations only need the revisions.
            var revisionsEx = childRevisionLinkWithRevisions.Select(t => (t.Item2, t.Item1.Data)).ToList();
            details.Footprints = GetFootprints(vaultClient, revisionsEx, lifeCycleStates);

            var revisions = childRevisionLinkWithRevisions.Select(t => t.Item2).ToList();
            details.Symbols = GetSymbols(vaultClient, revisions, lifeCycleStates);
            details.Simulations = GetSimulations(vaultClient, revisions, lifeCycleStates);

            return details;
        }

        private string GetRevisionLifecycleStateHrid(_ALU_LifeCycleStateList lifeCycleStates, string lifeCycleStateGuid)
        {
            // Returned when no list is given or no state has the GUID.
            var notFoundState = "unknown";

            if (lifeCycleStates == null)
            {
                return notFoundState;
            }

            // States are compared by GUID through their ALU_Object form; an entry that is not an
            // ALU_Object compares as a null GUID.
            var matchingLifeCycleState = lifeCycleStates
                .FirstOrDefault(m => (m as ALU_Object)?.GUID == lifeCycleStateGuid);

            if (matchingLifeCycleState != null)
            {
                return (matchingLifeCycleState as ALU_Object)?.HRID;
            }

            return notFoundState;
        }

        /// <summary>
        /// TextColor is read as hexadecimal text, so "FF8000" gives 0xFF8000 (16744448); a null
        /// list, no matching state, or text that does not parse, such as one with a # or 0x prefix,
        /// gives 0.
        /// </summary>
        public uint GetRevisionLifecycleStateColor(_ALU_LifeCycleStateList lifeCycleStates, string lifeCycleStateGuid)
        {
            if (lifeCycleStates == null)
            { 
                return 0x0u;
            }

            var matchedState = lifeCycleStates
                .FirstOrDefault(e => (e as ALU_Object)?.GUID == lifeCycleStateGuid);
            if (matchedState == null)
            {
                return 0x0u;
            }

            if (!uint.TryParse(matchedState.TextColor, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var hexVal))
            {
                return 0x0u;
            }

            return hexVal;
        }

        /// <summary>
        /// First tries Released/&lt;Comment&gt;&lt;ext&gt; in the cache folder with illegal file
        /// name characters percent-encoded, so comment "A/B" with .SchLib gives
        /// Released\A%2FB.SchLib and pattern "A/B"; if that file is missing, the first file with
        /// the extension anywhere under the cache folder is used and pattern becomes its name
        /// without extension, and if none exists the expected path is returned unchanged.
        /// </summary>
        private async Task<(string, string)> GetFileInfoAsync(VaultClient vaultClient, ALU_ItemRevision m, string fileExtension)
        {
            var cachedFolderPath = await RevisionCachingService.GetRevisionFolderPathAsync(vaultClient, m.GUID).ConfigureAwait(false);
            var fileName         = Path.Combine(cachedFolderPath, "Released", EncodeInvalidChars(m.Comment) + fileExtension);
            var pattern          = m.Comment;

            if (!File.Exists(fileName))
            {
                if (TryFindFile(cachedFolderPath, fileExtension, true, out var filePath))
                {
                    fileName = filePath;
                    pattern  = Path.GetFileNameWithoutExtension(filePath);
                }
            }

            return (fileName, pattern);
        }

        /// <summary>
        /// '%' is in the set so an encoded name cannot be confused with a name that already held a
        /// % sequence.
        /// </summary>
        private static readonly ISet<char> IllegalFileNameCharacters = new HashSet<char>("%\\/:*?\"<>|");

        private string EncodeInvalidChars(string fileName)
        {
            var builder = new StringBuilder(fileName.Length);
            foreach (var ch in fileName)
            {
                if (IllegalFileNameCharacters.Contains(ch))
                {
                    // Every character in the set is ASCII, so the byte cast keeps its code: '?'
                    // becomes %3F and '%' becomes %25.
                    builder.AppendFormat("%{0:X2}", (byte)ch);
                }
                else
                {
                    builder.Append(ch);
                }
            }

            return builder.ToString();
        }

        private bool TryFindFile(string folderPath, string fileExtension, bool recursive, out string filePath)
        {
            var searchPattern = $"*{fileExtension}";
            var searchOption  = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            // Only the first match in enumeration order is taken; that order is not defined, so
            // with several matching files any one may be picked.
            filePath          = Directory.EnumerateFiles(folderPath, searchPattern, searchOption).FirstOrDefault();

            return !string.IsNullOrEmpty(filePath);
        }

        /// <summary>
        /// Returns Released/&lt;dataSheetFilename&gt; inside the cache folder of the item's
        /// effective revision, or an empty string when the item, the cache folder or the file is
        /// missing; it blocks on the cache task's Result and is reached through
        /// GetDataSheetPathAsync on the thread pool.
        /// </summary>
        string GetDatasheetPath(VaultClient vaultClient, string itemGuid, string dataSheetFilename)
        {
            var item = vaultClient.GetItemByGuid(itemGuid, withRevisions).EffectiveRevision();
            if (item == null)
            {
                return string.Empty;
            }

            var removePathTask = RevisionCachingService.GetRevisionFolderPathAsync(vaultClient, item.GUID);
            var removePath = removePathTask.Result;
            if (string.IsNullOrEmpty(removePath))
            {
                return string.Empty;
            }

            var result = Path.Combine(removePath, "Released", dataSheetFilename);
            if (!File.Exists(result))
            {
                return string.Empty;
            }

            return result;
        }

        ALU_ItemRevision GetRevision(VaultClient vaultClient, string revisionGuid)
        {
            // Returns null when the GUID yields no revision.
            return GetRevisions(vaultClient, new List<string>{ revisionGuid }).FirstOrDefault();
        }

        private List<ALU_ItemRevision> GetRevisions(VaultClient vaultClient, List<string> revisionGuids)
        {
            // ExecuteWithMemCache takes keys as objects, so the GUID strings go into an object
            // list and are cast back to strings for the request; the key selector reads GUID from
            // each returned revision.
            var revGuidObjectList = new List<object>();
            revGuidObjectList.AddRange(revisionGuids);

            return vaultClient.ExecuteWithMemCache(
                revGuidObjectList,
                obj => ((ALU_ItemRevision)obj).GUID,
                (client, guids)
                    => client.GetItemRevisions(guids.Select(m => (string)m).ToList(), withParameters)
            );
        }

        private List<(ALU_ItemRevisionLink Link, ALU_ItemRevision Revision)> GetChildRevisionLinksWithRevisions(VaultClient vaultClient, string revisionGuid)
        {
            var linkWithRevisions = new List<(ALU_ItemRevisionLink Link, ALU_ItemRevision Revision)>();

            // A null or empty GUID returns an empty list without any vault request.
            if (string.IsNullOrEmpty(revisionGuid))
            {
                return linkWithRevisions;
            }

            // Single quotes are doubled so the GUID stays one literal inside the filter text.
            var escapedRevisionGuid = revisionGuid.Replace("'", "''");
            var links = new List<ALU_ItemRevisionLink>();
            var linkList = vaultClient.ExecuteWithMemCache(
                client => client.GetItemRevisionLinks(
                    string.Format("PARENTITEMREVISIONGUID IN ('{0}')", escapedRevisionGuid), null));
            // Each returned link is converted with CastToALU into an ALU_ItemRevisionLink so its
            // ChildItemRevisionGUID can be read.
            foreach (var al in linkList)
            {
                ALU_Object alu = new ALU_ItemRevisionLink();
                al.CastToALU(ref alu);
                links.Add(alu as ALU_ItemRevisionLink);
            }

            var guids = links.Select(link => link.ChildItemRevisionGUID).ToList();

            if (!guids.Any())
            {
                return linkWithRevisions;
            }

            // All child revisions are loaded in a single request.
            var revisions = GetRevisions(vaultClient, guids);
            
            // Pairs follow the order of links; a link whose child revision did not come back is
            // left out, each link scans the whole revision list, and GUIDs are compared ordinally
            // with case.
            foreach (var link in links)
            {
                var revision = revisions.FirstOrDefault(rev => string.Equals(link.ChildItemRevisionGUID, rev.GUID));
                if (revision != null)
                {
                    linkWithRevisions.Add((link, revision));
                }
            }

            return linkWithRevisions;
        }

        /// <summary>
        /// Walks from folderGuid up the parent chain and returns the first folder marked for
        /// placement; the walk ends with null when a GUID is empty or a folder is not found, since
        /// its ParentFolderGUID then reads as null.
        /// </summary>
        ALU_Folder GetFolderForPlacement(VaultClient vaultClient, string folderGuid)
        {
            ALU_Folder result = null;
            while (!string.IsNullOrEmpty(folderGuid))
            {
                var guid = folderGuid;
                // Each folder in the chain is fetched by GUID through ExecuteWithMemCache with a
                // GUID filter from GenerateSqlInClause.
                var folder = vaultClient.ExecuteWithMemCache(
                    new List<object>() { guid },
                    obj => ((VaultFolder)obj).GUID,
                    (client, guids) => client.GetFolders(guids.Select(m => (string)m).ToList().GenerateSqlInClause("GUID")).ToList()
                ).FirstOrDefault();

                // A folder qualifies when some parameter HRID starts with ConfigureVisibilityOnAdd
                // and its DefaultValue is exactly "True", so "true" does not qualify.
                if ((folder?.FolderParameters != null)
                    && folder.FolderParameters.Any(m => m.HRID.StartsWith("ConfigureVisibilityOnAdd") && m.DefaultValue == "True"))
                {
                    ALU_Object aluFolder = new ALU_Folder();
                    folder.CastToALU(ref aluFolder);
                    result = aluFolder as ALU_Folder;
                    break;
                }

                folderGuid = folder?.ParentFolderGUID;
            }

            return result;
        }

        /// <summary>
        /// Fetches one folder without walking parents and converts it to ALU_Folder; returns null
        /// for an empty GUID or an unknown folder.
        /// </summary>
        ALU_Folder GetFolder(VaultClient vaultClient, string folderGuid)
        {
            if (string.IsNullOrEmpty(folderGuid))
            {
                return null;
            }

            ALU_Folder result = null;
            var folder = vaultClient.ExecuteWithMemCache(new List<object> { folderGuid },
                obj => ((VaultFolder)obj).GUID,
                (client, guids) => client.GetFolders(guids.Select(m => (string)m).ToList().GenerateSqlInClause("GUID")).ToList()).FirstOrDefault();
            if (folder != null)
            {
                ALU_Object aluFolder = new ALU_Folder();
                folder.CastToALU(ref aluFolder);
                result = aluFolder as ALU_Folder;
            }

            return result;
        }

        /// <summary>
        /// Retrieve the names of component types by their GUIDs.
        /// </summary>
        /// <param name="client"> Connected vault client. </param>
        /// <param name="guids"> GUIDs of the component types. </param>
        /// <returns> The component type names keyed by GUID. </returns>
        private static async Task<IDictionary<string, string>> GetComponentTypeNamesAsync(VaultClient client, IReadOnlyCollection<string> guids)
        {
            // Keys compare without case, so callers can look up a GUID in upper or lower case.
            var result = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            if (!guids.Any())
            {
                return result;
            }

            // Each GUID is quoted with inner quotes doubled, so A1 and B'2 give GUID IN
            // ('A1','B''2'); duplicates simply repeat in the clause.
            var guidsIn = string.Join(",", guids.Select(guid => "'" + guid.Replace("'", "''") + "'"));
            var filter = $"GUID IN ({guidsIn})";

            var tagList = await Task.Factory.StartNew(() => client.GetTags(filter, new VaultRequestOptions(VaultRequestOption.ItemRevision))).ConfigureAwait(false);
            foreach (var tag in tagList)
            {
                // Indexer assignment means a repeated tag GUID keeps the last HRID instead of
                // throwing.
                result[tag.GUID] = tag.HRID;
            }

            return result;
        }
    }
}
