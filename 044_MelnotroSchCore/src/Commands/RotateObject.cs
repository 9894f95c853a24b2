/*
 * Rotates one schematic object about the given center point by the given TRotationBy90 value. If
 * the id does not resolve to a SchematicObject, the command does nothing.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;
using Rt_Schematic;

namespace Melnotro.Sch.Core.Commands
{
    internal class RotateObject : Command, ILayer1Command
    {
        private readonly Layer2Id guid;
        private readonly Point centerPoint;
        private readonly TRotationBy90 rotation;

        public RotateObject(Layer2Id guid, Point centerPoint, TRotationBy90 rotation)
        {
            this.guid = guid;
            this.centerPoint = centerPoint;
            this.rotation = rotation;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(guid) is SchematicObject schObject) {
                schObject.Rotate(centerPoint, rotation);
            }
        }
    }
}
