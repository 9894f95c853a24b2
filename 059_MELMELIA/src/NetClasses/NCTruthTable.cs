/*
 * Extends the base truth table with the analysis the net classes need. Rows are added either
 * directly or through a merge that widens matching rows with don't-care X values and then drops
 * the duplicates this creates. Validation looks for row pairs that agree on their shared active
 * inputs yet disagree on outputs. Column scans sort pins by how their cells are marked across
 * rows, and from these the enable and direction pins that govern output and in/out pins are
 * inferred, as maps from a control pin to the pins it controls. Tables can also be compared
 * regardless of pin and row order, cloned and printed as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Utilities;

namespace MELMELIA.NetClasses
{
    public class NCTruthTable : TruthTable, IHasKey, ICloneable, IEnumerable<string>
    {
        public NCTruthTable(string key)
            : base(key)
        {
        }

        public string Description { get; set; }
        public TTBuiltInGateType? BuiltInType { get; set; }

        /// <summary>
        /// Returns a new TruthTableValue built from the cell's Value, so the caller cannot alter
        /// the table through it; an empty cell gives null.
        /// </summary>
        public TruthTableValue GetCopyOfTruthTableElement(int row, int col)
        {
            if (m_table[row, col] != null)
            {
                return new TruthTableValue(m_table[row, col].Value);
            }
            else
            {
                return null;
            }
        }

        public TTPinVal GetTTValue(int row, int col)
        {
            return this[row, col].Value;
        }

        /// <summary>
        /// Calls handler with each column index and that row's cell, from left to right, and stops
        /// early as soon as handler returns false. It throws when the table has no storage or no
        /// rows, or when index is not below the row count.
        /// </summary>
        public void RunFuncOnRow(int index, Func<int, TruthTableValue, bool> handler)
        {
            if (m_table == null || NumRows == 0)
            {
                throw new ArgumentException("TruthTable is not initialised or is empty");
            }
            if (index >= m_numRows)
            {
                throw new IndexOutOfRangeException("row does not exist");
            }
            for (int i = NumPins, j = 0; j < i; j++)
            {
                if (!handler(j, m_table[index, j]))
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds a new array with one entry per row, taken from column index. It throws if the
        /// table has no storage or no pins.
        /// </summary>
        internal TruthTableValue[] GetColumn(int index)
        {
            if (m_table == null || NumPins == 0)
            {
                throw new ArgumentException("TruthTable is not initialised or has no pins");
            }
            var column = new TruthTableValue[NumRows];
            for (int i = 0; i < NumRows; i++)
            {
                column[i] = m_table[i, index];
            }
            return column;
        }

        /// <summary>
        /// With this Add and the IEnumerable&lt;string&gt; implementation, a table can be filled
        /// with pin names using collection-initializer syntax.
        /// </summary>
        public void Add(string name)
        {
            AddPin(name);
        }

        /// <summary>
        /// Merges a candidate row into the table rather than blindly appending it. Existing rows
        /// that differ from it only at input pins, where one side holds X and the other a definite
        /// value, count as matches. Example: the existing row A=Lo,B=One,Out=One and the new row
        /// A=Lo,B=X,Out=One match at B, so the existing B becomes X and -1 is returned. When no row
        /// matches, the row is appended and its new index is returned.
        /// </summary>
        internal int CheckAndAddTruthTableRow(TruthTableValue[] row) // output is final index of row
        {
            if (row.Length != NumPins)
            {
                throw new ArgumentException("Row is not of correct length for truth table");
            }
            // Becomes true only when no existing row matched, which is the only case where the
            // candidate is appended.
            bool rowUniqueAndNeededInTruthTable = false;

            int numRows = NumRows;
            int numPins = NumPins;

            // Each existing row starts as a match and is cleared at the first pin that rules it
            // out.
            var rowNeeded = new bool[numRows];
            for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
            {
                rowNeeded[rowIndex] = true;
            }

            for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
            {
                // inputTTRowHasX records a difference where the new row has X, and inputRowHasX
                // one where the existing row has X. A row whose differences run in both directions
                // is not a match. Example: existing A=X,B=One against new A=Lo,B=X sets
                // inputRowHasX at A and is then rejected at B.
                bool inputTTRowHasX = false;
                bool inputRowHasX = false;
                for (int pinIndex = 0; pinIndex < numPins; pinIndex++)
                {
                    TruthTableValue ttval = this[rowIndex, pinIndex];
                    TTPinVal ttValue = ttval.Value;
                    TTPinVal rowValue = row[pinIndex].Value;
                    if (ttValue != rowValue)
                    {
                        // Any difference at a cell that is not an input, such as an output value,
                        // rules the row out.
                        if ((ttValue != rowValue) && !ttval.IsInput)
                        {
                            rowNeeded[rowIndex] = false;
                            break;
                        }
                        // This one makes it necessary to add it into the truth table:
                        if (ttValue != rowValue
                            && ttValue != TTPinVal.X
                            && rowValue != TTPinVal.X)
                        {
                            rowNeeded[rowIndex] = false;
                            break;
                        }
                        if (ttValue == TTPinVal.X
                            && rowValue != TTPinVal.X)
                        {
                            if (inputTTRowHasX)
                            {
                                rowNeeded[rowIndex] = false;
                                break;
                            }
                            else
                            {
                                inputRowHasX = true;
                            }
                        }
                        else if (rowValue == TTPinVal.X
                            && ttValue != TTPinVal.X)
                        {
                            if (inputRowHasX)
                            {
                                rowNeeded[rowIndex] = false;
                                break;
                            }
                            else
                            {
                                inputTTRowHasX = true;
                            }
                        }
                    }
                }
            }

            var rowsNeeded = new List<int>();

            for (int i = 0; i < numRows; i++)
            {
                if (rowNeeded[i])
                {
                    rowsNeeded.Add(i);
                }
            }

            if (rowsNeeded.Count > 0)
            {
                // Copies every X of the candidate into each matched row, widening those rows so
                // they cover the candidate.
                foreach (int rowIndex in rowsNeeded)
                {
                    for (int pinIndex = 0; pinIndex < numPins; pinIndex++)
                    {
                        if (row[pinIndex].Value == TTPinVal.X)
                        {
                            this[rowIndex, pinIndex].Value = TTPinVal.X;
                        }
                    }
                }

                // After widening, matched rows can become identical. Each later copy is listed
                // once, keyed by row index, and the copies are removed together.
                var rowsToRemove = new SortedList<int, int>(ReverseComparer<int>.Instance);
                int count = 0;
                foreach (int rowIndex1 in rowsNeeded)
                {
                    count++;
                    // Skip(count) pairs each matched row only with those after it, so each pair is
                    // tested once and the earlier row of a pair is kept.
                    foreach (int rowIndex2 in rowsNeeded.Skip(count))
                    {
                        if ((rowIndex1 != rowIndex2) && RowsAreSame(rowIndex1, rowIndex2) && !rowsToRemove.ContainsKey(rowIndex2))
                        {
                            rowsToRemove.Add(rowIndex2, rowIndex2);
                        }
                    }
                }

                RemoveTruthTableRows(rowsToRemove.Values);
            }
            else
            {
                rowUniqueAndNeededInTruthTable = true;
            }

            // -1 tells the caller the row was absorbed into existing rows instead of added.
            int ret = -1;

            if (rowUniqueAndNeededInTruthTable)
            {
                ret = AddTruthTableRow(row);
            }

            return ret;
        }

        /// <summary>
        /// Compares only the Value of each cell; the input and output flags are ignored.
        /// </summary>
        private bool RowsAreSame(int index1, int index2)
        {
            for (int i = 0; i < NumPins; i++)
            {
                if (this[index1, i].Value != this[index2, i].Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Wraps each value in a new TruthTableValue and appends the row with no merging or
        /// duplicate check, unlike CheckAndAddTruthTableRow. Example: on a three-pin table,
        /// CreateTruthTableRow(TTPinVal.Lo, TTPinVal.Hi, TTPinVal.One) adds one row.
        /// </summary>
        public void CreateTruthTableRow(params TTPinVal[] values)
        {
            if (values.Length != NumPins)
            {
                throw new ArgumentOutOfRangeException("row is not the same width as the truth table");
            }
            var row = new TruthTableValue[NumPins];
            for (int i = 0; i < NumPins; i++)
            {
                row[i] = new TruthTableValue(values[i]);
            }
            AddTruthTableRow(row);
        }

        /// <summary>
        /// A table is valid when every pin is only ever an output, or at least one pin is only ever
        /// an input, and also no two rows clash. A table with no pins passes the first test
        /// vacuously. The clashing row indices reported through the out parameters are discarded
        /// here.
        /// </summary>
        public bool IsValid()
        {
            int? incompatibleRowA;
            int? incompatibleRowB;
            return
                (HasOnlyOutputPins() || HasAtLeastOneAlwaysInputPin())
                &&
                HasNoIncompatibleRowPairsWithCompatibleValuesAtCommonInputs(out incompatibleRowA, out incompatibleRowB);
        }

        /// <summary>
        /// Runs the same pairwise clash test as validation, but collects every row involved instead
        /// of stopping at the first pair. Each index is listed once, in the order it is first seen.
        /// Example: if rows 0 and 2 clash and rows 2 and 3 clash, the result is [0, 2, 3]. All rows
        /// are fetched once up front, not once per pair.
        /// </summary>
        public List<int> GetRowsMakingTruthTableInvalid()
        {
            var result = new List<int>();
            TruthTableValue[][] table = new TruthTableValue[NumRows][];
            for (int i = 0; i < NumRows; i++)
            {
                table[i] = GetRow(i);
            }
            for (int rowIndexA = 0; rowIndexA < NumRows; rowIndexA++)
            {
                TruthTableValue[] rowA = table[rowIndexA];
                for (int rowIndexB = rowIndexA + 1; rowIndexB < NumRows; rowIndexB++)
                {
                    TruthTableValue[] rowB = table[rowIndexB];
                    if (RowsHaveCompatibleValuesAtCommonInputs(rowA, rowB) && !RowsHaveIdenticalOutputs(rowA, rowB))
                    {
                        if (!result.Contains(rowIndexA))
                        {
                            result.Add(rowIndexA);
                        }
                        if (!result.Contains(rowIndexB))
                        {
                            result.Add(rowIndexB);
                        }
                    }
                }
            }
            return result;
        }

        private bool HasAtLeastOneAlwaysInputPin()
        {
            for (int i = 0; i < NumPins; i++)
            {
                if (PinIsAlwaysInput(i))
                {
                    return true;
                }
            }
            return false;
        }

        private bool PinIsAlwaysInput(int index)
        {
            // A pin for which both PinIsInput and PinIsOutput hold counts as neither always-input
            // nor always-output.
            return PinIsInput(index) && !PinIsOutput(index); // Must not be an I/O pin
        }

        private bool HasOnlyOutputPins()
        {
            for (int i = 0; i < NumPins; i++)
            {
                if (!PinIsAlwaysOutput(i))
                {
                    return false;
                }
            }
            return true;
        }

        private bool PinIsAlwaysOutput(int index)
        {
            return PinIsOutput(index) && !PinIsInput(index); // Must not be an I/O pin
        }

        /// <summary>
        /// Tests every pair of rows once, with B after A. The first clashing pair in that order is
        /// reported through the out parameters, which stay null when the table is consistent.
        /// </summary>
        private bool HasNoIncompatibleRowPairsWithCompatibleValuesAtCommonInputs(out int? incompatibleRowA, out int? incompatibleRowB)
        {
            incompatibleRowA = null;
            incompatibleRowB = null;
            for (int rowIndexA = 0; rowIndexA < NumRows; rowIndexA++)
            {
                TruthTableValue[] rowA = GetRow(rowIndexA);
                for (int rowIndexB = rowIndexA + 1; rowIndexB < NumRows; rowIndexB++)
                {
                    TruthTableValue[] rowB = GetRow(rowIndexB);
                    if (RowsHaveCompatibleValuesAtCommonInputs(rowA, rowB) && !RowsHaveIdenticalOutputs(rowA, rowB))
                    {
                        incompatibleRowA = rowIndexA;
                        incompatibleRowB = rowIndexB;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Compares only positions where both rows treat the pin as an active input; every other
        /// position is ignored. So two rows with no shared active input are always compatible.
        /// Example: A=Lo in both rows is compatible, but A=Lo against A=Hi is not.
        /// </summary>
        private static bool RowsHaveCompatibleValuesAtCommonInputs(TruthTableValue[] rowA, TruthTableValue[] rowB)
        {
            if (rowA.Length != rowB.Length)
            {
                throw new ArgumentException("truth table rows should have same length", "rowA, rowB");
            }
            int rowLength = rowA.Length;
            for (int t = 0; t < rowLength; t++)
            {
                TruthTableValue valueA = rowA[t];
                TruthTableValue valueB = rowB[t];
                if (valueA.IsActiveInput && valueB.IsActiveInput && valueA.Value != valueB.Value)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A position is compared when either row marks it as an output. So an in/out pin that is
        /// output in one row and input in the other must still hold the same value in both rows.
        /// Example: Out=One against Out=Zero, with compatible inputs, is the clash that makes a
        /// table invalid.
        /// </summary>
        private static bool RowsHaveIdenticalOutputs(TruthTableValue[] rowA, TruthTableValue[] rowB)
        {
            if (rowA.Length != rowB.Length)
            {
                throw new ArgumentException("truth table rows should have same length", "rowA, rowB");
            }
            int rowLength = rowA.Length;
            for (int t = 0; t < rowLength; t++)
            {
                if (rowA[t].IsOutput || rowB[t].IsOutput) // Doesn't count input only pins
                {
                    if (rowA[t].Value != rowB[t].Value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True when any row marks the pin as an active output. It returns false, instead of
        /// throwing, for a table with no storage or an index past the last pin.
        /// </summary>
        internal bool PinIsActiveOutput(int index)
        {
            if (m_table == null || index >= NumPins)
            {
                return false;
            }

            for (int i = NumRows, j = 0; j < i; j++)
            {
                if (this[j, index].IsActiveOutput)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when every row marks the pin as an active output. With storage allocated but
        /// no rows, the loop never runs and the result is true.
        /// </summary>
        internal bool PinIsAlwaysActiveAlwaysOutput(int index)
        {
            if (m_table == null || index >= NumPins)
            {
                return false;
            }

            for (int i = NumRows, j = 0; j < i; j++)
            {
                if (!this[j, index].IsActiveOutput)
                {
                    return false;
                }
            }
            return true;
        }

        // Is Pin Input/Output (used for range of rows 01 -> 0x, 10 -> x1), but not 0x -> 00 etc
        internal bool PinIsInAndActiveOut(int index)
        {
            bool pinIsInput = false;
            bool pinIsOutput = false;

            if (m_table == null || index >= NumPins)
            {
                return false;
            }

            int numRows = NumRows;
            for (int rowIndex = 0; rowIndex < NumRows; rowIndex++)
            {
                if (this[rowIndex, index].IsActiveOutput)
                {
                    pinIsOutput = true;
                }
                else if (this[rowIndex, index].IsInput)
                {
                    pinIsInput = true;
                }
            }
            return pinIsInput && pinIsOutput;
        }

        /// <summary>
        /// True when any row holds Hi_Z for the pin, that is, when some row leaves it undriven.
        /// </summary>
        public bool PinCanBeDisabled(int index)
        {
            if (m_table == null || index >= NumPins)
            {
                return false;
            }
            var col = GetColumn(index);
            var val = Array.Find(col, t => t.Value == TTPinVal.Hi_Z);
            return val != null;
        }

        /// <summary>
        /// Output levels are tested with One and Zero, and input levels with Hi and Lo, as in the
        /// next three methods.
        /// </summary>
        public bool PinCanOutputHigh(int index, out List<int> rowIndices)
        {
            return PinHasValue(index, TTPinVal.One, out rowIndices);
        }

        public bool PinCanOutputLow(int index, out List<int> rowIndices)
        {
            return PinHasValue(index, TTPinVal.Zero, out rowIndices);
        }

        public bool PinCanInputHigh(int index, out List<int> rowIndices)
        {
            return PinHasValue(index, TTPinVal.Hi, out rowIndices);
        }

        public bool PinCanInputLow(int index, out List<int> rowIndices)
        {
            return PinHasValue(index, TTPinVal.Lo, out rowIndices);
        }

        /// <summary>
        /// rowIndices is always a new list, even when the early false is returned, and it holds the
        /// matching rows in ascending order.
        /// </summary>
        private bool PinHasValue(int index, TTPinVal val, out List<int> rowIndices)
        {
            rowIndices = new List<int>();
            if (m_table == null || index >= NumPins)
            {
                return false;
            }
            TruthTableValue[] col = GetColumn(index);
            for (int i = 0; i < NumRows; i++)
            {
                if (col[i].Value == val)
                {
                    rowIndices.Add(i);
                }
            }
            return rowIndices.Count > 0;
        }

        /// <summary>
        /// For an in/out pin, rowsOfType1 are the rows where it drives and rowsOfType2 are the rows
        /// where it receives. A pin that is not an output is recorded as a direction pin when it
        /// holds one constant, non-X value across each set and the two constants differ. Example:
        /// in/out pin 2 drives in rows 0 and 1 and receives in rows 2 and 3; pin 0 reads
        /// Lo,Lo,Hi,Hi, so CtrlPins[0] gains 2.
        /// </summary>
        private void FindDirectionPins(int pinToConsider, List<int> rowsOfType1, List<int> rowsOfType2, SortedList<int, List<int>> CtrlPins)
        {
            for (int i = 0; i < NumPins; i++)
            {
                if (!PinIsOutput(i))
                {
                    TruthTableValue[] column = GetColumn(i);
                    TTPinVal firstVal;
                    // secondVal stays X unless the first set gave a usable constant, and an X in
                    // either value blocks recording.
                    TTPinVal secondVal = TTPinVal.X;
                    bool escapeNeeded;
                    firstVal = GetDirSense(rowsOfType1, column, out escapeNeeded);
                    if (!escapeNeeded && firstVal != TTPinVal.X)
                    {
                        secondVal = GetDirSense(rowsOfType2, column, out escapeNeeded);
                    }
                    if (!escapeNeeded && firstVal != TTPinVal.X && firstVal != secondVal && secondVal != TTPinVal.X)
                    {
                        // CtrlPins maps each control pin to every pin it controls, so a pin
                        // already present gets pinToConsider appended to its list.
                        if (!CtrlPins.ContainsKey(i))
                        {
                            var ctrledBy = new List<int>() { pinToConsider };
                            CtrlPins.Add(i, ctrledBy);
                        }
                        else
                        {
                            CtrlPins[i].Add(pinToConsider);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value shared by all listed rows in the column. escapeNeeded is set, and the
        /// returned value should then be ignored, when any row holds X or two rows disagree. An
        /// empty list gives X with escapeNeeded false, which callers treat as unusable.
        /// </summary>
        private static TTPinVal GetDirSense(List<int> rowsToConsider, TruthTableValue[] column, out bool escapeNeeded)
        {
            bool first = true;
            var dirVal = TTPinVal.X;
            escapeNeeded = false;
            foreach (var rowNumber in rowsToConsider)
            {
                if (column[rowNumber].Value == TTPinVal.X)
                {
                    escapeNeeded = true;
                    break;
                }
                if (first)
                {
                    dirVal = column[rowNumber].Value;
                    first = false;
                }
                else
                {
                    if (dirVal != column[rowNumber].Value)
                    {
                        escapeNeeded = true;
                        break;
                    }
                }
            }
            return dirVal;
        }

        /// <summary>
        /// For an output pin, enRows are the rows where it drives a value and disRows the rows
        /// where it is Hi_Z. A pin that is not an output becomes an enable candidate when it holds
        /// one constant value over enRows and a different one in disRows. The return is true when a
        /// recorded candidate also saw a disabled row at its enabled value or at a second disabled
        /// value. Such a row means disabling does not follow from that pin alone, and the caller
        /// then runs CheckEnablePins.
        /// </summary>
        private bool FindEnablePins(int pinToConsider, List<int> enRows, List<int> disRows, SortedList<int, List<int>> CtrlPins)
        {
            bool pinIsSuitableEnableingPin = false;
            for (int i = 0; i < NumPins; i++)
            {
                bool dirPinLogic = false;
                if (!PinIsOutput(i))
                {
                    bool firstVal = true;
                    bool escapeNeeded = false;
                    var firstSense = TTPinVal.X;
                    var secondSense = TTPinVal.X;
                    foreach (int enRow in enRows)
                    {
                        // Any X among the enabled rows rules the pin out at once.
                        if (this[enRow, i].Value == TTPinVal.X)
                        {
                            escapeNeeded = true;
                            break;
                        }
                        if (firstVal)
                        {
                            firstSense = this[enRow, i].Value;
                            if (firstSense != TTPinVal.X)
                            {
                                firstVal = false; // Only want to do this when we see first actual value , X doesn't count
                            }
                        }
                        else
                        {
                            if (firstSense != this[enRow, i].Value
                                    && this[enRow, i].Value != TTPinVal.X)
                            {
                                escapeNeeded = true;
                                break;
                            }
                        }
                    }
                    if (!escapeNeeded && firstSense != TTPinVal.X)
                    {
                        firstVal = true;
                        // The disabled value locks on the first disabled row that is neither X nor
                        // the enabled value. A row equal to the enabled value before that point
                        // sets dirPinLogic, and scanning continues.
                        foreach (int disRow in disRows)
                        {
                            if (firstVal)
                            {
                                secondSense = this[disRow, i].Value;
                                if (secondSense != TTPinVal.X && secondSense != firstSense)
                                {
                                    firstVal = false; // Only want to do this when we see first actual value , X doesn't count
                                }
                                else if (secondSense == firstSense)
                                {
                                    dirPinLogic = true;
                                }
                            }
                            else
                            {
                                // Example: the enabled rows read Lo, and the disabled rows read Hi
                                // then Lo. Hi locks, then Lo differs, so dirPinLogic is set and
                                // the pin is still recorded as Lo-enabled.
                                if (secondSense != this[disRow, i].Value
                                    && this[disRow, i].Value != TTPinVal.X)
                                {
                                    dirPinLogic = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Recording needs a clean enabled scan and a final disabled value that is
                    // definite and differs from the enabled one. If the last value seen in disRows
                    // equals the enabled value, the pin is not recorded.
                    if (!escapeNeeded && firstSense != TTPinVal.X && firstSense != secondSense && secondSense != TTPinVal.X)
                    {
                        // If we get to here, this is a suitable candidate for a pin that is enabling pin for pinToConsider.
                        if (!CtrlPins.ContainsKey(i))
                        {
                            var ctrledBy = new List<int>() { pinToConsider };
                            CtrlPins.Add(i, ctrledBy);
                        }
                        else
                        {
                            CtrlPins[i].Add(pinToConsider);
                        }
                        if (dirPinLogic)
                        {
                            pinIsSuitableEnableingPin = true;
                        }
                    }
                }
            }
            return pinIsSuitableEnableingPin;
        }

        /// <summary>
        /// Prunes the enable-pin map when several candidates may act together. With one candidate
        /// or none, the whole map is cleared. Otherwise, an output pin is dropped from every
        /// candidate's list when some row has all of its candidates at their enabling values while
        /// it is still Hi_Z. A candidate whose list becomes empty is removed.
        /// </summary>
        private void CheckEnablePins(SortedList<int, List<int>> CtrlPins)
        {
            // With at most one candidate there is nothing to combine, so no enable pins are
            // reported at all.
            if (CtrlPins.Count <= 1)
            {
                CtrlPins.Clear();
                return;
            }
            var pinsToRemove = new List<int>();
            var pinsToReMove = new List<int>();
            var pinLookup = new Dictionary<int, PinLookupData>();
            foreach (var key in CtrlPins.Keys)
            {
                foreach (var possEnPin in CtrlPins[key])
                {
                    var possEnPinArray = GetColumn(possEnPin);
                    var keyArray = GetColumn(key);

                    if (!pinLookup.ContainsKey(possEnPin))
                    {
                        var tmp = new PinLookupData();
                        pinLookup.Add(possEnPin, tmp);
                    }
                    pinLookup[possEnPin].OverallEnablePins.Add(key);

                    // The enabling value of candidate key is the value it holds in the first row
                    // where the output drives something other than Hi_Z. If the output never
                    // drives, this stays X.
                    TTPinVal enPresent = TTPinVal.X;
                    for (int rowCheck = 0; rowCheck < NumRows; rowCheck++)
                    {
                        if (possEnPinArray[rowCheck].IsOutput && possEnPinArray[rowCheck].Value != TTPinVal.Hi_Z)
                        {
                            enPresent = keyArray[rowCheck].Value;
                            break;
                        }
                    }
                    // Records, row by row, each candidate that sits at its enabling value while
                    // the output is still Hi_Z.
                    for (int rowIndex = 0; rowIndex < NumRows; rowIndex++)
                    {
                        if (keyArray[rowIndex].Value == enPresent && possEnPinArray[rowIndex].Value == TTPinVal.Hi_Z)
                        {
                            if (!pinLookup[possEnPin].RowEnablePins.ContainsKey(rowIndex))
                            {
                                var tmp = new HashSet<int>() { key };
                                pinLookup[possEnPin].RowEnablePins.Add(rowIndex, tmp);
                            }
                            else
                            {
                                pinLookup[possEnPin].RowEnablePins[rowIndex].Add(key);
                            }
                        }
                    }
                }
            }
            foreach (int pinKey in pinLookup.Keys)
            {
                PinLookupData pld = pinLookup[pinKey];
                foreach (int pldKey in pld.RowEnablePins.Keys)
                {
                    // Example: output pin 3 has candidates 0 and 1, both enabling at Lo. Row 5 has
                    // pins 0 and 1 at Lo and pin 3 at Hi_Z, so both candidates are listed for row
                    // 5, the count 2 equals the candidate count, and pin 3 is dropped.
                    if (pld.RowEnablePins[pldKey].Count == pld.OverallEnablePins.Count)
                    {
                        pinsToReMove.Add(pinKey);
                    }
                }
            }

            // An output pin can be listed more than once here; removing it again from a list that
            // no longer holds it has no effect.
            foreach (int pinNumberToRemove in pinsToReMove)
            {
                foreach (int pin in CtrlPins.Keys)
                {
                    CtrlPins[pin].Remove(pinNumberToRemove);
                    if (CtrlPins[pin].Count == 0)
                    {
                        pinsToRemove.Add(pin);
                    }
                }
            }

            // Keys are removed in a separate pass because changing a collection while enumerating
            // its Keys makes the enumerator throw.
            foreach (var pinToRemove in pinsToRemove)
            {
                CtrlPins.Remove(pinToRemove);
            }
        }

        /// <summary>
        /// Working data for each controlled output pin: RowEnablePins maps a row index to the
        /// candidates found at their enabling value in that row, and OverallEnablePins holds every
        /// candidate for that output.
        /// </summary>
        private class PinLookupData
        {
            public Dictionary<int, HashSet<int>> RowEnablePins = new Dictionary<int, HashSet<int>>();
            public HashSet<int> OverallEnablePins = new HashSet<int>();
        }

        /// <summary>
        /// These properties are lazy LINQ queries: each enumeration runs the pin test again over
        /// every index, in ascending order.
        /// </summary>
        public IEnumerable<int> OutputPinIndices
        {
            get { return Enumerable.Range(0, NumPins).Where(i => PinIsOutput(i)); }
        }

        internal IEnumerable<int> ActiveOutputPinIndices
        {
            get { return Enumerable.Range(0, NumPins).Where(i => PinIsActiveOutput(i)); }
        }

        internal IEnumerable<int> AlwaysActiveAlwaysOutputPinIndices
        {
            get { return Enumerable.Range(0, NumPins).Where(i => PinIsAlwaysActiveAlwaysOutput(i)); }
        }

        internal IEnumerable<int> InOutPinIndices
        {
            get { return Enumerable.Range(0, NumPins).Where(i => PinIsInAndActiveOut(i)); }
        }

        /// <summary>
        /// For each in/out pin, splits the rows into those where it drives and those where it
        /// receives, skipping Hi_Z cells and X inputs, then looks for direction pins. The result is
        /// keyed by control pin index in ascending order.
        /// </summary>
        internal SortedList<int, List<int>> GetDirectionPinIndices()
        {
            var CtrlPins = new SortedList<int, List<int>>();
            foreach (int i in InOutPinIndices)
            {
                TruthTableValue[] column = GetColumn(i);

                var rowsWithInputAsOutput = new List<int>();
                var rowsWithInputAsInput = new List<int>();
                for (int rowIndexOfColumn = 0; rowIndexOfColumn < NumRows; rowIndexOfColumn++)
                {
                    if (column[rowIndexOfColumn].Value != TTPinVal.Hi_Z)
                    {
                        if (column[rowIndexOfColumn].IsOutput)
                        {
                            rowsWithInputAsOutput.Add(rowIndexOfColumn);
                        }
                        else
                        {
                            if (column[rowIndexOfColumn].Value != TTPinVal.X)
                            {
                                rowsWithInputAsInput.Add(rowIndexOfColumn);
                            }
                        }
                    }
                }
                FindDirectionPins(i, rowsWithInputAsOutput, rowsWithInputAsInput, CtrlPins);
            }
            return CtrlPins;
        }

        /// <summary>
        /// For each output pin, splits the rows where its cell is an output into driving rows and
        /// Hi_Z rows, then collects enable candidates into one shared map. Rows where an in/out pin
        /// acts as input go into neither list. Pruning runs only when some candidate showed mixed
        /// disabled values.
        /// </summary>
        internal SortedList<int, List<int>> GetEnablePinIndices()
        {
            var CtrlPins = new SortedList<int, List<int>>();
            bool doCheckLogic = false;
            foreach (int i in OutputPinIndices)
            {
                TruthTableValue[] column = GetColumn(i);

                var outPinListEn = new List<int>();
                var outPinListDis = new List<int>();
                for (int rowIndexOfColumn = 0; rowIndexOfColumn < NumRows; rowIndexOfColumn++)
                {
                    if (column[rowIndexOfColumn].IsOutput)
                    {
                        if (column[rowIndexOfColumn].Value != TTPinVal.Hi_Z)
                        {
                            outPinListEn.Add(rowIndexOfColumn);
                        }
                        else
                        {
                            outPinListDis.Add(rowIndexOfColumn);
                        }
                    }
                }
                if (FindEnablePins(i, outPinListEn, outPinListDis, CtrlPins))
                {
                    doCheckLogic = true;
                }
            }
            if (doCheckLogic)
            {
                CheckEnablePins(CtrlPins);
            }
            // When the table has exactly one input pin and only one candidate was found, no enable
            // pins are reported.
            if (InputPinIndices.Count() == 1 && CtrlPins.Count == 1)
            {
                CtrlPins.Clear();
            }
            return CtrlPins;
        }

        /// <summary>
        /// Returns the rows that fit a wanted pattern, where X in wantedVals matches anything. A
        /// table X at a pin that wantedVals does not mark as output is narrowed to the wanted value
        /// in the returned copy. Example: table row Lo,X,One against wanted Lo,Hi,X gives
        /// Lo,Hi,One. Each returned row is a new array of new TruthTableValue objects built from
        /// the values.
        /// </summary>
        internal List<TruthTableValue[]> MatchTruthTableValues(TruthTableValue[] wantedVals)
        {
            if (wantedVals.Length != NumPins)
            {
                throw new ArgumentOutOfRangeException("wrong size array passed in - must match truth table size");
            }
            else
            {
                var rows = new List<TruthTableValue[]>();
                for (int i = 0; i < NumRows; i++)
                {
                    TruthTableValue[] rowValues = GetRow(i);
                    bool useRow = false;
                    for (int j = 0; j < NumPins; j++)
                    {
                        if (wantedVals[j].Value != TTPinVal.X && m_table[i, j].Value != wantedVals[j].Value)
                        {
                            // we could be dealing with a range row like DCBA 010x
                            if (m_table[i, j].Value == TTPinVal.X && !wantedVals[j].IsOutput)
                            {
                                rowValues[j] = new TruthTableValue(wantedVals[j].Value);
                            }
                            else
                            {
                                // useRow set to true marks this row as rejected.
                                useRow = true;
                                break;
                            }
                        }
                    }
                    if (!useRow)
                    {
                        var newVals = new TruthTableValue[NumPins];
                        for (int j = 0; j < NumPins; j++)
                        {
                            newVals[j] = new TruthTableValue(rowValues[j].Value);
                        }
                        rows.Add(newVals);
                    }
                }
                return rows;
            }
        }

        /// <summary>
        /// Writes the pin names, then each row's values, with ",\t" between fields and ";\n" after
        /// every line except the last. Example: pins A and B with one row give "A,\tB;\n" followed
        /// by that row's two values.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            bool firstEntry = true;
            foreach (var pin in m_pins)
            {
                if (!firstEntry)
                {
                    sb.Append(",\t");
                }
                sb.Append(pin);
                firstEntry = false;
            }
            sb.Append(";\n");

            for (int i = 0; i < NumRows; i++)
            {
                firstEntry = true;
                foreach (var tt in GetRow(i))
                {
                    if (!firstEntry)
                    {
                        sb.Append(",\t");
                    }
                    sb.Append(tt.Value);
                    firstEntry = false;
                }
                if (i < NumRows - 1)
                {
                    sb.Append(";\n");
                }
            }
            return sb.ToString();
        }

        public string TruthTableAsString
        {
            get { return ToString(); }
        }

        /// <summary>
        /// Compares contents regardless of pin order and row order. It copies compTT into a
        /// temporary table with this table's pin order, then removes one identical row from the
        /// copy for each row of this table. The tables are the same when nothing is left. Example:
        /// A,B rows (Lo,One),(Hi,Zero) and B,A rows (Zero,Hi),(One,Lo) match.
        /// </summary>
        public bool IsSameTruthTable(NCTruthTable compTT)
        {
            if (Pins.Count != compTT.Pins.Count)
            {
                return false;
            }
            if (NumRows != compTT.NumRows)
            {
                return false;
            }

            NCTruthTable tableToReOrder = new NCTruthTable("temp");

            // Add in the pins in the same order as the current truth table
            foreach (var pin in Pins)
            {
                if (compTT.Pins.Contains(pin))
                {
                    tableToReOrder.AddPin(pin);
                }
            }
            // If any pin of this table is missing from compTT, the copy has fewer pins and the
            // tables cannot match.
            if (tableToReOrder.Pins.Count != Pins.Count)
            {
                return false;
            }

            for (int i = 0; i < NumRows; i++)
            {
                // Adds empty rows sized to the pin count, which the column loop below fills.
                tableToReOrder.AddTruthTableRow(new TruthTableValue[Pins.Count]);
            }

            // Create a mirror of the truth table passed in, but with the pins in the right order
            for (int i = 0; i < Pins.Count; i++)
            {
                TruthTableValue[] valuesForColumn = compTT.GetColumn(compTT.Pins.IndexOf(m_pins[i]));
                int j = 0;
                foreach (TruthTableValue tt in valuesForColumn)
                {
                    tableToReOrder[j, i] = tt;
                    j++;
                }
            }

            // Remove the identical rows
            int numRows = NumRows;
            for (int i = 0; i < numRows; i++)
            {
                // Only the first identical row in the copy is removed, so duplicate rows must
                // appear equally often in both tables to match.
                int rowToRemove = -1;
                for (int j = 0; j < tableToReOrder.NumRows; j++)
                {
                    rowToRemove = j;
                    for (int k = 0; k < tableToReOrder.Pins.Count; k++)
                    {
                        if (this[i, k].Value != tableToReOrder[j, k].Value)
                        {
                            rowToRemove = -1;
                            break;
                        }
                    }
                    if (rowToRemove != -1)
                    {
                        break;
                    }
                }
                if (rowToRemove != -1)
                {
                    tableToReOrder.RemoveTruthTableRow(rowToRemove);
                }
            }

            return tableToReOrder.NumRows <= 0;
        }

        /// <summary>
        /// Row equality is decided by TruthTableRowEqualityComparer. A row of the wrong length
        /// gives false instead of throwing.
        /// </summary>
        internal bool ContainsEquivalentRow(TruthTableValue[] testRow)
        {
            int rowLength = NumPins;
            if (testRow.Length != rowLength)
            {
                return false;
            }

            int numRows = NumRows;
            for (int i = 0; i < numRows; i++)
            {
                TruthTableValue[] row = GetRow(i);
                if (TruthTableRowEqualityComparer.Instance.Equals(row, testRow))
                {
                    return true;
                }
            }
            return false;
        }
        #region ICloneable members
        /// <summary>
        /// Copies the key, description, built-in type and pin names, allocates a new
        /// two-dimensional array with the same row capacity, copies the used rows into it, and then
        /// sets the row count.
        /// </summary>
        public object Clone()
        {
            var newNCTT
                = new NCTruthTable(Key)
                {
                    Description = Description,
                    BuiltInType = BuiltInType
                };
            // Clone pins
            newNCTT.m_pins.AddRange(m_pins);
            // Clone table
            newNCTT.m_table = new TruthTableValue[RowCapacity, NumPins];
            newNCTT.CopyOldTableRowsIntoTable(0, NumRows - 1, m_table, 0);
            // NumRows
            newNCTT.m_numRows = m_numRows;

            return newNCTT;
        }

        /// <summary>
        /// Equal tables need the same rows in any order and also the same pin order. The hash code
        /// comes from Key alone.
        /// </summary>
        public override bool Equals(object obj)
        {
            NCTruthTable cloned = obj as NCTruthTable;
            if (cloned == null)
            {
                return false;
            }

            return IsSameTruthTable(cloned) && m_pins.SequenceEqual(cloned.m_pins);
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        /// <summary>
        /// Enumeration yields the pin names in the order of the pin list.
        /// </summary>
        IEnumerator<string> IEnumerable<string>.GetEnumerator()
        { return m_pins.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator()
        { return m_pins.GetEnumerator(); }
        #endregion
    }
}
