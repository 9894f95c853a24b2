/*
 * Builds a read-only, alphabetised keyword index from index XML documents, each paired with the
 * filename of the archive it came from. GetEntries merges top-level entries that share the same
 * text across documents, comparing case-insensitively in the current culture, by combining their
 * targets and children. EnumerateEntries then flattens the result, putting each top entry just
 * before its sorted children. Relative target URLs are resolved against the owning archive, and
 * Rows rebuilds the whole index on every access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Help;

namespace MELMELIA.BelriTix.Model
{
    class Index : ReadOnlyListViewModel
    {
        private readonly IEnumerable<ValueTuple<string, XDocument>> m_indexes;

        public Index(IEnumerable<ValueTuple<string, XDocument>> indexes)
        {
            m_indexes = indexes;
        }

        public override IEnumerable<IListViewRow> Rows => EnumerateEntries(GetEntries());

        private Dictionary<string, TopIndexEntry> GetEntries()
        {
            var topEntries = new Dictionary<string, TopIndexEntry>(StringComparer.CurrentCultureIgnoreCase);

            // Flattens all documents into (archive filename, top-level entry) pairs, so each entry
            // remembers where its relative URLs belong.
            foreach ((string chmFilename, XElement toplevelEntry) in
                m_indexes.SelectMany(i => i.Item2.Root.Elements("entry"),
                                    (i, entry) => (i.Item1, entry)))
            {
                // A missing text attribute becomes "", so all such entries merge under one empty
                // key.
                string toplevelText = toplevelEntry.GetAttributeValue("text", "");

                var toplevelIndexEntry = new TopIndexEntry(toplevelText, GetEntryTargets(chmFilename, toplevelEntry));
                foreach (XElement childEntry in toplevelEntry.Elements("entry"))
                {
                    string childText = childEntry.GetAttributeValue("text", "");
                    toplevelIndexEntry.Add(new ChildIndexEntry(childText, GetEntryTargets(chmFilename, childEntry)));
                }

                // With a duplicate key, the existing entry is combined with the new one, existing
                // first, and replaces it.
                if (topEntries.TryGetValue(toplevelText, out TopIndexEntry existingEntry))
                {
                    toplevelIndexEntry = existingEntry.Combine(toplevelIndexEntry);
                }
                topEntries[toplevelText] = toplevelIndexEntry;
            }

            return topEntries;
        }

        private IEnumerable<IListViewRow> EnumerateEntries(Dictionary<string, TopIndexEntry> topEntries)
        {
            foreach (string key in topEntries.Keys.OrderBy(k => k, StringComparer.CurrentCultureIgnoreCase))
            {
                var topEntry = topEntries[key];
                yield return topEntry;

                foreach (var childEntry in topEntry.Children.OrderBy(c => c.Text, StringComparer.CurrentCultureIgnoreCase))
                {
                    yield return childEntry;
                }
            }
        }

        private IndexTargets GetEntryTargets(string filename, XElement entry)
        {
            // Target elements without a url attribute are skipped.
            var uris = from t in entry.Elements("target")
                       let u = t.GetAttributeValue("url", null)
                       where u != null
                       select DecodeUri(u, filename);

            return new IndexTargets(uris);
        }

        /// <summary>
        /// An absolute URL is returned unchanged. A relative one such as "page.htm" from "a.chm"
        /// becomes BelriTixUri.Make("a.chm", "page.htm"), and text that Uri.TryCreate rejects
        /// yields null.
        /// </summary>
        private static Uri DecodeUri(string text, string filename)
        {
            if (Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out Uri result))
            {
                if (result.IsAbsoluteUri)
                {
                    return result;
                }
                return BelriTixUri.Make(filename, text);
            }
            return null;
        }
    }
}
