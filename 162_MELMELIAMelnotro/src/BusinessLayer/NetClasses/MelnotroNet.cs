/*
 * Wraps a workspace net, capturing its name and physical net name once at construction. Pins and
 * schematic line handles are read lazily from the underlying net. The power and ground flags
 * combine name patterns with whether the net has power objects or pins of electrical type "Power".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace MELMELIA.Melnotro.BusinessLayer.NetClasses
{
    using EDP = RT_Workspace;
    internal class MelnotroNet
    {
        private readonly EDP.INet m_baseNet;
        private readonly string m_name;
        private readonly string m_physicalNet;

        public MelnotroNet(EDP.INet net)
        {
            m_name = net.DM_NetName();
            m_baseNet = net;
            m_physicalNet = GetPhysicalNetName();
        }

        public string Name { get { return m_name; } }

        public string PhysicalNet { get { return m_physicalNet; } }

        /// <summary>
        /// A new pin wrapper is created on each enumeration.
        /// </summary>
        public IEnumerable<MelnotroPin> Pins { get { for (int i = 0; i < m_baseNet.DM_PinCount(); ++i) yield return new MelnotroPin(m_baseNet.DM_Pins(i)); } }

        public IEnumerable<string> LineIds
        {
            get
            {
                for (int i = 0; i < m_baseNet.DM_LineCount(); i++)
                {
                    // These handles are the keys the colouring controller matches against
                    // schematic wires; lines without a handle are skipped.
                    var handle = m_baseNet.DM_Lines(i).DM_SchHandle();
                    if (handle != null)
                        yield return handle;
                }
            }
        }

        public bool IsPowerNet
        {
            get
            {
                // A net is power if it has power objects and a non-ground name, or has a Power pin
                // and a voltage-like name. For example, "+3V3" with a Power pin is power, while
                // "GND" with power objects is not, because the ground pattern rejects it.
                return ((m_baseNet.DM_PowerObjectCount() > 0) && !GroundNetRegex.IsMatch(Name))
                    || (Pins.Any(p => p.ElectricalType == "Power") && PowerNetRegex.IsMatch(Name));
            }
        }

        public bool IsGroundNet
        {
            get
            {
                return GroundNetRegex.IsMatch(Name)
                    && (Pins.Any(p => p.ElectricalType == "Power") || m_baseNet.DM_PowerObjectCount() > 0);
            }
        }

        /// <summary>
        /// Because whitespace in the pattern is ignored, the alternatives are gnd, ground, a
        /// leading 0v, and vss, matched case-insensitively anywhere in the name. The lookahead
        /// rejects a match when the rest of the name ends in "pg", so "VSS_PG" is not ground.
        /// </summary>
        private static readonly Regex GroundNetRegex = new Regex(@"(gnd | ground | ^0v | vss)(?!.*pg$)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
        /// <summary>
        /// Matches voltage-like names anywhere, such as 5V, 12V, 3.3V, 3_3V, 1V8, VDD, VCC, VBAT,
        /// VBATT and VREF, with the same "pg" exclusion as the ground pattern.
        /// </summary>
        private static readonly Regex PowerNetRegex  = new Regex(@"[+\\-]?([1-9][0-9]*v | [0-9]+[_\\.][0-9]+v | [0-9]+v[0-9]+ | VDD | VCC | VBATT? | VREF)(?!.*pg$)", RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Pins are searched first; the first item whose owning physical net has a name supplies
        /// the result.
        /// </summary>
        private string GetPhysicalNetName()
        {
            for (int i = 0; i < m_baseNet.DM_PinCount(); i++)
            {
                EDP.INetItem netItem = m_baseNet.DM_Pins(i);

                if (netItem.DM_OwnerNetPhysical() != null && netItem.DM_OwnerNetPhysical().DM_NetName() != null)
                    return netItem.DM_OwnerNetPhysical().DM_NetName();
            }

            // If no pin gives a name, all net items are searched the same way, and null is
            // returned if none has one.
            for (int i = 0; i < m_baseNet.DM_AllNetItemCount(); i++)
            {
                EDP.INetItem netItem = m_baseNet.DM_AllNetItems(i);

                if (netItem.DM_OwnerNetPhysical() != null && netItem.DM_OwnerNetPhysical().DM_NetName() != null)
                    return netItem.DM_OwnerNetPhysical().DM_NetName();
            }
            return null;
        }

        public override string ToString() { return Name; }
    }
}
