/*
 * Models a runtime bus over pins of one component whose user-facing texts describe it by pin
 * numbers and the device display name rather than by a bus name. Each text override formats pins
 * from the base class's pin list or its per-bit lookups, and the pin-first and bit-first forms
 * collapse into the same per-pin text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;
using Trace = System.Diagnostics.Trace;

namespace MELMELIA.XJEase.Runtime
{
    internal class DefaultOverrideRuntimeBus : RuntimeBus
    {
        public DefaultOverrideRuntimeBus(
            string name,
            RTCircuit circuit,
            RTComponent component,
            params BusPinRef[] pins)
            : base(name, circuit, component, false, pins)
        {
        }

        public override string ToString()
        {
            return GetDisplayText();
        }

        internal override string GetDisplayText()
        {
            // The plural follows the pin count, e.g. pins 3 and 7 on U1 give "pins 3, 7 on device
            // U1".
            return "pin" + (m_pins.Count > 1 ? "s" : "") + " "
                   + Enumerable.Select(m_pins,
                                       p =>
                                       {
                                           return p.PinNum;
                                       })
                               .StringJoin(", ")
                   + " on device " + Component.DisplayName;
        }

        internal override string GetDisplayTextPinFirst(int bitIndex)
        {
            return GetPinDisplayText(bitIndex);
        }

        internal override string GetDisplayTextBitFirst(int bitIndex)
        {
            return GetPinDisplayText(bitIndex);
        }

        internal override string GetDebugDisplayText(RTCircuit circuit, int bitIndex)
        {
            return GetDebugPinDisplayName(circuit, bitIndex);
        }

        internal override string GetDisplayTextBitAndPinList(ICollection<int> busBits)
        {
            // The plural here follows the number of selected bits, not the bus width.
            return "pin" + (busBits.Count > 1 ? "s" : "") + " '" + this.GetPinList(busBits) + "' on device " + Component.DisplayName;
        }

        internal override string GetDisplayTextBitPinAndNetList(ICollection<int> busBits)
        {
            var output = new StringBuilder();
            foreach (var bit in busBits)
            {
                // The separator goes only between entries; an empty bit collection still yields "
                // on device" followed by the device name.
                if (output.Length > 0)
                {
                    output.Append(", ");
                }

                output.Append("pin '" + GetBusPinNum(bit) + "' on net '" + GetBusNetName(bit) + "'");
            }

            output.Append(" on device " + Component.DisplayName);

            return output.ToString();
        }

        internal override string GetConstraintText(int bit)
        {
            // Unlike the other texts, this uses the pin's display name, indexed directly by bit.
            return "Pin " + m_pins[bit].DisplayName;
        }

        private string GetPinDisplayText(int bit)
        {
            var pinNum = GetBusPinNum(bit);
            return "pin " + pinNum + " on device " + Component.DisplayName;
        }
    }
}
