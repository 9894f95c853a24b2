/*
 * Looks up design Parts and ConnectionLinks by a physical name string; each query returns a
 * sequence, so a name can match zero or more objects.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Interfaces
{
    public interface IProjectAdapterExt
    {
        IEnumerable<Part> GetPartsByPhysicalName(string physicalName);
        IEnumerable<ConnectionLink> GetConnectionLinksByPhysicalName(string physicalName);
    }
}
