/*
 * Moves one object by dx and dy. Execute looks up the id and calls MoveBy on it as a
 * SchematicObject, or failing that as a PinBase; an id that resolves to neither type is ignored.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    internal class MoveObject : Command, ILayer1Command
    {
        private readonly Layer2Id partId;
        private readonly int dx;
        private readonly int dy;

        public MoveObject(Layer2Id partId, int dx, int dy)
        {
            this.partId = partId;
            this.dx = dx;
            this.dy = dy;
        }
        
        public override void Execute(ModelEditHandler editHandler) {
            var schObject = editHandler.GetObject(partId);
            if (schObject is SchematicObject schematicObject) {
                schematicObject.MoveBy(dx, dy);
            }
            else if (schObject is PinBase pin) {
                pin.MoveBy(dx, dy);
            }
        }
    }
}
