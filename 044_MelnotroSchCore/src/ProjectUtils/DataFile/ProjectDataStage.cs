/*
 * Holds the schematics and builders from one parallel load pass; both lists are filled together,
 * in matching order.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;

using System.Collections.Generic;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public class ProjectDataStage
    {
        internal List<SchematicData> Schematics { get; set; }

        internal List<SchematicBuilder> SchematicBuilders { get; set; }
    }
}
