/*
 * Validates the option list of a register field and returns the options with mnemonic values
 * replaced by patterns. The standalone checks cover one option set at a time: duplicate
 * assignments, capability clashes, reset flags and value widths. The final step checks
 * capability/value combinations and mnemonic group use, and then looks up each mnemonic in the
 * parsed mnemonic groups. ValidateAll runs both stages in that order. Problems are reported to the
 * shared error collection, and the FieldOptions passed in is never changed.
 */
namespace MELMELIA.Bsdl.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Parser;
    using Reflection;

    internal class FieldOptionsValidator
    {
        private readonly ErrorCollection m_errors;
        private readonly ParsedData m_data;

        /// <summary>
        /// The User assignment type is left out, so only the other types are limited to one value
        /// each.
        /// </summary>
        private static IEnumerable<ValueAssignmentType> AssignmentTypes =>
            EnumExtensions.GetValues<ValueAssignmentType>().Where(t => t != ValueAssignmentType.User);

        public FieldOptionsValidator(State state)
        {
            m_errors = state.Errors;
            m_data = state.Data;
        }

        public FieldOptions ValidateAll(FieldOptions options, uint fieldLength)
        {
            ValidateStandaloneOptions(options, fieldLength);
            return ValidateFinalOptions(options);
        }

        public void ValidateStandaloneOptions(FieldOptions options, uint fieldLength)
        {
            CheckForMultipleValueAssignments(options);
            ValidateTypeAssignments(options);
            ValidateResetAssignments(options);
            ValidateValues(options, fieldLength);
        }

        public FieldOptions ValidateFinalOptions(FieldOptions options)
        {
            ValidateCombinations(options);
            ValidateMnemonicConsistency(options);

            return ResolveMnemonics(options);
        }

        private void ValidateCombinations(FieldOptions options)
        {
            // These checks are chained, so only the first clash found is reported.
            if (options.CaptureValue != null && (options.Capabilities & CellCapabilities.NoPi) != 0)
            {
                m_errors.AddError(options.LineNo, $"A CAPTURES value with NOPI is invalid.", "1149.1-2013 B.8.20.1f");
            }
            else if (options.DefaultValue != null && (options.Capabilities & CellCapabilities.NoPo) != 0)
            {
                m_errors.AddError(options.LineNo, $"A DEFAULT value with NOPO is invalid.", "1149.1-2013 B.8.20.1f");
            }
            else if (options.SafeValue != null && (options.Capabilities & CellCapabilities.NoPo) != 0)
            {
                m_errors.AddError(options.LineNo, $"A SAFE value with NOPO is invalid.", "1149.1-2013 B.8.20.1f");
            }
        }

        private void ValidateValues(FieldOptions options, uint fieldLength)
        {
            // A length of zero means the field size is unknown.
            if (fieldLength == 0)
            {
                // The field is unknown so we can't check a potential overflow.
                return;
            }

            foreach (var assignment in options.AssignmentValues)
            {
                // Only literal patterns are checked; mnemonic values are not resolved at this
                // stage. For example, 0x1F is 5 bits wide, which triggers the warning in a 4-bit
                // field.
                if (assignment.Value is FieldAssignmentValue.Pattern patternValue)
                {
                    var value = patternValue.Value.Value;

                    if (value.ValueWidth > fieldLength)
                    {
                        m_errors.AddWarning(options.LineNo,
                            $"The value 0x{value.ToString(16)} does not fit within the width of the field.",
                            "1149.1-2013 B.8.20.1d");
                    }
                }
            }
        }

        private void CheckForMultipleValueAssignments(FieldOptions options)
        {
            int CountValues(ValueAssignmentType type)
            {
                return options.AssignmentValues.Count(v => v.Type == type);
            }

            foreach (var type in AssignmentTypes)
            {
                if (CountValues(type) > 1)
                {
                    m_errors.AddError(options.LineNo, $"Multiple {type.ToString().ToUpperInvariant()} values defined.",
                        "1149.1-2013 B.8.20.1c");
                }
            }
        }

        private void ValidateTypeAssignments(FieldOptions options)
        {
            if ((options.Capabilities &
                 (CellCapabilities.Pulse0 | CellCapabilities.Pulse1 | CellCapabilities.Monitor |
                  CellCapabilities.DelayPo)) != 0 &&
                (options.Capabilities & (CellCapabilities.NoPo | CellCapabilities.NoUpdate)) != 0)
            {
                m_errors.AddError(options.LineNo, "Cannot combine MON, PULSE0, PULSE1 or DELAYPO with either NOUPD or NOPO.",
                    "1149.1-2013 B.8.20.1g");
            }

            if ((options.Capabilities & (CellCapabilities.Pulse0)) != 0 &&
                (options.Capabilities & (CellCapabilities.Pulse1)) != 0)
            {
                m_errors.AddError(options.LineNo, "Cannot combine PULSE0 and PULSE1.",
                    "1149.1-2013 B.8.20.1g");
            }
        }

        private void ValidateResetAssignments(FieldOptions options)
        {
            var resetAssignments = new[]
            {
                CellCapabilities.PorReset, CellCapabilities.TrstReset,
                CellCapabilities.TapReset, CellCapabilities.ChReset,
                CellCapabilities.HierReset
            };

            // Counts how many of the five reset flags are set. For example, PorReset together with
            // TapReset gives 2, which is an error.
            var count = resetAssignments.Count(r => (options.Capabilities & r) != 0);

            if (count > 1)
            {                
                m_errors.AddError(options.LineNo, "Cannot have multiple reset assignments.",
                    "1149.1-2013 B.8.20.1h");
            }
        }

        private void ValidateMnemonicConsistency(FieldOptions options)
        {
            var groupsUsed = options.AssignmentValues
                .Select(a => a.Value)
                .OfType<FieldAssignmentValue.Mnemonic>()
                .Select(m => m.GroupName)
                .Distinct(StringComparer.InvariantCultureIgnoreCase);


            if (groupsUsed.Count() > 1)
            {
                m_errors.AddError(options.LineNo, "Multiple mnemonic groups used.", "1149.1-2013 B.8.20.1v");
            }
        }

        private FieldOptions ResolveMnemonics(FieldOptions options)
        {
            var altered = false;
            // The changes are made to a copy of the assignments, so the caller's options stay as
            // they were.
            var assignments = options.AssignmentValues.ToArray();

            for (var index = 0; index < assignments.Length; index++)
            {
                if (assignments[index].Value is FieldAssignmentValue.Mnemonic mnemonic)
                {
                    // A mnemonic that cannot be resolved becomes Minus, so later stages never see
                    // an unknown mnemonic.
                    var value = ResolveMnemonic(mnemonic) ?? FieldAssignmentValue.Minus;

                    // Star and minus mnemonics come back unchanged, so they do not count as a
                    // change.
                    if (!value.Equals(mnemonic))
                    {
                        assignments[index] = new FieldOptions.ValueAssignment(assignments[index].Type, value);
                        altered = true;
                    }
                }
            }

            if (altered)
            {
                // A new record is returned only when something changed; otherwise the same
                // instance is passed back.
                return options with {AssignmentValues = assignments};
            }
            else
            {
                return options;
            }
        }

        private FieldAssignmentValue ResolveMnemonic(FieldAssignmentValue.Mnemonic mnemonic)
        {
            // The group is looked up first, so even '*' or '-' gets an error if its group does not
            // exist.
            var group = m_data.Mnemonics.FirstOrDefault(g => g.Name.BsdlEquals(mnemonic.GroupName));
            if (group == null)
            {
                m_errors.AddError(mnemonic.LineNo, $"Mnemonic group '{mnemonic.GroupName}' not found.",
                    "1149.1-2013 B.8.20.1u");

                return null;
            }

            // Handle * and - first
            if (mnemonic.Id == "*" || mnemonic.Id == "-")
            {
                return mnemonic;
            }

            var mnem = group.Mnemonics.FirstOrDefault(v => v.Id.BsdlEquals(mnemonic.Id));
            if (mnem == null)
            {
                m_errors.AddError(mnemonic.LineNo,
                    $"Mnemonic id '{mnemonic.Id}' not found in mnemonic group '{group.Name}'.",
                    "1149.1-2013 B.8.20.1w");

                return null;
            }

            // The named mnemonic is replaced by its pattern value.
            return new FieldAssignmentValue.Pattern(mnem.Pattern);
        }
    }
}
