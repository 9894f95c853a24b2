/*
 * Pairs one text string and its 1-based page number with a growing list of places where that text
 * was found. Text and page are fixed at construction, and locations can only be appended.
 */
using System.Collections.Generic;
using System;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// Holds search locations for a single piece of text.
    /// </summary>
    internal class ExtractedText
    {
        public int PageNumber { get; }

        public string Text { get; }

        public IEnumerable<SearchResult> Locations => m_locations;

        private readonly List<SearchResult> m_locations = new List<SearchResult>();

        public ExtractedText(string text, int pageNumber)
        {
            // Pages are 1-based, so 0 or a negative number throws.
            if (pageNumber < 1)
            {
                throw new ArgumentOutOfRangeException(nameof(pageNumber), "Invalid page number.");
            }

            Text = text ?? throw new ArgumentNullException(nameof(text));
            PageNumber = pageNumber;
        }

        public void AddLocation(SearchResult location)
        {
            m_locations.Add(location);
        }

        public override string ToString()
        {
            return string.Format("\"{0}\" p{1}", Text, PageNumber);
        }
    }
}
