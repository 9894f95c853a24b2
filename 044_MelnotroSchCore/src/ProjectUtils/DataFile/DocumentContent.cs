/*
 * Carries the result of reading one schematic document: its document info, the built schematic and
 * its builder, and whether loading succeeded.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public struct DocumentContent
    {
        public bool Loaded { get; set; }

        public Project.DocumentInfo Info { get; set; }

        public SchematicData Schematic { get; set; }

        public SchematicBuilder SchematicBuilder { get; set; }
    }
}
