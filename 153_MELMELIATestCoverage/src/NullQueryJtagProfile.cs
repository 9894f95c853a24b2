/*
 * Profile query for when no JTAG profiles exist: it lists no profiles, treats every profile as
 * using all external hardware, and judges device membership from the component alone, ignoring the
 * profile name.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.TestCoverage {
	internal class NullQueryJtagProfile : IQueryJtagProfile {

		public IEnumerable<string> AllProfiles => Enumerable.Empty<string>();

		public bool UsesAllExternalHardware(string profileName) {
			return true;
		}

		public bool IsExternalDeviceInProfile(NCComponent externalComponent, string profileName) {
			return externalComponent.Board.IsExternalHardware;
		}

		public bool IsJtagDeviceInProfile(NCComponent component, string profileName) {
			return component.IsJtagComponent;
		}
	}
}
