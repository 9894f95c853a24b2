/*
 * Shows test output in a Chromium-hosted HTML page and drives that page by evaluating calls on a
 * page-side script object named common. Loading runs in two stages: after the initial blank page
 * finishes, LoadingStateChanged loads the document template, and when that finishes it initialises
 * the document, restores any saved HTML, reapplies the font and sets IsInitialised. The text and
 * HTML append methods first check whether the view sits at the bottom, then insert escaped
 * content, scroll back down if it did, and run a truncation check. The flags m_templateLoaded,
 * m_docLoaded, m_textAdded and m_forceNewLineRequired carry state between calls, and
 * ReinitialiseBrowser resets them. Content saves and restores the HTML, zoom and snippets, with
 * the HTML held as a task that is awaited only when the page is rebuilt.
 */
using CefSharp;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.Common;
using MELMELIA.Common.Forms;
using MELMELIA.Controls;
using MELMELIA.Controls.Browser;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.DI;
using MELMELIA.Runtime.Output;
using MELMELIA.WinForms;
using MELMELIA.Win32;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using FontFamily = System.Drawing.FontFamily;

namespace MELMELIA.AppsCommon.Output
{
    /// <summary>
    /// Builds on ChromiumWebBrowserControl and hands the base a TestOutputBoxRequestHandler, which
    /// the RequestHandler property later casts back.
    /// </summary>
    public class TestOutputBox : ChromiumWebBrowserControl
    {
        #region Autowired Resources
#pragma warning disable CS0649
        [Autowire] private ICircuitViewManager m_circuitView;
        [Autowire] private IFullConnTestOutputViewManager m_connTestOutputManager;
        [Autowire] private IWebBrowserFindHandler m_findHandler;
        [Autowire] private IAutowirer m_autowirer;
        /// <summary>
        /// Protected so subclasses can use it in SetFont and DisplayOptions; it can be null, and
        /// each use checks for that.
        /// </summary>
        [Autowire] protected IOptionsDialogFonts m_optionsDialogFonts;
#pragma warning restore CS0649
        #endregion Autowired Resources

        /// <summary>
        /// Cached scroll position. GetScrollPosAsync refreshes it and SetScrollPos overwrites it.
        /// ReloadPageAsync scrolls back to it after restoring saved HTML, and GetScrollPosAsync
        /// falls back to it when a read fails. Reinitialising resets it to (0,0).
        /// </summary>
        private Point m_scrollPos;
        private Uri m_documentTemplate;
        /// <summary>
        /// The two load-stage flags read by m_browser_LoadingStateChanged: the first marks that the
        /// template load has been issued, the second that document initialisation has started.
        /// </summary>
        private bool m_templateLoaded = false;
        private bool m_docLoaded = false;
        /// <summary>
        /// Set after AppendHtmlAsync so that the next text append splits at its first newline;
        /// cleared once a newline has actually been written, and on clear.
        /// </summary>
        private bool m_forceNewLineRequired = false;
        /// <summary>
        /// False until the first text append, which triggers a font refresh and then sets this to
        /// true.
        /// </summary>
        private bool m_textAdded = false;
        /// <summary>
        /// HTML handed over by the Content setter; ReloadPageAsync awaits it during document
        /// initialisation.
        /// </summary>
        private Task<string> m_savedHtml;
        private Action m_menuExportOutputHandler;
        /// <summary>
        /// Object exposed to page script as "browserInterface"; created in InitialiseBrowser.
        /// </summary>
        private BrowserInterface m_browserInterface;

        private IContainer components;
        private ContextMenuStrip m_contextMenu;
        private ToolStripMenuItem m_menuSelectAll;
        private ToolStripMenuItem m_menuFind;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem m_fontOptions;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_menuPrint;
        protected ToolStripMenuItem m_menuExportToFile;
        protected ToolStripMenuItem m_menuClear;

        public event EventHandler CircuitHyperlinkClicked;
        public event EventHandler<CircuitElementErrorEventArgs> CircuitElementError;
        public event EventHandler<CancelEventArgs> FindClicked;

        /// <summary>
        /// Passthrough for the FrontEndAce's event.
        /// </summary>
        public event EventHandler OpenOptionsClicked;

        /// <summary>
        /// The cast holds because the constructor always passes a TestOutputBoxRequestHandler to
        /// the base.
        /// </summary>
        private TestOutputBoxRequestHandler RequestHandler => (TestOutputBoxRequestHandler)m_requestHandler;

