using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>Client of the workspace Comments service: threads and comments of one entity (project).</summary>
    public class CommentsServiceClient : ServiceClientBase
    {
        public CommentsServiceClient(string serviceUrl, string apiVersion) : base(serviceUrl)
        {
            ApiVersion = apiVersion;
        }

        public string ApiVersion { get; }

        private object Args(string sessionId, string entityGuid, object rest = null)
        {
            return new { ApiVersion, SessionId = sessionId, EntityGuid = entityGuid, Data = rest };
        }

        public Task<List<DTOCommentThread>> GetCommentThreads(string sessionId, string entityGuid, string query)
            => CallAsync<List<DTOCommentThread>>("Comments.GetThreads", Args(sessionId, entityGuid, new { Query = query }));

        public Task<DTOCommentThread> GetCommentThread(string sessionId, string entityGuid, string threadGuid)
            => CallAsync<DTOCommentThread>("Comments.GetThread", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid }));

        public Task<DTOCommentThread> CreateCommentThread(string sessionId, string entityGuid, DTONewCommentThread thread)
            => CallAsync<DTOCommentThread>("Comments.CreateThread", Args(sessionId, entityGuid, thread));

        public Task UpdateCommentThread(string sessionId, string entityGuid, string threadGuid, DTOJsonPatchDocument patch)
            => CallAsync("Comments.UpdateThread", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid, patch.Operations }));

        public Task DeleteCommentThread(string sessionId, string entityGuid, string threadGuid)
            => CallAsync("Comments.DeleteThread", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid }));

        public Task<DTOComment> GetComment(string sessionId, string entityGuid, string threadGuid, string commentGuid)
            => CallAsync<DTOComment>("Comments.GetComment", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid, CommentGuid = commentGuid }));

        public Task<DTOComment> CreateComment(string sessionId, string entityGuid, string threadGuid, string text)
            => CreateCommentWithMentions(sessionId, entityGuid, threadGuid, text, null);

        public Task<DTOComment> CreateCommentWithMentions(string sessionId, string entityGuid, string threadGuid, string text, DTOMentionOperation[] mentions)
            => CallAsync<DTOComment>("Comments.CreateComment", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid, Text = text, Mentions = mentions }));

        public Task UpdateComment(string sessionId, string entityGuid, string threadGuid, string commentGuid, string text)
            => UpdateCommentWithMentions(sessionId, entityGuid, threadGuid, commentGuid, text, null);

        public Task UpdateCommentWithMentions(string sessionId, string entityGuid, string threadGuid, string commentGuid, string text, DTOMentionOperation[] mentions)
            => CallAsync("Comments.UpdateComment", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid, CommentGuid = commentGuid, Text = text, Mentions = mentions }));

        public Task DeleteComment(string sessionId, string entityGuid, string threadGuid, string commentGuid)
            => CallAsync("Comments.DeleteComment", Args(sessionId, entityGuid, new { ThreadGuid = threadGuid, CommentGuid = commentGuid }));

        public Task<IEnumerable<DTOUserSetting>> GetUserSettings(string sessionId, string entityGuid)
            => CallAsync<IEnumerable<DTOUserSetting>>("Comments.GetUserSettings", Args(sessionId, entityGuid));

        public Task UpdateUserSetting(string sessionId, string entityGuid, DTOUserSetting[] settings)
            => CallAsync("Comments.UpdateUserSettings", Args(sessionId, entityGuid, new { Settings = settings }));

        /// <summary>Fetches a thread's design screenshot from the URL the thread carries.</summary>
        public Task<byte[]> GetDesignScreenshotAsync(string url) => DownloadAsync(url);
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO
{
    using Melnotro.Sdk.DxpAppServer.Contracts.Core.DTO;

    public class DTOComment
    {
        public string Guid { get; set; }
        public string Text { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public List<DTOMention> Mentions { get; set; }
    }

    public class DTOMention
    {
        public string MentionGuid { get; set; }
        public int MentionType { get; set; }
    }

    /// <summary>A mention added to or removed from a comment ("add"/"remove").</summary>
    public class DTOMentionOperation : DTOMention
    {
        public string OperationType { get; set; }
    }

    public class DTONewCommentThread
    {
        public string Text { get; set; }
        public string AssignedTo { get; set; }
        public string Data { get; set; }
        public string Drawing { get; set; }
        /// <summary>Base64 image of the design at the time the thread was made.</summary>
        public string Screenshot { get; set; }
        public Dictionary<string, string> Properties { get; set; } = new Dictionary<string, string>();
        public List<DTOMentionOperation> Mentions { get; set; }
    }

    public class DTOCommentThread
    {
        public string Guid { get; set; }
        public int ThreadNumber { get; set; }
        public string EntityId { get; set; }
        public int Status { get; set; }
        public string AssignedTo { get; set; }
        public string Data { get; set; }
        public string Drawing { get; set; }
        public string OriginalStateScreenshotUrl { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public Dictionary<string, string> Properties { get; set; }
        public List<DTOComment> Comments { get; set; } = new List<DTOComment>();
    }

    public class DTOUserSetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>Changes to a thread, sent as JSON patch operations.</summary>
    public class DTOJsonPatchDocument
    {
        public List<DTOJsonPatchOperation> Operations { get; } = new List<DTOJsonPatchOperation>();

        public void ReplaceProperty(string path, string value)
        {
            Operations.Add(new DTOJsonPatchOperation { Op = "replace", Path = path, Value = value });
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Contracts.Core.DTO
{
    public class DTOJsonPatchOperation
    {
        public string Op { get; set; }
        public string Path { get; set; }
        public string Value { get; set; }
    }
}
