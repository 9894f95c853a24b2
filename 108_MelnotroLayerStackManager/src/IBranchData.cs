/*
 * A read-only branch record: id, optional parent branch id, name, description and a Guid-keyed
 * list of sections.
 */
using Melnotro.Infrastructure.Collections;
using System;

namespace Melnotro.LayerStackManager
{
    public interface IBranchData
    {
        Guid Id { get; }
        Guid? ParentBranchId { get; }
        string Name { get; }
        string Description { get; }
        IReadOnlyHashedList<Guid, IBranchSectionData> BranchSections { get; }
    }
}
