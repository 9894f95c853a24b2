/*
 * Pairs a settings file id with a type parameter; both constructors only forward their arguments
 * to the base.
 */
using System.Runtime.CompilerServices;
using MELMELIA.Generic;
using MELMELIA.Logging;
using MELMELIA.Settings;

namespace MELMELIA.Settings {
	public class SettingsFileId<T> : SettingsFileId {
		public SettingsFileId(string filename)
		: base(filename) {
		}

		public SettingsFileId(string filename, SettingsFileScope scope)
		: base(filename, scope) {
		}
	}
}
