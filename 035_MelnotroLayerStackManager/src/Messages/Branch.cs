/*
 * Messages about branches within a document. One message reports that the document's branch
 * collection changed as a whole. Three others report that a single branch was added, changed or
 * removed, and they share an abstract base.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    public class BranchCollectionChangedMessage : DocumentMessageBase
    {
        public BranchCollectionChangedMessage(object sender, Guid documentId) : base(sender, documentId)
        {
        }
    }

    public class BranchAddedMessage : BranchMessageBase
    {
        public BranchAddedMessage(object sender, Guid documentId, Guid branchId) : base(sender, documentId, branchId)
        {
        }
    }

    public class BranchChangedMessage : BranchMessageBase
    {
        public BranchChangedMessage(object sender, Guid documentId, Guid branchId) : base(sender, documentId, branchId)
        {
        }
    }

    /// <summary>
    /// Adds the branch's Guid to the sender and document id that DocumentMessageBase keeps, so all
    /// three per-branch messages expose BranchId in the same place.
    /// </summary>
    public abstract class BranchMessageBase : DocumentMessageBase
    {
        protected BranchMessageBase(object sender, Guid documentId, Guid branchId) : base(sender, documentId)
        {
            BranchId = branchId;
        }

        /// <summary>
        /// Set only in the constructor, and get-only afterwards.
        /// </summary>
        public Guid BranchId { get; }
    }

    public class BranchRemovedMessage : BranchMessageBase
    {
        public BranchRemovedMessage(object sender, Guid documentId, Guid branchId) : base(sender, documentId, branchId)
        {
        }
    }
}
