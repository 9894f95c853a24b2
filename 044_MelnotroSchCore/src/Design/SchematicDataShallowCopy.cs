/*
 * Builds a SchematicData that shares every index and collector with its source and is owned by
 * another project.
 */
using Melnotro.Sch.Interfaces.Design;

namespace Melnotro.Sch.Core.Design
{
    public sealed class SchematicDataShallowCopy : SchematicData
    {
        public SchematicDataShallowCopy(SchematicData schematic, ProjectData owner) : base(schematic, owner, SchematicDataState.ShallowCopy)
        {
        }
    }
}
