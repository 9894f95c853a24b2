/*
 * Declares the data access contract for comment threads, their comments, per-user settings and
 * design screenshots, all as DTO types. Every member except UpdateThreadResolved and
 * GetDesignScreenshotAsync takes a session id and an entity guid first, so a caller needs both
 * before it can make any call.
 */
namespace Melnotro.Comments.Contracts.DataProvider
{
    using Melnotro.Comments.Contracts.Events;
    using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
    using Model;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Melnotro.Comments.Contracts.Model;
    using Services;

    public interface ICommentRepository
    {
        /// <summary>
        /// query is optional and defaults to null, so callers may leave it out.
        /// </summary>
        Task<List<DTOCommentThread>> GetCommentThreadsAsync(string sessionId, string entityGuid, string query = null);
        Task<DTOCommentThread> GetCommentThreadAsync(string sessionId, string entityGuid, string threadId);

        Task<DTOComment> GetCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid);
        /// <summary>
        /// Mentions are passed as an array of mention operations next to the plain comment text,
        /// and the call returns a DTOComment.
        /// </summary>
        Task<DTOComment> AddCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentText, DTOMentionOperation[] mentions);

        Task<DTOCommentThread> CreateCommentThreadAsync(string sessionId, string entityGuid, DTONewCommentThread newCommentThread);

        /// <summary>
        /// Thread changes are sent as a JSON patch document rather than as a whole thread, while
        /// comment updates take the text and mentions directly.
        /// </summary>
        Task UpdateCommentThreadAsync(string sessionId, string entityGuid, string threadGuid, DTOJsonPatchDocument update);
        Task UpdateCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid, string commentText, DTOMentionOperation[] mentions);
        
        Task DeleteCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid);
        Task DeleteCommentThreadAsync(string sessionId, string entityGuid, string threadGuid);

        /// <summary>
        /// UpdateThreadResolved and UpdateUserSetting are synchronous and return nothing, unlike
        /// the other members.
        /// </summary>
        void UpdateThreadResolved(string threadID, bool isResolved);
        Task<IEnumerable<DTOUserSetting>> GetUserSettingsAsync(string sessionId, string entityGuid);
        void UpdateUserSetting(string sessionId, string entityGuid, DTOUserSetting[] setting);

        Task<byte[]> GetDesignScreenshotAsync(string url);
    }

}
