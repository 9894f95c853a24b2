/*
 * Wraps a PDFTron viewer control in a WinForms user control that merges several schematic PDFs
 * into one in-memory document and offers navigation, zoom, rotation, text search and search-result
 * highlighting. Loading resets all state, hides each source document's non-link annotations while
 * recording its internal link annotations, appends its pages to the merged document, then hands
 * the merged document to the control and starts word extraction. Search hits are shown as drawn
 * annotations added to pages and tracked in a list so they can be removed later, and the view is
 * scrolled and zoomed to them. Zoom changes made through the class are reported by a disposable
 * watcher that compares the zoom before and after. The cursor tool decides whether the recorded
 * internal link annotations are visible.
 */
using pdftron.SDF;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.SchematicViewer.BusinessLayer;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    /// <summary>
    /// Forwards most members to the single PdfViewCtrlPlus child and adds its own state for the
    /// merged document, highlight annotations, link visibility and text search.
    /// </summary>
    internal class PdfViewer : UserControl, IPdfSearcher, IPdfViewer
    {
        /// <summary>
        /// Raised by ZoomWatcher when a wrapped operation ends with a different zoom, and on a
        /// Ctrl+wheel over the inner control.
        /// </summary>
        public event EventHandler ZoomChanged;
        /// <summary>
        /// Raised from Page_Changed, which the constructor registers as the inner control's
        /// current-page handler.
        /// </summary>
        public event EventHandler PageNumberChanged;
        /// <summary>
        /// Raised at the end of every SelectNextMatch call, whether or not a match was found.
        /// </summary>
        public event EventHandler TextSearchResultChanged;
        /// <summary>
        /// These hide the inherited Control events, so subscribers get input from the inner viewer
        /// re-raised with this control as sender, not input on this control itself.
        /// </summary>
        public new event KeyEventHandler KeyDown;
        public new event MouseEventHandler MouseMove;
        public new event MouseEventHandler MouseUp;

        /// <summary>
        /// Zoom factor to apply if multiple results are displayed.
        /// </summary>
        private const float m_zoomOutFactor = 0.6f;
        /// <summary>
        /// Upper bound for the zoom clamp at the end of EnsureVisible.
        /// </summary>
        private const double m_maxZoomForComponentHighlight = 4.0;
        /// <summary>
        /// Lower bound for the same clamp; any highlight shown by EnsureVisible leaves the zoom
        /// between 0.85 and 4.0.
        /// </summary>
        private const double m_minZoomForComponentHighlight = 0.85;

        /// <summary>
        /// Annotations added for the current highlight, each with the page it was added to.
        /// ClearSearchResultHighlights removes each from that page.
        /// </summary>
        private readonly List<(pdftron.PDF.Annot Annot, int Page)> m_currentAnnotations = new List<(pdftron.PDF.Annot Annot, int Page)>();
        /// <summary>
        /// Exposed through SearchStatusWatcher; SelectNextMatch reads which search type is
        /// displayed to decide whether the cached text search can be reused.
        /// </summary>
        SchematicSearchStatusWatcher m_searchWatcher;

        /// <summary>
        /// Kept separately because SetDocumentInViewer applies it again once a document is set.
        /// </summary>
        private PageDisplay m_pageDisplay;

        /// <summary>
        /// The merged document that every loaded PDF is appended to; ResetViewer replaces it with a
        /// new empty one on each load.
        /// </summary>
        private pdftron.PDF.PDFDoc m_document;
        /// <summary>
        /// Created and started in SetDocumentInViewer; Words waits on it, and CloseDocuments
        /// disposes it and sets it to null.
        /// </summary>
        private Extractor m_extractor;
        /// <summary>
        /// Recreated on each reset; it receives every source document and signals when it has
        /// finished with each one.
        /// </summary>
        private BookmarkParser m_bookmarkParser;

        /// <summary>
        /// Dictionary of page numbers to a list of indexes into the list returned from pdftron.PDF.Page.GetAnnots()
        /// indicating page links that should only been active when the PdfTool is set to Hand.
        /// </summary>
        private readonly Dictionary<int, List<int>> m_pageLinkIndexes = new Dictionary<int, List<int>>();

        /// <summary>
        /// Starts true because links are visible as loaded; EnableDisablePageLinks returns early
        /// when asked for the state it already has.
        /// </summary>
        private bool m_pageLinksEnabled = true;

        /// <summary>
        /// Cached between SelectNextMatch calls so next and previous continue from the last match;
        /// it is discarded when the parameters change.
        /// </summary>
        private PdfTextSearch m_textSearch;

        /// <summary>
        /// Installed with this control's handle in the constructor and uninstalled in Dispose.
        /// </summary>
        private readonly PdfViewCtrlPlusRouter m_pdfViewCtrlPlusRouter = new PdfViewCtrlPlusRouter();
        /// <summary>
        /// One entry per merged page, stored in page order, so page N reads index N - 1.
        /// </summary>
        private readonly List<pdftron.PDF.Page.Rotate> m_defaultPageRotations = new List<pdftron.PDF.Page.Rotate>();

        private System.ComponentModel.IContainer components;
        private PdfViewCtrlPlus m_pdfViewer;

        /// <summary>
        /// Handlers and default colours are set here; there is no document until LoadDocuments is
        /// called.
        /// </summary>
        public PdfViewer()
        {
            InitializeComponent();

            // Page changes in the inner control are reported through Page_Changed as
            // PageNumberChanged.
            m_pdfViewer.SetCurrentPageHandler(Page_Changed, null);
            m_pdfViewer.MouseWheel += m_pdfViewer_MouseWheel;

            // Setting Hand calls EnablePageLinks, which returns at once because links already
            // count as enabled, so the still-null document is never touched.
            CursorTool = PdfTool.Hand;
            TextHighlightColour = MelmeliaColours.SchematicTextCyan;
            NetlistHighlightColour = MelmeliaColours.Yellow;
            PinHighlightColour = MelmeliaColours.TestPassedGreen;

            m_searchWatcher = new SchematicSearchStatusWatcher();
            // Both counters start at zero and are updated by SelectNextMatch.
            NumSearchResults = 0;
            SearchProgress = 0;

            // Reading Handle makes WinForms create the window handle now if it does not exist yet.
            m_pdfViewCtrlPlusRouter.Install(Handle);
        }

        /// <summary>
        /// Does nothing once the inner control is disposed.
        /// </summary>
        public void SetFocus()
        {
            if (m_pdfViewer != null && !m_pdfViewer.IsDisposed)
            {
                m_pdfViewer.SetFocus();
            }
        }

        #region IPdfViewer implementation

        /// <summary>
        /// Maps the current page of the merged document back to the source PDF that supplied it.
        /// </summary>
        public Pdf CurrentPdf => MergedPdfInfo.GetPdfAtPage(PageNumber);

        public int PageNumber
        {
            get { return m_pdfViewer.GetCurrentPage(); }
            set { m_pdfViewer.SetCurrentPage(value); }
        }

        public int PageCount => m_pdfViewer.GetPageCount();

        public int NumSearchResults { get; set; }

        public int SearchProgress { get; set; }

        /// <summary>
        /// The setter is wrapped in ZoomWatching, so ZoomChanged fires only when the value actually
        /// changes the zoom.
        /// </summary>
        public double ZoomLevel
        {
            get { return m_pdfViewer.GetZoom(); }
            set
            {
                using (ZoomWatching())
                {
                    m_pdfViewer.SetZoom(value);
                }
            }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return m_pdfViewer.ContextMenuStrip; }
            set { m_pdfViewer.ContextMenuStrip = value; }
        }

        /// <summary>
        /// The getter maps both zoom modes to ZoomIn and every mode other than pan and zoom to
        /// SelectText, so reading back may not return the exact mode that was set.
        /// </summary>
        public PdfTool CursorTool
        {
            get
            {
                switch (m_pdfViewer.GetToolMode())
                {
                    case pdftron.PDF.PDFViewCtrl.ToolMode.e_pan:
                        return PdfTool.Hand;
                    case pdftron.PDF.PDFViewCtrl.ToolMode.e_zoom_in:
                    case pdftron.PDF.PDFViewCtrl.ToolMode.e_zoom_out:
                        return PdfTool.ZoomIn;
                    default:
                        return PdfTool.SelectText;
                }
            }
            // Link annotations are only shown in Hand mode; the other tools hide them so clicks
            // select text or zoom instead of following a link.
            set
            {
                switch (value)
                {
                    case PdfTool.Hand:
                        m_pdfViewer.SetToolMode(pdftron.PDF.PDFViewCtrl.ToolMode.e_pan);
                        EnablePageLinks();
                        break;
                    case PdfTool.ZoomIn:
                        m_pdfViewer.SetToolMode(pdftron.PDF.PDFViewCtrl.ToolMode.e_zoom_in);
                        DisablePageLinks();
                        break;
                    default:
                        m_pdfViewer.SetToolMode(pdftron.PDF.PDFViewCtrl.ToolMode.e_text_struct_select);
                        DisablePageLinks();
                        break;
                }
            }
        }

        public string SelectedText => m_pdfViewer.GetSelection().GetAsUnicode();

        /// <summary>
        /// The setter stores the value even when it matches none of the cases, in which case the
        /// control's presentation mode is left unchanged.
        /// </summary>
        public PageDisplay PageDisplay
        {
            get {
                return m_pageDisplay;
            }
            set
            {
                switch (value)
                {
                    case PageDisplay.Single:
                        m_pdfViewer.SetPagePresentationMode(pdftron.PDF.PDFViewCtrl.PagePresentationMode.e_single_page);
                        break;
                    case PageDisplay.SingleContinuous:
                        m_pdfViewer.SetPagePresentationMode(pdftron.PDF.PDFViewCtrl.PagePresentationMode.e_single_continuous);
                        break;
                    case PageDisplay.Facing:
                        m_pdfViewer.SetPagePresentationMode(pdftron.PDF.PDFViewCtrl.PagePresentationMode.e_facing);
                        break;
                    case PageDisplay.FacingContinuous:
                        m_pdfViewer.SetPagePresentationMode(pdftron.PDF.PDFViewCtrl.PagePresentationMode.e_facing_continuous);
                        break;
                }

                m_pageDisplay = value;
            }
        }

        public MergedPdfInfo MergedPdfInfo { get; private set; }

        public Color TextHighlightColour
        {
            get; set;
        }

        public Color NetlistHighlightColour
        {
            get; set;
        }

        public Color PinHighlightColour
        {
            get; set;
        }

        /// <summary>
        /// With null or empty input it returns before the reset, so the current document stays
        /// loaded; otherwise all earlier documents, highlights, rotations and links are discarded
        /// first.
        /// </summary>
        public void LoadDocuments(IEnumerable<MelmeliaFile> files)
        {
            try
            {
                if (files == null
                    || !files.Any())
                {
                    // Nothing to load
                    return;
                }

                // Resetting the viewer will clear the document and the MergedPdfInfo
                ResetViewer();

                foreach (MelmeliaFile file in files)
                {
                    // Relies on MelmeliaFile converting to string.
                    string path = file;
                    // MergedPdfInfo is new after the reset, so this only skips a path that appears
                    // more than once in the same call; the second copy is ignored.
                    if (IsDocumentAlreadyLoaded(path))
                    {
                        continue;
                    }

                    var document = new pdftron.PDF.PDFDoc(path);
                    AddDocument(document, path);
                }

                // Called once after all files are appended, so the viewer, extractor and default
                // rotations cover the whole merged document.
                SetDocumentInViewer();
            }
            catch (pdftron.Common.PDFNetException e)
            {
                // Only PDFTron errors are wrapped; other exceptions pass through unchanged.
                throw new SchematicViewerException($"Unable to load PDFs: {e.Message}", e);
            }
        }

        /// <summary>
        /// Same flow as the file overload, but each document is read from its stream, and the path
        /// is only used as the key for duplicate checks and page-to-PDF mapping.
        /// </summary>
        public void LoadDocuments(IEnumerable<(MelmeliaFile Path, Stream Contents)> pdfs)
        {
            try
            {
                if (pdfs == null
                    || !pdfs.Any())
                {
                    // Nothing to load
                    return;
                }

                // Resetting the viewer will clear the document and the MergedPdfInfo
                ResetViewer();

                foreach ((MelmeliaFile Path, Stream Contents) pdf in pdfs)
                {
                    string path = pdf.Path;
                    Stream pdfStream = pdf.Contents;
                    if (IsDocumentAlreadyLoaded(path))
                    {
                        continue;
                    }

                    var document = new pdftron.PDF.PDFDoc(pdfStream);
                    AddDocument(document, path);
                }

                SetDocumentInViewer();
            }
            catch (pdftron.Common.PDFNetException e)
            {
                throw new SchematicViewerException($"Unable to load PDFs: {e.Message}", e);
            }
        }

        /// <summary>
        /// Only correct after ResetViewer has created MergedPdfInfo.
        /// </summary>
        private bool IsDocumentAlreadyLoaded(string path)
        {
            return MergedPdfInfo.GetPdfInfo(path) != null;
        }

        /// <summary>
        /// The container starts with two holds, one for this using block and one for the bookmark
        /// parser, so the source document stays open until the parser reports it is finished, even
        /// after this method returns.
        /// </summary>
        private void AddDocument(pdftron.PDF.PDFDoc doc, string path)
        {
            using (var container = new PDFDocContainer(doc, m_bookmarkParser))
            {
                m_bookmarkParser.Add(container);

                // Must run before InsertPages so the hidden flags are copied into the merged
                // pages, and while the merged page count still equals the offset of the new pages.
                HideAnnotations(container);

                int numberOfPages = doc.GetPageCount();

                // Appends every page of the source document after the current last page of the
                // merged document.
                m_document.InsertPages(
                    m_document.GetPageCount() + 1,
                    container,
                    start_page: 1,
                    end_page: numberOfPages,
                    pdftron.PDF.PDFDoc.InsertFlag.e_none);

                // Records the page count per path so later calls can map merged page numbers back
                // to the source PDF.
                MergedPdfInfo.AddDocument(path, numberOfPages);
            }
        }

        /// <summary>
        /// Visits each valid, visible annotation on each page: internal link annotations are left
        /// visible and recorded, and every other one is hidden.
        /// </summary>
        private void HideAnnotations(pdftron.PDF.PDFDoc doc)
        {
            int pageCount = doc.GetPageCount();

            // Groups annotation positions by merged page number, creating the list on first use.
            void AddPageLink(int pageNum, int annotIndex)
            {
                if (m_pageLinkIndexes.TryGetValue(pageNum, out List<int> existingList))
                {
                    existingList.Add(annotIndex);
                }
                else
                {
                    m_pageLinkIndexes[pageNum] = new List<int>() { annotIndex };
                }
            }

            for (int pageNum = 1; pageNum <= pageCount; ++pageNum)
            {
                pdftron.PDF.Page page = doc.GetPage(pageNum);

                int numAnnots = page.GetNumAnnots();
                for (int i = 0; i < numAnnots; ++i)
                {
                    var annot = page.GetAnnot(i);

                    if (annot.IsValid() && !annot.GetFlag(pdftron.PDF.Annot.Flag.e_hidden))
                    {
                        if (IsPageLink(annot))
                        {
                            // Converts the source page to its merged page number: with 3 pages
                            // already merged, source page 2 becomes merged page 5. The position i
                            // is reused later to find the same annotation on the merged page.
                            AddPageLink(m_document.GetPageCount() + pageNum, i);
                        }
                        else
                        {
                            // Hide all the non-page-link annotations on pages
                            annot.SetFlag(pdftron.PDF.Annot.Flag.e_hidden, true);
                        }
                    }
                }
            }

            return;

            // Copied from: https://www.pdftron.com/documentation/cs/guides/annotations/link
            static bool IsPageLink(pdftron.PDF.Annot annot)
            {
                // Check the type
                if (annot.GetType() == pdftron.PDF.Annot.Type.e_Link)
                {
                    // Only link annotations reach this line, so wrapping the annotation as a Link
                    // is valid here.
                    pdftron.PDF.Action linkAction = new pdftron.PDF.Annots.Link(annot).GetAction();

                    // If there is a link action, check for whether this is an 
                    // internal link, where the type is e_GoTo and the destination exists
                    if (linkAction.IsValid() && linkAction.GetType() == pdftron.PDF.Action.Type.e_GoTo)
                    {
                        return linkAction.GetDest().IsValid();
                    }
                }

                return false;
            }
        }

        private void EnablePageLinks()
        {
            EnableDisablePageLinks(enable: true);
        }

        private void DisablePageLinks()
        {
            EnableDisablePageLinks(enable: false);
        }

        /// <summary>
        /// Toggles the hidden flag on each recorded link annotation, skipping any position that no
        /// longer holds a valid annotation.
        /// </summary>
        private void EnableDisablePageLinks(bool enable)
        {
            if (enable == m_pageLinksEnabled)
            {
                return;
            }

            foreach (int pageNum in m_pageLinkIndexes.Keys)
            {
                // Page numbers here are merged page numbers, as recorded by HideAnnotations.
                var page = m_document.GetPage(pageNum);

                foreach (int annotIndex in m_pageLinkIndexes[pageNum])
                {
                    var annot = page.GetAnnot(annotIndex);
                    if (annot.IsValid())
                    {
                        annot.SetFlag(pdftron.PDF.Annot.Flag.e_hidden, !enable);
                    }
                }
            }

            m_pageLinksEnabled = enable;
        }

        /// <summary>
        /// The document is fetched before CloseDoc so it can still be disposed once the control has
        /// let go of it.
        /// </summary>
        public void CloseDocuments()
        {
            pdftron.PDF.PDFDoc old = m_pdfViewer.GetDoc();
            m_pdfViewer.CloseDoc();
            old?.Dispose();

            m_extractor?.Dispose();
            m_extractor = null;
        }

        /// <summary>
        /// Blocks until extraction finishes; with no extractor, or when extraction fails with an
        /// AggregateException, it returns an empty collection after logging.
        /// </summary>
        public WordCollection Words
        {
            get
            {
                if (m_extractor != null)
                {
                    try
                    {
                        m_extractor.WaitForCompletion();
                        return m_extractor.Words;
                    }
                    catch (AggregateException exc)
                    {
                        OutputSource.Log.WriteLine("Error extracting PDF text:");
                        OutputSource.Log.WriteLine(exc.Dump());
                    }
                }

                return new WordCollection();
            }
        }

        /// <summary>
        /// Returns null before the first load; a failed parse is logged and replaced by an empty
        /// result.
        /// </summary>
        public BookmarkParseResult BookmarkParseResult
        {
            get
            {
                if (m_bookmarkParser == null)
                {
                    return null;
                }
                
                try
                {
                    return m_bookmarkParser.Result;
                }
                catch (AggregateException exc)
                {
                    OutputSource.Log.WriteLine("Error extracting PDF bookmarks:");
                    OutputSource.Log.WriteLine(exc.Dump());

                    return new BookmarkParseResult();
                }
            }
        }

        /// <summary>
        /// Rotates every page of the merged document by a quarter turn.
        /// </summary>
        public void RotateClockwise()
        {
            for (int page = 1; page <= PageCount; ++page)
            {
                RotatePage(page, steps: 1);
            }
        }

        public void RotateAntiClockwise()
        {
            for (int page = 1; page <= PageCount; ++page)
            {
                RotatePage(page, steps: -1);
            }
        }

        /// <summary>
        /// Rotates only the current page.
        /// </summary>
        public void RotatePageClockwise()
        {
            RotatePage(steps: 1);
        }

        public void RotatePageAntiClockwise()
        {
            RotatePage(steps: -1);
        }

        public void GoToNextPage()
        {
            m_pdfViewer.GotoNextPage();
        }

        public void GoToPreviousPage()
        {
            m_pdfViewer.GotoPreviousPage();
        }

        public void GoToFirstPage()
        {
            m_pdfViewer.GotoFirstPage();
        }

        public void GoToLastPage()
        {
            m_pdfViewer.GotoLastPage();
        }

        public void GoToPage(int page)
        {
            m_pdfViewer.SetCurrentPage(page);
        }

        /// <summary>
        /// Narrows the page rectangle to a 0.1-wide strip starting at the page x of the screen's
        /// left edge, so ShowRect sizes the view by the page height and keeps the horizontal
        /// position.
        /// </summary>
        public void ZoomFitHeight()
        {
            using (ZoomWatching())
            {
                var currentDimensions = GetCurrentPageDimensions();
                // get rectangle corners from page pt 0,0
                double x = 0.0;
                double y = 0.0;
                m_pdfViewer.ConvScreenPtToPagePt(ref x, ref y, PageNumber);
                currentDimensions.x1 = x;
                currentDimensions.x2 = currentDimensions.x1 + 0.1; // to fix underlying bug in PDFTron
                m_pdfViewer.ShowRect(PageNumber, currentDimensions);
                m_pdfViewer.UpdatePageLayout();
            }
        }

        /// <summary>
        /// Mirror of ZoomFitHeight: the rectangle is narrowed to a strip at the page y of the
        /// screen origin, so the page width drives the zoom.
        /// </summary>
        public void ZoomFitWidth()
        {
            using (ZoomWatching())
            {
                var currentDimensions = GetCurrentPageDimensions();
                // get rectangle corners from page pt 0,0
                double x = 0.0;
                double y = 0.0;
                m_pdfViewer.ConvScreenPtToPagePt(ref x, ref y, PageNumber);
                currentDimensions.y1 = y;
                currentDimensions.y2 = currentDimensions.y1 + 0.1; // to fix underlying bug in PDFTron
                m_pdfViewer.ShowRect(PageNumber, currentDimensions);
                m_pdfViewer.UpdatePageLayout();
            }
        }

        /// <summary>
        /// Shows the whole current page rectangle, from (0,0) to its width and height.
        /// </summary>
        public void ZoomFitPage()
        {
            using (ZoomWatching())
            {
                pdftron.PDF.Rect currentDimensions = GetCurrentPageDimensions();
                m_pdfViewer.ShowRect(PageNumber, currentDimensions);
                m_pdfViewer.UpdatePageLayout();
            }
        }

        public void Print()
        {
            m_pdfViewer.Print();
        }

        /// <summary>
        /// The document is locked while annotations are removed and added, then unlocked before the
        /// view is moved and redrawn.
        /// </summary>
        public void SelectNetlistSearchResult(SearchResult result, bool clearHighlights)
        {
            m_document.Lock();

            if (clearHighlights)
            {
                ClearHighlightedText();
                ClearSearchResultHighlights();
            }

            // Each annotation is stored with its page so ClearSearchResultHighlights can remove it
            // from the right page.
            m_currentAnnotations.Add((CreateAndInsertSearchResultAnnotation(result), result.Page));
            if(result.OwningDeviceResult != null)
            {
                // A result with an owning device gets a second marker, which makes EnsureVisible
                // take the multi-result path and zoom out to frame both.
                m_currentAnnotations.Add((CreateAndInsertSearchResultAnnotation(result.OwningDeviceResult), result.OwningDeviceResult.Page));
            }

            m_document.Unlock();

            EnsureVisible(result.Page);
            UpdateViewer();
        }

        /// <summary>
        /// Always replaces earlier highlights and the text selection, so only one text match is
        /// marked at a time.
        /// </summary>
        public void SelectTextSearchResult(SearchResult result)
        {
            m_document.Lock();

            ClearHighlightedText();
            ClearSearchResultHighlights();

            m_currentAnnotations.Add((CreateAndInsertTextSearchResultAnnotation(result), result.Page));
            
            m_document.Unlock();

            EnsureVisible(result.Page);
            UpdateViewer();
        }

        /// <summary>
        /// Every annotation is removed from the page it was created on.
        /// Removal errors that match the two known messages are swallowed, so clearing twice is
        /// harmless.
        /// </summary>
        public void ClearSearchResultHighlights()
        {
            // Pages that no longer exist are skipped, and the list is emptied either way.
            foreach (var (annot, pageNum) in m_currentAnnotations)
            {
                pdftron.PDF.Page page = m_document.GetPage(pageNum);
                if(page != null)
                {
                    try
                    {
                        page.AnnotRemove(annot);
                        // Redraws only the area of the removed annotation rather than the whole
                        // view.
                        UpdateAnnotation(annot, pageNum);
                    }
                    catch (pdftron.Common.PDFNetException exc) when (exc.Message.Contains("Attempted to read or write protected memory"))
                    {
                        // Ignore; can occur if the annotation has already been removed
                    }
                    catch (pdftron.Common.PDFNetException exc) when (exc.Message.Contains("FindObj() can't be invoked on Obj of this type"))
                    {
                        // Ignore
                    }
                }
            }

            m_currentAnnotations.Clear();
        }

        public void ClearHighlightedText()
        {
            m_pdfViewer.ClearSelection();
            UpdateViewer();
        }

        public SchematicSearchStatusWatcher SearchStatusWatcher
        {
            get { return m_searchWatcher; }
            set { m_searchWatcher = value; }
        }

        /// <summary>
        /// Both counters are reset as soon as this is called, but the returned sequence is lazy:
        /// nothing is searched until it is enumerated.
        /// </summary>
        public IEnumerable<SearchResult> FindAllMatches(int page, SearchParameters searchParameters)
        {
            NumSearchResults = 0;
            SearchProgress = 0;
            return Search(searchParameters.Keyword, searchParameters.CaseSensitive, searchParameters.WholeWord, page, false);
        }

        public IEnumerable<SearchResult> FindAllRegexMatches(string regex, bool caseSensitive, bool wholeWord, int page)
        {
            NumSearchResults = 0;
            SearchProgress = 0;
            return Search(regex, caseSensitive, wholeWord, page, true);
        }

        /// <summary>
        /// An empty or null keyword only raises TextSearchResultChanged and returns false, leaving
        /// the current highlights in place.
        /// </summary>
        public bool SelectNextMatch(SearchParameters searchParameters, bool searchUp)
        {
            if(!string.IsNullOrEmpty(searchParameters.Keyword))
            {
                ClearSearchResultHighlights();

                if(m_textSearch != null)
                {
                    // Do not recreate a new m_textSearch if all of its parameters are the same
                    // and the last search was also a text search.
                    bool parameters_same = searchParameters.Equals(m_textSearch.Parameters);
                    // The cached search is rebuilt when the parameters differ or when another
                    // search type is on display; otherwise next and previous continue from the
                    // previous match.
                    if (!parameters_same
                        || m_searchWatcher.CurrentlyDisplayedSearch != SchematicSearchStatusWatcher.SchematicSearchType.Text)
                    {
                        // Got to recreate the search
                        m_searchWatcher.CurrentlyDisplayedSearch = SchematicSearchStatusWatcher.SchematicSearchType.Text;

                        m_textSearch.Dispose();
                        m_textSearch = null;
                    }
                }

                if(m_textSearch == null)
                {
                    m_textSearch = new PdfTextSearch(m_document, searchParameters);
                }

                // A change in the total, as after a new search, restarts the progress counter.
                if (NumSearchResults != m_textSearch.NumSearchResults)
                {
                    NumSearchResults = m_textSearch.NumSearchResults;
                    SearchProgress = 0;
                }

                SearchResult currentSearchResult = null;

                if (NumSearchResults != 0)
                {
                    if (searchUp)
                    {
                        currentSearchResult = m_textSearch.FindPrevious();
                        // Keeps progress in 1..N, wrapping from the first result to the last. With
                        // 5 results and progress 1, (0 % 6) is 0, which becomes 5; from 0 at the
                        // start, -1 also becomes 5.
                        SearchProgress = (SearchProgress - 1) % (NumSearchResults + 1);
                        SearchProgress = SearchProgress <= 0 ? NumSearchResults : SearchProgress;
                    }
                    else
                    {
                        currentSearchResult = m_textSearch.FindNext();
                        // Wraps from the last result to the first: with 5 results and progress 5,
                        // 6 % 6 is 0, which becomes 1; from 0 at the start it becomes 1.
                        SearchProgress = Math.Abs(SearchProgress + 1) % (NumSearchResults + 1);
                        SearchProgress = SearchProgress == 0 ? 1 : SearchProgress;
                    }
                }

                if (currentSearchResult != null)
                {
                    SelectTextSearchResult(currentSearchResult);
                }

                UpdateViewer();
                m_pdfViewer.Refresh(); //this is for selecting text
                TextSearchResult_Changed();
                // True only when a match was found and highlighted.
                return currentSearchResult != null;
            }
            else
            {
                TextSearchResult_Changed();
                return false;
            }
        }

        public void SelectAllText()
        {
            m_pdfViewer.SelectAll();
        }

        /// <summary>
        /// Converts screen coordinates to page coordinates in place, passing -1 for the page
        /// argument.
        /// </summary>
        public void ConvertToPdfPoint(ref double x, ref double y)
        {
            m_pdfViewer.ConvScreenPtToPagePt(ref x, ref y, -1);
        }

        /// <summary>
        /// Restores each page whose rotation differs from the one recorded at load; it assumes
        /// PageCount still matches the number of recorded rotations.
        /// </summary>
        public void ResetPageRotations()
        {
            for (int page = 1; page <= PageCount; ++page)
            {
                if (m_document.GetPage(page).GetRotation() != m_defaultPageRotations[page - 1])
                {
                    SetPageRotation(page, m_defaultPageRotations[page - 1]);
                }
            }
        }

        public void SetPageRotation(int page, SchematicPage.Rotation rotation)
        {
            SetPageRotation(page, rotation.Convert());
        }

        /// <summary>
        /// Changes the page in the document held by the control and redoes the layout so the new
        /// rotation is drawn.
        /// </summary>
        private void SetPageRotation(int page, pdftron.PDF.Page.Rotate rotation)
        {
            m_pdfViewer.GetDoc().GetPage(page).SetRotation(rotation);
            m_pdfViewer.UpdatePageLayout();
        }

        public SchematicPage.Rotation GetPageRotation()
        {
            return GetPageRotation(PageNumber);
        }

        public SchematicPage.Rotation GetPageRotation(int page)
        {
            var pdfRotation = m_pdfViewer.GetDoc().GetPage(page).GetRotation();
            return pdfRotation.Convert();
        }

        /// <summary>
        /// Returns the page's width and height as PDFTron reports them for that page.
        /// </summary>
        public (double width, double height) GetPageDimensions(int pageNum)
        {
            var page = m_pdfViewer.GetDoc().GetPage(pageNum);
            return (page.GetPageWidth(), page.GetPageHeight());
        }

        #endregion

        /// <summary>
        /// Keeps the inner viewer the same size as this control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (m_pdfViewer != null)
            {
                m_pdfViewer.Size = Size;
            }
        }

        /// <summary>
        /// Throws if the merged document's security handler cannot be initialised, before anything
        /// is attached to the control.
        /// </summary>
        private void SetDocumentInViewer()
        {
            if (!m_document.InitSecurityHandler())
            {
                throw new SchematicViewerException("Unable to load specified PDFs; cannot access file");
            }

            m_pdfViewer.SetDoc(m_document);

            // Extraction runs over the merged document, so word page numbers are merged page
            // numbers.
            m_extractor = new Extractor(m_document);
            m_extractor.Start();

            // Records each page's rotation as loaded, for ResetPageRotations.
            for (int i = 1; i <= PageCount; ++i)
            {
                m_defaultPageRotations.Add(m_document.GetPage(i).GetRotation());
            }
            
            // Hides the control's own menu, toolbars, navigation panel and dialogs, so the host
            // application provides them instead.
            m_pdfViewer.ShowMenuBar(false);
            m_pdfViewer.ShowNavToolbar(false);
            m_pdfViewer.ShowNavPanel(false);
            m_pdfViewer.ShowDialogs(false);

            // Applies the stored presentation mode again now that a document is attached, then
            // sets the fit-page view mode.
            PageDisplay = m_pageDisplay;
            m_pdfViewer.SetPageViewMode(pdftron.PDF.PDFViewCtrl.PageViewMode.e_fit_page);
        }

        /// <summary>
        /// Builds a custom appearance of two ellipses centred on the result, a stroked ring and a
        /// translucent filled disc, and adds it to the result's page as an annotation, which it
        /// returns.
        /// </summary>
        private pdftron.PDF.Annot CreateAndInsertSearchResultAnnotation(SearchResult result)
        {
            using(pdftron.PDF.ElementWriter writer = new pdftron.PDF.ElementWriter())
            using(pdftron.PDF.ElementBuilder builder = new pdftron.PDF.ElementBuilder())
            {
                pdftron.PDF.Page page = m_document.GetPage(result.Page);
                const int borderWidth = 5;
                // The rectangle is inflated by 9 units, the 5 of the border plus 4 more.
                const int annotationWidth = borderWidth + 4;

                var annotRect = PdfGeometryHelper.GetInflatedRectangle(result, annotationWidth);
                var annot = pdftron.PDF.Annot.Create(m_document.GetSDFDoc(), pdftron.PDF.Annot.Type.e_Unknown, annotRect);
                Obj annot_obj = annot.GetSDFObj();
                double width = Math.Abs(result.Position.TopRightX - result.Position.TopLeftX) + 2 * borderWidth;
                double height = Math.Abs(result.Position.TopRightY - result.Position.BottomRightY) + 2 * borderWidth;

                writer.Begin(m_document);
                // The ring is centred on the middle of the result's corners, and its radii are
                // half the inflated rectangle's size less 2, so the 4-unit stroke stays inside the
                // annotation rectangle.
                pdftron.PDF.Element element1 = builder.CreateEllipse(PdfGeometryHelper.Middle(result.Position.TopRightX, result.Position.TopLeftX), PdfGeometryHelper.Middle(result.Position.BottomLeftY, result.Position.TopLeftY), 0.5 * annotRect.Width() - 2.0, 0.5 * annotRect.Height() - 2.0);
                pdftron.PDF.GState graphics_state = element1.GetGState();
                graphics_state.SetStrokeColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
                // Pins and netlist hits use different colours; each 0–255 channel is divided by
                // 255 into PDF's 0–1 range, so 255 becomes 1.0.
                var highlightColour = result.IsPin ? PinHighlightColour : NetlistHighlightColour;
                graphics_state.SetStrokeColor(new pdftron.PDF.ColorPt(highlightColour.R / 255f, highlightColour.G / 255f, highlightColour.B / 255f));
                graphics_state.SetStrokeOpacity(0.7);
                graphics_state.SetLineWidth(4.0);
                element1.SetPathStroke(true);
                writer.WriteElement(element1);

                builder.Reset();

                // The inner disc's radii are 2 units smaller than the ring's, so the fill sits
                // inside the stroke.
                pdftron.PDF.Element element2 = builder.CreateEllipse(PdfGeometryHelper.Middle(result.Position.TopRightX, result.Position.TopLeftX), PdfGeometryHelper.Middle(result.Position.BottomLeftY, result.Position.TopLeftY), 0.5 * annotRect.Width() - 4.0, 0.5 * annotRect.Height() - 4.0);
                graphics_state = element2.GetGState();
                graphics_state.SetFillColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
                graphics_state.SetFillColor(new pdftron.PDF.ColorPt(0.192, 0.309, 0.309));
                graphics_state.SetFillOpacity(0.4);
                element2.SetPathFill(true);
                writer.WriteElement(element2);

                // The written elements become a form XObject, set as the annotation's normal
                // appearance under AP/N with the annotation rectangle as its bounding box.
                Obj XObject = writer.End();
                Obj resource = annot_obj.PutDict("AP");
                resource.Put("N", XObject);
                XObject.PutRect("BBox", annotRect.x1, annotRect.y1, annotRect.x2, annotRect.y2);

                // The annotation is added to the page here; the caller records it so it can be
                // removed later.
                page.AnnotPushBack(annot);

                return annot;
            }
        }

        /// <summary>
        /// Same appearance scheme as the netlist marker, but with rectangles inflated by 5 units
        /// and the text highlight colour for the stroke.
        /// </summary>
        private pdftron.PDF.Annot CreateAndInsertTextSearchResultAnnotation(SearchResult result)
        {
            using (pdftron.PDF.ElementWriter writer = new pdftron.PDF.ElementWriter())
            using (pdftron.PDF.ElementBuilder builder = new pdftron.PDF.ElementBuilder())
            {
                pdftron.PDF.Page page = m_document.GetPage(result.Page);
                const int borderWidth = 5;
                const int annotationWidth = borderWidth;

                var annotRect = PdfGeometryHelper.GetInflatedRectangle(result, annotationWidth);

                // Might have the wrong sign in the results, so correct
                if (annotRect.x1 > annotRect.x2)
                {
                    double temp = annotRect.x2;
                    annotRect.x2 = annotRect.x1;
                    annotRect.x1 = temp;
                }
                if (annotRect.y1 > annotRect.y2)
                {
                    double temp = annotRect.y2;
                    annotRect.y2 = annotRect.y1;
                    annotRect.y1 = temp;
                }

                var annot = pdftron.PDF.Annot.Create(m_document.GetSDFDoc(), pdftron.PDF.Annot.Type.e_Unknown, annotRect);
                Obj annot_obj = annot.GetSDFObj();

                writer.Begin(m_document);

                // Create filled square
                pdftron.PDF.Element element1 = builder.CreateRect(
                    annotRect.x1, annotRect.y1, annotRect.Width(), annotRect.Height());
                pdftron.PDF.GState graphics_state = element1.GetGState();
                graphics_state.SetStrokeColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
                graphics_state.SetStrokeColor(new pdftron.PDF.ColorPt(TextHighlightColour.R / 255f, TextHighlightColour.G / 255f, TextHighlightColour.B / 255f));
                graphics_state.SetStrokeOpacity(0.7);
                graphics_state.SetLineWidth(4.0);
                element1.SetPathStroke(true);
                writer.WriteElement(element1);

                builder.Reset();

                // The fill rectangle is inset 2 units on each side, so its width and height are 4
                // less than the outer rectangle.
                pdftron.PDF.Element element2 = builder.CreateRect(
                    annotRect.x1 + 2.0, annotRect.y1 + 2.0, annotRect.Width() - 4.0, annotRect.Height() - 4.0);
                graphics_state = element2.GetGState();
                graphics_state.SetFillColorSpace(pdftron.PDF.ColorSpace.CreateDeviceRGB());
                graphics_state.SetFillColor(new pdftron.PDF.ColorPt(0.192, 0.309, 0.309));
                graphics_state.SetFillOpacity(0.4);
                element2.SetPathFill(true);
                writer.WriteElement(element2);

                Obj XObject = writer.End();
                Obj resource = annot_obj.PutDict("AP");
                resource.Put("N", XObject);
                XObject.PutRect("BBox", annotRect.x1, annotRect.y1, annotRect.x2, annotRect.y2);

                page.AnnotPushBack(annot);

                return annot;
            }
        }

        /// <summary>
        /// Called only after at least one annotation has been added. It frames either the single
        /// annotation or the union of all of them, moving the view only when that rectangle is not
        /// already fully visible.
        /// </summary>
        private void EnsureVisible(int page)
        {
            pdftron.PDF.Rect currentRectangle;
            if (m_currentAnnotations.Count > 1)
            {
                // Builds the smallest rectangle that covers every current annotation.
                var annotRects = m_currentAnnotations.Select(a => a.Annot.GetRect());
                var minX = annotRects.Min(r => r.x1);
                var maxX = annotRects.Max(r => r.x2);
                var minY = annotRects.Min(r => r.y1);
                var maxY = annotRects.Max(r => r.y2);
                currentRectangle = new pdftron.PDF.Rect(minX, minY, maxX, maxY);

                // If more than one result is found the results must be zoomed out to shown
                // all found results.
            }
            else
            {
                currentRectangle = m_currentAnnotations[0].Annot.GetRect();

                // If only one result is found then the screen is zoomed to show that result.
            }

            if (!RectangleInCurrentView(currentRectangle, page))
            {
                // Drawing is suspended so the intermediate ShowRect zoom is not displayed.
                using (new SuspendDraw(this))
                {
                    double startZoom = ZoomLevel;
                    m_pdfViewer.ShowRect(page, currentRectangle);
                    // A single result keeps the zoom it had before, so ShowRect only scrolls. For
                    // several results the fitted zoom is cut to 60%, for example 5.0 to 3.0.
                    ZoomLevel = m_currentAnnotations.Count > 1 ? ZoomLevel * m_zoomOutFactor : startZoom;
                }
            }

            // Zoom's Fixed in case we have come from a netlist search, which zooms in too far.
            ZoomLevel = ZoomLevel > m_maxZoomForComponentHighlight ? m_maxZoomForComponentHighlight : ZoomLevel;
            // Together with the previous line this clamps the zoom to 0.85–4.0; each assignment
            // goes through the ZoomLevel setter, so ZoomChanged can fire here.
            ZoomLevel = ZoomLevel < m_minZoomForComponentHighlight ? m_minZoomForComponentHighlight : ZoomLevel;
        }

        /// <summary>
        /// We need to catch this exception because it's raised after we've found search results
        /// but failed to interact with the PdfViewer.
        /// It seems that the PdfViewer has failed to initialise properly. There would be a freeze
        /// each time a new PDF was loaded unless this exception were caught.
        /// Found that ToggleAnnotationManager() would fix things but cause further freezes.
        /// </summary>
        private void UpdateViewer()
        {
            try
            {
                // On failure the error is logged, the user is told, and all documents are closed,
                // so callers must not expect a document afterwards.
                m_pdfViewer.Update();
            }
            catch (Exception e)
            {
                OutputSource.Error.Write($"Exception calling PdfViewer.Update: {e}\r\n");
                MessageBox.Show(this,
                    "There was an unexpected error displaying the schematic",
                    "Schematic Viewer",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                CloseDocuments();
            }
        }

        /// <summary>
        /// Same recovery as UpdateViewer, but redraws only the given annotation's area on the given
        /// page.
        /// </summary>
        private void UpdateAnnotation(pdftron.PDF.Annot anno, int pageNum)
        {
            try
            {
                m_pdfViewer.Update(anno, pageNum);
            }
            catch (Exception e)
            {
                OutputSource.Error.Write($"Exception calling PdfViewer.Update: {e}\r\n");
                MessageBox.Show(this,
                    "There was an unexpected error displaying the schematic",
                    "Schematic Viewer",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                CloseDocuments();
            }
        }

        /// <summary>
        /// True only when the page is current and the rectangle lies entirely within the visible
        /// area, edges included.
        /// </summary>
        private bool RectangleInCurrentView(pdftron.PDF.Rect rectangle, int page)
        {
            if(PageNumber != page)
            {
                return false;
            }

            var currentRect = GetCurrentRectangle();

            if (rectangle.x1 < currentRect.x1)
            {
                return false;
            }

            if (rectangle.y1 < currentRect.y1)
            {
                return false;
            }

            if (rectangle.x2 > currentRect.x2)
            {
                return false;
            }

            if (rectangle.y2 > currentRect.y2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Uses the screen's bottom-left (0, Height) and top-right (Width, 0) corners, so after
        /// conversion to page space, where y grows upward, x1,y1 is the lower-left of the visible
        /// area.
        /// </summary>
        private pdftron.PDF.Rect GetCurrentRectangle()
        {
            double x1 = 0f;
            double y1 = m_pdfViewer.Height;
            double x2 = m_pdfViewer.Width;
            double y2 = 0f;

            m_pdfViewer.ConvScreenPtToPagePt(ref x1, ref y1, PageNumber);
            m_pdfViewer.ConvScreenPtToPagePt(ref x2, ref y2, PageNumber);

            return new pdftron.PDF.Rect(x1, y1, x2, y2);
        }

        /// <summary>
        /// As an iterator it runs lazily: the document lock is taken on the first MoveNext and
        /// released in the finally block only when enumeration ends or the enumerator is disposed,
        /// so callers must finish or dispose it.
        /// </summary>
        private IEnumerable<SearchResult> Search(string searchString, bool caseSensitive, bool wholeWord, int page, bool regex)
        {
            // An empty or null string yields nothing and never locks the document.
            if (string.IsNullOrEmpty(searchString))
            {
                yield break;
            }

            using (var search = new pdftron.PDF.TextSearch())
            {
                // Highlight mode is always set so each hit's quads can be read; the option flags
                // are OR-ed onto it.
                pdftron.PDF.TextSearch.SearchMode searchMode = 
					pdftron.PDF.TextSearch.SearchMode.e_highlight;

                if (regex)
                {
                    searchMode |= pdftron.PDF.TextSearch.SearchMode.e_reg_expression;
                }
                if (caseSensitive)
                {
                    searchMode |= pdftron.PDF.TextSearch.SearchMode.e_case_sensitive;
                }
                if (wholeWord)
                {
                    searchMode |= pdftron.PDF.TextSearch.SearchMode.e_whole_word;
                }
                // Start and end page are the same, so only that one page is searched.
                search.Begin(m_document, searchString, (int)searchMode, page, page);

                int resultpage = 0;
                string resulter = null;
                string amb = null;

                m_document.Lock();
                try
                {
                    using (var lights = new pdftron.PDF.Highlights())
                    {
                        bool loop = true;
                        while (loop)
                        {
                            // Each Run returns at most one hit; e_done ends the loop, and other
                            // result codes go on to read the highlight.
                            var found = search.Run(ref resultpage, ref resulter, ref amb, lights);
                            loop = found != pdftron.PDF.TextSearch.ResultCode.e_done;

                            if (!loop)
                            {
                                // Search completed
                                break;
                            }

                            // Reads the quads of the current hit and clears them so the next hit
                            // starts empty.
                            lights.Begin(m_document);
                            Coordinates coordinates = Coordinates.TranslatePdfNetCoordinates(lights.GetCurrentQuads());
                            lights.Clear();

                            // Hits whose quads cannot be turned into coordinates are skipped.
                            if (coordinates != null)
                            {
                                yield return new SearchResult(resultpage, resulter, coordinates);
                            }
                        }
                    }
                }
                finally
                {
                    m_document.Unlock();
                }
            }
        }

        /// <summary>
        /// A rectangle from (0,0) to the current page's width and height, used by the zoom-to-fit
        /// methods.
        /// </summary>
        private pdftron.PDF.Rect GetCurrentPageDimensions()
        {
            var page = m_pdfViewer.GetDoc().GetPage(PageNumber);
            return new pdftron.PDF.Rect(0, 0, page.GetPageWidth(), page.GetPageHeight());
        }

        private void RotatePage(int steps)
        {
            RotatePage(PageNumber, steps);
        }

        private void RotatePage(int page, int steps)
        {
            var pdf = m_pdfViewer.GetDoc();
            var pdfPage = pdf.GetPage(page);

            var startingRotation = pdfPage.GetRotation();
            // Adds the steps to the rotation's integer value and wraps into 0..3; the extra +4
            // keeps negative steps in range. Integer 0 with steps -1 gives ((-1 % 4) + 4) % 4 = 3.
            var rotation = (pdftron.PDF.Page.Rotate)((((int)startingRotation + steps) % 4 + 4) % 4);

            pdfPage.SetRotation(rotation);
            m_pdfViewer.UpdatePageLayout();
        }

        /// <summary>
        /// Clear the current document and all references to free up any file locks on the pdf.
        /// </summary>
        private void ResetViewer()
        {
            if(m_textSearch != null)
            {
                m_textSearch.Dispose();
                m_textSearch = null;
            }

            // The old merged document is closed before the reference is replaced.
            m_document?.Close();

            // The annotation list is emptied without removing anything from pages, since those
            // pages belonged to the old document.
            m_currentAnnotations.Clear();

            // Rotations and page link indexes from the previous load are reset here.
            m_defaultPageRotations.Clear();
            m_pageLinkIndexes.Clear();
            // Links in newly loaded documents start visible, which matches the flags
            // HideAnnotations leaves on them.
            m_pageLinksEnabled = true;
            m_document = new pdftron.PDF.PDFDoc();
            MergedPdfInfo = new MergedPdfInfo();
            m_bookmarkParser?.Dispose();
            // The old parser is disposed and a new one created, so containers from the previous
            // load are not notified again.
            m_bookmarkParser = new BookmarkParser();
        }

        /// <summary>
        /// Matches the callback signature the control expects; the page values are not forwarded,
        /// as listeners read PageNumber instead.
        /// </summary>
        private void Page_Changed(int currentPage, int numberOfPages, object data)
        {
            PageNumberChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Use in a using block: the zoom is captured on creation and compared on disposal.
        /// </summary>
        private ZoomWatcher ZoomWatching()
        {
            return new ZoomWatcher(this);
        }

        /// <summary>
        /// Raises ZoomChanged on disposal only if the zoom differs from the value captured when it
        /// was created.
        /// </summary>
        private class ZoomWatcher : IDisposable
        {
            private readonly PdfViewer m_viewer;
            private readonly double m_startZoom;

            public ZoomWatcher(PdfViewer viewer)
            {
                m_viewer = viewer;
                m_startZoom = m_viewer.ZoomLevel;
            }

            public void Dispose()
            {
                if (m_startZoom != m_viewer.ZoomLevel)
                {
                    m_viewer.ZoomChanged?.Invoke(m_viewer, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Keeps a source document alive until both the caller and the bookmark parser are done with it.
        /// </summary>
        private class PDFDocContainer : IDisposable
        {
            private readonly BookmarkParser m_parser;
            /// <summary>
            /// Counts the remaining holds on the document; it starts at 2.
            /// </summary>
            private volatile int m_counter;
            private bool disposedValue;

            public pdftron.PDF.PDFDoc Doc { get; }

            public PDFDocContainer(pdftron.PDF.PDFDoc doc, BookmarkParser parser)
            {
                Doc = doc;
                m_counter = 2;
                m_parser = parser;
                // Subscribes so the parser's completion drops the parser's hold; the handler
                // ignores documents other than its own.
                parser.ParsingFinished += ParseFinished;
            }

            /// <summary>
            /// Lets the container be passed wherever a PDFDoc is expected, as in AddDocument.
            /// </summary>
            public static implicit operator pdftron.PDF.PDFDoc(PDFDocContainer container)
            {
                return container.Doc;
            }

            /// <summary>
            /// Each call drops one hold; when none remain, it unsubscribes from the parser and
            /// disposes the source document.
            /// </summary>
            private void Release()
            {
                Interlocked.Decrement(ref m_counter);
                if (m_counter == 0)
                {
                    m_parser.ParsingFinished -= ParseFinished;
                    Doc.Dispose();
                }
            }

            private void ParseFinished(object sender, pdftron.PDF.PDFDoc e)
            {
                if (ReferenceEquals(Doc, e))
                {
                    Release();
                }
            }

            /// <summary>
            /// The disposed flag makes Dispose drop the caller's hold only once, however many times
            /// it is called.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        Release();
                    }

                    disposedValue = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
            }
        }

        private void m_pdfViewer_KeyDown(object sender, KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        private void m_pdfViewer_MouseMove(object sender, MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }

        private void m_pdfViewer_MouseUp(object sender, MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        private void m_pdfViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            // Compares ModifierKeys for equality, so only Control on its own raises ZoomChanged;
            // Ctrl+Shift does not.
            if(ModifierKeys == Keys.Control)
            {
                ZoomChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void TextSearchResult_Changed()
        {
            TextSearchResultChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Removes the handlers added in the constructor and InitializeComponent, so the inner
        /// control no longer calls into this one.
        /// </summary>
        private void UnRegisterEvents()
        {
            m_pdfViewer.MouseWheel -= m_pdfViewer_MouseWheel;
            m_pdfViewer.MouseMove -= m_pdfViewer_MouseMove;
            m_pdfViewer.MouseUp -= m_pdfViewer_MouseUp;
            m_pdfViewer.KeyDown -= m_pdfViewer_KeyDown;
        }

        /// <summary>
        /// Detaches handlers and disposes owned objects before closing the control's document and
        /// uninstalling the router, and only while the inner control is still alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnRegisterEvents();

                components?.Dispose();

                m_extractor?.Dispose();
                m_textSearch?.Dispose();
                m_bookmarkParser?.Dispose();

                if (m_pdfViewer != null && !m_pdfViewer.IsDisposed)
                {
                    // The page handler is cleared before the document is closed, so closing does
                    // not call back into this control.
                    m_pdfViewer.SetCurrentPageHandler(null, null);
                    pdftron.PDF.PDFDoc old = m_pdfViewer.GetDoc();
                    m_pdfViewer.CloseDoc();
                    old?.Dispose();
                    m_pdfViewCtrlPlusRouter.Uninstall();
                    m_pdfViewer.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the inner viewer to fill this control and wires its mouse and key events to the
        /// forwarding handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_pdfViewer = new PdfViewCtrlPlus();
            this.SuspendLayout();
            // 
            // m_pdfViewer
            // 
            this.m_pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pdfViewer.Location = new System.Drawing.Point(0, 0);
            this.m_pdfViewer.Name = "m_pdfViewer";
            this.m_pdfViewer.Size = new System.Drawing.Size(150, 150);
            this.m_pdfViewer.TabIndex = 3;
            this.m_pdfViewer.Text = "pdfView1";
            this.m_pdfViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_pdfViewer_MouseMove);
            this.m_pdfViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_pdfViewer_MouseUp);
            this.m_pdfViewer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_pdfViewer_KeyDown);
            // 
            // PdfViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_pdfViewer);
            this.Name = "PdfViewer";
            this.ResumeLayout(false);
        }
    }
}
