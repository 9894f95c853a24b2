/*
 * Deletes a blanket after running BlanketDisconnect on it, with empty ids in its other three
 * arguments. Any other SchematicDataObject is deleted without a disconnect, and anything else is
 * left alone.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteBlanket: DeleteObject
    {
        public DeleteBlanket(Layer2Id blanketId) : base(blanketId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is Blanket)
            {
                var disconnectBlanket = new Connectivity.BlanketDisconnect(ObjectId,Layer2Id.Empty, Layer2Id.Empty, Layer2Id.Empty);
                // The disconnect has to run before base.Execute, because base.Execute removes the
                // object by id.
                disconnectBlanket.Execute(editHandler);
                base.Execute(editHandler);
            }
            else if (coreObject is SchematicDataObject)
            {
                base.Execute(editHandler);
            }
        }
    }
}