        /// <summary>
        /// Should not have a DefaultValue attribute to prevent warnings in the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFullConnTestOutputViewManager ConnTestOutputManager
        {
            get { return m_connTestOutputManager; }
            set { m_connTestOutputManager = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action MenuExportOutputHandler
        {
            get => m_menuExportOutputHandler;
            set
            {
                // We want property to update the menu item whether it's called directly or from a different thread
                // As a small hack, just define a lambda to set the enabled state and pass if off to the Invoke function
                // as a delegate.
                void SetEnabledState()
                {
                    m_menuExportToFile.Enabled = (m_menuExportOutputHandler != null);
                };

                // The handler is stored before the menu update so SetEnabledState reads the new
                // value on whichever thread it runs.
                m_menuExportOutputHandler = value;

                // Invoke marshals the update onto the UI thread and blocks until it finishes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(SetEnabledState));
                }
                else
                {
                    SetEnabledState();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ContentState Content
        {
            get
            {
                try
                {
                    // The HTML task is not awaited here; whoever restores the state awaits it
                    // later.
                    return new ContentState(GetHtmlSourceAsync(), ZoomLevel, Snippets.GetAllSnippets());
                }
                catch(OutOfMemoryException)
                {
                    DialogBoxHelper.Show(() => MessageBox.Show(this, "There is not enough memory to save and restore the output text - it will be discarded", "Test Output", MessageBoxButtons.OK, MessageBoxIcon.Warning), PopupWindowType.CallingProcessBlocked);
                    // On low memory the saved HTML becomes an empty string, while zoom and
                    // snippets are still kept.
                    Task<string> empty = Task<string>.Factory.StartNew(() => string.Empty);
                    return new ContentState(empty, ZoomLevel, Snippets.GetAllSnippets());
                }
            }

            set
            {
                // A null state is rejected before any snippets or zoom are touched.
                if (value == null)
                {
                    throw new ArgumentNullException();
                }

                // The existing snippet collection is emptied and refilled, not replaced, so other
                // holders of Snippets see the restored entries.
                Snippets.Clear();
                Snippets.AddRange(value.Snippets);

                ZoomLevel = value.Zoom;

                try
                {
                    // Store the task to wait for. Wait happens when a refresh is needed
                    m_savedHtml = value.Html;
                }
                catch (OutOfMemoryException)
                {
                    DialogBoxHelper.Show(() => MessageBox.Show(this, "There is not enough memory to save and restore the output text - it will be discarded", "Test Output", MessageBoxButtons.OK, MessageBoxIcon.Warning), PopupWindowType.CallingProcessBlocked);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Uri DocumentTemplate
        {
            get => m_documentTemplate;
            set
            {
                // Null is rejected before storing. A new template also clears the current output.
                m_documentTemplate = value ?? throw new ArgumentNullException();
                Clear();
            }
        }

        [Obsolete("Only to be used from UA tests")]
        public string Text
        {
            // Returns an empty string until the document has finished initialising.
            get => RunSafeBrowserFunc("", () => IsInitialised ? m_browser.GetPlainText() : "");
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            get => base.Font;

            set
            {
                // In the designer the font is ignored entirely and never reaches the base control.
                if (Melmelia.InDesignMode)
                {
                    return;
                }

                base.Font = value;

                // Blocks the caller until the page's font has been updated; RefreshFontAsync
                // itself returns at once if the browser isn't initialised.
                Task.Run(() => RefreshFontAsync()).Wait();
            }
        }

        public Task<string> GetTextAsync()
        {
            // Returns an empty string without touching the browser while it is uninitialised,
            // loading or disposed.
            if (!IsInitialised || !m_browser.IsBrowserInitialized || m_browser.IsLoading || m_isDisposed)
            {
                return Task.FromResult("");
            }

            return RunSafeBrowserFuncAsync("", () => m_browser.GetTextAsync(), false);
        }

        /// <summary>
        /// When false, GetShouldScrollAsync always answers false, so no append, replace or cut-off
        /// scrolls the view.
        /// </summary>
        [DefaultValue(true)]
        public bool ScrollToBottom { get; set; }

        /// <summary>
        /// ClearAsync and Clear swap in a new instance, so hold the property rather than a cached
        /// reference.
        /// </summary>
        public HtmlSnippets Snippets { get; private set; }

        #region Injected Component Property Visibility Modifications

        /// <summary>
        /// Should not have a DefaultValue attribute to prevent warnings in the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICircuitViewManager CircuitView
        {
            get => m_circuitView;
            set
            {
                m_circuitView = value;

                // Keeps the request handler's copy in step so link handling uses the same circuit
                // view.
                RequestHandler.CircuitView = value;
            }
        }

        public IAutowirer Autowirer
        {
            get { return m_autowirer; }
            set { m_autowirer = value; }
        }

        #endregion

        /// <summary>
        /// The font is set before InitializeComponent outside the designer. The local menu is
        /// merged into the base control's menu, and that merged menu is recorded as
        /// DefaultContextMenu so ShowContextMenu never disposes it.
        /// </summary>
        public TestOutputBox()
            : base(new TestOutputBoxRequestHandler(), "resources://blank")
        {
            if (!Melmelia.InDesignMode)
            {
                this.Font = FontFactory.Create("Courier New", 10, FontFamily.GenericMonospace);
            }

            this.InitializeComponent();
            this.ContextMenuStrip.Merge(m_contextMenu);

            this.DefaultContextMenu = this.ContextMenuStrip;

            this.ScrollToBottom = true;
        }

        /// <summary>
        /// Runs once the autowired fields are filled. It subscribes to font changes, applies the
        /// configured font, passes the circuit view on, attaches find, and wires
        /// m_browserInterface, which is assigned only in InitialiseBrowser. AttachFind dereferences
        /// m_findHandler without a null check.
        /// </summary>
        [PostAutowire]
        private void PostAutowire()
        {
            this.SubscribeToSaveEvent();
            this.SetFont();
            this.RequestHandler.CircuitView = m_circuitView;
            this.AttachFind(m_findHandler);
            this.Autowirer.Wire(m_browserInterface);
        }

        private void SubscribeToSaveEvent()
        {
            if (m_optionsDialogFonts != null)
            {
                m_optionsDialogFonts.FontChanged += this.EditFont;
            }
        }

        /// <summary>
        /// Leaves the current font alone when there is no options source or it has no test output
        /// font.
        /// </summary>
        protected virtual void SetFont()
        {
            if (m_optionsDialogFonts?.TestOutputFont != null)
            {
                this.Font = m_optionsDialogFonts.TestOutputFont;
            }
        }

        /// <summary>
        /// Both the script bridge and the request handler route circuit link and error events to
        /// the same two handlers. The template field is assigned directly, bypassing the
        /// DocumentTemplate setter, and Clear is then called explicitly.
        /// </summary>
        protected override void InitialiseBrowser(string address)
        {
            base.InitialiseBrowser(address);

            m_browser.LoadingStateChanged += this.m_browser_LoadingStateChanged;
            
            m_browserInterface = new BrowserInterface(this);
            m_browserInterface.CircuitHyperlinkClicked += this.OnCircuitHyperlinkClicked;
            m_browserInterface.CircuitElementError += this.OnCircuitElementError;
            m_browser.JavascriptObjectRepository.Register("browserInterface", m_browserInterface, true);

            this.RequestHandler.CircuitHyperlinkClicked += this.OnCircuitHyperlinkClicked;
            this.RequestHandler.CircuitElementError += this.OnCircuitElementError;

            m_documentTemplate = new Uri("resources://TestOutputDocument");
            Clear();
        }

        /// <summary>
        /// Returns early when disposed. Otherwise it resets the load flags so the next load events
        /// run the two-stage template and document setup again; m_savedHtml is left as it was, so
        /// saved content is restored again too.
        /// </summary>
        protected override void ReinitialiseBrowser()
        {
            base.ReinitialiseBrowser();

            if (m_isDisposed)
            {
                return;
            }

            // The next line of text will be the first and therefore doesn't need a new paragraph starting
            m_textAdded = false;

            m_templateLoaded = false;
            m_docLoaded = false;
            m_scrollPos = default;
        }

        /// <summary>
        /// Detaching here stops load events reaching a control whose window is gone; Dispose
        /// detaches again, which is harmless for a C# event.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);

            if (m_browser != null)
            {
                m_browser.LoadingStateChanged -= this.m_browser_LoadingStateChanged;
            }
        }

        /// <summary>
        /// Example: the blank page finishes loading, so m_templateLoaded is false and the template
        /// is loaded; when the template finishes, the first branch is skipped and
        /// InitialiseDocAsync runs once. Later loads do nothing until ReinitialiseBrowser clears
        /// both flags.
        /// </summary>
        private async void m_browser_LoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                if (!e.IsLoading && !m_templateLoaded)
                {
                    m_templateLoaded = true;
                    try
                    {
                        m_browser.Load(m_documentTemplate.ToString());
                    }
                    catch (ObjectDisposedException) { }
                }
                else if (!m_browser.IsLoading && !m_docLoaded)
                {
                    m_docLoaded = true;
                    await InitialiseDocAsync();
                }
            });
        }

        /// <summary>
        /// IsInitialised is set only at the very end. Until then Clear skips clearPage and
        /// GetTextAsync and Text return empty strings. common.initialise is also called again after
        /// any saved HTML is restored.
        /// </summary>
        private async Task InitialiseDocAsync()
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                var docEmpty = await CheckIfDocEmptyAsync();

                // Load default document if none exists in the file
                if (docEmpty)
                {
                    m_browser.Load("resources://DefaultDocument");
                }
                else
                {
                    await m_browser.TryEvaluateScriptAsync("common.initialise();");
                }

                // Wait to reload if we have new a document
                if (m_savedHtml != null)
                {
                    await ReloadPageAsync();
                }

                // Call initialise
                await m_browser.TryEvaluateScriptAsync("common.initialise();");

                // Fonts need to be set again
                await RefreshFontAsync();

                IsInitialised = true;
            });
        }

