// Stand-in for PDFNet: the viewer, a plain WinForms control that renders nothing but keeps its
// document, current page, zoom, scroll position and modes.
using System;
using System.Windows.Forms;

namespace pdftron.PDF
{
    public class PDFViewCtrl : UserControl
    {
        public enum ToolMode { e_pan, e_zoom_in, e_zoom_out, e_text_rect_select, e_text_struct_select }
        public enum PagePresentationMode { e_single_page, e_single_continuous, e_facing, e_facing_continuous }
        public enum PageViewMode { e_fit_page, e_fit_width, e_fit_height, e_zoom }

        public delegate void CurrentPageHandler(int currentPage, int numPages, object data);

        private PDFDoc doc;
        private int currentPage;
        private double zoom = 1;
        private int hScroll, vScroll;
        private ToolMode toolMode;
        private PagePresentationMode presentationMode;
        private CurrentPageHandler pageHandler;
        private object pageHandlerData;

        public void SetImageSmoothing(bool smoothing) => ImageSmoothing = smoothing;
        public void SetAntiAliasing(bool antiAliasing) => AntiAliasing = antiAliasing;
        public void SetProgressiveRendering(bool progressive) => ProgressiveRendering = progressive;
        public void SetPageBorderVisibility(bool visible) => PageBorderVisible = visible;
        public void ShowMenuBar(bool show) => MenuBarShown = show;
        public void ShowNavToolbar(bool show) => NavToolbarShown = show;
        public void ShowNavPanel(bool show) => NavPanelShown = show;
        public void ShowDialogs(bool show) => DialogsShown = show;

        internal bool ImageSmoothing, AntiAliasing, ProgressiveRendering, PageBorderVisible, MenuBarShown, NavToolbarShown, NavPanelShown, DialogsShown;

        public int GetHScrollPos() => hScroll;
        public void SetHScrollPos(int position) => hScroll = Math.Max(0, position);
        public int GetVScrollPos() => vScroll;
        public void SetVScrollPos(int position) => vScroll = Math.Max(0, position);

        public void SetCurrentPageHandler(CurrentPageHandler handler, object data)
        {
            pageHandler = handler;
            pageHandlerData = data;
        }

        public void SetDoc(PDFDoc document)
        {
            doc = document;
            hScroll = vScroll = 0;
            // The engine reports the first page once it has laid the document out, after this call
            // has returned: the report is posted to the control's thread.
            currentPage = GetPageCount() > 0 ? 1 : 0;
            if (currentPage > 0 && IsHandleCreated)
                BeginInvoke(new System.Action(() => pageHandler?.Invoke(currentPage, GetPageCount(), pageHandlerData)));
        }

        public PDFDoc GetDoc() => doc;

        public void CloseDoc()
        {
            doc = null;
            currentPage = 0;
        }

        public int GetPageCount() => doc?.GetPageCount() ?? 0;
        public int GetCurrentPage() => currentPage;

        public bool SetCurrentPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > GetPageCount())
                return false;
            if (pageNumber != currentPage)
            {
                currentPage = pageNumber;
                pageHandler?.Invoke(currentPage, GetPageCount(), pageHandlerData);
            }
            return true;
        }

        public bool GotoFirstPage() => SetCurrentPage(1);
        public bool GotoLastPage() => SetCurrentPage(GetPageCount());
        public bool GotoNextPage() => SetCurrentPage(currentPage + 1);
        public bool GotoPreviousPage() => SetCurrentPage(currentPage - 1);

        public double GetZoom() => zoom;

        public bool SetZoom(double value)
        {
            if (value <= 0)
                return false;
            zoom = value;
            return true;
        }

        public ToolMode GetToolMode() => toolMode;
        public void SetToolMode(ToolMode mode) => toolMode = mode;
        public void SetPagePresentationMode(PagePresentationMode mode) => presentationMode = mode;

        /// <summary>Fit modes set the zoom that fits the current page in the control.</summary>
        public void SetPageViewMode(PageViewMode mode)
        {
            var page = doc?.GetPage(currentPage);
            if (page == null || mode == PageViewMode.e_zoom)
                return;
            double fitWidth = Width / page.GetPageWidth(), fitHeight = Height / page.GetPageHeight();
            SetZoom(mode == PageViewMode.e_fit_width ? fitWidth : mode == PageViewMode.e_fit_height ? fitHeight : Math.Min(fitWidth, fitHeight));
        }

        /// <summary>Screen pixels to page points: scrolled, unzoomed, y turned upward (rotation not applied).</summary>
        public void ConvScreenPtToPagePt(ref double x, ref double y, int pageNumber)
        {
            var page = doc?.GetPage(pageNumber < 1 ? currentPage : pageNumber);
            var height = page?.GetPageHeight() ?? 0;
            x = (x + hScroll) / zoom;
            y = height - (y + vScroll) / zoom;
        }

        /// <summary>Goes to the page and zooms and scrolls so the rectangle fills the control.</summary>
        public bool ShowRect(int pageNumber, Rect rect)
        {
            if (!SetCurrentPage(pageNumber) && pageNumber != currentPage || rect.Width() <= 0 || rect.Height() <= 0)
                return false;
            SetZoom(Math.Min(Width / rect.Width(), Height / rect.Height()));
            var height = doc.GetPage(pageNumber).GetPageHeight();
            hScroll = (int)(Math.Min(rect.x1, rect.x2) * zoom);
            vScroll = (int)((height - Math.Max(rect.y1, rect.y2)) * zoom);
            return true;
        }

        /// <summary>The stand-in renders nothing, so there is no layout to update.</summary>
        public void UpdatePageLayout()
        {
        }

        /// <summary>The stand-in renders nothing, so it prints nothing.</summary>
        public void Print()
        {
        }

        /// <summary>The stand-in renders nothing, so an annotation needs no redraw.</summary>
        public void Update(Annot annot, int pageNumber)
        {
        }

        public void SetFocus() => Focus();

        /// <summary>Text is not read from pages, so a selection never holds any.</summary>
        public Selection GetSelection() => new Selection();

        public void SelectAll()
        {
        }

        public void ClearSelection()
        {
        }

        public class Selection
        {
            public string GetAsUnicode() => "";
        }
    }
}
