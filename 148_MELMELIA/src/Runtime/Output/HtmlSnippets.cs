/*
 * Holds HTML snippet entries keyed by their string key in a StringKeyCollection, with add, bulk
 * add, clear, lookup by key and enumeration.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Collections;

namespace MELMELIA.Runtime.Output
{
    public class HtmlSnippets
    {
        public HtmlSnippets()
        {
        }

        public HtmlSnippets(IEnumerable<SnippetEntry> entries)
            : this()
        {
            AddRange(entries);
        }

        public void Add(SnippetEntry entry)
        {
            // Removing any entry with the same key first makes Add replace an existing snippet
            // rather than keep two under one key.
            m_snippets.RemoveKey(entry.Key);
            m_snippets.Add(entry);
        }

        public void AddRange(IEnumerable<SnippetEntry> entries)
        {
            foreach (SnippetEntry entry in entries)
            {
                m_snippets.Add(entry);
            }
        }

        public void Clear()
        {
            m_snippets.Clear();
        }

        public SnippetEntry this[String key]
        {
            // The indexer passes the key straight to the collection; TryGetSnippet is the lookup
            // that reports a missing key through its return value.
            get { return m_snippets[key]; }
        }

        public bool TryGetSnippet(String key, out SnippetEntry snippet)
        {
            return m_snippets.TryGetValue(key, out snippet);
        }

        public IEnumerable<SnippetEntry> GetAllSnippets()
        {
            return m_snippets;
        }
        
        private StringKeyCollection<SnippetEntry> m_snippets = new StringKeyCollection<SnippetEntry>();
    }
}
