/*
 * Applies the 1149.6 (AC-coupled pin) rules to the parsed data. For each port named in the AIO pin
 * behaviour lists, Validate marks the port as an AC cell, sets its time constants, its AC/DC
 * select cell and its chosen test receiver input cell, and reports conflicts. It then checks or
 * picks an input cell for every AC pin and warns when the EXTEST_PULSE or EXTEST_TRAIN
 * instructions are missing. The steps share state: the cell table of boundary register 0, whether
 * any port has an AC output cell, and a running count of AC pins. That is why ValidatePorts must
 * run before ValidateInputCells and ValidateInstructions.
 */
namespace MELMELIA.Bsdl.Validation
{
    using System.Collections.Generic;
    using System.Linq;
    using Parser;
    using MELMELIA.NetClasses;

    internal class Dot6Validator : ValidationStep
    {
        /// <summary>
        /// Cells of boundary register 0, indexed by cell number; a null entry is treated as a cell
        /// that does not exist.
        /// </summary>
        private CellTable m_cells;
        private bool m_havePinsOfAcType;
        /// <summary>
        /// Incremented once for every port that an AIO item marks as AC, including repeats;
        /// ValidateExtestInstruction reads it.
        /// </summary>
        private int m_acPinCount;

        public Dot6Validator(State state) : base(state) {}

        public override void Validate()
        {
            m_cells = Data.BoundaryRegister[0].Cells;
            m_havePinsOfAcType = Data.Ports.Any(p => p.HasAcOutputCell());

            if (Data.Dot6 && Data.Dot6PinInfoList != null)
            {
                ValidatePorts();
            }

            // Runs even when the 1149.6 flag is off, but it only acts on ports already marked
            // IsACCell.
            ValidateInputCells();

            if (Data.Dot6)
            {
                ValidateInstructions();
            }
        }

        private void ValidatePorts()
        {
            foreach (var portList in Data.Dot6PinInfoList)
            {
                foreach (var item in portList.Ports)
                {
                    ValidatePortItem(portList, item);
                }
            }
        }

        private void ValidatePortItem(Dot6PortList portList, Dot6PortItem item)
        {
            // The exact id is tried first; only a plain, unsubscripted name that is not a single
            // port falls back to a whole vector.
            var port = Data.Ports[item.Port.Id];

            void PortNotFoundError()
            {
                if (Strict)
                {
                    Errors.AddError(item.LineNo, $"Port {item.Port.Id} not found.", "1149.6-2003 7.5.4.2d");
                }
            }

            if (port != null)
            {
                ValidateSinglePort(portList, item, port);
            }
            else if (item.Port.Id is SubscriptedPortId)
            {
                PortNotFoundError();
            }
            else if (Data.Ports.GetPortByName(item.Port.Id.Name) is PortVector vector)
            {
                ValidatePortVector(portList, item, port, vector);
            }
            else
            {
                PortNotFoundError();
            }
        }

        private void ValidateSinglePort(Dot6PortList portList, Dot6PortItem item, Port port)
        {
            // A scalar port can take only one receiver cell; only index 0 is used later, so any
            // extra cells are ignored after this warning.
            if (item.TestReceiverCellNos.Count > 1)
            {
                Errors.AddWarning(item.LineNo,
                    $"Port {item.Port.Id.Name} has multiple input cells defined but it is not a vector port.",
                    "1149.6-2003 7.5.4.2q");
            }

            SetPortDot6Properties(port, portList, item, 0);
        }

        private void ValidatePortVector(Dot6PortList portList, Dot6PortItem item, Port port, PortVector vector)
        {
            var range = vector.Range;

            // The count check applies only when receiver cells are listed; with none, every vector
            // element is still marked AC.
            if (item.TestReceiverCellNos.Count > 0 && item.TestReceiverCellNos.Count != vector.Count)
            {
                Errors.AddError(item.LineNo,
                    $"Port vector {item.Port.Id.Name} has a mismatch between the number of ports and the number of input cells defined",
                    "1149.6-2003 7.5.4.2r");
            }

            // Elements are visited from the low end of the range, so element index i pairs with
            // receiver cell i. For example, range 4..7 with cells [10, 11, 12, 13] gives port 6
            // cell 12. Elements missing from the port list are skipped without a message.
            for (var index = 0; index < vector.Count; index++)
            {
                var id = new SubscriptedPortId(vector.Name, range.From + index);
                port = Data.Ports[id];

                if (port != null)
                {
                    SetPortDot6Properties(port, portList, item, index);
                }
            }
        }

