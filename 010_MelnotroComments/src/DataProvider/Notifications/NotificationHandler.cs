/*
 * Routes raw push messages to the comment service. A message is first accepted by a quick text
 * check, then deserialized and dispatched by action to the provider of its loaded project.
 * Deletions are applied on the calling thread, while thread changes, comment additions and comment
 * changes are fetched from the repository on pool threads. A shared set of thread IDs suppresses
 * thread-change refreshes while a comment addition for that thread is under way.
 */
namespace Melnotro.Comments.DataProvider.Notifications
{
    using Melnotro.Comments.DataProvider.Serialization;
    using Melnotro.Comments.Contracts;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    internal class NotificationHandler
    {
        private readonly ICommentServiceInternal commentService;

        /// <summary>
        /// Holds thread IDs with a comment addition in flight. Every read and write locks on this
        /// set, because the cleanup after an add runs on a pool thread.
        /// </summary>
        private readonly HashSet<string> skipUpdateThreadIDs = new HashSet<string>();

        public NotificationHandler(ICommentServiceInternal commentService)
        {
            this.commentService = commentService;
        }

        /// <summary>
        /// Returns true whenever the message passes the comment check, even when its project has no
        /// loaded provider and nothing is done, so the caller can treat the message as consumed.
        /// False means it is not a comment notification.
        /// </summary>
        public bool HandleNotification(string message)
        {
            if (this.IsCommentNotification(message))
            {
                var notification = JsonConvert.DeserializeObject<CommentNotification>(message);
                var provider = this.commentService.GetLoadedProjectCommentService(notification.Data.ManagedProjectId);
                if (provider != null)
                {
                    this.ProcessNotification(notification, provider);
                }

                return true;
            }

            return false;
        }

        private void ProcessNotification(CommentNotification notification, Contracts.DataProvider.IProjectCommentServiceInternal provider)
        {
            // Actions with no case, such as CommentThreadAdded, leave the switch without effect.
            switch (notification.Action)
            {
                case CommentNotification.CommentThreadChangedAction:
                    {
                        bool skip;
                        lock (this.skipUpdateThreadIDs)
                        {
                            skip = this.skipUpdateThreadIDs.Contains(notification.Data.ThreadId);
                        }

                        if (!skip)
                        {
                            Task.Run(() =>
                            {
                                var threadId = notification.Data.ThreadId;
                                provider.UpdateCommentThreadFromReposytoryAsync(threadId);
                            });
                        }
                    }

                    break;
                case CommentNotification.CommentThreadDeletedAction:
                    {
                        var thread = CommentsFactory.CreateThread(notification.Data);
                        provider.OnDeleteCommentThread(thread);
                    }

                    break;

                // The ID is added before the pool task starts, so a CommentThreadChanged for the
                // same thread handled meanwhile is skipped. The finally removes the ID even if the
                // repository call throws.
                case CommentNotification.CommentAddedAction:
                    {
                        lock (this.skipUpdateThreadIDs)
                        {
                            this.skipUpdateThreadIDs.Add(notification.Data.ThreadId);
                        }

                        Task.Run(() =>
                        {
                            var threadId = notification.Data.ThreadId;

                            try
                            {
                                provider.AddCommentFromRepositoryAsync(threadId, notification.Data.CommentId);
                            }
                            finally
                            {
                                lock (this.skipUpdateThreadIDs)
                                {
                                    this.skipUpdateThreadIDs.Remove(threadId);
                                }
                            }
                        });
                    }

                    break;
                case CommentNotification.CommentChangedAction:
                    {
                        Task.Run(() =>
                        {
                            provider.UpdateCommentFromRepositoryAsync(notification.Data.ThreadId, notification.Data.CommentId);
                        });
                    }

                    break;
                case CommentNotification.CommentDeletedAction:
                    {
                        provider.OnDeleteComment(notification.Data.ThreadId, notification.Data.CommentId);
                    }

                    break;
            }
        }

        private bool IsCommentNotification(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return false;
            }

            var jsonFlag = string.Empty;
            var jsonFlagEndIndex = message.IndexOf(Environment.NewLine, StringComparison.OrdinalIgnoreCase);
            if (jsonFlagEndIndex > -1)
            {
                // Takes the first line minus its last character. With Environment.NewLine found at
                // index 1, the length is 0 and the message still passes, while a first line of two
                // or more characters gives a non-empty flag and rejects the message.
                jsonFlag = message.Substring(0, Math.Max(0, jsonFlagEndIndex - 1));
            }

            // Both field names must appear past index 0 and are compared case-insensitively, so an
            // otherwise valid message must contain both "CommentAUTHOR" and "CommentDATE" to
            // count.
            return string.Empty.Equals(jsonFlag) &&
                message.IndexOf("CommentAUTHOR", StringComparison.OrdinalIgnoreCase) > 0 &&
                message.IndexOf("CommentDATE", StringComparison.OrdinalIgnoreCase) > 0;
        }
    }
}
