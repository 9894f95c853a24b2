using System;
using System.Linq;
using JtagController;
using MELMELIA.Common;
using MELMELIA.PinMap;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.Hwif.XJLink1
{
    /// <summary>
    /// A handle onto an original XJLink: TMS moves go out through <see cref="TapXJLink1"/> as
    /// packed TMS bytes, data is clocked bit by bit, the TCK comes from the PLL settings of
    /// <see cref="XJLink1TapFrequencyCollection"/>, and the 20 connector pins follow the pin map
    /// unless driven as PIO pins.
    /// </summary>
    public class XJLink1Handle : HardwareHandle, ITapIoProviderXJLink1
    {
        private enum PioMode { PinMap, High, Low, Input }

        private readonly SimulatedController m_controller;
        private readonly TapXJLink1 m_tap;
        private readonly XJLink1TapFrequencyCollection m_frequencies = new XJLink1TapFrequencyCollection();
        private readonly PioMode[] m_pio = new PioMode[PinMapping.PinCount];
        private ConnectorPin[] m_currentPins = new ConnectorPin[PinMapping.PinCount];

        internal XJLink1Handle(IXJLink link, SimulatedController controller, HardwareConfig config)
            : base(link, config)
        {
            m_controller = controller;
            m_controller.InUse = true;
            m_tap = new TapXJLink1(this);
            TckFrequency = config?.Frequency ?? Frequency.SafeTck;
        }

        private protected override Tap TapController => m_tap;

        private protected override bool ClockTck(bool tms, bool tdi) => m_controller.Clock(tms, tdi);

        /// <summary>A TMS byte carries up to five TMS bits in its low bits and the count less one in its top three.</summary>
        void ITapIoProviderXJLink1.SendByte(byte tmsByte)
        {
            int count = (tmsByte >> 5) + 1;
            for (int i = 0; i < count; i++)
                m_controller.Clock((tmsByte >> i & 1) != 0, false);
        }

        void ITapIoProvider.ClockChain(uint count)
        {
            for (uint i = 0; i < count; i++)
                m_controller.Clock(false, false);
        }

        /// <summary>The XJLink1 has one TCK: the nearest frequency its PLL can make.</summary>
        private protected override Frequency SetupFrequencyInternal(TdiTckDriver tck, Frequency freq)
        {
            m_frequencies.SetRequestedTckFrequency(TdiTckDriver.Primary, freq);
            var actual = m_frequencies.GetTckFrequency(TdiTckDriver.Primary);
            m_controller.TckHz = actual.ToHz();
            return actual;
        }

        private protected override void SwitchPowerInternal(bool powerOn)
        {
            m_controller.PowerOn = powerOn && (PinMap?.PowerPin1FromUSB ?? false);
        }

        private protected override void ApplyPinMap(PinMapping pinmap)
        {
            pinmap.Pins.CopyTo(m_currentPins, 0);
            for (int i = 0; i < m_pio.Length; i++)
                m_pio[i] = PioMode.PinMap;
            ConfigureJtagPins();
        }

        /// <summary>Only JTAG pins still doing their pin-map job reach the board.</summary>
        private void ConfigureJtagPins()
        {
            int Find(PinUsage usage)
            {
                for (int i = 0; i < m_currentPins.Length; i++)
                    if (m_currentPins[i].Usage == usage && m_pio[i] == PioMode.PinMap)
                        return i + 1;
                return 0;
            }
            m_controller.ConfigureJtagPins(Find(PinUsage.TDI), Find(PinUsage.TDO), Find(PinUsage.TMS), Find(PinUsage.TCK));
        }

        public override uint PioAccess(uint pinsSet, uint pinsUnset, uint pinsInput, uint pinsUnselect, bool read, bool verify)
        {
            uint levels = 0;
            for (int i = 0; i < m_pio.Length; i++)
            {
                uint bit = 1u << i;
                if ((pinsSet & bit) != 0) m_pio[i] = PioMode.High;
                if ((pinsUnset & bit) != 0) m_pio[i] = PioMode.Low;
                if ((pinsInput & bit) != 0) m_pio[i] = PioMode.Input;
                if ((pinsUnselect & bit) != 0) m_pio[i] = PioMode.PinMap;
                bool high = m_pio[i] == PioMode.High ||
                            (m_pio[i] == PioMode.PinMap && m_currentPins[i].Usage == PinUsage.VCC) ||
                            (m_pio[i] == PioMode.Input);
                if (high)
                    levels |= bit;
            }
            ConfigureJtagPins();
            return read ? levels : 0;
        }

        public override ISequenceRunner GetDefaultSequenceRunner() => new SequenceRunnerXJLink1(this);

        public override DriveValue[] GetPioState()
        {
            var state = new DriveValue[m_pio.Length];
            for (int i = 0; i < m_pio.Length; i++)
            {
                var mode = m_pio[i];
                if (mode == PioMode.PinMap)
                    mode = m_currentPins[i].Usage == PinUsage.VCC ? PioMode.High : m_currentPins[i].Usage == PinUsage.GND ? PioMode.Low : PioMode.PinMap;
                state[i] = mode == PioMode.High ? DriveValue.High : mode == PioMode.Low ? DriveValue.Low : mode == PioMode.Input ? DriveValue.Input : DriveValue.DontCare;
            }
            return state;
        }

        public override bool IsUnplugged => ControllerBus.Find(SerialNumber) != m_controller;

        internal void GetCurrentPins(ConnectorPin[] pins) => m_currentPins.CopyTo(pins, 0);

        internal void SetCurrentPins(ConnectorPin[] pins) => m_currentPins = (ConnectorPin[])pins.Clone();

        /// <summary>Drives the connector as the current pins say (VCC high, GND low).</summary>
        internal void ApplyPins(bool verify)
        {
            for (int i = 0; i < m_pio.Length; i++)
            {
                if (m_currentPins[i].Usage == PinUsage.VCC)
                    m_pio[i] = PioMode.High;
                else if (m_currentPins[i].Usage == PinUsage.GND)
                    m_pio[i] = PioMode.Low;
            }
            ConfigureJtagPins();
        }

        /// <summary>The JTAG pins were driven directly, so the TAP state is no longer known.</summary>
        internal void MarkJtagPinsAsDisabled() => TapState = JtagState.Null;

        public override void Take() => m_controller.InUse = true;

        public override void Release() => m_controller.InUse = false;

        protected override void Dispose(bool disposing)
        {
            m_controller.InUse = false;
            base.Dispose(disposing);
        }
    }
}
