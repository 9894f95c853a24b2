/*
 * Redeclares BranchSections so a branch yields IBranchSection items, hiding the data-level list.
 */
using Melnotro.Infrastructure.Collections;
using System;

namespace Melnotro.LayerStackManager
{
    public interface IBranch : IBranchData
    {
        IReadOnlyHashedList<Guid, IBranchSection> BranchSections { get; }
    }
}