        private void SetPortDot6Properties(Port port, Dot6PortList portList, Dot6PortItem item, int portIndex)
        {
            if (Strict)
            {
                // Without strict mode, scan, compliance, linkage and grouped ports may still be
                // marked AC.
                AssertPortIsNotAnotherType(item, port);
            }

            // This must run before IsACCell is set: the flag set by an earlier item is what shows
            // a repeat. Setting it first would make every port warn.
            AssertPortOnlyAppearsOnce(item, port);

            port.IsACCell = true;
            m_acPinCount++;

            AssignACSelectCell(port, portList, item);

            if (Strict)
            {
                ValidateTimeConstants(port, portList, item);
            }

            // A missing constant is stored as 0, the same value as an explicit zero, so any check
            // that depends on the difference must use portList.Properties, as
            // ValidateTimeConstants does.
            port.LPtime = portList.Properties.LPConstant ?? default;
            port.HPtime = portList.Properties.HPConstant ?? default;
            port.OnChip = portList.Properties.OnChip;
            AssignSelectedACInputCell(port, item, portIndex);
        }

        private void AssertPortIsNotAnotherType(Dot6PortItem item, Port port)
        {
            // The scan-port test stands alone, while the tests below are chained, so one port can
            // get the scan error plus at most one more.
            if ((port.Usage & PortUsage.ScanPort) != 0)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} is a scan port", "1149.6-2003 7.5.4.2e");
            }

