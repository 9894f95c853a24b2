// Stand-in for the XJLink JTAG controller: a plain simulated controller. It holds no licence (its
// auth-code store is empty), clocks TMS/TDI into the board on its connector and returns TDO.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JtagController
{
    /// <summary>The controllers plugged into this machine.</summary>
    public static class ControllerBus
    {
        private static readonly List<SimulatedController> s_plugged = new List<SimulatedController>();

        public static IReadOnlyList<SimulatedController> Plugged
        {
            get { lock (s_plugged) return s_plugged.ToList(); }
        }

        public static void Plug(SimulatedController controller)
        {
            lock (s_plugged) s_plugged.Add(controller);
        }

        public static void Unplug(SimulatedController controller)
        {
            lock (s_plugged) s_plugged.Remove(controller);
        }

        public static SimulatedController Find(uint serialNumber)
        {
            lock (s_plugged) return s_plugged.FirstOrDefault(c => c.SerialNumber == serialNumber);
        }
    }

    /// <summary>
    /// A JTAG controller with a 20-pin connector. Four of the pins carry TDI, TDO, TMS and TCK as
    /// configured; a scan reaches the board only if they are the board's JTAG pins.
    /// </summary>
    public sealed class SimulatedController
    {
        public const int PinCount = 20;

        private int m_tdi, m_tdo, m_tms, m_tck;

        public SimulatedController(uint serialNumber, string name)
        {
            SerialNumber = serialNumber;
            Name = name;
        }

        public uint SerialNumber { get; }
        public string Name { get; set; }
        public string PcbSerialNumber { get; set; } = "";
        public string FirmwareVersion { get; set; } = "1.0";

        /// <summary>The auth codes in the controller's EEPROM: none, this controller holds no licence.</summary>
        public IReadOnlyList<byte[]> AuthCodes { get; } = new byte[0][];

        /// <summary>The board on the connector, or null when nothing is connected.</summary>
        public SimulatedBoard Board { get; set; }

        public uint TckHz { get; set; } = 1000000;
        public bool PowerOn { get; set; }
        public bool InUse { get; set; }

        /// <summary>Number of TCK cycles clocked so far.</summary>
        public long TckCount { get; private set; }

        /// <summary>Assigns the connector pins (1-20, 0 for none) that carry the JTAG signals.</summary>
        public void ConfigureJtagPins(int tdi, int tdo, int tms, int tck)
        {
            m_tdi = tdi;
            m_tdo = tdo;
            m_tms = tms;
            m_tck = tck;
        }

        private bool Connected =>
            Board != null && m_tdi == Board.TdiPin && m_tdo == Board.TdoPin && m_tms == Board.TmsPin && m_tck == Board.TckPin;

        /// <summary>One TCK cycle: TDO is sampled, then TMS and TDI are clocked in on the rising edge.</summary>
        public bool Clock(bool tms, bool tdi)
        {
            TckCount++;
            if (!Connected)
            {
                // Nothing drives the TDO pin: it floats high.
                return true;
            }
            return Board.Clock(tms, tdi);
        }
    }
}
