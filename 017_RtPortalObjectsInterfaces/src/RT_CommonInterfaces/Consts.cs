/*
 * Holds option names as const strings: section names, keys such as "ToolchainName" and
 * "OutputDir", the "$(CONFNAME)" macro text and the "ProjectOutputs" name.
 */
namespace RT_CommonInterfaces
{
	public class Consts
	{
		public const string cSectionProject = "DefaultOptions";

		public const string cSectionBuildOptions = "EDE";

		public const string cOptToolchainName = "ToolchainName";

		public const string cOptOutputDir = "OutputDir";

		public const string cDeviceName = "DeviceName";

		public const string cSectionDirectories = "Directories";

		public const string cConfigRelativePath = "$(CONFNAME)";

		public const string cOutputPath = "ProjectOutputs";
	}
}
