using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
    /// <summary>
    /// Validates the list of opcodes supplied in the BSDL.
    /// </summary>
    internal partial class OpcodeValidator : ValidationStep
    {
        private IntValue m_extestOpcodeValue;
        private IntValue m_bypassOpcodeValue;

        public OpcodeValidator(State state) : base(state)
        {
        }

        public override void Validate()
        {
            // An empty instruction register or a missing opcode table skips every later step.
            // Leaving Opcodes as an empty list lets later code iterate it without a null check.
            if (Data.InstructionLength == 0 || Data.Opcodes == null)
            {
                Data.Opcodes ??= new List<Opcode>();
                return;
            }

            // These must be built before ProcessOpcodes, because CheckOpcodeIsValid compares each
            // pattern against them.
            m_extestOpcodeValue = MakeExtestOpcode();
            m_bypassOpcodeValue = MakeBypassOpcode();
            (Opcode opSample, Opcode opPreload) = ProcessOpcodes();
            // The guard lookups search Data.Instructions by name, so they have to run after
            // ProcessOpcodes has filled it.
            Process1990ClampInstruction();
            Process1990HighzInstruction();
            CheckExtestInstruction();
            CheckBypassInstruction();
            CheckSampleInstruction();
            CheckIdcodeInstruction();
            Check2013Instructions();
            CheckUsercodeInstruction();
            // Runs after the 1990 guard steps so that any CLAMP or HIGHZ entry they added also
            // gets DR length 1.
            SetDrLengths();
            // The missing-PRELOAD warning must come before the copy below, or the copied PRELOAD
            // would hide it.
            CheckPreload(opSample, opPreload);
            // Runs after CheckSampleInstruction, so the copy takes SAMPLE's DR length, which is
            // the boundary length.
            CopySampleToPreloadIfNecessary();
            CheckIrCapture();
            CheckPrivateInstructions();            
        }

        /// <summary>
        /// Creates an opcode which is all zeroes.
        /// </summary>
        private IntValue MakeExtestOpcode()
        {
            return new IntValue(0, Data.InstructionLength);
        }

        /// <summary>
        /// Creates an opcode for the BYPASS instruction.
        /// </summary>
        private IntValue MakeBypassOpcode()
        {
            if (Data.InstructionLength <= 64)
            {
                // A ulong can hold at most 64 one bits, so wider registers take the builder path
                // below.
                return new IntValue(ulong.MaxValue, Data.InstructionLength);
            }

            // Sets bits 0 to InstructionLength-1 one at a time. For a 70-bit register that is 70
            // set bits. The builder is then returned as an IntValue.
            var builder = new IntValueBuilder(default(IntValue), Data.InstructionLength);
            for (int i = 0; i < Data.InstructionLength; i++)
            {
                builder[i] = true;
            }

            return builder;
        }

        private (Opcode opSample, Opcode opPreload) ProcessOpcodes()
        {
            Opcode opSample = null, opPreload = null;

            foreach (Opcode op in Data.Opcodes!)
            {
                //// Merge together multiple definitions of SAMPLE and of PRELOAD into one Opcode each
                //// so they're processed in one hit.
                if (op.Instruction.Type == NCInstruction.SAMPLE)
                {
                    // The first SAMPLE opcode becomes the accumulator, and later SAMPLE entries
                    // are merged into that same object.
                    opSample = MergeOpcodes(opSample, op);
                }

                if (op.Instruction.Type == NCInstruction.PRELOAD)
                {
                    opPreload = MergeOpcodes(opPreload, op);
                }

                // Every opcode is checked and turned into an instruction, SAMPLE and PRELOAD
                // included; the merge above only collects them for CheckPreload.
                CheckOpcodeIsValid(op);

                NCJtagInstruction jtagInstruction = MakeInstruction(op);
                // Adds only what the collection does not already report as present, so a repeated
                // definition gives one entry.
                if (!Data.Instructions.Contains(jtagInstruction))
                {
                    Data.Instructions.Add(jtagInstruction);
                }
            }
            return (opSample, opPreload);
        }

        private static Opcode MergeOpcodes(Opcode op1, Opcode op2)
        {
            // On the first call there is nothing to merge into, so the incoming opcode itself is
            // kept.
            if (op1 == null)
            {
                return op2;
            }

            // Folds op2 into op1 and keeps op1, so one object gathers the patterns of every
            // definition.
            op1.Merge(op2);
            return op1;
        }

        private void CheckOpcodeIsValid(Opcode op)
        {
            for (int i = 0; i < op.Patterns.Count; i++)
            {
                // Strict mode requires an exact length. Otherwise only a first pattern longer than
                // the register is rejected, and USERCODE is exempt. Example: with a 4-bit
                // register, a 5-bit first pattern for SAMPLE is an error in either mode, while a
                // 3-bit one is an error only in Strict mode.
                if (Strict && op.Patterns[i].Length != Data.InstructionLength ||
                    i == 0 && op.Instruction.Type != NCInstruction.USERCODE && op.Patterns[i].Length > Data.InstructionLength) // Technically, the "i == 0" condition should be "there is a connection between TDI and TDO that the instruction doesn't affect".
                {
                    Errors.AddError(op.LineNo, $"Length of opcode for instruction {op.Instruction} does not match the instruction register length.", "1149.1-2001 B.8.11.3b");
                    // A pattern of the wrong length is not compared with the all-ones and all-zero
                    // values.
                    continue;
                }

                if (op.Instruction.Type != NCInstruction.BYPASS)
                {
                    CheckOpcodeIsNotBypass(op, i);
                }

                if (op.Instruction.Type != NCInstruction.EXTEST)
                {
                    CheckOpcodeIsNotExtest(op, i);
                }
            }
        }

        private void CheckOpcodeIsNotBypass(Opcode op, int i)
        {
            // Matches is called with the all-ones value, so a pattern that matches all ones is
            // reported as an error in Strict mode.
            if (Strict && op.Patterns[i].Matches(m_bypassOpcodeValue))
            {
                Errors.AddError(op.LineNo, $"The opcode for instruction {op.Instruction} is all ones - this is only valid for the BYPASS instruction.", "1149.1-2001 B.8.11.3c");
            }
        }

        private void CheckOpcodeIsNotExtest(Opcode op, int patternIndex)
        {
            // Only the 1990 and 1993 conformance versions get this check, and it produces a
            // warning, not an error.
            if (Data.Conformance == ConformanceVersion.STD_1149_1_1990 || Data.Conformance == ConformanceVersion.STD_1149_1_1993)
            {
                if (!Strict && op.Instruction.Type == NCInstruction.USERCODE)
                {
                    // This instruction is OK in non-strict mode.
                    return;
                }
                if (op.Patterns[patternIndex].Matches(m_extestOpcodeValue))
                {
                    Errors.AddWarning(op.LineNo, $"The opcode for instruction {op.Instruction} is all zeroes - this is only valid for the EXTEST instruction.", "1149.1-2001 B.8.11.3e");
                }
            }
        }

        /// <summary>
        /// Makes an instruction from the supplied opcode.
        /// </summary>
        /// <param name="op">The opcode.</param>
        private static NCJtagInstruction MakeInstruction(Opcode op)
        {
            NCJtagInstruction instruction;

            if (op.Instruction.Type == NCInstruction.USERCODE)
            {
                // USERCODE entries are created from the instruction's text, so they keep their own
                // name; other types are created from the type alone.
                instruction = new NCJtagInstruction(op.Instruction.ToString());
            }
            else
            {
                instruction = new NCJtagInstruction(op.Instruction.Type);
            }

            // Only the first pattern becomes the instruction's opcode; any further patterns are
            // used only by the checks.
            instruction.Opcode = op.Patterns[0].Value;
            return instruction;
        }

        /// <summary>
        /// STD-1149.1-1990 has different code for the two guard instructions.
        /// </summary>
        private void Process1990ClampInstruction()
        {
            if (Data.ClampInstruction == null)
            {
                return;
            }

            // ClampInstruction holds a name, which is looked up among the instructions built from
            // the opcode table.
            NCJtagInstruction guardInstruction = Data.Instructions[Data.ClampInstruction];
            if (guardInstruction != null)
            {
                //// The 1990 clamp instruction should always have DR length 1.
                if (Data.Instructions["CLAMP"] == null)
                {
                    // Gives the guard's opcode a standard CLAMP entry as well. SetDrLengths later
                    // sets that entry's DR length to 1.
                    var clamp = new NCJtagInstruction(NCInstruction.CLAMP) { Opcode = guardInstruction.Opcode };
                    Data.Instructions.Add(clamp);
                }
                guardInstruction.DrLength = 1;
            }
            else if (Strict)
            {
                Errors.AddError("Guard instruction " + Data.ClampInstruction + " is not defined in the opcode table.");
            }
        }

        /// <summary>
        /// STD-1149.1-1990 has different code for the two guard instructions.
        /// </summary>
        private void Process1990HighzInstruction()
        {
            if (Data.HighzInstruction == null)
            {
                return;
            }

            // Uses the same lookup as the clamp step, this time with the name held in
            // HighzInstruction.
            NCJtagInstruction guardInstruction = Data.Instructions[Data.HighzInstruction];
            if (guardInstruction != null)
            {
                //// The 1990 highz instruction should always have DR length 1.
                if (Data.Instructions["HIGHZ"] == null)
                {
                    // The added HIGHZ entry shares the guard's opcode and gets DR length 1 later,
                    // in SetDrLengths.
                    var highz = new NCJtagInstruction(NCInstruction.HIGHZ) { Opcode = guardInstruction.Opcode };
                    Data.Instructions.Add(highz);
                }
                guardInstruction.DrLength = 1;
            }
            else if (Strict)
            {
                Errors.AddError("Disable instruction " + Data.HighzInstruction + " is not defined in the opcode table.");
            }
        }

        private void CheckExtestInstruction()
        {
            NCJtagInstruction instruction = Data.Instructions["EXTEST"];

            if (instruction == null)
            {
                //// No EXTEST instruction defined.
                if (Strict && Data.Conformance.Is2001OrLater())
                {
                    Errors.AddError("No EXTEST instruction defined.", "1149.1-2001 B.8.11.3d");
                }
                // EXTEST is always present after this step. A substituted EXTEST uses the all-zero
                // opcode, and its DR length is the boundary length.
                instruction = new NCJtagInstruction(NCInstruction.EXTEST) { Opcode = m_extestOpcodeValue, DrLength = Data.BoundaryLength };
                Data.Instructions.Add(instruction);
            }
            else
            {
                instruction.DrLength = Data.BoundaryLength;
            }
        }

        private void CheckBypassInstruction()
        {
            NCJtagInstruction instruction = Data.Instructions["BYPASS"];
            if (instruction == null)
            {
                //// No BYPASS instruction defined.
                instruction = new NCJtagInstruction(NCInstruction.BYPASS) { Opcode = m_bypassOpcodeValue };
                Data.Instructions.Add(instruction);
            }
            else
            {
                instruction.DrLength = 1;
            }
        }

        private void CheckSampleInstruction()
        {
            NCJtagInstruction instruction = Data.Instructions["SAMPLE"];
            if (instruction == null)
            {
                Errors.AddError("No SAMPLE instruction defined.", "1149.1-2001 B.8.11.3f");
            }
            else
            {
                instruction.DrLength = Data.BoundaryLength;
            }
        }

        private void CheckIdcodeInstruction()
        {
            NCJtagInstruction instruction = Data.Instructions["IDCODE"];
            if (instruction == null)
            {
                // The warning is raised only if the BSDL supplies an IDCODE or USERCODE value that
                // could not be read without this instruction.
                if (Strict && (Data.Idcode != null || Data.Usercode != null))
                {
                    Errors.AddWarning("No IDCODE instruction defined.", "1149.1-2001 B.8.12.3b");
                }
            }
            else
            {
                // The IDCODE and USERCODE registers are always given a 32-bit DR length.
                instruction.DrLength = 32;
            }
        }

        private void CheckUsercodeInstruction()
        {
            NCJtagInstruction instruction = Data.Instructions["USERCODE"];
            if (instruction == null)
            {
                if (Strict && Data.Usercode != null)
                {
                    Errors.AddWarning("No USERCODE instruction defined.", "1149.1-2001 B.8.12.3c");
                }
            }
            else
            {
                instruction.DrLength = 32;
            }
        }

        private void SetDrLengths()
        {
            NCJtagInstruction instruction;
            // Each lookup is by name, and an instruction that is not defined is left out.
            if ((instruction = Data.Instructions["INTEST"]) != null)
            {
                instruction.DrLength = Data.BoundaryLength;
            }
            if ((instruction = Data.Instructions["HIGHZ"]) != null)
            {
                instruction.DrLength = 1;
            }
            if ((instruction = Data.Instructions["CLAMP"]) != null)
            {
                instruction.DrLength = 1;
            }
            if ((instruction = Data.Instructions["PRELOAD"]) != null)
            {
                instruction.DrLength = Data.BoundaryLength;
            }

        }

        private void CheckPreload(Opcode opSample, Opcode opPreload)
        {
            if (!Strict)
            {
                return;
            }

            // From 2001 on, only the absence of PRELOAD is checked. Earlier versions instead check
            // that each PRELOAD pattern matches some SAMPLE opcode.
            if (Data.Conformance.Is2001OrLater())
            {
                if (Data.Instructions["PRELOAD"] == null)
                {
                    Errors.AddWarning("No PRELOAD instruction defined.", "1149.1-2001 B.8.11.3g");
                }
            }
            else
            {
                if (opPreload != null && opSample != null)
                {
                    // Every SAMPLE value is tried for each PRELOAD pattern. Example: PRELOAD
                    // patterns 0010 and 0110 against a single SAMPLE value 0010 give one warning,
                    // for 0110.
                    for (int i = 0; i < opPreload.Patterns.Count; i++)
                    {
                        bool match = false;
                        for (int j = 0; j < opSample.Patterns.Count; j++)
                        {
                            if (opPreload.Patterns[i].Matches(opSample.Patterns[j].Value))
                            {
                                match = true;
                            }
                        }

                        if (!match)
                        {
                            Errors.AddWarning(opPreload.LineNo, $"Opcode {opPreload.Patterns[i]} for PRELOAD does not match any opcode defined for SAMPLE.", "1149.1-2001 B.8.11.3h");
                        }
                    }
                }
            }
        }

        private void CopySampleToPreloadIfNecessary()
        {
            // Gives a device that defines SAMPLE but not PRELOAD a PRELOAD entry with the same
            // opcode and DR length.
            if (Data.Instructions["PRELOAD"] == null && Data.Instructions["SAMPLE"] != null)
            {
                NCJtagInstruction instruction = Data.Instructions["SAMPLE"];
                var preload = new NCJtagInstruction(NCInstruction.PRELOAD) { DrLength = instruction.DrLength, Opcode = instruction.Opcode };
                Data.Instructions.Add(preload);
            }
        }

        private void CheckIrCapture()
        {
            if (Data.InstructionCapture == null)
            {
                return;
            }

            foreach (Pattern pattern in Data.InstructionCapture)
            {
                // A length mismatch is only a warning, and the bit check below still runs.
                if (pattern.Length != Data.InstructionLength)
                {
                    Errors.AddWarning(pattern.LineNo, $"Length of instruction capture pattern {pattern} does not match the instruction register length.", "1149.1-2001 B.8.11.3k");
                }

                // Needs at least two bits, because the check reads bit 0 and bit 1.
                if (Strict && pattern.Length >= 2)
                {
                    var value = pattern.Value;
                    var mask = pattern.Mask;
                    // Bit 0 must be 1 and bit 1 must be 0, and both must be set in the mask. A
                    // pattern with a clear mask bit in either position gets the warning.
                    bool littleLowBitIs1 = value.GetBit(0) && mask.GetBit(0);
                    bool bigLowBitIs0 = !value.GetBit(1) && mask.GetBit(1);
                    if (!(littleLowBitIs1 && bigLowBitIs0))
                    {
                        Errors.AddWarning(pattern.LineNo, $"Least significant bits of capture pattern {pattern} should be '01'.", "1149.1-2001 B.8.11.3k");
                    }
                }
            }
        }

        private void CheckPrivateInstructions()
        {
            if (!Strict || Data.PrivateInstructions == null)
            {
                return;
            }

            for (int i = 0; i < Data.PrivateInstructions.Count; i++)
            {
                JtagInstruction instruction = Data.PrivateInstructions[i];

                // Only USERCODE and PRIVATE types may be marked private; any other type gets a
                // warning.
                if (instruction.Type != NCInstruction.USERCODE && instruction.Type != NCInstruction.PRIVATE)
                {
                    Errors.AddWarning($"Instruction {instruction} is not a user-defined instruction but has been marked as private.", "1149.1-2001 B.8.11.3l");
                }

                if (Data.Instructions[instruction.ToString()] == null)
                {
                    Errors.AddWarning($"Private instruction {instruction} is not defined in the opcode table.", "1149.1-2001 B.8.11.3m");
                }

                // Compares each entry with every earlier one, so three equal entries give 0 + 1 +
                // 2 = 3 warnings.
                for (int j = 0; j < i; j++)
                {
                    if (Data.PrivateInstructions[j].Equals(instruction))
                    {
                        Errors.AddWarning($"Private instruction {instruction} defined twice.", "1149.1-2001 B.8.11.3m");
                    }
                }
            }
        }

        private void CheckInstructionsDefinedTogether(IEnumerable<NCInstruction> instrs, string specRef)
        {
            // Acts only on a partly defined group. If all or none of the instructions are defined,
            // nothing is reported.
            if (instrs.Any(IsDefined) && !instrs.All(IsDefined))
            {
                // The message names the first defined instruction and joins every undefined one
                // into a list. For example, with only B defined out of A, B and C, A and C are
                // listed.
                NCInstruction match = instrs.First(IsDefined);
                IEnumerable<NCInstruction> notMatch = instrs.Where(i => !IsDefined(i));
                Errors.AddError($"If the {match} instruction is defined, then {notMatch.StringJoin(", ", " and ")} must be defined also.", specRef);
            }

            bool IsDefined(NCInstruction i)
            {
                return Data.Instructions[i] != null;
            }
        }
    }
}
