using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.IDSServiceProxy;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>Client of the identity service (IDS): sign-in and user/group look-up.</summary>
    public class IDSClient : ServiceClientBase
    {
        public IDSClient(string serviceUrl) : base(serviceUrl)
        {
        }

        /// <summary>Signs in; the session of the result is kept for later calls.</summary>
        public IDSLoginResult Login(string userName, string password)
        {
            var result = Call<IDSLoginResult>("IDS.Login", new { UserName = userName, Password = password });
            SessionID = result.SessionId;
            return result;
        }
    }

    /// <summary>The identity client with the asynchronous user and group queries.</summary>
    public class IDSClientSM : IDSClient
    {
        public IDSClientSM(string serviceUrl) : base(serviceUrl)
        {
        }

        /// <summary>Users by id; empty texts and a false exact flag put no further condition.</summary>
        public Task<QueryUsersDetailsResponse> QueryUsersAsync(string[] userIds, string userName, string email, string fullName,
            string accountId, bool exact, int maxRecords, string orderBy)
        {
            var filter = new IDSUserFilter { UserName = userName, EMail = email, FullName = fullName, AccountId = accountId, Exact = exact };
            return CallAsync<QueryUsersDetailsResponse>("IDS.QueryUsers", new { UserIds = userIds, Filter = filter, MaxRecords = maxRecords, OrderBy = orderBy });
        }

        public Task<IDSUserList> QueryUsersDetailsAsync(IDSUserFilter filter, int maxRecords, string orderBy)
            => CallAsync<IDSUserList>("IDS.QueryUsers", new { Filter = filter, MaxRecords = maxRecords, OrderBy = orderBy, Details = true });

        public Task<IDSGroupList> QueryGroupDetailsAsync(IDSGroupFilter filter, int maxRecords, string orderBy)
            => CallAsync<IDSGroupList>("IDS.QueryGroups", new { Filter = filter, MaxRecords = maxRecords, OrderBy = orderBy });
    }

    public class IDSLoginResult
    {
        public string SessionId { get; set; }
        public List<string> AllowedFeatures { get; set; } = new List<string>();
    }

    /// <summary>
    /// Text conditions of a user query: a user matches when any given text is found in its field
    /// (or equals it when Exact).
    /// </summary>
    public class IDSUserFilter
    {
        public string AccountId { get; set; }
        public string EMail { get; set; }
        public string FullName { get; set; }
        public string UserName { get; set; }
        public bool Exact { get; set; }
        public string ActivationStatus { get; set; }
    }

    public class IDSGroupFilter
    {
        public IDSGroupFilter(bool activeOnly)
        {
            ActiveOnly = activeOnly;
        }

        public bool ActiveOnly { get; set; }
    }

    public class IDSUser : UserDetails
    {
        public IDSUser()
        {
        }

        public IDSUser(UserDetails record)
        {
            UserId = record.UserId;
            GlobalUserGuid = record.GlobalUserGuid;
            UserName = record.UserName;
            Email = record.Email;
            FirstName = record.FirstName;
            LastName = record.LastName;
            ProfilePictureName = record.ProfilePictureName;
            DefaultAvatarBrush = record.DefaultAvatarBrush;
        }
    }

    public class IDSUserList
    {
        public IDSUser[] Records { get; set; }
    }

    public class IDSGroupList
    {
        /// <summary>Each group as name/value pairs ("GroupId", "Name", ...).</summary>
        public List<NameValue[]> Groups { get; set; } = new List<NameValue[]>();
    }

    /// <summary>Client of the Projects service.</summary>
    public class ProjectsClient : ServiceClientBase
    {
        public ProjectsClient(string serviceUrl) : base(serviceUrl)
        {
        }

        public Task<Projects.ProjectAcl> GetAclAsync(string projectGuid)
            => CallAsync<Projects.ProjectAcl>("Projects.GetAcl", new { ProjectGuid = projectGuid });

        public Contracts.ProjectService.Entities.ProjectInfo GetProjectByGuid(string projectGuid)
            => Call<Contracts.ProjectService.Entities.ProjectInfo>("Projects.GetProject", new { ProjectGuid = projectGuid });

        /// <summary>The project's preview file; an empty name gives its first one.</summary>
        public Contracts.ProjectService.Entities.ProjectFile GetWIPPreviewFile(string projectGuid, string fileName)
            => Call<Contracts.ProjectService.Entities.ProjectFile>("Projects.GetPreviewFile", new { ProjectGuid = projectGuid, FileName = fileName });

        /// <summary>The project's working files at a version-control revision, as a zip archive.</summary>
        public async Task<System.IO.Stream> DownloadWorkingFilesForRevisionAsync(string projectGuid, string vcsRevision)
            => new System.IO.MemoryStream(await CallAsync<byte[]>("Projects.DownloadWorkingFiles", new { ProjectGuid = projectGuid, VcsRevision = vcsRevision }).ConfigureAwait(false));

        /// <summary>The files of a project release (a project item revision), as a zip archive.</summary>
        public async Task<System.IO.Stream> DownloadProjectReleaseAsync(string revisionGuid)
            => new System.IO.MemoryStream(await CallAsync<byte[]>("Projects.DownloadRelease", new { RevisionGuid = revisionGuid }).ConfigureAwait(false));
    }

    public class ProjectsClientSM : ProjectsClient
    {
        public ProjectsClientSM(string serviceUrl) : base(serviceUrl)
        {
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.IDSServiceProxy
{
    public class UserDetails
    {
        public string UserId { get; set; }
        public string GlobalUserGuid { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ProfilePictureName { get; set; }
        public string DefaultAvatarBrush { get; set; }
    }

    public class QueryUsersDetailsResponse
    {
        public UserDetailsResult QueryResult { get; set; } = new UserDetailsResult();
    }

    public class UserDetailsResult
    {
        public UserDetails[] Records { get; set; } = new UserDetails[0];
    }

    public class NameValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Projects
{
    public class ProjectAcl
    {
        public List<AclEntry> Acl { get; set; }
        public List<AclEntry> ExternalAcl { get; set; }
    }

    public class AclEntry
    {
        /// <summary>A SecurityServiceProxy.TACLTrusteeType value.</summary>
        public int TrusteeType { get; set; }
        public string TrusteeGUID { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.ProjectService.Entities
{
    public class ProjectInfo
    {
        public string Guid { get; set; }
        public string Name { get; set; }
        public DateTime LastModifiedAt { get; set; }
    }

    public class ProjectFile
    {
        public string FileName { get; set; }
        public byte[] Data { get; set; }
    }
}

namespace Melnotro.Sdk.DxpAppServer.SecurityServiceProxy
{
    public enum TACLTrusteeType
    {
        acUser = 0,
        acGroup = 1,
        acUserGroup = 2,
        acUserRole = 3
    }
}

namespace Melnotro.Sdk.DxpAppServer.Common
{
    public enum AclTrusteeType
    {
        User = 0,
        USER = User,
        ACL_TRUSTEE_TYPE_USER = User,
        Group = 1,
        GROUP = Group,
        ACL_TRUSTEE_TYPE_GROUP = Group
    }
}

namespace Melnotro.Sdk.DxpAppServer.SharingServiceProxy
{
    /// <summary>Client of the Sharing service (items shared with the signed-in user).</summary>
    public class SharingServiceClientRest : ServiceClientBase
    {
        public SharingServiceClientRest(string serviceUrl, string apiVersion) : base(serviceUrl)
        {
            ApiVersion = apiVersion;
        }

        public string ApiVersion { get; }

        public Task<List<SharedItem>> GetSharedWithMe(string sessionId, string query, int start, int limit, string subjectType)
            => CallAsync<List<SharedItem>>("Sharing.GetSharedWithMe", new { SessionId = sessionId, Query = query, Start = start, Limit = limit, SubjectType = subjectType });

        public Task<SharedItem> GetSubject(string sessionId, string subjectId)
            => CallAsync<SharedItem>("Sharing.GetSubject", new { SessionId = sessionId, SubjectId = subjectId });

        public Task<List<Share>> GetSubjectShares(string sessionId, string subjectId)
            => CallAsync<List<Share>>("Sharing.GetSubjectShares", new { SessionId = sessionId, SubjectId = subjectId });
    }

    public class SharedItem
    {
        public string Id { get; set; }
        public string OriginalId { get; set; }
        public string SourceId { get; set; }
        public string SubjectType { get; set; }
        public string Name { get; set; }
    }

    public class Share
    {
        public string SubjectId { get; set; }
        public string TrusteeGuid { get; set; }
        public string TrusteeUserName { get; set; }
        public string TrusteeFirstName { get; set; }
        public string TrusteeLastName { get; set; }
    }
}
