// Stand-in for CefSharp.WinForms: a plain WinForms control that renders nothing but keeps its
// address, navigation history, handlers and loading state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public class ChromiumWebBrowser : Control, IWebBrowser
    {
        private readonly List<string> history = new List<string>();
        private int historyIndex = -1;

        public ChromiumWebBrowser() : this(null)
        {
        }

        public ChromiumWebBrowser(string address)
        {
            if (!string.IsNullOrEmpty(address))
                Load(address);
        }

        public event EventHandler IsBrowserInitializedChanged;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;

        public string Address => historyIndex >= 0 ? history[historyIndex] : null;
        public bool IsBrowserInitialized { get; private set; }
        public bool IsLoading { get; private set; }
        public bool CanGoBack => historyIndex > 0;
        public bool CanGoForward => historyIndex < history.Count - 1;

        /// <summary>The stand-in has no script engine.</summary>
        public bool CanExecuteJavascriptInMainFrame => false;

        public IRequestHandler RequestHandler { get; set; }
        public IFocusHandler FocusHandler { get; set; }
        public ILifeSpanHandler LifeSpanHandler { get; set; }
        public IContextMenuHandler MenuHandler { get; set; }
        public IKeyboardHandler KeyboardHandler { get; set; }
        public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new ObjectRepository();

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!IsBrowserInitialized)
            {
                IsBrowserInitialized = true;
                IsBrowserInitializedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Asks the request handler, then records the address; nothing is fetched or drawn.</summary>
        public void Load(string url)
        {
            if (RequestHandler?.OnBeforeBrowse(this, null, null, new Request(url, TransitionType.Explicit), false, false) == true)
            {
                LoadError?.Invoke(this, new LoadErrorEventArgs(null, CefErrorCode.Aborted, "Navigation cancelled", url));
                return;
            }
            history.RemoveRange(historyIndex + 1, history.Count - historyIndex - 1);
            history.Add(url);
            Go(history.Count - 1);
        }

        public void Back()
        {
            if (CanGoBack)
                Go(historyIndex - 1);
        }

        public void Forward()
        {
            if (CanGoForward)
                Go(historyIndex + 1);
        }

        public void Reload()
        {
            if (historyIndex >= 0)
                Go(historyIndex);
        }

        private void Go(int index)
        {
            historyIndex = index;
            IsLoading = true;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(CanGoForward, CanGoBack, true));
            AddressChanged?.Invoke(this, new AddressChangedEventArgs(Address));
            IsLoading = false;
            LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(CanGoForward, CanGoBack, false));
        }

        public void Stop()
        {
            IsLoading = false;
        }

        public IBrowser GetBrowser() => new Browser();

        /// <summary>The page text: the loaded file's content without its markup (other addresses are not fetched).</summary>
        public Task<string> GetTextAsync() => Task.FromResult(Regex.Replace(ReadSource(), "<[^>]*>", ""));

        public Task<string> GetSourceAsync() => Task.FromResult(ReadSource());

        private string ReadSource()
            => Uri.TryCreate(Address ?? "", UriKind.Absolute, out var uri) && uri.IsFile && File.Exists(uri.LocalPath)
                ? File.ReadAllText(uri.LocalPath)
                : "";

        public Task<JavascriptResponse> EvaluateScriptAsync(string script)
            => Task.FromResult(new JavascriptResponse { Success = false, Message = "The browser stand-in runs no scripts." });

        public Task<JavascriptResponse> EvaluateScriptAsPromiseAsync(string script, TimeSpan? timeout = null) => EvaluateScriptAsync(script);

        public void ExecuteScriptAsync(string script)
        {
        }

        /// <summary>Editing, printing and developer tools need a rendered page: the stand-in has none.</summary>
        public void Copy()
        {
        }

        public void SelectAll()
        {
        }

        public void Print()
        {
        }

        public void ShowDevTools()
        {
        }

        private class Request : IRequest
        {
            public Request(string url, TransitionType transitionType)
            {
                Url = url;
                TransitionType = transitionType;
            }

            public string Url { get; }
            public TransitionType TransitionType { get; }
        }

        private class Browser : IBrowser
        {
        }

        private class ObjectRepository : IJavascriptObjectRepository
        {
            private readonly Dictionary<string, object> bound = new Dictionary<string, object>();

            public event EventHandler<Event.JavascriptBindingEventArgs> ResolveObject;

            public bool IsBound(string name) => bound.ContainsKey(name);

            public void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null) => bound[name] = objectToBind;
        }
    }
}

namespace CefSharp.WinForms.Host
{
}
