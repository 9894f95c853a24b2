/*
 * In strict mode, checks register mnemonic groups. Group names must be unique across the whole
 * list, which is an error. Within each group, duplicate IDs, overlapping patterns, and misplaced
 * or repeated 'others' entries are warnings. A mnemonic whose Pattern is Pattern.Null is treated
 * as the 'others' assignment.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Bsdl.Parser;

namespace MELMELIA.Bsdl.Validation
{
	/// <summary>
	/// Validates register mnemonics.
	/// </summary>
	internal class RegisterMnemonicsValidator : ValidationStep
	{
		public RegisterMnemonicsValidator(State state) : base(state) { }

		/// <inheritdoc />
		public override void Validate()
		{
			if (!Strict || Data.Mnemonics.Count == 0)
				return;

			// Uses the default comparer, so group names are compared case-sensitively.
			HashSet<string> seenNames = new();
			foreach (MnemonicGroup mnemonicGroup in Data.Mnemonics)
			{
				if (seenNames.Contains(mnemonicGroup.Name))
					Errors.AddError(mnemonicGroup.LineNo,
						$"The mnemonic group name '{mnemonicGroup.Name}' appears more than once.",
						"1149.1-2013 B.8.18.1c");
				else
					seenNames.Add(mnemonicGroup.Name);

				// A group is still validated even when its name is a duplicate.
				ValidateGroup(mnemonicGroup);
			}
		}

		private void ValidateGroup(MnemonicGroup group)
		{
			HashSet<string> seenIds = new();
			for (int i = 0; i < group.Mnemonics.Count; ++i)
			{
				Mnemonic current = group.Mnemonics[i];
				if (seenIds.Contains(current.Id))
					Errors.AddWarning(current.LineNo,
						$"The mnemonic ID '{current.Id}' appears more than once in the group '{group.Name}'.",
						"1149.1-2013 B.8.18.1d");
				else
					seenIds.Add(current.Id);

				// Each mnemonic is compared with every earlier one, so an overlapping pair gives a
				// single warning, raised on the later mnemonic.
				for (int j = 0; j < i; ++j)
				{
					Mnemonic previous = group.Mnemonics[j];
					if (current.Pattern != Pattern.Null && previous.Pattern is not null &&
					    current.Pattern.Overlaps(previous.Pattern))
						Errors.AddWarning(current.LineNo,
							$"The mnemonic '{current.Id}' overlaps with the mnemonic '{previous.Id}'.",
							"1149.1-2013 B.8.18.1f");
				}
			}

			// All is also true for an empty group, so a group with no mnemonics gets this warning
			// too.
			if (group.Mnemonics.All(m => m.Pattern == Pattern.Null))
				Errors.AddWarning(group.LineNo,
					$"The mnemonic group '{group.Name}' does not contain any patterns.",
					"1149.1-2013 B.8.18.1e");

			// Check the number of assignments to 'others'
			int count = group.Mnemonics.Count(m => m.Pattern == Pattern.Null);
			// With two or more 'others' entries, only this warning is given. For example, [A,
			// others, B] has a count of 1 and its last entry is not 'others', so the second
			// warning applies.
			if (count > 1)
				Errors.AddWarning(group.LineNo,
					$"The mnemonic group '{group.Name}' contains multiple 'others' assignments.",
					"1149.1-2013 B.8.18.1g");
			else if (count > 0 && group.Mnemonics[^1].Pattern != Pattern.Null)
				Errors.AddWarning(group.LineNo,
					$"Only the last assignment in mnemonic group '{group.Name}' can be to 'others'.",
					"1149.1-2013 B.8.18.1g");
		}
	}
}
