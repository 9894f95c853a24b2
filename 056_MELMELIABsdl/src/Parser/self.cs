/*
 * Records for parsed mnemonics, mnemonic groups and opcodes, each keeping its source line number;
 * an opcode collects patterns for one instruction.
 */
using System.Collections.Generic;

namespace MELMELIA.Bsdl.Parser;

internal record Mnemonic(string Id, Pattern Pattern, int LineNo);

internal record MnemonicGroup(string Name, IReadOnlyList<Mnemonic> Mnemonics, int LineNo);

internal class Opcode
{
	public JtagInstruction Instruction { get; }
	public List<Pattern> Patterns { get; }

	public int LineNo { get; set; }

	public Opcode(JtagInstruction instruction, List<Pattern> patterns)
	{
		Instruction = instruction;
		Patterns = patterns;
	}

	public void Merge(Opcode other)
	{
		// Only the patterns are appended into this list; the other opcode's instruction and LineNo
		// are not used.
		Patterns.AddRange(other.Patterns);
	}
}
