/*
 * Groups coupled runtime nets into one net and links each connected pin, and that pin's own net,
 * back to the group. Construction collects the distinct nets behind the pins and counts JTAG
 * driver pins whose grouped pin can output. Output visits the member nets one at a time in sorted
 * order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ProtoBuf;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    [ProtoContract(AsReferenceDefault = true)]
    public class RTCoupledNet : RTNetBase
    {
        [ProtoMember(1, AsReference = true)]
        private readonly List<RTNet> m_nets;

        public ReadOnlyCollection<RTNet> Nets => m_nets.AsReadOnly();

        /// <summary>
        /// Parameterless path for deserialization; the list is created here so the serializer has
        /// one to fill.
        /// </summary>
        private RTCoupledNet()
        {
            m_nets = new List<RTNet>();
        }

        public RTCoupledNet(NCCoupledNet ncNet, RTCircuit circuit)
            : base(ncNet)
        {
            // A set, so a net reached through several pins is listed only once.
            HashSet<RTNet> nets = new HashSet<RTNet>();
            PopulatePins(circuit, ncNet.AllConnectedPins);

            foreach (IActivePin pin in m_pins)
            {
                pin.CoupledNet = this;
                pin.Net.CoupledNet = this;
                nets.Add(pin.Net);

                // While populating the pins we also want to capture the information about grouped output pins which feed into this net
                if (pin.Component.IsJtagComponent)
                {
                    RTPin jtagPin = pin as RTPin;
                    if (jtagPin.Type == NCPinType.Driver && jtagPin.GroupedPin.IsOutputCapable)
                    {
                        ++GroupedOutputPinCount;
                    }
                }
            }

            m_nets = new List<RTNet>(nets);
        }

        public override void OutputNetInformation(INetOutputVisitor visitor, bool reduceTestFixtureData)
        {
            // Sorting with NetComparer keeps output order independent of the set order the list
            // was built from.
            foreach (RTNet net in Nets.OrderBy(n => n, NetComparer.Instance))
            {
                visitor.StartCoupledNet(net.DisplayName);

                net.OutputNetInformation(visitor, reduceTestFixtureData);

                visitor.EndCoupledNet();
            }
        }

        internal override IEnumerable<RTNet> GetBiasTerminationNets()
        {
            // Members with no reference termination are dropped.
            return Nets.Select(n => n.RefTerminatedTo).Where(n => (n != null));
        }

        public override RTNetLink RTNetLink => new RTNetLink(this);
    }
}
