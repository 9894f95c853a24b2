/*
 * Collects truth table rows for a logic block before an RTTruthTable is built from it. Duplicates
 * are rejected through a hash set keyed by row contents, and the table refuses to grow once that
 * set holds more than the row limit. AvailableRows and ConstrainedNumRows are kept in step with
 * row removals and constraint-driven disabling, and the RTTruthTable constructor copies them.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Runtime.LogicDynamicCore;
using System;
using System.Linq;

namespace MELMELIA.Runtime.Circuit
{
    class TruthTableBuilder : TruthTable
    {
        /// <summary>
        /// The check runs before adding, so the set can reach 50001 rows; the next call then
        /// throws, even for a duplicate.
        /// </summary>
        const int MaxNumRTTruthTableRows = 50000;
        HashSet<TruthTableValue[]> m_rowHash;

        public TruthTableBuilder(string key)
            : base(key)
        {
            m_rowHash = new HashSet<TruthTableValue[]>(TruthTableRowEqualityComparer.Instance);
        }

        public override int AddTruthTableRow(TruthTableValue[] row)
        {
            if (m_rowHash.Count > MaxNumRTTruthTableRows)
            {
                throw new TruthTableTooLargeException();
            }

            // HashSet.Add returns false for a row equal under the comparer, which gives -1 without
            // adding.
            if (m_rowHash.Add(row))
            {
                return base.AddTruthTableRow(row);
            }

            return -1;
        }

        /// <summary>
        /// Unlike RTTruthTable, this checks each available row's pin value directly instead of a
        /// precomputed list; matching rows are recorded on c and disabled after the scan.
        /// </summary>
        public void ExtractConstrainedRows(RTLogicConstraint c)
        {
            var rowsToDisable = new List<int>();
            var index = c.Node.NodeIndex;
            for (int r = 0; r < NumRows; r++)
            {
                if (AvailableRows[r])
                {
                    if (c.ConflictsWith(this[r, index].Value))
                    {
                        c.AttachedRows.Add(r);
                        rowsToDisable.Add(r);
                    }
                }
            }

            for (int j = 0; j < rowsToDisable.Count; j++)
            {
                DisableTruthTableRow(rowsToDisable[j]);
            }
        }

        // Do not propagate this change to RTTruthTable.
        // RTTruthTableFactory is only used for creating RTLogicBlocks and there's no need for both
        // RTTruthTableFactory and RTLogicBlock to have their own view of what rows are available.
        // Offering a choice between the two makes the code harder to maintain and can allow inconsistent
        // state.
        internal void DisableTruthTableRow(int index)
        {
            AvailableRows[index] = false;
            ConstrainedNumRows--;
        }

        /// <summary>
        /// Removes rows from the highest index down, so each RemoveAt leaves the smaller indices
        /// still to be removed valid. Each hash entry is removed before the base class drops the
        /// rows, while GetRow still returns them.
        /// </summary>
        public override void RemoveTruthTableRows(IEnumerable<int> indices)
        {
            var indicesList = indices.ToList();
            indicesList.Sort(ReverseComparer<int>.Instance);
            foreach (var c in indicesList)
            {
                if (AvailableRows[c])
                {
                    ConstrainedNumRows--;
                }
                AvailableRows.RemoveAt(c);
                m_rowHash.Remove(GetRow(c));
            }
            base.RemoveTruthTableRows(indicesList);
        }

        public override void RemoveTruthTableRow(int index)
        {
            if (AvailableRows[index])
            {
                ConstrainedNumRows--;
            }
            AvailableRows.RemoveAt(index);
            m_rowHash.Remove(GetRow(index));
            base.RemoveTruthTableRow(index);
        }

        public int ConstrainedNumRows { get; internal set; }

        public List<bool> AvailableRows { get; internal set; }

        internal TTPinVal GetPinVal(int row, int col)
        {
            return this[row, col].Value;
        }

        [Serializable]
        internal class TruthTableTooLargeException : RTCircuitSetupException
        {
            public TruthTableTooLargeException()
                : base()
            {

            }
        }
    }
}
