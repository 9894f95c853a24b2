/*
 * Builds a plain-text report of one component's boundary-scan description by running a fixed
 * sequence of section writers over a single shared StringBuilder. The sections are, in order,
 * general info, 1149.6 pulse and train settings, instructions, user cell types, pins, boundary
 * cells and the safe chain. Each writer only appends, so the order in the array in Dump is the
 * order of the report. Pins are sorted with ComparePins, and instructions and cell types with
 * their own default ordering, on copies of the component's collections.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
    public static class NCComponentExtensions
    {
        /// <summary>
        /// Returns the whole report as a single string, headed by the component type and a blank
        /// line. Every section writer has the same (buffer, component) signature, so a new section
        /// is added by inserting it into the array at the position it should appear.
        /// </summary>
        public static string Dump(this NCComponent cpt)
        {
            StringBuilder output = new StringBuilder();

            System.Action<StringBuilder, NCComponent>[] functions =
            {
                NCComponentExtensions.PrintGeneralInfo,
                NCComponentExtensions.PrintDot6Info,
                NCComponentExtensions.PrintOpcodes,
                NCComponentExtensions.PrintCustomCellTypes,
                NCComponentExtensions.PrintPins,
                NCComponentExtensions.PrintCells,
                NCComponentExtensions.PrintSafeJtagChain
            };

            output.AppendLine(string.Concat("BSDL File Output for Component ", cpt.Bsdl.Type));
            output.AppendLine();

            foreach (var func in functions)
                func(output, cpt);

            return output.ToString();
        }

        private static void PrintGeneralInfo(StringBuilder buf, NCComponent cpt)
        {
            buf.AppendLine("Component type = " + cpt.Bsdl.Type);

            if (cpt.Bsdl.IsACComponent)
                buf.AppendLine("Component is an AC (1149.6) component");
            buf
                .AppendLine(string.Format("Boundary length = {0}", cpt.Bsdl.BoundaryLength));

            if (cpt.Bsdl.HasInternalPulls)
                buf.AppendLine("Has Internal pulls");

            // X8 pads to eight upper-case hex digits, so an ID of 0x1234 prints as 0x00001234.
            buf
                .AppendLine(string.Format("ID Code = 0x{0:X8}", cpt.Bsdl.IdCode.Value))
                .AppendLine(string.Format("ID Code mask = 0x{0:X8}", cpt.Bsdl.IdCode.Mask));

            var irCapture = cpt.Bsdl.IrCapture.Value;
            // The two IR capture lines are skipped entirely when the capture value is zero, even
            // if its mask is non-zero.
            if (!irCapture.IsZero)
            {
                buf
                    .AppendLine("IRCapture = " + cpt.Bsdl.IrCapture.Value.ToString(2))
                    .AppendLine("IRCapture mask = " + cpt.Bsdl.IrCapture.Mask.ToString(2));
            }

            buf
                .AppendLine(string.Format("Instruction register length = {0}", cpt.Bsdl.InstructionLen))
                .AppendLine(string.Format("Maximum clock frequency = {0}", cpt.Bsdl.MaxFrequency.ToHz()));
        }

        private static void PrintDot6Info(StringBuilder buf, NCComponent cpt)
        {
            // Each 1149.6 setting is printed only when it is positive, so zero or negative values
            // leave no line. The {0:e} format writes times in exponential notation.
            if (cpt.Bsdl.ExtestPulseMinTime > 0)
            {
                buf.AppendLine(string.Format("EXTEST_PULSE minimum time = {0:e}", cpt.Bsdl.ExtestPulseMinTime));
            }
            if (cpt.Bsdl.ExtestPulseMinPulses > 0)
            {
                buf.AppendLine(string.Format("EXTEST_PULSE min no. of pulses = {0}", cpt.Bsdl.ExtestPulseMinPulses));
            }
            if (cpt.Bsdl.ExtestTrainNumPulses > 0)
            {
                buf.AppendLine(string.Format("EXTEST_TRAIN min no. of pulses = {0}", cpt.Bsdl.ExtestTrainNumPulses));
                // The train's time limit is only checked when a train pulse count was printed, so
                // it never appears on its own.
                if (cpt.Bsdl.ExtestTrainMaxTime > 0)
                {
                    buf.AppendLine(string.Format("EXTEST_TRAIN - min no. of pulses must take place in {0} seconds", 
                        cpt.Bsdl.ExtestTrainMaxTime));
                }
            }
        }

        private static void PrintOpcodes(StringBuilder buf, NCComponent cpt)
        {
            // The instructions are copied into a new list so that sorting changes only the report
            // order, not the component's collection. The count printed is the size of that copy.
            var instrs = new System.Collections.Generic.List<NCJtagInstruction>(cpt.Bsdl.Instructions);
            instrs.Sort();

            buf.AppendLine(string.Format("Total number of OpCodes = {0}", instrs.Count));
            foreach (var instr in instrs)
            {
                buf
                    .AppendLine("Instruction " + instr.Name)
                    .AppendLine(string.Format("\tRegister length = {0}", instr.DrLength))
                    .AppendLine("\tOpcode = 0b" + instr.Opcode.ToString(2));
            }
        }

        private static void PrintCustomCellTypes(StringBuilder buf, NCComponent cpt)
        {
            if (cpt.Bsdl.UserCellTypes.Count > 0)
            {
                var cellTypes = new System.Collections.Generic.List<NCCellType>(cpt.Bsdl.UserCellTypes);
                cellTypes.Sort();

                buf.AppendLine("User cell types:");
                foreach (var ct in cellTypes)
                {
                    buf.AppendLine("\tName = " + ct.Name);

                    foreach (var context in NCCellType.Contexts)
                    {
                        // A context heading is written only when at least one instruction has a
                        // non-zero source for it, which avoids empty headings.
                        bool any = NCCellType.Instructions.Any(i => ct[context, i] != 0);
                        if (any)
                        {
                            buf.AppendLine("\t\t" + context.BsdlDescription() + ":");

                            foreach (var cellinstr in NCCellType.Instructions)
                            {
                                var src = ct[context, cellinstr];
                                // Within a context that passed the check, only entries whose
                                // source is not NULL are listed.
                                if (src != NCCellDatasource.NULL)
                                    buf.AppendLine("\t\t\t" + cellinstr.BsdlDescription() + " = " + src.BsdlDescription());
                            }
                        }
                    }
                }
            }
        }

        private static void PrintPins(StringBuilder buf, NCComponent cpt)
        {
            var pins = new System.Collections.Generic.List<NCPin>(cpt.Pins);
            // Sorting a copy with ComparePins puts unnamed pins first, ordered by pin number,
            // followed by named pins ordered by name.
            pins.Sort(ComparePins);

            foreach (NCPin pin in pins)
            {
                buf
                    .AppendLine("Pin number = " + pin.PinNum);

                if (pin.Name != null)
                {
                    buf.AppendLine("\tPin name = " + pin.Name);
                }

                buf.AppendLine("\tPin type = " + pin.Type.BsdlDescription());

                if (pin.Type == NCPinType.GROUP_ALIAS)
                {
                    buf.AppendLine("\tGrouped pin = " + (pin.GroupedPin == null ? "none" : pin.GroupedPin.PinNum));
                }

                // Reserved pins stop after their number, optional name and type. No compliance,
                // scan cell or AC lines are written for them.
                if (pin.Type != NCPinType.RESERVED)
                {
                    buf.AppendLine("\tIs compliance pin = " + (pin.IsComplianceConst ? "TRUE" : "FALSE"));
                    if (pin.IsComplianceConst)
                    {
                        buf.AppendLine("\t\t compliance value = " + pin.ComplianceValue.GetOutputFormat());
                    }

                    // A missing scan cell is printed as -1 instead of an index.
                    buf.AppendLine(string.Format("\tInput cell = {0}", pin.ScanCellI == null ? -1 : pin.ScanCellI.Index));
                    buf.AppendLine(string.Format("\tOutput cell = {0}", pin.ScanCellO == null ? -1 : pin.ScanCellO.Index));
                    buf.AppendLine(string.Format("\tControl cell = {0}", pin.ScanCellC == null ? -1 : pin.ScanCellC.Index));

                    if (pin.ScanCellC != null)
                    {
                        // The disable value is read from the pin's output cell, although the line
                        // is gated on the control cell being present.
                        buf.AppendLine("\t\tDisable value = " + (pin.ScanCellO.DisableValue ? "1" : "0"));
                    }

                    if (pin.IsACPin)
                    {
                        buf.AppendLine("\tPin is AC-enabled pin (1149.6)");
                    }

                    if (pin.ScanCellI_AC != null)
                    {
                        buf.AppendLine(string.Format("\tAC Input cell = {0}", pin.ScanCellI_AC.Index));
                    }

                    if (pin.ScanCellACSel != null)
                    {
                        buf.AppendLine(string.Format("\tAC mode select cell = {0}", pin.ScanCellACSel.Index));
                    }

                    if (pin.Bsdl.HPtime > 0)
                    {
                        // Append rather than AppendLine keeps the optional OnChip note on the same
                        // line. The AppendLine after it then ends that line.
                        buf.Append(string.Format("\tHPtime of {0:e} set for pin.", pin.Bsdl.HPtime));
                        if (pin.Bsdl.OnChipHPtime)
                        {
                            buf.Append("\tOnChip is specified");
                        }
                        buf.AppendLine();
                    }

                    if (pin.Bsdl.LPtime > 0)
                    {
                        buf.AppendLine(string.Format("\tLPtime of {0:e} set for pin.", pin.Bsdl.LPtime));
                    }
                }
            }
        }

        /// <summary>
        /// Sort pins according to name, unless both names are null, in which case, order by pin number. 
        /// </summary>
        /// <param name="a">pin to compare</param>
        /// <param name="b">pin to compare against</param>
        /// <returns>Case-insensitive invariant comparison of the names, or of the pin numbers when both names are null.</returns>
        private static int ComparePins(NCPin a, NCPin b)
        {
            // Pin numbers are compared as strings without regard to case, not as numbers. For
            // example, "A10" sorts before "a2" because '1' is less than '2'.
            if (a.Name == null && b.Name == null)
                return a.PinNum.BsdlCompare(b.PinNum);

            // A pin with no name sorts before any pin that has a name.
            if (a.Name == null)
                return -1;

            if (b.Name == null)
                return 1;

            return a.Name.BsdlCompare(b.Name);
        }

        private static void PrintCells(StringBuilder buf, NCComponent cpt)
        {
            // Cells are read by position from 0 to BoundaryLength - 1. The assert requires the
            // Cells collection to be ordered so that each cell's Index equals its position.
            for (int i = 0; i < cpt.Bsdl.BoundaryLength; i++)
            {
                NCCell cell = cpt.Bsdl.Cells[i];
                Trace.Assert(cell.Index == i);

                buf
                    .AppendLine(string.Format("Cell index = {0}", cell.Index))
                    .AppendLine("\tType name = " + cell.CellTypeName.ToUpperInvariant())
                    .AppendLine("\tFunction = " + NCComponentExtensions.GetCellFunction(cell))
                    .AppendLine("\tSafe value = " + cell.SafeValue.BsdlDescription());

                // Only output cells with a control cell other than -1 get the control, disable
                // value and disable result lines. -1 marks that there is no control cell.
                if (cell is NCOutputCell outputCell && outputCell.ControlCell != -1)
                {
                    buf
                        .AppendLine(string.Format("\tControl cell = {0}", outputCell.ControlCell))
                        .AppendLine("\tDisable value = " + (outputCell.DisableValue ? "1" : "0"))
                        .AppendLine("\tDisable result = " + outputCell.DisableResult.BsdlDescription());
                }
            }
        }

        private static string GetCellFunction(NCCell cell)
        {
            // A merged cell shows its own function followed by "/", the BC_6 display string and "
            // - merged".
            var sb = cell.Function.DisplayString();
            if (cell.Merged)
            {
                sb += "/" + NCCellFunction.BC_6.DisplayString() + " - merged";
            }
            return sb;
        }

        private static void PrintSafeJtagChain(StringBuilder buf, NCComponent cpt)
        {
            // When the safe chain is null the section writes nothing at all.
            if (cpt.Bsdl.SafeChain != null)
            {
                buf.AppendLine("Safe JTAG chain = ");
                buf.Append("\t");
                // One safe-chain entry per boundary cell is appended after a tab, with no
                // separators and no final newline, so the chain ends the report.
                for (int i = 0; i < cpt.Bsdl.BoundaryLength; i++)
                {
                    buf.Append(cpt.Bsdl.SafeChain[i]);
                }
            }
        }
    }
}
