/*
 * Checks the 1149.7 configuration register attributes when 1149.7 data is present. CNFG0_REGISTER
 * is required. When it has at least 9 bits, bit 8 controls whether bits 12 to 31 may be set, and
 * bits 9 to 11 control which of CNFG1 to CNFG3 must appear. A bit counts as set or clear only when
 * it is also marked as significant in the pattern mask.
 */
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Validation
{
    internal class Dot7Validator : ValidationStep
    {
        public Dot7Validator(State state) : base(state) { }

        public override void Validate()
        {
            if (!Data.Dot7 || Data.Dot7ConfigRegisters == null)
                return;

            // This is only a warning, so the register checks below still run for class T0.
            if (Data.TapClass == Dot7Class.T0)
            {
                Errors.AddWarning("The 1149.7 configuration register attributes are not valid in TAP class T0.",
                    "1149.7-2009 30.10.8.1.2a");
            }

            var registers = Data.Dot7ConfigRegisters;

            if (registers[0] == null)
            {
                Errors.AddError("The CNFG0_REGISTER attribute is missing.", "1149.7-2009 30.10.8.1.2");
                return;
            }

            // A register shorter than 9 bits has no bit 8 to test, so the checks stop here without
            // a message.
            if (registers[0].Length < 9)
                return;
          
            ValidateCnfg0Register(registers[0]);
            ValidateOtherCnfgRegisters(registers);
        }

        private void ValidateCnfg0Register(Pattern register)
        {
            // Bits 9 to 11 are left out here because ValidateOtherCnfgRegisters treats them as
            // presence flags for CNFG1 to CNFG3.
            if (CheckBit(register, index: 8, bitIsSet: false))
            {
                // Check that all other bits are zero
                for (var index = 12; index < 32; index++)
                {
                    if (!CheckBit(register, index, bitIsSet: false))
                    {
                        Errors.AddWarning(register.LineNo,
                            "If bit 8 of CNFG0_REGISTER is zero, then bits 12 to 32 must also be zero.",
                            "1149.7-2009 30.10.8.1.2b");
                        // Only one warning is raised, however many bits are set.
                        break;
                    }
                }
            }
        }

        private void ValidateOtherCnfgRegisters(Pattern[] regs)
        {
            // Try CNFG1_REGISTER to CFNG3_REGISTER
            for (var index = 1; index < 4; index++)
            {
                // CNFG1 maps to bit 9, CNFG2 to bit 10 and CNFG3 to bit 11.
                var bitIndex = 8 + index;

                if (CheckBit(regs[0], bitIndex, bitIsSet: true))
                {
                    if (regs[index] == null)
                    {
                        Errors.AddError(regs[0].LineNo, $"The CNFG{index}_REGISTER attribute is missing.",
                            "1149.7-2009 30.10.8.3.2");
                    }
                }
                else
                {
                    if (regs[index] != null)
                    {
                        Errors.AddError(regs[index].LineNo,
                            $"The CNFG{index}_REGISTER attribute should only appear if bit {bitIndex} of CNFG0_REGISTER is set.",
                            "1149.7-2009 30.10.8.3.2");
                    }
                }
            }
        }

        private static bool CheckBit(Pattern pattern, int index, bool bitIsSet)
        {
            var value = pattern.Value.GetValue32();
            var mask = pattern.Mask.GetValue32();

            if (bitIsSet)
            {
                return ((value & 1 << index) != 0) && ((mask & 1 << index) != 0);
            }
            else
            {
                // A bit is clear only when the value bit is 0 and the mask bit is 1. A don't-care
                // bit (mask bit 0) gives false for both queries. For example, value 0x000 with
                // mask 0x100 means bit 8 is clear, while mask 0x000 means neither.
                return (~value & 1 << index) != 0 && (mask & 1 << index) != 0;
            }
        }
    }
}
