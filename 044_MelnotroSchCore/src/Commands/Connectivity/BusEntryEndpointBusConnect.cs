/*
 * Links a bus entry endpoint and a bus in both directions. Nothing happens unless the endpoint id
 * resolves to a BusEntryEndpoint and the bus id to a Bus. In that case the endpoint records the
 * bus first, then the bus records the endpoint.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Editor;

namespace Melnotro.Sch.Core.Commands.Connectivity
{
    public class BusEntryEndpointBusConnect : ConnectObjects
    {
        private readonly Layer2Id busEntryEndpointId;
        private readonly Layer2Id busId;

        public BusEntryEndpointBusConnect(Layer2Id busEntryEndpointId, Layer2Id busId)
        {
            this.busEntryEndpointId = busEntryEndpointId;
            this.busId = busId;
        }

        public override void Execute(ModelEditHandler editHandler) {
            if (editHandler.GetObject(busEntryEndpointId) is BusEntryEndpoint busEntryEndpoint) {
                if (editHandler.GetObject(busId) is Bus bus) {
                    busEntryEndpoint.ConnectBus(busId);
                    bus.ConnectBusEntryEndpoint(busEntryEndpointId);
                }
            }
        }
    }
}
