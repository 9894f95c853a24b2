/*
 * Runs full-text and index-keyword searches over the merged help archives found from the
 * configured start file. The constructor starts Initialise in the background. Initialise builds
 * the two query parsers, resolves the merged file list, opens a searcher over each archive's
 * embedded index and joins them into one MultiSearcher. Every query awaits that task first, then
 * escapes the term, parses it, takes the top hits and maps each hit to its title and a help URI
 * for the archive it came from. Disposable objects are gathered in one collection, which is
 * released on Dispose after initialisation has been cancelled and awaited.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System.Linq;
using System.IO;
using System.Threading;
using System;
using System.Diagnostics;
using Autofac;
using MELMELIA.Common;

namespace MELMELIA.BelriTix.Business
{
    [Lifetime(Lifetime.SearchQueryLifetimeScope)]
    internal class SearchQuery : ISearchQuery, IDisposable
    {
        public SearchQuery(Config config, IHelpArchiveFactory archiveFactory)
        {
            m_archiveFactory = archiveFactory;
            m_rootFilename = config.Start.Filename;
            // Task.Run starts initialisation on the thread pool so construction returns at once; a
            // failure here surfaces when a query awaits m_initialised.
            m_initialised = Task.Run(Initialise);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private async Task Initialise()
        {
            var token = m_cancelInitialisation.Token;

            try
            {
                var searchAnalyzer = new SearchAnalyzer();
                m_disposables.Add(searchAnalyzer);
                // Full-text queries search title, contents and index together, with each field's
                // score weighted by Boosts, so a match in index counts double one in contents.
                m_fullTextParser = new MultiFieldQueryParser(Lucene.Net.Util.Version.LUCENE_30, new[] { "title", "contents", "index" }, searchAnalyzer, Boosts);

                var literalIndexAnalyser = new LiteralIndexAnalyzer();
                m_disposables.Add(literalIndexAnalyser);
                // Index queries go against index_literal with whitespace-only tokenizing, so terms
                // match as written, without lowercasing or stemming.
                m_indexParser = new QueryParser(Lucene.Net.Util.Version.LUCENE_30, "index_literal", literalIndexAnalyser);

                m_files = await m_archiveFactory.GetAllMergedFilesAsync(m_rootFilename, token);

                // The searchers keep the order of m_files, and FindMatchingDocuments relies on
                // that order when it maps a sub-searcher number back to its archive.
                var searchers = m_files.Select(f => m_disposables.Add(new LuceneZipDirectory(m_archiveFactory.Open(f))))
                                       .Select(d => new IndexSearcher(d)).ToArray();

                // Checked after the searchers are built, so a cancelled start stops before the
                // MultiSearcher is created.
                token.ThrowIfCancellationRequested();

                m_searcher = new MultiSearcher(searchers);
                m_disposables.Add(m_searcher);
            }
            catch (IOException e)
            {
                throw new SearchException(e.Message, e);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                // Cancel first so a still-running Initialise can stop at its next check, then wait
                // for it so nothing is added to m_disposables after they are released.
                // SearchException and cancellation are swallowed; any other failure is rethrown by
                // Handle.
                m_cancelInitialisation.Cancel();
                try
                {
                    m_initialised.Wait();
                }
                catch (AggregateException ae)
                {
                    ae.Handle(e => e is SearchException || e is OperationCanceledException);
                }

                m_disposables.Dispose();
            }

            // Set on every call, so any later Dispose(true) skips the cleanup.
            m_isDisposed = true;
        }

        public async Task<IEnumerable<(string title, Uri url)>> RunQueryAsync(string searchTerm, CancellationToken cancel)
        {
            // A query started early waits here for the searcher, and an initialisation failure is
            // rethrown to every caller.
            await m_initialised.ConfigureAwait(false);

            return await RunQueryAsync(searchTerm, m_fullTextParser, cancel).ConfigureAwait(false);
        }

        public async Task<IEnumerable<(string title, Uri url)>> RunIndexQueryAsync(string searchTerm, CancellationToken cancel)
        {
            await m_initialised.ConfigureAwait(false);

            return await RunQueryAsync(searchTerm, m_indexParser, cancel).ConfigureAwait(false);
        }

        private async Task<IEnumerable<(string title, Uri url)>> RunQueryAsync(string searchTerm, QueryParser parser, CancellationToken cancel)
        {
            try
            {
                // Parsing and searching are synchronous Lucene calls, so they run on the thread
                // pool; a ParseException from the parser is wrapped as a SearchException.
                return await Task.Run(() => RunQuery(EscapeQuery(searchTerm), parser, cancel)).ConfigureAwait(false);
            }
            catch (ParseException e)
            {
                throw new SearchException(e.Message, e);
            }
        }

        private static string EscapeQuery(string query)
        {
            // Wrapping the term in quotes makes the parser treat it as a phrase, and the listed
            // operator characters are backslash-escaped; for example, C++ tips becomes "C\+\+
            // tips".
            return "\"" + Regex.Replace(query, @"[+\-*&|!:(){}\[\]^]", m => "\\" + m.Value) + "\"";
        }

        private IEnumerable<(string title, Uri url)> RunQuery(string searchTerm, QueryParser parser, CancellationToken cancel)
        {
            cancel.ThrowIfCancellationRequested();

            var query = parser.Parse(searchTerm);

            // ToList drains the lazy iterator here, inside Task.Run, so hit loading also happens
            // off the caller's thread.
            return FindMatchingDocuments(query, cancel).ToList();
        }

        private IEnumerable<(string title, Uri url)> FindMatchingDocuments(Query query, CancellationToken cancel)
        {
            // Only the 100 top-scoring hits are considered.
            var hits = m_searcher.Search(query, 100);

            for (int i = 0; i < hits.ScoreDocs.Length; i++)
            {
                // Cancellation is checked once per 10 hits, at hits 0, 10, 20 and so on.
                if (i % 10 == 0)
                {
                    cancel.ThrowIfCancellationRequested();
                }

                var docId = hits.ScoreDocs[i].Doc;
                Document doc = m_searcher.Doc(docId);

                // SubSearcher gives the position, within the MultiSearcher, of the searcher that
                // owns this hit, which is also its index into m_files; out-of-range results are
                // logged and the hit is skipped.
                var fileIndex = m_searcher.SubSearcher(docId);
                if (fileIndex < 0 || fileIndex >= m_files.Count)
                {
                    Trace.WriteLine($"Invalid fileIndex returned: {fileIndex}");
                    continue;
                }

                var uri = MELMELIA.Help.BelriTixUri.Make(m_files[fileIndex], doc.GetField("url").StringValue);

                yield return (doc.GetField("title").StringValue, uri);
            }
        }

        /// <summary>
        /// Score multipliers for the full-text query fields.
        /// </summary>
        private static readonly Dictionary<string, float> Boosts = new Dictionary<string, float>
        {
            ["title"] = 1.5f,
            ["contents"] = 1.0f,
            ["index"] = 2.0f,
        };

        private readonly IHelpArchiveFactory m_archiveFactory;
        private readonly string m_rootFilename;

        private readonly DisposeCollection m_disposables = new DisposeCollection();

        private readonly Task m_initialised;
        private readonly CancellationTokenSource m_cancelInitialisation = new CancellationTokenSource();
        private MergedFileCollection m_files;
        private QueryParser m_fullTextParser;
        private QueryParser m_indexParser;
        private MultiSearcher m_searcher;
        private bool m_isDisposed;
    }

    internal interface ISearchQuery
    {
        Task<IEnumerable<(string title, Uri url)>> RunQueryAsync(string searchTerm, CancellationToken cancel);

        Task<IEnumerable<(string title, Uri url)>> RunIndexQueryAsync(string searchTerm, CancellationToken cancel);
    }
}
