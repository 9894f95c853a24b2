/*
 * Resolves user and group identities for mentions and shares by querying a project's tenant IDS
 * service, falling back to a global IDS service. Resolved users go into an in-memory user cache,
 * and group lists go into a per-project cache. User lookups check the cache first and query
 * remotely only for the misses, and every resolved record is written back through AddToCache so
 * later calls can be answered locally. Every path that writes the caches does so while holding one
 * static semaphore, and each such path checks the cache again after acquiring it. IDs that neither
 * IDS service returns are remembered and skipped on later lookups. Project shares come from the
 * project ACL, or from the sharing service when the project is shared with the current user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Common;
using Melnotro.Sdk.DxpAppServer.Extentions;
using Melnotro.Sdk.DxpAppServer.IDSServiceProxy;
using Melnotro.Sdk.DxpAppServer.Projects;
using Melnotro.Sdk.DxpAppServer.SecurityServiceProxy;
using Melnotro.Sdk.DxpAppServer.SharingServiceProxy;

namespace Melnotro.Comments.ServerModule.Services
{
    /// <summary>
    /// The user cache is not keyed by project, so users resolved for one project are served from
    /// the cache for every other project too.
    /// </summary>
    public class UserManagerService : IUserManagerService
    {
        /// <summary>
        /// Static, so one permit is shared by every instance in the process, and remote queries
        /// that feed the caches run one at a time even across different projects.
        /// </summary>
        private static readonly SemaphoreSlim querySemaphor = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Keys are compared with UserIDKey.Equals during lookups in GetCachedUsers, and AddToCache
        /// replaces any entry whose key is equal.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<UserIDKey, UserProfileInfo> usersCache;
        /// <summary>
        /// Keyed by ManagedProjectGUID; DoGroupSearch fills an entry once and returns it unchanged
        /// on every later call for that project.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<string, IEnumerable<GroupMentionInfo>> groupCache;
        private readonly IDxpHelper dxpHelper;
        private readonly IProjectSettings projectSettings;
        /// <summary>
        /// Holds IDs that neither IDS service returned. GetUsersInfoByID strips them from each
        /// request before any lookup, so they are never queried again by this instance. Entries are
        /// only added while the semaphore is held.
        /// </summary>
        private readonly HashSet<string> unknownUsers;
        /// <summary>
        /// Record limit passed to the single search that DoUserSearch runs.
        /// </summary>
        private const int MaxMentionUserCount = 10;
        /// <summary>
        /// Record limit passed to the group query in DoGroupSearch.
        /// </summary>
        private const int MaxGroupQuery = 500;

        public UserManagerService(
            IDxpHelper dxpHelper,
            IProjectSettings projectSettings)
        {
            usersCache = new System.Collections.Concurrent.ConcurrentDictionary<UserIDKey, UserProfileInfo>();
            groupCache = new System.Collections.Concurrent.ConcurrentDictionary<string, IEnumerable<GroupMentionInfo>>();
            unknownUsers = new HashSet<string>();
            this.dxpHelper = dxpHelper;
            this.projectSettings = projectSettings;
        }

        /// <summary>
        /// Resolves IDs in three stages: cache, then tenant IDS, then global IDS, and holds the
        /// semaphore for the remote stages. For example, take IDs A and B, where A is cached and B
        /// is a tenant user whose record carries global ID G. A comes from the cache. The tenant
        /// query for B returns G, so G is queued and B is dropped. The global record whose UserId
        /// is G is then cached and returned under the key (G, B, email).
        /// </summary>
        public async Task<IEnumerable<UserProfileInfo>> GetUsersInfoByID(string[] userGuids,
            IProjectInfo projectInfo)
        {
            // Null or empty input returns an empty sequence without touching the caches or the
            // semaphore.
            if (userGuids == null || !userGuids.Any())
                return Enumerable.Empty<UserProfileInfo>();

            var result = new List<UserProfileInfo>();
            var notCachedUsers = new HashSet<string>();

            //Get users from cache
            var usersToQuery = userGuids.Except(this.unknownUsers).Select(u => new UserIDKey(u));
            // Hits are returned. The IDs of each miss are added to notCachedUsers, which drives
            // the rest of the method.
            result.AddRange(GetCachedUsers(usersToQuery, notCachedUsers));

            //All users found in cache, just return
            if (!notCachedUsers.Any())
                return result;

            //query users
            usersToQuery = notCachedUsers.Select(u => new UserIDKey(u));
            // Waiting here is why the cache is checked a second time right after the permit is
            // obtained.
            await querySemaphor.WaitAsync();
            try
            {
                // Another caller holding the semaphore may have cached some of these users in the
                // meantime. GetCachedUsers materializes usersToQuery before it changes
                // notCachedUsers, which that projection reads from.
                result.AddRange(GetCachedUsers(usersToQuery, notCachedUsers));
                if (!notCachedUsers.Any())
                    return result;

                var idsServiceUrl = this.projectSettings.GetIDSServiceUrl(projectInfo);
                var sessionID = this.projectSettings.GetSessionId(projectInfo);
                var userIdMappings = new HashSet<UserIDKey>();
                // The batches get a snapshot array, so the callback can add to and remove from
                // notCachedUsers while the batches run.
                await this.QueryUsersInBatchesAsync(notCachedUsers.ToArray(), idsServiceUrl, sessionID, userRecord =>
                {
                    var userResult = new IDSUser(userRecord);
                    var key = new UserIDKey(userResult.GlobalUserGuid, userResult.UserId, userResult.Email);
                    // A tenant record without a global ID is final and is cached now. A record
                    // with a global ID is deferred to the global service, and userIdMappings keeps
                    // its tenant ID so the global result can be keyed with both IDs.
                    if (string.IsNullOrEmpty(key.GlobalUserID))
                    {
                        result.Add(AddToCache(key, userResult, idsServiceUrl));
                    }
                    else
                    {
                        notCachedUsers.Add(key.GlobalUserID);
                        userIdMappings.Add(key);
                    }

                    // Either way the tenant ID counts as answered; only a global ID, if one was
                    // queued, stays pending.
                    notCachedUsers.Remove(key.TennantUserID);
                });

                // find missing users on global IDS Service
                if (notCachedUsers.Any())
                {
                    //Query user id with GLobal IDS Service - might be external shares
                    idsServiceUrl = dxpHelper.GetGlobalIDsServiceUrl();
                    sessionID = dxpHelper.GetGlobalSessionID();
                    // Without a global session this stage is skipped, and every ID still pending
                    // is recorded as unknown below.
                    if (!string.IsNullOrEmpty(sessionID))
                    {
                        await this.QueryUsersInBatchesAsync(notCachedUsers.ToArray(), idsServiceUrl, sessionID, user =>
                        {
                            var userResult = new IDSUser(user);
                            // Recovers the tenant ID by matching the global record's UserId
                            // against the global IDs collected in the tenant stage.
                            var tennantID = userIdMappings.FirstOrDefault(u => string.Equals(u.GlobalUserID, userResult.UserId)).TennantUserID;
                            var key = new UserIDKey(userResult.UserId, tennantID, userResult.Email);
                            // Cached with isGlobal set, so the profile's UseGlobalIDs is true.
                            result.Add(AddToCache(key, userResult, idsServiceUrl, true));
                            notCachedUsers.Remove(key.GlobalUserID);
                        });
                    }
                }

                // still missing users
                if (notCachedUsers.Any())
                {
                    // Later calls drop these IDs before the cache check, so they are never looked
                    // up again.
                    unknownUsers.UnionWith(notCachedUsers);
                }
                return result;
            }
            finally
            {
                querySemaphor.Release();
            }
        }

        /// <summary>
        /// Searches the project's tenant IDS for active users in the logged-in user's organization,
        /// matching the text against e-mail, full name and user name. Results are cached and
        /// wrapped as mention entries flagged as tenant members.
        /// </summary>
        public async Task<IEnumerable<MentionMemberInfo>> SearchTennantUsersAsync(string searchText, IProjectInfo projectInfo)
        {
            var idsServiceUrl = this.projectSettings.GetIDSServiceUrl(projectInfo);
            var sessionID = this.projectSettings.GetSessionId(projectInfo);
            bool isGlobal = false;
            var searchTennantMembers = true;
            var accountGuid = this.dxpHelper.GetLoggedInUserOrganizationID();

            // Taken because DoUserSearch writes the user cache.
            await querySemaphor.WaitAsync();
            try
            {
                var result = await DoUserSearch(searchText, idsServiceUrl, sessionID, accountGuid, isGlobal, searchTennantMembers);
                return result.Select(u => new UserMentionInfo(u, searchTennantMembers));
            }
            finally
            {
                querySemaphor.Release();
            }
        }

        /// <summary>
        /// Runs the same search against the global IDS with the global session. Entries are flagged
        /// as non-tenant, and newly cached profiles get UseGlobalIDs set.
        /// </summary>
        public async Task<IEnumerable<MentionMemberInfo>> SearchGlobalIdsUsersAsync(string searchText)
        {
            var idsServiceUrl = this.dxpHelper.GetGlobalIDsServiceUrl();
            var sessionID = this.dxpHelper.GetGlobalSessionID();
            bool isGlobal = true;
            var searchTennantMembers = false;
            var accountGuid = this.dxpHelper.GetLoggedInUserOrganizationID();

            await querySemaphor.WaitAsync();
            try
            {
                var result = await DoUserSearch(searchText, idsServiceUrl, sessionID, accountGuid, isGlobal, searchTennantMembers);
                return result.Select(u => new UserMentionInfo(u, searchTennantMembers));
            }
            finally
            {
                querySemaphor.Release();
            }
        }

        /// <summary>
        /// Runs one non-exact search limited to MaxMentionUserCount records. It returns the cached
        /// profiles for records already known plus new cached profiles for the rest. Both callers
        /// hold the semaphore while this runs.
        /// </summary>
        private async Task<IEnumerable<UserProfileInfo>> DoUserSearch(string query, string idsUrl, string sessionId,
            string orgaziationGuid, bool isGlobal, bool isTennant)
        {
            var result = new List<UserProfileInfo>();

            var idsClientService = new IDSClientSM(idsUrl);
            idsClientService.SessionID = sessionId;

            var filter = new IDSUserFilter()
            {
                AccountId = orgaziationGuid,
                EMail = query,
                FullName = query,
                UserName = query,
                Exact = false,
                ActivationStatus = "Active",
            };


            var queryResult = await idsClientService.QueryUsersDetailsAsync(filter, MaxMentionUserCount, null);

            // On the global service a record's UserId is its global ID, so it fills the first
            // (global) slot and the tenant slot is left empty. On a tenant service the global GUID
            // and the tenant UserId fill both slots.
            var usersToQuery = isGlobal
                    ? queryResult.Records?.Select(u => new UserIDKey(u.UserId, string.Empty, u.Email))
                    : queryResult.Records?.Select(u => new UserIDKey(u.GlobalUserGuid, u.UserId, u.Email));
            var notCached = new HashSet<string>();
            var cachedItems = GetCachedUsers(usersToQuery, notCached);
            result.AddRange(cachedItems);

            if (notCached.Any())
            {
                // A record counts as new when either its global GUID or its UserId is among the
                // misses, compared case-insensitively.
                foreach (var user in queryResult.Records.Where(u => notCached.Any(id => id.Equals(u.GlobalUserGuid, StringComparison.OrdinalIgnoreCase) || id.Equals(u.UserId, StringComparison.OrdinalIgnoreCase))))
                {
                    UserIDKey key;
                    // Without a global GUID, the record's UserId takes the global slot and the
                    // tenant slot is left empty.
                    if (string.IsNullOrEmpty(user.GlobalUserGuid))
                    {
                        key = new UserIDKey(user.UserId, string.Empty, user.Email);
                    }
                    else
                    {
                        key = new UserIDKey(user.GlobalUserGuid, user.UserId, user.Email);
                    }
                    var info = AddToCache(key, user, idsUrl, isGlobal);
                    result.Add(info);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Filters the project's group list by a case-insensitive name prefix and drops groups with
        /// no name; an empty search text matches every named group.
        /// </summary>
        public async Task<IEnumerable<MentionMemberInfo>> SearchGroupsAsync(string searchText, bool searchActiveOnly,
            IProjectInfo projectInfo)
        {
            var result = await DoGroupSearch(searchActiveOnly, projectInfo);

            return result.Where(g => !string.IsNullOrEmpty(g.MemberName) &&
                                     g.MemberName.StartsWith(searchText, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Double-checked cache: a lock-free read comes first, then a second read under the
        /// semaphore in case another caller filled the entry while this one waited, and only then a
        /// remote query.
        /// </summary>
        private async Task<IEnumerable<MentionMemberInfo>> DoGroupSearch(bool activeOnly,
            IProjectInfo projectInfo)
        {
            //get from cache
            if (groupCache.TryGetValue(projectInfo.ManagedProjectGUID, out var groupCollection))
            {
                return groupCollection;
            }

            await querySemaphor.WaitAsync();
            try
            {
                // maybe it was came in the meantime
                if (groupCache.TryGetValue(projectInfo.ManagedProjectGUID, out groupCollection))
                {
                    return groupCollection;
                }

                // query groups
                var idsUrl = this.projectSettings.GetIDSServiceUrl(projectInfo);
                var sessionId = this.projectSettings.GetSessionId(projectInfo);

                var result = new List<GroupMentionInfo>();
                var idsClientService = new IDSClientSM(idsUrl);
                idsClientService.SessionID = sessionId;
                var filter = new IDSGroupFilter(activeOnly);
                var queryResult = await idsClientService.QueryGroupDetailsAsync(filter, MaxGroupQuery, null);
                // Each group arrives as a list of name/value pairs. The GroupId and Name values
                // are picked out by exact, case-sensitive name, and a missing pair leaves that
                // field null.
                foreach (var records in queryResult.Groups)
                {
                    var groupId = records.FirstOrDefault(g => string.Equals(g.Name, "GroupId"))?.Value;
                    var groupname = records.FirstOrDefault(g => string.Equals(g.Name, "Name"))?.Value;
                    var info = new GroupMentionInfo(groupId, groupname, AclTrusteeType.Group, true);
                    result.Add(info);
                }

                // An empty result is stored as well, so a project with no groups is not queried
                // again.
                groupCache.AddOrUpdate(projectInfo.ManagedProjectGUID, result, (k, v) => result);
                return result;
            }
            finally
            {
                querySemaphor.Release();
            }
        }

        /// <summary>
        /// Splits the keys into cached profiles, which are returned, and misses, whose IDs are
        /// added to the caller's set. A hit removes all three of its IDs from that set, so an ID
        /// added by an earlier miss can be cleared by a later hit.
        /// </summary>
        private IEnumerable<UserProfileInfo> GetCachedUsers(IEnumerable<UserIDKey> userIdKeys,
            HashSet<string> notCachedUsers, // OUT PARAMETER!!!
            bool searchByEmail = false)
        {
            var cachedList = new List<UserProfileInfo>();
            // Materialized first because callers pass a lazy projection over the same set this
            // loop changes, and enumerating that projection while adding or removing would throw.
            foreach (var key in userIdKeys.ToList())
            {
                // Scans every cached entry and compares with UserIDKey.Equals instead of using a
                // hash lookup, so the cost of each key grows with the cache size.
                var user = usersCache.FirstOrDefault(u => u.Key.Equals(key)).Value;

                if (user != null)
                {
                    cachedList.Add(user);
                    notCachedUsers.Remove(key.EmailAddress);
                    notCachedUsers.Remove(key.GlobalUserID);
                    notCachedUsers.Remove(key.TennantUserID);
                }
                else
                {
                    
                    // By default a miss adds both its tenant and global IDs; with searchByEmail it
                    // adds only the address.
                    if (searchByEmail)
                        notCachedUsers.Add(key.EmailAddress);
                    else
                    {
                        notCachedUsers.Add(key.TennantUserID);
                        notCachedUsers.Add(key.GlobalUserID);
                    }
                        
                }
            }

            return cachedList;
        }

        /// <summary>
        /// Builds the profile from the key's two IDs and the record's details, stores it in place
        /// of any profile under an equal key, and returns it.
        /// </summary>
        private UserProfileInfo AddToCache(UserIDKey userKey, IDSUser user, string idsServiceUrl, bool isGlobal = false)
        {
            // UseGlobalIDs is true when the record has a global GUID or when the caller queried
            // the global service.
            var userInfo = new UserProfileInfo
            {
                UserID = userKey.TennantUserID,
                GlobalUserID = userKey.GlobalUserID,
                EmailAddress = user.Email,
                UserName = user.UserName,
                FirstName = user.FirstName,
                LastName = user.LastName,
                UseGlobalIDs = !string.IsNullOrEmpty(user.GlobalUserGuid) | isGlobal,
                IdsServiceUrl = idsServiceUrl,
                ProfilePictureName = user.ProfilePictureName,
                DefaultIconBrush = user.DefaultAvatarBrush
            };

            usersCache.AddOrUpdate(userKey, userInfo, (k, v) => userInfo);
            return userInfo;
        }

        /// <summary>
        /// The IDS user query is capped at 100 records, so the IDs are queried in batches of at
        /// most 100; each batch's records are handed on before the next batch is queried.
        /// </summary>
        private async Task QueryUsersInBatchesAsync(string[] usersIDs, string idsServerUrl, string sessionID,
            Action<UserDetails> onRecord)
        {
            // The batches are awaited one after another; for example, 250 IDs give queries of 100,
            // 100 and 50.
            foreach (var batch in usersIDs.Chunk(100))
            {
                var queryResult = await this.QueryUsersAsync(batch.ToArray(), idsServerUrl, sessionID);
                foreach (var userRecord in queryResult.QueryResult.Records)
                {
                    onRecord(userRecord);
                }
            }
        }

        /// <summary>
        /// Creates a new client on every call and requests the given IDs with a record limit of
        /// 100, which matches the batch size above. GetProjectShares calls this directly, without
        /// batching.
        /// </summary>
        private async Task<QueryUsersDetailsResponse> QueryUsersAsync(string[] usersIDs,
            string idsServerUrl, string sessionID)
        {
            var idsClientService = new IDSClientSM(idsServerUrl);
            idsClientService.SessionID = sessionID;
            var result = await idsClientService.QueryUsersAsync(usersIDs, string.Empty, string.Empty, string.Empty,
                string.Empty,
                false, 100, string.Empty);
            return result;
        }

        /// <summary>
        /// Returns up to maxRecords cached profiles as non-tenant mention entries. The enumeration
        /// order of ConcurrentDictionary is not defined, so which profiles come back is arbitrary.
        /// A zero or negative maxRecords yields nothing.
        /// </summary>
        public IEnumerable<MentionMemberInfo> GetCachedMentionUsers(int maxRecords)
        {
            var actualMax = Math.Min(this.usersCache.Count, maxRecords);
            var subCollection = this.usersCache.Values.Take(actualMax);
            return subCollection.Select(u => new UserMentionInfo(u, false));
        }

        /// <summary>
        /// Requests the project's group list with activeOnly false and keeps the groups whose ID
        /// appears in groupIDs, using an exact, case-sensitive match.
        /// </summary>
        public async Task<IEnumerable<MentionMemberInfo>> GetGroupsInfoByID(string[] groupIDs, IProjectInfo projectInfo)
        {
            var groups = await DoGroupSearch(false, projectInfo);
            return groups.Where(g => groupIDs.Contains(g.ID));
        }

        /// <summary>
        /// Builds the share list from the project ACL in three parts: tenant users, then groups,
        /// then users resolved on the global IDS. The user queries here neither take the semaphore
        /// nor write the user cache. Projects shared with the current user are answered by the
        /// sharing service instead.
        /// </summary>
        public async Task<IEnumerable<ShareMember>> GetProjectShares(IProjectInfo projectInfo)
        {
            if (projectInfo.IsSharedWithMe)
                return await GetSharedWithMeProjectShares(projectInfo);

            var sessionID = this.projectSettings.GetSessionId(projectInfo);
            var projectsServiceUrl = this.projectSettings.GetProjectsServiceUrl(projectInfo);

            var projectGUID = projectInfo.ManagedProjectGUID;

            var projectsServiceClient = new ProjectsClientSM(projectsServiceUrl);
            projectsServiceClient.SessionID = sessionID;
            var listOfExternalUserGuids = new HashSet<string>();

            var projectACL = await projectsServiceClient.GetAclAsync(projectGUID);
            var result = new List<ShareMember>();
            var tennantUserGuids = new HashSet<string>();
            var listOfGroupGuids = new HashSet<string>();

            if (projectACL.Acl != null && projectACL.Acl.Any())
            {
                foreach (var item in projectACL.Acl)
                {
                    // Group, user-group and role trustees are resolved as groups, and plain users
                    // as tenant users. Any other trustee type aborts the whole call with an
                    // exception.
                    switch ((TACLTrusteeType) item.TrusteeType)
                    {
                        case TACLTrusteeType.acUserGroup:
                        case TACLTrusteeType.acUserRole:
                        case TACLTrusteeType.acGroup:
                            // move to listOfGroupGuids
                            listOfGroupGuids.Add(item.TrusteeGUID);
                            break;
                        case TACLTrusteeType.acUser:
                            // search in local IDS service -> move to tennantUserGuids
                            tennantUserGuids.Add(item.TrusteeGUID);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            // External ACL entries are global IDs, so they go straight to the global query.
            if (projectACL.ExternalAcl != null && projectACL.ExternalAcl.Any())
            {
                foreach (var item in projectACL.ExternalAcl)
                {
                    listOfExternalUserGuids.Add(item.TrusteeGUID);
                }
            }


            // need to query users in tennant
            var local_idsUrl = projectSettings.GetIDSServiceUrl(projectInfo);
            // All tenant user IDs go into a single request instead of through
            // QueryUsersInBatchesAsync.
            var local_queryResult = await QueryUsersAsync(tennantUserGuids.ToArray(),
                local_idsUrl, sessionID);

            foreach (var item in local_queryResult.QueryResult.Records)
            {
                var user = new IDSUser(item);
                // Tenant users are added with the external flag false. A user who also has a
                // global GUID is queued for the global query as well, so they can be listed a
                // second time as an external member.
                result.Add(new ShareMember(AclTrusteeType.User, false, user.UserId, user.Email));
                //not sure - but there might be external contractors as well
                if (!string.IsNullOrEmpty(user.GlobalUserGuid))
                {
                    //just add global user id to list of external users
                    listOfExternalUserGuids.Add(user.GlobalUserGuid);

                }
            }

            // need to query groups in tennant
            var localGroupResult = await this.GetGroupsInfoByID(listOfGroupGuids.ToArray(), projectInfo);
            // Group IDs are matched against the project's group list; IDs not found there are
            // dropped without any error.
            foreach (var item in localGroupResult)
            {
                result.Add(new ShareMember(AclTrusteeType.Group, false, item.ID, item.MemberName));
            }

            // need to query other users at Global IDS service
            var external_idsUrl = this.dxpHelper.GetGlobalIDsServiceUrl();
            var external_sessionID = this.dxpHelper.GetGlobalSessionID();
            // This query runs even when no external IDs were collected.
            var external_queryResult =
                await QueryUsersAsync(listOfExternalUserGuids.ToArray(), external_idsUrl, external_sessionID);
            foreach (var userResult in external_queryResult.QueryResult.Records)
            {
                var user = new IDSUser(userResult);
                result.Add(new ShareMember(AclTrusteeType.User, true, user.UserId, user.Email));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Finds this project among the items of type "Project" shared with the current user,
        /// matching OriginalId to the managed project GUID case-insensitively, then lists the
        /// shares of that sharing subject. If the project is not found, the result is empty.
        /// </summary>
        private async Task<IEnumerable<ShareMember>> GetSharedWithMeProjectShares(IProjectInfo projectInfo)
        {
            var result = new List<ShareMember>();

            var sharingServiceUrl = this.dxpHelper.GetSharingServiceUrl();
            const string apiVersion = "1.0";
            var sharingServiceClient = new SharingServiceClientRest(sharingServiceUrl, apiVersion);
            var sessionID = this.dxpHelper.GetGlobalSessionID();
            var sharedWithMeItems = await sharingServiceClient.GetSharedWithMe(sessionID, null, 0, 0, "Project");

            var projectToShare = sharedWithMeItems.FirstOrDefault(i => string.Equals(i.OriginalId, projectInfo.ManagedProjectGUID, StringComparison.OrdinalIgnoreCase));
            if (projectToShare != null)
            {
                var subjectID = projectToShare.Id;
                var subjectSourceID = projectToShare.SourceId;

                var subject = await sharingServiceClient.GetSubject(sessionID, subjectID);
                var shares = await sharingServiceClient.GetSubjectShares(sessionID, subjectID);

                foreach (var share in shares)
                {
                    // A share with no first name, last name or user name is treated as a group.
                    // The external flag is set whenever the user name is empty, so every group
                    // entry is marked external, as is any user with only a first or last name.
                    var trusteeType = string.IsNullOrEmpty(share.TrusteeFirstName) &&
                                      string.IsNullOrEmpty(share.TrusteeLastName) &&
                                      string.IsNullOrEmpty(share.TrusteeUserName)
                        ? AclTrusteeType.Group
                        : AclTrusteeType.User;
                    result.Add(new ShareMember(trusteeType, string.IsNullOrEmpty(share.TrusteeUserName), 
                        share.TrusteeGuid, share.TrusteeUserName));
                }
            }

            return result;
        }
    }
}
