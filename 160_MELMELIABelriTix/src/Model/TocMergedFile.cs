/*
 * A node that stands in for another help file merged into this table of contents. Its URI is built
 * from the merged filename and the element's default attribute. Its children are loaded on first
 * request by fetching that file's table of contents through the archive factory and reading its
 * root as a folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Trees;
using MELMELIA.Help;
using MELMELIA.BelriTix.Business;

namespace MELMELIA.BelriTix.Model
{
	class TocMergedFile : ITocItem
	{
		private readonly string				m_filename;
		private readonly IHelpArchiveFactory m_archiveFactory;
		private List<IAsyncTreeViewNode>	m_children;

		public string Name => m_filename.ToLowerInvariant();
		public string Text { get; }
		public bool IsError => false;

		public TocMergedFile(XElement element, IHelpArchiveFactory archiveFactory)
		{
			m_archiveFactory = archiveFactory;
			Text = element.GetAttributeValue("title", "");
			m_filename = Business.XmlHelpers.GetMergedFilename(element);
			Uri = BelriTixUri.Make(m_filename, element.GetAttributeValue("default", ""));
		}

		public override string ToString() => $"{Text} [{m_filename}]";

		public bool HasChildren => true;
		/// <summary>
		/// The loaded children are cached, so the merged file's table of contents is fetched only
		/// once per node.
		/// </summary>
		public async Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token) => m_children ?? (m_children = (await ReadContents(token).ConfigureAwait(false)).ToList());

		private async Task<IEnumerable<IAsyncTreeViewNode>> ReadContents(CancellationToken token)
		{
			XDocument	doc = await m_archiveFactory.GetTableOfContentsDocAsync(m_filename);

			// Using this node's Uri as the base makes the child doc URIs point into the merged
			// file.
			return await new TocFolder(doc.Root, Uri, m_archiveFactory).GetChildrenAsync(token);
		}

		public Uri Uri { get; }
	}
}
