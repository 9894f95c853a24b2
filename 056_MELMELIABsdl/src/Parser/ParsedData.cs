using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// Everything the description parser reads from a BSDL file, before validation and before the
    /// component is built from it.
    /// </summary>
    internal class ParsedData
    {
        private readonly List<NCCellType> m_userCellTypes = new List<NCCellType>();

        public string EntityName { get; set; } = "";
        public SpecVersion Spec { get; set; }
        /// <summary>True once the standard was named by a use statement.</summary>
        public bool SeenSpec { get; set; }
        public ConformanceVersion Conformance { get; set; }
        public bool Dot6 { get; set; }
        public bool Dot7 { get; set; }
        public Dot7Class TapClass { get; set; }

        public PortSpecCollection PortSpecs { get; set; } = new PortSpecCollection();
        public PortCollection Ports { get; } = new PortCollection();
        public List<PortGroup> GroupedPorts { get; set; }
        public TapPortCollection TapPorts { get; } = new TapPortCollection();
        public double TckFrequency { get; set; }

        public string DefaultPinMap { get; set; }
        public List<PinMapping> PinMaps { get; } = new List<PinMapping>();
        public PinMapping SelectedPinMap { get; set; }

        public ComplianceSetting Compliance { get; set; }

        public uint InstructionLength { get; set; }
        public List<Opcode> Opcodes { get; set; }
        public List<Pattern> InstructionCapture { get; set; }
        public List<JtagInstruction> PrivateInstructions { get; set; }
        public InstructionCollection.Builder Instructions { get; } = new InstructionCollection.Builder();
        public string ClampInstruction { get; set; }
        public string HighzInstruction { get; set; }
        public Pattern Idcode { get; set; }
        public Pattern Usercode { get; set; }

        public uint BoundaryLength { get; set; }
        public uint ResetBoundaryLength { get; set; }
        /// <summary>The boundary register: one segment, or the 1149.1-2013 BOUNDARY_SEGMENT list.</summary>
        public List<BoundarySegment> BoundaryRegister { get; } = new List<BoundarySegment>();
        public bool IsAssembledBoundaryRegister { get; set; }

        public RegisterCollection Registers { get; } = new RegisterCollection();
        public List<RegisterAssociation> RegisterAssociations { get; set; }
        public List<MnemonicGroup> Mnemonics { get; } = new List<MnemonicGroup>();
        public List<RegisterFieldSet> RegisterFields { get; } = new List<RegisterFieldSet>();
        public List<RegisterAssembly> RegisterAssemblies { get; set; } = new List<RegisterAssembly>();
        public List<RegisterAnnotationList> RegisterAnnotations { get; set; }
        public List<SysClockRequirement> SysClockRequirements { get; set; } = new List<SysClockRequirement>();

        public double ExtestPulseMinTime { get; set; }
        public int ExtestPulseNumPulses { get; set; }
        public double ExtestTrainMaxTime { get; set; }
        public int ExtestTrainNumPulses { get; set; }
        public List<Dot6PortList> Dot6PinInfoList { get; set; }

        /// <summary>The four 1149.7 configuration registers (CNFG0 to CNFG3); null until one is given.</summary>
        public Pattern[] Dot7ConfigRegisters { get; private set; }

        public void SetDot7ConfigRegister(int index, Pattern pattern)
        {
            Dot7ConfigRegisters ??= new Pattern[4];
            Dot7ConfigRegisters[index] = pattern;
        }

        /// <summary>Cell types defined in the user packages the file uses.</summary>
        public IEnumerable<NCCellType> UserCellTypes => m_userCellTypes;

        public void AddUserCellTypes(IEnumerable<NCCellType> cellTypes) => m_userCellTypes.AddRange(cellTypes);
    }

    /// <summary>
    /// A bit pattern of an opcode, capture or compliance value: Value holds the bits and Mask is 1
    /// where the bit is given (0 for X).
    /// </summary>
    internal sealed class Pattern : IEquatable<Pattern>
    {
        private List<string> m_errors;

        /// <summary>"No pattern given".</summary>
        public static Pattern Null { get; } = new Pattern(0);

        public Pattern(int length)
        {
            Length = length;
            Value = new IntValue(0ul, (uint)length);
            Mask = new IntValue(0ul, (uint)length);
        }

        public int Length { get; }
        public IntValue Value { get; private set; }
        public IntValue Mask { get; private set; }
        public int LineNo { get; set; }
        public IEnumerable<string> Errors => (IEnumerable<string>)m_errors ?? Array.Empty<string>();

        /// <summary>
        /// Reads a pattern written most significant bit first in 0, 1 and X: "10X" gives bit 0 = X,
        /// bit 1 = 0, bit 2 = 1. Bad characters are recorded in <see cref="Errors"/>.
        /// </summary>
        public static Pattern ParseOldStyle(string str, int lineNo)
        {
            var pattern = new Pattern(str.Length) { LineNo = lineNo };
            var value = new IntValueBuilder(default(IntValue), (uint)str.Length);
            var mask = new IntValueBuilder(default(IntValue), (uint)str.Length);
            for (int index = 0; index < str.Length; index++)
            {
                char ch = str[str.Length - index - 1];
                switch (char.ToUpperInvariant(ch))
                {
                    case '0': value[index] = false; mask[index] = true; break;
                    case '1': value[index] = true; mask[index] = true; break;
                    case 'X': value[index] = false; mask[index] = false; break;
                    default: pattern.AddError($"Invalid character in pattern: '{ch}'."); break;
                }
            }
            pattern.Value = value;
            pattern.Mask = mask;
            return pattern;
        }

        /// <summary>
        /// Reads a 1149.1-2013 pattern: binary digits, or hexadecimal digits after "0X", either
        /// with X for unknown digits and "_" between digits.
        /// </summary>
        public static Pattern ParseNewStyle(string str, int lineNo)
        {
            string text = str.Replace("_", "");
            if (text.StartsWith("0X", StringComparison.OrdinalIgnoreCase))
            {
                var bits = new System.Text.StringBuilder();
                foreach (char ch in text.Substring(2))
                {
                    if (char.ToUpperInvariant(ch) == 'X')
                        bits.Append("XXXX");
                    else if (Uri.IsHexDigit(ch))
                        bits.Append(Convert.ToString(Convert.ToInt32(ch.ToString(), 16), 2).PadLeft(4, '0'));
                    else
                        bits.Append(ch);
                }
                text = bits.ToString();
            }
            else if (text.StartsWith("0B", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(2);
            }
            return ParseOldStyle(text, lineNo);
        }

        /// <summary>True when the given bits equal the pattern wherever the pattern gives a bit.</summary>
        public bool Matches(IntValue bits)
        {
            for (uint i = 0; i < Length; i++)
            {
                if (Mask.GetBit(i) && bits.GetBit(i) != Value.GetBit(i))
                    return false;
            }
            return true;
        }

        /// <summary>True when some value matches both patterns.</summary>
        public bool Overlaps(Pattern other)
        {
            int length = Math.Min(Length, other.Length);
            for (uint i = 0; i < length; i++)
            {
                if (Mask.GetBit(i) && other.Mask.GetBit(i) && Value.GetBit(i) != other.Value.GetBit(i))
                    return false;
            }
            return true;
        }

        private void AddError(string error) => (m_errors ??= new List<string>(1)).Add(error);

        public bool Equals(Pattern other) => other != null && Length == other.Length && Value.Equals(other.Value) && Mask.Equals(other.Mask);
        public override bool Equals(object obj) => Equals(obj as Pattern);
        public override int GetHashCode() => HashCode.Combine(Length, Value);

        public override string ToString()
        {
            var chars = new char[Length];
            for (int i = 0; i < Length; i++)
            {
                uint bit = (uint)(Length - 1 - i);
                chars[i] = !Mask.GetBit(bit) ? 'X' : Value.GetBit(bit) ? '1' : '0';
            }
            return new string(chars);
        }
    }

    internal enum TdrType
    {
        User,
        Bypass,
        Boundary,
        DeviceId,
        Ecid,
        InitData,
        InitStatus,
        ResetSelect,
        TmpStatus,
    }

    internal static class TdrTypeExtensions
    {
        /// <summary>The register name a BSDL file uses for a standard register.</summary>
        public static string DisplayName(this TdrType type) => type switch
        {
            TdrType.Bypass => "BYPASS",
            TdrType.Boundary => "BOUNDARY",
            TdrType.DeviceId => "DEVICE_ID",
            TdrType.Ecid => "ECIDCODE",
            TdrType.InitData => "INIT_DATA",
            TdrType.InitStatus => "INIT_STATUS",
            TdrType.ResetSelect => "RESET_SELECT",
            TdrType.TmpStatus => "TMP_STATUS",
            _ => "USER",
        };

        /// <summary>The standard registers 1149.1-2013 added.</summary>
        public static bool Is2013(this TdrType type) =>
            type == TdrType.Ecid || type == TdrType.InitData || type == TdrType.InitStatus ||
            type == TdrType.ResetSelect || type == TdrType.TmpStatus;

        /// <summary>Standard registers whose length the description gives (1149.1-2013).</summary>
        public static bool IsStandardVariable(this TdrType type) =>
            type == TdrType.Ecid || type == TdrType.InitData || type == TdrType.InitStatus || type == TdrType.ResetSelect;

        public static string DisplayDescription(this TdrType type) => type switch
        {
            TdrType.Bypass => "bypass",
            TdrType.Boundary => "boundary",
            TdrType.DeviceId => "device identification",
            TdrType.Ecid => "electronic chip identification",
            TdrType.InitData => "initialization data",
            TdrType.InitStatus => "initialization status",
            TdrType.ResetSelect => "reset selection",
            TdrType.TmpStatus => "test mode persistence status",
            _ => "user-defined",
        };
    }

    /// <summary>The register kinds a register assembly can be (the boundary register is the one that matters).</summary>
    internal static class RegisterAssemblyType
    {
        public const TdrType Boundary = TdrType.Boundary;
    }

    internal enum RegisterLengthType
    {
        None,
        Value,
        Deferred,
    }

    /// <summary>A register length: not given, given, or deferred to the register's fields or assembly.</summary>
    internal readonly struct RegisterLength : IEquatable<RegisterLength>
    {
        public static RegisterLength None { get; } = default;
        public static RegisterLength Deferred { get; } = new RegisterLength(RegisterLengthType.Deferred, 0);

        private RegisterLength(RegisterLengthType type, uint value)
        {
            Type = type;
            m_value = value;
        }

        public RegisterLength(uint length) : this(RegisterLengthType.Value, length)
        {
        }

        private readonly uint m_value;

        public RegisterLengthType Type { get; }
        public bool HasValue => Type == RegisterLengthType.Value;
        public uint Value => HasValue ? m_value : throw new InvalidOperationException("The register length is not given.");

        public bool Equals(RegisterLength other) => Type == other.Type && m_value == other.m_value;
        public override bool Equals(object obj) => obj is RegisterLength other && Equals(other);
        public override int GetHashCode() => HashCode.Combine(Type, m_value);
        public static bool operator ==(RegisterLength a, RegisterLength b) => a.Equals(b);
        public static bool operator !=(RegisterLength a, RegisterLength b) => !a.Equals(b);
        public override string ToString() => HasValue ? m_value.ToString() : Type.ToString();
    }

    /// <summary>A test data register named by the file, a standard one or a user one.</summary>
    internal sealed class TestDataRegister : IHasKey
    {
        public TestDataRegister(TdrType type, int lineNo)
            : this(type, type.DisplayName(), lineNo)
        {
        }

        public TestDataRegister(string name, int lineNo)
            : this(StandardType(name), name, lineNo)
        {
        }

        private TestDataRegister(TdrType type, string name, int lineNo)
        {
            RegisterType = type;
            Name = name;
            LineNo = lineNo;
        }

        private static TdrType StandardType(string name) =>
            Enum.GetValues(typeof(TdrType)).Cast<TdrType>().FirstOrDefault(t => t != TdrType.User && t.DisplayName().BsdlEquals(name));

        public TdrType RegisterType { get; }
        public string Name { get; }
        public string Key => Name;
        public int LineNo { get; }
        public RegisterLength DefinedLength { get; set; }
        /// <summary>The length worked out from the register's definition.</summary>
        public uint ActualLength { get; set; }
        public string Description => RegisterType == TdrType.User ? Name : RegisterType.DisplayDescription();

        public override string ToString() => Name;
    }

    /// <summary>The test data registers of the device by name (ignoring case).</summary>
    internal sealed class RegisterCollection : CaselessStringKeyCollection<TestDataRegister>
    {
    }

    /// <summary>The instruction names the validators look for.</summary>
    internal static class InstructionName
    {
        public const string INTEST = "INTEST";
        public const string RUNBIST = "RUNBIST";
    }

    /// <summary>1149.7 TAP classes.</summary>
    internal enum Dot7Class
    {
        T0,
        T1,
        T2,
        T3,
        T4N,
        T4W,
        T5N,
        T5W,
    }

    /// <summary>The edition of 1149.1 the COMPONENT_CONFORMANCE attribute names; values in edition order.</summary>
    internal enum ConformanceVersion
    {
        Unknown,
        STD_1149_1_1990,
        STD_1149_1_1993,
        STD_1149_1_2001,
        STD_1149_1_2013,

        Bsdl2001 = STD_1149_1_2001,
    }

    internal enum PortGroupType
    {
        Voltage,
        Current,
    }

    /// <summary>The input behaviour given for a boundary cell (1149.1-2013 INPUT / disable specs).</summary>
    internal enum InputSpec
    {
        KeepDefault,
        None,
        Extern0,
        Extern1,
        Pull0,
        Pull1,
        Open0,
        Open1,
        OpenX,
        Keeper,
        Expect0,
        Expect1,
    }

    /// <summary>Capabilities of a register field's cells (1149.1-2013 field attributes), as flags.</summary>
    [Flags]
    internal enum CellCapabilities
    {
        Default = 0,
        NoPi = 0x1,
        NoPo = 0x2,
        NoUpdate = 0x4,
        Monitor = 0x8,
        Pulse0 = 0x10,
        Pulse1 = 0x20,
        DelayPo = 0x40,
        NoRetain = 0x80,
        Shared = 0x100,
        TypeMask = 0x1FF,
        PorReset = 0x200,
        TrstReset = 0x400,
        TapReset = 0x800,
        ChReset = 0x1000,
        DomPor = 0x2000,
        HierReset = 0x4000,
        ResetMask = 0x7E00,
    }

    internal enum ValueAssignmentType
    {
        None,
        Captures,
        Default,
        Safe,
        ResetVal,
        User,
    }

    internal enum AssociationType
    {
        Domain,
        DomainExternal,
        Segment,
    }

    /// <summary>A PREFIX entry of a register field list: the prefix (and count) for the field names that follow.</summary>
    internal sealed class PrefixStatement
    {
        public PrefixStatement(uint count, string prefix, int lineNo)
        {
            Count = count;
            Prefix = prefix;
            LineNo = lineNo;
        }

        public uint Count { get; }
        public string Prefix { get; }
        public int LineNo { get; }
    }

    /// <summary>A REGISTER_FIELDS entry: a named set of fields of a given length.</summary>
    internal sealed record RegisterFieldSet
    {
        public RegisterFieldSet(string name, uint length, IEnumerable<object> elements, int lineNo)
        {
            Name = name;
            Length = length;
            LineNo = lineNo;
            var items = Flatten(elements).ToList();
            Fields = items.OfType<RegisterField>().ToList();
            Prefixes = items.OfType<PrefixStatement>().ToList();
        }

        private static IEnumerable<object> Flatten(IEnumerable<object> elements) =>
            elements.SelectMany(e => e is IEnumerable<object> inner && !(e is string) ? Flatten(inner) : new[] { e });

        public string Name { get; }
        public uint Length { get; }
        public int LineNo { get; }
        public List<RegisterField> Fields { get; init; }
        public List<PrefixStatement> Prefixes { get; init; }
        /// <summary>True for the field sets of excludable segments (SEGSEL, SEGMUX ...), which may be in the boundary register.</summary>
        public bool IsExcluding { get; init; }
    }

    /// <summary>A REGISTER_ASSEMBLY entry: a register built from segments, fields and instances.</summary>
    internal sealed class RegisterAssembly
    {
        public RegisterAssembly(string name, List<RegisterElement> elements, int lineNo)
        {
            Name = name;
            Elements = elements;
            LineNo = lineNo;
            Type = name.BsdlEquals(TdrType.Boundary.DisplayName()) ? TdrType.Boundary : TdrType.User;
        }

        public string Name { get; }
        public List<RegisterElement> Elements { get; private set; }
        public int LineNo { get; }
        public TdrType Type { get; }
        /// <summary>The USING statements of the assembly, kept apart from its elements.</summary>
        public List<RegisterElement.UsingStatement> Usings { get; } = new List<RegisterElement.UsingStatement>();

        /// <summary>Moves the USING statements out of the element list.</summary>
        public RegisterAssembly ExpandNames()
        {
            Usings.AddRange(Elements.OfType<RegisterElement.UsingStatement>());
            Elements = Elements.Where(e => !(e is RegisterElement.UsingStatement)).ToList();
            return this;
        }
    }

    /// <summary>An instruction and the value the register captures under it.</summary>
    internal sealed class RegisterInstrCapture
    {
        public RegisterInstrCapture(JtagInstruction instruction, Pattern capture)
        {
            Instruction = instruction;
            Capture = capture == Pattern.Null ? null : capture;
        }

        public JtagInstruction Instruction { get; }
        /// <summary>Null when there is no capture value (or a standard instruction's was removed).</summary>
        public Pattern Capture { get; set; }
    }

    /// <summary>A REGISTER_ACCESS / REGISTER_ASSOCIATION entry: a register and the instructions that select it.</summary>
    internal sealed class RegisterAssociation
    {
        public RegisterAssociation(TestDataRegister register, List<RegisterInstrCapture> instructions, int lineNo)
        {
            Register = register;
            Instructions = instructions;
            LineNo = lineNo;
        }

        public TestDataRegister Register { get; }
        public List<RegisterInstrCapture> Instructions { get; }
        public int LineNo { get; }
    }

    /// <summary>A SYSCLOCK_REQUIREMENTS entry: the frequency range a system clock port needs under some instructions.</summary>
    internal sealed class SysClockRequirement
    {
        public SysClockRequirement(PortRef port, double minFreq, double maxFreq, List<JtagInstruction> instructions, int lineNo)
        {
            Port = port;
            MinFreq = minFreq;
            MaxFreq = maxFreq;
            Instructions = instructions;
            LineNo = lineNo;
        }

        public PortRef Port { get; }
        public double MinFreq { get; }
        public double MaxFreq { get; }
        public List<JtagInstruction> Instructions { get; }
        public int LineNo { get; }
    }

    /// <summary>An annotation of a register (1149.1-2013 REGISTER_ANNOTATIONS-style information).</summary>
    internal abstract class RegisterAnnotation
    {
        /// <summary>A measurement unit: the pattern it applies to, its scale and its name.</summary>
        public sealed class Unit : RegisterAnnotation
        {
            public Unit(string name, Pattern pattern, double? scale, string unitName)
            {
                Name = name;
                Pattern = pattern;
                Scale = scale;
                UnitName = unitName;
            }

            public string Name { get; }
            public Pattern Pattern { get; }
            public double? Scale { get; }
            public string UnitName { get; }
        }

        public sealed class User : RegisterAnnotation
        {
            public User(List<string> text) => Text = text;
            public List<string> Text { get; }
        }

        public sealed class Info : RegisterAnnotation
        {
            public Info(List<string> text) => Text = text;
            public List<string> Text { get; }
        }

        public sealed class Sysclock : RegisterAnnotation
        {
            public Sysclock(List<PortRef> ports) => Ports = ports;
            public List<PortRef> Ports { get; }
        }

        public sealed class Port : RegisterAnnotation
        {
            public Port(List<PortRef> ports) => Ports = ports;
            public List<PortRef> Ports { get; }
        }
    }

    /// <summary>The annotations published for one register (with its width, when given).</summary>
    internal sealed class RegisterAnnotationList
    {
        public RegisterAnnotationList(string publish, uint? width, List<RegisterAnnotation> annotations)
        {
            Publish = publish;
            Width = width;
            Annotations = annotations;
        }

        public string Publish { get; }
        public uint? Width { get; }
        public List<RegisterAnnotation> Annotations { get; }
    }
}
