/*
 * Implements the comment repository as a thin pass-through to a CommentsServiceClient built for
 * one service URL, forwarding session ID, entity GUID and other arguments unchanged. Thread and
 * comment creation, reads, updates, deletes, user settings and design screenshots go to matching
 * client calls. Adding or updating a comment picks between a plain variant and a mentions variant.
 * Some methods return the client's task directly while others await it.
 */
namespace Melnotro.Comments.DataProvider.Repositories
{
    using Melnotro.Comments.Contracts.DataProvider;
    using Melnotro.Sdk.DxpAppServer;
    using Melnotro.Sdk.DxpAppServer.Contracts.Comments.DTO;
    using Melnotro.Sdk.DxpAppServer.Contracts.Core.DTO;

    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds no state besides the client, so one instance can serve any session and entity, since
    /// both are supplied with each call.
    /// </summary>
    internal class CommentRepository : ICommentRepository
    {
        private readonly CommentsServiceClient client;

        public CommentRepository(string serviceUrl)
        {
            // The client is created once, with the given URL and a fixed "1.0" argument, and the
            // forwarding methods share it.
            this.client = new CommentsServiceClient(serviceUrl, "1.0");
        }

        public Task<DTOCommentThread> CreateCommentThreadAsync(string sessionId, string entityGuid, DTONewCommentThread newCommentThread)
        {
            return this.client.CreateCommentThread(sessionId, entityGuid, newCommentThread);
        }

        public async Task UpdateCommentThreadAsync(string sessionId, string entityGuid, string threadGuid, DTOJsonPatchDocument update)
        {
            await this.client.UpdateCommentThread(sessionId, entityGuid, threadGuid, update);
        }

        /// <summary>
        /// Non-empty mentions go to the mentions call; null or empty mentions fall back to the
        /// plain update call.
        /// </summary>
        public async Task UpdateCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid, string commentText, DTOMentionOperation[] mentions)
        {
            if (mentions != null && mentions.Any())
            {
                await this.client.UpdateCommentWithMentions(sessionId, entityGuid, threadGuid, commentGuid, commentText, mentions);
                return;
            }

            await this.client.UpdateComment(sessionId, entityGuid, threadGuid, commentGuid, commentText);
        }

        public async Task DeleteCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid)
        {
            await this.client.DeleteComment(sessionId, entityGuid, threadGuid, commentGuid);
        }

        public async Task DeleteCommentThreadAsync(string sessionId, string entityGuid, string threadGuid)
        {
            await this.client.DeleteCommentThread(sessionId, entityGuid, threadGuid);
        }

        /// <summary>
        /// Uses the same rule as the update: a non-null, non-empty mentions array selects
        /// CreateCommentWithMentions, and anything else goes to CreateComment. For example, an
        /// empty array goes to CreateComment.
        /// </summary>
        public Task<DTOComment> AddCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentText, DTOMentionOperation[] mentions)
        {
            if (mentions != null && mentions.Any())
            {
                return this.client.CreateCommentWithMentions(sessionId, entityGuid, threadGuid, commentText, mentions);
            }

            return this.client.CreateComment(sessionId, entityGuid, threadGuid, commentText);
        }

        public async Task<DTOCommentThread> GetCommentThreadAsync(string sessionId, string entityGuid, string threadId)
        {
            return await this.client.GetCommentThread(sessionId, entityGuid, threadId);
        }

        /// <summary>
        /// The query defaults to null and is passed through as is, so the client decides what a
        /// missing query returns.
        /// </summary>
        public Task<List<DTOCommentThread>> GetCommentThreadsAsync(string sessionId, string entityGuid, string query = null)
        {
            return this.client.GetCommentThreads(sessionId, entityGuid, query);
        }

        public Task<DTOComment> GetCommentAsync(string sessionId, string entityGuid, string threadGuid, string commentGuid)
        {
            return this.client.GetComment(sessionId, entityGuid, threadGuid, commentGuid);
        }

        public void UpdateThreadResolved(string threadID, bool isResolved)
        {
        }

        public Task<IEnumerable<DTOUserSetting>> GetUserSettingsAsync(string sessionId, string entityGuid)
        {
            return this.client.GetUserSettings(sessionId, entityGuid);
        }

        public void UpdateUserSetting(string sessionId, string entityGuid, DTOUserSetting[] setting)
        {
            this.client.UpdateUserSetting(sessionId, entityGuid, setting);
        }

        /// <summary>
        /// Only the URL is forwarded; no session ID or entity GUID goes with this request.
        /// </summary>
        public Task<byte[]> GetDesignScreenshotAsync(string url)
        {
            return this.client.GetDesignScreenshotAsync(url);
        }
    }
}
