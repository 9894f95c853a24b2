/*
 * Builds the register table and the map from instructions to data registers out of the
 * REGISTER_ACCESS associations. First, each associated register is added to Data.Registers if new,
 * and gets an ActualLength. Boundary, bypass and device-ID registers are then added with fixed
 * lengths if absent. Next, each instruction is mapped to the first register associated with it.
 * This sets the instruction's DrLength and, in strict mode, checks its capture pattern. Only after
 * that map exists do the strict checks run: standard instructions must use their required register
 * type, and public user instructions must have a register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;
using MELMELIA.Collections;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
	/// <summary>
	/// Validate register associations.
	/// </summary>
	internal class RegisterValidator : ValidationStep
	{
		/// <summary>
		/// Null until Validate runs; CheckStandardRegisterAssociations reads it, so it must be
		/// built first.
		/// </summary>
		private Dictionary<JtagInstruction, TestDataRegister> m_instructions;

		public RegisterValidator(State state)
			: base(state) { }

		public override void Validate()
		{
			// Without associations, nothing is done, not even adding the default registers.
			if (Data.RegisterAssociations == null)
				return;

			CheckRegisters();

			m_instructions = MapInstructionsToRegisters();

			if (Strict)
			{
				CheckStandardRegisterAssociations();
				CheckPublicUserInstructionsHaveRegisters();
			}
		}

		private void CheckRegisters()
		{
			foreach (RegisterAssociation regAssoc in Data.RegisterAssociations)
			{
				TestDataRegister register = regAssoc.Register;
				// For a pre-2013 spec, a register of a 2013 type is replaced by a new register
				// built from only its name and line number.
				if (Data.Spec.Is2013OrLater() == false && register.RegisterType.Is2013())
					register = new TestDataRegister(register.Name, register.LineNo);

				// Only the first definition is added; a repeat is compared against it, but its
				// computed length is set on the repeat's own object.
				TestDataRegister? existing = Data.Registers[register.Key];
				if (existing == null)
					Data.Registers.Add(register);

				register.ActualLength = CheckRegisterLength(register, existing);
			}

			// The default registers are created with line number 0.
			foreach (TdrType registerType in new[]
			         {
				         TdrType.Boundary, TdrType.Bypass, TdrType.DeviceId,
			         })
			{
				if (Data.Registers.ContainsKey(registerType.DisplayName()) == false)
				{
					TestDataRegister reg = new(registerType, 0);
					// The defined length mirrors the computed one, for example 1 for bypass and 32
					// for device ID.
					reg.ActualLength = GetRegisterLength(reg);
					reg.DefinedLength = new RegisterLength(reg.ActualLength);
					Data.Registers.Add(reg);
				}
			}
		}

		/// <summary>
		/// Check the length of a register, reporting errors where appropriate.
		/// </summary>
		/// <param name="register">The register being checked.</param>
		/// <param name="existing">The previously defined register with the same name, if it exists.</param>
		private uint CheckRegisterLength(TestDataRegister register, TestDataRegister? existing)
		{
			if (Strict && IsStandardFixedRegister(register))
				if (register.DefinedLength.HasValue != false)
					Errors.AddWarning(register.LineNo,
						$"The {register.Description} register has an explicit length specified.",
						"1149.1-2001 B.8.13.2");

			// Standard variable registers get the 2013 length check, and other non-fixed registers
			// get the user check. Fixed registers only get the explicit-length warning above.
			if (Strict)
				if (register.RegisterType.IsStandardVariable())
					Check2013RegisterLength(register, existing);
				else if (IsStandardFixedRegister(register) == false)
					CheckUserRegisterLength(register, existing);

			return GetRegisterLength(register);
		}

		/// <summary>
		/// A TMP status register counts as fixed only under a 2013 or later spec.
		/// </summary>
		public bool IsStandardFixedRegister(TestDataRegister register)
		{
			return register.RegisterType switch
			{
				TdrType.Boundary
					or TdrType.Bypass
					or TdrType.DeviceId
					=> true,
				TdrType.TmpStatus when Data.Spec.Is2013OrLater()
					=> true,
				_ => false,
			};
		}

		private void CheckUserRegisterLength(TestDataRegister register, TestDataRegister existing)
		{
			if (existing == null)
			{
				// A deferred length is accepted when a REGISTER_FIELDS or REGISTER_ASSEMBLY entry
				// with a matching name will supply it.
				if (Data.Spec.Is2013OrLater() && register.DefinedLength.Type == RegisterLengthType.Deferred)
				{
					if (Data.RegisterFields.Any(r => r.Name.BsdlEquals(register.Name)) ||
					    Data.RegisterAssemblies.Any(r => r.Name.BsdlEquals(register.Name)))
						return;

					Errors.AddWarning(register.LineNo,
						$"Design specific register {register} does not have a length specified and is not defined by either the REGISTER_FIELDS or REGISTER_ASSEMBLY attribute.",
						"1149.1-2013 B.8.13.1h");
				}
				else if (!register.DefinedLength.HasValue || register.DefinedLength.Value == 0)
				{
					Errors.AddWarning(register.LineNo,
						$"Design specific register {register} does not have a length specified.",
						"1149.1-2001 B.8.13.3c");
				}
			}
			else if (register.DefinedLength.HasValue)
			{
				// Warns only when the new definition gives a length that differs from the earlier
				// one.
				if (register.DefinedLength.Value != existing.DefinedLength.Value)
					Errors.AddWarning(register.LineNo,
						$"Length of design specific register {register} has been redefined.",
						"1149.1-2001 B.8.13.3c");
			}
		}

		private void Check2013RegisterLength(TestDataRegister register, TestDataRegister existing)
		{
			RegisterLength length = register.DefinedLength;
			// On a repeat, there is a warning only when both lengths are specified and they
			// differ; a missing length on either side passes.
			if (existing == null)
			{
				if (length == RegisterLength.None || (length.HasValue && length.Value == 0))
					Errors.AddWarning(register.LineNo,
						$"Standard variable register {register.Name} does not have a length specified.",
						"1149.1-2013 B.8.13.1d");
			}
			else if (length != RegisterLength.None && existing.DefinedLength != RegisterLength.None &&
			         length != existing.DefinedLength)
			{
				Errors.AddWarning(register.LineNo,
					$"Length of standard variable register {register.Name} has been redefined.",
					"1149.1-2001 B.8.13.1d");
			}
		}

		private uint GetRegisterLength(TestDataRegister reg)
		{
			// Standard registers have fixed lengths, and boundary uses the parsed reset boundary
			// length. Otherwise a defined 12 gives 12, while a defined 0, a missing length or a
			// deferred length gives 1.
			return reg.RegisterType switch
			{
				TdrType.Boundary => Data.ResetBoundaryLength,
				TdrType.Bypass => 1,
				TdrType.DeviceId => 32,
				TdrType.TmpStatus => 2,
				_ when reg.DefinedLength.HasValue && reg.DefinedLength.Value == 0 => 1,
				_ when reg.DefinedLength.HasValue => reg.DefinedLength.Value,
				_ => 1,
			};
		}

		private Dictionary<JtagInstruction, TestDataRegister> MapInstructionsToRegisters()
		{
			Dictionary<JtagInstruction, TestDataRegister> instrsToRegs = new();
			foreach (RegisterAssociation regAssoc in Data.RegisterAssociations)
			{
				// The lookup cannot miss, because CheckRegisters added a register for every
				// association key.
				TestDataRegister reg = Data.Registers[regAssoc.Register.Key]!;
				foreach (RegisterInstrCapture insCap in regAssoc.Instructions)
				{
					// Find the corresponding instruction.
					NCJtagInstruction? nci = CheckInstructionIsDefined(insCap.Instruction, regAssoc.LineNo);
					// The first register for an instruction wins, and later associations do not
					// change its DrLength. The capture is still checked for every occurrence.
					if (instrsToRegs.ContainsKey(insCap.Instruction))
					{
						if (Strict)
							Errors.AddWarning(regAssoc.LineNo,
								$"Instruction {insCap.Instruction} appears twice in the REGISTER_ACCESS section.",
								"1149.1-2001 B.8.13.3e");
					}
					else
					{
						instrsToRegs[insCap.Instruction] = reg;
						// An undefined instruction still enters the map, but it has no DrLength to
						// set.
						if (nci != null)
							nci.DrLength = reg.ActualLength;
					}

					// Validate the capture pattern.
					if (Strict && insCap.Capture != null)
						ValidateCapture(insCap, reg, regAssoc.LineNo);
				}
			}

			return instrsToRegs;
		}

		private NCJtagInstruction? CheckInstructionIsDefined(JtagInstruction instruction, int lineNo)
		{
			NCJtagInstruction? nci = Data.Instructions[instruction.Name];
			if (Strict && nci == null)
			{
				Errors.AddWarning(lineNo,
					$"Instruction {instruction} is not defined.",
					"1149.1-2001 B.8.13.3d");
			}

			return nci;
		}

		private void ValidateCapture(RegisterInstrCapture insCap, TestDataRegister register, int lineNo)
		{
			// A capture on a non-user instruction is cleared, so later steps see no capture for
			// it.
			if (insCap.Instruction.Type != NCInstruction.User)
			{
				Errors.AddWarning(lineNo,
					$"Capture pattern is invalid for a standard instruction ({insCap.Instruction}).",
					"1149.1-2001 B.8.13.3a");
				insCap.Capture = null;
				return;
			}

			// For example, a 4-bit capture for an 8-bit register is reported, and the deferred
			// check below is then skipped.
			if (register.DefinedLength.HasValue)
			{
				if (insCap.Capture.Length != register.DefinedLength.Value)
				{
					Errors.AddWarning(lineNo,
						$"Capture pattern for instruction {insCap.Instruction} is not the same length as the register {register}.",
						"1149.1-2001 B.8.13.3f");
					return;
				}
			}

			if (register.DefinedLength.Type == RegisterLengthType.Deferred)
			{
				Errors.AddWarning(lineNo,
					$"Capture pattern is invalid, because register {register.Name} has a deferred length.",
					"1149.1-2013 B.8.13.1h");
			}
		}

		private void CheckStandardRegisterAssociations()
		{
			// Pre-2013 instruction types that have an entry in the table must map to exactly that
			// register type; types without an entry are skipped.
			foreach ((JtagInstruction ji, TestDataRegister reg) in m_instructions)
			{
				if (ji.Type.Is2013() == false && StandardRegisterAssociations.TryGetValue(ji.Type, out TdrType regType))
				{
					if (reg.RegisterType != regType)
						Errors.AddWarning(reg.LineNo,
							$"The {ji} instruction must be associated with the {regType.DisplayDescription()} register.",
							"1149.1-2001 B.8.13.3a");
				}
			}

			if (Data.Spec.Is2013OrLater())
			{
				foreach (JtagInstruction ji in Data.Opcodes.Select(op => op.Instruction).Where(i => i.Type.Is2013()))
				{
					m_instructions.TryGetValue(ji, out TestDataRegister? reg);
					if (StandardRegisterAssociations.TryGetValue(ji.Type, out TdrType regType) &&
					    (regType != reg?.RegisterType))
						Errors.AddWarning(reg?.LineNo ?? 0,
							$"The {ji} instruction must be associated with the {regType.DisplayDescription()} register.",
							"1149.1-2001 B.8.13.3a");
				}
			}
		}

		private void CheckPublicUserInstructionsHaveRegisters()
		{
			HashSet<string> stds = new(StringComparer.OrdinalIgnoreCase);

			if (Data.Spec == SpecVersion.Std_1532_2001)
				stds.AddRange(JtagInstruction.Instructions1532);

			// A user instruction whose DrLength is still 0 is reported unless it is private or a
			// 1532 instruction under the 1532 spec.
			foreach (NCJtagInstruction ins in Data.Instructions.Where(IsPublicUserInstructionWithoutRegister))
			{
				Errors.AddWarning($"Public instruction {ins.Name} does not have a register associated with it.",
					"1149.1-2001 B.8.13.3b");
			}
		}

		private bool IsPublicUserInstructionWithoutRegister(NCJtagInstruction ins) =>
			ins.Instr == NCInstruction.User &&
			ins.DrLength == 0 &&
			!IsPrivate(ins) &&
			!Is1532(ins);

		/// <summary>
		/// Compares each private entry's text with the instruction name, ignoring case.
		/// </summary>
		private bool IsPrivate(NCJtagInstruction ins)
		{
			return Data.PrivateInstructions.Any(i =>
				string.Equals(i.ToString(), ins.Name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// The set uses the default comparer, so this match is case-sensitive.
		/// </summary>
		private bool Is1532(NCJtagInstruction ins) =>
			Data.Spec == SpecVersion.Std_1532_2001 && Instructions1532.Contains(ins.Name);

		private static readonly HashSet<string> Instructions1532 =
			new(JtagInstruction.Instructions1532);

		/// <summary>
		/// Gives the register type each standard instruction must use. Several instructions share
		/// one type, for example HighZ and ClampZ both use Bypass.
		/// </summary>
		private static readonly Dictionary<NCInstruction, TdrType> StandardRegisterAssociations = new()
		{
			{ NCInstruction.Bypass, TdrType.Bypass },
			{ NCInstruction.HighZ, TdrType.Bypass },
			{ NCInstruction.ClampZ, TdrType.Bypass },
			{ NCInstruction.Extest, TdrType.Boundary },
			{ NCInstruction.Sample, TdrType.Boundary },
			{ NCInstruction.ClampHold, TdrType.Boundary },
			{ NCInstruction.ClampOneZ, TdrType.Boundary },
			{ NCInstruction.IdCode, TdrType.DeviceId },
			{ NCInstruction.UserId, TdrType.DeviceId },
			{ NCInstruction.TMPStatus, TdrType.TmpStatus },
			{ NCInstruction.ECIDCode, TdrType.Ecid },
			{ NCInstruction.RSelect, TdrType.ResetSelect },
			{ NCInstruction.Init3Data, TdrType.InitData },
			{ NCInstruction.Init4Data, TdrType.InitData },
			{ NCInstruction.LoadInit, TdrType.InitStatus },
		};
	}
}