            // The Compliance bit is only present if ComplianceValidator has already run on this
            // data.
            if ((port.Usage & PortUsage.Compliance) != 0)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} is a compliance port", "1149.6-2003 7.5.4.2e");
            }
            else if (port.Spec.Type.IsLinkage())
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} is a linkage port", "1149.6-2003 7.5.4.2e");
            }
            else if (port.IsGroupedMinus)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} is a grouped port and cannot appear in the AIO_Pin_Behaviour attribute",
                    "1149.6-2003 7.5.4.2j");
            }
        }

        private void AssertPortOnlyAppearsOnce(Dot6PortItem item, Port port)
        {
            // IsACCell is still the value left by any earlier item here, because
            // SetPortDot6Properties sets it only after this call.
            if (port.IsACCell)
            {
                Errors.AddWarning(item.LineNo, $"Port {port.Id} appears in the AIO_Pin_Behaviour attribute more than once",
                    "1149.6-2003 7.5.4.2f");
            }
        }

        private void ValidateTimeConstants(Port port, Dot6PortList portList, Dot6PortItem item)
        {
            var lpTime = portList.Properties.LPConstant;
            var hpTime = portList.Properties.HPConstant;

            // A zero constant is an error. A missing one is not, since the null value fails the
            // equality test.
            if (lpTime == 0)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} has an LP time constant of zero",
                    "1149.6-2003 7.5.4.2k");
            }

            if (hpTime == 0)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} has an HP time constant of zero",
                    "1149.6-2003 7.5.4.2k");
            }

            var portType = port.Spec.Type;

            // Input-capable ports need at least one constant, while other types must have none.
            // For example, an 'out' port with LP = 5 and HP missing gets the second error.
            if (portType == PinType.In || portType == PinType.InOut)
            {
                if (lpTime == null && hpTime == null)
                {
                    Errors.AddError(item.LineNo,
                        $"Port {port.Id} is of type {portType} but has neither an LP or HP time constant specified",
                        "1149.6-2003 7.5.4.2l");
                }
            }
            else if (lpTime != null || hpTime != null)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} is of type {portType} but has either an LP or HP time constant specified",
                    "1149.6-2003 7.5.4.2l");
            }
        }

        private void AssignACSelectCell(Port port, Dot6PortList portList, Dot6PortItem item)
        {
            // A negative index means the list names no AC/DC select cell, so the pin-type check
            // below is skipped as well.
            if (portList.Properties.ACSelect < 0)
            {
                return;
            }

            port.ACSelectCell = m_cells[portList.Properties.ACSelect];

            if (port.ACSelectCell == null)
            {
                Errors.AddError(item.LineNo,
                    $"Port {port.Id} has AC/DC select cell {portList.Properties.ACSelect} that does not exist",
                    "1149.6-2003 7.5.4.2h");
            }
            else if (port.ACSelectCell.Function != NetClasses.NCCellFunction.Output3)
            {
                // Only a control (Output3) cell can act as the AC/DC select cell.
                Errors.AddError(item.LineNo, $"Port {port.Id} has AC/DC select cell of type {port.ACSelectCell.Function}",
                    "1149.6-2003 7.5.4.2h");
            }
            else if (port.ACSelectCell.SafeValue != NetClasses.SafeValue.NotSpecified)
            {
                if (port.ACSelectCell.SafeValue == NetClasses.SafeValue.Deasserted)
                {
                    // Instead of saying this is not allowed as per spec 7.5.4.2i, just reject the default value
                    // which is "don't care"
                    port.ACSelectCell.SafeValue = NetClasses.SafeValue.NotSpecified;
                }
                else if (Strict)
                {
                    Errors.AddError(item.LineNo, $"Port {port.Id} has a AC/DC select cell but the cell has a safe bit value of {port.ACSelectCell.SafeValue.BsdlDescription()}",
                        "1149.6-2003 7.5.4.2i");
                }
            }

            var portType = port.Spec.Type;

            // The pin-type rule still runs after a missing or wrong select cell has been reported,
            // so one item can raise two errors.
            if (Strict && portType != PinType.Out && portType != PinType.InOut && portType != PinType.Buffer)
            {
                Errors.AddError(item.LineNo, $"Port {port.Id} has a AC/DC select cell but has a pin type of {portType}",
                    "1149.6-2003 7.5.4.2g");
            }
        }

        private void AssignSelectedACInputCell(Port port, Dot6PortItem item, int portIndex)
        {
            // Items with fewer receiver cells than elements leave the rest unselected;
            // ValidateInputCells then picks a cell for them.
            if (portIndex < item.TestReceiverCellNos.Count)
            {
                var cellIndex = item.TestReceiverCellNos[portIndex];
                port.SelectedACInputCell = m_cells[cellIndex];

                if (port.SelectedACInputCell == null)
                {
                    Errors.AddError(item.LineNo,
                        $"Port {port.Id} has an input cell {cellIndex} that does not exist",
                        "1149.6-2003 7.5.4.2p");
                }
            }
        }

        private void ValidateInputCells()
        {
            // Only ports whose pin description is a plain pin are considered.
            foreach (var port in Data.Ports.Where(p => (p.Pin.Type == PinDescType.Pin) && p.IsACCell))
            {
                var inputCells = GetAllInputCells(port);

                if (port.SelectedACInputCell == null)
                {
                    // No input cell was selected using the optional IPB_CELL....
                    if (inputCells.Count > 1)
                    {
                        Errors.AddWarning($"Port {port.Id} has multiple input " +
                                          $"and observe_only cells, but no input cell was specified",
                            "1149.6-2003 7.5.4.2o");
                    }

                    // Select the input cell ourselves
                    if (inputCells.Count > 0)
                    {
                        // The first candidate is the port's input cell when it has one, because
                        // GetAllInputCells adds it before the observe-only cells.
                        port.SelectedACInputCell = inputCells[0];
                    }
                }
                else
                {
                    // A cell given explicitly must be an input or observe-only cell, and it must
                    // also belong to this port's own candidate list.
                    if (!(port.SelectedACInputCell.Function == NetClasses.NCCellFunction.Input ||
                          port.SelectedACInputCell.Function == NetClasses.NCCellFunction.ObserveOnly))
                    {
                        Errors.AddError(
                            $"Port {port.Id} has input cell {port.SelectedACInputCell.Index} selected, " +
                            "but that cell is not an input or observe-only cell",
                            "1149.6-2003 7.5.4.2s");
                    }
                    else if (!(inputCells.Contains(port.SelectedACInputCell)))
                    {
                        Errors.AddError(
                            $"Port {port.Id} has input cell {port.SelectedACInputCell.Index} selected, " +
                            "but that cell is not associated with that port",
                            "1149.6-2003 7.5.4.2p");
                    }
                }
            }
        }

        private static List<CellEntry> GetAllInputCells(Port port)
        {
            // A new list is built on each call, so callers may keep or change it without affecting
            // the port.
            var cells = new List<CellEntry>();

            if (port.InputCell != null)
            {
                cells.Add(port.InputCell);
            }

            if (port.ObserveCells != null)
            {
                cells.AddRange(port.ObserveCells);
            }

            return cells;
        }

        private void ValidateInstructions()
        {
            // The spec says "must implement", but this seems to be too strong.
            // We just raise a warning if the instruction is not on the device.
            //
            ValidateExtestInstruction("EXTEST_PULSE", Data.ExtestPulseMinTime, Data.ExtestPulseNumPulses,
                "1149.6-2003 5.3.1a");
            ValidateExtestInstruction("EXTEST_TRAIN", Data.ExtestPulseMinTime, Data.ExtestTrainNumPulses,
                "1149.6-2003 5.4.1a");
        }

        private void ValidateExtestInstruction(string instrName, double minTime, double numPulses, string specRef)
        {
            if (Data.Instructions[instrName] == null)
            {
                // A missing instruction is only worth a warning when the device shows some AC
                // content: an AC output cell, an AC pin from the pin lists, or a nonzero pulse
                // setting.
                if (m_havePinsOfAcType || m_acPinCount > 0 || minTime > 0 || numPulses > 0)
                {
                    Errors.AddWarning("No " + instrName + " instruction defined.", specRef);
                }
            }
            else
            {
                // Set the DR length of these instructions to the boundary scan register length.
                Data.Instructions[instrName].DrLength = Data.BoundaryLength;
            }
        }
    }
}
