/*
 * Pairs a key with an HTML snippet generator so entries can be stored by key; ToString gives the
 * key.
 */
using MELMELIA.Collections;

namespace MELMELIA.Runtime.Output
{
	public class SnippetEntry : IHasKey
	{
		private readonly string m_key;
		public readonly HtmlSnippetGenerator Generator;

		public string Key
		{
			get { return m_key; }
		}

		public SnippetEntry(string key, HtmlSnippetGenerator generator)
		{
			m_key = key;
			Generator = generator;
		}

		public override string ToString()
		{
			return m_key;
		}
	}
}
