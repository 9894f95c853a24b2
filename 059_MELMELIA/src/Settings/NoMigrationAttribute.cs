using System;

namespace MELMELIA.Settings
{
	/// <summary>
	/// Specifies that automatic migration should not be performed for this settings file
	/// when its version number changes.  Caller must supply version number to
	/// <see cref="SettingsFileId" />
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class NoMigrationAttribute
		: Attribute
	{
	}
}
