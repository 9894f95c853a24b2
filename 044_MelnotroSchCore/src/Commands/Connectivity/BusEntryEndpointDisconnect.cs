/*
 * Disconnects a bus entry endpoint from buses, extending the pin disconnect. A given bus id
 * removes only that link, and the bus is told to drop its side only if the removal succeeded. With
 * no bus id every bus is unlinked, each bus command carrying this endpoint's id, and then the
 * inherited pin disconnect runs.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BusEntryEndpointDisconnect : PinBaseDisconnect
    {
        private readonly Layer2Id busId;

        public BusEntryEndpointDisconnect(Layer2Id busEntryEndpointId) : this(busEntryEndpointId, Layer2Id.Empty)
        {
        }

        public BusEntryEndpointDisconnect(Layer2Id busEntryEndpointId, Layer2Id busId) : base(busEntryEndpointId)
        {
            this.busId = busId;
    }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(ObjectId) is BusEntryEndpoint busEntryEndpoint) {
                if (busId != Layer2Id.Empty) {
                    if (busEntryEndpoint.DisconnectBus(busId)) {
                        new BusDisconnect(busId, ObjectId).Execute(editHandler);
                    }
                }
                else {
                    foreach (var busIdToDisconnect in busEntryEndpoint.DisconnectBuses()) {
                        new BusDisconnect(busIdToDisconnect, ObjectId).Execute(editHandler);
                    }

                    base.Execute(editHandler);
                }
            }
        }
    }
}
