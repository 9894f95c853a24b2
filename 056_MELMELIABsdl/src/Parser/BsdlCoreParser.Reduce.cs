#pragma warning disable 618

#region ReSharper
#pragma warning disable UnusedVariable
#pragma warning disable NotAccessedVariable
#pragma warning disable RedundantAssignment
#endregion

using MELMELIA.NetClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using MELMELIA.Bsdl.Lexer;

namespace MELMELIA.Bsdl.Parser
{
    partial class BsdlCoreParser : IDisposable
    {
        [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
        void yy_reduce(int yyruleno) {
            MinorType yygotominor = default;     /* The LHS of the rule reduced */
            BsdlCoreStackEntry[] yymsp = stack;  /* The parser's stack */
            int yysize = idx;                    /* Index of the top of the stack */

            switch(yyruleno) {
            	case 0:
                    if (!string.Equals(yymsp[yysize -5].minor.yy652, yymsp[yysize -1].minor.yy652, StringComparison.OrdinalIgnoreCase)) {
                        Notifications.AddError(yymsp[yysize -1].minor.yyLineNo,
                            "Entity name at the end (" + yymsp[yysize -1].minor.yy652
                            + ") does not match the entity name at the start (" + yymsp[yysize -5].minor.yy652 + ").",
                            "1149.1-2001 B.8.1.2");
                    }
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 1:
                    Order.Check(AttributeOrder.Finish, 0);
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 2:
                    {
                    yygotominor.yy652 = Data.EntityName = yymsp[yysize -0].minor.yy652;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                        }
                    break;
            	case 3:
                    Order.Check(AttributeOrder.Finish, 0);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 10:
                    {
                    if (yymsp[yysize -0].minor.yy652 != null)
                        ProcessOptionalUseStatement(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 17:
                    {
                    ReduceScanPort(yymsp[yysize -0].minor.yy270);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 45:
                    {
                    Data.DefaultPinMap = yymsp[yysize -2].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 47:
                    {
                    yygotominor.yy652 = null;
                        }
                    break;
            	case 48:
                    {
                    yygotominor.yy652 = m_lexer.GetQuotedString(yymsp[yysize -0].minor.yy0.QuotedString);
                    CheckIdentifier(yygotominor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 49:
                    {
                    Data.PortSpecs = yymsp[yysize -3].minor.yy905;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 50:
                    {
                    yygotominor.yy905 = new PortSpecCollection();
                        }
                    break;
            	case 51:
                    yygotominor.yy905 = new PortSpecCollection();
                    if (yymsp[yysize -0].minor.yy863 != null) {
                        yygotominor.yy905.AddRange(yymsp[yysize -0].minor.yy863);
                    }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 52:
                    if (yymsp[yysize -0].minor.yy863 != null) {
                        yymsp[yysize -2].minor.yy905.AddRange(yymsp[yysize -0].minor.yy863);
                    }
                    yygotominor.yy905 = yymsp[yysize -2].minor.yy905;
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 53:
                    {
                    yygotominor.yy863 = ReducePinSpec(yymsp[yysize -3].minor.yy178, yymsp[yysize -3].minor.yyLineNo, yymsp[yysize -1].minor.yy630, yymsp[yysize -0].minor.yy319);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 54:
                    {
                    yygotominor.yy863 = ReducePinSpec(yymsp[yysize -6].minor.yy652, yymsp[yysize -6].minor.yyLineNo, yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -1].minor.yy630);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 56:
                    {
                    yygotominor.yy630 = PinType.In;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 57:
                    {
                    yygotominor.yy630 = PinType.Out;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 58:
                    {
                    yygotominor.yy630 = PinType.Buffer;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 59:
                    {
                    yygotominor.yy630 = PinType.InOut;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 60:
                    {
                    yygotominor.yy630 = PinType.Linkage;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 61:
                    {
                    yygotominor.yy630 = PinType.LinkageInOut;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 62:
                    {
                    yygotominor.yy630 = PinType.LinkageBuffer;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 63:
                    {
                    yygotominor.yy630 = PinType.LinkageIn;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 64:
                    {
                    yygotominor.yy630 = PinType.LinkageOut;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 65:
                    {
                    yygotominor.yy630 = PinType.LinkageMechanical;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 66:
                    {
                    yygotominor.yy630 = PinType.Power0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 67:
                    {
                    yygotominor.yy630 = PinType.PowerPos;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 68:
                    {
                    yygotominor.yy630 = PinType.PowerNeg;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 69:
                    {
                    yygotominor.yy630 = PinType.VrefIn;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 70:
                    {
                    yygotominor.yy630 = PinType.VrefOut;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 71:
                    {
                    yygotominor.yy319 = (default(IntegerRange?));
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 72:
                    {
                    yygotominor.yy319 = ReducePortRange(yymsp[yysize -1].minor.yy548);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 73:
                    ProcessStandardUseStatement(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 76:
                    {
                    if (yymsp[yysize -0].minor.yy652 != null)
                        ProcessOptionalUseStatement(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 77:
                    {
                    yygotominor.yy652 = yymsp[yysize -3].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 78:
                    {
                    yygotominor.yy652 = null;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 79:
                    Order.Check(AttributeOrder.ComponentConformance, yymsp[yysize -5].minor.yyLineNo);
                    ReduceComponentConformance(yymsp[yysize -1].minor.yy454.ToString(false), yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 80:
                    Order.Check(AttributeOrder.ComponentConformanceAdapter, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 81:
                    Order.Check(AttributeOrder.ComponentConformanceStl, yymsp[yysize -5].minor.yyLineNo);
                    ReduceComponentConformance(yymsp[yysize -1].minor.yy454.ToString(false), yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 82:
                    Order.Check(AttributeOrder.PinMap, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 83:
                    {
                    ReducePinMapping(yymsp[yysize -3].minor.yy652, yymsp[yysize -1].minor.yy14, yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 84:
                    {
                    yygotominor.yy652 = yymsp[yysize -4].minor.yy652;
                    Order.Check(AttributeOrder.PinMapString, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Pinmap);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 85:
                    {
                    yygotominor.yy14 = ReducePinMappingContents(yymsp[yysize -0].minor.yy838);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 86:
                    {
                    yygotominor.yy14 = ReducePinMappingContents(yymsp[yysize -2].minor.yy14, yymsp[yysize -0].minor.yy838, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 87:
                    {
                    yygotominor.yy838 = ReducePinMappingItem(yymsp[yysize -2].minor.yy652, yymsp[yysize -0].minor.yy107, yymsp[yysize -2].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 88:
                    {
                    yygotominor.yy838 = ReducePinMappingItem(yymsp[yysize -5].minor.yy652, yymsp[yysize -3].minor.yy0.IntVal , yymsp[yysize -0].minor.yy107, yymsp[yysize -5].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 89:
                    {
                    yygotominor.yy107 = new PortMapPinList(yymsp[yysize -0].minor.yy623);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 90:
                    {
                    yygotominor.yy107 = new PortMapPinList(yymsp[yysize -1].minor.yy785);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 91:
                    {
                    yygotominor.yy785 = ReduceListBase(yymsp[yysize -0].minor.yy623);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 92:
                    {
                    yygotominor.yy785 = ReduceList(yymsp[yysize -2].minor.yy785, yymsp[yysize -0].minor.yy623);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 93:
                    {
                    yygotominor.yy623 = new PinDesc(yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 94:
                    yygotominor.yy623 = PinDesc.Open;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 95:
                    yygotominor.yy623 = PinDesc.Tie0;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 96:
                    yygotominor.yy623 = PinDesc.Tie1;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 97:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 98:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 99:
                    {
                    Data.GroupedPorts = yymsp[yysize -1].minor.yy693;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 100:
                    {
                    Order.Check(AttributeOrder.PortGrouping, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.PortGrouping);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 101:
                    {
                    yygotominor.yy693 = yymsp[yysize -0].minor.yy693;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 102:
                    {
                    yymsp[yysize -2].minor.yy693.AddRange(yymsp[yysize -0].minor.yy693);
                    yygotominor.yy693 = yymsp[yysize -2].minor.yy693;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 103:
                    {
                    yygotominor.yy693 = ReduceTwinGroupEntry(yymsp[yysize -1].minor.yy693, yymsp[yysize -3].minor.yy461);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 104:
                    {
                    yygotominor.yy461 = PortGroupType.Voltage;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 105:
                    {
                    yygotominor.yy461 = PortGroupType.Current;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 106:
                    {
                    yygotominor.yy693 = ReduceListBase(yymsp[yysize -0].minor.yy171);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 107:
                    {
                    yygotominor.yy693 = ReduceList(yymsp[yysize -2].minor.yy693, yymsp[yysize -0].minor.yy171);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 108:
                    {
                    yygotominor.yy171 = new PortGroup(yymsp[yysize -3].minor.yy255, yymsp[yysize -1].minor.yy255);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 109:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -7].minor.yyLineNo);
                    yygotominor.yy270 = new TckPortSpec(yymsp[yysize -7].minor.yy255, yymsp[yysize -2].minor.yy106);
                    yygotominor.yyLineNo = yymsp[yysize -9].minor.yyLineNo;
                    break;
            	case 110:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.Tms);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 111:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.Tdi);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 112:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.Tdo);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 113:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.Trst);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 114:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -7].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -7].minor.yy255, NCPinType.Ndrive);
                    yygotominor.yyLineNo = yymsp[yysize -9].minor.yyLineNo;
                    break;
            	case 115:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.ClkDr);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 116:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.ShiftDr);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 117:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.UpdateDr);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 118:
                    Order.Check(AttributeOrder.ScanPorts, yymsp[yysize -5].minor.yyLineNo);
                    yygotominor.yy270 = new ScanPortSpec(yymsp[yysize -5].minor.yy255, NCPinType.ClkIr);
                    yygotominor.yyLineNo = yymsp[yysize -7].minor.yyLineNo;
                    break;
            	case 119:
                    {
                    yygotominor.yy106 = yymsp[yysize -2].minor.yy0.RealVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 122:
                    {
                    if (Strict)
                        Notifications.AddError(Location, "TCK stopped HIGH does not conform to the standard.", "1149.1-2001 B.8.9.1");
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 125:
                    Order.Check(AttributeOrder.CompliancePatterns, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 126:
                    ReduceCompliancePattern(yymsp[yysize -4].minor.yy589, yymsp[yysize -4].minor.yyLineNo, yymsp[yysize -1].minor.yy477,
                        yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 127:
                    Order.Check(AttributeOrder.InstructionLength, yymsp[yysize -5].minor.yyLineNo);
                    ReduceInstructionLength(yymsp[yysize -1].minor.yy0.IntVal , yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 128:
                    {
                    if (Data.Opcodes == null) {
                        Data.Opcodes = yymsp[yysize -2].minor.yy165;
                    } else {
                        Data.Opcodes.AddRange(yymsp[yysize -2].minor.yy165);
                    }
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 129:
                    Order.Check(AttributeOrder.InstructionOpcode, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.InstructionOpcode);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 130:
                    {
                    yygotominor.yy165 = ReduceListBase(yymsp[yysize -0].minor.yy559);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 131:
                    {
                    yygotominor.yy165 = ReduceList(yymsp[yysize -2].minor.yy165, yymsp[yysize -0].minor.yy559);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 132:
                    {
                    yygotominor.yy559 = new Opcode(yymsp[yysize -3].minor.yy917, yymsp[yysize -1].minor.yy477);
                    yygotominor.yy559.LineNo = yymsp[yysize -3].minor.yyLineNo;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 133:
                    {
                    if (Data.InstructionCapture == null)
                        Data.InstructionCapture = yymsp[yysize -1].minor.yy477;
                    else
                        Data.InstructionCapture.AddRange(yymsp[yysize -1].minor.yy477);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 134:
                    Order.Check(AttributeOrder.InstructionCapture, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 135:
                    {
                    if (Data.PrivateInstructions == null)
                        Data.PrivateInstructions = yymsp[yysize -1].minor.yy51;
                    else
                        Data.PrivateInstructions.AddRange(yymsp[yysize -1].minor.yy51);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 136:
                    Order.Check(AttributeOrder.InstructionPrivate, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.InstructionOpcode);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 137:
                    ReduceIdcodes(yymsp[yysize -1].minor.yy477, yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 138:
                    Order.Check(Data.Dot7 ? AttributeOrder.IdcodeRegister : AttributeOrder.IcGateRegister, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 139:
                    ReduceUsercodes(yymsp[yysize -1].minor.yy477);
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 140:
                    Order.Check(AttributeOrder.UsercodeRegister, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 141:
                    {
                    Data.RegisterAssociations = yymsp[yysize -1].minor.yy885;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 142:
                    Order.Check(AttributeOrder.RegisterAccess, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.RegisterAccess);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 143:
                    {
                    yygotominor.yy885 = ReduceListBase(yymsp[yysize -0].minor.yy123);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 144:
                    {
                    yygotominor.yy885 = ReduceList(yymsp[yysize -2].minor.yy885, yymsp[yysize -0].minor.yy123);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 145:
                    {
                    yygotominor.yy123 = new RegisterAssociation(yymsp[yysize -4].minor.yy370, yymsp[yysize -1].minor.yy728, yymsp[yysize -4].minor.yyLineNo);
                    yymsp[yysize -4].minor.yy370.DefinedLength = yymsp[yysize -3].minor.yy894;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 146:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.Boundary, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 147:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.Bypass, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 148:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.TmpStatus, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 149:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.Ecid, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 150:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.InitData, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 151:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.InitStatus, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 152:
                    {
                    yygotominor.yy370 = new TestDataRegister(TdrType.ResetSelect, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 153:
                    {
                    if (Strict)
                        if (Spec == SpecVersion.Std_1149_1_1990)
                            Notifications.AddError(Location, "DEVICE_ID is only valid in 1149.1-1994 and later.", "1149.1-2001 B.13.4");
                    yygotominor.yy370 = new TestDataRegister(TdrType.DeviceId, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 154:
                    {
                    if (Strict)
                        if (Spec != SpecVersion.Std_1149_1_1990)
                            Notifications.AddError(Location, "IDCODE is only valid in 1149.1-1990.", "1149.1-2001 B.13.4");
                    yygotominor.yy370 = new TestDataRegister(TdrType.DeviceId, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 155:
                    {
                    yygotominor.yy370 = new TestDataRegister("RUNBIST", yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 156:
                    {
                    yygotominor.yy370 = new TestDataRegister(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 157:
                    {
                    yygotominor.yy894 = RegisterLength.None;
                        }
                    break;
            	case 158:
                    {
                    yygotominor.yy894 = yymsp[yysize -1].minor.yy894;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 159:
                    {
                    yygotominor.yy894 = ReduceOptionalRegLength(yymsp[yysize -0].minor.yy0.IntVal , yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 160:
                    {
                    yygotominor.yy894 = RegisterLength.Deferred;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 161:
                    {
                    yygotominor.yy728 = ReduceListBase(yymsp[yysize -0].minor.yy634);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 162:
                    {
                    yygotominor.yy728 = ReduceList(yymsp[yysize -2].minor.yy728, yymsp[yysize -0].minor.yy634);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 163:
                    {
                    yygotominor.yy634 = new RegisterInstrCapture(yymsp[yysize -1].minor.yy917, yymsp[yysize -0].minor.yy431);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 164:
                    {
                    yygotominor.yy431 = null;
                        }
                    break;
            	case 165:
                    {
                    yygotominor.yy431 = yymsp[yysize -0].minor.yy431;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 166:
                    {
                    Order.Check(AttributeOrder.BoundaryLength, yymsp[yysize -5].minor.yyLineNo);
                    ReduceBoundaryScanRegisterLength(yymsp[yysize -1].minor.yy0.IntVal , yymsp[yysize -1].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 167:
                    {
                    Data.BoundaryRegister.Add(BoundarySegment.CreateSingle(yymsp[yysize -2].minor.yy241));
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 168:
                    Order.Check(AttributeOrder.BoundaryRegister, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.BoundaryRegister);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 169:
                    {
                    Order.Check(AttributeOrder.AssembledBoundaryLength, yymsp[yysize -9].minor.yyLineNo);
                    ReduceAssembledBoundaryLength(yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -2].minor.yy0.IntVal , yymsp[yysize -4].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -9].minor.yyLineNo;
                    break;
            	case 170:
                    {
                    Data.IsAssembledBoundaryRegister = true;
                    foreach (BoundarySegment s in yymsp[yysize -2].minor.yy794)
                        Data.BoundaryRegister.Add(s);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 171:
                    Order.Check(AttributeOrder.BoundarySegment, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.BoundaryRegister);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 172:
                    {
                    yygotominor.yy794 = ReduceListBase(yymsp[yysize -0].minor.yy590);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 173:
                    {
                    yygotominor.yy794 = ReduceList(yymsp[yysize -2].minor.yy794, yymsp[yysize -0].minor.yy590);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 174:
                    {
                    yygotominor.yy590 = ReduceBoundarySegment(yymsp[yysize -6].minor.yy0.StringVal, yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -1].minor.yy241, yymsp[yysize -4].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 175:
                    {
                    yygotominor.yy241 = ReduceCellTable(yymsp[yysize -0].minor.yy723, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 176:
                    {
                    yygotominor.yy241 = ReduceCellTable(yymsp[yysize -2].minor.yy241, yymsp[yysize -0].minor.yy723, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 177:
                    {
                    yygotominor.yy723 = ReduceCellEntry(yymsp[yysize -2].minor.yy723, yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -1].minor.yy146.Item1, yymsp[yysize -1].minor.yy146.Item2);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 178:
                    {
                    yygotominor.yy723 = new CellEntry(yymsp[yysize -6].minor.yy652, yymsp[yysize -4].minor.yy255, yymsp[yysize -2].minor.yy602, yymsp[yysize -0].minor.yy869);
                    yygotominor.yy723.LineNo = yymsp[yysize -6].minor.yyLineNo;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 179:
                    {
                    yygotominor.yy255 = yymsp[yysize -0].minor.yy255;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 180:
                    {
                    yygotominor.yy255 = ReduceCellPortId(yymsp[yysize -3].minor.yy652, yymsp[yysize -1].minor.yy0.IntVal , yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 181:
                    {
                    yygotominor.yy255 = null;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 182:
                    {
                    yygotominor.yy602 = NCCellFunction.Input;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 183:
                    {
                    yygotominor.yy602 = NCCellFunction.Output;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 184:
                    {
                    yygotominor.yy602 = NCCellFunction.Control;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 185:
                    {
                    yygotominor.yy602 = NCCellFunction.Internal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 186:
                    {
                    yygotominor.yy602 = NCCellFunction.Controlr;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 187:
                    {
                    yygotominor.yy602 = NCCellFunction.ClockEn;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 188:
                    {
                    yygotominor.yy602 = NCCellFunction.DifferentialIn;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 189:
                    {
                    yygotominor.yy602 = NCCellFunction.DifferentialOut;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 190:
                    {
                    if (Strict)
                        if (Spec == SpecVersion.Std_1149_1_1990)
                            Notifications.AddError(Location, "OBSERVE_ONLY is only valid in 1149.1-1994 and later.", "1149.1-2001 B.13");
                    yygotominor.yy602 = NCCellFunction.ObserveOnly;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 191:
                    {
                    yygotominor.yy869 = ReduceCellSafeBit(yymsp[yysize -0].minor.yy0.IntVal , yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 192:
                    {
                    yygotominor.yy869 = ReduceCellSafeBit(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 193:
                {
                    yygotominor.yy146 = new ValueTuple<InputSpec, DisableSpec>(InputSpec.None, DisableSpec.None);
                }
                break;
            	case 194:
                    {
                    yygotominor.yy146 = new ValueTuple<InputSpec, DisableSpec>(yymsp[yysize -0].minor.yy594, DisableSpec.None);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 195:
                    {
                    yygotominor.yy146 = yymsp[yysize -0].minor.yy146;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 196:
                    {
                    yygotominor.yy594 = InputSpec.Extern0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 197:
                    {
                    yygotominor.yy594 = InputSpec.Extern1;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 198:
                    {
                    yygotominor.yy594 = InputSpec.Expect0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 199:
                    {
                    yygotominor.yy594 = InputSpec.Expect1;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 200:
                    {
                    yygotominor.yy594 = InputSpec.Keeper;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 201:
                    {
                    yygotominor.yy594 = InputSpec.Open0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 202:
                    {
                    yygotominor.yy594 = InputSpec.Open1;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 203:
                    {
                    yygotominor.yy594 = InputSpec.OpenX;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 204:
                    {
                    yygotominor.yy594 = InputSpec.Pull0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 205:
                    {
                    yygotominor.yy594 = InputSpec.Pull1;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 206:
                    {
                    yygotominor.yy146 = new ValueTuple<InputSpec, DisableSpec>(yymsp[yysize -0].minor.yy837.Item1, ReduceCellDisableSpec(yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -2].minor.yy0.IntVal , yymsp[yysize -0].minor.yy837.Item2, yymsp[yysize -2].minor.yyLineNo));
                        }
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 207:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.ZERO);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 208:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.ONE);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 209:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.RESISTIVE);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 210:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.Open0, NCCellDisableResult.ZERO);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 211:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.Open1, NCCellDisableResult.ZERO);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 212:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.WEAK);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 213:
                {
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.TRISTATE);
                }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 214:
                    {
                    if (Strict)
                    {
                        if (Spec == SpecVersion.Std_1149_1_1990 || Spec == SpecVersion.Std_1149_1_1994)
                            Notifications.AddError(Location, "KEEPER is only valid in 1149.1-2001 and later.", "1149.1-2001 B.8.4.2.1");
                    }
                    yygotominor.yy837 = new ValueTuple<InputSpec, NCCellDisableResult>(InputSpec.None, NCCellDisableResult.RESISTIVE_KEEP);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 216:
                    Order.Check(AttributeOrder.Runbist, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Runbist);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 229:
                    ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.Old, yymsp[yysize -0].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 231:
                    Order.Check(AttributeOrder.Intest, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Runbist);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 233:
                    {
                    Data.SysClockRequirements = yymsp[yysize -1].minor.yy963;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 234:
                    Order.Check(AttributeOrder.SysClockRequirements, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.SysClockRequirements);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 235:
                    {
                    yygotominor.yy963 = ReduceListBase(yymsp[yysize -0].minor.yy601);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 236:
                    {
                    yygotominor.yy963 = ReduceList(yymsp[yysize -2].minor.yy963, yymsp[yysize -0].minor.yy601);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 237:
                    {
                    yygotominor.yy601 = new SysClockRequirement(yymsp[yysize -7].minor.yy255, yymsp[yysize -5].minor.yy0.RealVal , yymsp[yysize -3].minor.yy0.RealVal , yymsp[yysize -1].minor.yy51, yymsp[yysize -7].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -8].minor.yyLineNo;
                    break;
            	case 238:
                    {
                    yygotominor.yy51 = ReduceListBase(yymsp[yysize -0].minor.yy917);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 239:
                    {
                    yygotominor.yy51 = ReduceList(yymsp[yysize -2].minor.yy51, yymsp[yysize -0].minor.yy917);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 240:
                    {
                    yygotominor.yy917 = yymsp[yysize -0].minor.yy917;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 241:
                    {
                    Data.Mnemonics.AddRange(yymsp[yysize -1].minor.yy510);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 242:
                    Order.Check(AttributeOrder.RegisterMnemonics, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.RegisterMnemonics);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 243:
                    {
                    yygotominor.yy510 = ReduceListBase(yymsp[yysize -0].minor.yy792);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 244:
                    {
                    yygotominor.yy510 = ReduceList(yymsp[yysize -2].minor.yy510, yymsp[yysize -0].minor.yy792);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 245:
                    {
                    yygotominor.yy792 = new MnemonicGroup(yymsp[yysize -3].minor.yy0.StringVal, yymsp[yysize -1].minor.yy305, yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 246:
                    {
                    yygotominor.yy305 = ReduceListBase(yymsp[yysize -0].minor.yy771);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 247:
                    {
                    yygotominor.yy305 = ReduceList(yymsp[yysize -2].minor.yy305, yymsp[yysize -0].minor.yy771);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 248:
                    {
                    yygotominor.yy771 = new Mnemonic(yymsp[yysize -4].minor.yy652, yymsp[yysize -2].minor.yy431, yymsp[yysize -4].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 249:
                    {
                    yygotominor.yy431 = yymsp[yysize -0].minor.yy431;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 250:
                    {
                    yygotominor.yy431 = Pattern.Null;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 251:
                    {
                    Data.RegisterFields.AddRange(yymsp[yysize -1].minor.yy904);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 252:
                    Order.Check(AttributeOrder.RegisterFields, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.RegisterFields);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 253:
                    {
                    yygotominor.yy904 = ReduceListBase(yymsp[yysize -0].minor.yy88);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 254:
                    {
                    yygotominor.yy904 = ReduceList(yymsp[yysize -2].minor.yy904, yymsp[yysize -0].minor.yy88);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 255:
                    {
                    yygotominor.yy88 = new RegisterFieldSet(yymsp[yysize -6].minor.yy652, yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -1].minor.yy972, yymsp[yysize -6].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 256:
                    {
                    yygotominor.yy972 = ReduceListBase(yymsp[yysize -0].minor.yy834);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 257:
                    {
                    yygotominor.yy972 = ReduceList(yymsp[yysize -2].minor.yy972, yymsp[yysize -0].minor.yy834);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 258:
                    {
                    yygotominor.yy834 = yymsp[yysize -1].minor.yy834;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 259:
                    {
                    yygotominor.yy834 = yymsp[yysize -0].minor.yy796;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 260:
                    {
                    yygotominor.yy834 = yymsp[yysize -0].minor.yy208;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 261:
                    {
                    yygotominor.yy796 = new RegisterField(yymsp[yysize -6].minor.yy652, yymsp[yysize -4].minor.yy0.IntVal , yymsp[yysize -1].minor.yy650, yymsp[yysize -0].minor.yy809, yymsp[yysize -6].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -6].minor.yyLineNo;
                    break;
            	case 262:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 263:
                    {
                    yygotominor.yy652 = yymsp[yysize -1].minor.yy652 + yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 264:
                    {
                    yygotominor.yy652 = yymsp[yysize -1].minor.yy652 + ".";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 265:
                    {
                    yygotominor.yy652 = yymsp[yysize -2].minor.yy652 + yymsp[yysize -1].minor.yy652 + ".";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 266:
                    {
                    yygotominor.yy650 = yymsp[yysize -1].minor.yy650;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 267:
                    {
                    yygotominor.yy650 = new List<IntegerRange>();
                        }
                    break;
            	case 268:
                    {
                    yygotominor.yy650 = ReduceListBase(yymsp[yysize -0].minor.yy548);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 269:
                    {
                    yygotominor.yy650 = ReduceList(yymsp[yysize -2].minor.yy650, yymsp[yysize -0].minor.yy548);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 270:
                    {
                    yygotominor.yy548 = yymsp[yysize -0].minor.yy548;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 271:
                    {
                    yygotominor.yy548 = new IntegerRange(yymsp[yysize -0].minor.yy0.IntVal , yymsp[yysize -0].minor.yy0.IntVal , RangeDirection.Up);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 272:
                    {
                    yygotominor.yy809 = FieldOptions.Null;
                        }
                    break;
            	case 273:
                    {
                    yygotominor.yy809 = yymsp[yysize -1].minor.yy809 + yymsp[yysize -0].minor.yy809;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 274:
                    {
                    yygotominor.yy809 = yymsp[yysize -1].minor.yy809 + yymsp[yysize -0].minor.yy809;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 275:
                    {
                    yygotominor.yy809 = yymsp[yysize -1].minor.yy809 + yymsp[yysize -0].minor.yy809;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 276:
                    {
                    yygotominor.yy208 = new PrefixStatement(yymsp[yysize -1].minor.yy0.IntVal , yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 277:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 278:
                    {
                    yygotominor.yy652 = "-";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 279:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 280:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 281:
                    {
                    yygotominor.yy809 = FieldOptions.Create(yymsp[yysize -3].minor.yy705, yymsp[yysize -1].minor.yy135, yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 282:
                    {
                    yygotominor.yy705 = ValueAssignmentType.Captures;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 283:
                    {
                    yygotominor.yy705 = ValueAssignmentType.Default;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 284:
                    {
                    yygotominor.yy705 = ValueAssignmentType.Safe;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 285:
                    {
                    yygotominor.yy705 = ValueAssignmentType.ResetVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 286:
                    {
                    yygotominor.yy705 = ValueAssignmentType.User;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 287:
                    {
                    yygotominor.yy135 = yymsp[yysize -0].minor.yy135;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 288:
                    {
                    yygotominor.yy135 = FieldAssignmentValue.Star;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 289:
                    {
                    yygotominor.yy135 = FieldAssignmentValue.Minus;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 290:
                    {
                    yygotominor.yy135 = new FieldAssignmentValue.Pattern(yymsp[yysize -0].minor.yy431);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 291:
                    {
                    yygotominor.yy135 = yymsp[yysize -0].minor.yy256;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 292:
                    {
                    m_lexer.EndAllowMnemonicIdentifiers();
                    yygotominor.yy256 = new FieldAssignmentValue.Mnemonic(yymsp[yysize -3].minor.yy652, yymsp[yysize -1].minor.yy652, yymsp[yysize -1].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 293:
                    {
                    yygotominor.yy652 = yymsp[yysize -1].minor.yy652.Length == 0 ? yymsp[yysize -0].minor.yy0.StringVal : yymsp[yysize -1].minor.yy652 + "." + yymsp[yysize -0].minor.yy0.StringVal;
                            m_lexer.StartAllowMnemonicIdentifiers();
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 294:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 295:
                    {
                    yygotominor.yy652 = "*";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 296:
                    {
                    yygotominor.yy652 = "-";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 297:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.NoPi, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 298:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.NoPo, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 299:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.NoUpdate, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 300:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.Monitor, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 301:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.Pulse0, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 302:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.Pulse1, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 303:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.DelayPo, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 304:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.NoRetain, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 305:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.Shared, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 306:
                    {
                    yygotominor.yy809 = FieldOptions.Null;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 307:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.PorReset, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 308:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.TrstReset, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 309:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.TapReset, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 310:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.ChReset, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 311:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.DomPor, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 312:
                    {
                    yygotominor.yy809 = FieldOptions.Create(CellCapabilities.HierReset, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 313:
                    {
                    yygotominor.yy809 = FieldOptions.Null;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 317:
                    {
                    yygotominor.yy809 = FieldOptions.Create(yymsp[yysize -3].minor.yy704, yymsp[yysize -1].minor.yy0.StringVal, yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 318:
                    {
                    yygotominor.yy704 = AssociationType.Domain;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 319:
                    {
                    yygotominor.yy704 = AssociationType.DomainExternal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 320:
                    {
                    yygotominor.yy704 = AssociationType.Segment;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 321:
                    {
                    yygotominor.yy652 = "";
                        }
                    break;
            	case 322:
                    {
                    yygotominor.yy652 = yymsp[yysize -1].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 323:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 324:
                    {
                    yygotominor.yy652 = yymsp[yysize -2].minor.yy652 + "." + yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 325:
                    {
                    Data.RegisterAssemblies = yymsp[yysize -1].minor.yy404;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 326:
                    Order.Check(AttributeOrder.RegisterAssembly, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.RegisterAssembly);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 327:
                    {
                    yygotominor.yy404 = ReduceListBase(yymsp[yysize -0].minor.yy716);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 328:
                    {
                    yygotominor.yy404 = ReduceList(yymsp[yysize -2].minor.yy404, yymsp[yysize -0].minor.yy716);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 329:
                    {
                    yygotominor.yy716 = new RegisterAssembly(yymsp[yysize -3].minor.yy652, yymsp[yysize -1].minor.yy920, yymsp[yysize -3].minor.yyLineNo).ExpandNames();
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 330:
                    {
                    yygotominor.yy920 = ReduceListBase(yymsp[yysize -0].minor.yy532);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 331:
                    {
                    yygotominor.yy920 = ReduceList(yymsp[yysize -2].minor.yy920, yymsp[yysize -0].minor.yy532);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 332:
                    {
                    yygotominor.yy532 = yymsp[yysize -1].minor.yy532;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 333:
                    {
                    yygotominor.yy532 = yymsp[yysize -0].minor.yy883;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 334:
                    {
                    yygotominor.yy532 = yymsp[yysize -0].minor.yy744;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 335:
                    yygotominor.yy532 = yymsp[yysize -0].minor.yy886;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 336:
                    yygotominor.yy532 = null;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 337:
                    {
                    yygotominor.yy532 = yymsp[yysize -0].minor.yy849;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 338:
                    {
                    yygotominor.yy883 = yymsp[yysize -1].minor.yy883.AppendOptions(yymsp[yysize -0].minor.yy691);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 339:
                    {
                    var fieldId = yymsp[yysize -1].minor.yy652.Length == 0 ? yymsp[yysize -0].minor.yy652 : yymsp[yysize -1].minor.yy652 + "." + yymsp[yysize -0].minor.yy652;
                    yygotominor.yy883 = new RegisterElement.Instance(yymsp[yysize -3].minor.yy41.Item1, yymsp[yysize -3].minor.yy41.Item2, fieldId, yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 340:
                    {
                    yygotominor.yy41 = new ValueTuple<string, IntegerRange?>(yymsp[yysize -0].minor.yy0.StringVal, default);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 341:
                    {
                    yygotominor.yy41 = yymsp[yysize -0].minor.yy41;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 342:
                    {
                    yygotominor.yy41 = new ValueTuple<string, IntegerRange?>(yymsp[yysize -3].minor.yy0.StringVal, yymsp[yysize -1].minor.yy548);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 343:
                    {
                    yygotominor.yy691 = new List<FieldOptions>();
                        }
                    break;
            	case 344:
                    {
                    yygotominor.yy691 = ReduceList(yymsp[yysize -1].minor.yy691, yymsp[yysize -0].minor.yy809);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 345:
                    {
                    yygotominor.yy691 = ReduceList(yymsp[yysize -1].minor.yy691, yymsp[yysize -0].minor.yy809);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 346:
                    {
                    yygotominor.yy691 = ReduceList(yymsp[yysize -1].minor.yy691, yymsp[yysize -0].minor.yy809);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 347:
                    {
                    yygotominor.yy691 = ReduceList(yymsp[yysize -1].minor.yy691, yymsp[yysize -0].minor.yy809);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 348:
                    {
                    yygotominor.yy809 = yymsp[yysize -0].minor.yy809 with { Field = yymsp[yysize -1].minor.yy413 };
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 349:
                    {
                    yygotominor.yy809 = yymsp[yysize -0].minor.yy809 with { Field = yymsp[yysize -1].minor.yy413 };
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 350:
                    {
                    yygotominor.yy809 = yymsp[yysize -0].minor.yy809 with { Field = yymsp[yysize -1].minor.yy413 };
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 351:
                    {
                    yygotominor.yy413 = null;
                        }
                    break;
            	case 352:
                    {
                    yygotominor.yy413 = yymsp[yysize -1].minor.yy413;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 353:
                    {
                    yygotominor.yy413 = new FieldIdent(yymsp[yysize -0].minor.yy0.StringVal, yymsp[yysize -1].minor.yy615, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 354:
                    {
                    yygotominor.yy615 = InstancePath.Null;
                        }
                    break;
            	case 355:
                    {
                    yygotominor.yy615 = InstancePath.Reduce(yymsp[yysize -2].minor.yy615, yymsp[yysize -1].minor.yy172);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 356:
                    {
                    yygotominor.yy172 = new InstanceArrayRef(yymsp[yysize -0].minor.yy0.StringVal, null);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 357:
                    {
                    yygotominor.yy172 = yymsp[yysize -0].minor.yy172;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 358:
                    {
                    yygotominor.yy172 = new InstanceArrayRef(yymsp[yysize -1].minor.yy0.StringVal, yymsp[yysize -0].minor.yy650);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 359:
                    {
                    yygotominor.yy744 = new RegisterElement.Field(yymsp[yysize -4].minor.yy0.StringVal, yymsp[yysize -2].minor.yy0.IntVal , yymsp[yysize -4].minor.yyLineNo)
                        { Options = yymsp[yysize -0].minor.yy809 };
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 360:
                    {
                    yygotominor.yy886 = new RegisterElement.InstanceRef(yymsp[yysize -0].minor.yy0.StringVal, default, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 361:
                    {
                    yygotominor.yy886 = yymsp[yysize -0].minor.yy886;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 362:
                    {
                    yygotominor.yy886 = new RegisterElement.InstanceRef(yymsp[yysize -3].minor.yy0.StringVal, (int) yymsp[yysize -1].minor.yy0.IntVal , yymsp[yysize -3].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 363:
                    {
                    UnsupportedFeatureWarning("Selectable register segments are not currently validated.", "1149.1 B.8.21");
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 391:
                    {
                    yygotominor.yy849 = new RegisterElement.UsingStatement(yymsp[yysize -0].minor.yy652, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 392:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 393:
                    {
                    yygotominor.yy652 = "-";
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 395:
                    Order.Check(AttributeOrder.RegisterConstraints, yymsp[yysize -4].minor.yyLineNo);
                    UnsupportedFeatureWarning("The REGISTER_CONSTRAINTS attribute is not currently validated.", "1149.1 B.8.22");
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 396:
                    {
                    Data.RegisterAnnotations = yymsp[yysize -1].minor.yy435;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 397:
                    Order.Check(AttributeOrder.RegisterAssociation, yymsp[yysize -4].minor.yyLineNo);
                    UnsupportedFeatureWarning("The REGISTER_ASSOCIATION attribute is not currently validated.", "1149.1 B.8.23");
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.RegisterAssociation);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 398:
                    {
                    yygotominor.yy435 = ReduceListBase(yymsp[yysize -0].minor.yy485);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 399:
                    {
                    yygotominor.yy435 = ReduceList(yymsp[yysize -2].minor.yy435, yymsp[yysize -0].minor.yy485);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 400:
                    {
                    yygotominor.yy485 = new RegisterAnnotationList(yymsp[yysize -2].minor.yy181.Item1, yymsp[yysize -2].minor.yy181.Item2, yymsp[yysize -0].minor.yy303);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 401:
                    {
                    yygotominor.yy181 = new ValueTuple<string, uint?>(yymsp[yysize -1].minor.yy652, yymsp[yysize -0].minor.yy12);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 402:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 403:
                    {
                    yygotominor.yy652 = yymsp[yysize -1].minor.yy652 + yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 404:
                    {
                    yygotominor.yy12 = (default(uint?));
                        }
                    break;
            	case 405:
                    {
                    yygotominor.yy12 = (yymsp[yysize -1].minor.yy0.IntVal);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 406:
                    {
                    yygotominor.yy303 = ReduceListBase(yymsp[yysize -0].minor.yy861);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 407:
                    {
                    yygotominor.yy303 = ReduceList(yymsp[yysize -1].minor.yy303, yymsp[yysize -0].minor.yy861);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 408:
                    {
                    yygotominor.yy861 = yymsp[yysize -0].minor.yy793;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 409:
                    {
                    yygotominor.yy861 = yymsp[yysize -0].minor.yy499;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 410:
                    {
                    yygotominor.yy861 = yymsp[yysize -0].minor.yy552;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 411:
                    {
                    yygotominor.yy861 = yymsp[yysize -0].minor.yy298;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 412:
                    {
                    yygotominor.yy861 = yymsp[yysize -0].minor.yy131;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 413:
                    {
                    yygotominor.yy793 = new RegisterAnnotation.Port(yymsp[yysize -1].minor.yy589);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 414:
                    {
                    yygotominor.yy499 = new RegisterAnnotation.Info(yymsp[yysize -1].minor.yy178);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 415:
                    {
                    yygotominor.yy552 = new RegisterAnnotation.Sysclock(yymsp[yysize -1].minor.yy589);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 416:
                    {
                    yygotominor.yy298 = new RegisterAnnotation.User(yymsp[yysize -1].minor.yy178);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 417:
                    {
                    yygotominor.yy178 = yymsp[yysize -0].minor.yy178;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 418:
                    {
                    yygotominor.yy178 = yymsp[yysize -0].minor.yy178;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 419:
                    {
                    yygotominor.yy131 = new RegisterAnnotation.Unit(yymsp[yysize -2].minor.yy0.StringVal, yymsp[yysize -1].minor.yy653.Item1, yymsp[yysize -1].minor.yy653.Item2, yymsp[yysize -1].minor.yy653.Item3);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 420:
                    {
                    yygotominor.yy653 = new ValueTuple<Pattern, double?, string>(ReducePattern(yymsp[yysize -3].minor.yy0.StringVal, PatternType.New, yymsp[yysize -3].minor.yyLineNo), yymsp[yysize -2].minor.yy99, yymsp[yysize -1].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 421:
                    {
                    yygotominor.yy99 = (default(double?));
                        }
                    break;
            	case 422:
                    {
                    yygotominor.yy99 = (yymsp[yysize -0].minor.yy0.RealVal);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 423:
                    {
                    yygotominor.yy652 = "";
                        }
                    break;
            	case 424:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy652;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 426:
                    Order.Check(AttributeOrder.PowerPortAssociation, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    UnsupportedFeatureWarning("The POWER_PORT_ASSOCIATION attribute is not currently validated.", "1149.1 B.8.23");
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 430:
                    Order.Check(AttributeOrder.TapClass, yymsp[yysize -5].minor.yyLineNo);
                    ParseDot7TapClass(yymsp[yysize -1].minor.yy454.ToString());
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 432:
                    Order.Check(AttributeOrder.CompliancePatternsStl, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 433:
                    {
                    ReduceDot7ConfigRegister(yymsp[yysize -3].minor.yy221, yymsp[yysize -1].minor.yy431);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 434:
                    Order.Check(yymsp[yysize -4].minor.yy221, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Standard);
                    yygotominor.yy221 = yymsp[yysize -4].minor.yy221;
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 435:
                    {
                    yygotominor.yy221 = AttributeOrder.ConfigRegister0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 436:
                    {
                    yygotominor.yy221 = AttributeOrder.ConfigRegister1;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 437:
                    {
                    yygotominor.yy221 = AttributeOrder.ConfigRegister2;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 438:
                    {
                    yygotominor.yy221 = AttributeOrder.ConfigRegister3;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 439:
                    Order.Check(AttributeOrder.BsdlExtension, yymsp[yysize -3].minor.yyLineNo);
                    if (Strict && DefinedExtensions.Contains(yymsp[yysize -3].minor.yy652))
                        Notifications.AddWarning(yymsp[yysize -3].minor.yyLineNo, "Duplicate BSDL extension: "
                            + yymsp[yysize -3].minor.yy652, "1149.1-2001 B.8.17.3b");
                    else
                        DefinedExtensions.Add(yymsp[yysize -3].minor.yy652);
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 440:
                    if (Strict)
                        Order.Check(AttributeOrder.BsdlExtension, yymsp[yysize -5].minor.yyLineNo);
                    if (Strict && !DefinedExtensions.Contains(yymsp[yysize -5].minor.yy652))
                        Notifications.AddWarning(yymsp[yysize -5].minor.yyLineNo, "BSDL extension " + yymsp[yysize -5].minor.yy652 + " not found", "1149.1-2001 B.8.17.3a");
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 441:
                    if (Strict)
                        Order.Check(AttributeOrder.Dot6ComponentConformance, yymsp[yysize -5].minor.yyLineNo);
                    string conformanceStd = yymsp[yysize -1].minor.yy454.ToString(false);
                    conformanceStd = conformanceStd.Trim().ToUpperInvariant();
                    if (Strict && conformanceStd != "STD_1149_6_2003")
                        Notifications.AddWarning(yymsp[yysize -1].minor.yyLineNo, "Invalid 1149.6 conformance string: "
                            + conformanceStd + ".", "1149.6-2003 7.5.1.2a");
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 443:
                    if (Strict)
                        Order.Check(AttributeOrder.Dot6ExtestPulse, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Dot6ExtestPulse);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 445:
                    SetExtestPulseSpec(yymsp[yysize -0].minor.yy0.RealVal);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 446:
                    SetExtestPulseSpec(yymsp[yysize -1].minor.yy255, (int) yymsp[yysize -0].minor.yy0.IntVal);
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 448:
                    if (Strict)
                        Order.Check(AttributeOrder.Dot6ExtestTrain, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Dot6ExtestTrain);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 449:
                    SetExtestTrainSpec((int) yymsp[yysize -0].minor.yy0.IntVal);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 450:
                    SetExtestTrainSpec((int) yymsp[yysize -3].minor.yy0.IntVal, yymsp[yysize -0].minor.yy0.RealVal);
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 451:
                    {
                    yygotominor.yy0 = yymsp[yysize -0].minor.yy0;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 453:
                    if (Strict)
                        Order.Check(AttributeOrder.Dot6PinBehaviour, yymsp[yysize -4].minor.yyLineNo);
                    ProcessEmbeddedString(yymsp[yysize -0].minor.yy454, BsdlLexerStringType.Dot6PinBehaviour);
                    yygotominor.yyLineNo = yymsp[yysize -4].minor.yyLineNo;
                    break;
            	case 457:
                    AddDot6PinInfoList(yymsp[yysize -0].minor.yy810, Dot6PortProperties.Null);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 458:
                    AddDot6PinInfoList(yymsp[yysize -2].minor.yy810, yymsp[yysize -0].minor.yy604);
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 459:
                    {
                    var l = new List<Dot6PortItem>(); l.Add(yymsp[yysize -0].minor.yy184); yygotominor.yy810 = l;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                        }
                    break;
            	case 460:
                    yymsp[yysize -2].minor.yy810.Add(yymsp[yysize -0].minor.yy184);
                    yygotominor.yy810 = yymsp[yysize -2].minor.yy810;
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 461:
                    {
                    yygotominor.yy184 = new Dot6PortItem(yymsp[yysize -0].minor.yy255, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 462:
                    {
                    yygotominor.yy184 = new Dot6PortItem(yymsp[yysize -3].minor.yy255, yymsp[yysize -3].minor.yyLineNo);
                    yygotominor.yy184.TestReceiverCellNos.AddRange(yymsp[yysize -1].minor.yy800);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 463:
                    {
                    yygotominor.yy800 = new List<int>();
                    yygotominor.yy800.Add((int) (yymsp[yysize -0].minor.yy0.IntVal));
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 464:
                    {
                    var l = new List<int>(yymsp[yysize -2].minor.yy800); l.Add((int) yymsp[yysize -0].minor.yy0.IntVal); yygotominor.yy800 = l;
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                        }
                    break;
            	case 465:
                    {
                    yygotominor.yy604 = yymsp[yysize -0].minor.yy604;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 466:
                    yygotominor.yy604 = yymsp[yysize -0].minor.yy604.MergeProperties(yymsp[yysize -1].minor.yy604);
                    yygotominor.yyLineNo = yymsp[yysize -1].minor.yyLineNo;
                    break;
            	case 467:
                    var or = yymsp[yysize -0].minor.yy284; double? pi = null; double? po = null;
                    yygotominor.yy604 = new Dot6PortProperties(or, pi, po, false);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 468:
                    var po2 = -1; double? pi2 = yymsp[yysize -0].minor.yy106; double? capacitance = null;
                    yygotominor.yy604 = new Dot6PortProperties(po2, pi2, capacitance, false);
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 469:
                    {
                    yygotominor.yy604 = yymsp[yysize -0].minor.yy604;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 470:
                    {
                    yygotominor.yy284 = (int) yymsp[yysize -0].minor.yy0.IntVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 471:
                    {
                    yygotominor.yy106 = yymsp[yysize -0].minor.yy0.RealVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 472:
                    var po3 = -1; double? pi3 = null; double? capacitance2 = yymsp[yysize -1].minor.yy0.RealVal; var selfPower = yymsp[yysize -0].minor.yy313;
                    yygotominor.yy604 = new Dot6PortProperties(po3, pi3, capacitance2, selfPower);
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 473:
                {
                    yygotominor.yy313 = false;
                }
                    break;
            	case 474:
                    yygotominor.yy313 = true;
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 475:
                    Order.Check(AttributeOrder.DesignWarning, yymsp[yysize -5].minor.yyLineNo);
                    Notifications.AddWarning(new BsdlDesignWarning(yymsp[yysize -1].minor.yy454.ToString(true), new MELMELIA.Common.FileLocation(Filename)));
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 476:
                    ReduceObsoleteAttribute(yymsp[yysize -5].minor.yy173, yymsp[yysize -5].minor.yyLineNo, yymsp[yysize -1].minor.yy454.ToString(), yymsp[yysize -1].minor.yyLineNo);
                    yygotominor.yyLineNo = yymsp[yysize -5].minor.yyLineNo;
                    break;
            	case 477:
                    {
                    yygotominor.yy173 = BsdlCoreToken.INSTRUCTION_DISABLE;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 478:
                    {
                    yygotominor.yy173 = BsdlCoreToken.INSTRUCTION_GUARD;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 479:
                    {
                    yygotominor.yy173 = BsdlCoreToken.INSTRUCTION_SEQUENCE;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 480:
                    {
                    yygotominor.yy173 = BsdlCoreToken.INSTRUCTION_USAGE;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 481:
                    {
                    yygotominor.yy173 = BsdlCoreToken.BOUNDARY_CELLS;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 482:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                    CheckIdentifier(yygotominor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 483:
                    {
                    yygotominor.yy178 = ReduceListBase(yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 484:
                    {
                    yygotominor.yy178 = ReduceList(yymsp[yysize -2].minor.yy178, yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 485:
                    {
                    yygotominor.yy454 = m_lexer.NewEmbeddedString(yymsp[yysize -0].minor.yy0.QuotedString, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 486:
                    {
                    yymsp[yysize -2].minor.yy454.Add(yymsp[yysize -0].minor.yy0.QuotedString, yymsp[yysize -0].minor.yyLineNo);
                    yygotominor.yy454 = yymsp[yysize -2].minor.yy454;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 487:
                    {
                    yygotominor.yy652 = ReduceEntityReference(yymsp[yysize -2].minor.yy652, yymsp[yysize -2].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 488:
                    {
                    yygotominor.yy548 = new IntegerRange(yymsp[yysize -2].minor.yy0.IntVal , yymsp[yysize -0].minor.yy0.IntVal , RangeDirection.Up);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 489:
                    {
                    yygotominor.yy548 = new IntegerRange(yymsp[yysize -0].minor.yy0.IntVal , yymsp[yysize -2].minor.yy0.IntVal , RangeDirection.Down);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 490:
                    {
                    yygotominor.yy255 = new PortRef(yymsp[yysize -0].minor.yy652); yygotominor.yy255.LineNo = yymsp[yysize -0].minor.yyLineNo;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 491:
                    {
                    yygotominor.yy255 = new PortRef(yymsp[yysize -3].minor.yy652, (int) yymsp[yysize -1].minor.yy0.IntVal); yygotominor.yy255.LineNo = yymsp[yysize -1].minor.yyLineNo;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -3].minor.yyLineNo;
                    break;
            	case 492:
                    {
                    yygotominor.yy589 = ReduceListBase(yymsp[yysize -0].minor.yy255);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 493:
                    {
                    yygotominor.yy589 = ReduceList(yymsp[yysize -2].minor.yy589, yymsp[yysize -0].minor.yy255);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 494:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Bypass);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 495:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Extest);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 496:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Sample);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 497:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Preload);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 498:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.SampleOrExtest);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 499:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Clamp);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 500:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Hightz);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 501:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.IdCode);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 502:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Usercode);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 503:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Intest);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 504:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Runbist);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 505:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Setup);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 506:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.PseudoC);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 507:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Pseudoi);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 508:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.PseudoH);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 509:
                    {
                    yygotominor.yy917 = ReducePreloadInstructionName();
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 510:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Idle);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 511:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.ICGate);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 512:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Seltap);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 513:
                    {
                    yygotominor.yy917 = new JtagInstruction(NCInstruction.Public);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 514:
                    {
                    yygotominor.yy917 = new JtagInstruction(yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 515:
                    {
                    yygotominor.yy51 = ReduceListBase(yymsp[yysize -0].minor.yy917);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 516:
                    {
                    yygotominor.yy51 = ReduceList(yymsp[yysize -2].minor.yy51, yymsp[yysize -0].minor.yy917);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 517:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.Old, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 518:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.Old, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 519:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.Old, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 520:
                    {
                    yygotominor.yy477 = ReduceListBase(yymsp[yysize -0].minor.yy431);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 521:
                    {
                    yygotominor.yy477 = ReduceList(yymsp[yysize -2].minor.yy477, yymsp[yysize -0].minor.yy431);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 522:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy0.StringVal;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 523:
                    {
                    yygotominor.yy178 = ReduceListBase(yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 524:
                    {
                    yygotominor.yy178 = ReduceList(yymsp[yysize -2].minor.yy178, yymsp[yysize -0].minor.yy652);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -2].minor.yyLineNo;
                    break;
            	case 527:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.New, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 528:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.New, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 529:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.New, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 530:
                    {
                    yygotominor.yy431 = ReducePattern(yymsp[yysize -0].minor.yy0.StringVal, PatternType.New, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 531:
                    {
                    yygotominor.yy652 = ReduceMnemonicId(yymsp[yysize -0].minor.yy0.StringVal, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 532:
                    {
                    yygotominor.yy652 = ReduceMnemonicId(yymsp[yysize -0].minor.yy0.StringVal, yymsp[yysize -0].minor.yyLineNo);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 533:
                    {
                    yygotominor.yy652 = yymsp[yysize -0].minor.yy370.Name;
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 535:
                    {
                    if (Strict)
                        Notifications.AddError(yymsp[yysize -0].minor.yyLineNo, "Invalid trailing comma.", (string)null);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            	case 537:
                    {
                    if (Strict)
                        Notifications.AddError(yymsp[yysize -0].minor.yyLineNo, "Invalid trailing semicolon.", (string)null);
                        }
                    yygotominor.yyLineNo = yymsp[yysize -0].minor.yyLineNo;
                    break;
            };
            var yygoto = yyRuleInfo[yyruleno].lhs;
            var yysz = yyRuleInfo[yyruleno].nrhs;
            idx -= yysz;
            top = stack[idx];
            int yyact = yy_find_parser_action(yygoto);
            if( yyact < StateCount ){
                yy_shift(yyact, yygoto, yygotominor);
            }else if( yyact==AcceptAction ){
                yy_accept();
            }
        }
    }
}
