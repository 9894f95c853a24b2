/*
 * A single comment inside a thread: its ids, author and modifier ids with timestamps, text, and
 * mentions, with copy and clone support.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Comments.Contracts.Model
{
    public class Comment : BaseCommentObject
    {
        public string Guid { get; set; }

        public string ThreadId { get; set; }

        public string CreatedByGuid { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ModifiedByGuid { get; set; }

        public DateTime ModifiedAt { get; set; }

        public string Text { get; set; }

        public List<Mention> Mentions { get; set; }

        public override void CopyFrom(BaseCommentObject source)
        {
            base.CopyFrom(source);
            // The cast throws InvalidCastException when source is not a Comment; the strings are
            // copied by reference and the DateTimes by value.
            Comment other = (Comment)source;
            Guid = other.Guid;
            ThreadId = other.ThreadId;
            CreatedByGuid = other.CreatedByGuid;
            CreatedAt = other.CreatedAt;
            ModifiedByGuid = other.ModifiedByGuid;
            ModifiedAt = other.ModifiedAt;
            Text = other.Text;
        }
        /// <summary>
        /// Clone builds an empty Comment and then runs CopyFrom, so only what CopyFrom assigns
        /// reaches the copy.
        /// </summary>
        public override BaseCommentObject Clone()
        {
            Comment newComment = new Comment();
            newComment.CopyFrom(this);

            return newComment;
        }
    }
}
