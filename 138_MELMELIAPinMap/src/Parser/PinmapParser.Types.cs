#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using MELMELIA.Common;
using MELMELIA.PinMap.Sequences;
namespace MELMELIA.PinMap.Parser
{
	public partial class PinmapParser : IDisposable, IPinmapParserHost
	{
		[GeneratedCode("lemon", "1.0-melmelia17")]
		struct MinorType
		{
			public LexVal yy0; public DriveStrength yy24; public uint yy31; public PinInputVoltage yy32; public decimal yy50; public List<ISequenceStep> yy61;
			public List<PinDescription> yy66; public Dictionary<string, string> yy81; public DriveValue yy98; public SequenceSet yy108; public SetStep yy149; public PioPin yy154;
			public ISequenceStep yy173; public string yy176; public List<Sequence> yy196; public SlewRate yy208; public TdiTmsDriver yy210; public List<SetStep> yy211;
			public List<ExternalHardwarePin> yy247; public PinDescription yy264; public SequenceCollection yy282; public bool yy293; public ExternalHardwarePin yy343; public TdiTckDriver yy350;
			public Sequence yy360; public KeyValuePair<string, string> yy369; public PinDescriptor yy385; public PinMapping yy416; public int yy427;
			public int yyLineNo; public void SetError(int value) => yy427 = value; public void SetLineNumber(LexVal yyminor) { yyLineNo = yyminor.yyLineNo; }
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		class PinmapStackEntry { public int stateno; public int major; public MinorType minor; }

		[GeneratedCode("lemon", "1.0-melmelia17")]
		readonly struct ActionEntry {
			public ActionEntry(int lookahead, int action, int next){ Lookahead = lookahead; Action = action; Next = next; }
			public readonly int Lookahead; public readonly int Action; public readonly int Next; }

		[GeneratedCode("lemon", "1.0-melmelia17")]
		class yyStateEntry
		{
			public yyStateEntry(int hashtblStart, int mask, int actionDefault){ HashtblStart = hashtblStart; Mask = mask; ActionDefault = actionDefault; }
			public int HashtblStart; public int Mask; public int ActionDefault;
		}

		[GeneratedCode("lemon", "1.0-melmelia17")]
		class YYRULEINFO { public YYRULEINFO(int lhs, int nrhs){ this.lhs = lhs; this.nrhs = nrhs; } public readonly int lhs; public readonly int nrhs; }
	}
}
namespace MELMELIA.PinMap.Parser
{
	public interface IPinmapParserHost
	{
		void SyntaxError(FormattableString message);
		void OnObjectCreated(object obj, int lineNo);
		void MapPin(PinMapping pinmap, List<PinDescription> pins, PinUsage usage);
		void MapPinWithName(PinMapping pinmap, List<PinDescription> pins, PinUsage usage, string name);
		void MapUniquePin(PinMapping pinmap, PinDescription pin, PinUsage usage, string name);
		void MapRtckPin(PinMapping pinmap, List<PinDescription> pins);
		bool CheckForPinDuplication(PinMapping pinmap, PinDescription pin);
	}
}
