// Stand-in for the XJLink JTAG controller: the board under test on its connector, a chain of
// boundary-scan devices whose pins sit on nets. It keeps every pin's driven state and resolves the
// nets from it, with opens and shorts that can be put on the board.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JtagController
{
    public enum TapState
    {
        TestLogicReset, RunTestIdle, SelectDr, CaptureDr, ShiftDr, Exit1Dr, PauseDr, Exit2Dr, UpdateDr,
        SelectIr, CaptureIr, ShiftIr, Exit1Ir, PauseIr, Exit2Ir, UpdateIr,
    }

    public sealed class SimulatedBoard
    {
        private readonly Dictionary<string, HashSet<string>> m_nets = new Dictionary<string, HashSet<string>>();
        private readonly Dictionary<string, bool> m_pulls = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> m_ties = new Dictionary<string, bool>();
        private readonly HashSet<string> m_openPins = new HashSet<string>();
        private readonly List<Tuple<string, string>> m_shorts = new List<Tuple<string, string>>();

        /// <summary>The boundary-scan devices, first the one TDI feeds, last the one driving TDO.</summary>
        public List<SimulatedDevice> Chain { get; } = new List<SimulatedDevice>();

        /// <summary>Connector pins of the board's JTAG port.</summary>
        public int TdiPin { get; set; } = 5;
        public int TdoPin { get; set; } = 13;
        public int TmsPin { get; set; } = 7;
        public int TckPin { get; set; } = 9;

        /// <summary>What a pin reads when nothing drives its net and no pull is fitted.</summary>
        public bool FloatValue { get; set; } = true;

        public TapState State { get; private set; } = TapState.TestLogicReset;

        public SimulatedDevice AddDevice(SimulatedDevice device)
        {
            Chain.Add(device);
            device.Reset();
            return device;
        }

        /// <summary>Puts pins ("device.pin") on a net.</summary>
        public void Connect(string net, params string[] pins)
        {
            if (!m_nets.TryGetValue(net, out var set))
                m_nets[net] = set = new HashSet<string>();
            set.UnionWith(pins);
        }

        public void Pull(string net, bool high) => m_pulls[net] = high;

        /// <summary>Ties a net to power (true) or ground (false).</summary>
        public void Tie(string net, bool high) => m_ties[net] = high;

        /// <summary>Fault: the pin no longer touches its net.</summary>
        public void OpenPin(string pin) => m_openPins.Add(pin);

        /// <summary>Fault: the two nets are joined; where their drivers disagree, low wins.</summary>
        public void Short(string netA, string netB) => m_shorts.Add(Tuple.Create(netA, netB));

        public void ClearFaults()
        {
            m_openPins.Clear();
            m_shorts.Clear();
        }

        internal bool Clock(bool tms, bool tdi)
        {
            bool tdo = true;
            if (State == TapState.ShiftDr || State == TapState.ShiftIr)
            {
                // Each device shifts towards TDO: the bit it shifts out feeds the next one.
                bool bit = tdi;
                foreach (var device in Chain)
                    bit = device.Shift(State == TapState.ShiftIr, bit);
                tdo = bit;
            }

            var next = NextState(State, tms);
            switch (next)
            {
                case TapState.TestLogicReset:
                    foreach (var device in Chain)
                        device.Reset();
                    break;
                case TapState.CaptureDr:
                    foreach (var device in Chain)
                        device.CaptureDr(this);
                    break;
                case TapState.CaptureIr:
                    foreach (var device in Chain)
                        device.CaptureIr();
                    break;
                case TapState.UpdateDr:
                    foreach (var device in Chain)
                        device.UpdateDr();
                    break;
                case TapState.UpdateIr:
                    foreach (var device in Chain)
                        device.UpdateIr();
                    break;
            }
            State = next;
            return tdo;
        }

        /// <summary>The value a device pin reads from its net.</summary>
        public bool ReadPin(SimulatedDevice device, string pin)
        {
            var name = device.Name + "." + pin;
            if (m_openPins.Contains(name))
                return FloatValue;
            var net = NetOf(name);
            if (net == null)
                return device.DrivenValue(pin) ?? FloatValue;
            return NetValue(net);
        }

        /// <summary>The nets joined to a net by shorts, the net included.</summary>
        private HashSet<string> ShortedGroup(string net)
        {
            var group = new HashSet<string> { net };
            bool grown = true;
            while (grown)
            {
                grown = false;
                foreach (var s in m_shorts)
                {
                    if (group.Contains(s.Item1) && group.Add(s.Item2)) grown = true;
                    if (group.Contains(s.Item2) && group.Add(s.Item1)) grown = true;
                }
            }
            return group;
        }

        private string NetOf(string pin) => m_nets.FirstOrDefault(n => n.Value.Contains(pin)).Key;

        public bool NetValue(string net)
        {
            var group = ShortedGroup(net);
            var ties = group.Where(m_ties.ContainsKey).Select(n => m_ties[n]).ToList();
            if (ties.Count > 0)
                return ties.All(v => v);

            var drivers = new List<bool>();
            foreach (var n in group)
            {
                foreach (var pin in m_nets[n].Where(p => !m_openPins.Contains(p)))
                {
                    int dot = pin.IndexOf('.');
                    var device = Chain.FirstOrDefault(d => d.Name == pin.Substring(0, dot));
                    var driven = device?.DrivenValue(pin.Substring(dot + 1));
                    if (driven.HasValue)
                        drivers.Add(driven.Value);
                }
            }
            if (drivers.Count > 0)
                return drivers.All(v => v);

            var pulls = group.Where(m_pulls.ContainsKey).Select(n => m_pulls[n]).ToList();
            if (pulls.Count > 0)
                return pulls.All(v => v);
            return FloatValue;
        }

        public static TapState NextState(TapState state, bool tms)
        {
            switch (state)
            {
                case TapState.TestLogicReset: return tms ? TapState.TestLogicReset : TapState.RunTestIdle;
                case TapState.RunTestIdle: return tms ? TapState.SelectDr : TapState.RunTestIdle;
                case TapState.SelectDr: return tms ? TapState.SelectIr : TapState.CaptureDr;
                case TapState.CaptureDr: return tms ? TapState.Exit1Dr : TapState.ShiftDr;
                case TapState.ShiftDr: return tms ? TapState.Exit1Dr : TapState.ShiftDr;
                case TapState.Exit1Dr: return tms ? TapState.UpdateDr : TapState.PauseDr;
                case TapState.PauseDr: return tms ? TapState.Exit2Dr : TapState.PauseDr;
                case TapState.Exit2Dr: return tms ? TapState.UpdateDr : TapState.ShiftDr;
                case TapState.UpdateDr: return tms ? TapState.SelectDr : TapState.RunTestIdle;
                case TapState.SelectIr: return tms ? TapState.TestLogicReset : TapState.CaptureIr;
                case TapState.CaptureIr: return tms ? TapState.Exit1Ir : TapState.ShiftIr;
                case TapState.ShiftIr: return tms ? TapState.Exit1Ir : TapState.ShiftIr;
                case TapState.Exit1Ir: return tms ? TapState.UpdateIr : TapState.PauseIr;
                case TapState.PauseIr: return tms ? TapState.Exit2Ir : TapState.PauseIr;
                case TapState.Exit2Ir: return tms ? TapState.UpdateIr : TapState.ShiftIr;
                default: return tms ? TapState.SelectDr : TapState.RunTestIdle;
            }
        }
    }
}
