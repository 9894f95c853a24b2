/*
 * Draws a connection point on the WPF screen or into a PDF. Both targets go through one private
 * Render, which picks one of four looks: a rotated end glyph, a junction circle, a transparent
 * rectangle for visual-type points, or a preview while the point is being created or edited. The
 * constructor stores the item, captures its observable properties, computes geometry once, and
 * then subscribes to item and document-option changes. Each such change reruns OnGeometryChanged,
 * which signals a control-point change, queues a repaint and rebuilds the rectangular hit-test
 * area. Selection outlines and dependency checks are delegated to GraphicConnectionHelper and the
 * editor's current selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Implementation.Extensions;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;
using Rt_SystemDesign;
using LineStyle = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle;
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    internal class ConnectionPointDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Typed reference to the same object exposed as DrawingItem; rendering, bounds and hit
        /// testing read connection-specific members through it. It stays null if only the
        /// single-argument constructor runs.
        /// </summary>
        private ConnectionPointDocumentItem connectionPoint;

        public ConnectionPointDrawingItemRenderer(IDrawingPageRenderer pageRenderer) 
            : base(pageRenderer)
        {
        }

        public ConnectionPointDrawingItemRenderer(ConnectionPointDocumentItem connectionPoint, IDrawingPageRenderer pageRenderer) 
            : this(pageRenderer)
        {
            this.connectionPoint = connectionPoint;
            // DrawingItem must be set before the subscriptions below, because they are attached
            // through it.
            DrawingItem = connectionPoint;

            FillObservableProperties(connectionPoint);

            // Builds the initial hit-test rectangle and queues the first render before any change
            // event can arrive.
            OnGeometryChanged(true);
            DrawingItem.PropertyChanged += ConnectionPointPropertyChanged;
            DrawingItem.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }

        public override ControlPointData[] ControlPoints
        {
            get { return CollectionHelper.Empty<ControlPointData>(); }
        }

        public override DrawingDocumentItem DrawingItem { get; }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // When the helper says no outline is needed, an empty array is returned and
                // nothing is drawn for selection.
                if (!GraphicConnectionHelper.IsNeedSelectionIndicator(connectionPoint))
                {
                    return CollectionHelper.Empty<SelectionIndicatorPrimitive>();
                }
                
                var bounds = connectionPoint.GetBounds();
                // Repeating TopLeft at the end closes the outline into a five-point polygon; the
                // corners come straight from the item's bounds, in page coordinates.
                return new[]
                {
                    new SelectionIndicatorPrimitive
                    {
                        Points = new[]
                        {
                            bounds.TopLeft,
                            bounds.TopRight,
                            bounds.BottomRight,
                            bounds.BottomLeft,
                            bounds.TopLeft
                        }
                    }
                };
            }
        }

        public override void ApplyControlPointLocations(ControlPointData[] locations)
        {
            
        }

        public override Rect GetBounds()
        {
            return connectionPoint.GetBounds();
        }

        /// <summary>
        /// Returns true when this point must be treated as tied to the item with the given id; both
        /// casts expect connection items.
        /// </summary>
        public override bool IsDependentFromItem(int itemId)
        {
            var item = connectionPoint.Page.GetItemById(itemId);

            // With exactly one selected item that starts a branch, this point depends on the
            // selection's branch when it lies on that branch, or when it is a junction and one of
            // its connected branches matches the looked-up item.
            if (UI.Editing.SelectedItems.Length == 1 && GraphicConnectionHelper.IsStartOfConnectionBranch((ConnectionDocumentItemBase)UI.Editing.SelectedItems[0]))
            {
                return GraphicConnectionHelper.IsBranchSame((ConnectionDocumentItemBase)UI.Editing.SelectedItems[0], connectionPoint)
                       || (connectionPoint.IsJunction && connectionPoint.ConnectedBranches.Any(branch => GraphicConnectionHelper.IsBranchSame(branch, item)));
            }
            
            // Otherwise this point depends on the item only when both belong to the same
            // connection.
            return GraphicConnectionHelper.IsConnectionSame((ConnectionDocumentItemBase)item, connectionPoint);
        }

        /// <summary>
        /// The invalidate flag is ignored here; every call repaints and refreshes hit testing.
        /// </summary>
        public override void OnGeometryChanged(bool invalidate)
        {
            OnControlPointsChanged();
            InvalidateVisual();
            UpdateHitTestData();
        }

        public override void RenderToPdf(XGraphics context)
        {
            // The rendering context carries only the PDF target, so the shared Render writes to
            // the PDF alone.
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            // The rendering context carries only the screen target, so the shared Render draws on
            // screen alone.
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        private void ConnectionPointPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnGeometryChanged(true);
        }

        private void Document_DocumentOptionsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnGeometryChanged(true);
        }

        /// <summary>
        /// Draws a square whose side is circleRadius, centred on the point, and passes the same
        /// size as the rounding argument. Example: side 6 at position (100,50) gives a square from
        /// (97,47), sized 6×6 on the page, before conversion to canvas.
        /// </summary>
        private void DrawConnectionCircle(DrawingContextWrapper context, double circleRadius, LineStyle lineStyle, FillStyle fillStyle)
        {
            var rectSize = new Size(circleRadius, circleRadius);
            var rectLocation = connectionPoint.Position;
            rectLocation.Offset(-rectSize.Width / 2, -rectSize.Height / 2);
            // Lifts this element above sibling elements with a lower z-index in its panel.
            Panel.SetZIndex(this, 1);

            context.DrawRoundedRectangle(PageRenderer.RectOnPageToCanvas(new Rect(rectLocation, rectSize)), rectSize, lineStyle, fillStyle);
        }

        /// <summary>
        /// The checks run in a fixed order and the first match returns: ends with a non-zero
        /// direction, then junctions, then visual-type points, then creation or editing. A point
        /// matching none of them draws nothing.
        /// </summary>
        private void Render(DrawingContextWrapper context)
        {
            var screenPoint = PageRenderer.PointOnPageToCanvas(connectionPoint.Position);

            Panel.SetZIndex(this, 1);

            // Cloned so that the thickness and selection changes below do not write back into the
            // item's own style.
            LineStyle lineStyle = connectionPoint.LineStyle.Clone();

            var fillStyle = RenderingDefaults.DefaultConnectionPointFillStyle.Clone();

            // When the point is selected, the selected style replaces the normal look, but the
            // normal thickness is kept.
            if (connectionPoint.IsSelected)
            {
                var thickness = lineStyle.Thickness;
                lineStyle = connectionPoint.SelectedStyle.Clone();
                lineStyle.Thickness = thickness;
            }

            // The fill takes the stroke colour, so glyphs and circles appear solid in a single
            // colour.
            fillStyle.Color = lineStyle.Color;

            // An end point whose direction is zero does not return here; it falls through to the
            // later checks.
            if ((connectionPoint.IsOpenEnd || connectionPoint.IsClosedEnd)
                && !connectionPoint.Direction.IsZero())
            {
                RenderConnectionDirect(connectionPoint.Direction, context, screenPoint, lineStyle, fillStyle);
                return;
            }

            if (connectionPoint.IsJunction)
            {
                DrawConnectionCircle(context, RenderingDefaults.Connection.JunctionSize, lineStyle, fillStyle);
                return;
            }

            if (connectionPoint.ConnectionItemType == ConnectionDrawingItemTypes.Visual)
            {
                var rect = PageRenderer.RectOnPageToCanvas(connectionPoint.GetBounds());
                context.DrawRectangle(rect, RenderingDefaults.DefaultTransparentLineStyle, RenderingDefaults.DefaultTransparentFillStyle);
                return;
            }

            // While the point is being created or edited, a circle marks a pinned point, and a
            // fixed-thickness line runs from ConnectToPosition to the point.
            if ((connectionPoint.IsCreating || connectionPoint.IsEditing))
            {
                if (connectionPoint.PinItem != null)
                {
                    DrawConnectionCircle(context, RenderingDefaults.Connection.JunctionSize, lineStyle, fillStyle);
                }

                if (!connectionPoint.Direction.IsZero())
                {
                    var connectTo = PageRenderer.PointOnPageToCanvas(connectionPoint.ConnectToPosition);
                    lineStyle.Thickness = RenderingDefaults.Connection.DirectionLineThickness;
                    context.DrawLine(connectTo, screenPoint, lineStyle);
                }
            }
        }

        /// <summary>
        /// Chooses the opposite glyph: a Female entry gets the Male glyph, and any other entry type
        /// gets the Female glyph.
        /// </summary>
        private ConnectionGlyph GetConnectionGlyphByEntryType()
        {
            return connectionPoint.EntryType == EntryType.Female
                   ? ConnectionGlyph.Male
                   : ConnectionGlyph.Female;
        }

        private void RenderConnectionDirect(Vector direction, DrawingContextWrapper context, Point screenPoint, LineStyle lineStyle, FillStyle fillStyle)
        {
            // On the path from Render this condition holds, so end glyphs use the module entry's
            // horizontal size.
            var glyphSize = connectionPoint.IsClosedEnd || connectionPoint.IsOpenEnd
                   ? RenderingDefaults.ModuleEntry.HorizontalSize
                   : connectionPoint.GetMatedSize();

            // Rotates about the screen point by the angle between Vectors.Left and the direction,
            // converted from radians to degrees; for example, π/2 becomes 90.
            context.PushRotateTransform(direction.GetAngleCcw(Vectors.Left) / Math.PI * 180, screenPoint.X, screenPoint.Y);

            RenderGlyph(screenPoint, glyphSize, (rect, size) =>
                context.DrawGlyph(rect, lineStyle: lineStyle, fillStyle: fillStyle, glyph: GraphicalObjects.Implementation.Glyph.Glyphs.Connection.GetGlyph(GetConnectionGlyphByEntryType())));

            // Pops the rotation pushed above, so later drawing on this context is not rotated.
            context.PopTransform(); 
        }

        /// <summary>
        /// Centres a glyph-sized rectangle on the point before handing it to the action. Example:
        /// point (40,20) with size 10×6 gives a rectangle at (35,17) sized 10×6.
        /// </summary>
        private void RenderGlyph(Point screenPoint, Size glyphSize, Action<Rect, Size> renderAction)
        {
            var rectLocation = screenPoint;
            rectLocation.Offset(-glyphSize.Width / 2, -glyphSize.Height / 2);
            renderAction(new Rect(rectLocation, glyphSize), glyphSize);
        }

        /// <summary>
        /// Replaces the hit-test data with one rectangle test covering the item's current bounds.
        /// </summary>
        private void UpdateHitTestData()
        {
            HitTestData = new[]
            {
                new HitTestData(connectionPoint, new RectHitTest(GetBounds()))
            };
        }
    }
}
