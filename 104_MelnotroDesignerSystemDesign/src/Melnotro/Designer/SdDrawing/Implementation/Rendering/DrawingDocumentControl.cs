/*
 * Lays out a drawing document's pages as a vertical stack of page controls on this canvas, and
 * turns zoom and scroll into a single render transform. Setting Document subscribes to the
 * document's page, item, property and option events and builds one DocumentPageControl per page,
 * in page order. Clearing Document unsubscribes and removes those controls again. Page additions,
 * removals, resets and page size changes all end in LayoutPageControls, which positions the pages,
 * resizes the canvas and raises OnLayoutPageChanged. Hit testing walks the visual tree under a
 * point to report the document, page, item and page coordinates found there. PDF export hands each
 * page to its control. OwnerUI must be set before Document is assigned, because the setter ends by
 * writing the status bar through it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Items;
using Melnotro.Designer.SdDrawing.Implementation.UI;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.UI.Extensions;
using Melnotro.Infrastructure.Composition;
using DevExpress.XtraPrinting.Native;
using PdfSharp.Pdf;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{

    using Math = System.Math;
    using DocumentOptions = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document.DrawingDocumentOptions;
    internal class DrawingDocumentControl : Canvas, IDrawingDocumentRenderer, IDisposable
    {
        /// <summary>
        /// Margin around the whole page stack. Layout and GetContentSize both apply it, so the page
        /// positions and the canvas extent agree.
        /// </summary>
        public const double PagesOuterMargin = 10;
        /// <summary>
        /// Vertical gap between consecutive pages, added once per page after the first. For
        /// example, three pages 100 high give a content height of 10+100+10+100+10+100+10 = 340.
        /// </summary>
        public const double SpaceBetweenPages = 10;
        /// <summary>
        /// Filled in by composition and handed to every new page control, so it must be set before
        /// any page control is created.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;
        private DrawingDocument document;
        /// <summary>
        /// Scroll offset in screen units. UpdateRenderTransform divides it by the zoom before the
        /// scale is applied.
        /// </summary>
        private Point scrollOffset;
        /// <summary>
        /// A zoom of 1 draws pages at their own size. The ZoomLevel setter keeps the value within
        /// 0.25 to 25.
        /// </summary>
        private double zoomLevel = 1;

        /// <summary>
        /// Re-entrancy guard for LayoutPageControls. Layout changes the canvas size and fires
        /// events that can lead back into layout.
        /// </summary>
        private Counter layoutCounter = new Counter();
        /// <summary>
        /// Page controls in the same order as Document.Pages. Both layout and PDF export rely on
        /// this order.
        /// </summary>
        private List<DocumentPageControl> pageControls = new List<DocumentPageControl>();

        /// <summary>
        /// A transparent background, unlike a null one, makes the empty space between pages
        /// hit-testable. Double-clicks there reach OnMouseLeftButtonDown, and HitTest reports the
        /// document.
        /// </summary>
        public DrawingDocumentControl()
        {
            Background = Brushes.Transparent;
            Focusable = true;
            MouseLeftButtonDown += OnMouseLeftButtonDown;
        }

        /// <summary>
        /// Setting Document to null unsubscribes from the document, removes every page control and
        /// blanks the status bar text.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
                Document = null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public event Action<DrawingDocumentControl> OnLayoutPageChanged;
        public event Action<DrawingDocumentControl> OnRenderTransformChanged;
        public event Action<DrawingDocumentControl> OnZoomLevelChanged;

        public DrawingDocument Document
        {
            get { return document; }
            set
            {
                // Assigning the same document again returns early, so page controls are not
                // rebuilt.
                if (document == value)
                    return;

                if (document != null)
                {
                    document.Pages.CollectionChanged -= PagesCollectionChanged;
                    document.ItemRemoved -= DocumentItemRemoved;
                    document.PropertyChanged -= OnDocumentPropertyChanged;
                    document.DocumentOptionsChanged -= DocumentDocumentOptionsChanged;
                    // The handlers are detached before the controls are cleared, so clearing
                    // cannot trigger collection callbacks from the old document.
                    ClearPageControls();
                }

                document = value;

                if (document != null)
                {
                    document.Pages.CollectionChanged += PagesCollectionChanged;
                    document.ItemRemoved += DocumentItemRemoved;
                    document.PropertyChanged += OnDocumentPropertyChanged;
                    document.DocumentOptionsChanged += DocumentDocumentOptionsChanged;
                    // One control is added per existing page, and a single layout pass follows
                    // them.
                    AddControlsForPages(document.Pages);
                }

                UpdateStatusBar();
            }
        }

        public IDrawingDocumentUI OwnerUI { get; set; }

        public IEnumerable<DocumentPageControl> PageControls => pageControls;

        public Point ScrollOffset
        {
            get { return scrollOffset; }
            set
            {
                // An unchanged offset skips rebuilding the transform and raising
                // OnRenderTransformChanged.
                if (scrollOffset == value)
                    return;

                scrollOffset = value;
                UpdateRenderTransform();
            }
        }

        public double ZoomLevel
        {
            get { return zoomLevel; }
            set
            {
                if (zoomLevel == value)
                    return;

                // Out-of-range requests are clamped: for example, 0.1 becomes 0.25 and 40 becomes
                // 25.
                if (value < 0.25)
                    value = 0.25;
                else if (value > 25)
                    value = 25;

                // Order of steps: store the value, rebuild the transform, notify each page
                // control, then raise OnZoomLevelChanged for outside listeners.
                zoomLevel = value;
                UpdateRenderTransform();
                pageControls.ForEach(control => control.OnZoomLevelChanged());
                OnZoomLevelChanged?.Invoke(this);
            }
        }

        public void AddSelectionControlForItem(DrawingDocumentItem item)
        {
            // The selection control goes to the control of the item's own page. GetPageControl
            // returns null when that page has no control.
            GetPageControl(item.Page).AddSelectionControlForItem(item);
        }

        public SelectionFrameToolControl AddSelectionFrameToolControl(DrawingDocumentPage page)
        {
            return GetPageControl(page).AddSelectionFrameToolControl();
        }

        /// <summary>
        /// Each page control appends its page(s) to the shared PdfDocument in stack order, and the
        /// file is saved once at the end. IO and access-denied errors while saving are rethrown as
        /// InformationMessageException, with the original as the inner exception. Other exceptions
        /// pass through unchanged.
        /// </summary>
        public void ExportToPdf(string fileName)
        {
            using (var pdfDocument = new PdfDocument())
            {
                foreach (var pageControl in pageControls)
                {
                    pageControl.ExportToPdf(pdfDocument);
                }
                try
                {
                    pdfDocument.Save(fileName);
                }
                catch (IOException e)
                {
                    throw new InformationMessageException($"Unable to save PDF file: {e}", e);
                }
                catch(UnauthorizedAccessException e)
                {
                    throw new InformationMessageException($"Unable to save PDF file: {e}", e);
                }
            }
        }

        /// <summary>
        /// Measures from the laid-out ActualWidth and ActualHeight of each page. Width is the
        /// widest page plus both margins. Height is the sum of page heights, one gap between each
        /// pair of pages, and both margins. With no pages the result is 20 by 20. For example,
        /// pages 800×600 and 600×400 give 820 by 1030.
        /// </summary>
        public Size GetContentSize()
        {
            double width = 0;
            var height = PagesOuterMargin * 2;
            if (pageControls.Any())
            {
                var c = pageControls.First();
                var l = new Size(c.ActualWidth, c.ActualHeight);
                height += l.Height;
                width = l.Width;
                foreach (var t in pageControls.Skip(1))
                {
                    l = new Size(t.ActualWidth, t.ActualHeight);
                    height += SpaceBetweenPages + l.Height;
                    width = Math.Max(width, l.Width);
                }
            }
            width += PagesOuterMargin * 2;
            return new Size(width, height);
        }

        /// <summary>
        /// Linear search by page reference. Returns null when no control shows that page.
        /// </summary>
        public DocumentPageControl GetPageControl(DrawingDocumentPage page)
        {
            return pageControls.FirstOrDefault(x => x.Page == page);
        }

        /// <summary>
        /// WPF reports hits from the front-most visual backwards, so an item renderer inside a page
        /// is met before its page and ends the walk. Its page and document are then taken from the
        /// item itself. With no item under the point, the page and then the document are recorded.
        /// windowPoint is taken relative to this control.
        /// </summary>
        public DrawingHitTestResult HitTest(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null)
        {
            var result = new DrawingHitTestResult();
            FrameworkElement pageControl = null;

            VisualTreeHelper.HitTest(this, FilterCallback, hit =>
            {
                if (hit.VisualHit is DrawingDocumentControl)
                {   // Document
                    result.Document = ((DrawingDocumentControl)hit.VisualHit).Document;
                    return HitTestResultBehavior.Continue;
                }
                if (hit.VisualHit is DocumentPageControl)
                {   // Page
                    pageControl = (FrameworkElement)hit.VisualHit;
                    result.PageRenderer = (IDrawingPageRenderer)pageControl;
                    result.Page = result.PageRenderer.Page;
                    result.Document = result.Page.Document;
                    return HitTestResultBehavior.Continue;
                }
                if (hit.VisualHit is DrawingItemRendererBase)
                {   // Drawing item
                    var itemRenderer = (IDrawingItemRenderer)hit.VisualHit;
                    result.DrawingItemRenderer = itemRenderer;
                    result.DrawingItem = itemRenderer.DrawingItem;
                    result.Page = result.DrawingItem.Page;
                    result.PageRenderer = itemRenderer.PageRenderer;
                    result.Document = result.Page.Document;
                    pageControl = itemRenderer.PageRenderer.Control;
                    return HitTestResultBehavior.Stop;
                }
                return HitTestResultBehavior.Continue;

            }, new PointHitTestParameters(windowPoint));

            if (pageControl != null)
                result.PointOnPage = result.PageRenderer.PointOnCanvasToPage(TranslatePoint(windowPoint, pageControl));

            return result;

            // A rejected item renderer is skipped, but its children are still tested. When
            // filterFunc is given, an item renderer is judged by it alone, ahead of the PagesOnly
            // check. PagesOnly excludes item renderers together with their whole subtree.
            HitTestFilterBehavior FilterCallback(DependencyObject hitVisual)
            {
                if (filterFunc != null)
                {
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    var r = hitVisual as DrawingItemRendererBase;
                    if (r != null)
                    {
                        if (!filterFunc(r.DrawingItem))
                            return HitTestFilterBehavior.ContinueSkipSelf;
                        return HitTestFilterBehavior.Continue;
                    }
                }

                if ((options & DrawingHitTestOptions.PagesOnly) != 0)
                {
                    if (hitVisual is DrawingItemRendererBase)
                        return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                }

                return HitTestFilterBehavior.Continue;
            }
        }

        /// <summary>
        /// Unlike HitTest, this walk never stops early. It collects a result for every page and
        /// item renderer under the point, using TryHitTestItem, and skips the document itself.
        /// </summary>
        public DrawingHitTestResult[] HitTests(Point windowPoint, DrawingHitTestOptions options = DrawingHitTestOptions.None, Func<DrawingDocumentItem, bool> filterFunc = null)
        {
            var resultList = new List<DrawingHitTestResult>();
            FrameworkElement pageControl = null;

            VisualTreeHelper.HitTest(this, FilterCallback, hit =>
            {
                if (hit.VisualHit is DocumentPageControl)
                {   // Page
                    pageControl = (FrameworkElement)hit.VisualHit;
                }

                DrawingHitTestResult itemResult;
                if (TryHitTestItem(hit, out itemResult))
                    resultList.Add(itemResult);

                return HitTestResultBehavior.Continue;

            }, new PointHitTestParameters(windowPoint));

            foreach (var hitTestResult in resultList.Where(r => r.PageRenderer != null))
            {
                hitTestResult.PointOnPage = hitTestResult.PageRenderer.PointOnCanvasToPage(TranslatePoint(windowPoint, pageControl));
            }

            // When nothing was hit, a single result for the first page is returned, with the point
            // mapped through the first page control. This fallback needs at least one page,
            // because First() throws on an empty sequence.
            if (resultList.Count == 0)
            {
                pageControl = pageControls.First();
                resultList.Add(new DrawingHitTestResult
                {
                    Document = Document,
                    Page = Document.Pages.First(),
                    PointOnPage = GetWindowPointOnCanvas(pageControl, windowPoint),
                });
            }

            return resultList.ToArray();

            HitTestFilterBehavior FilterCallback(DependencyObject hitVisual)
            {
                if (filterFunc != null)
                {
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    var r = hitVisual as DrawingItemRendererBase;
                    if (r != null)
                    {
                        if (!filterFunc(r.DrawingItem))
                            return HitTestFilterBehavior.ContinueSkipSelf;
                        return HitTestFilterBehavior.Continue;
                    }
                }

                if ((options & DrawingHitTestOptions.PagesOnly) != 0)
                {
                    if (hitVisual is DrawingItemRendererBase)
                        return HitTestFilterBehavior.ContinueSkipSelfAndChildren;
                }
                return HitTestFilterBehavior.Continue;
            }
        }

        /// <summary>
        /// Translates the point from this control's coordinates into the page control's
        /// coordinates, and then into page coordinates through the control's IDrawingPageRenderer
        /// conversion.
        /// </summary>
        private Point GetWindowPointOnCanvas(FrameworkElement pageControl, Point windowPoint)
        {
            return ((IDrawingPageRenderer)pageControl).PointOnCanvasToPage(TranslatePoint(windowPoint, pageControl));
        }

        public void RemoveSelectionControlForItem(DrawingDocumentItem item)
        {
            GetPageControl(item.Page).RemoveSelectionControlForItem(item);
        }

        public void RemoveSelectionFrameToolControl(SelectionFrameToolControl control)
        {
            // The control carries its owning page control, so no page lookup is needed here.
            control.PageControl.RemoveSelectionFrameToolControl(control);
        }

        /// <summary>
        /// Layout runs once after all pages are added, not once per page.
        /// </summary>
        private void AddControlsForPages(IEnumerable<DrawingDocumentPage> pages)
        {
            foreach (DrawingDocumentPage page in pages)
            {
                AddPageControl(page);
            }

            LayoutPageControls();
        }

        /// <summary>
        /// The control is inserted at the page's index in Document.Pages, in both pageControls and
        /// Children, so the stack follows page order. For example, a page inserted at index 1 of
        /// [A, C] lands between A and C. A page not found in the document is appended. The page is
        /// assigned before the control joins the visual tree.
        /// </summary>
        private void AddPageControl(DrawingDocumentPage page)
        {
            var control = new DocumentPageControl(componentCompositionService, this);

            var index = Document.Pages.IndexOf(page);
            if (index > -1)
            {
                pageControls.Insert(index, control);
                control.Page = page;
                Children.Insert(index, control);
            }
            else
            {
                pageControls.Add(control);
                control.Page = page;
                Children.Add(control);
            }
            // Any later size change of this page, such as its first layout, triggers a full
            // relayout of the stack.
            control.SizeChanged += ControlSizeChanged;
        }

        private void ClearPageControls()
        {
            // ReSharper disable once ConvertClosureToMethodGroup
            pageControls.ToArray().ForEach(c => RemovePageControl(c.Page));  // Make a copy of page controls collection as some of them will be removed on this stage
        }

        /// <summary>
        /// Page sizes drive both positions and canvas extent, so every resize re-runs the whole
        /// layout.
        /// </summary>
        private void ControlSizeChanged(object sender, SizeChangedEventArgs e)
        {
            LayoutPageControls();
        }

        private void DocumentDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Only the snapping flag is reflected in the status bar, so other option changes
                // are ignored here.
                case nameof(DocumentOptions.SnapEnabled):
                    UpdateStatusBar();
                    break;
            }
        }

        /// <summary>
        /// Keeps the selection from referring to a deleted item. A new array without the item is
        /// assigned instead of changing the old one, so the editing service sees a fresh selection.
        /// This requires OwnerUI to be set.
        /// </summary>
        private void DocumentItemRemoved(object sender, DrawingDocumentItemEventArgs e)
        {
            var selection = OwnerUI.Editing.SelectedItems;
            if (selection == null || !selection.Contains(e.Item))
                return;

            OwnerUI.Editing.SelectedItems = selection.Where(x => x != e.Item).ToArray();
        }

        private void LayoutPageControls()
        {
            // Prevent recursive calls
            if (layoutCounter.IsCounting)
                return;

            using (new CounterLogic(layoutCounter))
            {
                // Pages are centred horizontally against the widest Width and stacked from the top
                // margin. For example, with maxWidth 800, a 600-wide page gets left = 10 + (800 −
                // 600) / 2 = 110.
                if (pageControls.Any())
                {
                    double top = PagesOuterMargin;
                    double maxWidth = pageControls.Select(c => c.Width).Max();
                    foreach (var control in pageControls)
                    {
                        var size = control.RenderSize;
                        double left = PagesOuterMargin + (maxWidth - size.Width) / 2;

                        SetLeft(control, left);
                        SetTop(control, top);

                        top += size.Height + SpaceBetweenPages;
                    }
                }

                // The canvas takes the content size as its own Width and Height, so an enclosing
                // scroll host sees the full extent of the stack.
                var renderSize = GetContentSize().ToVector().ToRound();
                Width = renderSize.X;
                Height = renderSize.Y;

                OnLayoutPageChanged?.Invoke(this);
            }
        }

        private void OnDocumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to the Pages property is passed on to every page control. A change of the
            // current page only refreshes the page number shown in the status bar.
            switch (e.PropertyName)
            {
                case nameof(DrawingDocument.Pages):
                    pageControls.ForEach(p => p.OtherPagePropertyChanged(sender, e));
                    break;
                case nameof(DrawingDocument.CurrentPage):
                    UpdateStatusBar();
                    break;
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click that OwnerUI's hit test places outside every page opens the document
            // options UI. Clicks on pages are left to the page controls.
            if (e.ChangedButton == MouseButton.Left && e.ClickCount == 2 && OwnerUI != null)
            {
                var p = e.GetPosition(this);
                var hitTestResult = OwnerUI.HitTest(p);
                if (hitTestResult.Page == null)
                    OwnerUI.Actions.ShowDocumentOptionsUI();
            }
        }

        private void PagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove and Reset actions are handled, and any other action throws.
            // Whatever the action, one layout pass follows.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (DrawingDocumentPage page in e.NewItems)
                    {
                        AddPageControl(page);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (DrawingDocumentPage page in e.OldItems)
                    {
                        RemovePageControl(page);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ClearPageControls();
                    break;
                default:
                    throw new Exception();
            }

            LayoutPageControls();
        }

        /// <summary>
        /// The control is taken out of pageControls and the visual tree, and stops listening to
        /// document events and size changes. The page must have a control, since the lookup result
        /// is used without a check.
        /// </summary>
        private void RemovePageControl(DrawingDocumentPage page)
        {
            var control = GetPageControl(page);
            pageControls.Remove(control);
            control.UnsubscribeFromDocumentEvents();
            Children.Remove(control);
            control.SizeChanged -= ControlSizeChanged;
        }

        /// <summary>
        /// Returns true for page and item renderers, with page, renderer and document filled in.
        /// Returns false for the document control, even though its Document is recorded, and false
        /// for any other visual.
        /// </summary>
        private bool TryHitTestItem(HitTestResult hit, out DrawingHitTestResult hitTestResult)
        {
            hitTestResult = new DrawingHitTestResult();

            if (hit.VisualHit is DrawingDocumentControl)
            {   // Document
                hitTestResult.Document = ((DrawingDocumentControl)hit.VisualHit).Document;
                return false;
            }

            if (hit.VisualHit is DocumentPageControl)
            {   // Page
                hitTestResult.PageRenderer = (IDrawingPageRenderer)hit.VisualHit;
                hitTestResult.Page = hitTestResult.PageRenderer.Page;
                hitTestResult.Document = hitTestResult.Page.Document;
                return true;
            }

            // ReSharper disable once InvertIf
            if (hit.VisualHit is DrawingItemRendererBase)
            {   // Drawing item
                var itemRenderer = (IDrawingItemRenderer)hit.VisualHit;
                hitTestResult.DrawingItemRenderer = itemRenderer;
                hitTestResult.DrawingItem = itemRenderer.DrawingItem;
                hitTestResult.Page = hitTestResult.DrawingItem.Page;
                hitTestResult.PageRenderer = itemRenderer.PageRenderer;
                hitTestResult.Document = hitTestResult.Page.Document;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The translation is divided by the zoom so the offset stays in screen units after
        /// scaling. For example, an offset of (−100, 0) at zoom 2 becomes a translation of −50,
        /// which the scale turns back into −100.
        /// </summary>
        private void UpdateRenderTransform()
        {
            // First apply the scroll translate transform, then the scale transform
            var translateTransform = new TranslateTransform(scrollOffset.X / zoomLevel, scrollOffset.Y / zoomLevel);
            var scaleTransform = new ScaleTransform(zoomLevel, zoomLevel);

            var transform = new TransformGroup();
            transform.Children.Add(translateTransform);
            transform.Children.Add(scaleTransform);

            // Comparing the resulting matrices skips the assignment and OnRenderTransformChanged
            // when nothing actually moved.
            if (RenderTransform.Value == transform.Value)
                return;

            RenderTransform = transform;
            OnRenderTransformChanged?.Invoke(this);
        }

        private void UpdateStatusBar()
        {
            // The page number is 1-based. For example, a current page at index 2 of 5 pages shows
            // "Page 3 of 5". With no document, both status fields are set to empty strings.
            var pageString = Document != null
                ? $"Page { Document.Pages.IndexOf(Document.CurrentPage)+ 1} of { Document.Pages.Count}"
                : string.Empty;
            OwnerUI.SetStatusBarText(2, pageString);

            var snapString = Document != null
                ? $"Snapping: {(Document.DocumentOptions.SnapEnabled ? "Enabled" : "Disabled")}"
                : string.Empty;
            OwnerUI.SetStatusBarText(3, snapString);
        }
    }
}
