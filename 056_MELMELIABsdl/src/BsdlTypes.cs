/*
 * Holds the intermediate objects a BSDL parse builds, with fields such as RealCell and RealPin for
 * the corresponding real objects. Pattern turns 0, 1 and X text into value and mask bit sets and
 * matches other values against them. Port identities compare names without regard to case,
 * optionally with a subscript, and PortRef wraps such an identity with a line number. CellTable
 * stores boundary cells by cell number and merges an input cell into the other cell that shares
 * its number. The register, instruction, opcode and 1149.6 types carry parsed attribute contents
 * together with their source lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using MELMELIA.NetClasses;

using MELMELIA.Common;
using MELMELIA.Common.ValtaTec;



namespace MELMELIA.Bsdl
{
    /// <summary>
    /// Callback shape that yields a cell data source for a given cell context and instruction.
    /// </summary>
    delegate NCCellDatasource GetDataSource(NCCellContext context, NCCellInstr instruction);

    /// <summary>
    /// None is 0 and T0 is 1, and later members count up from there, so T5W is 8.
    /// </summary>
    enum Dot7Class { None = 0, T0 = 1, T1, T2, T3, T4N, T4W, T5N, T5W };

    enum PortGroupType { Voltage, Current };

    partial class Pattern
    {
        // Fields
        public readonly int Length;
        /// <summary>
        /// Value holds the expected bits, and Mask has a 1 at each position that must match. X
        /// positions are 0 in both.
        /// </summary>
        public IntValue Value;
        public IntValue Mask;
        public int LineNo;
        private List<String> m_errors;

        // Properties
        public IEnumerable<String> Errors
        {
            // Returns an empty sequence when no error was recorded, so callers need no null check.
            get { return ((m_errors == null) ? Enumerable.Empty<String>() : m_errors); }
        }

        // Methods
        public bool Match(IntValue matchVal)
        {
            // Compares in chunks of up to 32 bits from bit 0 upward and ignores positions whose
            // mask bit is 0. For example, value 100 with mask 101 (pattern 1X0) matches input 110,
            // because both masked sides give 100, but does not match input 111.
            int ofs = 0;
            do
            {
                // The last chunk takes whatever bits remain, so a 40-bit pattern is checked as 32
                // bits and then 8.
                int count = Length - ofs;
                if (count > 32)
                    count = 32;
                uint input = (uint)matchVal.GetValue((uint)ofs, (uint)count);
                uint val = (uint)Value.GetValue((uint)ofs, (uint)count);
                uint mask = (uint)Mask.GetValue((uint)ofs, (uint)count);
                if ((mask & input) != (mask & val))
                    return false;
                ofs += count;
            }
            while (ofs < Length);
            return true;
        }
        /// <summary>
        /// Builds value and mask from pattern text, reading right to left so the last character
        /// becomes bit 0. For example, 1X0 gives value 100 and mask 101 in binary, and the
        /// pattern's Length is the text length.
        /// </summary>
        public static Pattern Parse(String str)
        {
            int index;
            Pattern pattern = new Pattern(str.Length);
            IntValueBuilder value = new IntValueBuilder(new IntValue(), (uint)str.Length);
            IntValueBuilder mask = new IntValueBuilder(new IntValue(), (uint)str.Length);
            index = 0;
            while (index < str.Length)
            {
                // The index counts from the right end of the string, which makes the rightmost
                // character the least significant bit.
                char ch = str[str.Length - index - 1];
                switch (ch)
                {
                case '0':
                    value[index] = false;
                    mask[index] = true;
                    break;
                case '1':
                    value[index] = true;
                    mask[index] = true;
                    break;
                default:
                    // X in either case clears both bits, so Match ignores that position.
                    if (char.ToUpperInvariant(ch) == 'X')
                    {
                        value[index] = false;
                        mask[index] = false;
                    }
                    else
                    {
                        // An invalid character assigns neither bit and only records an error.
                        // Parsing continues, so each bad character gets its own message and a
                        // pattern is still returned.
                        pattern.AddError(String.Format("Invalid character in pattern: '{0}'.", ch.ToString()));
                    }
                    break;
                }
                index++;
            }
            pattern.Value = value;
            pattern.Mask = mask;
            return pattern;
        }
        /// <summary>
        /// Renders binary text with X wherever the mask text has 0. Both strings are aligned from
        /// the left and characters are replaced only within the shorter length, so value text 100
        /// with mask text 101 gives 1X0.
        /// </summary>
        public override string ToString()
        {
            int index;
            StringBuilder builder = new StringBuilder(Value.ToString(2));
            String mask = Mask.ToString(2);
            int length = ((mask.Length < builder.Length) ? mask.Length : builder.Length);
            index = 0;
            if (index < length)
            {
                do
                {
                    if (mask[index] == '0')
                        builder[index] = 'X';
                    index++;
                }
                while (index < length);
            }
            return builder.ToString();
        }

        // Helpers
        private void AddError(String error)
        {
            // The error list is created on the first error, so patterns without errors never
            // allocate one.
            if (m_errors == null)
                m_errors = new List<String>(1);
            m_errors.Add(error);
        }
    }

    /// <summary>
    /// Associates a mapping name with its collection of port-to-pin maps.
    /// </summary>
    class PinMapping
    {
        // Fields
        public String Name;
        public PortMapCollection PortMaps;

        // Constructors
        public PinMapping(String name, PortMapCollection maps)
        {
            Name = name;
            PortMaps = maps;
        }
    }

    class PortId
    {
        // Fields
        public String Name;

        // Constructors
        public PortId(String name)
        {
            Name = name;
        }

        // Methods
        public override String ToString()
        {
            return Name;
        }
        public override bool Equals(Object right)
        {
            PortId port = right as PortId;
            // Names are compared with ordinal, case-insensitive rules.
            return ((port != null) && String.Equals(Name, port.Name, StringComparison.OrdinalIgnoreCase));
        }

        // Helpers
        public override int GetHashCode()
        {
            // Uses the same case-insensitive comparer as Equals, so names that differ only in case
            // hash alike.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(Name);
        }

    }

    partial class SubscriptedPortId : PortId
    {
        // Fields
        public int Subscript;

        // Methods
        public override String ToString()
        {
            int subsc = Subscript;
            // Formats as the name followed by the subscript in parentheses, for example D(3).
            return String.Format("{0}({1})", Name, subsc.ToString());
        }
        public override bool Equals(Object right)
        {
            // Equal only to another subscripted id with the same subscript and a name that matches
            // without regard to case.
            SubscriptedPortId port = right as SubscriptedPortId;
            return (((port != null) && (Subscript == port.Subscript))
                    && String.Equals(Name, port.Name, StringComparison.OrdinalIgnoreCase));
        }

        // Helpers
        public override int GetHashCode()
        {
            // Shifts the name hash left by 8 and XORs in the subscript, so ids that share a name
            // still differ in their low bits. For example, subscripts 0 and 3 give hashes that
            // differ by 3.
            return (StringComparer.OrdinalIgnoreCase.GetHashCode(Name) << 8) ^ Subscript;
        }
    }

    /// <summary>
    /// A port as written in the source. The constructor used decides whether a plain or a
    /// subscripted id is stored.
    /// </summary>
    class PortRef
    {
        // Fields
        public readonly PortId Id;
        public int LineNo;

        // Constructors
        public PortRef(String name, int subscript)
        {
            Id = new SubscriptedPortId(name, subscript);
        }
        public PortRef(String name)
        {
            Id = new PortId(name);
        }

        // Methods
        public override String ToString()
        {
            return Id.ToString();
        }
        public override bool Equals(Object right)
        {
            if (right == null)
                return false;
            PortRef ref2 = right as PortRef;
            // Delegates to the id's Equals, so the name is compared without regard to case and the
            // subscript is included when present.
            return (ref2 != null) && Id.Equals(ref2.Id);
        }

    }

    class ScanPortSpec
    {
        // Fields
        public PortRef Port;
        public NCPinType Type;

        // Constructors
        public ScanPortSpec(PortRef p, NCPinType t)
        {
            Port = p;
            Type = t;
        }
    }

    /// <summary>
    /// Holds a control cell index with a value and a result. Instances are immutable once built.
    /// </summary>
    struct DisableSpec
    {
        // Fields
        public readonly int CCellIndex;
        public readonly int Value;
        public readonly NCCellDisableResult Result;

        // Constructors
        public DisableSpec(int ccell, int value, NCCellDisableResult result)
        {
            this.CCellIndex = ccell;
            this.Value = value;
            this.Result = result;
        }
        /// <summary>
        /// When only the control cell index is known, Value stays 0 and Result takes its default.
        /// </summary>
        public DisableSpec(int ccell)
        {
            this.CCellIndex = ccell;
            this.Value = 0;
            this.Result = default(NCCellDisableResult);
        }
    }

    /// <summary>
    /// One parsed boundary cell. Type name, port, function and safe value are fixed at
    /// construction. CCell, MergedInputCell and ControlledCellCount link cells together, and
    /// RealCell and CellType hold the corresponding cell objects once they are assigned.
    /// </summary>
    class CellEntry
    {
        // Fields
        public int Index;
        public readonly String CellTypeName;
        public readonly PortRef Port;
        public readonly NCCellFunction Function;
        public int SafeValue;
        public DisableSpec Disable;
        public CellEntry CCell;
        /// <summary>
        /// Set by CellTable.Add when an input cell shares this cell's index.
        /// </summary>
        public CellEntry MergedInputCell;
        public int ControlledCellCount;
        public int LineNo;
        public NCCell RealCell;
        public NCCellType CellType;

        // Constructors
        public CellEntry(String type, PortRef port, NCCellFunction fn, int safe)
        {
            CellTypeName = type;
            Port = port;
            Function = fn;
            SafeValue = safe;
        }
    }

    partial class CellTable
    {
        // Fields
        private readonly List<CellEntry> m_table = new List<CellEntry>(1);

        // Constructors
        public CellTable(int size)
        {
            // size only sets the initial capacity; Count stays 0 until cells are stored.
            m_table = new List<CellEntry>(size);
        }
        public CellTable()
        {
        }


        /// <summary>
        /// Stores a cell at its Index. If the slot is taken, one of the two cells must have the
        /// INPUT function; the other cell keeps the slot and records the input cell in
        /// MergedInputCell. Two non-input cells raise BsdlParseException citing the rule. If both
        /// are INPUT, the new entry is treated as the merged input and the old entry stays in the
        /// slot.
        /// </summary>
        public void Add(CellEntry entry)
        {
            // A null entry is ignored.
            if (entry == null)
                return;
            CellEntry oldEntry = this[entry.Index];
            if (oldEntry != null)
            {
                CellEntry input = null;
                CellEntry output = null;
                if (entry.Function == NCCellFunction.INPUT)
                {
                    input = entry;
                    output = oldEntry;
                }
                else if (oldEntry.Function == NCCellFunction.INPUT)
                {
                    input = oldEntry;
                    output = entry;
                }
                if (input == null)
                    throw new BsdlParseException(String.Format("Duplicate cell {0} found.", entry.Index),
                                                 "1149.1-2001 B.8.14.4d");
                // The finally block records the merge even when CheckMergedCells throws, so the
                // table is updated before the exception propagates.
                try
                {
                    CheckMergedCells(input, output);
                }
                finally
                {
                    output.MergedInputCell = input;
                    this[entry.Index] = output;
                }
            }
            else
                this[entry.Index] = entry;
        }

        // Indexer
        public CellEntry this[int index]
        {
            get
            {
                // Reading past the end returns null instead of throwing, so absent cell numbers
                // look like empty slots.
                if (index >= m_table.Count)
                    return null;
                return m_table[index];
            }
            set
            {
                // Writing past the end pads the list with nulls up to the index. For example, with
                // Count 2, setting index 5 adds entries for 2 through 5, stores the cell at 5, and
                // Count becomes 6.
                if (index >= m_table.Count)
                {
                    // The capacity is doubled once before padding; the list still grows as needed
                    // while the nulls are added.
                    if (index >= m_table.Capacity)
                        m_table.Capacity = m_table.Capacity << 1;
                    if (index >= m_table.Count)
                    {
                        do
                        {
                            m_table.Add(null);
                        }
                        while (index >= m_table.Count);
                    }
                }
                m_table[index] = value;
            }
        }
        public int Count
        {
            get
            {
                // Count is one past the highest index ever written, including null gaps.
                return m_table.Count;
            }
        }
    }

    /// <summary>
    /// A declared port. Usage starts at Unused, and the cell, pin and AC fields stay null, zero or
    /// false until they are set.
    /// </summary>
    class Port
    {
        // Fields
        public PortId Id;
        public PortSpec Spec;
        public PortUsage Usage;
        public String PinNum;
        public CellEntry InputCell;
        public CellEntry OutputCell;
        public CellEntry ControlCell;
        public List<CellEntry> ObserveCells;
        public CellEntry ACSelectCell;
        public CellEntry SelectedACInputCell;
        public double LPtime;
        public double HPtime;
        public bool OnChip;
        public bool IsACCell;

        public NCPin RealPin;
        public bool IsGroupedMinus;
        public Port GroupedPort;

        // Constructors
        public Port(PortId id, PortSpec spec)
        {
            Id = id;
            Spec = spec;
            Usage = PortUsage.Unused;
        }

        // Methods
        public override String ToString()
        {
            return Id.ToString();
        }
        public void AddObserveCell(CellEntry observeCell)
        {
            // The observe list is created on first use, so null means no observe cell was added.
            if (ObserveCells == null)
                ObserveCells = new List<CellEntry>(1);
            ObserveCells.Add(observeCell);
        }
    }

    /// <summary>
    /// Pairs the plus and minus ports of a group. GroupType is set after construction.
    /// </summary>
    class PortGroup
    {
        // Fields
        public PortGroupType GroupType;
        public readonly PortRef PortPlus;
        public readonly PortRef PortMinus;

        // Constructors
        public PortGroup(PortRef plus, PortRef minus)
        {
            PortPlus = plus;
            PortMinus = minus;
        }
    }

    /// <summary>
    /// Either a standard instruction identified by its type, or a user instruction identified by
    /// name whose type is USER.
    /// </summary>
    class JtagInstruction
    {
        // Fields
        public readonly NCInstruction Type;
        private readonly String m_name;
        public static String[] Instructions1532 =
        {
            "ISC_ENABLE",
            "ISC_DISABLE",
            "ISC_PROGRAM",
            "ISC_NOOP",
            "ISC_READ",
            "ISC_ERASE",
            "ISC_PROGRAM_USERCODE",
            "ISC_DISCHARGE",
            "ISC_PROGRAM_DONE",
            "ISC_ERASE_DONE",
            "ISC_PROGRAM_SECURITY",
            "ISC_READ_INFO",
            "ISC_DATA_SHIFT",
            "ISC_SETUP",
            "ISC_ADDRESS_SHIFT",
            "ISC_INCREMENT" 
        };

        // Constructors
        public JtagInstruction(String name)
        {
            Type = NCInstruction.USER;
            m_name = name;
        }
        public JtagInstruction(NCInstruction type)
        {
            Type = type;
            m_name = null;
        }

        // Methods
        public override String ToString()
        {
            // USER instructions print their name, UNDEFINED prints a placeholder, and any other
            // type prints its enum name.
            switch (Type)
            {
            case NCInstruction.USER:
                return m_name;
            case NCInstruction.UNDEFINED:
                return "<undefined>";
            }
            return Type.ToString();
        }
        public override bool Equals(Object other)
        {
            JtagInstruction instruction = other as JtagInstruction;
            return ((instruction != null) && Equals(instruction));
        }
        /// <summary>
        /// Equal when the types match and the names match ignoring case. Standard instructions both
        /// hold a null name, which String.Equals treats as equal.
        /// </summary>
        public bool Equals(JtagInstruction other)
        {
            bool zero;
            if (this.Type == other.Type)
                zero = String.Equals(m_name, other.m_name, StringComparison.OrdinalIgnoreCase);
            else
                zero = false;
            return zero;
        }
    }

    /// <summary>
    /// Pairs an instruction with the list of bit patterns given as its opcodes.
    /// </summary>
    class Opcode
    {
        // Fields
        public readonly JtagInstruction Instruction;
        public readonly List<Pattern> Patterns;
        public int LineNo;

        // Constructors
        public Opcode(JtagInstruction instruction, List<Pattern> patterns)
        {
            Instruction = instruction;
            Patterns = patterns;
            LineNo = 0;
        }

        // Methods
        public void Merge(Opcode op)
        {
            // Appends the other opcode's patterns. Its instruction and line number are not taken
            // over.
            Patterns.AddRange(op.Patterns);
        }
    }

    class Dot6PortItem
    {
        // Fields
        public readonly PortRef Port;
        public readonly int LineNo;
        public readonly List<int> TestReceiverCellNos;

        // Constructors
        public Dot6PortItem(PortRef port, int lineNo)
        {
            Port = port;
            LineNo = lineNo;
            // The list of cell numbers starts empty.
            TestReceiverCellNos = new List<int>(1);
        }
    }

    class Dot6PortList
    {
        // Fields
        public List<Dot6PortItem> Ports;
        public Dot6PortProperties Properties;
    }

    /// <summary>
    /// ACSelect of -1 means not set, and the nullable constants are null when not given.
    /// </summary>
    class Dot6PortProperties
    {
        // Fields
        public int ACSelect = -1;
        public double? LPConstant;
        public double? HPConstant;
        public bool OnChip;

        // Constructors
        public Dot6PortProperties() { }
        public Dot6PortProperties(int acSel, double? lpc, double? hpc, bool onChip)
        {
            ACSelect = acSel;
            LPConstant = lpc;
            HPConstant = hpc;
            OnChip = onChip;
        }

        // Methods
        public void MergeProperties(Dot6PortProperties other)
        {
            // Copies only the values set in other: ACSelect when it is not negative, each constant
            // when present, and OnChip only when true, so a merge never clears OnChip. For
            // example, merging {ACSelect -1, LP 2.0} into {ACSelect 5, LP null} gives ACSelect 5
            // and LP 2.0.
            int acsel = other.ACSelect;
            if (acsel >= 0)
                ACSelect = acsel;
            if (other.LPConstant.HasValue)
                LPConstant = other.LPConstant;
            if (other.HPConstant.HasValue)
                HPConstant = other.HPConstant;
            if (other.OnChip)
                OnChip = true;
        }
    }

    /// <summary>
    /// Maps one port name to its pin names. Key returns PortName, so the port name is the lookup
    /// key in a PortMapCollection.
    /// </summary>
    class PortMap : IHasKey
    {
        // Fields
        public readonly String PortName;
        public readonly bool IsVector;
        public readonly List<String> Pins;
        // Populated as map is resolved
        public int LineNo;
        public PortSpec Port;

        // Constructors
        public PortMap(String name, List<String> pins, bool isVector)
        {
            PortName = name;
            IsVector = isVector;
            Pins = pins;
        }

        // Properties
        public virtual String Key
        {
            get { return PortName; }
        }
    }

    class PortMapCollection : CaselessStringKeyCollection<PortMap>
    {
    }

    /// <summary>
    /// The single-pin form is a scalar. The list form is a vector and keeps the given list rather
    /// than copying it.
    /// </summary>
    class PortMapPinList
    {
        // Fields
        public readonly List<String> Pins;
        public readonly bool IsVector;

        // Constructors
        public PortMapPinList(String pin)
        {
            Pins = new List<String>();
            IsVector = false;
            Pins.Add(pin);
        }
        public PortMapPinList(List<String> pins)
        {
            Pins = pins;
            IsVector = true;
        }
    }

    /// <summary>
    /// Links a register with the instructions that use it, each paired with a capture pattern.
    /// </summary>
    class RegisterAssociation
    {
        // Fields
        public readonly RegisterDef Register;
        public readonly List<RegisterInstrCapture> Instructions;
        public int LineNo;

        // Constructors
        public RegisterAssociation(RegisterDef def, List<RegisterInstrCapture> instrs)
        {
            Register = def;
            Instructions = instrs;
        }
    }


    class RegisterDef : IHasKey
    {
        // Fields
        public readonly RegisterDefType RegisterType;
        public readonly String Name;
        public int Width;

        // Properties
        public virtual String Key
        {
            // The key is the display text: the name for user registers and the type name for all
            // others.
            get { return ToString(); }
        }

        // Constructors
        public RegisterDef(String name)
        {
            RegisterType = RegisterDefType.User;
            Name = name;
            Width = 0;
        }
        public RegisterDef(RegisterDefType type)
        {
            RegisterType = type;
            Name = null;
            Width = 0;
        }

        // Methods
        public override String ToString()
        {
            // User registers print their name; every other type prints its enum name.
            switch (RegisterType)
            {
            case RegisterDefType.User:
                return Name;
            case RegisterDefType.Boundary:
                return RegisterDefType.Boundary.ToString();
            case RegisterDefType.Bypass:
                return RegisterDefType.Bypass.ToString();
            case RegisterDefType.Device_Id:
                return RegisterDefType.Device_Id.ToString();
            }
            return RegisterType.ToString();
        }
    }

    /// <summary>
    /// Pairs an instruction with its capture pattern. Capture can still be replaced after
    /// construction.
    /// </summary>
    class RegisterInstrCapture
    {
        // Fields
        public readonly JtagInstruction Instruction;
        public Pattern Capture;

        // Constructors
        public RegisterInstrCapture(JtagInstruction instr, Pattern capture)
        {
            Instruction = instr;
            Capture = capture;
        }
    }
}
