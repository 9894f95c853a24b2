// Stand-in for the XJLink JTAG controller: one boundary-scan device on the simulated board, with
// its instruction register, bypass, IDCODE and boundary register, and the pins its cells drive.
using System;
using System.Collections.Generic;
using System.Linq;

namespace JtagController
{
    public enum CellKind
    {
        Input,
        /// <summary>Two-state output: always drives in EXTEST.</summary>
        Output2,
        /// <summary>Three-state output, enabled by its control cell.</summary>
        Output3,
        Control,
        /// <summary>Output enabled by its control cell, reading the pin as well.</summary>
        Bidir,
        Internal,
    }

    public sealed class BoundaryCell
    {
        public BoundaryCell(CellKind kind, string pin = null, int controlCell = -1, bool disableValue = false)
        {
            Kind = kind;
            Pin = pin;
            ControlCell = controlCell;
            DisableValue = disableValue;
        }

        public CellKind Kind { get; }
        public string Pin { get; }
        public int ControlCell { get; }
        public bool DisableValue { get; }
    }

    public sealed class SimulatedDevice
    {
        private SimulatedBoard m_board;
        private bool[] m_irShift, m_bsrShift, m_bsrUpdate;
        private uint m_irValue;
        private bool m_bypass;
        private uint m_idShift;

        public SimulatedDevice(string name, int irLength, uint idCode, IEnumerable<BoundaryCell> cells)
        {
            Name = name;
            IrLength = irLength;
            IdCode = idCode;
            Cells = cells.ToList();
            m_irShift = new bool[irLength];
            m_bsrShift = new bool[Cells.Count];
            m_bsrUpdate = new bool[Cells.Count];
        }

        public string Name { get; }
        public int IrLength { get; }
        public uint IdCode { get; }

        /// <summary>Cell 0 is next to TDO.</summary>
        public List<BoundaryCell> Cells { get; }

        /// <summary>Opcodes by instruction name; BYPASS is all ones whatever is set here.</summary>
        public Dictionary<string, uint> Opcodes { get; } = new Dictionary<string, uint>();

        public string Instruction
        {
            get
            {
                if (m_irValue == (1u << IrLength) - 1)
                    return "BYPASS";
                var op = Opcodes.FirstOrDefault(o => o.Value == m_irValue);
                return op.Key ?? "BYPASS";
            }
        }

        private bool Drives => Instruction == "EXTEST" || Instruction == "CLAMP" || Instruction == "EXTEST_PULSE" || Instruction == "EXTEST_TRAIN";

        internal void Reset()
        {
            m_irValue = Opcodes.TryGetValue("IDCODE", out var id) ? id : (1u << IrLength) - 1;
            Array.Clear(m_bsrUpdate, 0, m_bsrUpdate.Length);
        }

        /// <summary>The value this device drives on a pin, or null when its driver is off.</summary>
        public bool? DrivenValue(string pin)
        {
            if (!Drives)
                return null;
            for (int i = 0; i < Cells.Count; i++)
            {
                var cell = Cells[i];
                if (cell.Pin != pin)
                    continue;
                if (cell.Kind == CellKind.Output2)
                    return m_bsrUpdate[i];
                if ((cell.Kind == CellKind.Output3 || cell.Kind == CellKind.Bidir) &&
                    (cell.ControlCell < 0 || m_bsrUpdate[cell.ControlCell] != cell.DisableValue))
                    return m_bsrUpdate[i];
            }
            return null;
        }

        internal void CaptureIr()
        {
            for (int i = 0; i < IrLength; i++)
                m_irShift[i] = i == 0;
        }

        internal void UpdateIr()
        {
            uint value = 0;
            for (int i = 0; i < IrLength; i++)
                if (m_irShift[i])
                    value |= 1u << i;
            m_irValue = value;
        }

        internal void CaptureDr(SimulatedBoard board)
        {
            m_board = board;
            switch (Instruction)
            {
                case "IDCODE":
                    m_idShift = IdCode;
                    break;
                case "EXTEST":
                case "SAMPLE":
                case "PRELOAD":
                case "EXTEST_PULSE":
                case "EXTEST_TRAIN":
                    for (int i = 0; i < Cells.Count; i++)
                    {
                        var cell = Cells[i];
                        m_bsrShift[i] = cell.Kind == CellKind.Input || cell.Kind == CellKind.Bidir
                            ? board.ReadPin(this, cell.Pin)
                            : m_bsrUpdate[i];
                    }
                    break;
                default:
                    m_bypass = false;
                    break;
            }
        }

        internal void UpdateDr()
        {
            switch (Instruction)
            {
                case "EXTEST":
                case "SAMPLE":
                case "PRELOAD":
                case "EXTEST_PULSE":
                case "EXTEST_TRAIN":
                    Array.Copy(m_bsrShift, m_bsrUpdate, m_bsrShift.Length);
                    break;
            }
        }

        /// <summary>Shifts one bit in from the TDI side; returns the bit leaving on the TDO side.</summary>
        internal bool Shift(bool ir, bool tdi)
        {
            if (ir)
                return ShiftArray(m_irShift, tdi);

            switch (Instruction)
            {
                case "IDCODE":
                    bool outId = (m_idShift & 1) != 0;
                    m_idShift = (m_idShift >> 1) | (tdi ? 0x80000000u : 0);
                    return outId;
                case "EXTEST":
                case "SAMPLE":
                case "PRELOAD":
                case "EXTEST_PULSE":
                case "EXTEST_TRAIN":
                    return ShiftArray(m_bsrShift, tdi);
                default:
                    bool outBypass = m_bypass;
                    m_bypass = tdi;
                    return outBypass;
            }
        }

        private static bool ShiftArray(bool[] register, bool tdi)
        {
            if (register.Length == 0)
                return tdi;
            bool out0 = register[0];
            Array.Copy(register, 1, register, 0, register.Length - 1);
            register[register.Length - 1] = tdi;
            return out0;
        }
    }
}
