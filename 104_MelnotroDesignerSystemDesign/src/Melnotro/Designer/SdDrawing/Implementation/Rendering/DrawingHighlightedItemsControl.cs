/*
 * Draws outlines for one page's highlighted items in a layer placed over that page's control. It
 * listens to HighlightedItemsChanged on the editing service, reached through the page control's
 * parent document control and its OwnerUI. Each change invalidates the layer and moves it to the
 * end of the page control's Children, so it is drawn after the page content. OnRender sizes the
 * layer to the sheet, looks up the page in the highlighted-items dictionary and draws each
 * primitive in page coordinates. Dispose removes the subscription.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Implementation.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Highlighting;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering
{
    internal class DrawingHighlightedItemsControl : FrameworkElement, IDisposable
    {
        /// <summary>
        /// Thickness is divided by (1 + zoom), and points get three times the base. For example, at
        /// zoom 1 a line is 2.5 and a point is 7.5; at zoom 3 a line is 1.25.
        /// </summary>
        private const double BaseThickness = 5; //pixels

        [Import]
        private IComponentCompositionService componentCompositionService;
        [Import]
        private IArcRenderingHelper arcRenderingHelper;

        /// <summary>
        /// The parent document control's OwnerUI must already be set, because it is used here to
        /// subscribe.
        /// </summary>
        public DrawingHighlightedItemsControl(DocumentPageControl pageControl)
        {
            PageControl = pageControl;
            PageControl.ParentDocumentControl.OwnerUI.Editing.HighlightedItemsChanged += OnHighlightedItemsChanged;
        }

        private void OnHighlightedItemsChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
            // Removing the layer and adding it again puts it last among the page control's
            // children, above anything added since.
            PageControl.Children.Remove(this);
            PageControl.Children.Add(this);
        }

        public DocumentPageControl PageControl { get; private set; }

        private DrawingDocumentPage Page => PageControl.Page;

        private void UpdateControlSize()
        {
            Width = Page.SheetProperties.Size.Width;
            Height = Page.SheetProperties.Size.Height;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            try
            {
                // The layer is resized on every render, so it follows changes to the sheet size.
                UpdateControlSize();
                var renderingContext = new RenderingContext() { ScreenDrawingContext = drawingContext };
                var drawingContextWrapper = DrawingContextWrapper.CreateInPageCoords(renderingContext, PageControl, componentCompositionService);
                var editing = PageControl.ParentDocumentControl.OwnerUI.Editing;
                var highlightedItemsDictionary = editing.HighlightedItems;
                if (highlightedItemsDictionary != null && highlightedItemsDictionary.ContainsKey(Page))
                {
                    var highlightedItems = highlightedItemsDictionary[Page];
                    foreach (var item in highlightedItems)
                    {
                        var style = new LineStyle
                        {
                            Color = Color.FromArgb(0xff, 0xff, 0x80, 0x00),
                            Thickness = BaseThickness * (item.PrimitiveType == HighlightingPrimitiveType.Point ? 3 : 1) / (1 + PageControl.ParentDocumentControl.ZoomLevel)
                        };

                        // A point is drawn as a zero-length line at its single coordinate. A line
                        // uses two points, and a rectangle closes four edges through four points
                        // in order.
                        if (item.PrimitiveType == HighlightingPrimitiveType.Point)
                        {
                            drawingContextWrapper.DrawLine(item.Points[0], item.Points[0], style);
                        }
                        else if (item.PrimitiveType == HighlightingPrimitiveType.Line)
                        {
                            drawingContextWrapper.DrawLine(item.Points[0], item.Points[1], style);
                        }
                        else if (item.PrimitiveType == HighlightingPrimitiveType.Rectangle)
                        {
                            drawingContextWrapper.DrawLine(item.Points[0], item.Points[1], style);
                            drawingContextWrapper.DrawLine(item.Points[1], item.Points[2], style);
                            drawingContextWrapper.DrawLine(item.Points[2], item.Points[3], style);
                            drawingContextWrapper.DrawLine(item.Points[3], item.Points[0], style);
                        }
                        else if (item.PrimitiveType == HighlightingPrimitiveType.Arc)
                        {
                            var arc = item.Arc;
                            // Arcs are drawn directly on the real context, so their points are
                            // converted with PointOnPageToCanvas instead of going through the
                            // page-coordinate wrapper.
                            arcRenderingHelper.DrawArc(drawingContextWrapper.RealContext, style,
                                PageControl.PointOnPageToCanvas(arc.Center), arc.Radius,
                                PageControl.PointOnPageToCanvas(arc.StartPoint),
                                PageControl.PointOnPageToCanvas(arc.MiddlePoint),
                                PageControl.PointOnPageToCanvas(arc.EndPoint));
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                }
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            PageControl.ParentDocumentControl.OwnerUI.Editing.HighlightedItemsChanged -= OnHighlightedItemsChanged;
        }
    }
}
