/*
 * Turns the search panel's settings into SearchParameters for an IPdfSearcher and forwards
 * navigation requests to it, raising ResultsFound after a successful move. The settings are read
 * anew on every call, so a change to Keyword, StartPage or the flags takes effect on the next
 * SelectNext or SelectPrevious.
 */
using System;
using MELMELIA.SchematicViewer.Logging;
using MELMELIA.SchematicViewer.UserControls;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>
    /// Sits between the GUI and PDF searcher, translating controls state into the
    /// state required by the PDF searcher.
    /// </summary>
    internal class TextSearchController : ITextSearchController, INavigationDisplayer
    {
        private IPdfSearcher m_searcher;

        public event EventHandler ResultsFound;

        public TextSearchController(IPdfSearcher searcher)
        {
            m_searcher = searcher;
            Keyword = string.Empty;
            StartPage = 1;
        }

        public int NumSearchResults { get { return m_searcher.NumSearchResults; } }
        public int SearchProgress { get { return m_searcher.SearchProgress; } }

        public string Keyword { get; set; }
        public bool CaseSensitive { get; set; }
        public bool WholeWords { get; set; }
        public int StartPage { get; set; }

        public bool SelectNext()
        {
            // The last argument gives the direction: false here searches forward, and true in
            // SelectPrevious searches backward.
            bool foundNextMatch = m_searcher.SelectNextMatch(new SearchParameters(Keyword, CaseSensitive, WholeWords, StartPage), false);
            if (foundNextMatch)
            {
                ResultsFound?.Invoke(this, EventArgs.Empty);
            }
            return foundNextMatch;
        }

        public bool SelectPrevious()
        {
            bool foundPrevMatch = m_searcher.SelectNextMatch(new SearchParameters(Keyword, CaseSensitive, WholeWords, StartPage), true);
            if (foundPrevMatch)
            {
                ResultsFound?.Invoke(this, EventArgs.Empty);
            }
            return foundPrevMatch;
        }

        public void ResetSearch(bool removeHighlight)
        {
            if (removeHighlight)
            {
                m_searcher.ClearSearchResultHighlights();
            }
            // The counts are zeroed on the searcher itself, because NumSearchResults and
            // SearchProgress read through to it.
            m_searcher.NumSearchResults = 0;
            m_searcher.SearchProgress = 0;
            // Only the keyword and start page go back to their defaults; CaseSensitive and
            // WholeWords keep their values for the next search.
            Keyword = string.Empty;
            StartPage = 1;
        }
    }
}
