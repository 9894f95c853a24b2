using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Bsdl.Lexer;
using MELMELIA.Bsdl.Parser.Ordering;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
	internal partial class BsdlCoreParser : IDisposable
	{
		private const int MaxSyntaxErrors = 10;

		private MELMELIA.Bsdl.Lexer.BsdlLexer m_lexer;

		private int m_syntaxErrorCount;

		private HashSet<string> m_invalidIdentifiers;

		private const int NoCode = 489;

		private const string yyversion = "1.0-melmelia17";

		private const int StackDepth = 2000;

		private const int StateCount = 1153;

		private const int RuleCount = 538;

		private const int ErrorSymbol = 305;

		private const int ActionCount = 1693;

		private const int AcceptAction = 1692;

		private const int ErrorAction = 1691;

		private int errcnt;

		private BsdlCoreParser.BsdlCoreStackEntry top;

		private BsdlCoreParser.BsdlCoreStackEntry[] stack;

		private TextWriter m_writer;

		private static readonly string[] Extensions1532;

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private static BsdlCoreParser.ActionEntry[] yyActionTable;

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private static BsdlCoreParser.yyStateEntry[] yyStateTable;

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private static readonly string[] yyTokenName;

		public bool Strict { get; set; }
		public ErrorCollection Notifications { get; }
		public ParsedData Data { get; }

		private HashSet<string> DefinedExtensions { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		private int idx = -1;

		private string m_tracePrompt = "";

		public BsdlCoreParser(ErrorCollection errors)
		{
			Notifications = errors;
			Data = new ParsedData();
			Order = OrderCheckerFactory.GetLax(errors);

			Initialise();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Uninitialise();
			}
		}

		public void Parse(IIoContext ioContext, string filename)
		{
			Filename = filename;

			using (Stream bsdlStream = ioContext.Open(filename, FileMode.Open, FileAccess.Read))
			{
				m_lexer = new BsdlLexer(bsdlStream, filename, Strict);
				m_lexer.Errors.Subscribe(e => Notifications.AddError(e));

				if (Strict)
				{
					Parse(BsdlCoreToken.STRICT, default);
				}

				// while there is more lexable things left in the stream, pass them to the parser
				while (true)
				{
					LexVal lexVal = m_lexer.Lex();
					var t = lexVal.Value.ToBsdlCoreToken();

					switch (t)
					{
						case BsdlCoreToken.INVALID:
							SyntaxError("Unexpected character: '" + m_lexer.yytext + "'");
							break;
						case BsdlCoreToken.PACKAGE:
							ParseEmbeddedPackage();
							break;
						default:
							Parse(t, lexVal);
							break;
					}

					if (( lexVal.Value == 0) && (!Done))
					{
						throw new BsdlParseException(m_lexer.Location, "Unexpected end of file found.");
					}

					if (Done)
					{
						break;
					}
				}
			}

			System.Diagnostics.Trace.Assert((Done) || (Notifications.Errors.Count > 0));
		}

		public void AddPackage(PackageParseResult result)
		{
			Data.AddUserCellTypes(result.CellTypes);

			foreach (var error in result.Errors)
			{
				Notifications.AddError(error);
			}

			foreach (var item in result.Extensions)
			{
				if ((Strict) && (DefinedExtensions.Contains(item)))
				{
					Notifications.AddWarning(new FileLocation(Filename), "Duplicate BSDL extension: " + item,
						specRef: "1149.1-2001 B.8.17.3b");
				}
				else
				{
					DefinedExtensions.Add(item);
				}
			}
		}

		private bool Done { get; set; }

		private string LastToken
		{
			get { return m_lexer.yytext; }
		}

		private string Filename { get; set; }

		private MELMELIA.Common.FileLocation Location
		{
			get { return m_lexer.Location; }
		}

		private void ParseEmbeddedPackage()
		{
			using (var parser = new PackageParser(m_lexer, Strict))
			{
				var result = parser.Parse();
				AddPackage(result);
			}
		}

		private void ProcessEmbeddedString(EmbeddedString embedded, BsdlLexerStringType startState)
		{
			m_lexer.ProcessEmbeddedString(embedded, startState);
		}

		private void SyntaxError(string message)
		{
			Notifications.AddError(Location, message);
			if (++m_syntaxErrorCount >= MaxSyntaxErrors)
			{
				throw new BsdlParseException(Location, "Too many syntax errors encountered, stopping parsing.");
			}
		}

		/// <summary>
		/// Add a warning about a feature that we don't support.
		/// </summary>
		private void UnsupportedFeatureWarning(string message, string specRef = null)
		{
			if (Strict)
			{
				Notifications.AddWarning(new FileLocation(Filename), message, specRef);
			}
		}

		private void LogBadIdentifier(string id)
		{
			if (m_invalidIdentifiers == null)
			{
				m_invalidIdentifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			}

			if (!m_invalidIdentifiers.Contains(id))
			{
				Notifications.AddWarning(Location, "Invalid identifier: '" + id + "'", "1149.1-2001 B.5.1.1");
				m_invalidIdentifiers.Add(id);
			}
		}

		private void CheckIdentifier(string id)
		{
			if (Strict)
			{
				if (Regex.IsMatch(id, "__|(_$)"))
				{
					LogBadIdentifier(id);
				}
			}
		}

		private void SetExtestPulseSpec(double d)
		{
			Data.ExtestPulseMinTime = d;
		}

		private void SetExtestPulseSpec(PortRef p, int numPulses)
		{
			PortRef tckPort;
			if ((Data.TapPorts.TryGetPort(NCPinType.Tck, out tckPort))
				 && (p.Id.Name != tckPort.Id.Name))
			{
				Notifications.AddWarning(Location, "The Port specified for EXTEST_PULSE clock cycles must be the TCK port.", "1149.6-2003 7.5.2.2c");
			}

			Data.ExtestPulseNumPulses = numPulses;
		}

		private void SetExtestTrainSpec(int pulses)
		{
			Data.ExtestTrainNumPulses = pulses;
			if (pulses <= 0)
			{
				Notifications.AddWarning(Location, "Number of pulses specified in EXTEST_TRAIN_EXECUTION must be greater than 0.", "1149.6-2003 7.5.3.2c");
			}
		}

		private void SetExtestTrainSpec(int pulses, double maxTime)
		{
			Data.ExtestTrainNumPulses = pulses;
			if (pulses <= 0)
			{
				Notifications.AddWarning(Location, "Number of pulses specified in EXTEST_TRAIN_EXECUTION must be greater than 0.", "1149.6-2003 7.5.3.2c");
			}

			Data.ExtestTrainMaxTime = maxTime;
			var f = (Data.ExtestTrainNumPulses / maxTime);
			if (f > Data.TckFrequency)
			{
				Notifications.AddWarning(Location, "The EXTEST_TRAIN_EXECUTION attributes imply a minimum TCK frequency which is greater than the max TCK frequency for this device.", "1149.6-2003 7.5.3.3");
			}
		}

		private void AddDot6PinInfoList(List<Dot6PortItem> list, Dot6PortProperties properties)
		{
			if (Data.Dot6PinInfoList == null)
			{
				Data.Dot6PinInfoList = new List<Dot6PortList>();
			}

			Data.Dot6PinInfoList.Add(new Dot6PortList(list, properties));
		}

		private void ParseDot7TapClass(string tapClass)
		{
			Dot7Class c;
			if (Enum.TryParse(tapClass, true, out c))
			{
				Data.TapClass = c;
			}
			else
			{
				Notifications.AddError(Location, "Invalid scan port TAP class: " + tapClass, "1149.7-2009 30.10.4.2");
			}
		}

		private void ReduceDot7ConfigRegister(AttributeOrder attr, Pattern pattern)
		{
			Data.SetDot7ConfigRegister((int)attr - 32, pattern);
			if ((pattern != null) && (pattern.Length != 32))
			{
				Notifications.AddError(pattern.LineNo, "1149.7 configuration register patterns should be 32 bits long.", "1149.7-2009 30.10.8.1.2");
			}
		}

		private void ReduceScanPort(ScanPortSpec spec)
		{
			if (Data.TapPorts.Contains(spec.Type))
			{
				var specRef = spec.Type.IsDot7() ? "1149.7-2009 30.10.5.1.2" : "1149.1-2001 B.8.9.3c";

				Notifications.AddError(Location, $"{spec.Type} port already defined.", specRef);
			}

			Data.TapPorts[spec.Type] = spec.Port;

			if (spec.Type == NCPinType.Tck)
			{
				var tckSpec = spec as TckPortSpec;
				if (tckSpec != null)
				{
					Data.TckFrequency = tckSpec.Frequency;
				}
			}
		}

		private static List<PortSpec> ReducePinSpec(List<string> ids, int lineNo, PinType pinType, IntegerRange? range)
		{
			return ids.ConvertAll(id => new PortSpec(id, pinType, range, lineNo));
		}

		private List<PortSpec> ReducePinSpec(string idBase, int lineNo, uint index, PinType pinType)
		{
			var id = string.Format("{0}[{1}]", idBase, index);

			if (Strict)
			{
				LogBadIdentifier(id);
			}

			var result = new List<PortSpec>() {new PortSpec(id, pinType, null, lineNo)};
			return result;
		}

		private IntegerRange ReducePortRange(IntegerRange range)
		{
			if (range.IsCorrectlyOrdered)
			{
				return range;
			}

			if (Strict)
			{
				Notifications.AddWarning(Location, string.Format("Bit vector 'from' value {0} is greater than the 'to' value {1}.", range.From, range.To), "1149.1-2001 B.8.3.3");
			}

			return range.Swap();
		}

		private void ReduceComponentConformance(string conformance, int conformanceLineNo)
		{
			ConformanceVersion UnrecognisedConformance()
			{
				if (Strict)
				{
					Notifications.AddError(conformanceLineNo, "Invalid COMPONENT_CONFORMANCE string: \"" + conformance + "\"",
						"1149.1-2001 B.8.6.1");
				}

				return ConformanceVersion.Unknown;
			}

			conformance = conformance.Trim();
			Data.Conformance = conformance.ToUpperInvariant() switch
			{
				"STD_1149_1_1990" => ConformanceVersion.STD_1149_1_1990,
				"STD_1149_1_1993" => ConformanceVersion.STD_1149_1_1993,
				"STD_1149_1_2001" => ConformanceVersion.STD_1149_1_2001,
				"STD_1149_1_2013" => ConformanceVersion.STD_1149_1_2013,
				_                 => UnrecognisedConformance()
			};
		}

		private void ReducePinMapping(string name, PortMapCollection maps, int lineNo)
		{
			var map = new PinMapping(name, maps);
			if (Data.PinMaps.Any(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
			{
				Notifications.AddError(lineNo, "Pinmap " + map.Name + " defined twice.", "1149.1-2001 B.8.7.3e");
			}

			Data.PinMaps.Add(map);
		}

		private static PortMapCollection ReducePinMappingContents(PortMap item)
		{
			var list = new PortMapCollection();
			list.Add(item);
			return list;
		}

		private PortMapCollection ReducePinMappingContents(PortMapCollection list, PortMap item, int lineNo)
		{
			if (list.Contains(item))
			{
				Notifications.AddError(lineNo, "Port " + item.PortName + " defined twice in the pinmap.");
			}
			else
			{
				list.Add(item);
			}

			return list;
		}

		private static PortMap ReducePinMappingItem(string name, PortMapPinList pins, int lineNo)
		{
			return new PortMap(name, pins.Pins, pins.IsVector, lineNo);
		}

		private PortMap ReducePinMappingItem(string name, uint index, PortMapPinList pins, int lineNo)
		{
			var id = $"{name}[{index}]";

			if (Strict)
			{
				LogBadIdentifier(id);
			}

			if (pins.Pins.Count > 1)
			{
				Notifications.AddError(lineNo, "Port " + id + " can only map to a single pin.");
			}

			return new PortMap(id, pins.Pins, pins.IsVector, lineNo);
		}

		private static List<PortGroup> ReduceTwinGroupEntry(List<PortGroup> list, PortGroupType type)
		{
			foreach (var item in list)
			{
				item.Type = type;
			}

			return list;
		}

		private void ReduceCompliancePattern(List<PortRef> ports, int portsLineNo, List<Pattern> patterns, int patternsLineNo)
		{
			var len = ports.Count;

			var first = patterns[0];
			Data.Compliance = new ComplianceSetting(ports, first);
			if (first.Length != len)
			{
				Notifications.AddError(patternsLineNo, "Compliance pattern length does not match the number of ports in the list.",
					specRef: "1149.1-2001 B.8.10.3a");
			}

			if (Strict)
			{
				// there are no duplicated ports in the list
				for (var i = 1; i < ports.Count; ++i)
				{
					for (var j = 0; j < i; ++j)
					{
						if (ports[i].Equals(ports[j]))
						{
							Notifications.AddError(portsLineNo,
								string.Format("Port {0} appears in the COMPLIANCE_PATTERNS port list twice.", ports[i]), "1149.1-2001 B.8.10.3b");
						}
					}
				}

				// the length of all patterns is equal to the number of ports in the list
				for (var i = 1; i < patterns.Count; ++i)
				{
					if (patterns[i].Length != len)
					{
						Notifications.AddError(patternsLineNo, "Compliance pattern length does not match the number of ports in the list.",
							specRef: "1149.1-2001 B.8.10.3a");
					}
				}
			}
		}

		private void ReduceInstructionLength(uint length, int lineNo)
		{
			if ((Strict) && (length < 2))
			{
				Notifications.AddError(lineNo, "The minimum instruction length is 2.",
					specRef: "1149.1-2001 B.8.11.3a");
			}
			else if ((!Strict) && (length < 1))
			{
				Notifications.AddError(lineNo, "Invalid instruction length.",
					specRef: "1149.1-2001 B.8.11.3a");
			}

			Data.InstructionLength = (length == 0 ? 1u : length);
		}

		private void ReduceIdcodes(List<Pattern> idcodes, int lineno)
		{
			for (var i = 0; i < idcodes.Count; ++i)
			{
				var pat = idcodes[i];
				if ((i == 0) || (Strict))
				{
					if (pat.Length != 32)
					{
						Notifications.AddError(lineno, "The IDCODE pattern must be 32 bits wide.",
							specRef: "1149.1-2001 B.8.12.1");
					}

					if ((!pat.Value.GetBit(0)) || (!pat.Mask.GetBit(0)))
					{
						Notifications.AddError(lineno, "Least significant bit of the IDCODE register must be 1.",
							specRef: "1149.1-2001 B.8.12.3a");
					}
				}

				if (Strict)
				{
					// Checks for an invalid manufacturer id.
					var manufacturerId = (uint)pat.Value.GetValue(1, 11);
					var manufacturerIdMask = (uint)pat.Mask.GetValue(1, 11);
					if ((manufacturerId == 0x7f) && (manufacturerIdMask == 0x7ff))
					{
						Notifications.AddWarning(lineno, "The IDCODE pattern contains an invalid manufacturer id.",
							specRef: "1149.1-2001 B.8.12.3a");
					}
				}
			}

			Data.Idcode = idcodes[0];
		}

		private void ReduceUsercodes(List<Pattern> codes)
		{
			if (Strict)
			{
				foreach (var pat in codes)
				{
					if (pat.Length != 32)
					{
						Notifications.AddWarning(Location, "The USERCODE pattern must be 32 bits wide.", "1149.1-2001 B.8.12.1");
					}
				}
			}

			Data.Usercode = codes[0];
		}

		private RegisterLength ReduceOptionalRegLength(uint length, int lineNo)
		{
			if ((Strict) && (length == 0))
			{
				Notifications.AddError(lineNo, "Design specific registers must be at least one bit wide.", "1149.1-2001 B.8.13.3c");
				return new RegisterLength(1);
			}

			return new RegisterLength(length);
		}

		private void ReduceBoundaryScanRegisterLength(uint length, int lineNo)
		{
			Data.BoundaryLength = ValidateBoundaryLength(length, "Boundary register length", "1149.1-2001 B.8.14.4a", lineNo);
			Data.ResetBoundaryLength = Data.BoundaryLength;
		}

		private void ReduceAssembledBoundaryLength(uint resetLength, uint registerLength, int lineNo)
		{
			Data.ResetBoundaryLength = ValidateBoundaryLength(resetLength, "Boundary reset length", "1149.1-2013 B.8.14.1a", lineNo);
			Data.BoundaryLength = ValidateBoundaryLength(registerLength, "Boundary register length", "1149.1-2013 B.8.14.1a", lineNo);
		}

		private uint ValidateBoundaryLength(uint value, string description, string specRef, int lineNo, uint defaultValue = 1)
		{
			if (value == 0)
			{
				Notifications.AddError(lineNo, description + " must be greater than zero.", specRef);
				return defaultValue;
			}

			return value;
		}

		private BoundarySegment ReduceBoundarySegment(string name, uint length, CellTable cells, int lineNo)
		{
			length = ValidateBoundaryLength(length, "Boundary segment length", "1149.1-2013 B.8.14.1a", lineNo, (uint)cells.Count);

			return new BoundarySegment(name, length, cells) {LineNo = lineNo};
		}

		private CellTable ReduceCellTable(CellEntry entry, int lineNo)
		{
			CellTable result;
			if (Data.BoundaryLength > 0)
			{
				result = new CellTable((int)Data.BoundaryLength);
			}
			else
			{
				result = new CellTable();
			}

			return ReduceCellTable(result, entry, lineNo);
		}

		private CellTable ReduceCellTable(CellTable table, CellEntry entry, int lineNo)
		{
			try
			{
				if (entry != null)
				{
					table.Add(entry);
				}
			}
			catch (BsdlParseException ex)
			{
				Notifications.AddError(lineNo, ex.Message, ex.SpecRef);
			}

			return table;
		}

		private static CellEntry ReduceCellEntry(CellEntry entry, uint index, InputSpec inputSpec, DisableSpec disableSpec)
		{
			if (entry != null)
			{
				entry.Index = (int)index;
				entry.Input = inputSpec;
				entry.Disable = disableSpec;
			}

			return entry;
		}

		private PortRef ReduceCellPortId(string id, uint index, int lineNo)
		{
			id = string.Format("{0}[{1}]", id, index);
			if (Strict)
			{
				LogBadIdentifier(id);
			}

			return new PortRef(id) {LineNo = lineNo};
		}

		private SafeValue ReduceCellSafeBit(uint bit, int lineNo)
		{
			switch (bit)
			{
				case 0: return SafeValue.Zero;
				case 1: return SafeValue.One;
				default:
					Notifications.AddError(lineNo, string.Format("Invalid safe bit: '{0}'.", bit), "1149.1-2001 B.8.14.1");
					return SafeValue.NotAvailable;
			}
		}

		private SafeValue ReduceCellSafeBit(string bit, int lineNo)
		{
			if (!bit.BsdlEquals("X"))
			{
				Notifications.AddError(lineNo, "Invalid safe bit: '" + bit + "'.", "1149.1-2001 B.8.14.1");
			}

			return SafeValue.NotAvailable;
		}

		private DisableSpec ReduceCellDisableSpec(uint ccell, uint rawDisableValue, NCCellDisableResult result, int lineNo)
		{
			var disableValue = SafeValue.One;
			switch (rawDisableValue)
			{
				case 0:
					disableValue = SafeValue.Zero;
					break;
				case 1:
					disableValue = SafeValue.One;
					break;
				default:
					Notifications.AddError(lineNo, string.Format("Invalid disable value: '{0}'.", rawDisableValue), "1149.1-2001 B.8.14.1");
					break;
			}

			return new DisableSpec((int)ccell, disableValue, result);
		}

		private void ReduceObsoleteAttribute(BsdlCoreToken id, int idLineNo, string instruction, int instructionLineNo)
		{
			var warnForObsoleteAttribute = id switch
			{
				BsdlCoreToken.BOUNDARY_CELLS       => true,
				BsdlCoreToken.INSTRUCTION_DISABLE  => true,
				BsdlCoreToken.INSTRUCTION_GUARD    => true,
				BsdlCoreToken.INSTRUCTION_SEQUENCE => true,
				BsdlCoreToken.INSTRUCTION_USAGE    => true,
				_                              => false
			};

			if ((Strict) && (Spec != SpecVersion.Std_1149_1_1990) && warnForObsoleteAttribute)
			{
				Notifications.AddWarning(idLineNo, $"The {id} attribute is obsolete.", "1149.1-2001 B.13.3");
			}

			if ((id == BsdlCoreToken.INSTRUCTION_GUARD) || (id == BsdlCoreToken.INSTRUCTION_DISABLE))
			{
				var match = Regex.Match(instruction, @"^([A-Z][A-Z0-9_]+)", RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);
				if (match.Success)
				{
					var b = match.Groups[1].Value;
					if (id == BsdlCoreToken.INSTRUCTION_GUARD)
					{
						Data.ClampInstruction = b;
					}
					else
					{
						Data.HighzInstruction = b;
					}
				}
				else
				{
					if (Strict)
					{
						Notifications.AddWarning(instructionLineNo, $"Invalid instruction name in {id} attribute: '{instruction}'.", "1149.1-2001 B.13.3");
					}
				}
			}
		}

		private string ReduceEntityReference(string id, int lineNo)
		{
			if ((Strict) && (!string.Equals(id, Data.EntityName, StringComparison.OrdinalIgnoreCase)))
			{
				Notifications.AddError(lineNo,
					"Entity name (" + id + ") does not match the one defined by this file (" + Data.EntityName + ").",
					specRef: "1149.1-2001 B.8.1.1");
			}

			return id;
		}

		private Pattern ReducePattern(string str, PatternType type, int lineNo)
		{
			var result = type == PatternType.Old
				? Pattern.ParseOldStyle(str, lineNo)
				: Pattern.ParseNewStyle(str, lineNo);

			foreach (string err in result.Errors)
			{
				Notifications.AddError(Location, err, "1149.1-2001 B.6.2d");
			}

			return result;
		}

		private string ReduceMnemonicId(string id, int lineNo)
		{
			if (Strict)
			{
				if ((id == "u") || (id == "U") || (id.Contains("--")))
				{
					Notifications.AddWarning(lineNo, "'" + id + "' is not a valid mnemonic identifier.", "1149.1-2013 B.5.4.1b");
				}
			}

			return id;
		}

		private JtagInstruction ReducePreloadInstructionName()
		{
			if (Strict)
			{
				if ((Spec == SpecVersion.Std_1149_1_1990) || (Spec == SpecVersion.Std_1149_1_1994))
				{
					// The standard BSDL preload instruction is defined in the header as having
					// this name.
					return new JtagInstruction("PRELOAD");
				}
			}

			return new JtagInstruction(NCInstruction.Null);
		}

		private static List<T> ReduceList<T>(List<T> items, T item)
		{
			items.Add(item);
			return items;
		}

		private static List<T> ReduceListBase<T>(T item)
		{
			return new List<T>() {item};
		}

		private SpecVersion Spec
		{
			get => Data.Spec;
			set
			{
				Data.Spec = value;
				SetOrderChecker();
				if ((Strict) && (value == SpecVersion.Std_1149_1_1990))
				{
					m_lexer.Enter1990Mode();
				}
			}
		}

		private IOrderChecker Order { get; set; }
		private bool Dot6 => Data.Dot6;
		private bool Dot7 => Data.Dot7;

		private void SetOrderChecker()
		{
			if (Strict)
			{
				Order = OrderCheckerFactory.Get(Notifications, Spec, Dot6, Dot7);
			}
			else
			{
				if (Order is LaxChecker lax)
				{
					lax.Spec = Spec;
					lax.Dot6 = Dot6;
					lax.Dot7 = Dot7;
				}
			}
		}

		private void SetDot6(int lineno)
		{
			if (Strict)
			{
				if (Dot6)
				{
					Notifications.AddError(lineno, "The 1149.6-2003 BSDL VHDL package has already been specified.");
				}
			}

			if (Spec == SpecVersion.Std_1149_1_1990)
			{
				Notifications.AddError(lineno, "The 1149.6-2003 BSDL VHDL package can not be included in a 1149.1-1990 file.");
			}

			Data.Dot6 = true;
			SetOrderChecker();
		}

		private void SetDot7(int lineno)
		{
			if (Strict)
			{
				if (Dot7)
				{
					Notifications.AddError(lineno, "The 1149.7-2009 BSDL VHDL package has already been specified.");
				}
				else if (Data.SeenSpec)
				{
					Notifications.AddError(lineno, "The 1149.7-2009 BSDL VHDL package must be included before any other package.", "1149.7-2009 30.10.2.1.2h");
				}
			}

			Data.Dot7 = true;
			SetOrderChecker();
		}

		private void ProcessOptionalUseStatement(string id, int lineno)
		{
			var specId = BsdlSpecification.Identify(id);
			switch (specId)
			{
				case SpecVersion.Std_1532_2001:
					Add1532Extensions();
					break;
				case SpecVersion.Std_1149_6_2003:
					SetDot6(lineno);
					break;
				case SpecVersion.Std_1149_7_2009:
					SetDot7(lineno);
					break;
				case SpecVersion.Unknown:
					// unknown package - a user package; nothing to do
					break;
				default:
					if (!Data.SeenSpec)
					{
						// This is the first USE statement, must be the primary standard package.
						Spec = specId;
					}
					else
					{
						// Unexpected standard statement (we've already received the primary one).
						if ((!Dot7) && (Strict))
						{
							Notifications.AddError(lineno, "A standard BSDL VHDL package has already been specified.", "1149.1-2001 B.8.4.1.1");
						}
					}
					break;
			}
		}

		private void ProcessStandardUseStatement(string id, int lineNo)
		{
			if (id is null)
			{
				return;
			}

			var name = BsdlSpecification.Identify(id);
			switch (name)
			{
				case SpecVersion.Unknown:
					if (Strict)
					{
						Notifications.AddError(lineNo, "Unrecognised standard BSDL VHDL package: " + id, "1149.1-2001 B.8.4.1.2");
					}
					break;
				case SpecVersion.Std_1532_2001:
					{
						if (Strict)
						{
							// Generate an error for this, but allow it.
							Notifications.AddError(lineNo, "IEEE 1532-2001 package specified before a standard BSDL package.", "1149.1-2001 B.8.4.1.2");
						}
						Add1532Extensions();
					}
					break;
				case SpecVersion.Std_1149_7_2009:
					SetDot7(lineNo);
					break;
				default:
					Spec = name;
					break;
			}
		}

		private void Add1532Extensions()
		{
			DefinedExtensions.AddRange(Extensions1532);
		}

		protected void Initialise()
		{
			this.stack = new BsdlCoreStackEntry[StackDepth];
			for (int i = 0; i < StackDepth; i++)
			{
				this.stack[i] = new BsdlCoreStackEntry();
			}
		}

		protected void Uninitialise()
		{
			while (idx >= 0)
			{
				this.yy_pop_parser_stack();
			}
		}

		public void EnableTrace(TextWriter writer, string tracePrompt)
		{
			this.m_writer = writer;
			this.m_tracePrompt = tracePrompt;
		}

		[Conditional("DEBUG")]
		private void Trace(string format, params object[] args)
		{
			if (this.m_writer != null)
			{
				this.m_writer.Write(this.m_tracePrompt);
				this.m_writer.WriteLine(format, args);
			}
		}

		[Conditional("DEBUG")]
		private void TraceReduce(string output)
		{

		}

		[Conditional("DEBUG")]
		private void TraceStack()
		{
			StringBuilder output = new StringBuilder("Stack:");
			for (int i = 1; i <= this.idx; i++)
			{
				output.AppendFormat(" {0}", yyTokenName[this.stack[i].major]);
			}
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_destructor(int yymajor, MinorType yypminor)
		{
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private int yy_pop_parser_stack()
		{
			if (idx < 0)
			{
				return (0);
			}

			int yymajor = this.top.major;
			this.yy_destructor(yymajor, this.top.minor);
			this.idx--;
			if (this.idx >= 0)
			{
				this.top = this.stack[this.idx];
			}

			return yymajor;
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private int yy_find_parser_action(int iLookAhead)
		{
			yyStateEntry yyStateTableEntry = yyStateTable[this.top.stateno];
			if (iLookAhead != NoCode)
			{
				ActionEntry yyActionTableEntry = yyActionTable[yyStateTableEntry.HashtblStart + (iLookAhead & yyStateTableEntry.Mask)];
				while (true)
				{
					if (yyActionTableEntry.Lookahead == iLookAhead)
					{
						return yyActionTableEntry.Action;
					}

					if (yyActionTableEntry.Next < 0)
					{
						break;
					}

					yyActionTableEntry = yyActionTable[yyActionTableEntry.Next];
				}
			}
			else if ((yyStateTableEntry.Mask != 0) || (yyActionTable[yyStateTableEntry.HashtblStart].Lookahead != NoCode))
			{
				return (ActionCount);
			}

			return (yyStateTableEntry.ActionDefault);
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_shift(int yyNewState, int yyMajor, MinorType yypMinor)
		{
			this.idx++;
			this.top = this.stack[this.idx];
			if (this.idx >= StackDepth)
			{
				this.idx--;
				this.top = this.stack[this.idx];
				while (idx >= 0)
				{
					this.yy_pop_parser_stack();
				}

				throw new BsdlParseException(this.Location, "Parser stack overflow.");
			}

			this.top.stateno = yyNewState;
			this.top.major = yyMajor;
			this.top.minor = yypMinor;
		}
	}
}
