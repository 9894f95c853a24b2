/*
 * Adapts a project net to the plugin's net model. It works out the name of the physical net it
 * belongs to and decides whether the net is power or ground. Pins and schematic line handles are
 * read lazily from the underlying net on each enumeration.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.SDK;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.NetClasses
{
    class MelnotroNet : DesignerNetBase
    {
        private readonly EDP.INet m_baseNet;

        public MelnotroNet(EDP.INet net)
        {
            Name = net.DM_NetName();
            m_baseNet = net;
            // Worked out once at construction. EnumerateNets uses it as the key for grouping
            // logical nets.
            PhysicalNet = GetPhysicalNetName();
        }

        /// <summary>
        /// Pins are checked first, and then all net items. The first owning physical net that has a
        /// name wins, and the result is null if none has one.
        /// </summary>
        private string GetPhysicalNetName()
        {
            for (int i = 0; i < m_baseNet.DM_PinCount(); ++i)
            {
                EDP.INetItem pin = m_baseNet.DM_Pins(i);
                if (pin.DM_OwnerNetPhysical() != null && pin.DM_OwnerNetPhysical().DM_NetName() != null)
                {
                    return pin.DM_OwnerNetPhysical().DM_NetName();
                }
            }

            for (int i = 0; i < m_baseNet.DM_AllNetItemCount(); ++i)
            {
                EDP.INetItem item = m_baseNet.DM_AllNetItems(i);
                if (item.DM_OwnerNetPhysical() != null && item.DM_OwnerNetPhysical().DM_NetName() != null)
                {
                    return item.DM_OwnerNetPhysical().DM_NetName();
                }
            }

            return null;
        }

        public string PhysicalNet { get; }

        /// <summary>
        /// Power means the net has power objects and a name that is not a ground name, or it has a
        /// pin of type "Power" and a name the base class treats as a power name.
        /// </summary>
        public override bool IsPowerNet => (m_baseNet.DM_PowerObjectCount() > 0 && !IsGroundName()) || (Pins.OfType<MelnotroPin>().Any(p => p.ElectricalType == "Power") && IsPowerName());
        /// <summary>
        /// Ground needs a ground name plus either a pin of type "Power" or at least one power
        /// object.
        /// </summary>
        public override bool IsGroundNet => IsGroundName() && (Pins.OfType<MelnotroPin>().Any(p => p.ElectricalType == "Power") || m_baseNet.DM_PowerObjectCount() > 0);

        public override IEnumerable<IDesignerPin> Pins
        {
            get
            {
                for (int iPin = 0; iPin < m_baseNet.DM_PinCount(); ++iPin)
                {
                    yield return new MelnotroPin(m_baseNet.DM_Pins(iPin));
                }
            }
        }

        public override IEnumerable<string> LineIds
        {
            get
            {
                for (int iLine = 0; iLine < m_baseNet.DM_LineCount(); ++iLine)
                {
                    string id = m_baseNet.DM_Lines(iLine).DM_SchHandle();
                    // Lines that have no schematic handle are skipped.
                    if (id != null)
                    {
                        yield return id;
                    }
                }
            }
        }
    }
}