        /// <summary>
        /// The greedy single-line match spans from the first &lt;body&gt; to the last
        /// &lt;/body&gt;. Only an exactly empty "&lt;body&gt;&lt;/body&gt;" is skipped; HTML with
        /// no body match gives an empty group and is still applied. The scroll position is restored
        /// only when content is set.
        /// </summary>
        private async Task ReloadPageAsync()
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                var html = await m_savedHtml;

                // Don't set blank documents
                const string regex = "(<body>.*</body>)";
                var match = System.Text.RegularExpressions.Regex.Match(html, regex, RegexOptions.Singleline);
                if (match.Groups[1].Value != "<body></body>")
                {
                    await m_browser.TryEvaluateScriptAsync("common.setHtmlStringAsync(\"" + ChromiumWebBrowserControl.EscapeForJavascript(html) + "\");");

                    // Restore scroll position
                    await m_browser.TryEvaluateScriptAsync($"window.scroll({m_scrollPos.X}, {m_scrollPos.Y});");
                }
            });
        }

        /// <summary>
        /// In JavaScript an empty string == false is true, so an empty head answers true. A failed
        /// script also counts as empty, while a failure inside the safe wrapper yields false.
        /// </summary>
        private async Task<bool> CheckIfDocEmptyAsync()
        {
            var docEmpty = await RunSafeBrowserFuncAsync(false, async () => await GetResultOrDefaultAsync<bool>("document.head.innerHTML == false", true));
            return docEmpty;
        }

        /// <summary>
        /// components owns m_contextMenu. The current ContextMenuStrip, which may be a menu passed
        /// to ShowContextMenu, is disposed separately. The finally block runs base disposal even if
        /// unhooking or disposal throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Unhook from browser events
                if (m_browser != null)
                {
                    m_browser.LoadingStateChanged -= this.m_browser_LoadingStateChanged;
                }
                if (m_optionsDialogFonts != null)
                {
                    m_optionsDialogFonts.FontChanged -= this.EditFont;
                }

                this.components?.Dispose();
                this.ContextMenuStrip?.Dispose();
                (m_findHandler as IDisposable)?.Dispose();
            }
            finally
            {
                // Always call base dispose
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// A previously shown custom menu is disposed before it is replaced, but the default merged
        /// menu is kept. A given position is in browser coordinates and is converted to screen
        /// coordinates; without one, the cursor position is used.
        /// </summary>
        internal void ShowContextMenu(ContextMenuStrip menu, Point? position = null)
        {
            if ((this.ContextMenuStrip != null) && (this.ContextMenuStrip != this.DefaultContextMenu))
            {
                this.ContextMenuStrip.Dispose();
            }

            this.ContextMenuStrip = menu;

            this.SetOptionalItemVisibility();

            var pos = position.HasValue ? m_browser.PointToScreen(position.Value) : Cursor.Position;

            menu.Show(pos);
        }

        /// <summary>
        /// Does nothing when no connection test output manager is set.
        /// </summary>
        public virtual void ShowFullConnTestOutput(string filepath, int startingMode = 0, string nets = null)
        {
            m_connTestOutputManager?.Show(this.GetParentForm(), filepath, startingMode, nets);
        }

        /// <summary>
        /// An unknown id does nothing. The generator's pieces are concatenated, and the id, content
        /// and position are each escaped for a JavaScript string literal.
        /// </summary>
        internal async Task InsertSnippetAsync(string id, string relativePosition)
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                if (Snippets.TryGetSnippet(id, out SnippetEntry entry))
                {
                    var newtextlist = entry.Generator();

                    var result = string.Concat(newtextlist);

                    var escapedText = ChromiumWebBrowserControl.EscapeForJavascript(result);

                    // Pass the text to the test output javascript to be inserted
                    await m_browser.TryEvaluateScriptAsync("common.insertSnippet(\"" + ChromiumWebBrowserControl.EscapeForJavascript(id) + "\", \"" + escapedText + "\", \"" + ChromiumWebBrowserControl.EscapeForJavascript(relativePosition) + "\");");
                }
            });
        }

        /// <summary>
        /// Each coordinate falls back to the cached value when the script fails or its result isn't
        /// an int. The cache is updated with whatever was read.
        /// </summary>
        public async Task<Point> GetScrollPosAsync()
        {
            var scrollPos = await RunSafeBrowserFuncAsync(m_scrollPos, async () =>
            {
                var scrollLeft = await GetResultOrDefaultAsync("window.scrollX", m_scrollPos.X);
                var scrollTop = await GetResultOrDefaultAsync("window.scrollY", m_scrollPos.Y);

                m_scrollPos = new Point(scrollLeft, scrollTop);

                return m_scrollPos;
            });
            return scrollPos;
        }

        public void SetScrollPos(Point p)
        {
            m_scrollPos = p;
        }


        /// <summary>
        /// Example: LOG text "x\ny\nz" splits into "x" and "y\nz"; "x\n" is appended, then "y\n"
        /// and "z\n" as separate entries. Any other type appends "x\n" and then "y\nz" in one
        /// piece. Text that yields only one non-empty part, such as "x\n", falls through to a
        /// single append and leaves the flag unchanged.
        /// </summary>
        public async Task AppendTextAsync(OutputTextType type, OutputFormatSettings format, string text, string parentElementId = "")
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                if (m_forceNewLineRequired || type.Equals(OutputTextType.LOG) || type.Equals(OutputTextType.RESULTSUMMARYPREVIEW))
                {
                    var split = text.Split(new char[] { '\n' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (split.Length == 2)
                    {
                        // LOG, RESULTSUMMARYPREVIEW and newlines at the beginning is special - it appears that the output is being forced
                        // onto a new line regardless of whether a newline was present in the original string. We should do this in Javascript 
                        // but that is proven very difficult, so we do it here instead.
                        m_forceNewLineRequired = false;
                        await AppendTextCoreAsync(split[0] + "\n", type, parentElementId, format);

                        if(type.Equals(OutputTextType.LOG))
                        {
                            // We want to differentiate between the different test results in the log, so inserting newlines makes this easy for us
                            // The first one though has already been inserted on the previous line, so we discard that first empty one
                            var lines = split[1].Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (var line in lines)
                            {
                                await AppendTextCoreAsync(line + "\n", type, parentElementId, format);
                            }
                        }
                        else
                        {
                            await AppendTextCoreAsync(split[1], type, parentElementId, format);
                        }

                        return;
                    }
                }

                await AppendTextCoreAsync(text, type, parentElementId, format);
            });
        }

        /// <summary>
        /// Text is HTML-escaped and then escaped for JavaScript. The scroll check runs before
        /// insertion because the taller page would afterwards make it fail. Text ending in \r or \n
        /// starts a new paragraph after it, and every append ends with a truncation check.
        /// </summary>
        private async Task AppendTextCoreAsync(string text, OutputTextType type, string parentElementId, OutputFormatSettings format)
        {
            var htmlClass = type.GetOutputFormat();
            var style = format?.CreateHtmlStyle();

            var forceNewLine = text.EndsWith("\r") || text.EndsWith("\n");
            if (forceNewLine)
            {
                // We've already added a line - empty any pending newline flags
                m_forceNewLineRequired = false;
            }

            var escapedText = ChromiumWebBrowserControl.EscapeForJavascript(Html.EscapeText(text));
            var scroll = await GetShouldScrollAsync();

            // Test output has now been added - any new lines need to be on their own
            if (!m_textAdded)
            {
                m_textAdded = true;

                // Font meed to be set after first line of text has been added
                await RefreshFontAsync();
            }

            await this.CallJavascriptFuncAsync("common.appendTestOutput(\"" + escapedText + "\", \"" + htmlClass + "\", \"" + ChromiumWebBrowserControl.EscapeForJavascript(parentElementId) + "\", \"" + ChromiumWebBrowserControl.EscapeForJavascript(style) + "\");");

            if (forceNewLine)
            {
                // If the text ended with a new line, then we need to be on a new line for the next entry
                await m_browser.TryEvaluateScriptAsync("common.startNewParagraph();");
            }

            if (scroll)
            {
                // Scroll to bottom if it was anyway
                await ScrollToBottomAsync();
            }

            await CheckTruncateAsync();
        }

        /// <summary>
        /// The offset goes in as a bare number, and the text and last line are each sent twice:
        /// JavaScript-escaped only, and HTML-escaped as well.
        /// </summary>
        public async Task ReplaceTextAsync(int offset, string text, string lastLine, OutputFormatSettings format)
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                var scroll = await GetShouldScrollAsync();
                var style = format?.CreateHtmlStyle();

                var value = $"common.replaceTestOutput({offset}, \"{ChromiumWebBrowserControl.EscapeForJavascript(text)}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(lastLine)}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(Html.EscapeText(text, true, true))}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(Html.EscapeText(lastLine, true, true))}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(style)}\");";

                await m_browser.TryEvaluateScriptAsync(value);

                if (scroll)
                {
                    await ScrollToBottomAsync();
                }
            });
        }

        /// <summary>
        /// Like ReplaceTextAsync, this decides on scrolling before changing the page and sends the
        /// last line both raw and HTML-escaped.
        /// </summary>
        public async Task CutOffTestOutputAsync(int offset, string lastLine)
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                var scroll = await GetShouldScrollAsync();
                var value = $"common.cutOffTestOutput({offset}, \"{ChromiumWebBrowserControl.EscapeForJavascript(lastLine)}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(Html.EscapeText(lastLine, true, true))}\");";

                await m_browser.TryEvaluateScriptAsync(value);

                if (scroll)
                {
                    await ScrollToBottomAsync();
                }
            });
        }

        /// <summary>
        /// Returns an empty string if the script fails or returns something other than a string.
        /// </summary>
        public async Task<string> GetHtmlOutputAsync()
        {
            string htmlString = await RunSafeBrowserFuncAsync("", async () => await GetResultOrDefaultAsync("common.getHtmlString();", ""));
            return htmlString;
        }

        /// <summary>
        /// Awaitable counterpart of Clear: it stops any find, clears the page only once
        /// initialised, drops the pending newline, replaces the snippets and waits for the font
        /// refresh.
        /// </summary>
        public async Task ClearAsync()
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                if (Melmelia.InDesignMode)
                {
                    // Don't break the designer
                    return;
                }

                m_findHandler?.Stop();

                if (IsInitialised)
                {
                    await m_browser.TryEvaluateScriptAsync("common.clearPage();");
                }

                m_forceNewLineRequired = false;

                Snippets = new HtmlSnippets();

                // Clear doesn't update fonts - need to do it manually
                await RefreshFontAsync();
            });
        }

        /// <summary>
        /// Synchronous version used by the DocumentTemplate setter and InitialiseBrowser. It runs
        /// clearPage without waiting for a result and starts the font refresh without awaiting it.
        /// </summary>
        private void Clear()
        {
            RunSafeBrowserAction(() =>
            {
                if (Melmelia.InDesignMode)
                {
                    // Don't break the designer
                    return;
                }

                m_findHandler?.Stop();

                if (IsInitialised)
                {
                    m_browser.TryExecuteScript("common.clearPage();");
                }

                m_forceNewLineRequired = false;

                Snippets = new HtmlSnippets();

                // Clear doesn't update fonts - need to do it manually
                Task refreshFontTask = RefreshFontAsync();
            });
        }

        public void Beep()
        {
            Kernel.Beep(880, 200);
        }

        /// <summary>
        /// The element is already HTML, so it is only escaped for JavaScript; inline reaches the
        /// page as the string "True" or "False". Setting m_forceNewLineRequired afterwards makes
        /// the next text append split at its first newline.
        /// </summary>
        public async Task AppendHtmlAsync(string element, bool inline, string parentElementId = "")
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                var scroll = await GetShouldScrollAsync();

                var escapedText = ChromiumWebBrowserControl.EscapeForJavascript(element);
                await this.CallJavascriptFuncAsync($"common.appendHtml(\"{escapedText}\", \"{inline}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(parentElementId)}\");");

                if (scroll)
                {
                    await ScrollToBottomAsync();
                }

                await CheckTruncateAsync();

                // The outst test output has now been added - any new lines need to be on their own
                m_forceNewLineRequired = true;
            });
        }

        /// <summary>
        /// Unlike AppendHtmlAsync, this neither scrolls, checks truncation nor sets the newline
        /// flag.
        /// </summary>
        public async Task AppendHtmlToElementAsync(string element, string parentElementId)
        {
            var escapedElement = ChromiumWebBrowserControl.EscapeForJavascript(element);

            await RunSafeBrowserActionAsync(async () =>
            {
                await this.CallJavascriptFuncAsync($"common.appendHtmlToElement(\"{escapedElement}\", \"{ChromiumWebBrowserControl.EscapeForJavascript(parentElementId)}\");");
            });
        }

        /// <summary>
        /// Family, size and style are read on the calling thread before the script runs. Example:
        /// 10pt Courier New regular sends common.setFont("Courier New", "10", "regular"); bold
        /// italic becomes "bold, italic".
        /// </summary>
        internal async Task RefreshFontAsync()
        {
            if (!m_browser.IsBrowserInitialized)
            {
                return;
            }

            var family = this.Font.FontFamily.Name;
            var size = this.Font.SizeInPoints;
            var style = this.Font.Style.ToString().ToLower();
            await RunSafeBrowserActionAsync(async () =>
            {
                await m_browser.TryEvaluateScriptAsync($"common.setFont(\"{family}\", \"{size}\", \"{style}\");");
            });
        }

        /// <summary>
        /// Calls a global ScrollTo function on the page, not one on common.
        /// </summary>
        public async Task ScrollToElementAsync(string id)
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                await m_browser.TryEvaluateScriptAsync("ScrollTo(\"" + ChromiumWebBrowserControl.EscapeForJavascript(id) + "\")");
            });
        }

        /// <summary>
        /// findHandler must not be null; it is attached to both the browser and this control.
        /// </summary>
        public void AttachFind(IWebBrowserFindHandler findHandler)
        {
            findHandler.Attach(m_browser, this);
        }

        /// <summary>
        /// The font item and the separator before it appear only when a font options source exists
        /// and reports IsHandled. Export appears only when a handler is set.
        /// </summary>
        private void SetOptionalItemVisibility()
        {
            this.toolStripSeparator.Visible =
                this.m_fontOptions.Visible =
                (this.m_optionsDialogFonts != null && m_optionsDialogFonts.IsHandled);

            this.m_menuExportToFile.Visible = (this.MenuExportOutputHandler != null);
        }

        #region Browser Interface Functions

        //This function is to be called from javascript
        private void OnCircuitHyperlinkClicked(object sender, EventArgs e)
        {
            this.CircuitHyperlinkClicked?.Invoke(this, e);
        }

        //This function is to be called from javascript
        private void OnCircuitElementError(object sender, CircuitElementErrorEventArgs e)
        {
            this.CircuitElementError?.Invoke(this, e);
        }
        #endregion

        #region CEF Context menu handling
        private void m_menuSelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAll();
        }

        /// <summary>
        /// async void because it is a WinForms event handler.
        /// </summary>
        private async void m_menuClear_Click(object sender, EventArgs e)
        {
            await this.ClearAsync();
        }

        private void m_menuPrint_Click(object sender, EventArgs e)
        {
            this.ShowPrintDialog();
        }

        private void m_menuExportToFile_Click(object sender, EventArgs e)
        {
            this.MenuExportOutputHandler?.Invoke();
        }

        /// <summary>
        /// Subscribers are told first, then the options dialog is requested for the test output
        /// page.
        /// </summary>
        public void m_fontOptions_Clicked(object sender, EventArgs e)
        {
            this.OpenOptionsClicked?.Invoke(this, e);
            DisplayOptions();
        }

        protected virtual void DisplayOptions()
        {
            m_optionsDialogFonts?.RequestOptionsDialog(OptionsDialogPages.TestOutput, this.Parent);
        }

        #endregion CEF context menu handling

        /// <summary>
        /// Any FindClicked subscriber can set Cancel to stop the built-in find dialog from opening.
        /// </summary>
        private void m_menuFind_Click(object sender, EventArgs e)
        {
            var cancelEventArgs = new CancelEventArgs();
            this.FindClicked?.Invoke(this, cancelEventArgs);

            if (!cancelEventArgs.Cancel)
            {
                m_findHandler?.ShowDialog();
            }
        }

        /// <summary>
        /// The event arguments are ignored; the font is re-read from the options source.
        /// </summary>
        private void EditFont(object sender, FontChangedEventArgs e)
        {
            this.SetFont();
        }

        /// <summary>
        /// Example: innerHeight 600 plus scrollY 1400 minus offsetHeight 2000 gives 0, so scroll;
        /// with scrollY 1000 it gives -400, so don't. A failed script means don't.
        /// </summary>
        private async Task<bool> GetShouldScrollAsync()
        {
            if (!this.ScrollToBottom)
            {
                return false;
            }

            // This value is true if the scroll position is as low as it can go, which is 
            // summation of the scroll position (scopeX/scopeY), and the vertical height of the view it being looked at, and 
            // the total height of the body in total.
            // In theory this value should never be >= 0, but more than zero sometimes happens when the last insertion
            // takes the user right to the bottom - we overwrite the inner HTML of the whole body so the innerHeight
            // changes, but the scroll position doesn't - leaving the value > 0
            bool result = await GetResultOrDefaultAsync("window.innerHeight + window.scrollY - document.body.offsetHeight >= 0", false);

            return result;
        }

        /// <summary>
        /// The default is returned when the script fails or its result is not of type T, for
        /// example an int check against a non-int result.
        /// </summary>
        private async Task<T> GetResultOrDefaultAsync<T>(string script, T defaultResult = default)
        {
            var value = await m_browser.TryEvaluateScriptAsync(script);
            if (value.Success && value.Result is T result)
            {
                return result;
            }

            return defaultResult;
        }

        private async Task ScrollToBottomAsync()
        {
            await m_browser.TryEvaluateScriptAsync("window.scrollTo(0, document.body.scrollHeight)");
        }

        /// <summary>
        /// Virtual so subclasses can change or skip truncation after appends.
        /// </summary>
        protected virtual async Task CheckTruncateAsync()
        {
            await RunSafeBrowserActionAsync(async () =>
            {
                await m_browser.TryEvaluateScriptAsync("common.checkTruncate();");
            });
        }

        /// <summary>
        /// Example: passing "a();" and "b();" runs (function () { a(); b(); })(); so the statements
        /// share one function scope.
        /// </summary>
        private async Task CallJavascriptFuncAsync(params string[] lines)
        {
            await m_browser.TryEvaluateScriptAsync($"(function () {{ {string.Join(" ", lines)} }})();");
        }

        /// <summary>
        /// Builds the local context menu. MergeAction and MergeIndex place its items when it is
        /// merged into the base control's menu in the constructor, and Export starts disabled until
        /// MenuExportOutputHandler is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_contextMenu = new ContextMenuStrip(this.components);
            this.m_menuSelectAll = new ToolStripMenuItem();
            this.m_menuFind = new ToolStripMenuItem();
            this.m_menuClear = new ToolStripMenuItem();
            this.toolStripSeparator = new ToolStripSeparator();
            this.m_fontOptions = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.m_menuPrint = new ToolStripMenuItem();
            this.m_menuExportToFile = new ToolStripMenuItem();
            this.m_contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Items.AddRange(new ToolStripItem[] {
            this.m_menuSelectAll,
            this.m_menuFind,
            this.m_menuClear,
            this.toolStripSeparator,
            this.m_fontOptions,
            this.toolStripSeparator2,
            this.m_menuPrint,
            this.m_menuExportToFile});
            this.m_contextMenu.Name = "contextMenuStrip1";
            this.m_contextMenu.Size = new Size(165, 142);
            // 
            // m_menuSelectAll
            // 
            this.m_menuSelectAll.MergeAction = MergeAction.Insert;
            this.m_menuSelectAll.MergeIndex = 0;
            this.m_menuSelectAll.Name = "m_menuSelectAll";
            this.m_menuSelectAll.ShortcutKeys = Keys.Control | Keys.A;
            this.m_menuSelectAll.Size = new Size(164, 22);
            this.m_menuSelectAll.Text = "Select All";
            this.m_menuSelectAll.Click += new EventHandler(this.m_menuSelectAll_Click);
            // 
            // m_menuFind
            // 
            this.m_menuFind.MergeAction = MergeAction.Insert;
            this.m_menuFind.MergeIndex = 5;
            this.m_menuFind.Name = "m_menuFind";
            this.m_menuFind.ShortcutKeys = Keys.Control | Keys.F;
            this.m_menuFind.Size = new Size(164, 22);
            this.m_menuFind.Text = "Find";
            this.m_menuFind.Click += new EventHandler(this.m_menuFind_Click);
            // 
            // m_menuClear
            // 
            this.m_menuClear.MergeAction = MergeAction.Insert;
            this.m_menuClear.MergeIndex = 6;
            this.m_menuClear.Name = "m_menuClear";
            this.m_menuClear.Size = new Size(164, 22);
            this.m_menuClear.Text = "Clear";
            this.m_menuClear.Click += new EventHandler(this.m_menuClear_Click);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.MergeIndex = 7;
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new Size(161, 6);
            // 
            // m_fontOptions
            // 
            this.m_fontOptions.Enabled = true;
            this.toolStripSeparator.MergeIndex = 8;
            this.m_fontOptions.Name = "m_fontOptions";
            this.m_fontOptions.Size = new Size(164, 22);
            this.m_fontOptions.Text = "Font Options...";
            this.m_fontOptions.Click += new EventHandler(this.m_fontOptions_Clicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeIndex = 9;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(161, 6);
            // 
            // m_menuPrint
            // 
            this.m_menuPrint.MergeIndex = 10;
            this.m_menuPrint.Name = "m_menuPrint";
            this.m_menuPrint.ShortcutKeys = Keys.Control | Keys.P;
            this.m_menuPrint.Size = new Size(164, 22);
            this.m_menuPrint.Text = "Print";
            this.m_menuPrint.Click += new EventHandler(this.m_menuPrint_Click);
            // 
            // m_menuExportToFile
            // 
            this.m_menuExportToFile.Enabled = false;
            this.m_menuExportToFile.MergeIndex = 11;
            this.m_menuExportToFile.Name = "m_menuExportToFile";
            this.m_menuExportToFile.Size = new Size(164, 22);
            this.m_menuExportToFile.Text = "Export to File";
            this.m_menuExportToFile.Click += new EventHandler(this.m_menuExportToFile_Click);
            // 
            // TestOutputBox
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "TestOutputBox";
            this.Size = new Size(606, 592);
            this.m_contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
