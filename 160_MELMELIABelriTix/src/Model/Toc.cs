/*
 * Root of a table of contents whose document root acts as the top folder; the title is empty when
 * the root has no title attribute.
 */
using System.Xml.Linq;
using MELMELIA.Help;

namespace MELMELIA.BelriTix.Model
{
	class Toc : TocFolder
	{
		public string Title { get; }
		public string Filename { get; }
		public XElement Xml { get; }

		public Toc(XDocument doc, string rootFilename, IHelpArchiveFactory archiveFactory) : base(doc.Root, BelriTixUri.Make(rootFilename, ""), archiveFactory)
		{
			Title = doc.Root.Attribute("title")?.Value ?? "";
			Xml = doc.Root;
			Filename = rootFilename;
		}
	}
}
