/*
 * Holds the values a BSDL parse fills in: port declarations and the ports they expand to, the
 * collected design data, and small value types for ranges, string offsets and capture settings.
 * Each PortSpec goes through PortCollection.AddSpec, which turns repeats into errors (or skips
 * identical ones in lax mode) and expands a vector range into one Port per subscript, keyed by
 * PortId. ParsedData gathers ports, TAP pins, instructions, cells and the spec version as parsing
 * goes on. The two adapter classes give the same GetDataSource lookup over an NCCellType or a
 * CellTypeBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

using branch_name_t = System.String;

namespace MELMELIA.Bsdl
{
	/// <summary>
	/// Pairs an offset into a BSDL string with a line number.
	/// </summary>
	struct BsdlStringOffset
	{
		public int Offset;
		public int LineNo;

		public BsdlStringOffset(int off, int line)
		{
			Offset = off;
			LineNo = line;
		}
	}

	/// <summary>
	/// Attribute that records a description, whether the item is required, and the spec version it
	/// belongs to.
	/// </summary>
	class AttrOrderDescriptionAttribute : System.Attribute
	{
		public readonly string Description;
		public readonly bool Required;
		public readonly SpecVersion Spec;

		public bool Is1990 { get { return Spec == SpecVersion.BSDL_1149_1990; } }
		/// <summary>
		/// Is1994 is true for both the 1990 and the 1994 specs, so an item tagged 1990 also counts
		/// as valid under 1994.
		/// </summary>
		public bool Is1994 { get { return Spec == SpecVersion.BSDL_1149_1990 || Spec == SpecVersion.BSDL_1149_1994; } }
		public bool IsDot6 { get { return Spec == SpecVersion.BSDL_1149_6_2003; } }
		public bool IsDot7 { get { return Spec == SpecVersion.BSDL_1149_7_2009; } }

		public AttrOrderDescriptionAttribute(string desc, bool required, SpecVersion spec) {
			Description = desc;
			Required = required;
			Spec = spec;
		}

		/// <summary>
		/// With no spec given, BSDL_1149_1990 is used, so both Is1990 and Is1994 are true.
		/// </summary>
		public AttrOrderDescriptionAttribute(string desc, bool required) {
			Description = desc;
			Required = required;
			Spec = SpecVersion.BSDL_1149_1990;
		}
	}

	struct ComplianceSetting
	{
		public readonly List<PortRef> Ports;
		public readonly Pattern CompliancePattern;

		/// <summary>
		/// Copies the ports in reverse, so [A, B, C] is stored as [C, B, A]. The caller's list is
		/// not kept, and a null list throws on ports.Count.
		/// </summary>
		public ComplianceSetting(List<PortRef> ports, Pattern pattern) {
			Ports = new List<PortRef>();
			CompliancePattern = pattern;
			for (int i = ports.Count - 1; i >= 0; --i) {
				Ports.Add(ports[i]);
			}
		}
	}

	struct Range
	{
		public int From;
		public int To;
		public bool Inverted;

		public Range(int from, int to, bool inv) {
			From = from;
			To = to;
			Inverted = inv;
		}
	}

	class PortSpec : IHasKey
	{
		public string Name;
		public NetClasses.NCPinType Type;
		public Range? VectorRange;
		public int LineNo;

		public virtual string Key {
			get { return Name; }
		}

		public PortSpec(string name, NetClasses.NCPinType t, Range? r) {
			Name = name;
			Type = t;
			VectorRange = r;
		}

		/// <summary>
		/// Names compare without regard to case, while the type and vector range must match
		/// exactly. LineNo is ignored, so the same declaration on two lines counts as equal;
		/// AddSpec relies on this for lax duplicates.
		/// </summary>
		public override bool Equals(object right) {
			PortSpec rPort = right as PortSpec;
			if (rPort == null) { return false; }
			if (!string.Equals(Name, rPort.Name, StringComparison.OrdinalIgnoreCase)) { return false; }
			if (Type != rPort.Type) { return false; }
			// Nullable equality: two scalar ports match, and two vectors match only if From, To
			// and Inverted are all equal.
			if (!VectorRange.Equals(rPort.VectorRange)) { return false; }
			return true;
		}

		public int PinCount {
			// Inclusive count: a range from 3 to 7 gives 1 - 3 + 7 = 5, and a scalar port counts
			// as 1.
			get { return VectorRange.HasValue ? 1 - VectorRange.Value.From + VectorRange.Value.To : 1; }
		}

		public override string ToString()
		{
			return Name;
		}
	}

	class PortCollection : IEnumerable<Port>
	{
		private MELMELIA.Common.CaselessStringKeyCollection<PortSpec> m_specs;
		private Dictionary<PortId, Port> m_ports;

		// BSDL can contain port declarations not in the ports list. These are ignored
		// for the purposes of building a model, but anything that uses the BSDL file needs
		// to know about them. That information is held in Specs.
		// By comparison, m_ports contains all of the ports we care about. As such, the ports
		// in this collection and the ports in the ports list section of BSDL have 1-1 mapping.
		//
		// This is a reference that doesn't feel right structurally (no pun intended). It is 
		// copied by-value into the Parse object when parsing has finished.

		private readonly ErrorCollection m_errors;

		public PortCollection(ErrorCollection errors) {
			m_specs = new CaselessStringKeyCollection<PortSpec>();
			m_ports = new Dictionary<PortId, Port>();
			m_errors = errors;
		}

		/// <summary>
		/// A repeated key is never added again. In lax mode an identical repeat returns silently.
		/// Any other repeat is reported against rule B.8.3.3b, and the first declaration is kept.
		/// </summary>
		public void AddSpec(PortSpec item) {
			if (m_specs.Contains(item)) {
				PortSpec previous;

				if (!m_errors.Strict && m_specs.TryGetValue(item.Name, out previous) && previous.Equals(item)) {
					return;	// Ignore identical duplicates in lax mode
				}
				m_errors.AddError("1149.1-2001 B.8.3.3b", item.LineNo, "Port {0} defined twice.", item.Name);
				return;
			}
			m_specs.Add(item);
			if (item.VectorRange.HasValue) {
				// One Port is made for each subscript from From to To inclusive. If From is
				// greater than To, no ports are made, but the spec stays stored.
				for (int i = item.VectorRange.Value.From; i <= item.VectorRange.Value.To; ++i) {
					Port newPort = new Port(new SubscriptedPortId(item.Name, i), item);
					// Dictionary.Add throws ArgumentException if an equal PortId is already
					// present, for example one added earlier through AddPort.
					m_ports.Add(newPort.Id, newPort);
				}
			}
			else {
				Port newPort = new Port(new PortId(item.Name), item);
				m_ports.Add(newPort.Id, newPort);
			}
		}

		public void AddSpecs(IEnumerable<PortSpec> items) {
			foreach (PortSpec port in items) {
				AddSpec(port);
			}
		}

		/// <summary>
		/// Adds a port with no spec entry. It appears in enumeration and in the PortId indexer, but
		/// not in Specs or in the name indexer. A duplicate Id throws.
		/// </summary>
		public void AddPort(Port port) {
			m_ports.Add(port.Id, port);
		}

		/// <summary>
		/// Returns null for an unknown id instead of throwing.
		/// </summary>
		public Port this[PortId id] {
			get {
				Port p = null;
				if (m_ports.TryGetValue(id, out p)) {
					return p;
				}
				return null;
			}
		}

		public IEnumerable<PortSpec> Specs {
			get {
				return (IEnumerable<PortSpec>)m_specs;
			}
		}

		public PortSpec this[string name] {
			get {
				PortSpec p = null;
				if (m_specs.TryGetValue(name, out p)) {
					return p;
				}
				return null;
			}
		}

		public virtual IEnumerator<Port> GetEnumerator() {
			return m_ports.Values.GetEnumerator();
		}

		/// <summary>
		/// Non-generic path used by the explicit IEnumerable implementation. Both enumerators walk
		/// m_ports.Values, whose order is not guaranteed by Dictionary.
		/// </summary>
		public virtual System.Collections.IEnumerator _GetEnumerator() {
			return m_ports.Values.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this._GetEnumerator();
		}
	}

	class ParsedData
	{
		public string EntityName = "";
		public bool Dot6 = false;
		public bool Dot7 = false;
		public ConformanceVersion Conformance = ConformanceVersion.Unknown;
		public Dot7Class TapClass;

		public PortCollection Ports;

		/// <summary>
		/// Maps each TAP pin type to its port. GetTapPin returns null for a type that was never
		/// recorded.
		/// </summary>
		public readonly System.Collections.Generic.Dictionary<NetClasses.NCPinType, PortRef> TapPorts = new System.Collections.Generic.Dictionary<NetClasses.NCPinType, PortRef>(10);
		public System.Collections.Generic.List<PortGroup> GroupedPorts;

		public double TckFrequency;
		public ComplianceSetting Compliance;
		public string DefaultPinMap;
		public readonly System.Collections.Generic.List<PinMapping> PinMaps = new System.Collections.Generic.List<PinMapping>();
		public PinMapping SelectedPinMap;
		public int InstructionLength;
		public System.Collections.Generic.List<Opcode> Opcodes;
		public System.Collections.Generic.List<JtagInstruction> PrivateInstructions;
		public string HighzInstruction;
		public string ClampInstruction;
		public Pattern Idcode;
		public Pattern Usercode;
		public System.Collections.Generic.List<Pattern> InstructionCapture;
		public int BoundaryLength;
		public System.Collections.Generic.List<RegisterAssociation> Registers;
		public CellTable Cells;
		System.Nullable<SpecVersion> m_spec;
		public System.Collections.Generic.List<Dot6PortList> Dot6PinInfoList;

		/// <summary>
		/// Reads as BSDL_1149_2001 until a value is assigned. SeenSpec tells a real assignment
		/// apart from this default.
		/// </summary>
		public SpecVersion Spec {
			get { return m_spec.HasValue ? m_spec.Value : SpecVersion.BSDL_1149_2001; }
			set { m_spec = value; }
		}

		public bool SeenSpec { get { return m_spec.HasValue; } }
	
		// Extest_Pulse and Extest_Train
		public double ExtestPulseMinTime;
		public int ExtestPulseNumPulses;
		public int ExtestTrainNumPulses;
		public double ExtestTrainMaxTime;
		public Pattern[] Dot7ConfigRegisters;

		/// <summary>
		/// A collection of insructions that we are building as parsing progresses.
		/// </summary> 
		public readonly InstructionCollection.Builder Instructions = new InstructionCollection.Builder();

		public ParsedData()
		{
		}

		public PortRef GetTapPin(NetClasses.NCPinType type)
		{
			PortRef r = null;
			if (TapPorts.TryGetValue(type, out r)) { return r; } else { return null; }
		}

		public void SetDot7ConfigRegister(int index, Pattern pattern)
		{
			// Only indexes 0 to 3 are accepted, and index 4 throws ArgumentOutOfRangeException.
			// The four-slot array is created on first use, so it stays null until a register is
			// set, and any unset slot stays null.
			if (index >= 0 && index <= 3) {
				if (Dot7ConfigRegisters == null) { Dot7ConfigRegisters = new Pattern[4]; }
				Dot7ConfigRegisters[index] = pattern;
				return;
			}
			throw new ArgumentOutOfRangeException("index");
		}
	}

	/// <summary>
	/// Wraps an NCCellType so a data source can be looked up by context and instruction, with the
	/// same method shape as CellTypeBuilderAdapter.
	/// </summary>
	class NCCellTypeAdapter
	{
		readonly NetClasses.NCCellType m_cellType;

		public NCCellTypeAdapter(NetClasses.NCCellType builder)
		{
			m_cellType = builder;
		}

		public NetClasses.NCCellDatasource GetDataSource(NetClasses.NCCellContext context, NetClasses.NCCellInstr instruction)
		{
			return m_cellType[context, instruction];
		}
	}

	/// <summary>
	/// Gives the same GetDataSource lookup as NCCellTypeAdapter, but over a CellTypeBuilder.
	/// </summary>
	class CellTypeBuilderAdapter
	{
		readonly NetClasses.CellTypeBuilder m_builder;

		public CellTypeBuilderAdapter(NetClasses.CellTypeBuilder builder)
		{
			m_builder = builder;
		}

		public NetClasses.NCCellDatasource GetDataSource(NetClasses.NCCellContext context, NetClasses.NCCellInstr instruction)
		{
			return m_builder[context, instruction];
		}
	}

	/// <summary>
	/// Bundles a cell context, an instruction and the data source used for that pair.
	/// </summary>
	struct CaptureDesc
	{
		public NetClasses.NCCellContext Context;
		public NetClasses.NCCellInstr Instruction;
		public NetClasses.NCCellDatasource DataSource;

		public CaptureDesc(NetClasses.NCCellContext context, NetClasses.NCCellInstr instr,
			NetClasses.NCCellDatasource source) {
			Context = context; Instruction = instr; DataSource = source;
		}		
	}
}
