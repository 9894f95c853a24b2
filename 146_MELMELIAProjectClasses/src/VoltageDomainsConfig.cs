using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Common;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Holds parameters that define a voltage domain.
	/// </summary>
	[XmlRoot]
	public class VoltageDomainsConfig : ICanSerialize
	{
		/// <summary>
		/// Empty voltage domains file, used when there is no file.
		/// </summary>
		public static VoltageDomainsConfig Empty = new VoltageDomainsConfig();

		/// <summary>
		/// List of voltage domain
		/// </summary>
		[XmlArray]
		[XmlArrayItem("VoltageDomain")]
		public List<ConfiguredVoltageDomain> VoltageDomains { get; set; } = new List<ConfiguredVoltageDomain>();

		/// <summary>
		/// List of nets that should be ignored.
		/// </summary>
		[XmlArray]
		[XmlArrayItem("Name")]
		public List<string> IgnoreNets { get; set; } = new List<string>();

		/// <summary>
		/// Loads voltage domains configuration from a file path.
		/// </summary>
		public static VoltageDomainsConfig GetVoltageDomainsInformation(IIoContext ioContext, string filePath)
		{
			// Only I/O and XML errors are rewrapped, with context added; other exceptions pass
			// through unchanged.
			VoltageDomainsConfig domainsInfo;
			try
			{
				using (var stream = ioContext.OpenStream(filePath, FileAccess.Read, true))
				{
					domainsInfo = Serialize.LoadXml<VoltageDomainsConfig>(stream);
				}
			}
			catch (IOException e)
			{
				// Only the message text is kept; the original exception is not attached as an
				// inner exception.
				throw new IOException("Error reading voltage domains configuration file: " + e.Message);
			}
			catch (XmlException e)
			{
				throw new XmlException("Error reading " + filePath + ": " + e.Message);
			}

			return domainsInfo;
		}
		/// <summary>
		/// Requests a voltage domain that contains the given net name.
		/// </summary>
		/// <param name="net">Net name to look for.</param>
		/// <param name="domain">Voltage domain if found.</param>
		/// <returns>True if a voltage domain contained tht net name.</returns>
		public bool TryGetVoltageDomain(string net, out ConfiguredVoltageDomain domain)
		{
			// Domains are searched in list order, so if a net appears in several domains the first
			// one wins.
			foreach (var vd in VoltageDomains)
			{
				if (vd.Nets.Contains(net))
				{
					domain = vd;
					return true;
				}
			}

			// On failure domain is null, since this is a class type.
			domain = default(ConfiguredVoltageDomain);
			return false;
		}
	}
}
