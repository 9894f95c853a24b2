/*
 * Exposes a DriveValue's EnumString description and its OutputFormat text as extension methods.
 */
namespace MELMELIA.Common
{
    public static class DriveValueExtensions
	{
		public static string GetDescription(this Common.DriveValue value) => EnumStringAttribute.ToString(value);
		public static string GetOutputFormat(this Common.DriveValue value) => OutputFormatAttribute.ToString(value);
	}
}
