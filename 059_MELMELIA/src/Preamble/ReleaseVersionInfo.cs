using System;

using MELMELIA.Common;

namespace MELMELIA.Preamble
{
	/// <summary>
	/// Pairs a release version with its compatibility details for display.
	/// </summary>
	public class ReleaseVersionInfo
	{
		public Version ReleaseVersion { get; }
		public CompatVersionInfo Item { get; }

		public ReleaseVersionInfo(Version version, CompatVersionInfo item)
		{
			// The version is converted by ToMelmeliaRelease before being stored, so ReleaseVersion
			// may differ from the argument passed in.
			ReleaseVersion = version.ToMelmeliaRelease();
			Item = item;
		}

		public override string ToString()
		{
			return $"{ReleaseVersion}: {Item}";
		}
	}
}
