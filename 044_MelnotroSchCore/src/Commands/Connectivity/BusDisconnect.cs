/*
 * Disconnects a bus from bus entry endpoints, extending the connection disconnect. With a specific
 * endpoint id it removes just that link and asks the endpoint to drop its side. With no endpoint
 * id it unlinks every endpoint, then runs the inherited full connection disconnect for the same
 * id.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BusDisconnect : ConnectionDisconnect
    {
        private readonly Layer2Id busEntryEndpointId;

        public BusDisconnect(Layer2Id busId) : this(busId, Layer2Id.Empty)
        {
        }

        public BusDisconnect(Layer2Id busId, Layer2Id busEntryEndpointId) : base(busId)
        {
            this.busEntryEndpointId = busEntryEndpointId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(ObjectId) is Bus bus) {
                // The inherited connection disconnect runs only on the full path, so a
                // single-endpoint disconnect leaves the bus's other links in place.
                if (busEntryEndpointId != Layer2Id.Empty) {
                    if (bus.DisconnectBusEntryEndpoint(busEntryEndpointId)) {
                        new BusEntryEndpointDisconnect(busEntryEndpointId, ObjectId).Execute(editHandler);
                    }
                }
                else {
                    foreach (var busEntryEndpointIdToDisconnect in bus.DisconnectBusEntryEndpoints()) {
                        new BusEntryEndpointDisconnect(busEntryEndpointIdToDisconnect, ObjectId)
                            .Execute(editHandler);
                    }

                    base.Execute(editHandler);
                }
            }
        }
    }
}
