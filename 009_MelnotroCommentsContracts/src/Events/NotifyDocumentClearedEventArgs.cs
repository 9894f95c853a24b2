/*
 * A Remove notification that also records which document was cleared; the base gets no new threads
 * and receives the cleared threads as the old ones.
 */
using Melnotro.Comments.Contracts.Model;
using System.Collections.Generic;

namespace Melnotro.Comments.Contracts.Events
{
    public class NotifyDocumentClearedEventArgs: NotifyThreadChangedEventArgs
    {
        public NotifyDocumentClearedEventArgs(string documentId, CommentThread[] oldThreads) 
            : base(NotifyThreadChangedAction.Remove, null, oldThreads)
        {
            DocumentId = documentId;
        }

        /// <summary>
        /// Gets the document id that is cleared.
        /// </summary>
        public string DocumentId { get;}
    }
}
