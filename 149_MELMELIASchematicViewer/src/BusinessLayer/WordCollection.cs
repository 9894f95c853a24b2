/*
 * Index of words extracted from PDF pages, used to answer text searches. Add groups search results
 * by exact word text and page, so repeated occurrences of a word on a page collect as locations of
 * one ExtractedText. The public Search overloads pick a matching rule by SearchType, over all
 * pages or just one, flatten the matching entries' locations and stamp each result with the search
 * type used. Contains checks whether an override's word still sits at its recorded position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using MELMELIA.SchematicViewer.BusinessLayer.UserFeedback;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    class WordCollection
    {
        private const string m_patternStart = "^";
        /// <summary>
        /// Appended after the escaped search text: the next character must not be a digit and must
        /// be ':', '-', '_' or a letter; with IgnoreCase, the letter class covers upper case too.
        /// </summary>
        private const string m_patternEnd = @"(?![\d])(?=:|-|_|[a-z])";

        /// <summary>
        /// Keyed by (text, page); tuple equality compares the strings ordinally, so 'R1' and 'r1'
        /// get separate entries even though searches ignore case.
        /// </summary>
        private readonly Dictionary<(string, int), ExtractedText> m_extractedText = new Dictionary<(string, int), ExtractedText>();

        public void Add(SearchResult result)
        {
            // PDF word text is the word that we found on the page
            var wordText = result.Text;
            // Allows us to check if we have previously found the same word on the same page.
            var key = (wordText, result.Page);
            // The first hit for a key creates its entry; later hits only add locations to it.
            if (!m_extractedText.TryGetValue(key, out var extractedText))
            {
                m_extractedText[key] = extractedText = new ExtractedText(wordText, result.Page);
            }

            // The Coordinates specify the boundaries of the found word on the pdf page
            extractedText.AddLocation(result);
        }

        public bool Contains(SearchOverride searchOverride, int page)
        {
            var overrideCoords = new Search.Coordinates(searchOverride.Position.BLX, searchOverride.Position.BLY, searchOverride.Position.TRX, searchOverride.Position.TRY);
            // True only if a whole-word match on that page has coordinates equal, by
            // Coordinates.Equals, to the override's stored corners.
            return WholeWord(searchOverride.Text, page).Where(words => words.Position.Equals(overrideCoords)).Any();
        }

        public IEnumerable<SearchResult> Search(string searchString, SearchType type)
        {
            // Unknown search types give no results rather than an error.
            var result = type switch
            {
                SearchType.WholeWord => WholeWord(searchString),
                SearchType.StartsWith => StartsWith(searchString),
                SearchType.Contains => Containing(searchString),
                SearchType.MultiPart => MultiPart(searchString),
                _ => Enumerable.Empty<SearchResult>(),
            };
            return AddDeviceSearchProperty(result, type);
        }

        public IEnumerable<SearchResult> Search(string searchString, SearchType type, int page)
        {
            var result = type switch
            {
                SearchType.WholeWord => WholeWord(searchString, page),
                SearchType.StartsWith => StartsWith(searchString, page),
                SearchType.Contains => Containing(searchString, page),
                SearchType.MultiPart => MultiPart(searchString, page),
                _ => Enumerable.Empty<SearchResult>(),
            };
            return AddDeviceSearchProperty(result, type);
        }

        public IEnumerable<SearchResult> GetAllSearchResults()
        {
            // Returns every stored location without setting DeviceSearchType.
            return m_extractedText.Values.SelectMany(t => t.Locations);
        }

        private IEnumerable<SearchResult> WholeWord(string word)
        {
            // Text comparisons here use the current culture and ignore case, so results can vary
            // with the thread's culture.
            return from text in m_extractedText.Values
                   where text.Text.Equals(word, StringComparison.CurrentCultureIgnoreCase)
                   from sr in text.Locations
                   select sr;
        }

        private IEnumerable<SearchResult> WholeWord(string word, int page)
        {
            return from text in m_extractedText.Values where text.Text.Equals(word, StringComparison.CurrentCultureIgnoreCase) && text.PageNumber == page from sr in text.Locations select sr;
        }

        private IEnumerable<SearchResult> StartsWith(string startsWith)
        {
            return from text in m_extractedText.Values where text.Text.StartsWith(startsWith, StringComparison.CurrentCultureIgnoreCase) from sr in text.Locations select sr;
        }

        private IEnumerable<SearchResult> StartsWith(string startsWith, int page)
        {
            return from text in m_extractedText.Values where text.Text.StartsWith(startsWith, StringComparison.CurrentCultureIgnoreCase) && text.PageNumber == page from sr in text.Locations select sr;
        }

        private IEnumerable<SearchResult> Containing(string searchText)
        {
            return from text in m_extractedText.Values where text.Text.Contains(searchText, StringComparison.CurrentCultureIgnoreCase) from sr in text.Locations select sr;
        }

        private IEnumerable<SearchResult> Containing(string searchText, int page)
        {
            return from text in m_extractedText.Values where text.Text.Contains(searchText, StringComparison.CurrentCultureIgnoreCase) && text.PageNumber == page from sr in text.Locations select sr;
        }

        private IEnumerable<SearchResult> MultiPart(string searchText)
        {
            var searchTerm = new Regex(m_patternStart + Regex.Escape(searchText) + m_patternEnd, RegexOptions.IgnoreCase);
            // StartsWith narrows the candidates and the regex enforces the boundary; e.g. for
            // 'R1', both 'R1-A' and 'R1B' match, while 'R10' and a bare 'R1' don't, since the
            // lookahead needs a following character. Results are ordered by text.
            return StartsWith(searchText).Where(result => searchTerm.IsMatch(result.Text)).OrderBy(result => result.Text);
        }

        private IEnumerable<SearchResult> MultiPart(string searchText, int page)
        {
            var searchTerm = new Regex(m_patternStart + Regex.Escape(searchText) + m_patternEnd, RegexOptions.IgnoreCase);
            return StartsWith(searchText, page).Where(result => searchTerm.IsMatch(result.Text)).OrderBy(result => result.Text);
        }

        private IEnumerable<SearchResult> AddDeviceSearchProperty(IEnumerable<SearchResult> results, SearchType type)
        {
            // Select is lazy: DeviceSearchType is set only as the caller enumerates the results,
            // and again on every enumeration.
            return results.Select(sr =>
            {
                sr.DeviceSearchType = type;
                return sr;
            });
        }
    }
}
