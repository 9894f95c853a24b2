using System;
using System.Collections.Generic;
using pdftron.PDF;
using Action = System.Action;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    ///<summary>
    /// Perform text searches on a PDF document, withonly one result returned per unique point on the page.
    ///</summary>
    internal class PdfTextSearch : IDisposable
    {
        /// <summary>
        /// A new hit counts as distinct only when its distance from the previous one is greater
        /// than 1; at 1 or less it is skipped as the same spot.
        /// </summary>
        private const int MaxDistanceThreshold = 1;

        private TextSearch m_search;
        private readonly PDFDoc m_document;
        private SearchParameters m_parameters;
        private TextSearch.SearchMode m_searchMode;
        private bool m_foundResults;
        private SearchResult m_currentResult;
        private readonly int m_pageCount;

        public int NumSearchResults { get; private set; }

        private List<SearchResult> m_results = new List<SearchResult>();
        private bool m_isDisposed;
        private int m_currentPage = 1;
        private readonly HashSet<int> m_pagesSeen = new HashSet<int>();

        public PdfTextSearch(PDFDoc document, SearchParameters searchParameters)
        {
            m_document = document;
            m_parameters = searchParameters;
            m_pageCount = m_document.GetPageCount();

            // Counting moves m_currentPage, so StartPage is applied after this call.
            NumSearchResults = FindNumberOfMatches();
            m_currentPage = m_parameters.StartPage;
            ResetSearch();
        }

        public SearchParameters Parameters { get { return m_parameters; } }

        /// <summary>
        /// Find next selected match and return its page number and location on that page.
        /// Returns null if no matches in entire document.
        /// </summary>
        public SearchResult FindNext()
        {
            m_search.SetMode((int) m_searchMode);

            return Find(IncrementPageNumber);
        }

        /// <summary>
        /// Find previous match and return its page number and location on that page.
        /// Returns null if no matches in entire document.
        /// </summary>
        public SearchResult FindPrevious()
        {
            // Upward mode is applied to the live search. ResetSearch on a page change clears it,
            // which is why DecrementPageNumber sets it again.
            m_search.SetMode((int) m_searchMode | (int) TextSearch.SearchMode.e_search_up);

            return Find(DecrementPageNumber);
        }

        private SearchResult Find(Action goToNextPage)
        {
            SearchResult nextResult;

            // Keeps turning pages until a hit is found. It stops with null only after every page
            // has been seen without any hit, so when the keyword is absent each page is searched
            // once.
            while ((nextResult = GetNextResult()) == null && NoResultsFound == false)
            {
                goToNextPage();
            }

            return nextResult;
        }

        /// <summary>
        /// Returns true if no matches were found in the entire document, i.e. we have processed all of the pages.
        /// </summary>
        private bool NoResultsFound { get { return m_foundResults == false && m_pagesSeen.Count == m_pageCount; } }

        private void IncrementPageNumber()
        {
            ++m_currentPage;
            // Wraps past the last page back to page 1.
            if (m_currentPage > m_pageCount)
            {
                m_currentPage = 1;
            }
            ResetSearch();
        }

        private void DecrementPageNumber()
        {
            --m_currentPage;
            // Wraps before page 1 to the last page.
            if (m_currentPage < 1)
            {
                m_currentPage = m_pageCount;
            }
            ResetSearch();
            // ResetSearch sets forward mode, so upward mode is set again here so the previous page
            // is searched from its end.
            m_search.SetMode((int) m_searchMode | (int) TextSearch.SearchMode.e_search_up);
        }

        private SearchResult GetNextResult()
        {
            int pageNumber = 0;
            string ambientString = null;
            string resultString = null;

            try
            {
                m_document.Lock();

                using (Highlights highlights = new Highlights())
                {
                    // Each run covers only m_currentPage, because ResetSearch limits the search to
                    // a start and end page of that one page.
                    TextSearch.ResultCode resCode = m_search.Run(ref pageNumber, ref resultString, ref ambientString, highlights);

                    if (resCode == TextSearch.ResultCode.e_done)
                    {
                        // A finished page counts towards NoResultsFound. The set never shrinks, so
                        // once every page is in it the count stays equal to the page count.
                        m_pagesSeen.Add(m_currentPage);
                        m_currentResult = null;
                        return null;
                    }

                    highlights.Begin(m_document);
                    Coordinates coords = Coordinates.TranslatePdfNetCoordinates(highlights.GetCurrentQuads());
                    highlights.Clear();

                    if (coords != null)
                    {
                        var result = new SearchResult(pageNumber, resultString, coords);

                        // Without a previous hit on this page the result is always kept. Otherwise
                        // a hit within the threshold is treated as a repeat and the search moves
                        // on.
                        if (m_currentResult == null || result.DistanceFrom(m_currentResult) > MaxDistanceThreshold)
                        {
                            m_currentResult = result;
                            m_foundResults = true;
                            return result;
                        }

                        // Recursion skips the repeat. Each call starts another Run on the same
                        // page, and the document lock is taken again for it.
                        return GetNextResult();
                    }

                    // Highlights with no usable coordinates end this page just as e_done does,
                    // except that the page is not marked as seen.
                    m_currentResult = null;
                    return null;
                }
            }
            finally
            {
                m_document.Unlock();
            }
        }

        private void ResetSearch()
        {
            // The old search is disposed before a new one is made, so only one TextSearch is alive
            // at a time. Clearing m_currentResult stops the dedup check from comparing against a
            // hit on another page.
            m_search?.Dispose();
            m_currentResult = null;
            m_search = new TextSearch();

            m_searchMode = TextSearch.SearchMode.e_highlight;
            if (m_parameters.CaseSensitive)
            {
                m_searchMode |= TextSearch.SearchMode.e_case_sensitive;
            }
            if (m_parameters.WholeWord)
            {
                m_searchMode |= TextSearch.SearchMode.e_whole_word;
            }

            m_search.Begin(m_document, m_parameters.Keyword, (int)m_searchMode, m_currentPage, m_currentPage);
        }

        /// <summary>
        /// Computing the number of match for the given search text can be a very slow process.
        /// Iterate through all of the pages and find that number.
        /// NB: The implementation of Run doesn't set the resultCode to TextSearch.ResultCode.e_done when no 
        /// more matches are found, so can't just loop around round it.
        /// Therefore I've had to do it a bit hacky.
        /// </summary>
        private int FindNumberOfMatches()
        {
            int numSearchResults = 0;

            // Page numbers start at 1 and run to m_pageCount inclusive.
            for (int pageNum = 1; pageNum < m_pageCount + 1; pageNum++)
            {
                m_currentPage = pageNum;
                ResetSearch();
                for (var searchResult = GetNextResult(); searchResult != null; searchResult = GetNextResult())
                {
                    ++numSearchResults;
                }
            }

            // The position is left at page 1 here, although the constructor then moves to the
            // start page and calls ResetSearch again.
            m_currentPage = 1;
            ResetSearch();

            return numSearchResults;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The TextSearch is released only on the first explicit Dispose, and later calls do
            // nothing.
            if (m_isDisposed == false && disposing && m_search != null)
            {
                m_search.Dispose();
            }
            m_isDisposed = true;
        }

    }
}
