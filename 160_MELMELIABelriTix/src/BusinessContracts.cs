using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using MELMELIA.BelriTix.Business.Search;
using MELMELIA.Controls;

namespace MELMELIA.BelriTix
{
    /// <summary>A node of the table of contents: a folder, a document or a merged help file.</summary>
    internal interface ITocItem : IAsyncTreeViewNode
    {
        string Name { get; }
        Uri Uri { get; }
    }
    /// <summary>A help archive: a zip holding toc.xml, index.xml, merges.txt, the pages and the ".fulltext/" search index.</summary>
    internal interface IHelpArchive : IDisposable
    {
        string Filename { get; }
        Task<IEnumerable<string>> Merges { get; }
        Task<XDocument> Contents { get; }
        Task<XDocument> Index { get; }
        bool Contains(string path);
        IEnumerable<string> AllFiles { get; }
        long GetFileLength(string path);
        Stream RetrieveContent(string path);
    }

    internal interface IHelpArchiveFactory : IDisposable
    {
        bool Exists(string filename);
        IHelpArchive Open(string filename);
    }

}

namespace MELMELIA.BelriTix.Business
{
    /// <summary>
    /// The viewer's start-up settings: the folder help files are found in, and the page shown first.
    /// </summary>
    internal class Config
    {
        public string BaseDir { get; set; }
        public InitialLocation Start { get; set; }
    }

    internal static class HelpArchiveFactoryContentsExtensions
    {
        public static Task<XDocument> GetTableOfContentsDocAsync(this IHelpArchiveFactory factory, string filename)
        {
            return factory.Open(filename).Contents;
        }
    }

    internal interface ILaunchSchemeHandler
    {
        void Launch(Uri url);
    }

    /// <summary>A failure to open or query the full-text index of the help archives.</summary>
    internal class SearchException : Exception
    {
        public SearchException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal interface ISearchQuery : IDisposable
    {
        event EventHandler QuerySubmitted;
        Task<IEnumerable<SearchResult>> RunQueryAsync(string queryText, CancellationToken cancel);
        Task<IEnumerable<SearchResult>> RunIndexQueryAsync(string queryText, CancellationToken cancel);
        Task<IEnumerable<string>> FindIndexEntries(string searchPrefix, CancellationToken cancel);
        IEnumerable<string> GetMatchingTermsForLastQuery(string text);
    }
}

namespace MELMELIA.BelriTix.Business.Search
{
    internal class SearchResult
    {
        public SearchResult(string documentTitle, Uri uri, string fileTitle)
        {
            DocumentTitle = documentTitle;
            Uri = uri;
            FileTitle = fileTitle;
        }

        public string DocumentTitle { get; }
        public Uri Uri { get; }
        public string FileTitle { get; }
    }
}
