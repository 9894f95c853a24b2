/*
 * Keeps boundary scan cells in a list indexed by cell number, where unfilled slots stay null and
 * enumeration skips them. Add places each CellEntry at its Index. When that number is already
 * taken, the pair is allowed only if one of the two entries has the input function. The other
 * entry is then checked by CheckMergedCells and is the one kept, with the input cell linked
 * through MergedInputCell. Breaking the merge rules raises BsdlParseException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// One parsed boundary cell: its number, cell type name, port (a null port prints as * in
    /// ToString), function, safe value and optional input and disable details, plus links to
    /// related cells that are set after construction.
    /// </summary>
    internal class CellEntry
    {
        public int Index { get; set; }
        public string CellTypeName { get; }

        public NCCellType CellType;

        public PortRef Port { get; }

        public NCCellFunction Function { get; }   // The function assigned to this cell.

        public SafeValue SafeValue { get; set; }

        public InputSpec Input { get; set; }

        public DisableSpec Disable { get; set; } // The disable control cell and output value of this cell.

        public CellEntry CCell { get; set; }

        public CellEntry MergedInputCell { get; set; }  // The input cell merged with this cell, if any.
        public int ControlledCellCount { get; set; }

        public int LineNo { get; set; }

        public NCCell RealCell { get; set; }      // The ncCell corresponding to this entry.

        public CellEntry(string type, PortRef port, NCCellFunction cellFunction, SafeValue safeValue)
        {
            CellTypeName = type;
            this.Port = port;
            Function = cellFunction;
            SafeValue = safeValue;
        }


        public override string ToString()
        {
            var s = String.Format("{0} ({1}, {2}, {3}, {4}",
                Index, CellTypeName, Port?.ToString() ?? "*", Function, SafeValue.BsdlDescription());
            if (Disable.IsValid)
                return s + String.Format(", {0})", Disable);
            return s + ")";
        }
    }

    internal class CellTable : IEnumerable<CellEntry>
    {
        readonly List<CellEntry> m_table;

        public CellEntry this[int index]
        {
            get
            {
                // Reading past the end yields null instead of throwing, so Add can probe any cell
                // number; a negative index still reaches the list and throws.
                if (index >= m_table.Count) return null;
                return m_table[index];
            }
            set
            {
                // The entry's own Index must equal the slot it is stored in, keeping position and
                // cell number in step.
                if (value.Index != index)
                {
                    throw new ArgumentException(String.Format("Setting cell with index {0} to index {1}",
                        value.Index, index));
                }

                while (index >= m_table.Count) m_table.Add(null);
                
                // The loop above pads with nulls: setting cell 7 when Count is 3 adds slots 3
                // through 7, leaving slots 3 to 6 null.
                m_table[index] = value;
            }
        }

        public int Count => m_table.Count;

        /// <summary>
        /// Starts with one null slot, so an empty table has Count 1 and cell 0 can be set later.
        /// </summary>
        public CellTable() : this(1)
        {
            m_table.Add(null);
        }

        public CellTable(int size)
        {
            m_table = new List<CellEntry>(size);
        }

        public void Add(CellEntry entry)
        {
            if (entry == null) return;

            var existing = this[entry.Index];
            if (existing != null)
            {
                // If there are two cells with the same number, then one of them must be in
                // the NCCellFunction.input state, and the other must be either CNCFI.capture,
                // or CNCFI.controlr.
                CellEntry inputCell = null;
                CellEntry otherCell = null;

                // Example: existing cell 5 is controlr and the new entry 5 is input, so inputCell
                // is the new entry and otherCell is the stored one; if neither is input, inputCell
                // stays null.
                if (entry.Function == NCCellFunction.input)
                {
                    inputCell = entry;
                    otherCell = existing;
                }
                else if (existing.Function == NCCellFunction.input)
                {
                    inputCell = existing;
                    otherCell = entry;
                }

                if (inputCell == null)
                {
                    throw new BsdlParseException(String.Format("Duplicate cell {0} found.", entry.Index),
                        "1149.1-2001 B.8.14.4d");
                }

                try
                {
                    CheckMergedCells(inputCell, otherCell);
                }
                finally
                {
                    // Runs even when CheckMergedCells throws, so the pair is linked and stored
                    // before the exception reaches the caller.
                    otherCell.MergedInputCell = inputCell;
                    this[entry.Index] = otherCell; // Always store the control/capture cell.
                }
            }
            else
                this[entry.Index] = entry;
        }

        public IEnumerator<CellEntry> GetEnumerator()
        {
            // Null slots, including an unset slot 0, are skipped, so cells come out in ascending
            // index order.
            return m_table.Where(c => c != null).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The order of the checks decides which message is reported: function first, then cell
        /// type, then an existing merge, then safe values.
        /// </summary>
        static void CheckMergedCells(CellEntry inputCell, CellEntry otherCell)
        {
            if ((otherCell.Function != NCCellFunction.capture)
                && (otherCell.Function != NCCellFunction.controlr)
                && (otherCell.Function != NCCellFunction.output3)
                && (otherCell.Function != NCCellFunction.xoutput3))
            {
                throw new BsdlParseException(
                    String.Format("Invalid cell function {0} for merged cell {1}.",
                    otherCell.Function.DisplayString(), inputCell.Index),
                    "1149.1-2001 B.8.14.4d");
            }

            if (inputCell.CellTypeName != otherCell.CellTypeName)
            {
                throw new BsdlParseException("Merged cells must both have the same cell type.",
                    "1149.1-2001 B.8.14.4d");
            }

            // Input cell must only have one control/capture cell.
            if (otherCell.MergedInputCell != null)
            {
                throw new BsdlParseException("Only two cells may be merged together.",
                    "1149.1-2001 B.8.14.4d");
            }

            // zX acts as a wildcard here: safe values zero and zX pass, while zero and one fail.
            if ((inputCell.SafeValue != SafeValue.zX)
                && (otherCell.SafeValue != SafeValue.zX)
                && (inputCell.SafeValue != otherCell.SafeValue))
            {
                throw new BsdlParseException("Merged cells must have the same safe bit.",
                    "1149.1-2001 B.8.14.4d");
            }
        }
    }
}
