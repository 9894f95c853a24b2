/*
 * Runs full-text and index searches over the search indexes of all merged help files for the
 * configured start file. The constructor starts a background initialisation that builds the
 * parsers, opens one index per merged file, reads file titles and collects index entries. Every
 * public query awaits that task before touching those fields. Hits are mapped back to the file
 * they came from. The last full-text query is kept so matching words in a shown article can be
 * highlighted.
 */
namespace MELMELIA.BelriTix.Business.Search
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;

  using Autofac;

  using Lucene.Net.Index;
  using Lucene.Net.QueryParsers.Classic;
  using ParseException = Lucene.Net.QueryParsers.Classic.ParseException;
  using Lucene.Net.Search;
  using Lucene.Net.Store;

  using MELMELIA.Collections;
  using MELMELIA.Common;
  using MELMELIA.Core.Global;
  using MELMELIA.Help;
  using MELMELIA.IO;
  using MELMELIA.Tasks;
  using MELMELIA.BelriTix.Search.Common;

  [Lifetime(Lifetime.SingleInstance, LifetimeScope.Main)]
  internal class SearchQuery: ISearchQuery
  {
    private readonly IHelpArchiveFactory m_archiveFactory;
    private readonly string m_rootFilename;

    /// <summary>
    /// Holds the analyzers, directories and searcher that Initialise creates, so they are released
    /// together in Dispose.
    /// </summary>
    private readonly DisposeCollection m_disposables = new();

    /// <summary>
    /// Awaiting this rethrows any initialisation failure, which is a SearchException for I/O
    /// errors, to each query caller.
    /// </summary>
    private readonly Task m_initialised;
    private readonly CancellationTokenSource m_cancelInitialisation = new();

    /// <summary>
    /// Position i here matches sub-searcher i of m_searcher, because the directories are built from
    /// this collection in order.
    /// </summary>
    private MergedFileCollection m_files;

    private Dictionary<string, string> m_fileTitles;
    private QueryParser m_fullTextParser;
    private QueryParser m_indexParser;
    private MultiSearcher m_searcher;
    private IndexEntries m_allIndexEntries;
    /// <summary>
    /// Only full-text queries set this; index queries leave it unchanged.
    /// </summary>
    private Query m_lastQuery;
    private bool m_isDisposed;

    public event EventHandler QuerySubmitted;

    public SearchQuery(Config config, IHelpArchiveFactory archiveFactory, ICleanupManager cleanup)
    {
      m_archiveFactory = archiveFactory;
      m_rootFilename = config.Start.Filename;

      // Task.Run lets the constructor return before any archive is opened.
      m_initialised = Task.Run(Initialise);

      cleanup.Register(CleanupAsync);
    }

    public void Dispose() => Dispose(true);

    protected virtual void Dispose(bool disposing)
    {
      if (!m_isDisposed && disposing)
      {
        // Cancel and wait first so the disposables are not released while Initialise may still be
        // adding to them.
        m_cancelInitialisation.Cancel();
        try
        {
          m_initialised.Wait();
        }
        catch (AggregateException e)
        {
          // Failed or cancelled initialisation is expected here; any other inner exception is
          // rethrown by Handle.
          e.Handle(error => (error is SearchException) || (error is OperationCanceledException));
        }

        m_disposables.Dispose();
      }

      m_isDisposed = true;
    }

    private async Task CleanupAsync()
    {
      try
      {
        m_cancelInitialisation.Cancel();
        await m_initialised;
      }
      catch
      {
        // Errors should have already been logged, and there's nothing we can do now
      }
    }

    public async Task<IEnumerable<SearchResult>> RunQueryAsync(string queryText, CancellationToken cancel)
    {
      // Wait for init on the calling thread's synchronisation context
      await m_initialised.ConfigureAwait(continueOnCapturedContext: false);

      return await RunQueryAsync(new QueryDefinition(queryText, m_fullTextParser, IsFullText: true), cancel).ConfigureAwait(false);
    }

    public async Task<IEnumerable<SearchResult>> RunIndexQueryAsync(string queryText, CancellationToken cancel)
    {
      // Wait for init on the calling thread's synchronisation context
      await m_initialised.ConfigureAwait(continueOnCapturedContext: false);

      return await RunQueryAsync(new QueryDefinition(queryText, m_indexParser, IsFullText: false), cancel).ConfigureAwait(false);
    }

    private async Task<IEnumerable<SearchResult>> RunQueryAsync(QueryDefinition queryDef, CancellationToken cancel)
    {
      try
      {
        // Parsing and searching run off the caller's thread. Only parse errors are wrapped in a
        // SearchException; other exceptions pass through.
        return await Task.Run(() => RunQuery(queryDef, cancel)).ConfigureAwait(false);
      }
      catch (ParseException parseError)
      {
        throw new SearchException("Failed to parse the help query.", parseError);
      }
    }

    public async Task<IEnumerable<string>> FindIndexEntries(string searchPrefix, CancellationToken cancel)
    {
      // Wait for init on the calling thread's synchronisation context
      await m_initialised.ConfigureAwait(continueOnCapturedContext: false);

      return await Task.Run(() => m_allIndexEntries.FindByPrefix(searchPrefix));
    }

    private IEnumerable<SearchResult> RunQuery(QueryDefinition queryDef, CancellationToken cancel)
    {
      // A request that is already cancelled stops before any parsing.
      cancel.ThrowIfCancellationRequested();

      var query = queryDef.Parser.Parse(queryDef.Text);
      if (queryDef.IsFullText)
      {
        // The query is stored before the event fires, so handlers that call
        // GetMatchingTermsForLastQuery see the new query.
        m_lastQuery = query;
        QuerySubmitted?.Invoke(this, EventArgs.Empty);
      }

      // ToList runs the lazy iterator inside the background task, so searching and its
      // cancellation checks happen there rather than when the caller enumerates.
      return FindMatchingDocuments(query, cancel).ToList();
    }

    private IEnumerable<SearchResult> FindMatchingDocuments(Query query, CancellationToken cancel)
    {
      var hits = m_searcher.Search(query, 100);
      for (int i = 0; i < hits.ScoreDocs.Length; i++)
      {
        // Cancellation is checked at hits 0, 10, 20 and so on, which keeps the checks cheap.
        if (i % 10 == 0)
          cancel.ThrowIfCancellationRequested();

        int docIndex = hits.ScoreDocs[i].Doc;
        var doc = m_searcher.Doc(docIndex);


        // Maps the merged document number to the index of the searcher that holds it. Out-of-range
        // values are traced and the hit is skipped.
        int fileIndex = m_searcher.SubSearcher(docIndex);

        if (fileIndex < 0 || fileIndex >= m_files.Count)
        {
          Trace.WriteLine($"Invalid fileIndex returned: {fileIndex}");
          continue;
        }
        var filename = m_files[fileIndex];
        // A file without a title leaves fileTitle null, which becomes "" in the result.
        m_fileTitles.TryGetValue(filename, out var fileTitle);

        var uri = BelriTixUri.Make(filename, doc.Get("url"));
        yield return new SearchResult(doc.Get("title"), uri, fileTitle ?? "");
      }
    }

    public IEnumerable<string> GetMatchingTermsForLastQuery(string text)
    {
      // Before any full-text query has run, no terms are highlighted.
      if (m_lastQuery == null)
        return Enumerable.Empty<string>();

      var highlighter = new MatchHighlighter(m_lastQuery);
      return highlighter.GetMatchingTerms(text);
    }

    private async Task Initialise()
    {
      var token = m_cancelInitialisation.Token;

      try
      {
        var analyzer = new SearchAnalyzer();
        m_disposables.Add(analyzer);

        m_fullTextParser = new SimpleQueryParser(analyzer);

        var literalAnalyzer = new LiteralIndexAnalyzer();
        m_disposables.Add(literalAnalyzer);

        m_indexParser = new IndexQueryParser(literalAnalyzer);

        // The token is passed on, so cancellation can interrupt the slowest step.
        m_files = await m_archiveFactory.GetAllMergedFilesAsync(m_rootFilename, token);
        // One directory is built per merged file, in the same order as m_files.
        var directories = m_files.Select(f => new LuceneZipDirectory(m_archiveFactory.Open(f))).ToList();
        m_disposables.AddRange(directories);

        m_fileTitles = await GetAllFileTitles(m_files);

        // This Select is lazy: the readers are opened only when ToArray runs below, after the
        // cancellation check.
        var searchers = directories.Select(d => new IndexSearcher(DirectoryReader.Open(d)));
        token.ThrowIfCancellationRequested();

        // Based on the documentation of IndexSearcher.Subsearcher(), which one to use depends on the index
        // All our readers are read only, so MultiSearcher gives lowest overhead isntead of ParallelMultiSearcher
        m_searcher = new MultiSearcher(searchers.ToArray());
        m_disposables.Add(m_searcher);
        token.ThrowIfCancellationRequested();

        m_allIndexEntries = GetAllIndexEntries(directories);
        token.ThrowIfCancellationRequested();
      }
      catch (System.IO.IOException ioEx)
      {
        // Converting to SearchException lets Dispose treat the failure as expected and gives
        // callers one exception type.
        throw new SearchException(ioEx.Message, ioEx);
      }
    }

    private async Task<Dictionary<string, string>> GetAllFileTitles(IEnumerable<string> allFiles)
    {
      // Keys use the path comparer, so the lookup in FindMatchingDocuments matches file names the
      // same way.
      var result = new Dictionary<string, string>(PathUtils.PathComparer);
      foreach (string filename in allFiles)
      {
        // Each archive is opened again to read its root element's "title" attribute; a missing
        // attribute gives "".
        var doc = await m_archiveFactory.Open(filename).Contents;
        result[filename] = doc.Root.Attribute("title")?.Value ?? "";
      }

      return result;
    }

    private IndexEntries GetAllIndexEntries(IEnumerable<Directory> directories)
    {
      var readers = directories.Select(d => DirectoryReader.Open(d));
      using var reader = new MultiReader(readers.ToArray());
      // Collects every index_literal term across all files as text. The MultiReader is disposed
      // when this method returns.
      return new IndexEntries(reader.EnumerateTerms("index_literal").Select(t => t.Text()));
    }

    private record QueryDefinition(string Text, QueryParser Parser, bool IsFullText);
  }
}
