/*
 * Document-scoped change messages at two levels: a single branch section, identified by a
 * BranchSectionId, and a stack of branch sections, identified by a BranchSectionStackId. Each
 * level has added, changed and removed variants that add nothing beyond their base. Subscribers
 * therefore tell the kind of change apart by message type and read the id from the shared base
 * property. Both bases pass the sender and document id on to DocumentMessageBase.
 */
using Melnotro.Infrastructure.Messaging;
using System;

namespace Melnotro.LayerStackManager.Messages
{
    /// <summary>
    /// Base for the three section messages. It stores the BranchSectionId given by the subclass
    /// constructor next to the document id held by DocumentMessageBase.
    /// </summary>
    public abstract class BranchSectionMessageBase : DocumentMessageBase
    {
        public BranchSectionMessageBase(object sender, Guid documentId, BranchSectionId branchSectionId) : base(sender, documentId)
        {
            BranchSectionId = branchSectionId;
        }

        public BranchSectionId BranchSectionId { get; }
    }

    public class BranchSectionAddedMessage : BranchSectionMessageBase
    {
        public BranchSectionAddedMessage(object sender, Guid documentId, BranchSectionId branchSectionId) : base(sender, documentId, branchSectionId)
        {
        }
    }

    public class BranchSectionChangedMessage : BranchSectionMessageBase
    {
        public BranchSectionChangedMessage(object sender, Guid documentId, BranchSectionId branchSectionId) : base(sender, documentId, branchSectionId)
        {
        }
    }

    public class BranchSectionRemovedMessage : BranchSectionMessageBase
    {
        public BranchSectionRemovedMessage(object sender, Guid documentId, BranchSectionId branchSectionId) : base(sender, documentId, branchSectionId)
        {
        }
    }

    public class BranchSectionStackAddedMessage : BranchSectionStackMessageBase
    {
        public BranchSectionStackAddedMessage(object sender, Guid documentId, BranchSectionStackId branchSectionStackId) : base(sender, documentId, branchSectionStackId)
        {
        }
    }

    public class BranchSectionStackChangedMessage : BranchSectionStackMessageBase
    {
        public BranchSectionStackChangedMessage(object sender, Guid documentId, BranchSectionStackId branchSectionStackId) : base(sender, documentId, branchSectionStackId)
        {
        }
    }

    /// <summary>
    /// Base for the three stack messages. It carries the BranchSectionStackId the same way the
    /// section base carries its BranchSectionId.
    /// </summary>
    public class BranchSectionStackMessageBase : DocumentMessageBase
    {
        public BranchSectionStackMessageBase(object sender, Guid documentId, BranchSectionStackId branchSectionStackId) : base(sender, documentId)
        {
            BranchSectionStackId = branchSectionStackId;
        }

        public BranchSectionStackId BranchSectionStackId { get; }
    }

    public class BranchSectionStackRemovedMessage : BranchSectionStackMessageBase
    {
        public BranchSectionStackRemovedMessage(object sender, Guid documentId, BranchSectionStackId branchSectionStackId) : base(sender, documentId, branchSectionStackId)
        {
        }
    }
}
