using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;
using MELMELIA.Controls.Lists.Model;
using MELMELIA.Controls.Settings;
using MELMELIA.BelriTix.Model;
using MELMELIA.BelriTix.View;

namespace MELMELIA.BelriTix.Controller
{
    /// <summary>The help window as its controller drives it.</summary>
    internal interface IHelpBrowser
    {
        string Title { get; set; }
        Uri SelectedTocItem { get; }

        event EventHandler<TocItemSelectedEventArgs> TocItemSelected;
        event EventHandler<IndexEntrySelectedEventArgs> IndexEntrySelected;
        event EventHandler<SearchResultSelectedEventArgs> SearchResultSelected;
        event EventHandler<NavigatedEventArgs> Navigated;
        event EventHandler Closed;

        Task InitialiseAsync(ApplicationDockingSettings dockingSettings, CancellationToken cancelToken);
        Task DisplayErrorAsync(string message);
        void Navigate(Uri uri, bool openInNewTab = false);
        Task SelectTocEntryAsync(IEnumerable<IAsyncTreeViewNode> path);
        void EnsureVisible();
        void Close();
    }

    internal interface IHelpBrowserController
    {
        IHelpBrowser View { get; set; }

        /// <summary>The table of contents of the start file and the files merged into it.</summary>
        Task<ContentsModel> Contents { get; }

        /// <summary>The keyword index of the start file and the files merged into it.</summary>
        Task<IListViewModel> Index { get; }

        Task<string> GetSearchSuggestionAsync(string prefix, CancellationToken cancel);
        Task<IListViewModel> SearchAsync(string text);
        Task SyncContentsAsync(Uri address);
        void SendCurrentPage(SafePipeHandle pipe, Uri address);
        void Navigate(Uri uri, bool navigateToNewTab = false);
    }

    /// <summary>One browser tab as its controller drives it.</summary>
    internal interface IHelpDocumentView
    {
        Uri Address { get; }
        event EventHandler DocumentLoaded;
        void Navigate(Uri uri);
        Task<CefSharp.JavascriptResponse> TryEvaluateScriptAsync(string js);
    }
}

namespace MELMELIA.BelriTix
{
    using MELMELIA.BelriTix.Controller;

    /// <summary>Opens help windows for help files.</summary>
    internal interface IHelpViewFactory
    {
        /// <summary>The window showing <paramref name="helpFilePath"/>, opened when there is none.</summary>
        IHelpBrowser Get(string helpFilePath);
    }

    /// <summary>The browser's request handler, raising the addresses to be opened in a new tab.</summary>
    internal interface IHelpRequestHandler : CefSharp.IRequestHandler
    {
        event EventHandler<Uri> OpenUrlInTab;
    }
}
