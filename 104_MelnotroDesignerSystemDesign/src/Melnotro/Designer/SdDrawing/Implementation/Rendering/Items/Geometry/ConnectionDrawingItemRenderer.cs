/*
 * Renders a connection document item on screen and into PDF. It draws a straight line between the
 * item's two connection points, or, while the item is being edited, a polyline through its path
 * points. It offers no control points, snap targets or selection indicators; selection relies on a
 * single line hit test between the two end positions, which UpdateControlPoints rebuilds. The
 * constructor fills the observable property set before it first computes the geometry, then
 * listens to the connection and to document option changes. Each relevant change runs
 * OnGeometryChanged with invalidation, and Dispose detaches both handlers after the base class is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SdDrawing.Implementation.Extensions;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{
    internal class ConnectionDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Reset to an empty array on every geometry update, because connections expose no
        /// draggable control points.
        /// </summary>
        private ControlPointData[] controlPoints;

        public ConnectionDrawingItemRenderer(ConnectionDocumentItem connection, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Connection = connection;

            // Filled before the first geometry update and before subscribing, because
            // ConnectionPropertyChanged filters property names against this set.
            FillObservableProperties(connection);
            OnGeometryChanged(true);

            Connection.PropertyChanged += ConnectionPropertyChanged;

            Connection.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
        }

        public ConnectionDocumentItem Connection { get; }

        /// <summary>
        /// Returns the cached array itself, not a copy; after UpdateControlPoints it is always
        /// empty.
        /// </summary>
        public override ControlPointData[] ControlPoints => controlPoints;

        public override DrawingDocumentItem DrawingItem => Connection;

        public override SelectionIndicatorPrimitive[] SelectionIndicators => CollectionHelper.Empty<SelectionIndicatorPrimitive>();

        /// <summary>
        /// The given locations are not read; the call only rebuilds the geometry from the
        /// connection and redraws.
        /// </summary>
        public override void ApplyControlPointLocations(ControlPointData[] locations)
        {
            OnGeometryChanged(true);
        }

        public override Rect GetBounds()
        {
            return CalculateBoundsImpl();
        }

        public override bool IsDependentFromItem(int itemId)
        {
            return false;
        }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
            {
                this.InvalidateVisual();
            }
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && Connection != null)
            {
                Connection.PropertyChanged -= ConnectionPropertyChanged;
                Connection.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
            }
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            // An empty list, so nothing snaps to a connection.
            return new DrawingItemSnapTargets(new List<DrawingSnapPrimitive>());
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        private Rect CalculateBoundsImpl()
        {
            // While the connection is being created the bounds are default(Rect), a zero-size rect
            // at (0, 0), so the control location becomes the origin.
            if (Connection.IsCreating)
            {
                return default(Rect);
            }
            // The two-point Rect constructor orders the corners itself: first (30, 10) and second
            // (10, 40) give X 10, Y 10, width 20 and height 30.
            return new Rect(Connection.FirstPosition, Connection.SecondPosition);
        }

        private void ConnectionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only property names in the observable set trigger an update; if that set is null, no
            // change does.
            if (ObservableProperties?.Contains(e.PropertyName) == true)
            {
                OnGeometryChanged(true);
            }
        }

        private void Document_DocumentOptionsChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Redraws only on a change to the line style settings, and only when the connection's
            // style uses a dash-pattern or thickness preset id.
            if (e.PropertyName == nameof(Connection.Document.DocumentOptions.LineStyleSettings))
            {
                if (Connection.LineStyle.DashPatternPresetId != null || Connection.LineStyle.ThicknessPresetId != null)
                {
                    OnGeometryChanged(true);
                }
            }
        }

        /// <summary>
        /// Tests up, down, left and right in that order and returns the first match; a vector that
        /// matches none yields "ERR" followed by the vector's text.
        /// </summary>
        private string GetConnectionPointDirection(Vector direction)
        {
            if (direction.IsUp())
            {
                return "UP";
            }
            else if (direction.IsDown())
            {
                return "DOWN";
            }
            else if (direction.IsLeft())
            {
                return "LEFT";
            }
            else if (direction.IsRight())
            {
                return "RIGHT";
            }
            return $"ERR {direction}";
        }

        private string GetCornerPointInformation(CornerPointItem pointData)
        {
            // The position with two decimals, followed by the direction label, for example
            // 12.50,3.00 [UP ].
            return $"{pointData.Position.X:0.00},{pointData.Position.Y:0.00} [{GetConnectionPointDirection(pointData.Direction)} ]";
        }

        private void Render(DrawingContextWrapper context)
        {
            // Nothing is drawn while the parent connection is in editing mode.
            var connectItem = Connection.Parent as ConnectionDocumentItem;
            if (connectItem?.IsEditing == true)
            {
                return;
            }
            // The styles are cloned so that the selection choice and the error color below do not
            // change the item's own LineStyle or SelectedStyle.
            LineStyle lineStyle = Connection.LineStyle.Clone();
            if (Connection.IsSelected)
            {
                lineStyle = Connection.SelectedStyle.Clone();
            }

            if (Connection.IsError)
            {
                // The error color replaces the color of whichever style was chosen, selected or
                // not.
                lineStyle.Color = System.Windows.Media.Colors.OrangeRed;
            }

            // A second style with the selection-area thickness, drawn along the same segments as
            // the visible line.
            var lineSelectionDefaultStyle = RenderingDefaults.DefaultTransparentLineStyle.Clone();
            lineSelectionDefaultStyle.Thickness = RenderingDefaults.Connection.DefaultSelectionAreaThickness;

            // While editing with path points, each consecutive pair becomes one segment: n points
            // give n - 1 segments, and fewer than two points give none. Editing without path
            // points falls through to the straight line.
            if (Connection.PathPoints != null && Connection.IsEditing)
            {
                for (int i = 0; i < Connection.PathPoints.Length - 1; i++)
                {
                    Point screenPointFrom = PageRenderer.PointOnPageToCanvas(Connection.PathPoints[i].Position);
                    Point screenPointTo = PageRenderer.PointOnPageToCanvas(Connection.PathPoints[i + 1].Position);
                    context.DrawLine(screenPointFrom, screenPointTo, lineStyle);
                    context.DrawLine(screenPointFrom, screenPointTo, lineSelectionDefaultStyle);
                }
                return;
            }

            // Branch connections draw nothing here.
            if (Connection.IsBranch)
            {
                return;
            }

            ConnectionPointDocumentItem firstPoint = Connection.FirstPoint;
            ConnectionPointDocumentItem secondPoint = Connection.SecondPoint;
            // The straight line runs between the points' ConnectToPosition values, converted from
            // page to canvas coordinates.
            Point screenPoint1 = PageRenderer.PointOnPageToCanvas(firstPoint.ConnectToPosition);
            Point screenPoint2 = PageRenderer.PointOnPageToCanvas(secondPoint.ConnectToPosition);
            // The selection-area line is drawn first so the visible line lies on top of it.
            context.DrawLine(screenPoint1, screenPoint2, lineSelectionDefaultStyle);

            context.DrawLine(screenPoint1, screenPoint2, lineStyle);
        }

        private void RenderConnectionHighlight(DrawingContextWrapper context, Point point)
        {
            Point screenPoint = PageRenderer.PointOnPageToCanvas(point);
            // The highlight glyph is a square one grid cell wide, centered on the point by
            // RenderGlyph.
            double gridSize = PageRenderer.Page.Document.DocumentOptions.GridSize;
            Size glyphSize = new Size(gridSize, gridSize);
            RenderGlyph(screenPoint, glyphSize, (rect, size) => context.DrawRoundedRectangle(
                rect: rect,
                radius: size,
                lineStyle: RenderingDefaults.ModuleEntry.OpenEnd.AcceptingLineStyle,
                fillStyle: RenderingDefaults.ModuleEntry.OpenEnd.AcceptingFillStyle));
        }

        private void RenderDebugInformation(DrawingContextWrapper context)
        {
            Point p1 = Connection.FirstPosition;
            Point p2 = Connection.SecondPosition;
            // Labels are shifted 15 page units down before conversion to canvas coordinates; a
            // missing point prints an empty id.
            p1.Offset(0, 15);
            p2.Offset(0, 15);

            context.DrawText($"C:{Connection.Id},P:{Connection.FirstPoint?.Id}", PageRenderer.PointOnPageToCanvas(p1), RenderingDefaults.DefaultFontStyle,
                        System.Windows.Media.Colors.CornflowerBlue, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top);
            context.DrawText($"C:{Connection.Id},P:{Connection.SecondPoint?.Id}", PageRenderer.PointOnPageToCanvas(p2), RenderingDefaults.DefaultFontStyle,
                        System.Windows.Media.Colors.CornflowerBlue, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top);
        }

        private void RenderGlyph(Point screenPoint, Size glyphSize, Action<Rect, Size> renderAction)
        {
            // Moves the top-left corner back by half the glyph size so the rect is centered: point
            // (100, 50) with size 10 by 10 gives a rect at (95, 45).
            Vector offset = new Vector(-glyphSize.Width / 2, -glyphSize.Height / 2);
            Point rectTopLeft = screenPoint;
            rectTopLeft.Offset(offset.X, offset.Y);
            renderAction(new Rect(rectTopLeft, glyphSize), glyphSize);
        }

        private void UpdateControlLocation()
        {
            var bounds = CalculateBoundsImpl();
            ControlLocation = bounds.TopLeft;
        }

        private void UpdateControlPoints()
        {
            // Control points are always empty for connections; only the hit-test data varies.
            controlPoints = CollectionHelper.Empty<ControlPointData>();
            if (Connection.IsEditing || Connection.IsBranch)
            {
                // No hit-test data while editing or for a branch, so the connection cannot be hit
                // in those states.
                HitTestData = CollectionHelper.Empty<HitTestData>();
            }
            else
            {
                // One segment hit test between FirstPosition and SecondPosition, as wide as the
                // selection-area thickness.
                HitTestData = new[]
                {
                    new HitTestData(new ControlLineSegmentData() {Point1Index = 0},
                    new LineHitTest(Connection.FirstPosition, Connection.SecondPosition, RenderingDefaults.Connection.DefaultSelectionAreaThickness))
                };
            }
            // Listeners are notified even though only the hit-test data can differ between calls.
            OnControlPointsChanged();
        }

        private void WriteItemDebugInfo(DrawingDocumentItem item, string prefix)
        {
            if (item is ConnectionPointDocumentItem)
            {
                var point = (ConnectionPointDocumentItem)item;
            }
            if (item is ConnectionDocumentItem)
            {
                var connection = (ConnectionDocumentItem)item;
            }
        }
    }
}
