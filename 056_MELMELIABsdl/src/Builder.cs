/*
 * Turns validated ParsedData into the component's boundary-scan description and pin configuration.
 * Build fills a ComponentBsdlInfo.Builder in stages and then assigns the finished info to the
 * component. Building a cell stores it in CellEntry.RealCell, which pin setup reads later. Pin
 * setup stores each found or created pin in Port.RealPin, which the grouping and compliance steps
 * need. The class also writes straight into the component's pins, nets and type flags. For AC pins
 * it uses the AC-coupled (IEEE 1149.6, "Dot6") port and cell data.
 */
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl
{
    internal class Builder
    {
        private readonly string m_filename;
        private readonly ParsedData m_data;
        private readonly CellTypeCollection m_cellTypes;
        private readonly ComponentBsdlInfo.Builder m_bsdlBuilder;
        private readonly NCComponent m_comp;

        /// <summary>
        /// Counts only pins added in CreateBsdlOnly mode. Pins created by CreateAll are not
        /// included.
        /// </summary>
        private int m_pinsCreated;
        public int PinsCreated => m_pinsCreated;

        public MissingPinsMode CreateMissingPins { get; set; }

        public Builder(string filename, ParsedData data, CellTypeCollection cellTypes, NCComponent component)
        {
            m_filename = filename;
            m_data = data;
            m_cellTypes = cellTypes;
            m_comp = component;
            m_bsdlBuilder = new ComponentBsdlInfo.Builder(component);
        }

        public void Build()
        {
            m_bsdlBuilder.Type = m_data.EntityName;
            m_bsdlBuilder.Filename = m_filename;
            // The component is marked AC as soon as any single port has an AC cell.
            m_bsdlBuilder.IsACComponent = m_data.Ports.Any(p => p.IsACCell);
            // Uses an OR so that the type bits already set on the component are kept.
            m_comp.ComponentType |= NCCompType.CT_BS_DESCRIBED;

            // Order is important here, as for example later once pins are created we fix them up
            // to point at the cells we have just created.
            AddCellTypes();
            AddOpcodeInfo();
            AddCellInfo();
            // Prefix stripping has to come before AddPinInfo, because pins are looked up in the
            // component by the stripped PinId.
            RemovePinNumberPrefix();
            AddPinInfo();
            SetDot6ExtestParameters();

            m_comp.Bsdl = m_bsdlBuilder.Build();
        }

        /// <summary>
        /// The standard types are added as one set. User types whose type is known get FixupPiPo
        /// first, while unknown ones are added unchanged.
        /// </summary>
        private void AddCellTypes()
        {
            m_bsdlBuilder.AddCellTypes(m_cellTypes.Standard);

            foreach (var cellType in m_cellTypes.User)
            {
                if (cellType.Type != NCCellTypeStatus.UNKNOWN)
                {
                    cellType.FixupPiPo();
                }

                m_bsdlBuilder.AddUserCellType(cellType);
            }
        }

        /// <summary>
        /// The IDCODE value and mask are cast to 32-bit unsigned values. Only the first
        /// instruction-capture entry is used.
        /// </summary>
        private void AddOpcodeInfo()
        {
            m_bsdlBuilder.InstructionLen = m_data.InstructionLength;
            m_bsdlBuilder.Instructions.AddRange(m_data.Instructions);

            if (m_data.Idcode != null)
            {
                uint val = (uint) m_data.Idcode.Value.GetValue32();
                uint mask = (uint) m_data.Idcode.Mask.GetValue32();
                m_bsdlBuilder.IdCode = new NCRegisterMask(val, mask);
            }

            if (m_data.InstructionCapture?.Count > 0)
            {
                m_bsdlBuilder.IrCapture = new NCMaskedValue(m_data.InstructionCapture[0].Value,
                    m_data.InstructionCapture[0].Mask);
            }
        }

        private void AddCellInfo()
        {
            // We only use the first boundary scan segment. Missing boundary cells are skipped.
            m_bsdlBuilder.BoundaryLength = m_data.BoundaryLength;
            m_bsdlBuilder.HasSegmentedBoundaryRegister = m_data.BoundaryRegister.Count > 1;
            var cellTable = m_data.BoundaryRegister[0].Cells;
            // cellTable must hold at least BoundaryLength entries. A null slot adds no cell and no
            // safe value, and it leaves that index empty.
            for (int i = 0; i < m_data.BoundaryLength; ++i)
            {
                var entry = cellTable[i];
                if (entry != null)
                {
                    var ncCell = BuildCell(entry);
                    m_bsdlBuilder.AddCell(ncCell);
                    AddSafeValueToSafeChain(entry);
                }
            }
        }

        /// <summary>
        /// Output2, Output3 and Bidir functions get an NCOutputCell. A merged input cell entry
        /// shares the same real cell, so ports that point at either entry reach one object.
        /// </summary>
        private NCCell BuildCell(CellEntry entry)
        {
            var cell = IsOutputCellFunction(entry.Function) ? new NCOutputCell() : new NCCell();
            entry.RealCell = cell;
            if (entry.MergedInputCell != null)
            {
                entry.MergedInputCell.RealCell = cell;
            }

            cell.Component = m_comp;
            cell.Index = entry.Index;
            cell.CellTypeName = entry.CellTypeName;
            cell.Function = entry.Function;
            cell.Merged = (entry.MergedInputCell != null);
            cell.SafeValue = entry.SafeValue;

            if (entry.CCell != null)
            {
                PopulateOutputCell(entry, cell);
            }

            return cell;
        }

        private static bool IsOutputCellFunction(NCCellFunction function)
        {
            return (function == NCCellFunction.Output2) ||
                   (function == NCCellFunction.Output3) ||
                   (function == NCCellFunction.Bidir);
        }

        /// <summary>
        /// Only output cells get control data, so a non-output function that has a CCell gets
        /// nothing here. Any disable value other than Zero, including Unknown, makes DisableValue
        /// true.
        /// </summary>
        private void PopulateOutputCell(CellEntry entry, NCCell cell)
        {
            if (cell is NCOutputCell outputCell)
            {
                var disableResult = entry.Disable.Result;
                outputCell.ControlCell = entry.CCell.Index;
                outputCell.DisableValue = entry.Disable.Value != SafeValue.Zero;
                outputCell.DisableResult = disableResult;

                if ((disableResult == NCCellDisableResult.Pullup) || (disableResult == NCCellDisableResult.Pulldown))
                {
                    m_bsdlBuilder.HasInternalPulls = true;
                }
            }
        }

        /// <summary>
        /// SafeChain is indexed by cell index. Output3 and Bidir cells use their own safe value
        /// first, and only without one do they write their disable value at the control cell's
        /// index. Cells run in index order, so a later write wins. For example, control cell 5
        /// stores its own safe value, then output cell 10, which has no safe value, overwrites
        /// SafeChain[5] with its disable value. Functions not listed here contribute nothing.
        /// </summary>
        private void AddSafeValueToSafeChain(CellEntry entry)
        {
            switch (entry.Function)
            {
                case NCCellFunction.Output3:
                case NCCellFunction.Bidir:
                    if (entry.SafeValue != SafeValue.Unknown)
                    {
                        // +ve SafeValue always takes precedence over a value for control cell
                        m_bsdlBuilder.SafeChain[entry.Index] = entry.SafeValue.GetBitValue();
                    }
                    else if (entry.CCell != null && entry.Disable.Value != SafeValue.Unknown)
                    {
                        // A disable result for this cell in terms of bounded scan control cell
                        // can be used as a safe value if no outright value is provided.
                        m_bsdlBuilder.SafeChain[entry.CCell.Index] = entry.Disable.Value.GetBitValue();
                    }

                    break;
                case NCCellFunction.Output2:
                    // This only holds for a cell that acts as its own control cell. In that case
                    // its disable value takes precedence over its safe value.
                    if ((entry == entry.CCell) && (entry.Disable.Value != SafeValue.Unknown))
                    {
                        m_bsdlBuilder.SafeChain[entry.CCell.Index] = entry.Disable.Value.GetBitValue();
                    }
                    else if (entry.SafeValue != SafeValue.Unknown)
                    {
                        m_bsdlBuilder.SafeChain[entry.Index] = entry.SafeValue.GetBitValue();
                    }

                    break;

                case NCCellFunction.Control:
                case NCCellFunction.ControlR:
                case NCCellFunction.Internal:
                    if (entry.SafeValue != SafeValue.Unknown)
                    {
                        m_bsdlBuilder.SafeChain[entry.Index] = entry.SafeValue.GetBitValue();
                    }

                    break;
            }
        }

        /// <summary>
        /// "P1" gives true, "P" gives false because it is too short, and "A1" gives false.
        /// </summary>
        private static bool HasPinNumberPrefix(PinDesc pin)
        {
            return (pin.Type == PinDescType.Pin) && (pin.PinId.Length >= 2) && (pin.PinId[0] == 'P');
        }

        /// <summary>
        /// Stripping is all or nothing across pin-type ports. P1, P2 and PA become 1, 2 and A, but
        /// if any one pin is "12" none of them is changed.
        /// </summary>
        private void RemovePinNumberPrefix()
        {
            bool needsPrefixRemoval = m_data.Ports.All(p => (p.Pin.Type != PinDescType.Pin) || HasPinNumberPrefix(p.Pin));

            if (needsPrefixRemoval)
            {
                foreach (Port port in m_data.Ports.Where(p => p.Pin.Type == PinDescType.Pin))
                {
                    string oldPin = port.Pin.PinId;
                    port.Pin = new PinDesc(oldPin.Substring(1, oldPin.Length - 1));
                }
            }
        }

        /// <summary>
        /// An existing component pin is preferred. Otherwise the missing-pins mode decides, and a
        /// null result skips the port, leaving its RealPin unset.
        /// </summary>
        private void AddPinInfo()
        {
            m_pinsCreated = 0;
            foreach (var port in m_data.Ports)
            {
                if (port.Pin.Type == PinDescType.Pin)
                {
                    var ncPin = m_comp.Pins[port.Pin.PinId] ?? CreateMissingPin(port);
                    if (ncPin != null)
                    {
                        ncPin.Type = port.Spec.Type.ToNCPinType();

                        var pinBsdlBuilder = new PinBsdlInfo.Builder {Name = port.ToString()};
                        SetPinCells(port, ncPin);
                        if (port.IsACCell)
                        {
                            SetDot6Configuration(port, ncPin, pinBsdlBuilder);
                        }

                        ncPin.Bsdl = pinBsdlBuilder.Build();

                        port.RealPin = ncPin;
                    }
                }
            }

            // These steps run after the loop because they read Port.RealPin or look up component
            // pins by their final ids.
            BuildGroupedPins();
            ConfigureCompliancePins();
            ConfigureTapPins();
            ConfigureFrequency();
        }

        /// <summary>
        /// A zero frequency leaves MaxFrequency unset. Any other value is cast to uint as Hz.
        /// </summary>
        private void ConfigureFrequency()
        {
            if (m_data.TckFrequency != 0)
            {
                m_bsdlBuilder.MaxFrequency = Frequency.FromHz((uint) m_data.TckFrequency);
            }
        }

        private void ConfigureTapPins()
        {
            m_bsdlBuilder.PortTck = ConfigureTapPin(NCPinType.SCAN_TCK);
            m_bsdlBuilder.PortTms = ConfigureTapPin(NCPinType.SCAN_TMS);
            m_bsdlBuilder.PortTdi = ConfigureTapPin(NCPinType.SCAN_TDI);
            m_bsdlBuilder.PortTdo = ConfigureTapPin(NCPinType.SCAN_TDO);
            m_bsdlBuilder.PortTrst = ConfigureTapPin(NCPinType.SCAN_TRST);
        }

        /// <summary>
        /// CreateAll gives the new pin a dummy net and does not count it. CreateBsdlOnly counts it.
        /// Any other mode returns null.
        /// </summary>
        private NCPin CreateMissingPin(Port port)
        {
            switch (CreateMissingPins)
            {
                case MissingPinsMode.CreateAll:
                    var pin = m_comp.AddPin(new NCPin(port.Pin.PinId));
                    pin.CreateDummyNet();
                    return pin;
                case MissingPinsMode.CreateBsdlOnly:
                    ++m_pinsCreated;
                    return m_comp.AddPin(new BsdlOnlyPin(port.Pin.PinId));
                default:
                    return null;
            }
        }

        /// <summary>
        /// The input cell is preferred, falling back to the first observe cell. An output cell that
        /// is not an NCOutputCell gives a null ScanCellO. The control cell also records this pin as
        /// one it controls.
        /// </summary>
        private static void SetPinCells(Port port, NCPin pin)
        {
            pin.ScanCellI = port.InputCell?.RealCell ?? port.ObserveCells.FirstOrDefault()?.RealCell;
            pin.ScanCellO = port.OutputCell?.RealCell as NCOutputCell;
            if (port.ControlCell != null)
            {
                pin.ScanCellC = port.ControlCell.RealCell;
                port.ControlCell.RealCell.AddControlledPin(pin.PinNum);
            }
        }

        private void SetDot6Configuration(Port port, NCPin pin, PinBsdlInfo.Builder pinBsdlBuilder)
        {
            if (port.SelectedACInputCell != null)
            {
                pin.ScanCellI_AC = port.SelectedACInputCell.RealCell;
            }

            pinBsdlBuilder.LPtime = port.LPtime;
            pinBsdlBuilder.HPtime = port.HPtime;
            pinBsdlBuilder.OnChipHPtime = port.OnChip;
            if (port.ACSelectCell != null)
            {
                pin.ScanCellACSel = port.ACSelectCell.RealCell;
            }

            pin.IsACPin = true;
        }

        /// <summary>
        /// For each group the PortMinus port is linked both ways with its grouped port, and only
        /// when both real pins exist. The minus pin becomes LINK. When the other pin is AC, the
        /// minus pin becomes AC and uses its first observe cell.
        /// </summary>
        private void BuildGroupedPins()
        {
            if (m_data.GroupedPorts == null)
            {
                return;
            }

            foreach (var group in m_data.GroupedPorts)
            {
                var port = m_data.Ports[group.PortMinus.Id];
                if ((port?.GroupedPort != null) && (port.RealPin != null) && (port.GroupedPort.RealPin != null))
                {
                    port.RealPin.GroupedPin = port.GroupedPort.RealPin;
                    port.RealPin.GroupedPin.GroupedPin = port.RealPin;
                    port.RealPin.Type = NCPinType.LINK;
                    if (port.GroupedPort.RealPin.IsACPin)
                    {
                        port.RealPin.IsACPin = true;
                        var cell = port.ObserveCells.FirstOrDefault();
                        if (cell != null)
                        {
                            port.RealPin.ScanCellI_AC = cell.RealCell;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The bit index advances for every compliance port, skipped ones included, so bit 0 always
        /// belongs to the first listed port. A masked bit drives the pin to a constant, and that
        /// provider is attached to the pin's net.
        /// </summary>
        private void ConfigureCompliancePins()
        {
            var pattern = m_data.Compliance.CompliancePattern;
            if (pattern == null)
            {
                return;
            }

            uint index = 0;
            foreach (var portRef in m_data.Compliance.Ports)
            {
                var port = m_data.Ports[portRef.Id];
                if (port?.RealPin != null)
                {
                    if (pattern.Mask.GetBit(index))
                    {
                        bool setTo1 = pattern.Value.GetBit(index);
                        NCPin pin = port.RealPin;
                        var provider = new ComplianceConstantProvider(pin, setTo1 ? DriveValue.One : DriveValue.Zero);
                        pin.ComplianceProvider = provider;
                        pin.Net.AddConstantProvider(provider);
                    }
                }

                ++index;
            }
        }

        /// <summary>
        /// A pulse time takes precedence over a pulse count, and -1 means unlimited. When neither
        /// is positive the pulse settings are left untouched. A train with no max time gets -1.
        /// </summary>
        private void SetDot6ExtestParameters()
        {
            if (!m_data.Dot6)
            {
                return;
            }

            if (m_data.ExtestPulseMinTime > 0)
            {
                m_bsdlBuilder.ExtestPulseMinTime = m_data.ExtestPulseMinTime;
                m_bsdlBuilder.ExtestPulseMinPulses = -1; // A time is specified, so unlimited pulses.
            }
            else if (m_data.ExtestPulseNumPulses > 0)
            {
                m_bsdlBuilder.ExtestPulseMinTime = -1; // A number of pulses is specified, so unlimited time.
                m_bsdlBuilder.ExtestPulseMinPulses = m_data.ExtestPulseNumPulses;
            }

            if (m_data.ExtestTrainNumPulses != 0)
            {
                m_bsdlBuilder.ExtestTrainNumPulses = m_data.ExtestTrainNumPulses;
                if (m_data.ExtestTrainMaxTime != 0)
                {
                    m_bsdlBuilder.ExtestTrainMaxTime = m_data.ExtestTrainMaxTime;
                }
                else
                {
                    m_bsdlBuilder.ExtestTrainMaxTime = -1;
                }
            }
        }

        /// <summary>
        /// Returns the port's pin id whenever the TAP port is a Pin, even if the component has no
        /// such pin, in which case only the retyping is skipped. Otherwise it returns null.
        /// </summary>
        private string ConfigureTapPin(NCPinType type)
        {
            if (m_data.TapPorts.TryGetPort(type, out var tapReference))
            {
                var tapPort = m_data.Ports[tapReference.Id];
                if (tapPort != null)
                {
                    if (tapPort.Pin.Type == PinDescType.Pin)
                    {
                        var pin = m_comp.Pins[tapPort.Pin.PinId];
                        if (pin != null)
                        {
                            pin.Type = type;
                        }

                        return tapPort.Pin.PinId;
                    }
                }
            }

            return null;
        }
    }
}
