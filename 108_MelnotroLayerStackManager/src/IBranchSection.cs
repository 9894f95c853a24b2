/*
 * Adds a BranchSectionId and redeclares Stacks to hold IBranchSectionStack items instead of the
 * data-level ones.
 */
using Melnotro.Infrastructure.Collections;
using System;

namespace Melnotro.LayerStackManager
{
    public interface IBranchSection : IBranchSectionData
    {
        BranchSectionId BranchSectionId { get; }

        IReadOnlyHashedList<Guid, IBranchSectionStack> Stacks { get; }
    }
}
