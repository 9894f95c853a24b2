using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Runtime.Circuit
{
    // this is used only to generate the runtime truth tables. Can be updated locally
    // (i.e. in runtime block), so doesn't have to be serialized after the circuit is loaded
    // (because it can be regenerated)
    class RTTruthTableFactory
    {
        readonly TruthTableBuilder m_ttBuilder;

        internal TruthTableBuilder Table { get { return m_ttBuilder; } }

        public RTTruthTableFactory(NCLogicBlock block)
        {
            // create a builder and copy all the data
            m_ttBuilder = new TruthTableBuilder(block.TruthTableKey);
            foreach (var node in block.Nodes)
            {
                m_ttBuilder.AddPin(node.DisplayName);
            }

            for (int rowNo = 0; rowNo < block.NumTruthTableRows; rowNo++)
            {
                ExpandAndAddTruthTableRow(block, rowNo);
            }

            // Every expanded row starts available. The available count equals the number of unique
            // rows actually added, since duplicates are skipped.
            m_ttBuilder.AvailableRows = Enumerable.Repeat(true, m_ttBuilder.NumRows).ToList();
            m_ttBuilder.ConstrainedNumRows = m_ttBuilder.NumRows;
        }

        private void ExpandAndAddTruthTableRow(NCLogicBlock block, int rowNo)
        {
            var rawRow = block.CopyTruthTableRow(rowNo);
            var rowsToAdd = new List<TruthTableValue[]>();

            bool hasX = false;
            foreach (TruthTableValue t in rawRow)
            {
                // Despite its name, hasX records whether the row has a UZ or DZ value. X values
                // themselves are expanded only when this flag is set.
                if (t.Value == TTPinVal.UZ || t.Value == TTPinVal.DZ)
                {
                    hasX = true;
                    break;
                }
            }


            // now check to see if this row would be 'dominated' by other rows
            for (int i = 0; i < rawRow.Length; i++)
            {
                var first = rawRow[i];
                if (first.IsInput)
                {
                    var firstNode = block.Nodes[i];
                    foreach (var secnode in block.Nodes)
                    {
                        var secindex = block.GetNodeIndex(secnode);
                        if (secindex == i) continue;
                        var second = rawRow[secindex];
                        // check that this node is on a logicnet that is connected to this node.
                        if (firstNode.LogicBlockRelevantNet.SuperNet == secnode.LogicBlockRelevantNet.SuperNet)
                        {
                            if (first.Value == TTPinVal.X)
                            {
                                if (second.Value != TTPinVal.U && second.Value != TTPinVal.D)
                                {
                                    continue;
                                }
                                else
                                {
                                    // This writes into rawRow, so later pins in the scan and the
                                    // expansion below see the resolved value.
                                    first.Value = second.Value;
                                }
                            }
                            // If the second node is an input pin, then we should check for conflicts
                            else if (second.IsInput)
                            {
                                if (first.Value.ConflictsValueWith(second))
                                {
                                    // this row is 'dominated' by another row, so don't add it to our data structure
                                    return;
                                }
                            }
                        }
                    }
                }
            }

            // the row can be expanded. Copy the initial row and replace the x values.
            // if any x values are found in the copy, then copy and modify again.
            if (hasX)
            {
                var expandedRows = new List<TruthTableValue[]>();
                expandedRows.Add(rawRow);
                // set all x's to 0
                for (int i = 0; i < rawRow.Length; i++)
                {
                    bool expanded = true;
                    while (expanded)
                    {
                        expanded = false;
                        foreach (var process in expandedRows)
                        {
                            var v = process[i];
                            if (v.Value == TTPinVal.X)
                            {
                                process[i].Value = TTPinVal.D;
                                // create a new one
                                var newRow = new TruthTableValue[process.Length];
                                // Cells are cloned one by one so the new row does not share
                                // TruthTableValue objects with the row it came from.
                                for (int j = 0; j < process.Length; j++)
                                {
                                    TruthTableValue cloneValue = new TruthTableValue(process[j].Value);
                                    newRow[j] = cloneValue;
                                }
                                newRow[i].Value = TTPinVal.U;
                                expandedRows.Add(newRow);
                                expanded = true;
                                break;
                            }
                        }
                    }
                }
                // now set the rows

                foreach (var val in expandedRows)
                {
                    rowsToAdd.Add(val);
                }
            }
            else
            {
                // just add the row
                rowsToAdd.Add(rawRow);

            }
            try
            {
                foreach (var row in rowsToAdd)
                {
                    m_ttBuilder.AddTruthTableRow(row);
                }
            }
            catch (TruthTableBuilder.TruthTableTooLargeException)
            {
                throw new RTCircuitSetupException("Runtime truthtable for block " + block.NodesListAsString + " cannot be generated.\n The expanded truthtable has too many rows.");
            }
        }

        internal int NumPins { get { return m_ttBuilder.NumPins; } }

        internal void ExtractConstrainedRows(RTLogicConstraint c)
        {
            m_ttBuilder.ExtractConstrainedRows(c);
        }

        internal int ConstrainedNumRows { get { return m_ttBuilder.ConstrainedNumRows; } }

        public RTTruthTable BuildRTTruthTable(RTLogicBlock block)
        {
            return new RTTruthTable(block, m_ttBuilder);
        }
    }
}
