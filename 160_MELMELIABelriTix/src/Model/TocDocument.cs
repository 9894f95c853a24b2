/*
 * A leaf node of the table of contents, built from one doc element. Its URI joins the base URI
 * with the element's url attribute and is worked out again on each read. It never has children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Trees;

namespace MELMELIA.BelriTix.Model
{
	class TocDocument : ITocItem
	{
		private readonly XElement	m_docElement;
		private readonly Uri		m_baseUri;

		public string Name { get; }
		public string Text { get; }
		public bool IsError => false;

		public Uri Uri => m_baseUri.AppendPath(m_docElement.GetAttributeValue("url", null));

		public TocDocument(XElement element, Uri baseUri)
		{
			m_docElement = element;
			m_baseUri = baseUri;
			Name = GetName();
			Text = element.GetAttributeValue("title", "");
		}

		public override string ToString() => $"{Text} [{Uri}]";

		private string GetName()
		{
			// The name is the text after the last slash, so "a/b/page.htm" gives "page.htm". A url
			// with no slash is returned whole, and a missing url gives "".
			string	name = m_docElement.GetAttributeValue("url", "");
			int		index = name.LastIndexOf('/');

			if (index >= 0 && index < name.Length)
				return name.Substring(index + 1);
			else
				return name;
		}

		public bool HasChildren => false;
		public Task<IEnumerable<IAsyncTreeViewNode>> GetChildrenAsync(CancellationToken token) => Task.FromResult(Enumerable.Empty<IAsyncTreeViewNode>());
	}
}
