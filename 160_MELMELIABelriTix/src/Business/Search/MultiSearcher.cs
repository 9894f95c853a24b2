using System;
using System.Linq;
using Lucene.Net.Index;
using Lucene.Net.Search;

namespace MELMELIA.BelriTix.Business.Search
{
    /// <summary>
    /// Searches several indexes as one (the search library dropped its own multi-searcher): one
    /// reader over the sub-searchers' readers, and SubSearcher maps a merged document number back
    /// to the position of its sub-searcher.
    /// </summary>
    internal class MultiSearcher : IndexSearcher, IDisposable
    {
        private readonly MultiReader m_reader;
        private readonly int[] m_starts;

        public MultiSearcher(IndexSearcher[] searchers)
            : this(new MultiReader(searchers.Select(s => s.IndexReader).ToArray(), true))
        {
        }

        private MultiSearcher(MultiReader reader)
            : base(reader)
        {
            m_reader = reader;
            m_starts = reader.Context.Children.Select(c => c.DocBaseInParent).ToArray();
        }

        public int SubSearcher(int doc)
        {
            for (int i = m_starts.Length - 1; i >= 0; i--)
            {
                if (doc >= m_starts[i])
                {
                    return i;
                }
            }
            return -1;
        }

        public void Dispose()
        {
            m_reader.Dispose();
        }
    }
}
