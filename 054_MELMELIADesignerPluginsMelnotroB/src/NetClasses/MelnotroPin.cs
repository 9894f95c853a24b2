/*
 * Wraps a project net item that has a pin number and exposes its number, part designator and
 * electrical type. The constructor rejects items that are not pins. For example,
 * ComponentReference "R1" and Number "2" give the text "R1.2".
 */
using System;
using Melnotro.SDK;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.NetClasses
{
    class MelnotroPin : IDesignerPin
    {
        private readonly EDP.INetItem m_basePin;

        public MelnotroPin(EDP.INetItem pin)
        {
            if (pin.DM_PinNumber() == null)
            {
                throw new ArgumentException("Cannot create an MelnotroPin with an INetItem that is not a pin.");
            }

            m_basePin = pin;
        }

        public string Number => m_basePin.DM_PinNumber();

        /// <summary>
        /// Always throws, so callers must find a pin's net from the net side.
        /// </summary>
        public IDesignerNet Net => throw new NotSupportedException("Net not supported for MelnotroPin");

        public string ComponentReference => m_basePin.DM_PhysicalPartDesignator();

        public string ElectricalType => m_basePin.DM_ElectricalString();

        public override string ToString()
        {
            return ComponentReference + "." + Number;
        }
    }
}
