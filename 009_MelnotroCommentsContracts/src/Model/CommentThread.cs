/*
 * Base for comment threads. It holds thread metadata, a thread-safe set of comments keyed by
 * comment Guid, and optional name/value extra properties. Comments are added, replaced, removed
 * and queried by Guid through the methods here. CopyFrom takes the metadata from another thread
 * but leaves this thread's comments and extra properties as they are. Subclasses must supply
 * Clone.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rt_Comments.Interfaces;

namespace Melnotro.Comments.Contracts.Model
{
    public abstract class CommentThread : BaseCommentObject
    {
        /// <summary>
        /// Keyed by Comment.Guid; a null Guid makes TryAdd, TryGetValue and TryRemove throw
        /// ArgumentNullException.
        /// </summary>
        private readonly ConcurrentDictionary<string, Comment> comments;
        /// <summary>
        /// Created on the first AddOrSetExtraProperty call, so it stays null for threads that never
        /// set one.
        /// </summary>
        private Dictionary<string, string> extraProperties;

        protected CommentThread()
        {
            comments = new ConcurrentDictionary<string, Comment>();
        }

        public string AssignedTo { get; set; }

        public string Guid { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime ModifiedAt { get; set; }

        public string EntityId { get; set; }

        public int Status { get; set; }

        public string DocumentUniqueId { get; set; }

        public string AuthorUniqueId { get; set; }

        public string Text { get; set; }

        public string Number { get; set; }

        public bool IsClosed { get; set; }

        public TCommentThreadKind Kind { get; set; }

        /// <summary>
        /// ConcurrentDictionary.Values returns a snapshot taken at the moment of reading, in no
        /// defined order.
        /// </summary>
        public IEnumerable<Comment> Comments => comments.Values;

        public IEnumerable<Mention> Mentions { get; set; }

        public bool IsNew { get; set; }

        public byte[] DesignScreenshotImageData { get; set; }

        public string DesignScreenshotUrl { get; set; }

        public void AddOrSetExtraProperty(string name, string value)
        {
            if (extraProperties == null)
            {
                extraProperties = new Dictionary<string, string>();
            }

            extraProperties[name] = value;
        }

        public IEnumerable<KeyValuePair<string, string>> ExtraProperties => extraProperties ?? Enumerable.Empty<KeyValuePair<string, string>>();

        public override void CopyFrom(BaseCommentObject source)
        {
            base.CopyFrom(source);
            CommentThread other = (CommentThread) source;
            ModifiedBy = other.ModifiedBy;
            ModifiedAt = other.ModifiedAt;
            Status = other.Status;
            Text = other.Text;
            IsClosed = other.IsClosed;
            Kind = other.Kind;
            Guid = other.Guid;
            CreatedBy = other.CreatedBy;
            CreatedAt = other.CreatedAt;
            EntityId = other.EntityId;
            DocumentUniqueId = other.DocumentUniqueId;
            AuthorUniqueId = other.AuthorUniqueId;
            Number = other.Number;
            IsNew = other.IsNew;
            AssignedTo = other.AssignedTo;
            // Mentions and the screenshot byte array are copied by reference, so both threads then
            // share the same sequence and array.
            Mentions = other.Mentions;
            DesignScreenshotImageData = other.DesignScreenshotImageData;
            DesignScreenshotUrl = other.DesignScreenshotUrl;
        }

        public void AddRangeComments(IEnumerable<Comment> newComments)
        {
            foreach (var comment in newComments)
            {
                // TryAdd skips a Guid that is already present, so the first comment with a given
                // Guid is kept and later duplicates are dropped silently.
                comments.TryAdd(comment.Guid, comment);
            }
        }

        public void AddComment(Comment newComment)
        {
            comments.TryAdd(newComment.Guid, newComment);
        }

        public void UpdateComment(Comment newComment)
        {
            if (comments.TryGetValue(newComment.Guid, out var oldComment))
            {
                // TryUpdate swaps only while the stored value is still oldComment, compared by
                // Comment's default reference equality.
                comments.TryUpdate(newComment.Guid, newComment, oldComment);

                // The backfill changes the same object that was just stored, so the stored comment
                // still inherits the old author ids; for example, an empty CreatedByGuid takes
                // oldComment's value.
                if (string.IsNullOrEmpty(newComment.CreatedByGuid))
                {
                    newComment.CreatedByGuid = oldComment.CreatedByGuid;
                }

                if (string.IsNullOrEmpty(newComment.ModifiedByGuid))
                {
                    newComment.ModifiedByGuid = oldComment.ModifiedByGuid;
                }
            }
            else
            {
                // A Guid that is not present yet is inserted instead, so UpdateComment also works
                // as an insert.
                AddComment(newComment);
            }
        }

        public void RemoveComment(string commentGuid)
        {
            comments.TryRemove(commentGuid, out _);
        }

        public bool HasComment(string commentGuid)
        {
            return comments.TryGetValue(commentGuid, out _);
        }

    }
}
