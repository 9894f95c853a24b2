/*
 * Mirrors one schematic object in place about the given point. The object is not passed back to
 * AddOrUpdateObject, and ids that are not a SchematicObject are ignored.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    internal class MirrorObject : Command, ILayer1Command
    {
        private readonly Layer2Id partId;
        private readonly Point axis;

        public MirrorObject(Layer2Id partId, Point axis)
        {
            this.partId = partId;
            this.axis = axis;
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            if (editHandler.GetObject(partId) is SchematicObject schematicObject)
            {
                schematicObject.Mirror(axis);
            }
        }
    }
}
