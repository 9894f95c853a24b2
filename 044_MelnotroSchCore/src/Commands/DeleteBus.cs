/*
 * Deletes a bus by running BusDisconnect on it first. It then calls DeleteConnection.Execute,
 * which does its own Connection check, disconnects again and deletes. Ids that are not a Bus are
 * ignored.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteBus: DeleteConnection
    {
        public DeleteBus(Layer2Id busId) : base(busId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is Bus)
            {
                var disconnectBus = new Connectivity.BusDisconnect(ObjectId, Layer2Id.Empty);
                disconnectBus.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}
