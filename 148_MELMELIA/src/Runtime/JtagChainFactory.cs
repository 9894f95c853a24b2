/*
 * Builds a JtagChain for the given components. It wraps the circuit in a new RTCircuit, connects
 * that RTCircuit to the hardware handle, and then maps each component to its RTComponent in that
 * same RTCircuit before constructing the chain with the optional profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime
{
    public static class JtagChainFactory
    {
        public static JtagChain Create(NCCircuit circuit, HardwareHandle hwif, IEnumerable<NCComponent> components, String profile = null)
        {
            RTCircuit rtCircuit = new RTCircuit(circuit);
            rtCircuit.SetupExternalHardware(hwif);

            IList<RTComponent> jtagComponents = components.Select(c => rtCircuit.NCComponentToRTComponent(c)).ToList();
            return new JtagChain(rtCircuit, jtagComponents, hwif, profile, null);
        }
    }
}
