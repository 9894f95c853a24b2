/*
 * A connection of type eBus that also records which bus entry endpoints attach to it. Connecting
 * an endpoint adds its id only once, and the ids can be removed one at a time or all together.
 */
using System.Collections.Generic;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design
{
    public class Bus : Connection
    {
        private readonly List<Layer2Id> busEntryEndpointsIds = new();

        /// <summary>
        /// Yields null when the base data record is not an ISchDataBus.
        /// </summary>
        public new RT_SchDataModel.ISchDataBus SchData => base.SchData as RT_SchDataModel.ISchDataBus;

        public Bus(Layer2Id id) : base(id)
        {
        }

        public Bus(Bus bus) : base(bus)
        {
            busEntryEndpointsIds.AddRange(bus.busEntryEndpointsIds);
        }

        public IReadOnlyList<Layer2Id> GetBusEntryEndpointsIds()
        {
            return busEntryEndpointsIds;
        }

        public void ConnectBusEntryEndpoint(Layer2Id busEntryEndpointId)
        {
            if (!busEntryEndpointsIds.Contains(busEntryEndpointId))
            {
                busEntryEndpointsIds.Add(busEntryEndpointId);
            }
        }

        public bool DisconnectBusEntryEndpoint(Layer2Id busEntryEndpointId)
        {
            return busEntryEndpointsIds.Remove(busEntryEndpointId);
        }

        /// <summary>
        /// A copy is returned and the same list is then cleared. Views obtained earlier from
        /// GetBusEntryEndpointsIds therefore show it empty, unlike the list swap used by Blanket.
        /// </summary>
        public List<Layer2Id> DisconnectBusEntryEndpoints()
        {
            var result = new List<Layer2Id>(busEntryEndpointsIds);
            busEntryEndpointsIds.Clear();
            return result;
        }

        public override ConnectionType GetConnectionType()
        {
            return ConnectionType.eBus;
        }

        public override void Accept(ISchObjectVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
