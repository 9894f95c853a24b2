using System;

namespace MELMELIA.Settings
{
	/// <summary>
	/// Specifies that a void dummy method should be called when File.Load migrates its
	/// file version
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class PostMigrationAttribute
		: Attribute
	{
	}
}
