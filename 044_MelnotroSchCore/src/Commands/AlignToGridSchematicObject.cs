/*
 * Snaps one schematic object to a grid of the given size by calling its AlignToGrid. The object is
 * changed in place and is not passed back to AddOrUpdateObject.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class AlignToGridSchematicObject : Command, ILayer1Command
    {
        private readonly Layer2Id objectId;
        private readonly int gridSize;

        public AlignToGridSchematicObject(Layer2Id objectId, int gridSize)
        {
            this.objectId = objectId;
            this.gridSize = gridSize;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            // An unknown id or an object that is not a SchematicObject is skipped silently.
            if (editHandler.GetObject(objectId) is SchematicObject schematicObject)
            {
                schematicObject.AlignToGrid(gridSize);
            }
        }
    }
}
