/*
 * Describes one help page, read from a Page element's Topic and Title attributes.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace MELMELIA.Common.Help
{
	[XmlType("Page"), DebuggerDisplay("HelpTocEntry: {Title}")]
	public class HelpTocEntry
	{
		[XmlAttribute]
		public string Topic { get; set; }

		[XmlAttribute]
		public string Title { get; set; }
	}
}
