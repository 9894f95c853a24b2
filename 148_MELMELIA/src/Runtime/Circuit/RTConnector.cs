/*
 * Builds a runtime connector by turning each pin of a netclass connector into its runtime pin
 * through the circuit, then reports whether the connector joins two different boards.
 */
using System.Collections;
using System.Collections.Generic;
using MELMELIA.NetClasses;
using ProtoBuf;

namespace MELMELIA.Runtime.Circuit
{
    [ProtoContract(SkipConstructor = true, AsReferenceDefault = true)]
    public class RTConnector
    {
        public IList<IActivePin> Pins => m_pins.AsReadOnly();

        /// <summary>
        /// Compares only the first two pins' boards, so it needs at least two pins or the list
        /// indexer throws.
        /// </summary>
        public bool IsInterBoard => m_pins[0].Component.Board != m_pins[1].Component.Board;

        [ProtoMember(1, AsReference = true)] readonly List<IActivePin> m_pins = new List<IActivePin>(0);

        public RTConnector(NCConnector ncConnector, RTCircuit circuit)
        {
            foreach (NCPin ncPin in ncConnector.Pins)
            {
                m_pins.Add(circuit.GetRuntimePin(ncPin));
            }
        }
    }
}
