/*
 * Deletes a bus entry in steps. First each of its two endpoints is disconnected by endpoint id.
 * Then DeletePartBase disconnects the part and removes it. Ids that are not a BusEntry do nothing.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands
{
    public class DeleteBusEntry: DeletePartBase
    {
        public DeleteBusEntry(Layer2Id busEntryId) : base(busEntryId)
        {
        }

        public override void Execute(ModelEditHandler editHandler)
        {
            var coreObject = editHandler.GetObject(ObjectId);
            if (coreObject is BusEntry busEntry)
            {
                // Both endpoint ids are read from the live entry before any disconnect runs, each
                // paired with Layer2Id.Empty.
                var disconnectBusEntry1 = new Connectivity.BusEntryEndpointDisconnect(busEntry.GetEndpoint1().Id, Layer2Id.Empty);
                var disconnectBusEntry2 = new Connectivity.BusEntryEndpointDisconnect(busEntry.GetEndpoint2().Id, Layer2Id.Empty);
                disconnectBusEntry1.Execute(editHandler);
                disconnectBusEntry2.Execute(editHandler);
                base.Execute(editHandler);
            }
        }
    }
}
