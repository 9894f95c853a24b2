using System;
using System.Linq;
using Microsoft.Samples.Debugging.CorMetadata;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Debugger.IL
{
    /// <summary>
    /// Disassembles IL code to retrieve, e.g., the local variable signature (which does not appear
    /// to be available through the debugging API)
    /// </summary>
    class Disassembler
    {
        private readonly CorMetadataImport m_importer;

        public Disassembler(CorMetadataImport importer)
        {
            m_importer = importer;
        }

        /// <summary>
        /// Finds the first return opcode in the method body and returns its offset (PC)
        /// </summary>
        public int FindReturn(byte[] ilCode)
        {
            int offset = 0;
            // Scanning is linear from offset 0, stepping over each switch's jump table;
            // -1 means no ret was found before the end or an unsupported opcode.
            while (offset < ilCode.Length)
            {
                var opCode = DecodeOpcode(ilCode, offset, out int opCodeSize);
                if (opCode == ILOpCode.RET)
                {
                    return offset;
                }
                if (opCode == ILOpCode.Invalid)
                {
                    // A reserved prefix byte can't be sized, so the scan stops rather than
                    // continuing at a wrong offset.
                    break;
                }
                offset += opCodeSize;
                // The next opcode starts after the opcode bytes and its inline operand.
                offset += GetOpcodeArgLength(opCode, ilCode, offset);
            }
            return -1;
        }

        /// <summary>
        /// Copied from cor_il.cpp in CorDebug
        /// </summary>
        /// <param name="ilCode"></param>
        /// <param name="pc"></param>
        /// <param name="opCodeSize"></param>
        private static ILOpCode DecodeOpcode(byte[] ilCode, int pc,
            out int opCodeSize)
        {
            ILOpCode opCode = (ILOpCode)ilCode[pc];
            opCodeSize = 1;

            if(opCode == ILOpCode.PREFIX1)
            {
                // Two-byte opcodes are mapped above 0xFF so that they index the same opcode table
                // as single-byte ones.
                opCode = (ILOpCode)(ilCode[pc + 1] + 0x100);
                opCodeSize = 2;
                // A second byte outside the table range throws rather than indexing past OpCodes.
                if((int)opCode < 0 || (int)opCode >= 293)
                {
                    throw new ArgumentException();
                }
            }
            else if(opCode == ILOpCode.PREFIX2 || opCode == ILOpCode.PREFIX3
                || opCode == ILOpCode.PREFIX4 || opCode == ILOpCode.PREFIX5
                || opCode == ILOpCode.PREFIX6 || opCode == ILOpCode.PREFIX7
                || opCode == ILOpCode.PREFIXREF)
            {
                opCode = ILOpCode.Invalid;
            }

            return opCode;
        }

        private static int GetOpcodeArgLength(ILOpCode opCode, byte[] ilCode, int operandOffset)
        {
            switch((OpCodeFormat)OpCodeTypeInfo.OpCodes[(int)opCode].Type)
            {
                case OpCodeFormat.InlineNone:
                    return 0;
                case OpCodeFormat.ShortInlineVar:
                case OpCodeFormat.ShortInlineI:
                case OpCodeFormat.ShortInlineBrTarget:
                    return 1;
                case OpCodeFormat.InlineVar:
                    return 2;
                case OpCodeFormat.InlineI:
                case OpCodeFormat.InlineBrTarget:
                case OpCodeFormat.InlineMethod:
                case OpCodeFormat.InlineField:
                case OpCodeFormat.InlineType:
                case OpCodeFormat.InlineString:
                case OpCodeFormat.InlineSig:
                case OpCodeFormat.InlineRVA:
                case OpCodeFormat.InlineToken:
                case OpCodeFormat.ShortInlineR:
                    return 4;
                case OpCodeFormat.InlineR:
                case OpCodeFormat.InlineI8:
                    return 8;
                // A switch operand is a 4-byte target count followed by that many 4-byte targets.
                case OpCodeFormat.InlineSwitch:
                    return 4 + 4 * BitConverter.ToInt32(ilCode, operandOffset);
                case OpCodeFormat.InlinePhi:
                default:
                    return 0;
            }
        }
    }
}
