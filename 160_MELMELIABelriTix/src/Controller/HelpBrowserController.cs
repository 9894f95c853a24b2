using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.BelriTix.Business;
using MELMELIA.BelriTix.Model;
using MELMELIA.BelriTix.View;

namespace MELMELIA.BelriTix.Controller
{
    /// <summary>
    /// Drives a help window: loads the contents and index of the start file and the files merged
    /// into it, runs searches and opens what the user picks in the window's panes.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Help)]
    internal class HelpBrowserController : IHelpBrowserController
    {
        private readonly Config m_config;
        private readonly IHelpArchiveFactory m_archiveFactory;
        private readonly ISearchQuery m_searchQuery;
        private readonly Lazy<Task<MergedFileCollection>> m_mergedFiles;
        private readonly Lazy<Task<ContentsModel>> m_contents;
        private readonly Lazy<Task<IListViewModel>> m_index;
        private CancellationTokenSource m_searchCancel;
        private IHelpBrowser m_view;

        public HelpBrowserController(Config config, IHelpArchiveFactory archiveFactory, ISearchQuery searchQuery)
        {
            m_config = config;
            m_archiveFactory = archiveFactory;
            m_searchQuery = searchQuery;
            m_mergedFiles = new Lazy<Task<MergedFileCollection>>(() => m_archiveFactory.GetAllMergedFilesAsync(RootFile, CancellationToken.None));
            m_contents = new Lazy<Task<ContentsModel>>(LoadContentsAsync);
            m_index = new Lazy<Task<IListViewModel>>(LoadIndexAsync);
        }

        private string RootFile => m_config.Start.Filename;

        public Task<ContentsModel> Contents => m_contents.Value;

        public Task<IListViewModel> Index => m_index.Value;

        /// <summary>
        /// Setting the view hooks its panes and shows the start page; a start file that does not
        /// exist is reported in the window instead.
        /// </summary>
        public IHelpBrowser View
        {
            get => m_view;
            set
            {
                if (m_view != null)
                {
                    m_view.TocItemSelected -= View_TocItemSelected;
                    m_view.IndexEntrySelected -= View_IndexEntrySelected;
                    m_view.SearchResultSelected -= View_SearchResultSelected;
                }

                m_view = value;
                if (m_view == null)
                    return;

                m_view.TocItemSelected += View_TocItemSelected;
                m_view.IndexEntrySelected += View_IndexEntrySelected;
                m_view.SearchResultSelected += View_SearchResultSelected;

                if (!m_archiveFactory.Exists(RootFile))
                {
                    _ = m_view.DisplayErrorAsync("The help file " + RootFile + " could not be found.");
                    return;
                }

                _ = ShowTitleAsync();
                m_view.Navigate(m_config.Start.Uri);
            }
        }

        private async Task ShowTitleAsync()
        {
            var contents = await Contents;
            var title = ((Toc)contents.Root).Title;
            if (!string.IsNullOrEmpty(title))
                m_view.Title = title;
        }

        private async Task<ContentsModel> LoadContentsAsync()
        {
            var toc = new Toc(await m_archiveFactory.Open(RootFile).Contents, RootFile, m_archiveFactory);
            return new ContentsModel(toc, await m_mergedFiles.Value, m_archiveFactory);
        }

        private async Task<IListViewModel> LoadIndexAsync()
        {
            var indexes = new List<ValueTuple<string, System.Xml.Linq.XDocument>>();
            foreach (var file in await m_mergedFiles.Value)
            {
                var index = await m_archiveFactory.Open(file).Index;
                if (index?.Root != null)
                    indexes.Add((file, index));
            }
            return new Index(indexes);
        }

        /// <summary>The first index entry starting with the typed text, or null.</summary>
        public async Task<string> GetSearchSuggestionAsync(string prefix, CancellationToken cancel)
        {
            if (string.IsNullOrWhiteSpace(prefix))
                return null;
            var entries = await m_searchQuery.FindIndexEntries(prefix, cancel);
            return entries.FirstOrDefault();
        }

        /// <summary>
        /// Runs a full-text search, cancelling the one before. Results name their help file when they
        /// come from more than one file; a search failure is shown as a single row leading to the start page.
        /// </summary>
        public async Task<IListViewModel> SearchAsync(string text)
        {
            m_searchCancel?.Cancel();
            var cancel = m_searchCancel = new CancellationTokenSource();
            try
            {
                var results = (await m_searchQuery.RunQueryAsync(text, cancel.Token)).ToList();
                cancel.Token.ThrowIfCancellationRequested();
                return new SearchResultSet(results) { DisplayFileTitles = results.Select(r => r.FileTitle).Distinct().Count() > 1 };
            }
            catch (SearchException e)
            {
                return new ErrorResultSet(e.Message, m_config.Start.Uri);
            }
        }

        /// <summary>Selects the contents entry of the page shown.</summary>
        public async Task SyncContentsAsync(Uri address)
        {
            var contents = await Contents;
            var path = await contents.GetPathAsync(address);
            await m_view.SelectTocEntryAsync(path);
        }

        /// <summary>Writes the address of the page shown (empty when none) to the pipe of the asking process.</summary>
        public void SendCurrentPage(SafePipeHandle pipe, Uri address)
        {
            using (var stream = new NamedPipeClientStream(PipeDirection.Out, false, true, pipe))
            {
                var bytes = Encoding.UTF8.GetBytes(address?.ToString() ?? "");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public void Navigate(Uri uri, bool navigateToNewTab = false)
        {
            m_view?.Navigate(uri, navigateToNewTab);
        }

        private void View_TocItemSelected(object sender, TocItemSelectedEventArgs e)
        {
            if (e.Item is TocDocument document)
                Navigate(document.Uri, e.OpenInNewTab);
        }

        /// <summary>An index entry leads to its first target.</summary>
        private void View_IndexEntrySelected(object sender, IndexEntrySelectedEventArgs e)
        {
            var target = e.Targets.FirstOrDefault();
            if (target != null)
                Navigate(target, e.OpenInNewTab);
        }

        private void View_SearchResultSelected(object sender, SearchResultSelectedEventArgs e)
        {
            Navigate(e.Target, e.OpenInNewTab);
        }
    }

    /// <summary>Drives one browser tab: links the page asks to open in a new tab go to the window.</summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    internal class HelpDocumentController
    {
        private readonly IHelpBrowserController m_browserController;
        private readonly IHelpRequestHandler m_requestHandler;

        public HelpDocumentController(IHelpBrowserController browserController, IHelpRequestHandler requestHandler)
        {
            m_browserController = browserController;
            m_requestHandler = requestHandler;
        }

        public IHelpDocumentView View
        {
            get => m_view;
            set
            {
                if (m_view == null)
                    m_requestHandler.OpenUrlInTab += RequestHandler_OpenUrlInTab;
                m_view = value;
            }
        }

        private IHelpDocumentView m_view;

        private void RequestHandler_OpenUrlInTab(object sender, Uri url)
        {
            m_browserController.Navigate(url, navigateToNewTab: true);
        }
    }
}
