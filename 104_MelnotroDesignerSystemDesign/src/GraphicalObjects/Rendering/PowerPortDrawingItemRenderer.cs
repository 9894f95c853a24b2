/*
 * Draws a power port as a circle outline inside its Rect, rotated about the centre when Rotation
 * is non-zero, on screen or into a PDF. Four control points sit at the rect's corners. Applying
 * dragged points replaces the Rect with the span of the diagonal that holds the active point. The
 * item's property changes and document option changes are handled the same way as for other item
 * renderers: a repaint alone for observable names, otherwise a geometry rebuild. The only snap
 * target is the port's observable point, if it has one.
 */
#region Usings

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Undo;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{    
    internal sealed class PowerPortDrawingItemRenderer : DrawingItemRendererBase
    {
        #region ControlPoint fields

        /// <summary>
        /// Cached corners with indices 0 to 3, running clockwise from the top-left. GetNewBounds
        /// relies on this order.
        /// </summary>
        private ControlPointData[] controlPoints;

        #endregion
        
        #region Construction

        public PowerPortDrawingItemRenderer(PowerPortDocumentItem powerPort, IDrawingPageRenderer pageRenderer) 
            : base(pageRenderer)
        {
            PowerPort = powerPort;

            FillObservableProperties(powerPort);
            OnGeometryChanged(true);

            PowerPort.PropertyChanged += OnPropertyChanged;
            PowerPort.Document.DocumentOptionsChanged += OnDocumentOptionsChanged;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && PowerPort != null)
            {
                PowerPort.PropertyChanged -= OnPropertyChanged;
                PowerPort.Document.DocumentOptionsChanged -= OnDocumentOptionsChanged;
            }
        }
        #endregion

        #region Properties

        public PowerPortDocumentItem PowerPort { get; }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                if (controlPoints.IsNullOrEmpty())
                {
                    UpdateControlPoints();
                }

                return controlPoints;
            }
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // The outline follows the unrotated Rect and closes by repeating the top-left
                // corner.
                return new[]
                {
                    new SelectionIndicatorPrimitive()
                    {
                        Points = new[]
                        {
                            PowerPort.Rect.TopLeft,
                            PowerPort.Rect.TopRight,
                            PowerPort.Rect.BottomRight,
                            PowerPort.Rect.BottomLeft,
                            PowerPort.Rect.TopLeft
                        }
                    }
                };
            }
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return PowerPort; }
        }

        #endregion

        #region Private methods

        private void UpdateControlPoints()
        {
            // Indices 0 and 2, and 1 and 3, are opposite corners, so each pair spans the whole
            // rect.
            controlPoints = new[]
            {
                new ControlPointData() { Index = 0, Location = this.PowerPort.Rect.TopLeft},
                new ControlPointData() { Index = 1, Location = this.PowerPort.Rect.TopRight},
                new ControlPointData() { Index = 2, Location = this.PowerPort.Rect.BottomRight},
                new ControlPointData() { Index = 3, Location = this.PowerPort.Rect.BottomLeft},
            };

            OnControlPointsChanged();
        }

        private void UpdateControlLocation()
        {
            var bounds = this.PowerPort.Rect;

            ControlLocation = bounds.TopLeft;
        }

        private Rect GetNewBounds(ControlPointData[] points)
        {
            // Casting to a nullable lets FirstOrDefault return null when no point is active,
            // instead of a default point.
            var activePoints = from p in points.Cast<ControlPointData?>()
                               where p.Value.Active
                               select p;

            var selectedPoint = activePoints.FirstOrDefault();

            if (!selectedPoint.HasValue)
            {
                // With no active point, the 0–2 diagonal is used.
                return new Rect(points[0].Location, points[2].Location);
            }

            var point = selectedPoint.Value;
            // Dragging corner 0 or 2 keeps the 0–2 diagonal, and dragging 1 or 3 uses 1–3. Rect
            // spans two points in either order: (10,0) and (0,8) give x 0, y 0, width 10, height
            // 8. Any other index throws.
            switch (point.Index)
            {
                case 0:
                case 2:
                    return new Rect(points[0].Location, points[2].Location);
                case 1:
                case 3:
                    return new Rect(points[1].Location, points[3].Location);
                default:
                    throw new Exception();
            }
        }

        private void Render(DrawingContextWrapper context)
        {
            var rect = this.PageRenderer.RectOnPageToCanvas(this.PowerPort.Rect);

            var glyph = Glyphs.PowerPort.GetGlyph(PowerPortGlyph.Circle);

            // The same non-zero test guards the pop below, so the push and the pop stay paired.
            if (this.PowerPort.Rotation != 0)
            {
                var center = rect.Location + 0.5 * (Vector)rect.Size;

                context.PushTransform(new RotateTransform(-Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.RotationHelper.GetViewRotationValue(this.PowerPort.Rotation), center.X, center.Y));
            }

            // A null fill style means only the circle's outline is drawn.
            context.DrawGlyph(rect, glyph, this.PowerPort.LineStyle, null);

            if (this.PowerPort.Rotation != 0)
            {
                context.PopTransform();
            }
        }

        #endregion

        private void OnDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "LineStyleSettings")
                return;

            // A repaint happens only when the port's line style uses a dash or thickness preset,
            // whose values come from the document's line style settings.
            if (PowerPort.LineStyle.DashPatternPresetId.HasValue || PowerPort.LineStyle.ThicknessPresetId.HasValue)
                OnGeometryChanged(true);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ObservableProperties?.Contains(e.PropertyName) == true)
                InvalidateVisual();
            else
                OnGeometryChanged(true);
        }

        #region Override methods

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Arrays that do not hold exactly four points are ignored, leaving the Rect unchanged.
            if (points.Length == 4)
            {
                var newBounds = GetNewBounds(points);
                this.PowerPort.Rect = newBounds;
            }
        }

        public override Rect GetBounds()
        {
            return this.PowerPort.Rect;
        }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
                InvalidateVisual();
        }

        public override void RenderToPdf(XGraphics context)
        {
            // PDF output goes through the same private Render as screen output.
            Render(DrawingContextWrapper.Create(new RenderingContext() { PdfDrawingContext = context }, CompositionService));
        }

        protected override DrawingItemSnapTargets GetPossibleSnapTargets()
        {
            var snaps = new[]
            {
                new DrawingSnapPrimitive
                {
                    // If there is no observable point, the snap has an empty point list, so it
                    // offers nothing to snap to.
                    Id = "Bottom",
                    SnapType = DrawingSnapType.Point,
                    Points = PowerPort.ObservablePoint.HasValue ? new[] { PowerPort.ObservablePoint.Value } : new Point[0]
                },
            };
            return new DrawingItemSnapTargets(snaps);
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext() { ScreenDrawingContext = drawingContext }, this.CompositionService));
        }
        #endregion
    }
}
