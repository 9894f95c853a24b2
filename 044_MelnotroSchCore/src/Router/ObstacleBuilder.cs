/*
 * Builds router obstacles for a schematic, then replays a change list on top: each change removes
 * its old object unless it was added and adds its new object unless it was deleted.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Router
{
    public class ObstacleBuilder
    {

        public SchematicObstacle Build(SchematicData schematic, IEnumerable<ChangeModel<SchematicObject>> changes)
        {
            var schematicObstacle = SchematicObstacle.Build(schematic);
            foreach (var change in changes)
            {
                if (!change.IsAdded)
                    schematicObstacle.Remove(change.OrgObject);
                if (!change.IsDeleted)
                    schematicObstacle.Add(change.NewObject);
            }
            return schematicObstacle;
        }
    }
}
