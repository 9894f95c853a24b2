/*
 * Models a module manifest as XML, with root Module, a Docs element and two attributes, and sets
 * the file names a module uses, including checksum names such as "abc.checksum".
 */
using System.Xml.Serialization;

using MELMELIA.Common;
using MELMELIA.Serialization;


namespace MELMELIA.Assemblies {
	[XmlRoot("Module")] public class XJModuleManifest : ICanSerialize {
		[XmlElement("Docs")] public string Documentation { get; set; }
		[XmlAttribute]  public int CompatVersion { get; set; } = 1;
		/// <summary>
		/// XmlSerializer leaves the Platform attribute out when its value is None.
		/// </summary>
		[XmlAttribute("Platform")] [System.ComponentModel.DefaultValue(BuildPlatform.None)] public BuildPlatform Platform { get; set; }
	}

	public static class XJModuleStructure {
		public const int SupportedCompatVersion = 1;

		public const string ManifestFile = ".manifest";
		public const string DocsFile = ".doc";
		public const string PlatformFile = ".platform";

		public static string GetChecksumFile(string checksum) {
			return checksum + ".checksum";
		}
	}
}
