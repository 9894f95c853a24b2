using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl
{
    /// <summary>How the description parser reports its findings.</summary>
    [Flags]
    public enum BsdlErrorOptions
    {
        None = 0,
        /// <summary>Registers of a failed parse are cleared from the component.</summary>
        ClearRegisters = 0x1,
        /// <summary>Ports with no boundary cell that are fixed (FAD) are made inputs.</summary>
        SetFadPinsToIn = 0x2,
        /// <summary>Messages name the board of the component.</summary>
        BoardName = 0x4,
        /// <summary>Messages name the component.</summary>
        ComponentRef = 0x8,
        /// <summary>Messages end with the clause of the standard they come from.</summary>
        SpecRef = 0x10,
        /// <summary>Problems are reported through Errors (asked for by callers; the parser always reports them).</summary>
        Report = 0x20,
        /// <summary>A caller's request that a failed parse throw (no code of this part reads it).</summary>
        Throw = 0x40,
    }

    /// <summary>Which pins the builder creates for ports the component's netlist does not have.</summary>
    public enum MissingPinsMode
    {
        /// <summary>Only ports whose pin is named in the pin map.</summary>
        CreateIfNamed,
        /// <summary>Only internal (unbonded) pins.</summary>
        CreateInternalOnly,
        /// <summary>Every port.</summary>
        CreateAll,
        /// <summary>Pins the BSDL file alone knows, marked as such.</summary>
        CreateBsdlOnly,

        /// <summary>The name the BSDL library uses for CreateAll.</summary>
        Full = CreateAll,
    }

    /// <summary>What a port is used for, as flags collected by the validators.</summary>
    [Flags]
    internal enum PortUsage
    {
        None = 0,
        ScanPort = 0x1,
        Boundary = 0x2,
        Compliance = 0x4,
        Grouped = 0x8,
    }

    /// <summary>A named entry of the port list: a single port or a vector of them.</summary>
    internal abstract class PortBase : IHasKey
    {
        protected PortBase(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Key => Name;

        /// <summary>The ports of the entry: the port itself, or the ports of a vector.</summary>
        public abstract IEnumerable<Port> Ports { get; }
    }

    /// <summary>One port (one bit of a vector) with the boundary cells and pin assigned to it.</summary>
    internal class Port : PortBase
    {
        private readonly List<CellEntry> m_observeCells = new List<CellEntry>();

        public Port(PortSpec spec) : this(new Parser.PortId(spec.Name), spec)
        {
        }

        public Port(Parser.PortId id, PortSpec spec) : base(id.Name)
        {
            Id = id;
            Spec = spec;
        }

        public Parser.PortId Id { get; }

        public PortSpec Spec { get; }

        public override IEnumerable<Port> Ports { get { yield return this; } }

        /// <summary>The package pin of the port, from the selected pin map.</summary>
        public PinDesc Pin { get; set; }

        /// <summary>The component pin made for the port (null until the component is built, or if the pin is missing).</summary>
        public NCPin RealPin { get; set; }

        public PortUsage Usage { get; set; }

        public CellEntry InputCell { get; set; }
        public CellEntry OutputCell { get; set; }
        public CellEntry ControlCell { get; set; }
        public IReadOnlyList<CellEntry> ObserveCells => m_observeCells;

        public void AddObserveCell(CellEntry cell) => m_observeCells.Add(cell);

        /// <summary>1149.6: the port has AC test cells, selected by its AC select cell.</summary>
        public bool IsACCell { get; set; }
        public CellEntry ACSelectCell { get; set; }
        public CellEntry SelectedACInputCell { get; set; }
        public double HPtime { get; set; }
        public double LPtime { get; set; }
        public bool OnChip { get; set; }

        /// <summary>The other port of a differential pair.</summary>
        public Port GroupedPort { get; set; }
        public bool IsGroupedMinus { get; set; }

        public override string ToString() => Id.ToString();
    }

    /// <summary>A port vector: one port for each subscript of its range (null where a split declaration leaves a gap).</summary>
    internal class PortVector : PortBase
    {
        private readonly Dictionary<int, Port> m_ports = new Dictionary<int, Port>();
        private readonly PortSpec m_spec;

        public PortVector(PortSpec spec) : base(spec.Name)
        {
            m_spec = spec;
            Range = spec.VectorRange!.Value;
            AddPorts(spec);
        }

        public Parser.IntegerRange Range { get; private set; }

        public int Count => Range.Count;

        public Port this[int subscript] => m_ports.TryGetValue(subscript, out Port port) ? port : null;

        public override IEnumerable<Port> Ports => m_ports.Values;

        /// <summary>Adds the ports of (another piece of) the vector, widening the range to cover them.</summary>
        public void AddPorts(PortSpec spec)
        {
            var range = spec.VectorRange!.Value;
            if (m_ports.Count > 0)
            {
                Range = Range | range;
            }
            foreach (int subscript in range)
            {
                if (!m_ports.ContainsKey(subscript))
                    m_ports.Add(subscript, new Port(new Parser.SubscriptedPortId(Name, subscript), spec));
            }
        }

        /// <summary>Makes a port for a subscript the port list left out, like the vector's other ports.</summary>
        public Port AddMissingPort(int subscript)
        {
            var port = new Port(new Parser.SubscriptedPortId(Name, subscript), m_spec);
            m_ports[subscript] = port;
            return port;
        }
    }

    /// <summary>One declaration of the port list: a name, a type and, for a vector, its range.</summary>
    internal class PortSpec
    {
        public PortSpec(string name, Parser.PinType type, Parser.IntegerRange? vectorRange, int lineNo)
        {
            Name = name;
            Type = type;
            VectorRange = vectorRange;
            LineNo = lineNo;
        }

        public string Name { get; }
        public Parser.PinType Type { get; }
        public Parser.IntegerRange? VectorRange { get; }
        public int LineNo { get; }

        public override string ToString() => Name;
    }
}

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>The direction types of BSDL ports (1149.1-2013 adds the linkage, power and reference kinds).</summary>
    internal enum PinType
    {
        [OutputFormat("in")] In,
        [OutputFormat("out")] Out,
        [OutputFormat("inout")] InOut,
        [OutputFormat("buffer")] Buffer,
        [OutputFormat("linkage")] Linkage,
        [OutputFormat("linkage_inout")] LinkageInOut,
        [OutputFormat("linkage_buffer")] LinkageBuffer,
        [OutputFormat("linkage_in")] LinkageIn,
        [OutputFormat("linkage_out")] LinkageOut,
        [OutputFormat("linkage_mechanical")] LinkageMechanical,
        [OutputFormat("power_0")] Power0,
        [OutputFormat("power_pos")] PowerPos,
        [OutputFormat("power_neg")] PowerNeg,
        [OutputFormat("vref_in")] VrefIn,
        [OutputFormat("vref_out")] VrefOut,
    }

    internal static class PinTypeExtensions
    {
        /// <summary>Every kind but in, out, inout and buffer is a linkage (no logic behind the pin).</summary>
        public static bool IsLinkage(this PinType type) =>
            type != PinType.In && type != PinType.Out && type != PinType.InOut && type != PinType.Buffer;

        /// <summary>The kinds 1149.1-2013 added (the typed linkages, power and reference ports).</summary>
        public static bool Is2013PinType(this PinType type) => type.IsLinkage() && type != PinType.Linkage;

        /// <summary>The BSDL keyword of the kind ("in", "linkage_mechanical" ...).</summary>
        public static string GetOutputFormat(this PinType type) => OutputFormatAttribute.ToString(type);

        /// <summary>The pin type of the component pin made for a port of this kind.</summary>
        public static NCPinType ToNCPinType(this PinType type) => type switch
        {
            PinType.In => NCPinType.In,
            PinType.Out => NCPinType.Out,
            PinType.InOut => NCPinType.InOut,
            PinType.Buffer => NCPinType.Buffer,
            _ => NCPinType.Linkage,
        };
    }

    internal enum PinDescType
    {
        Pin,
        Open,
        Tie0,
        Tie1,
    }

    /// <summary>What a port maps to in a pin map: a package pin, or OPEN / TIE0 / TIE1.</summary>
    internal sealed class PinDesc : IEquatable<PinDesc>
    {
        public static PinDesc Open { get; } = new PinDesc(PinDescType.Open);
        public static PinDesc Tie0 { get; } = new PinDesc(PinDescType.Tie0);
        public static PinDesc Tie1 { get; } = new PinDesc(PinDescType.Tie1);

        private PinDesc(PinDescType type)
        {
            Type = type;
            PinId = type.ToString().ToUpperInvariant();
        }

        public PinDesc(string pinId)
        {
            Type = PinDescType.Pin;
            PinId = pinId;
        }

        public PinDescType Type { get; }
        public string PinId { get; }

        /// <summary>OPEN, TIE0 or TIE1: no package pin.</summary>
        public bool IsUnconnected => Type != PinDescType.Pin;

        /// <summary>TIE0 or TIE1: driven by the board.</summary>
        public bool IsTied => Type == PinDescType.Tie0 || Type == PinDescType.Tie1;

        public bool Equals(PinDesc other) => other != null && Type == other.Type && string.Equals(PinId, other.PinId, StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => Equals(obj as PinDesc);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(PinId);
        public override string ToString() => PinId;
    }

    /// <summary>The pins of one pin map entry, and whether it was written as a vector "(...)".</summary>
    internal sealed class PortMapPinList
    {
        public PortMapPinList(PinDesc pin)
        {
            Pins = new List<PinDesc> { pin };
        }

        public PortMapPinList(List<PinDesc> pins)
        {
            Pins = pins;
            IsVector = true;
        }

        public List<PinDesc> Pins { get; }
        public bool IsVector { get; }
    }

    /// <summary>A pin map entry: a port (by name) and its pins.</summary>
    internal sealed class PortMap : IHasKey
    {
        public PortMap(string portName, List<PinDesc> pins, bool isVector, int lineNo)
        {
            PortName = portName;
            Pins = pins;
            IsVector = isVector;
            LineNo = lineNo;
        }

        public PortMap(PortId port, List<PinDesc> pins, bool isVector, int lineNo)
            : this(port.ToString(), pins, isVector, lineNo)
        {
        }

        public string PortName { get; }
        public List<PinDesc> Pins { get; }
        public bool IsVector { get; }
        public int LineNo { get; }

        /// <summary>The port of the port list the entry maps, once found.</summary>
        public PortBase Port { get; set; }

        public string Key => PortName;
    }

    /// <summary>The port list declarations, grouped by port name (2013 allows a vector in pieces).</summary>
    internal sealed class PortSpecCollection : IEnumerable<PortSpec>
    {
        private readonly List<PortSpec> m_specs = new List<PortSpec>();

        public void AddRange(IEnumerable<PortSpec> specs) => m_specs.AddRange(specs);

        public IEnumerable<string> Names => m_specs.Select(s => s.Name).Distinct(StringComparer.OrdinalIgnoreCase);

        public ILookup<string, PortSpec> Spec => m_specs.ToLookup(s => s.Name, StringComparer.OrdinalIgnoreCase);

        public IEnumerator<PortSpec> GetEnumerator() => m_specs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The ports of the device by id, and the port list entries (ports and vectors) by name.</summary>
    internal sealed class PortCollection : IEnumerable<Port>
    {
        private readonly Dictionary<PortId, Port> m_ports = new Dictionary<PortId, Port>();
        private readonly Dictionary<string, PortBase> m_byName = new Dictionary<string, PortBase>(StringComparer.OrdinalIgnoreCase);

        public Port this[PortId id] => id != null && m_ports.TryGetValue(id, out Port port) ? port : null;

        public IEnumerable<PortBase> AllByName => m_byName.Values;

        public PortBase GetPortByName(string name) => m_byName.TryGetValue(name, out PortBase port) ? port : null;

        public void Add(PortBase port)
        {
            switch (port)
            {
                case PortVector vector:
                    m_byName[vector.Name] = vector;
                    foreach (Port p in vector.Ports)
                        m_ports[p.Id] = p;
                    break;
                case Port single:
                    m_ports[single.Id] = single;
                    if (!(single.Id is SubscriptedPortId))
                        m_byName[single.Name] = single;
                    break;
            }
        }

        public IEnumerator<Port> GetEnumerator() => m_ports.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The TAP ports of the device by TAP signal type.</summary>
    internal sealed class TapPortCollection : IEnumerable<(NCPinType type, PortRef portRef)>
    {
        private readonly Dictionary<NCPinType, PortRef> m_ports = new Dictionary<NCPinType, PortRef>();

        public PortRef this[NCPinType type]
        {
            get => m_ports.TryGetValue(type, out PortRef port) ? port : null;
            set => m_ports[type] = value;
        }

        public bool Contains(NCPinType type) => m_ports.ContainsKey(type);

        public bool TryGetPort(NCPinType type, out PortRef port) => m_ports.TryGetValue(type, out port);

        public bool IsTapPort(PortId id, out NCPinType type)
        {
            foreach (var pair in m_ports)
            {
                if (pair.Value.Id.Equals(id))
                {
                    type = pair.Key;
                    return true;
                }
            }
            type = NCPinType.None;
            return false;
        }

        public IEnumerator<(NCPinType type, PortRef portRef)> GetEnumerator() => m_ports.Select(p => (p.Key, p.Value)).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
