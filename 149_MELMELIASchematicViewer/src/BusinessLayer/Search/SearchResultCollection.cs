/*
 * Wraps a snapshot of search results in a list and steps through it in both directions with
 * wrap-around, while also allowing plain enumeration. Next and Previous move one shared two-way
 * enumerator, whose position Current reports; GetEnumerator ignores that position and starts a
 * separate pass over the list. Dispose releases the enumerator and empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.SchematicViewer.BusinessLayer.Search
{
    /// <summary>
    /// An ordered two-way iterator collection of ordered lists of results.
    /// Stores results internally as a list.
    /// </summary>
    internal class SearchResultCollection : IEnumerable<SearchResult>, ISearchNavigator, IDisposable
    {
        private List<SearchResult> m_results;
        private ITwoWayEnumerator<SearchResult> m_twoWayEnumerator;

        public SearchResultCollection(IEnumerable<SearchResult> collection)
        {
            // ToList copies the input, so later changes to the source sequence reach neither the
            // two-way enumerator nor GetEnumerator.
            m_results = collection.ToList();
            m_twoWayEnumerator = m_results.GetTwoWayEnumerator();
        }

        public SearchResult Current { get { return m_twoWayEnumerator.Current; } }

        /// <summary>
        /// If at the end of the list, then go to the beginning.
        /// </summary>
        public bool Next()
        {
            // Past the last result, Reset and one MoveNext land on the first result; the method
            // returns that second move's result, so false means there was nothing to land on.
            if (m_twoWayEnumerator.MoveNext() == false)
            {
                m_twoWayEnumerator.Reset();
                return m_twoWayEnumerator.MoveNext();
            }
            return true;
        }

        /// <summary>
        /// If at the start of the list, then go to the end.
        /// </summary>
        public bool Previous()
        {
            if (m_twoWayEnumerator.MovePrevious() == false)
            {
                // MoveToEnd then MovePrevious mirrors Reset then MoveNext, placing Current on the
                // last result when stepping back from the first.
                m_twoWayEnumerator.MoveToEnd();
                return m_twoWayEnumerator.MovePrevious();
            }
            return true;
        }

        #region IEnumerable
        public IEnumerator<SearchResult> GetEnumerator()
        {
            return m_results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion

        private bool m_isDisposed;
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both fields are set to null after release, so later calls to Current, Next, Previous
            // or GetEnumerator throw rather than use a released enumerator.
            if (m_isDisposed == false && disposing)
            {
                if (m_twoWayEnumerator != null)
                {
                    m_twoWayEnumerator.Dispose();
                    m_twoWayEnumerator = null;
                }
                if (m_results != null)
                {
                    m_results.Clear();
                    m_results = null;
                }
            }
            m_isDisposed = true;
        }
    }

    internal static class IEnumerableExtensions
    {
        public static SearchResultCollection ToSearchResultCollection(this IEnumerable<SearchResult> collection)
        {
            return new SearchResultCollection(collection);
        }
    }
}
