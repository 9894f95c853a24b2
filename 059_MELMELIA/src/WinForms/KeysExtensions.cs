using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MELMELIA.WinForms {
	/// <summary>
	/// Extensions methods for dealing with <see cref="Keys"/>
	/// </summary>
	public static class KeysExtensions {
		/// <summary>
		/// Adds one or more modifiers to <paramref name="keys"/> using a bitwise OR.
		/// </summary>
		/// <param name="keys">The key combination to add <paramref name="modifiers"/> to</param>
		/// <param name="modifiers">Modifiers</param>
		/// <returns>The key combination with <paramref name="modifiers"/> set</returns>
		public static Keys With(this Keys keys, Keys modifiers) {
			// Example: Keys.A.With(Keys.Control) gives Control | A.
			return keys | modifiers;
		}

		/// <summary>
		/// Removes one or more modifiers using a bitwise AND in its negative form.
		/// </summary>
		/// <param name="keys">The key combination to remove a <paramref name="modifiers"/></param>
		/// <param name="modifiers">Modifiers to remove from <paramref name="keys"/></param>
		public static Keys Without(this Keys keys, Keys modifiers) {
			// Bits in modifiers that are not set in keys are left alone, so removing a missing
			// modifier has no effect.
			return keys & ~modifiers;
		}

		/// <summary>
		/// Replaces any key code with <paramref name="newKey"/> in <paramref name="keys"/> preserving any modifiers.
		/// </summary>
		/// <param name="keys">The key combination to replace any key part of</param>
		/// <param name="newKey">The new key</param>
		public static Keys RemapTo(this Keys keys, Keys newKey) {
			// Keeps only the Ctrl, Shift and Alt bits. Example: Ctrl+C remapped to Keys.V gives
			// Ctrl+V. Any modifiers inside newKey are added too.
			return (keys & Keys.Modifiers) | newKey;
		}
	}
}
