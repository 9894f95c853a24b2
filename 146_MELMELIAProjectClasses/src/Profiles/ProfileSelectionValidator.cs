/*
 * Chooses a profile. The one matching the requested name comes first, then the profile flagged
 * default, then the first acceptable one in order. When the validator is built to require JTAG
 * devices, a profile is acceptable only if one of its subchains has devices. Otherwise every
 * non-null profile is accepted.
 */
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.ProjectClasses.Profiles
{
	public class ProfileSelectionValidator
	{
		private readonly bool m_requireJtagDevices;

		public ProfileSelectionValidator(bool requireJtagDevicesInProfile)
		{
			m_requireJtagDevices = requireJtagDevicesInProfile;
		}

		public bool IsValidSelection(Profile profile)
			=> !m_requireJtagDevices || HasJtagDevices(profile);

		public Profile FindValidSelection(IEnumerable<Profile> profiles, string profileName)
		{
			// The input is materialised once because it is searched three times. Null is returned
			// when nothing qualifies.
			List<Profile> candidates = profiles.ToList();
			Profile defaultProfile = candidates.FirstOrDefault((p) => p.IsDefault);
			// The name match is exact and case-sensitive. Among duplicates, the first match wins.
			Profile selectedByName = candidates.FirstOrDefault((p) => p.Name == profileName);

			if (selectedByName != null && IsValidSelection(selectedByName))
				return selectedByName;
			if (defaultProfile != null && IsValidSelection(defaultProfile))
				return defaultProfile;
			return candidates.FirstOrDefault(IsValidSelection);
		}

		/// <summary>
		/// A null profile, or one whose subchains are all empty or absent, counts as having no
		/// devices.
		/// </summary>
		private static bool HasJtagDevices(Profile profile)
		{
			if (profile == null)
				return false;

			return profile.Subchains.Any((sc) => sc.DevicesInChain.Count > 0);
		}
	}
}
