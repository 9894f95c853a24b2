using System;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// The TAP controller of the chain as the XJLink drives it: it knows the state the TAPs are in
    /// and moves them with TMS sequences, which the XJLink-specific subclass sends.
    /// </summary>
    internal abstract class Tap
    {
        private readonly ITapIoProvider m_io;

        protected Tap(ITapIoProvider io)
        {
            m_io = io;
        }

        /// <summary>Null until a reset has put the TAPs in a known state.</summary>
        public JtagState State { get; set; } = JtagState.Null;

        /// <summary>Clocks TMS bits (low bit first) with TDI held.</summary>
        internal abstract void SendBits(uint bits, int bitCount);

        /// <summary>Five TMS ones reach Test-Logic-Reset from any state.</summary>
        public void Reset()
        {
            SendBits(0x1f, 5);
            State = JtagState.Reset;
        }

        /// <summary>Clocks TCK with TMS low, e.g. to stay in Run-Test/Idle.</summary>
        public void ClockChain(uint count) => m_io.ClockChain(count);

        /// <summary>Moves to a stable or shift state by the shortest TMS path.</summary>
        public void MoveTo(JtagState target)
        {
            if (State == JtagState.Null)
                Reset();
            uint bits = 0;
            int count = 0;
            var state = State;
            while (state != target)
            {
                bool tms = NextTms(state, target);
                if (tms)
                    bits |= 1u << count;
                count++;
                state = Next(state, tms);
                if (count > 16)
                    throw new InvalidOperationException($"No TMS path from {State} to {target}");
            }
            if (count > 0)
                SendBits(bits, count);
            State = target;
        }

        /// <summary>The TMS value that leads from a state towards the target.</summary>
        private static bool NextTms(JtagState from, JtagState to)
        {
            bool toDr = to >= JtagState.DrSelect && to <= JtagState.DrUpdate;
            bool toIr = to >= JtagState.IrSelect && to <= JtagState.IrUpdate;
            switch (from)
            {
                case JtagState.Reset: return to == JtagState.Reset;
                case JtagState.Idle: return to != JtagState.Idle;
                case JtagState.DrSelect: return !toDr;
                case JtagState.IrSelect: return !toIr;
                case JtagState.DrCapture:
                case JtagState.IrCapture: return !(to == JtagState.DrShift || to == JtagState.IrShift);
                case JtagState.DrShift:
                case JtagState.IrShift: return true;
                case JtagState.DrExit1:
                case JtagState.IrExit1: return !(to == JtagState.DrPause || to == JtagState.IrPause || to == JtagState.DrShift || to == JtagState.IrShift);
                case JtagState.DrPause:
                case JtagState.IrPause: return true;
                case JtagState.DrExit2:
                case JtagState.IrExit2: return !(to == JtagState.DrShift || to == JtagState.IrShift);
                default: return !(to == JtagState.Idle);
            }
        }

        public static JtagState Next(JtagState state, bool tms)
        {
            switch (state)
            {
                case JtagState.Reset: return tms ? JtagState.Reset : JtagState.Idle;
                case JtagState.Idle: return tms ? JtagState.DrSelect : JtagState.Idle;
                case JtagState.DrSelect: return tms ? JtagState.IrSelect : JtagState.DrCapture;
                case JtagState.DrCapture: return tms ? JtagState.DrExit1 : JtagState.DrShift;
                case JtagState.DrShift: return tms ? JtagState.DrExit1 : JtagState.DrShift;
                case JtagState.DrExit1: return tms ? JtagState.DrUpdate : JtagState.DrPause;
                case JtagState.DrPause: return tms ? JtagState.DrExit2 : JtagState.DrPause;
                case JtagState.DrExit2: return tms ? JtagState.DrUpdate : JtagState.DrShift;
                case JtagState.DrUpdate: return tms ? JtagState.DrSelect : JtagState.Idle;
                case JtagState.IrSelect: return tms ? JtagState.Reset : JtagState.IrCapture;
                case JtagState.IrCapture: return tms ? JtagState.IrExit1 : JtagState.IrShift;
                case JtagState.IrShift: return tms ? JtagState.IrExit1 : JtagState.IrShift;
                case JtagState.IrExit1: return tms ? JtagState.IrUpdate : JtagState.IrPause;
                case JtagState.IrPause: return tms ? JtagState.IrExit2 : JtagState.IrPause;
                case JtagState.IrExit2: return tms ? JtagState.IrUpdate : JtagState.IrShift;
                case JtagState.IrUpdate: return tms ? JtagState.DrSelect : JtagState.Idle;
                default: return JtagState.Null;
            }
        }
    }
}
