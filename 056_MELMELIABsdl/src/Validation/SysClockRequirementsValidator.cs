/*
 * Checks each system clock requirement, in strict mode only. Its port must exist, have an
 * input-capable type, carry a clock input cell when it is a plain input, and not be the minus side
 * of a grouping. Its maximum frequency must not be below its minimum, and each listed instruction
 * must be defined and clocked. Errors carry the rule reference, and checking continues, so one
 * requirement can report several problems.
 */
using System;
using MELMELIA.Bsdl.Parser;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Validation
{
	class SysClockRequirementsValidator : ValidationStep
	{
		public SysClockRequirementsValidator(State state) : base(state)
		{
		}

		public override void Validate()
		{
			// Non-strict runs skip this step entirely; the count test only avoids an empty loop.
			if (!Strict || Data.SysClockRequirements.Count == 0) { return; }

			foreach (SysClockRequirement requirement in Data.SysClockRequirements) {
				Validate(requirement);
			}
		}

		private void Validate(SysClockRequirement requirement)
		{
			ValidatePort(requirement);
			ValidateFrequencies(requirement);
			ValidateInstructions(requirement);
		}

		private void ValidatePort(SysClockRequirement requirement)
		{
			Port port = Data.Ports[requirement.Port.Id];

			// A missing port stops the remaining port checks, since each of them reads the port's
			// spec.
			if (port == null) {
				Errors.AddError(requirement.LineNo, $"Port {requirement.Port.Id} not found.", "1149.1-2013 B.8.17.1");
				return;
			}
			if (!port.Spec.Type.IsValid()) {
				Errors.AddError(requirement.LineNo,
					$"Port {requirement.Port.Id} has a type of {port.Spec.Type.GetOutputFormat()}, which is invalid for a system clock pin.",
					"1149.1-2013 B.8.17.1b");
			}
			// Only plain input ports are held to the clock function, and an input port with no
			// input cell passes this check.
			if (port.Spec.Type == PinType.In && port.InputCell != null && port.InputCell.Function != NCCellFunction.Clock) {
				Errors.AddError(requirement.LineNo,
					$"Port {requirement.Port.Id} has a type of {PinType.In.GetOutputFormat()} and so must have a cell function of {NCCellFunction.Clock.DisplayString()}.",
					"1149.1-2013 B.8.17.1c");
			}
			if (port.IsGroupedMinus) {
				Errors.AddError(requirement.LineNo,
					$"Port {requirement.Port.Id} is an associated port of a port grouping, which is invalid for a system clock pin",
					"1149.1-2013 B.8.17.1d");
			}
		}

		private void ValidateFrequencies(SysClockRequirement requirement)
		{
			// Equal frequencies pass; a minimum of 10 with a maximum of 5 is reported.
			if (requirement.MaxFreq < requirement.MinFreq) {
				Errors.AddError(requirement.LineNo,
					$"The maximum frequency ({requirement.MaxFreq}) of the system clock pin {requirement.Port} must be greater than or equal to the minimum frequency ({requirement.MinFreq}).",
					"1149.1-2013 B.8.17.1f");
			}
		}

		private void ValidateInstructions(SysClockRequirement requirement)
		{
			foreach (JtagInstruction item in requirement.Instructions) {
				NCJtagInstruction definedinstruction = Data.Instructions[item.Name];
				if (definedinstruction == null) {
					Errors.AddError(requirement.LineNo, $"The instruction {item} is not defined.", "1149.1-2013 B.8.17.1g");
					continue;
				}

				// EXTEST is accepted alongside the IsClocked list. A failing instruction skips the
				// conformance check below, so it gets only one error.
				if (definedinstruction.Instr != NCInstruction.EXTEST && !definedinstruction.Instr.IsClocked()) {
					Errors.AddError(requirement.LineNo, $"The instruction {item} is not a valid clocked instruction.", "1149.1-2013 B.8.17.1");
					continue;
				}

				// For 2001-or-earlier conformance only CLAMP and HIGHZ remain valid, so EXTEST or
				// IDCODE is reported here.
				if (Data.Conformance.Is2001OrEarlier()) {
					NCInstruction instr = definedinstruction.Instr;
					if (instr != NCInstruction.CLAMP && instr != NCInstruction.HIGHZ) {
						Errors.AddError(requirement.LineNo, $"The instruction {item} is not a valid clocked instruction when the component conformance is {Data.Conformance}.", "1149.1-2013 B.8.17.1h");
					}
				}
			}
		}
	}
}
