/*
 * Defines a schematic object visitor that can return its model snapshot as strings.
 */
using Melnotro.Sch.Core.Design;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Utils
{
    public interface IModelExporter : ISchObjectVisitor
    {
        IReadOnlyList<string> GetModelSnapshot();
    }
}
