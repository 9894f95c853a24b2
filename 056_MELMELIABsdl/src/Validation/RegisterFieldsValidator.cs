/*
 * In strict mode, checks each REGISTER_FIELDS set against its register and replaces the set with a
 * copy whose field options have been validated. For each set, the length is checked first, then
 * the field names, then the bit ranges of each field, and finally the options through
 * FieldOptionsValidator. The earlier checks only report errors. The exception is that a register
 * with a deferred length takes its ActualLength from the set. The set of seen names belongs to the
 * instance, so a field name is checked against every set validated before it, not only its own.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Validation
{
	/// <summary>
	/// Validates register definitions.
	/// </summary>
	internal class RegisterFieldsValidator : ValidationStep
	{
		public RegisterFieldsValidator(State state) : base(state) { }

		/// <inheritdoc />
		public override void Validate()
		{
			// When not strict or there are no sets, the entries are left exactly as parsed.
			if (!Strict || Data.RegisterFields.Count == 0)
				return;

			// An indexed loop is used because each entry is overwritten with the new record built
			// by ValidateOptions.
			for (int i = 0; i < Data.RegisterFields.Count; ++i)
				Data.RegisterFields[i] = Validate(Data.RegisterFields[i]);
		}

		/// <summary>
		/// Case-insensitive, so "Ctrl" in one set and "CTRL" in a later set count as a duplicate.
		/// </summary>
		private readonly HashSet<string> m_seenNames = new(StringComparer.InvariantCultureIgnoreCase);

		private RegisterFieldSet Validate(RegisterFieldSet description)
		{
			// Only the last step produces the returned set; the length step may also write
			// ActualLength on the matching register.
			ValidateLength(description);
			ValidateFieldNames(description);
			ValidateBits(description);
			return ValidateOptions(description);
		}

		/// <summary>
		/// Check the register length.
		/// Either write to existing ActualLength, or report an error.
		/// </summary>
		private void ValidateLength(RegisterFieldSet description)
		{
			// If no register of this name exists, no length check is done and no ActualLength is
			// set.
			TestDataRegister? existing = Data.Registers[description.Name];
			if (existing is not null)
			{
				// For example, a register defined as 8 bits and a field set of length 16 gives
				// this error, and no ActualLength is written.
				if (existing.DefinedLength.HasValue && existing.DefinedLength.Value != description.Length)
				{
					Errors.AddError(
						description.LineNo,
						$"The register length for register {existing.Name} of {description.Length} is different from that defined earlier of {existing.DefinedLength}.",
						"1149.1-2013 B8.19.1a");
					return;
				}

				if (existing.RegisterType == TdrType.User && existing.DefinedLength.HasValue)
				{
					Errors.AddError(description.LineNo,
						$"The design-specific register {existing.Name} is defined in the REGISTER_FIELDS attribute and so should have a deferred length.",
						"1149.1-2013 B8.13.1h");
					return;
				}

				// Only a deferred register receives the field set's length as its actual length.
				if (existing.DefinedLength.Type == RegisterLengthType.Deferred)
					existing.ActualLength = description.Length;
			}
		}

		private void ValidateFieldNames(RegisterFieldSet description)
		{
			foreach (RegisterField field in description.Fields)
			{
				// The first use of a name is recorded; later uses are reported but not added
				// again.
				if (m_seenNames.Contains(field.Name))
					Errors.AddError(field.LineNo,
						$"The field name '{field.Name}' already exists.",
						"1149.1-2013 B8.19.1h");
				else
					m_seenNames.Add(field.Name);
			}
		}

		private void ValidateBits(RegisterFieldSet description)
		{
			foreach (RegisterField field in description.Fields)
			{
				// Sums the widths of all of the field's ranges, so overlapping ranges are counted
				// twice.
				int regLength = 0;
				for (int i = 0; i < field.Bits.Count; ++i)
				{
					IntegerRange bitRange = field.Bits[i];

					// For example, with a register length of 8, a range ending at bit 8 is out of
					// range, because valid bits are 0 to 7.
					if (bitRange.To >= description.Length)
						Errors.AddError(field.LineNo,
							$"The bit {bitRange.To} is outside the length of the register {description.Name} ({description.Length}).",
							"1149.1-2013 B8.19.1c");

					regLength += bitRange.Count;

					// Each range is compared only with the earlier ranges of the same field, and
					// the break limits this to one overlap error per range.
					for (int j = 0; j < i; ++j)
						if (field.Bits[j].Overlaps(bitRange))
						{
							string prefix = bitRange.Count == 1
								? $"The bit {bitRange.From} is"
								: $"One or more bits in the range {bitRange.From} to {bitRange.To} are";
							Errors.AddError(field.LineNo,
								$"{prefix} already present in the field {field.Name}.",
								"1149.1-2013 B8.19.1l");
							break;
						}
				}

				// For example, ranges 0..3 and 6..7 give 4 + 2 = 6 bits, so a field declared as
				// length 8 is reported.
				if (regLength != field.Length)
					Errors.AddError(field.LineNo,
						$"The field {field.Name} has length {field.Length}, but it contains {regLength} bits.",
						"1149.1-2013 B8.19.1j");
			}
		}

		private RegisterFieldSet ValidateOptions(RegisterFieldSet description)
		{
			// One options validator is created per register field set and shared by all of its
			// fields.
			FieldOptionsValidator validator = new(State);
			List<RegisterField> fields = new(description.Fields.Count);
			foreach (RegisterField field in description.Fields)
			{
				FieldOptions options = validator.ValidateAll(field.Options, field.Length);
				// A record copy: the original field is not changed.
				fields.Add(field with { Options = options });
			}

			return description with { Fields = fields };
		}
	}
}
