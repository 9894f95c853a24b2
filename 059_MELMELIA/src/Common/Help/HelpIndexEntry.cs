/*
 * Maps help-index XML, a Keywords root of Keyword elements each holding a Name and a Page list,
 * onto objects. Read parses it through Serialize.ReadXml and loads it into a
 * CaselessStringKeyCollection keyed by Name, folding entries with the same key into the first one
 * added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Common.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.Common.Help
{
	[XmlType("Keyword"), System.Diagnostics.DebuggerDisplay("HelpIndexEntry: {Name}")]
	public class HelpIndexEntry : IHasKey
	{
		[XmlElement]
		public string Name{get; set;}

		[XmlArray(ElementName = "Page")]
		public HelpTocEntry[] Pages { get; set; }

		[XmlIgnore, System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		public string Key
		{
			get { return Name; }
		}

		public void Merge(HelpIndexEntry other)
		{
			// Appends the other entry's pages after this entry's, so both Pages arrays must be
			// non-null; for example, 2 pages merged with 3 gives 5, in that order.
			HelpTocEntry[] items = new HelpTocEntry[Pages.Length + other.Pages.Length];
			Array.Copy(Pages, 0, items, 0, Pages.Length);
			Array.Copy(other.Pages, 0, items, Pages.Length, other.Pages.Length);
			Pages = items;
		}
	}

	[XmlRoot("Keywords")]
	public class HelpIndexEntryList : List<HelpIndexEntry>, ICanSerialize
	{
		public static StringKeyCollection<HelpIndexEntry> Read(string xml)
		{
			using (StringReader sr = new StringReader(xml))
			{
				return Read(sr);
			}
		}

		public static StringKeyCollection<HelpIndexEntry> Read(TextReader reader)
		{
			try
			{
				HelpIndexEntryList items = Serialize.ReadXml<HelpIndexEntryList>(reader);
				if (items == null)
				{
					throw new IOException("Failed to load help index entry list");
				}
				CaselessStringKeyCollection<HelpIndexEntry> dict = new CaselessStringKeyCollection<HelpIndexEntry>();
				foreach (HelpIndexEntry item in items)
				{
					// A repeated key merges into the entry added first instead of replacing it, so
					// no pages are lost.
					if (dict.Contains(item))
					{
						dict[item.Key].Merge(item);
					}
					else
					{
						dict.Add(item);
					}
				}
				return dict;
			}
			catch (XmlException e)
			{
				// Parse failures surface as IOException, like the null-result case above.
				throw new IOException(e.Message, e);
			}
		}
	}
}
