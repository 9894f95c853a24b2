/*
 * Renders one drawing page as a WPF canvas sized to the sheet, layering background, grids, zones,
 * frame and overlays beneath one child control per page item. Assigning Page subscribes to the
 * page and to the parent's document. Item add and remove events on that document create or dispose
 * renderers, while option, sheet and zoom changes invalidate the grids, frame, zones, border and
 * collision overlay. Renderers report movement through events, which reposition their canvas
 * controls, their selection controls and the items snapped to them. Canvas Y runs downward and
 * page Y upward, so the coordinate helpers flip Y against the control height. The frame, zones and
 * item renderers also draw the page into a PdfSharp document for export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Grid;
using Melnotro.Designer.SdDrawing.Implementation.Rendering.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Data;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.SystemDesignServices.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.WrappedGraphics;
using Melnotro.Designer.SystemDesign.Implementation.Graphics;
using Melnotro.Designer.SystemDesign.Implementation.GraphicalObjects.Document.DrawingContext;
using Melnotro.Designer.SystemDesign.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.Implementation.Rendering.Collisions;
using Melnotro.Designer.SystemDesign.Implementation.UI.GUILocationService;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.GraphicalObjects.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics.Wrapping;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.ControlItems;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Infrastructure.Composition;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Debug = System.Diagnostics.Debug;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    /// <summary>
    /// Canvas that hosts every visual layer of one page and the renderers of the items on that
    /// page; it is also handed to child controls as their page renderer.
    /// </summary>
    internal class DocumentPageControl : Canvas, IDrawingPageRenderer, IDisposable
    {
        [Import] private Interfaces.Data.IAnchorService anchorService;
        private Border border;

        /// <summary>
        /// One renderer per item on the current page; AddItemRenderer and RemoveItemRenderer keep
        /// this map, the renderer events and the renderer controls in Children in step.
        /// </summary>
        private Dictionary<DrawingDocumentItem, IDrawingItemRenderer> itemRenderers =
            new Dictionary<DrawingDocumentItem, IDrawingItemRenderer>();

        private IComponentCompositionService componentCompositionService;
        private PageDebugInfoControl debugInfoControl;
        [Import] private IDrawingItemRendererFactory drawingItemRendererFactory;
        [Import] private ICollisionService collisionService;
        private PageFrameControl frame;
        private GridCursor gridCursor;
        /// <summary>
        /// Last pointer position in page coordinates before grid snapping; UpdateGridCursor snaps
        /// it when the cursor is shown.
        /// </summary>
        private Point gridCursorPoint;
        [Import] private IGridSnappingSevice gridSnappingSevice;
        private DrawingHighlightedItemsControl highlightedItemsControl;
        private DocumentPageGridControl macroGrid;
        [Import] private IMeasurementUnitsService measurementUnitsService;
        private DocumentPageGridControl microGrid;
        /// <summary>
        /// Whether a caller has asked for the grid cursor; the cursor is drawn only when this is
        /// set and the document options allow it.
        /// </summary>
        private bool needGridCursor;
        private DrawingDocumentPage page;
        private PageCollisionControl pageCollisionControl;
        private PointSnappingControl pointSnappingControl;
        private PrimitiveSnappingControl primitiveSnappingControl;

        /// <summary>
        /// Selection overlays keyed by item, so they can be moved when the item's renderer moves
        /// and removed when the item is deselected.
        /// </summary>
        private Dictionary<DrawingDocumentItem, DrawingItemSelectionControl[]> selectionControls =
            new Dictionary<DrawingDocumentItem, DrawingItemSelectionControl[]>();

        private bool showDebugInfo;
        [Import] private ITextCachingService textCachingService;
        private ZoneControl zoneControl;

        public DocumentPageControl(IComponentCompositionService componentCompositionService,
            IDrawingDocumentRenderer parentDocumentControl)
        {
            this.componentCompositionService = componentCompositionService;
            // Imports are satisfied before any layer is built, so the [Import] fields are ready
            // when the Create methods and later updates run.
            this.componentCompositionService.SatisfyImportsOnce(this);

            ParentDocumentControl = parentDocumentControl;
            // A transparent background, unlike a null one, lets the canvas receive mouse events
            // over empty areas of the sheet.
            this.Background = Brushes.Transparent;
            this.ClipToBounds = true;

            // The order of these calls sets the z-order and must be kept, because each Insert
            // index assumes the earlier children exist, and an index beyond the current count
            // throws. The resulting stack, bottom to top, is border, micro grid, macro grid,
            // zones, collisions, highlights, frame, grid cursor. Item renderers and selection
            // controls are added later with Children.Add, so they sit above all of these.
            CreateBorder();
            CreateGridControls();
            CreateFrame();
            CreateGridCursor();
            CreateHighlightedItemsControl();
            CreatePointSnappingControl();
            CreatePrimitiveSnappingControl();
            CreateZonesControl();
            CreatePageCollisionControl();
        }

        public FrameworkElement Control { get { return this; } }

        /// <summary>
        /// Reads through Page, so it needs a page to be assigned.
        /// </summary>
        public virtual double GridSize
        {
            get { return Page.Document.DocumentOptions.GridSize; }
        }


        public DrawingDocumentPage Page
        {
            get { return page; }
            // Setting the current page again returns at once, so no handler is subscribed twice. A
            // new page first detaches the old page and removes all of its renderers. The control
            // is then sized to the sheet before renderers are created and events wired, and the
            // visible layers are refreshed last. Assigning null only tears down and leaves the
            // layers as they were.
            set
            {
                if (page == value)
                    return;
                if (page != null)
                {
                    UnsubscribeFromDocumentEvents();
                    ClearItemRenderers();
                    page.PropertyChanged -= Page_PropertyChanged;
                    page.BeforePropertyChanged -= Page_BeforePropertyChanged;
                }
                page = value;
                if (page == null)
                    return;
                UpdateControlSize();
                AddRenderersForItems(page.Items);
                Document.ItemAdded += DocumentItem_Added;
                Document.ItemRemoving += DocumentItem_Removing;
                Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
                Document.DocumentPageCollectionChanged += DocumentPageCollectionChanged;
                page.PropertyChanged += Page_PropertyChanged;
                page.BeforePropertyChanged += Page_BeforePropertyChanged;
                UpdateGrids();
                UpdateZones();
                UpdateBorder();
                UpdateCollisions();
            }
        }

        public IDrawingDocumentRenderer ParentDocumentControl { get; set; }

        public bool ShowDebugInfo
        {
            get { return showDebugInfo; }
            // The setter creates or removes the debug overlay, and it runs after the field is set
            // because CreateDebugControl checks ShowDebugInfo.
            private set
            {
                showDebugInfo = value;
                if (value)
                    CreateDebugControl();
                else
                    RemoveDebugControl();
            }
        }

        /// <summary>
        /// Taken from the parent renderer rather than from the page, so subscriptions follow the
        /// parent's current document.
        /// </summary>
        private DrawingDocument Document
        {
            get { return ParentDocumentControl.Document; }
        }

        /// <summary>
        /// Builds one selection control for the item's renderer and stores it as a one-element
        /// array. The indexer assignment replaces any array already stored for the item.
        /// </summary>
        public void AddSelectionControlForItem(DrawingDocumentItem item)
        {
            var addedControls = new List<DrawingItemSelectionControl>();
            var renderer = GetItemRenderer(item);

            addedControls.Add(AddSelectionControlForItem(renderer));
            selectionControls[renderer.DrawingItem] = addedControls.ToArray();
        }

        /// <summary>
        /// The tool control is composed and placed above every existing child; the caller passes it
        /// back to RemoveSelectionFrameToolControl when finished.
        /// </summary>
        public SelectionFrameToolControl AddSelectionFrameToolControl()
        {
            var control = new SelectionFrameToolControl(this);
            componentCompositionService.SatisfyImportsOnce(control);
            Children.Add(control);

            return control;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Adds a PDF page whose size is the sheet size converted by the measurement service. It
        /// draws the frame, then the zones, then the item renderers in ascending item Id, so higher
        /// Ids are painted over lower ones. The border, grids and selection overlays are not
        /// exported.
        /// </summary>
        public void ExportToPdf(PdfDocument document)
        {
            var destPage = document.AddPage();
            destPage.Width = XUnit.FromPoint(measurementUnitsService.PointsToPdf(page.SheetProperties.Size.Width));
            destPage.Height = XUnit.FromPoint(measurementUnitsService.PointsToPdf(page.SheetProperties.Size.Height));
            using (var graphics = XGraphics.FromPdfPage(destPage))
            {
                frame.RenderToPdf(graphics);
                zoneControl.RenderToPdf(graphics);
                foreach (var kvp in itemRenderers.OrderBy(x => x.Key.Id))
                {
                    kvp.Value.RenderToPdf(graphics);
                }
            }
        }

        public DrawingSnapPrimitive GetClosestSnap(Point pointOnPage, double snapDistance,
            Func<DrawingDocumentItem, bool> itemFilter, Func<DrawingDocumentItem, DrawingSnapPrimitive, bool> snapFilter)
        {
            IDrawingItemRenderer renderer;
            return GetClosestSnap(pointOnPage, snapDistance, itemFilter, snapFilter, out renderer);
        }

        /// <summary>
        /// Returns the nearest snap primitive over all accepted renderers, or null with renderer
        /// null when none is found. A null itemFilter accepts every item, and snapFilter receives
        /// the item bound in alongside each primitive. Because the comparison is strict, a later
        /// equal distance does not replace an earlier one.
        /// </summary>
        public DrawingSnapPrimitive GetClosestSnap(Point pointOnPage, double snapDistance,
            Func<DrawingDocumentItem, bool> itemFilter, Func<DrawingDocumentItem, DrawingSnapPrimitive, bool> snapFilter,
            out IDrawingItemRenderer renderer)
        {
            var closestDistance = double.MaxValue;
            DrawingSnapPrimitive closestSnap = null;
            renderer = null;
            foreach (var r in itemRenderers.Values)
            {
                if (itemFilter == null || itemFilter(r.DrawingItem))
                {
                    var item = r.DrawingItem;
                    var rendererBounds = r.GetBounds();
                    // Rect.Inflate grows each side by the given amount, so a 100 by 50 bound with
                    // snapDistance 5 becomes 120 by 70 around the same centre. Renderers whose
                    // enlarged bounds miss the point are skipped without asking them for snaps.
                    rendererBounds.Inflate(snapDistance * 2, snapDistance * 2);
                    if (rendererBounds.Contains(pointOnPage))
                    {
                        double distance;
                        var snap = r.GetClosestSnap(pointOnPage, snapDistance, primitive => snapFilter(item, primitive),
                            out distance);
                        if (snap != null && distance < closestDistance)
                        {
                            closestDistance = distance;
                            closestSnap = snap;
                            renderer = r;
                        }
                    }
                }
            }
            return closestSnap;
        }

        /// <summary>
        /// Returns null for an item that has no renderer on this page, instead of throwing.
        /// </summary>
        public IDrawingItemRenderer GetItemRenderer(DrawingDocumentItem item)
        {
            IDrawingItemRenderer itemRenderer;
            if (!itemRenderers.TryGetValue(item, out itemRenderer))
                return null;
            return itemRenderer;
        }

        /// <summary>
        /// The cursor is only refreshed when the requested state actually changes; ShowGridCursor
        /// does the same.
        /// </summary>
        public void HideGridCursor()
        {
            if (needGridCursor)
            {
                needGridCursor = false;
                UpdateGridCursor();
            }
        }

        /// <summary>
        /// Stores the pointer position in page coordinates and refreshes the grid cursor. The
        /// collision overlay is also redrawn on every mouse move.
        /// </summary>
        public void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var positionOnCanvas = e.GetPosition(this);
            var pointOnPage = PointOnCanvasToPage(positionOnCanvas);

            gridCursorPoint = pointOnPage;
            UpdateGridCursor();
            UpdateCollisions();
        }

        /// <summary>
        /// Pushes the new scale to each renderer and redraws selection overlays. Grids are
        /// refreshed as well, because the micro grid's visibility depends on the zoom level.
        /// </summary>
        public void OnZoomLevelChanged()
        {
            var zoomLevel = ParentDocumentControl.ZoomLevel;
            foreach (var kvp in itemRenderers)
            {
                kvp.Value.OnScaleChanged(zoomLevel);
            }
            foreach (var controlsArr in selectionControls.Values)
            {
                foreach (var control in controlsArr)
                {
                    control.InvalidateVisual();
                }
            }
            UpdateGrids();
        }

        /// <summary>
        /// Only a change to the "Pages" property of another page affects this page's zones; other
        /// property names are ignored.
        /// </summary>
        public void OtherPagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Pages")
            {
                UpdateZones();
            }
        }

        /// <summary>
        /// Flips Y against the control height, leaving X unchanged. With Height 500, (10, 100)
        /// becomes (10, 400). The same formula maps in both directions, so PointOnPageToCanvas is
        /// identical.
        /// </summary>
        public Point PointOnCanvasToPage(Point page)
        {
            return new Point(page.X, Height - page.Y);
        }

        public Point PointOnPageToCanvas(Point canvas)
        {
            return new Point(canvas.X, Height - canvas.Y);
        }

        /// <summary>
        /// A rectangle also has its Y flipped at the opposite edge. With Height 500, a rect at Y
        /// 100 with height 50 maps to Y 500 - 100 - 50 = 350, and its size is kept.
        /// </summary>
        public Rect RectOnCanvasToPage(Rect page)
        {
            return new Rect(new Point(page.X, Height - page.Y - page.Height), page.Size);
        }

        public Rect RectOnPageToCanvas(Rect canvas)
        {
            return new Rect(new Point(canvas.X, Height - canvas.Y - canvas.Height), canvas.Size);
        }

        /// <summary>
        /// Each control loses its renderer before it leaves Children, so removed controls keep no
        /// reference to the item's renderer. Unknown items are ignored.
        /// </summary>
        public void RemoveSelectionControlForItem(DrawingDocumentItem item)
        {
            if (selectionControls.ContainsKey(item))
            {
                var controls = selectionControls[item];
                foreach (var drawingItemSelectionControl in controls)
                {
                    drawingItemSelectionControl.ItemRenderer = null;
                    Children.Remove(drawingItemSelectionControl);
                }
                selectionControls.Remove(item);
            }
        }

        public void RemoveSelectionFrameToolControl(SelectionFrameToolControl control)
        {
            Children.Remove(control);
        }

        public void ShowGridCursor()
        {
            if (!needGridCursor)
            {
                needGridCursor = true;
                UpdateGridCursor();
            }
        }

        /// <summary>
        /// Detaches from the document that ParentDocumentControl currently returns and does nothing
        /// when it is null.
        /// </summary>
        public void UnsubscribeFromDocumentEvents()
        {
            if (Document != null)
            {
                Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
                Document.ItemAdded -= DocumentItem_Added;
                Document.ItemRemoving -= DocumentItem_Removing;
                Document.DocumentPageCollectionChanged -= DocumentPageCollectionChanged;
            }
        }

        /// <summary>
        /// The subscriptions on the current page and its document are released here.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (page != null)
                {
                    page.PropertyChanged -= Page_PropertyChanged;
                    page.BeforePropertyChanged -= Page_BeforePropertyChanged;
                    UnsubscribeFromDocumentEvents();
                }
            }
        }

        /// <summary>
        /// Keeps the shadowed sheet border the same size as the rendered canvas.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            border.Width = sizeInfo.NewSize.Width;
            border.Height = sizeInfo.NewSize.Height;
        }

        /// <summary>
        /// A duplicate item is ignored. The control is positioned before it joins Children, and
        /// OnAddedToPage runs last, when the renderer is already registered, wired and in the tree.
        /// </summary>
        private void AddItemRenderer(DrawingDocumentItem item)
        {
            if (itemRenderers.ContainsKey(item))
                return;
            var renderer = CreateItemRenderer(item);
            itemRenderers.Add(item, renderer);
            UpdateRendererControlLocation(renderer);
            renderer.ControlLocationChanged += ItemRenderer_ControlLocationChanged;
            renderer.ControlPointsChanged += ItemRenderer_ControlPointsChanged;
            Children.Add(renderer.Control);
            renderer.OnAddedToPage();
        }

        private void AddRenderersForItems(IEnumerable<DrawingDocumentItem> items)
        {
            foreach (var drawingItem in items)
            {
                AddItemRenderer(drawingItem);
            }
        }

        /// <summary>
        /// The control goes onto the canvas that the renderer reports as its page, which is not
        /// necessarily this one. Its position is taken from the renderer once the control is in
        /// place.
        /// </summary>
        private DrawingItemSelectionControl AddSelectionControlForItem(IDrawingItemRenderer renderer)
        {
            var renderingPage = (DocumentPageControl)renderer.PageRenderer.Control;
            var control = new DrawingItemSelectionControl
            {
                PageControl = renderingPage
            };
            componentCompositionService.SatisfyImportsOnce(control);
            control.ItemRenderer = renderer;
            renderingPage.Children.Add(control);
            UpdateSelectionControlLocation(control);
            return control;
        }

        /// <summary>
        /// The keys are copied first because RemoveItemRenderer removes entries, and changing a
        /// dictionary while enumerating it throws.
        /// </summary>
        private void ClearItemRenderers()
        {
            var removingItems = itemRenderers.Keys.ToArray();
            foreach (var drawingItemProps in removingItems)
            {
                RemoveItemRenderer(drawingItemProps);
            }
        }

        private void CreateBorder()
        {
            border = new Border();
            border.BorderBrush = Brushes.Black;
            border.BorderThickness = new Thickness(0.5);
            // During construction no page is assigned yet, so the background falls back to white
            // until UpdateBorder applies the sheet colour.
            border.Background = new SolidColorBrush(page != null ? page.Document.DocumentOptions.SheetColor : Colors.White);
            // The border ignores hit testing so that clicks reach the canvas and the controls
            // beneath it.
            border.IsHitTestVisible = false;
            border.Effect = new DropShadowEffect
            {
                Color = Colors.DarkGray
            };
            Children.Insert(0, border);
        }

        private void CreateDebugControl()
        {
            // Guards against adding a second overlay and against creating one while debug info is
            // off.
            if (debugInfoControl == null && ShowDebugInfo)
            {
                debugInfoControl = new PageDebugInfoControl(this);
                componentCompositionService.SatisfyImportsOnce(debugInfoControl);
                Children.Add(debugInfoControl);
            }
        }

        private void CreateFrame()
        {
            frame = new PageFrameControl(componentCompositionService, this);
            // Index 3 lands just above the two grids; this call must follow CreateGridControls, or
            // the insert is out of range.
            Children.Insert(3, frame);
        }

        private void CreateGridControls()
        {
            // Both grids are inserted at index 1, so the micro grid, added second, sits below the
            // macro grid and directly above the border.
            macroGrid = new DocumentPageGridControl(DocumentPageGridControlMode.Macro, this);
            componentCompositionService.SatisfyImportsOnce(macroGrid);
            Children.Insert(1, macroGrid);
            microGrid = new DocumentPageGridControl(DocumentPageGridControlMode.Micro, this);
            componentCompositionService.SatisfyImportsOnce(microGrid);
            Children.Insert(1, microGrid);
        }

        private void CreateGridCursor()
        {
            gridCursor = new GridCursor(this);
            componentCompositionService.SatisfyImportsOnce(gridCursor);
            Children.Insert(4, gridCursor);
        }

        private void CreateHighlightedItemsControl()
        {
            highlightedItemsControl = new DrawingHighlightedItemsControl(this);
            componentCompositionService.SatisfyImportsOnce(highlightedItemsControl);
            Children.Insert(3, highlightedItemsControl);
        }

        private IDrawingItemRenderer CreateItemRenderer(DrawingDocumentItem item)
        {
            return drawingItemRendererFactory.CreateRendererForDrawingItem(item, this);
        }

        private void CreatePageCollisionControl()
        {
            pageCollisionControl = new PageCollisionControl(this);
            componentCompositionService.SatisfyImportsOnce(pageCollisionControl);
            Children.Insert(4, pageCollisionControl);
        }

        /// <summary>
        /// The point and primitive snapping controls are composed but not added to Children here.
        /// </summary>
        private void CreatePointSnappingControl()
        {
            pointSnappingControl = new PointSnappingControl(this);
            componentCompositionService.SatisfyImportsOnce(pointSnappingControl);
        }

        private void CreatePrimitiveSnappingControl()
        {
            primitiveSnappingControl = new PrimitiveSnappingControl(this);
            componentCompositionService.SatisfyImportsOnce(primitiveSnappingControl);
        }

        private void CreateZonesControl()
        {
            zoneControl = new ZoneControl(this);
            componentCompositionService.SatisfyImportsOnce(zoneControl);
            Children.Insert(3, zoneControl);
        }

        /// <summary>
        /// A change to document options can affect the sheet colour, grid, frame and zones, so all
        /// of them are refreshed.
        /// </summary>
        private void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateFrame();
            UpdateGrids();
            UpdateZones();
            UpdateBorder();
            UpdateCollisions();
        }

        /// <summary>
        /// Document events cover every page, so only items whose page is this control's page get a
        /// renderer; DocumentItem_Removing filters the same way.
        /// </summary>
        private void DocumentItem_Added(object sender, DrawingDocumentItemEventArgs e)
        {
            if (e.Item.Page == Page)
            {
                AddItemRenderer(e.Item);
            }
        }

        private void DocumentItem_Removing(object sender, DrawingDocumentItemEventArgs e)
        {
            if (e.Item.Page == Page)
            {
                RemoveItemRenderer(e.Item);
            }
        }

        void DocumentPageCollectionChanged(object sender, EventArgs e)
        {
            UpdateZones();
            UpdateCollisions();
        }

        /// <summary>
        /// Tiles a translucent rotated label across the PDF page. Columns start half a tile left of
        /// the edge and continue while left is below the width plus one tile. For example, a width
        /// of 1000 with a 400-wide label gives columns at -200, 200, 600 and 1000. Each cell pushes
        /// a translation and a -45 degree rotation, and the finally block pops both, so a failing
        /// DrawText cannot leave transforms on the context.
        /// </summary>
        private void DrawUnlicencedWatermarkToPdfPage(XGraphics graphics)
        {
            var size = Page.SheetProperties.Size;
            var drawingContext = DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = graphics }, componentCompositionService);
            var fontStyle = new FontStyle { FamilyName = "Century Gothic", Size = 50 };
            var color = Color.FromArgb(128, 128, 128, 128);
            var formattedText = textCachingService.GetFormattedText("Melnotro Designer", fontStyle, color, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left);
            var watermarkWidth = formattedText.Width;
            var watermarkHeight = formattedText.Width;

            for (double left = -watermarkWidth / 2; left < size.Width + watermarkWidth; left += watermarkWidth)
            {
                for (double top = - watermarkHeight / 2; top < size.Height + watermarkHeight; top += watermarkHeight )
                {
                    drawingContext.PushTranslateTransform(left, top);
                    drawingContext.PushRotateTransform(-45);
                    try
                    {
                        drawingContext.DrawText("Melnotro Designer", new Point(0, 0), fontStyle, color, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top);
                    }
                    finally
                    {
                        drawingContext.PopTransform();
                        drawingContext.PopTransform();
                    }
                }
            }
        }

        /// <summary>
        /// With the grid hidden the raw point is used; otherwise the snapping service places it on
        /// the grid for the current GridSize and sheet.
        /// </summary>
        private Point GetGridCursorPos(Point point)
        {
            if (!Page.Document.DocumentOptions.GridVisible)
            {
                return point;
            }

            return gridSnappingSevice.GetPointOnGrid(point, GridSize, Page.SheetProperties);
        }

        /// <summary>
        /// Lazily yields renderers that report being snapped to the target Id. Renderers must not
        /// be added or removed while the result is enumerated, because the dictionary would throw.
        /// </summary>
        private IEnumerable<IDrawingItemRenderer> GetItemsSnappedToTarget(int targetId)
        {
            foreach (var kvp in itemRenderers)
            {
                if (kvp.Value.IsSnappedToItem(targetId))
                    yield return kvp.Value;
            }
        }

        /// <summary>
        /// Moves the renderer's control and every selection control for its item. It then redraws
        /// the primitive snapping overlay when that overlay lists this renderer, and tells items
        /// snapped to it that their target moved.
        /// </summary>
        private void ItemRenderer_ControlLocationChanged(object sender, EventArgs e)
        {
            var renderer = (IDrawingItemRenderer)sender;

            UpdateRendererControlLocation(renderer);

            DrawingItemSelectionControl[] controls;
            if (selectionControls.TryGetValue(renderer.DrawingItem, out controls))
            {
                foreach (var control in controls)
                {
                    UpdateSelectionControlLocation(control);
                }
            }
            if (primitiveSnappingControl.ItemRenderers.FirstOrDefault(ir => ir == renderer) != null)
                primitiveSnappingControl.InvalidateVisual();

            UpdateItemsSnappedToTarget(renderer.DrawingItem.Id);
        }

        /// <summary>
        /// A change to control points only affects items snapped to this one; the renderer's own
        /// position is left as is.
        /// </summary>
        private void ItemRenderer_ControlPointsChanged(object sender, EventArgs e)
        {
            var renderer = (IDrawingItemRenderer)sender;

            UpdateItemsSnappedToTarget(renderer.DrawingItem.Id);
        }

        /// <summary>
        /// Runs before the page property changes, so items can be shifted by anchors while the old
        /// value is still known. For a size change from 800 by 600 to 1000 by 600, each item
        /// receives the vector (200, 0).
        /// </summary>
        private void Page_BeforePropertyChanged(object sender, PagePropertiesChangeEventArgs e)
        {
            if (e.PropertyName == "Size")
            {
                var oldSize = (Size)e.CurrentValue;
                var newSize = (Size)e.NewValue;
                foreach (var item in page.Items)
                {
                    anchorService.ApplyAnchorToPrimitive(item, new Vector(newSize.Width-oldSize.Width, newSize.Height-oldSize.Height));
                }
            }

            // The left and top margin deltas are passed as one vector and the right and bottom
            // deltas, negated, as a second. For example, a right margin going from 20 to 30 gives
            // an X component of -10 in the second vector.
            if (e.PropertyName == "Margin")
            {
                var oldMargin = (Designer.SdDrawing.Interfaces.Data.Document.Page.Margin)e.CurrentValue;
                var newMargin = (Designer.SdDrawing.Interfaces.Data.Document.Page.Margin)e.NewValue;

                foreach (var item in page.Items)
                {
                    anchorService.ApplyAnchorToPrimitive(item, new Vector(newMargin.Left - oldMargin.Left,  newMargin.Top - oldMargin.Top), 
                        -new Vector(newMargin.Right - oldMargin.Right,newMargin.Bottom - oldMargin.Bottom));
                }
            }
        }

        private void Page_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new sheet changes the control size, grids, frame, zones and every item's geometry,
            // so all of them are rebuilt before collisions are redrawn.
            if (e.PropertyName == "SheetProperties")
            {
                UpdateControlSize();
                UpdateGrids();
                UpdateFrame();
                UpdateZones();
                UpdateAllItemsGeometry();
                UpdateCollisions();
            }
            else if (e.PropertyName == "InvalidateCollision")
            {
                // The collision service drops its cached collisions first, so the redraw that
                // follows uses fresh results.
                collisionService.InvalidateCollisions();
                UpdateCollisions();
            }
        }

        private void RemoveDebugControl()
        {
            if (debugInfoControl != null)
            {
                Children.Remove(debugInfoControl);
                debugInfoControl = null;
            }
        }

        /// <summary>
        /// The dictionary entry is removed even when no renderer is found. A found renderer is
        /// unwired and taken out of Children before OnRemovedFromPage and Dispose run.
        /// </summary>
        private void RemoveItemRenderer(DrawingDocumentItem item)
        {
            var renderer = GetItemRenderer(item);
            itemRenderers.Remove(item);
            if (renderer != null)
            {
                renderer.ControlLocationChanged -= ItemRenderer_ControlLocationChanged;
                renderer.ControlPointsChanged -= ItemRenderer_ControlPointsChanged;
                Children.Remove(renderer.Control);
                renderer.OnRemovedFromPage();
                renderer.Dispose();
            }
        }

        private void UpdateAllItemsGeometry()
        {
            foreach (var renderer in itemRenderers.Values)
            {
                // The true argument is passed to every renderer after a sheet change.
                renderer.OnGeometryChanged(true);
            }
        }

        private void UpdateBorder()
        {
            border.Background = new SolidColorBrush(page.Document.DocumentOptions.SheetColor);
        }

        public void UpdateCollisions()
        {
            pageCollisionControl.InvalidateVisual();
        }

        /// <summary>
        /// The control is always exactly the sheet size, and the coordinate helpers rely on Height.
        /// </summary>
        private void UpdateControlSize()
        {
            Width = page.SheetProperties.Size.Width;
            Height = page.SheetProperties.Size.Height;
        }

        private void UpdateDebugInfo()
        {
            debugInfoControl?.InvalidateVisual();
        }

        private void UpdateFrame()
        {
            frame.Width = page.SheetProperties.Size.Width;
            frame.Height = page.SheetProperties.Size.Height;
            frame.InvalidateVisual();
        }

        private void UpdateGridCursor()
        {
            if (needGridCursor)
            {
                gridCursor.Location = GetGridCursorPos(gridCursorPoint);
                // The allowed area is the control minus the sheet margins. With Width 600 and left
                // and right margins of 20, it spans X from 20 to 580.
                var rect = new Rect(new Point(Page.SheetProperties.Margin.Left, Page.SheetProperties.Margin.Top),
                            new Size(Width - Page.SheetProperties.Margin.Left - Page.SheetProperties.Margin.Right,
                                     Height - Page.SheetProperties.Margin.Top - Page.SheetProperties.Margin.Bottom));
                // The cursor is drawn only when the grid is visible, snapping and snap-to-grid are
                // both enabled, and the snapped point falls inside the margin rectangle.
                gridCursor.Visible = needGridCursor &&
                                     Page.Document.DocumentOptions.GridVisible && Page.Document.DocumentOptions.SnapEnabled && Page.Document.DocumentOptions.SnapToGrid &&
                                     rect.Contains(gridCursor.Location);
                gridCursor.GridSize = GridSize;
            }
            else
            {
                gridCursor.Visible = false;
            }
            gridCursor.InvalidateVisual();
            UpdateDebugInfo();
        }

        private void UpdateGrids()
        {
            // Returns quietly while the grids do not exist yet.
            if (microGrid == null || macroGrid == null)
                return;

            var zoomLevel = ParentDocumentControl.ZoomLevel;
            if (!Page.Document.DocumentOptions.GridVisible)
            {
                microGrid.Visibility = Visibility.Collapsed;
                macroGrid.Visibility = Visibility.Collapsed;
                return;
            }
            microGrid.Visibility = Visibility.Visible;
            macroGrid.Visibility = Visibility.Visible;

            macroGrid.InvalidateVisual();

            // Below 70 percent zoom only the macro grid is kept. At 0.5 the micro grid is
            // collapsed, while at 1.0 both grids are drawn.
            if (zoomLevel < 0.7)
            {
                microGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                microGrid.Visibility = Visibility.Visible;
                microGrid.InvalidateVisual();
            }
        }

        private void UpdateItemsSnappedToTarget(int targetId)
        {
            foreach (var renderer in GetItemsSnappedToTarget(targetId))
            {
                renderer.OnSnappingTargetGeometryChanged();
            }
        }

        /// <summary>
        /// ControlLocation is used directly as the canvas Left and Top, with no Y flip here.
        /// </summary>
        private void UpdateRendererControlLocation(IDrawingItemRenderer renderer)
        {
            var control = renderer.Control;
            Point newLocation = renderer.ControlLocation;
            Canvas.SetLeft(control, newLocation.X);
            Canvas.SetTop(control, newLocation.Y);
        }


        /// <summary>
        /// A selection control shares its renderer's top-left corner so the two overlap exactly.
        /// </summary>
        private void UpdateSelectionControlLocation(DrawingItemSelectionControl control)
        {
            Canvas.SetLeft(control, control.ItemRenderer.ControlLocation.X);
            Canvas.SetTop(control, control.ItemRenderer.ControlLocation.Y);
        }

        private void UpdateZones()
        {
            zoneControl.InvalidateVisual();
        }

        /// <summary>
        /// Gives child controls the same composition service used to satisfy this control's
        /// imports.
        /// </summary>
        public IComponentCompositionService GetCompositionService()
        {
            return componentCompositionService;
        }
    }
}
