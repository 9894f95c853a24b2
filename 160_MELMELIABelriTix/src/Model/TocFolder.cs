/*
 * A folder node of the table of contents. Its children are built on the first request from the
 * element's direct child elements, each mapped to a folder, doc or merged-file node. The same base
 * URI and archive factory are passed down to each child. The folder's own URI points at its
 * default document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Trees;

namespace MELMELIA.BelriTix.Model
{
	class TocFolder : ITocItem
	{
		private readonly XElement			m_folderElement;
		private readonly Uri				m_baseUri;
		private readonly IHelpArchiveFactory m_archiveFactory;
		private List<IAsyncTreeViewNode>	m_children;

		public string Name => m_folderElement.GetAttributeValue("name", "");
		public string Text => m_folderElement.GetAttributeValue("title", "");
		public bool IsError => false;

		public Uri Uri => m_baseUri.AppendPath(FindDefaultDoc());

		public TocFolder(XElement folderElement, Uri baseUri, IHelpArchiveFactory archiveFactory)
		{
			m_folderElement = folderElement;
			m_baseUri = baseUri;
			m_archiveFactory = archiveFactory;
		}

		public override string ToString() => $"{Text} [{m_baseUri}]";

		private IAsyncTreeViewNode CreateChild(XElement element)
		{
			// Elements with any other name map to null and are filtered out by GetChildrenAsync.
			switch (element.Name.LocalName)
			{
				case "folder":
					return new TocFolder(element, m_baseUri, m_archiveFactory);
				case "doc":
					return new TocDocument(element, m_baseUri);
				case "merge":
					return new TocMergedFile(element, m_archiveFactory);
				default:
					return null;
			}
		}

		private string FindDefaultDoc()
		{
			// Without a default attribute, the first doc found anywhere below the folder, in
			// document order, is used. If there is none, null is passed to AppendPath.
			string		defaultDoc = m_folderElement.GetAttributeValue("default", null);

			if (defaultDoc == null)
			{
				XElement elem = m_folderElement.Descendants("doc").FirstOrDefault();
				return elem?.GetAttributeValue("url", null);
			}
			else
				return defaultDoc;
		}

		public bool HasChildren => true;
		/// <summary>
		/// The list is cached after the first completed call. It is built on a thread-pool task,
		/// and the token is checked only once, before the build starts.
		/// </summary>
		public async Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token) => m_children ?? (m_children = await Task.Run(() =>
		{
			token.ThrowIfCancellationRequested();
			return m_folderElement.Elements().Select(CreateChild).Where(i => i != null).ToList();
		}));
	}
}
