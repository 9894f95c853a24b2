/*
 * Read-only event data that names a comment thread by its id, together with the status of a
 * drawing-item placement process for that thread.
 */
using Melnotro.Comments.Contracts.Model;
using System;

namespace Melnotro.Comments.Contracts.Events
{
    public class DrawingItemPlaceProcessEventArgs : EventArgs
    {
        public DrawingItemPlaceProcessEventArgs(string commentThreadId, DrawingItemPlaceProcessStatus status)
        {
            CommentThreadId = commentThreadId;
            Status = status;
        }

        public string CommentThreadId { get;}

        public DrawingItemPlaceProcessStatus Status { get;}
    }
}
