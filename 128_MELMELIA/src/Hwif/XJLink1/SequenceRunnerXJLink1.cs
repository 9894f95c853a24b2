/*
 * Applies a sequence of pin-set steps to an XJLink1 by editing a snapshot of its current pin
 * states, then writing the snapshot back once.
 */
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;
using System.Collections.Generic;

namespace MELMELIA.Hwif.XJLink1
{
    internal class SequenceRunnerXJLink1 : SequenceRunner
    {
        private XJLink1Handle m_hwif;

        public SequenceRunnerXJLink1(XJLink1Handle hh)
            : base(hh)
        {
            m_hwif = hh;
        }

        public override void SetPins(IEnumerable<SetStep> steps)
        {
            // Holds a snapshot of 20 pins. Connector pin numbers start at 1, so pin 3 lands at
            // index 2.
            ConnectorPin[] pins = new ConnectorPin[20];
            m_hwif.GetCurrentPins(pins);
            foreach (SetStep step in steps)
            {
                if (step.Pin.Usage == PinUsage.PIO)
                {
                    PioPin pioPin = FindPioPinByName(m_hwif.PinMap, step.Pin.PioPinName);
                    SetPin(pins, (int)pioPin.Pin.PinNum - 1, step.Value);
                }
                else
                {
                    // A non-PIO step sets every pin mapped to that usage, and a JTAG usage also
                    // marks the JTAG pins as disabled.
                    foreach (uint p in m_hwif.PinMap.FindPinUsage(step.Pin.Usage))
                        SetPin(pins, (int)(p - 1), step.Value);
                    if (step.Pin.Usage.IsJtagPin())
                        m_hwif.MarkJtagPinsAsDisabled();
                }
            }
            // Every step is applied to the array first; the array is then stored and pushed to the
            // hardware in one ApplyPins call.
            m_hwif.SetCurrentPins(pins);
            m_hwif.ApplyPins(false);
        }
    }
}
