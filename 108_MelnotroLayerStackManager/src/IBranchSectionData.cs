/*
 * A read-only section record: id, name, optional parent section id and a Guid-keyed list of
 * stacks.
 */
using Melnotro.Infrastructure.Collections;
using System;

namespace Melnotro.LayerStackManager
{
    public interface IBranchSectionData
    {
        Guid Id { get; }

        string Name { get; }

        Guid? ParentSectionId { get; }

        IReadOnlyHashedList<Guid, IBranchSectionStackData> Stacks { get; }
    }
}
