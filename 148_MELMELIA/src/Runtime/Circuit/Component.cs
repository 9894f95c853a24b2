using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.Errors;
using MELMELIA.NetClasses;
using ProtoBuf;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// Model of a component
    /// </summary>
    [ProtoContract(AsReferenceDefault = true)]
    public class RTComponent
    {
        /// <summary>
        /// All runtime pins on the component
        /// </summary>
        [ProtoMember(1)] readonly PinCollection m_pins;

        /// <summary>
        /// Cells that are defined in the component
        /// represent the position of the cells on the boundary scan register
        /// <para>nulls represent unused bits</para>
        /// </summary>
        [ProtoMember(2, AsReference = true)] readonly List<RTCell> m_cells;
        /// <summary>
        /// Designator of component on the board
        /// </summary>
        [ProtoMember(3)] public readonly string Reference;
        /// <summary>
        /// Used as the key for logic components in RTCircuit, so it is expected to be unique among
        /// them.
        /// </summary>
        [ProtoMember(4)] public readonly string DisplayName;
        [ProtoMember(5)] public readonly RTBoard Board;
        [ProtoMember(6)] public readonly NCCompType Type;
        /// <summary>
        /// to suppress warnings in the integrity check report
        /// </summary>
        [ProtoMember(7)] public readonly bool SuppressWarnings;
        /// <summary>
        /// the bsdl definition of the component
        /// </summary>
        [ProtoMember(8)] public readonly ComponentBsdlInfo Bsdl;

        /// <summary>
        /// the preferred instruction for bsdl components
        /// </summary>
        [ProtoMember(9)] public readonly NCInstruction PreferredInstruction;

        /// <summary>
        /// the test time length for bsdl components
        /// </summary>
        [ProtoMember(10)] public readonly uint UserSpecifiedTestTime;

        /// <summary>
        /// The number of clock pulses between SampleRead and SampleCapture for testing faults
        /// </summary>
        /// <value>
        /// <para>0 indicates no user preference (and thus defaulting to sample reg capture time)</para>
        /// <para>1 or less indicates the first state following first instruction entry</para>
        /// <para>X indicates X moves into DR_SHIFT following instruction entry</para>
        /// </value>
        [ProtoMember(11)] public readonly int UserSpecifiedNumPulses;

        /// <summary>
        /// Instruction and error suppression used for the AC (dot6) test of this component.
        /// </summary>
        [ProtoMember(12)] public readonly NCInstruction Dot6TestInstruction;
        [ProtoMember(13)] public readonly bool IgnoreDot6StuckErrors;

        /// <summary>
        /// Used to force the use of a chain instruction for components which are data like e.g. priority cells
        /// </summary>
        public NCInstruction ForceInstruction;

        /// <summary>
        /// Offset of the Boundary scan in the chain
        /// </summary>
        /// <remarks>
        /// Calculated during IC testing
        /// </remarks>
        public int LastBoundaryLength;
        /// <summary>
        /// Number of bits from the beginning of the chained boundary scan register
        ///  that precede the boundary scan register of this component's chaining BSR
        /// </summary>
        ///<remarks>
        /// Calculated during IC testing.
        /// Only valid for components where InChain is true.
        /// </remarks>
        public int BoundaryOffset;

        /// <summary>
        /// A temporary per-cycle value.
        /// Offset from the start of the test chain to the start of this component's boundary scan register.
        /// Set each cycle for components that are currently in the test chain
        /// and invalid for those that are not.
        /// </summary>
        public int LastBoundaryOffset;

        /// <summary>
        /// Whether the device is in the chain.
        /// </summary>
        public bool InChain;

        /// <summary>
        /// The bit number in the IR chain at which this device's instruction starts. Calculated during IC tests.
        /// </summary>
        public int InstructionOffset;

        /// <summary>
        /// Not set or read in this file; no meaning is implied by the shown code.
        /// </summary>
        public bool IsModified;

        /// <summary>
        /// Gets a value indicating whether this instance is a Logic type
        /// </summary>
        public bool IsLogic => Type.IsFlagged(NCCompType.Logic);

        /// <summary>
        /// Gets the pins on this component
        /// </summary>
        public PinCollection Pins => m_pins;

        /// <summary>
        /// Gets a pin by pin number
        /// </summary>
        /// <param name="pinNum">pin number</param>
        /// <returns>pin or null if pin number not found</returns>
        public IActivePin this[string pinNum] => m_pins[pinNum];

        /// <summary>
        /// Gets the number of cells that make up the BSR of this component
        /// </summary>
        public int BoundaryLength => (int)Bsdl.BoundaryLength;

        /// <summary>
        /// Gets the cells that make up this component
        /// </summary>
        public ReadOnlyCollection<RTCell> Cells => m_cells.AsReadOnly();

        /// <summary>
        /// Gets the number of bits in the instruction register as calculated from the Instruction Length attribute
        /// </summary>
        public int InstructionLen => (int)Bsdl.InstructionLen;

        /// <summary>
        /// Gets a value indicating whether this is JTAG component.
        /// </summary>
        public bool IsJtagComponent => Type.IsJtagComponent();

        public bool IsTestComponent => Type.IsTestComponent();

        public bool IsJtagTestComponent => Type.IsJtagTestComponent();

        /// <summary>
        /// Used by protobuf-net; pins start empty so the field is never null before data is read.
        /// </summary>
        private RTComponent() 
        {
            m_pins = new PinCollection(Enumerable.Empty<IActivePin>());
        }

        public RTComponent(NCComponent ncComp, RTBoard board)
        {
            Bsdl = ncComp.Bsdl;
            Reference = ncComp.Reference;
            Board = board;
            DisplayName = ncComp.DisplayName;
            Type = ncComp.ComponentType;
            PreferredInstruction = ncComp.PreferredInstruction;
            UserSpecifiedTestTime = ncComp.UserSpecifiedTestTime;
            UserSpecifiedNumPulses = ncComp.UserSpecifiedNumPulses;
            Dot6TestInstruction = ncComp.Dot6TestInstruction;
            IgnoreDot6StuckErrors = ncComp.IgnoreDot6Stuck;
            ForceInstruction = NCInstruction.None;

            SuppressWarnings = ncComp.SuppressWarnings;

            // create runtime cells for this component
            m_cells = new List<RTCell>((int)Bsdl.BoundaryLength);
            // One entry per boundary scan bit, so a cell's list index equals its bit position;
            // unused bits hold null.
            for (int x = 0; x < Bsdl.BoundaryLength; x++)
            {
                // check whether have a boundary scan cell as a particular bit position
                if (Bsdl.Cells[x] != null)
                {
                    // create a runtime cell
                    if (Bsdl.Cells[x] is NCOutputCell ncOutputCell)
                    {
                        m_cells.Add(new RTOutputCell(ncOutputCell, this));
                    }
                    else
                    {
                        m_cells.Add(new RTCell(Bsdl.Cells[x], this));
                    }
                }
                else
                {
                    // no boundary scan cell, so set reference to nothing
                    m_cells.Add(null);
                }
            }

            // iterate through the netclass pins
            StringKeyCollection<IActivePin> pins = new StringKeyCollection<IActivePin>();
            // External hardware boards get their pins from the board type, which may decline a pin
            // by returning null.
            if (!Board.IsExternalHardware)
            {
                foreach (NCPin ncPin in ncComp.Pins)
                {
                    // create runtime pin for the netclass pin
                    RTPin rtPin = new RTPin(
                        this,
                        ncPin,
                        net: Board.GetSimpleNet(ncPin.Net),
                        scanCellI: ncPin.ScanCellI == null ? null : m_cells[ncPin.ScanCellI.Index],
                        scanCellO: ncPin.ScanCellO == null ? null : m_cells[ncPin.ScanCellO.Index] as RTOutputCell,
                        scanCellC: ncPin.ScanCellC == null ? null : m_cells[ncPin.ScanCellC.Index],
                        scanCellAcSel: ncPin.ScanCellACSel == null ? null : m_cells[ncPin.ScanCellACSel.Index],
                        scanCellI_Ac: ncPin.ScanCellI_AC == null ? null : m_cells[ncPin.ScanCellI_AC.Index]);

                    // if the netclass pin is part of a differential pair, get the runtime pin equivalent
                    if (ncPin.GroupedPin != null)
                    {
                        // Only the second pin of a differential pair finds its partner already
                        // added; at that point both are linked to each other.
                        if (pins[ncPin.GroupedPin.PinNum] is RTPin rtPin2)
                        {
                            rtPin2.GroupedPin = rtPin;
                            rtPin.GroupedPin = rtPin2;
                        }
                    }
                    // add the runtime pin to the collection on the runtime component
                    pins.Add(rtPin);
                }
            }
            else
            {
                foreach (var ncPin in ncComp.Pins)
                {
                    var simpleNet = Board.GetSimpleNet(ncPin.Net);
                    var pin = Board.Type.GetActivePin(this, simpleNet, ncPin);
                    if (pin != null)
                    {
                        pins.Add(pin);
                    }
                }
            }
            m_pins = new PinCollection(pins);

        }

        public override string ToString() => DisplayName;

        /// <summary>
        /// Only JTAG components on a multicore board have an owning device; all others give null.
        /// </summary>
        public RTComponent GetOwningMcd()
        {
            switch (Board.Type)
            {
                case BoardType.Multicore when IsJtagComponent:
                    return ((MulticoreBoardInformation)Board.ExtraInformation).ResolveMainComponent(Board.Circuit);
                default:
                    return null;
            }
        }

        public DeviceDescriptor ToDescriptor()
        {
            DeviceDescriptor descriptor;
            if (Board.Type == BoardType.Multicore && IsJtagComponent)
            {
                // A multicore component is described under its owning device's board and
                // reference, with its own reference as the core name.
                var owningMcd = GetOwningMcd().ToDescriptor();

                descriptor = new JtagDeviceDescriptor(owningMcd.BoardName, owningMcd.Reference, Reference)
                {
                    DisplayBoardName = owningMcd.DisplayBoardName //want the boardname of the mcd
                };
            }
            else if (IsJtagComponent)
            {
                descriptor = new JtagDeviceDescriptor(Board.Name, Reference)
                {
                    DisplayBoardName = !Board.OnlyBoard
                };
            }
            else
            {
                descriptor = new DeviceDescriptor(Board.Name, Reference)
                {
                    DisplayBoardName = !Board.OnlyBoard
                };
            }

            descriptor.IsExternal = Board.IsExternalHardware;

            descriptor.PinCount = Pins.Count;

            return descriptor;
        }

        public DescriptorLink ToLink() => ToDescriptor().ToLink();
    }

    /// <summary>
    /// Compares two components, first by their board, then their reference
    /// </summary>
    public class RTComponentComparer : IComparer<RTComponent>
    {
        static readonly RTComponentComparer m_singleton = new RTComponentComparer();

        public static RTComponentComparer Instance => m_singleton;

        /// <summary>
        /// Numeric-aware comparison, so for example board "B2" sorts before "B10".
        /// </summary>
        public int Compare(RTComponent x, RTComponent y)
        {
            int boardRes = NumStringComparer.Instance.Compare(x.Board.Name, y.Board.Name);
            return boardRes == 0 ?
                NumStringComparer.Instance.Compare(x.Reference, y.Reference) : boardRes;
        }
    }
}
