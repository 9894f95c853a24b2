/*
 * Hosts a Chromium browser in a dockable window and exposes navigation, clipboard, printing, find
 * and script evaluation to a controller through IHelpDocumentView. The constructor builds the
 * browser with the injected request, life-span and context-menu handlers, hands itself to the
 * controller, and registers CleanupAsync with the cleanup manager. Browser events arrive on CEF
 * threads and are forwarded through BeginInvokeIfRequired, with IsDisposed checks for work that
 * lands after the window closes. Once the browser is initialized, the window registers schemes,
 * reports back/forward state and installs the keyboard router.
 */
using CefSharp;
using CefSharp.Event;
using CefSharp.WinForms;
using CefSharp.WinForms.Host;
using Common;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Browser;
using MELMELIA.Docking;
using MELMELIA.Help;
using MELMELIA.WinForms;
using MELMELIA.BelriTix.Business;
using MELMELIA.BelriTix.Controller;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MELMELIA.BelriTix.View
{
    [Lifetime(Lifetime.PerControllerProperty)]
    class HelpDocument : DockContent, IHelpDocumentView
    {
        /// <summary>
        /// The name page script asks for; ResolveJavascriptObject registers an object only for this
        /// name.
        /// </summary>
        private const string BelritixJsObjectName = "belritix";

        public bool CanGoBack => m_browser.CanGoBack;

        public bool CanGoForward => m_browser.CanGoForward;

        /// <summary>
        /// Returns null until the browser has an address; a non-null value that is not an absolute
        /// URI makes the Uri constructor throw.
        /// </summary>
        public Uri Address
        {
            get
            {
                if(m_browser.Address != null)
                {
                    return new Uri(m_browser.Address);
                }

                return null;
            }
        }

        private readonly IHelpRequestHandler m_requestHandler;
        private readonly ILifeSpanHandler m_lifeSpanHandler;
        private readonly IContextMenuHandler m_menuHandler;
        private readonly SchemeRegistry m_schemeRegistry;
        /// <summary>
        /// Produces the object bound for page script; ResolveJavascriptObject decides when it is
        /// called.
        /// </summary>
        private readonly Func<BelriTixJavascriptObject> m_jsObjectFactory;

        private readonly ChromiumWebBrowser m_browser;
        private readonly ChromiumKeyboardRouter m_chromiumKeyboardRouter = new ChromiumKeyboardRouter();
        private readonly IDisposable m_cleanupRegistration;
        /// <summary>
        /// Copied from Handle when the handle is created, so the initialization handler, which CEF
        /// raises off the UI thread, can pass it to the keyboard router without reading the Handle
        /// property.
        /// </summary>
        private IntPtr m_handle;
        private IContainer components;

        public event EventHandler BackForwardStateChanged;
        public event EventHandler<NavigatedEventArgs> Navigated;
        public event EventHandler DocumentLoaded;

        public HelpDocument(
            HelpDocumentController controller,
            IHelpRequestHandler requestHandler,
            ILifeSpanHandler lifeSpanHandler,
            IContextMenuHandler menuHandler,
            SchemeRegistry schemeRegistry,
            Func<BelriTixJavascriptObject> jsObjectFactory,
            CleanupManager cleanup)
        {
            m_requestHandler = requestHandler;
            m_lifeSpanHandler = lifeSpanHandler;
            m_menuHandler = menuHandler;
            m_schemeRegistry = schemeRegistry;
            m_jsObjectFactory = jsObjectFactory;

            InitializeComponent();

            m_browser = CreateBrowser();
            Controls.Add(m_browser);

            // The controller receives the view only after the browser exists, so any call it makes
            // through View finds m_browser set.
            controller.View = this;

            m_cleanupRegistration = cleanup.Register(new CleanupHandler(CleanupAsync));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The browser control is a child in Controls and is disposed by the base call
                // below.
                m_chromiumKeyboardRouter.Uninstall();
                m_cleanupRegistration.Dispose();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        private async Task CleanupAsync()
        {
            // The handlers stay attached until this wait completes; the ones removed afterwards
            // are exactly those attached in CreateBrowser.
            await new CheckBrowserStateForDisposal(m_browser).WaitAsync();
            UnsubscribeFromBrowserEvents();
        }

        public void Navigate(Uri uri)
        {
            m_browser.Load(uri.ToString());
        }

        public void Back()
        {
            m_browser.Back();
        }

        public void Forward()
        {
            m_browser.Forward();
        }

        public void Reload()
        {
            // Before initialization there is no underlying browser to reload, so the call is
            // ignored rather than passed on.
            if (!m_browser.IsBrowserInitialized)
            {
                return;
            }

            m_browser.Reload();
        }

        public void AttachFind(IWebBrowserFindHandler findHandler)
        {
            findHandler.Attach(m_browser, this);
        }

        public void Copy()
        {
            m_browser.Copy();
        }

        public void SelectAll()
        {
            m_browser.SelectAll();
        }

        public void Print()
        {
            m_browser.Print();
        }

        public Task<JavascriptResponse> TryEvaluateScriptAsync(string js)
        {
            return m_browser.TryEvaluateScriptAsync(js);
        }

        public Task<JavascriptResponse> TryEvaluateScriptAsPromiseAsync(string js, TimeSpan? timeout = null)
        {
            return m_browser.TryEvaluateScriptAsPromiseAsync(js, timeout);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            m_handle = Handle;
            base.OnHandleCreated(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Backspace always navigates back inside this window, and F12 opens developer tools
            // only when testing is enabled. Any other key, or F12 without testing, goes to the
            // base handler.
            switch (keyData)
            {
                case Keys.Back:
                    m_browser.Back();
                    return true;

                case Keys.F12 when MelmeliaVersion.IsTestingEnabled:
                    m_browser.ShowDevTools();
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private ChromiumWebBrowser CreateBrowser()
        {
            FocusHandler focusHandler = new FocusHandler();
            // Focus inside the page reaches OnGotFocus, which raises this window's own GotFocus
            // event.
            focusHandler.GotFocus += (_, e) => this.BeginInvokeIfRequired(() => OnGotFocus(e));

            ChromiumWebBrowser browser = new ChromiumWebBrowser()
            {
                Dock = DockStyle.Fill,
                Visible = true,
                RequestHandler = m_requestHandler,
                FocusHandler = focusHandler,
                LifeSpanHandler = m_lifeSpanHandler,
                MenuHandler = m_menuHandler
            };

            // Each subscription here has a matching removal in UnsubscribeFromBrowserEvents; add
            // new ones to both places.
            browser.IsBrowserInitializedChanged += Browser_IsBrowserInitializedChanged;
            browser.LoadingStateChanged += Browser_LoadingStateChanged;
            browser.TitleChanged += Browser_TitleChanged;
            browser.AddressChanged += Browser_AddressChanged;
            browser.JavascriptObjectRepository.ResolveObject += ResolveJavascriptObject;

            return browser;
        }

        private void UnsubscribeFromBrowserEvents()
        {
            m_browser.IsBrowserInitializedChanged -= Browser_IsBrowserInitializedChanged;
            m_browser.LoadingStateChanged -= Browser_LoadingStateChanged;
            m_browser.TitleChanged -= Browser_TitleChanged;
            m_browser.AddressChanged -= Browser_AddressChanged;
            m_browser.JavascriptObjectRepository.ResolveObject -= ResolveJavascriptObject;
        }

        private void OnBackForwardStateChanged()
        {
            // Queued invocations can run after the window has been disposed; this check stops the
            // event from firing then.
            if (!IsDisposed)
            {
                BackForwardStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Browser_IsBrowserInitializedChanged(object sender, EventArgs e)
        {
            if (m_browser.IsBrowserInitialized)
            {
                // Runs only on the change to initialized, because GetBrowser needs the underlying
                // browser, which does not exist before then.
                m_schemeRegistry.Register(m_browser.GetBrowser());
                this.BeginInvokeIfRequired(OnBackForwardStateChanged);

                m_chromiumKeyboardRouter.Install(m_handle);
            }
        }

        private void Browser_AddressChanged(object sender, AddressChangedEventArgs e)
        {
            // Addresses that are not absolute URIs are dropped without raising Navigated; the
            // sender passed on is the browser, not this window.
            if (Uri.TryCreate(e.Address, UriKind.Absolute, out Uri addressUri))
            {
                this.BeginInvokeIfRequired(
                    () => Navigated?.Invoke(sender, new NavigatedEventArgs(addressUri)));
            }
        }

        private void Browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            // Back/forward availability is re-read on every loading change, both at the start and
            // at the end.
            this.BeginInvokeIfRequired(OnBackForwardStateChanged);
            if (!e.IsLoading)
            {
                // Raised only when loading finishes, and directly on the thread that delivered the
                // event rather than through BeginInvokeIfRequired.
                DocumentLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Browser_TitleChanged(object sender, TitleChangedEventArgs e)
        {
            // Title updates run through BeginInvokeIfRequired and are skipped once the window is
            // disposed.
            this.BeginInvokeIfRequired(() =>
            {
                if (!IsDisposed)
                {
                    Text = e.Title;
                }
            });
        }

        private void ResolveJavascriptObject(object sender, JavascriptBindingEventArgs e)
        {
            // The object is created and registered before the event returns, and only once per
            // repository even if the page asks again.
            if (IsDisposed)
            {
                return;
            }

            IJavascriptObjectRepository repository = e.ObjectRepository;
            // Requests for any other name are ignored and stay unbound.
            if (e.ObjectName == BelritixJsObjectName && !repository.IsBound(BelritixJsObjectName))
            {
                // isAsync: true binds the object so that its methods return promises to page
                // script.
                repository.Register(BelritixJsObjectName, m_jsObjectFactory(), isAsync: true, options: null);
            }
        }

        /// <summary>
        /// Sets the form's size, font scaling and default title; Browser_TitleChanged later
        /// replaces the title with the page title.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 481);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HelpDocument";
            this.Text = "Help";

            this.ResumeLayout(false);
        }
    }
}
