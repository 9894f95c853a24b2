using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Bsdl.Lexer;
namespace MELMELIA.Bsdl.Parser
{
#pragma warning disable 649, 1591

    internal partial class BsdlCoreParser : IDisposable
    {

        void ey(Error e)
        {
            Notifications.AddError(e);
        }

#pragma warning restore 649, 0168

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private struct MinorType
        {
            public LexVal yy0;
            public uint? yy12;
            public PortMapCollection yy14;
            public (string PinName, IntegerRange? Range) yy41;
            public List<JtagInstruction> yy51;
            public RegisterFieldSet yy88;
            public double? yy99;
            public double yy106;
            public PortMapPinList yy107;
            public RegisterAssociation yy123;
            public RegisterAnnotation.Unit yy131;
            public FieldAssignmentValue yy135;
            public (InputSpec, DisableSpec) yy146;
            public List<Opcode> yy165;
            public PortGroup yy171;
            public InstanceArrayRef yy172;
            public BsdlCoreToken yy173;
            public List<string> yy178;
            public (string Publish, uint? Width) yy181;
            public Dot6PortItem yy184;
            public PrefixStatement yy208;
            public AttributeOrder yy221;
            public CellTable yy241;
            public PortRef yy255;
            public FieldAssignmentValue.Mnemonic yy256;
            public ScanPortSpec yy270;
            public int yy284;
            public RegisterAnnotation.User yy298;
            public List<RegisterAnnotation> yy303;
            public List<Mnemonic> yy305;
            public bool yy313;
            public IntegerRange? yy319;
            public TestDataRegister yy370;
            public List<RegisterAssembly> yy404;
            public FieldIdent yy413;
            public Pattern yy431;
            public List<RegisterAnnotationList> yy435;
            public EmbeddedString yy454;
            public PortGroupType yy461;
            public List<Pattern> yy477;
            public RegisterAnnotationList yy485;
            public RegisterAnnotation.Info yy499;
            public List<MnemonicGroup> yy510;
            public RegisterElement yy532;
            public IntegerRange yy548;
            public RegisterAnnotation.Sysclock yy552;
            public Opcode yy559;
            public List<PortRef> yy589;
            public BoundarySegment yy590;
            public InputSpec yy594;
            public SysClockRequirement yy601;
            public NetClasses.NCCellFunction yy602;
            public Dot6PortProperties yy604;
            public InstancePath yy615;
            public PinDesc yy623;
            public PinType yy630;
            public RegisterInstrCapture yy634;
            public List<IntegerRange> yy650;
            public string yy652;
            public (Pattern, double?, string) yy653;
            public List<FieldOptions> yy691;
            public List<PortGroup> yy693;
            public AssociationType yy704;
            public ValueAssignmentType yy705;
            public RegisterAssembly yy716;
            public CellEntry yy723;
            public List<RegisterInstrCapture> yy728;
            public RegisterElement.Field yy744;
            public Mnemonic yy771;
            public List<PinDesc> yy785;
            public MnemonicGroup yy792;
            public RegisterAnnotation.Port yy793;
            public List<BoundarySegment> yy794;
            public RegisterField yy796;
            public List<int> yy800;
            public FieldOptions yy809;
            public List<Dot6PortItem> yy810;
            public Object yy834;
            public (InputSpec, NetClasses.NCCellDisableResult) yy837;
            public PortMap yy838;
            public RegisterElement.UsingStatement yy849;
            public RegisterAnnotation yy861;
            public List<PortSpec> yy863;
            public NetClasses.SafeValue yy869;
            public RegisterElement.Instance yy883;
            public List<RegisterAssociation> yy885;
            public RegisterElement.InstanceRef yy886;
            public RegisterLength yy894;
            public List<RegisterFieldSet> yy904;
            public PortSpecCollection yy905;
            public JtagInstruction yy917;
            public List<RegisterElement> yy920;
            public List<SysClockRequirement> yy963;
            public List<Object> yy972;
            public int yy977;
            public int yyLineNo;
            public void SetError(int value) { this.yy977 = value; }
            public void SetLineNumber(LexVal yyminor) { this.yyLineNo = yyminor.yyLineNo; }
        }

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private struct ActionEntry
        {
            public readonly int Lookahead;
            public readonly int Action;
            public readonly int Next;
            public ActionEntry(int lookahead, int action, int next)
            {
                this.Lookahead = lookahead;
                this.Action = action;
                this.Next = next;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private class yyStateEntry
        {
            // State action data
            public int HashtblStart;
            public int Mask;
            public int ActionDefault;

            public yyStateEntry(int hashtblStart, int mask, int actionDefault)
            {
                this.HashtblStart = hashtblStart;
                this.Mask = mask;
                this.ActionDefault = actionDefault;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private class BsdlCoreStackEntry
        {
            public int stateno;
            public int major;
            public MinorType minor;
        }

        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        private class YYRULEINFO
        {
            public readonly int lhs;
            public readonly int nrhs;

            public YYRULEINFO(int lhs, int nrhs)
            {
                this.lhs = lhs;
                this.nrhs = nrhs;
            }
        }

        private enum PatternType : byte
        {
            Old,
            New,
        }
    }
}
