/*
 * Checks a parsed BSDL boundary register and links its cells to ports. Validate exits early when
 * no usable register exists. For a single-segment register it copies the declared boundary length
 * into the segment. It then walks every segment cell by cell; a cell's merged input cell is
 * handled right after the cell itself. Each cell is given a cell type through the shared builder
 * and a control cell. Its function, input spec and disable spec are checked against its port, and
 * the cell is then recorded on that port. Strict mode adds extra checks, mostly warnings. The
 * order of checks matters, because later checks read the CellType, CCell, ControlledCellCount and
 * port fields that earlier steps set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using static MELMELIA.Bsdl.Parser.PinType;
using static MELMELIA.Bsdl.Validation.SpecReferences;

namespace MELMELIA.Bsdl.Validation
{
    /// <summary>
    /// This step writes to the builder passed in, so once Validate has run the builder also holds
    /// any built-in or placeholder cell types this step had to add.
    /// </summary>
    internal class BoundaryRegisterValidator : ValidationStep
    {
        /// <summary>
        /// Shared with later stages through Build; FindCellType adds types to it, so each cell type
        /// name is resolved, and a missing one reported, only once.
        /// </summary>
        private readonly CellTypeCollectionBuilder m_cellTypes;

        public BoundaryRegisterValidator(State state, CellTypeCollectionBuilder cellTypes) : base(state)
        {
            m_cellTypes = cellTypes;
        }

        public override void Validate()
        {
            // A false result covers three cases: an empty register (a placeholder segment is added
            // first), a boundary length of zero, or no selected pin map.
            if (!ValidateBasicRequirements())
            {
                // Without a boundary register we can't do any checks, don't bother with further tests and return.
                return;
            }

            // Without REGISTER_ASSEMBLY the segment is treated as the whole register, so its
            // length comes from the declared boundary length that ValidateAllCells checks cell
            // indexes against.
            if (!Data.IsAssembledBoundaryRegister)
            {
                var segment = Data.BoundaryRegister[0];
                // The with expression yields a new segment value, so it must be written back into
                // the list; otherwise the new length would be lost.
                segment = segment with { Length = Data.BoundaryLength };
                Data.BoundaryRegister[0] = segment;
            }

            ValidateSegments();

            // Only an assembled register needs a REGISTER_ASSEMBLY entry named boundary; the match
            // uses BsdlEquals rather than plain string equality.
            if (Data.IsAssembledBoundaryRegister)
            {
                if (!Data.RegisterAssemblies.Any(a => a.Name.BsdlEquals("boundary")))
                {
                    Errors.AddError("The boundary register contains multiple segments but is not defined in the REGISTER_ASSEMBLY attribute.", REF_IEEE_1149_1_2013_b_8_14_1y);
                }
            }
        }

        private void ValidateSegments()
        {
            // Each segment is compared only with the segments before it. If three segments share a
            // name, the second gives one error and the third gives two, so three errors in all.
            for (var cIndex = 0; cIndex < Data.BoundaryRegister.Count; cIndex++)
            {
                var segment = Data.BoundaryRegister[cIndex];
                ValidateAllCells(segment);

                if (Strict)
                {
                    // This must run after ValidateAllCells, because ControlledCellCount is only
                    // raised while the cells of this segment resolve their control cells.
                    FindUnusedControlCells(segment.Cells);
                }

                for (int i = 0; i < cIndex; i++)
                {
                    if (segment.Name.BsdlEquals(Data.BoundaryRegister[i].Name))
                    {
                        Errors.AddError(segment.LineNo, $"Duplicate boundary segment name: '{segment.Name}'.", REF_IEEE_1149_1_2013_b_8_14_1y);
                    }
                }
            }
        }

        private bool ValidateBasicRequirements()
        {
            // Adds one empty segment so that code reading BoundaryRegister[0] still finds a
            // segment when none was declared.
            void CreateEmptyBoundaryRegister() => Data.BoundaryRegister.Add(BoundarySegment.CreateSingle(new CellTable()));

            if (Data.BoundaryRegister.Count == 0)
            {
                CreateEmptyBoundaryRegister();
                return false;
            }
            // A register that exists but has zero length or no selected pin map also stops
            // validation. In that case the placeholder segment is not added.
            return Data.BoundaryLength > 0 && Data.SelectedPinMap != null;
        }

        /// <summary>
        /// Validate that there is a CellEntry for every cell in the boundary register and that
        /// no indexes are out of bounds.
        /// </summary>
        private void ValidateAllCells(BoundarySegment segment)
        {
            // Walking up to the larger of the declared length and the table size catches both
            // kinds of fault. With Length 4 and 6 entries, indices 0 to 5 are visited: a gap below
            // 4 is reported as undefined, and entries 4 and 5 as outside the register.
            var cellCount = Math.Max(segment.Length, (uint)segment.Cells.Count);
            for (var i = 0; i < cellCount; i++)
            {
                // The table returns null for an index with no entry, and that is reported rather
                // than thrown.
                var cell = segment.Cells[i];
                if (cell == null)
                {
                    // The reference cited depends on whether the register is assembled from
                    // segments.
                    Errors.AddError($"Boundary cell {i} is not defined.", Data.IsAssembledBoundaryRegister ? REF_IEEE_1149_1_2013_b_8_14_1c : REF_IEEE_1149_1_2001_b_8_14_4c);
                    continue;
                }

                // The table must store each entry at the position given by its own index; other
                // checks here look up cells by index.
                Trace.Assert(cell.Index == i);
                if (i >= segment.Length)
                {
                    Errors.AddError(cell.LineNo, $"Boundary cell {cell.Index} falls outside the boundary register.", Data.IsAssembledBoundaryRegister ? REF_IEEE_1149_1_2013_b_8_14_1b : REF_IEEE_1149_1_2001_b_8_14_4b);
                }

                // A cell that has a merged input cell is itself treated as merged. The merged
                // input cell then attaches to the port after it and becomes the port's input cell
                // (see SelectInputCell).
                ValidateCell(segment, cell, isMerged: cell.MergedInputCell != null);

                if (cell.MergedInputCell != null)
                {
                    // The merged input cell is validated after its owner, so SelectInputCell sees
                    // the owner first and then lets the merged cell take over the port's input.
                    ValidateCell(segment, cell.MergedInputCell, isMerged: true);
                    ValidateMergedCellType(cell);
                }
            }
        }

        private void FindUnusedControlCells(CellTable cells)
        {
            // Where is lazy and is evaluated by the foreach below, after every cell of the segment
            // has been counted. Only CONTROL and CONTROLR cells that no disable spec pointed at
            // are warned about.
            var controlCells = cells.Where(c => IsControlCell(c) && c.ControlledCellCount == 0);
            foreach (var cell in controlCells)
            {
                Errors.AddWarning(cell.LineNo, $"Control cell {cell.Index} does not control any other cell.", REF_IEEE_1149_1_2001_b_8_14_4m);
            }
        }

        /// <summary>
        /// Returns true of this cell will be used as a disable control cell for another cell.
        /// </summary>
        private static bool IsControlCell(CellEntry cell) => cell.Function == NCCellFunction.Control || cell.Function == NCCellFunction.ControlR;

        /// <summary>
        /// Perform validation on a CellEntry.
        /// </summary>
        /// <param name="segment">The boundary segment that the cell belongs to.</param>
        /// <param name="cell">The cell to validate.</param>
        /// <param name="isMerged">True if this cell is a merged input cell (other cell refers to this one).</param>
        private void ValidateCell(BoundarySegment segment, CellEntry cell, bool isMerged)
        {
            // Only a cell with a disable spec gets a CCell here. ValidateDisableSpec may later set
            // it back to null when the function may not have one.
            if (cell.Disable.IsValid)
            {
                ValidateCellControlCell(segment, cell);
            }

            // The type must be set before the INTEST, function-compatibility and merged-type
            // checks, which all read cell.CellType.
            cell.CellType = FindCellType(cell);

            if (Strict && Data.Instructions.Contains(InstructionName.INTEST))
            {
                CheckCellSupportsIntest(cell);
            }

            // The lookup also marks the port as used by the boundary register, or warns when the
            // named port does not exist.
            var port = FindPortForCell(cell);

            ValidateCellFunction(cell, port);
            ValidateInputSpec(cell, port);
            ValidateDisableSpec(cell, port);

            // The strict checks run before this cell is attached, so they only see cells attached
            // to the port by earlier cells.
            if (port != null)
            {
                if (Strict)
                {
                    CheckPortDoesNotHaveInputCellAssigned(cell, port);
                    CheckPortDoesNotHaveOutputCellAssigned(cell, port);
                }

                AttachCellsToPort(port, cell, isMerged);
            }
        }

        /// <summary>
        /// Validate a cell cell pointed to by EXPECT or DISABLE level 0 (i.e the cell with index Disable.CCellIndex).
        /// </summary>
        private void ValidateCellControlCell(BoundarySegment segment, CellEntry cell)
        {
            const string message =
                "Control cell {0} falls outside the boundary register.";

            // The index is checked against the segment length, not the table size. With Length 8,
            // index 8 is already outside, and CCell stays unset.
            if (cell.Disable.CCellIndex >= segment.Length)
            {
                Errors.AddError(cell.LineNo, string.Format(message, cell.Disable.CCellIndex), Data.IsAssembledBoundaryRegister ? REF_IEEE_1149_1_2013_b_8_14_1b : REF_IEEE_1149_1_2001_b_8_14_4b);
                return;
            }

            // This can be null when the index is in range but has no entry; ValidateAllCells
            // reports that index as undefined.
            cell.CCell = segment.Cells[cell.Disable.CCellIndex];
            if (cell.CCell != null)
            {
                // This count is what FindUnusedControlCells reads to find control cells that
                // nothing refers to.
                cell.CCell.ControlledCellCount++;
            }

            if (Strict && cell.CCell != null)
            {
                // The safe-value comparison only makes sense when the referenced cell really is a
                // CONTROL or CONTROLR cell; other referenced cells are not compared.
                if (cell.CCell.Function == NCCellFunction.Control ||
                    cell.CCell.Function == NCCellFunction.ControlR)
                {
                    if (cell.Disable.Value != cell.CCell.SafeValue)
                    {
                        Errors.AddWarning(cell.LineNo, $"The disable value of cell {cell.Index} does not match the safe value of its control cell.", REF_IEEE_1149_1_2001_b_8_14_4n);
                    }
                }
            }
        }

        /// <summary>
        /// Find the cell type for this cell.
        /// </summary>
        private NCCellType FindCellType(CellEntry cell)
        {
            // Find looks in the standard types first and then in user types, so a user type cannot
            // shadow a standard name.
            var cellType = m_cellTypes.Find(cell.CellTypeName);
            if (cellType == null)
            {
                // A built-in type that is not already in the builder is added to it, so the next
                // cell with the same name finds it directly.
                if (CellTypes.TryGetBuiltin(cell.CellTypeName, out cellType))
                {
                    m_cellTypes.AddUserCellType(cellType);
                }
                else
                {
                    // An unknown name gets a new type with only that name, so validation can go
                    // on. It is cached, so the missing-type error is raised only once per name.
                    cellType = new NCCellType(cell.CellTypeName);
                    m_cellTypes.AddUserCellType(cellType);
                    Errors.AddMissingCellType(cellType.Name);
                }
            }
            return cellType;
        }

        /// <summary>
        /// Check if this cell supports INTEST, add a warning if not.
        /// </summary>
        private void CheckCellSupportsIntest(CellEntry cell)
        {
            // Broken cell types are skipped so they give no extra INTEST warnings.
            if (cell.CellType.Type != NCCellTypeStatus.Broken &&
                !cell.CellType.SupportsIntest(cell.Function))
            {
                Errors.AddWarning(cell.LineNo, $"Cell type {cell.CellTypeName} does not support INTEST for cell {cell.Index}.", REF_IEEE_1149_1_2001_b_8_14_4w);
            }
        }

        /// <summary>
        /// Return the port associated with the provided cell, if any.
        /// </summary>
        /// <param name="cell">A cell with an optional port field.</param>
        private Port FindPortForCell(CellEntry cell)
        {
            if (cell.Port == null)
            {
                return null;
            }

            // The port table returns null for an unknown id, and that case only gives a warning.
            var port = Data.Ports[cell.Port.Id];
            if (port == null)
            {
                Errors.AddWarning(cell.LineNo, $"Port {cell.Port} not found.", "1149.1-2001 B.8.14");
            }
            else
            {
                // The flag is OR-ed in, so any usage bits the port already has are kept.
                port.Usage |= PortUsage.Boundary;
            }

            return port;
        }

        private void CheckPortDoesNotHaveInputCellAssigned(CellEntry cell, Port port)
        {
            // A port's input can be its InputCell or, failing that, a CLOCK cell, since
            // AttachCellsToPort stores CLOCK cells among the observe cells.
            CellEntry GetExistingInputCell()
            {
                var inputCell = port.InputCell;
                if (inputCell == null)
                {
                    inputCell = port.ObserveCells.FirstOrDefault(e => e.Function == NCCellFunction.Clock);
                }
                return inputCell;
            }

            // This duplicate-input check only applies to descriptions of the 2013 standard or
            // later.
            if (!Data.Spec.Is2013OrLater())
            {
                return;
            }

            switch (cell.Function)
            {
                case NCCellFunction.Input:
                case NCCellFunction.Clock:
                    // Only IN ports are checked; INOUT and other ports may carry several
                    // input-style cells without a warning here.
                    if (port.Spec.Type != In)
                    {
                        return;
                    }

                    // Legacy WriteBSDL wrote out a warning if we declared a PIN_MAP for a single signalled bidir pin
                    // and multiple ports share the same pin. Make an exception for this case.
                    CellEntry existingInputCell = GetExistingInputCell();
                    // The warning is raised only for a port that has a grouped partner and is not
                    // its minus member; other IN ports take a second input cell silently.
                    if (existingInputCell != null && port.GroupedPort != null && !port.IsGroupedMinus)
                    {
                        Errors.AddWarning(cell.LineNo, $"Port {port} already has input cell {existingInputCell.Index} assigned to it.", REF_IEEE_1149_1_2013_b_8_14_1u);
                    }
                    break;
            }
        }

        private void CheckPortDoesNotHaveOutputCellAssigned(CellEntry cell, Port port)
        {
            switch (cell.Function)
            {
                case NCCellFunction.Output2:
                case NCCellFunction.Output3:
                case NCCellFunction.Bidir:
                    switch (port.Spec.Type)
                    {
                        case InOut:
                        case Out:
                        case PinType.Buffer:
                            // OutputCell is only non-null if an earlier cell in the walk was
                            // already attached as the port's output.
                            if (port.OutputCell != null)
                            {
                                Errors.AddWarning(cell.LineNo, $"Port {port} already has output cell {port.OutputCell.Index} assigned to it.", REF_IEEE_1149_1_2001_b_8_14_4u);
                            }
                            break;
                    }

                    break;
            }
        }

        /// <summary>
        /// Assign this cell to the associated port
        /// </summary>
        private void AttachCellsToPort(Port port, CellEntry cell, bool isMerged)
        {
            // A BIDIR cell is both the output and a candidate input of its port, and its CCell
            // becomes the port's control cell, which may be null. INTERNAL, CONTROL and CONTROLR
            // cells attach to nothing.
            switch (cell.Function)
            {
                case NCCellFunction.Bidir:
                    port.InputCell = SelectInputCell(port, cell, isMerged);
                    port.OutputCell = cell;
                    port.ControlCell = cell.CCell;
                    break;

                case NCCellFunction.Output2:
                case NCCellFunction.Output3:
                    port.OutputCell = cell;
                    port.ControlCell = cell.CCell;
                    break;

                case NCCellFunction.Input:
                    port.InputCell = SelectInputCell(port, cell, isMerged);
                    break;

                case NCCellFunction.Clock:
                case NCCellFunction.Observe:
                    port.AddObserveCell(cell);
                    break;

                case NCCellFunction.ACSelect:
                case NCCellFunction.ACSelectX:
                    port.ACSelectCell = cell;
                    break;
            }
        }

        /// <summary>
        /// The first input cell always wins. After that, a merged cell replaces the current
        /// input cell, while a non-merged cell keeps the existing one. A cell and its merged input cell
        /// are validated in that order, so the cell is attached first.
        /// </summary>
        private CellEntry SelectInputCell(Port port, CellEntry cell, bool isMerged)
        {
            // Example: BIDIR cell 5 has merged input cell 6 on port P. Cell 5 is attached first
            // and, as P has no input cell, becomes it. Cell 6 is then attached with isMerged true
            // and replaces it.
            if (port.InputCell == null)
            {
                return cell;
            }

            // Merged cells must always be selected over bidir cells.
            return isMerged ? cell : port.InputCell;
        }

        /// <summary>
        /// Check if a cell and its merged cell use the same safe value source.
        /// If they do not, than the instruction that selects a safe value is ambiguous,
        /// so add a warning.
        /// </summary>
        private void ValidateMergedCellType(CellEntry cell)
        {
            // If the reference cell type is broken or there is no referred cell then this is not relevant.
            if (cell.CellType.Type == NCCellTypeStatus.Broken ||
                cell.MergedInputCell == null)
            {
                return;
            }
            // The owner's cell type is used for both lookups below; the merged cell's own type is
            // not consulted here.
            var type = cell.CellType;

            // EXTEST and SAMPLE/PRELOAD always need to be checked.
            var instructions = new List<NCCellInstr> { NCCellInstr.EXTEST, NCCellInstr.SAMPLE };
            // INTEST and RUNBIST are only compared in strict mode, and only when the device
            // declares that instruction.
            if (Strict)
            {
                // We need to check these additional instructions since they are defined as strict.
                if (Data.Instructions.Contains(InstructionName.INTEST))
                {
                    instructions.Add(NCCellInstr.INTEST);
                }

                if (Data.Instructions.Contains(InstructionName.RUNBIST))
                {
                    instructions.Add(NCCellInstr.RUNBIST);
                }
            }

            // Check that this cell and the cell pointed to by MERGED_INPUT select data from the same method.
            foreach (var instruction in instructions)
            {
                // The data source of the owner in its own function context is compared with the
                // data source of the same type in the input context.
                var dataSource1 = type[cell.Function, instruction];
                var dataSource2 = type[NCCellContext.Input, instruction];
                if (dataSource1 != dataSource2)
                {
                    Errors.AddWarning(cell.LineNo, $"Merged cell {cell.Index} of type {cell.CellTypeName} has different data source values for the instruction {instruction}", REF_IEEE_1149_1_2001_b_8_14_4d);
                }
            }
        }

        private void ValidateCellFunction(CellEntry cell, Port port)
        {
            CheckPortAssignedIfRequired(cell);

            if (port != null && !AreCellAndPortCompatible(cell, port))
            {
                // The reference is chosen by whether the port type is one that only the 2013
                // standard defines.
                var refsec = port.Spec.Type.Is2013PinType() ? REF_IEEE_1149_1_2013_b_8_13_1u : REF_IEEE_1149_1_2001_b_8_14_4u;
                Errors.AddError(cell.LineNo, $"Cell {cell.Index} has function {cell.Function.DisplayString()}, which is incompatible with port {port} of type {port.Spec.Type.GetOutputFormat()}.", refsec);
            }

            // Broken cell types are skipped so a type that is already reported gives no further
            // warnings.
            if (Strict && cell.CellType.Type != NCCellTypeStatus.Broken && !IsCellTypeCompatibleWithCellFunction(cell.CellType, cell.Function))
            {
                Errors.AddWarning(cell.LineNo, $"Cell type {cell.CellTypeName} does not support being used as a cell of type {cell.Function.DisplayString()}.", REF_IEEE_1149_1_2001_b_8_14_4v);
            }
        }

        private void CheckPortAssignedIfRequired(CellEntry cell)
        {
            switch (cell.Function)
            {
                // These functions must never have a port; any other function is only required to
                // have one in strict mode, and then an error rather than a warning is raised.
                case NCCellFunction.Internal:
                case NCCellFunction.Control:
                case NCCellFunction.ControlR:
                    if (cell.Port != null)
                    {
                        Errors.AddError(cell.LineNo, $"Cells with function {cell.Function.DisplayString()} cannot be associated with a port.", REF_IEEE_1149_1_2001_b_8_14h);
                    }
                    break;

                default:
                    // Only warn if there is definitely a problem,
                    // i.e. it is in strict mode, the function requires a port and the user hasn't specified a port.
                    if (Strict && cell.Port == null)
                    {
                        Errors.AddError(cell.LineNo, $"Cells with function {cell.Function.DisplayString()} should be associated with a port.", REF_IEEE_1149_1_2001_b_8_14h);
                    }
                    break;
            }
        }

        private bool AreCellAndPortCompatible(CellEntry cell, Port port)
        {
            // Example: a BIDIR cell on an IN port is rejected, while an OBSERVE cell is accepted
            // on IN, OUT, BUFFER and INOUT ports.
            switch (port.Spec.Type)
            {
                case In:
                    return cell.Function == NCCellFunction.Input ||
                        cell.Function == NCCellFunction.Clock ||
                        cell.Function == NCCellFunction.Observe;

                case Out:
                    return cell.Function == NCCellFunction.Output2 ||
                        cell.Function == NCCellFunction.Output3 ||
                        cell.Function == NCCellFunction.Observe;

                case PinType.Buffer:
                    return cell.Function == NCCellFunction.Output2 ||
                        cell.Function == NCCellFunction.Observe;

                case InOut:
                    return cell.Function == NCCellFunction.Bidir ||
                        cell.Function == NCCellFunction.Output2 ||
                        cell.Function == NCCellFunction.Output3 ||
                        cell.Function == NCCellFunction.Input ||
                        cell.Function == NCCellFunction.Observe;

                // A mechanical linkage port accepts no cell at all.
                case LinkageMechanical:
                    return false;

                default:
                    // Pin types that only the 2013 standard defines accept OBSERVE cells, and only
                    // when the description itself is 2013 or later; any other unlisted type
                    // accepts nothing.
                    if (Data.Spec.Is2013OrLater() && port.Spec.Type.Is2013PinType())
                    {
                        return cell.Function == NCCellFunction.Observe;
                    }

                    return false;
            }
        }

        private static bool IsCellTypeCompatibleWithCellFunction(NCCellType cellType, NCCellFunction function)
        {
            // If this cell type doesn't support SAMPLE, or it doesn't support EXTEST, then print a warning.
            var context = function;
            // A cell type is usable for a function only if, in that function's context, it names a
            // data source for both EXTEST and SAMPLE.
            return cellType[context, NCCellInstr.EXTEST] != NCCellDatasource.None && cellType[context, NCCellInstr.SAMPLE] != NCCellDatasource.None;
        }

        private void ValidateInputSpec(CellEntry cell, Port port)
        {
            // OPEN0 and OPEN1 together with a disable spec count as a disable result rather than a
            // plain input spec, and this selects a different error below.
            bool IsBidirInputSpec() => cell.Disable.IsValid && (cell.Input == InputSpec.Open0 || cell.Input == InputSpec.Open1);

            // Every input-spec check is strict only; outside strict mode input specs are never
            // checked.
            if (!Strict)
            {
                return;
            }

            // Before 2013 any input spec other than the default gives a warning, whatever the cell
            // function.
            if (!Data.Spec.Is2013OrLater())
            {
                if (cell.Input != InputSpec.KeepDefault)
                {
                    Errors.AddWarning(cell.LineNo, $"An input spec is not supported for a cell in {Data.Spec.GetOutputFormat()}.", "1149.1-2001 B.8.14");
                }

                return;
            }

            switch (cell.Function)
            {
                case NCCellFunction.Output2:
                case NCCellFunction.Output3:
                case NCCellFunction.Internal:
                case NCCellFunction.Control:
                case NCCellFunction.ControlR:
                    if (cell.Input != InputSpec.KeepDefault)
                    {
                        if (IsBidirInputSpec())
                        {
                            Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} cannot have an disable result of {cell.Input.GetOutputFormat()}.", REF_IEEE_1149_1_2013_b_8_14_1x);
                        }
                        else
                        {
                            Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} cannot have an input spec.", REF_IEEE_1149_1_2013_b_8_14_1i);
                        }
                    }
                    break;

                case NCCellFunction.Input:
                case NCCellFunction.Clock:
                    if (cell.Input == InputSpec.KeepDefault)
                    {
                        Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} must have an input spec.", REF_IEEE_1149_1_2013_b_8_14_1j);
                    }
                    break;

                case NCCellFunction.Bidir:
                    if (IsBidirInputSpec())
                    {
                        // OPEN0 or OPEN1 on a BIDIR cell is allowed when another cell controls it.
                        // A CCell left null by an out-of-range control index also passes here.
                        if (cell.CCell != cell)
                        {
                            break;
                        }

                        Errors.AddError(cell.LineNo, $"A self controlled {NCCellFunction.Bidir.DisplayString()} cell cannot have a disable result of {cell.Input.GetOutputFormat()}.", REF_IEEE_1149_1_2013_b_8_14_1x);
                    }
                    else
                    {
                        if (cell.Input == InputSpec.KeepDefault)
                        {
                            break;
                        }

                        Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} cannot have an input spec.", REF_IEEE_1149_1_2013_b_8_14_1i);
                    }
                    break;

                case NCCellFunction.Observe:
                    // OBSERVE cells on non-mechanical linkage ports must state EXPECT0 or EXPECT1;
                    // on other ports any input spec is accepted.
                    if (port != null && port.Spec.Type.IsLinkage() &&
                        port.Spec.Type != LinkageMechanical &&
                        cell.Input != InputSpec.Expect0 && cell.Input != InputSpec.Expect1)
                    {
                        Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} attached to a linkage port must have an input spec of either {InputSpec.Expect0.GetOutputFormat()} or {InputSpec.Expect1.GetOutputFormat()}.", REF_IEEE_1149_1_2013_b_8_14_1cc);
                    }
                    break;

                default:
                    break;
            }
        }

        private void ValidateDisableSpec(CellEntry cell, Port port)
        {
            // The control-cell check runs first and may clear CCell; the disable-value check reads
            // only the disable spec itself.
            ValidateControlCellAssignment(cell, port);
            ValidateDisableValue(cell);
        }

        private void ValidateControlCellAssignment(CellEntry cell, Port port)
        {
            switch (cell.Function)
            {
                case NCCellFunction.Input:
                case NCCellFunction.Internal:
                case NCCellFunction.Control:
                case NCCellFunction.ControlR:
                case NCCellFunction.Clock:
                case NCCellFunction.Observe:
                    // These functions must not have a disable spec, so the control link that
                    // ValidateCellControlCell set up earlier is removed as well.
                    if (cell.Disable.IsValid)
                    {
                        Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} cannot have a control cell.", REF_IEEE_1149_1_2001_b_8_14_4i);
                        cell.CCell = null;
                    }
                    break;

                case NCCellFunction.Output3:
                case NCCellFunction.Bidir:
                    // OUTPUT3 and BIDIR cells cannot be disabled without a control cell, so a
                    // missing disable spec is an error.
                    if (!cell.Disable.IsValid)
                    {
                        Errors.AddError(cell.LineNo, $"Cells of type {cell.Function.DisplayString()} must have a control cell.", REF_IEEE_1149_1_2001_b_8_14_4j);
                    }
                    break;

                case NCCellFunction.Output2:
                    if (cell.Disable.IsValid)
                    {
                        // In strict mode a buffer port is checked first; in that case the
                        // self-control test below is not reached. Example: an OUTPUT2 cell 3
                        // controlled by cell 3 passes, while one controlled by cell 7 is an error
                        // and loses its CCell.
                        if (Strict && port?.Spec.Type == PinType.Buffer)
                        {
                            Errors.AddWarning(cell.LineNo, $"Cells of type OUTPUT2 may not have a control cell if they are attached to a buffer port.", REF_IEEE_1149_1_2001_b_8_14_4u);
                            cell.CCell = null;
                        }
                        else if (cell.Disable.CCellIndex != cell.Index)
                        {
                            Errors.AddError(cell.LineNo, "Cells of type OUTPUT2 may only control themselves.", REF_IEEE_1149_1_2001_b_8_14_4k);
                            cell.CCell = null;
                        }
                    }
                    break;
            }
        }

        private void ValidateDisableValue(CellEntry cell)
        {
            if (Strict)
            {
                // && binds tighter than ||, so this means an OUTPUT2 cell with a disable spec, or
                // a BIDIR cell that controls itself.
                if (cell.Function == NCCellFunction.Output2 && cell.Disable.IsValid ||
                    cell.Function == NCCellFunction.Bidir && cell.Disable.CCellIndex == cell.Index)
                {
                    // A disable value of 0 must pair with WEAK0 and a value of 1 with WEAK1; any
                    // other result only gives a warning.
                    if (cell.Disable.Value == SafeValue.Low &&
                        cell.Disable.Result != NCCellDisableResult.Weak0)
                    {
                        Errors.AddWarning(cell.LineNo, $"A cell of type {cell.Function.DisplayString()} with a disable value of 0 must have a disable result of WEAK0.", REF_IEEE_1149_1_2001_b_8_14_4l);
                    }

                    if (cell.Disable.Value == SafeValue.High &&
                        cell.Disable.Result != NCCellDisableResult.Weak1)
                    {
                        Errors.AddWarning(cell.LineNo, $"A cell of type {cell.Function.DisplayString()} with a disable value of 1 must have a disable result of WEAK1.", REF_IEEE_1149_1_2001_b_8_14_4l);
                    }
                }
            }
        }
    }
}
