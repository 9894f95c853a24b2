/*
 * A pin that belongs to a BusEntry and also records the ids of buses attached to it, with
 * duplicates kept out. HasConnection can count those buses or ignore them, and this pin type
 * refuses empty connections.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Sch.Core.Design
{
    public class BusEntryEndpoint : PinBase
    {
        private List<Layer2Id> busesIds = new();

        public BusEntryEndpoint(Layer2Id id) : base(id)
        {
        }

        public BusEntryEndpoint(BusEntryEndpoint busEntryEndpoint) : base(busEntryEndpoint)
        {
            busesIds.AddRange(busEntryEndpoint.busesIds);
        }

        /// <summary>
        /// Turns any PinBase into an endpoint and seeds it with the given bus ids as they stand,
        /// without removing duplicates.
        /// </summary>
        internal BusEntryEndpoint(PinBase pin, IEnumerable<Layer2Id> busesIds) : base(pin)
        {
            this.busesIds.AddRange(busesIds);
        }

        public new BusEntry OwnerObject => base.OwnerObject as BusEntry;

        public IReadOnlyList<Layer2Id> GetBusesIds()
        {
            return busesIds;
        }

        public bool HasConnectedBuses()
        {
            return busesIds.Count > 0;
        }

        public void ConnectBus(Layer2Id busId)
        {
            if (!busesIds.Contains(busId))
            {
                busesIds.Add(busId);
            }
        }

        public bool DisconnectBus(Layer2Id busId)
        {
            return busesIds.Remove(busId);
        }

        /// <summary>
        /// When ignoreBuses is true, only the base pin connection counts. When it is false, any
        /// attached bus also makes the result true.
        /// </summary>
        public bool HasConnection(bool ignoreBuses)
        {
            return ignoreBuses ? HasConnection() : HasConnection() || HasConnectedBuses();
        }

        /// <summary>
        /// The old list is handed to the caller and replaced with an empty one.
        /// </summary>
        public List<Layer2Id> DisconnectBuses()
        {
            var result = busesIds;
            busesIds = new List<Layer2Id>();
            return result;
        }
        /// <summary>
        /// Returning false tells callers that an empty connection must not be attached to this
        /// endpoint.
        /// </summary>
        public override bool AllowToConnectEmptyConnection()
        {
            return false;
        }
    }
}
