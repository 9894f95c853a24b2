/*
 * Describes a change to a set of comment threads as an action plus the threads added and the
 * threads removed or replaced. The factory methods fix which list is filled for each action. Reset
 * carries neither list, Add carries only new threads, Remove only old threads, and Update carries
 * both. The document-cleared factory returns the derived type, so consumers can test for that type
 * to read its document id.
 */
using System;
using System.Collections.Generic;
using Melnotro.Comments.Contracts.Model;

namespace Melnotro.Comments.Contracts.Events
{
    public class NotifyThreadChangedEventArgs : EventArgs
    {
        public NotifyThreadChangedEventArgs(NotifyThreadChangedAction action,
                                                CommentThread[] newThreads,
                                                CommentThread[] oldThreads)
        {
            Action = action;
            NewThreads = newThreads;
            OldThreads = oldThreads;
        }

        public NotifyThreadChangedEventArgs(NotifyThreadChangedAction action)
        {
            Action = action;
            NewThreads = null;
            OldThreads = null;
        }

        public NotifyThreadChangedAction Action { get; }
        /// <summary>
        /// The arrays passed in are stored as IList, so consumers get a fixed-size list: Add or
        /// Remove on it throws NotSupportedException.
        /// </summary>
        public IList<CommentThread> NewThreads { get; }
        public IList<CommentThread> OldThreads { get; }

        public static NotifyThreadChangedEventArgs CreateResetChanged()
        {
            return new NotifyThreadChangedEventArgs(NotifyThreadChangedAction.Reset, null, null);
        }

        public static NotifyThreadChangedEventArgs CreateAddChanged(CommentThread[] newThreads)
        {
            return new NotifyThreadChangedEventArgs(NotifyThreadChangedAction.Add, newThreads, null);
        }

        public static NotifyThreadChangedEventArgs CreateRemoveChanged(CommentThread[] removeThreads)
        {
            return new NotifyThreadChangedEventArgs(NotifyThreadChangedAction.Remove, null, removeThreads);
        }

        public static NotifyThreadChangedEventArgs CreateDocumentClearedArgs(string documentId,
                                                                             CommentThread[] removedThreads)
        {
            return new NotifyDocumentClearedEventArgs(documentId, removedThreads);
        }

        /// <summary>
        /// Neither array is checked, so the two lists may differ in length or be null.
        /// </summary>
        public static NotifyThreadChangedEventArgs CreateUpdateChanged(CommentThread[] newThreads,
                                                                           CommentThread[] oldThreads)
        {
            return new NotifyThreadChangedEventArgs(NotifyThreadChangedAction.Update, newThreads, oldThreads);
        }
    }
}
