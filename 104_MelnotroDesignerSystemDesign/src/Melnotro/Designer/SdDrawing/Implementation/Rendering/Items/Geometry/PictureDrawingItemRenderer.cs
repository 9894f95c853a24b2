/*
 * Draws a picture item (its bitmap or, without one, a bordered placeholder) on screen and into
 * PDF, turned by the picture's rotation about its centre, and lets it be resized through four
 * corner control points. All geometry comes from Picture.Rect: GetBounds rotates that rectangle
 * and takes the axis-aligned bounds, and the control points and control location are taken from
 * those bounds. ApplyControlPointLocations goes the other way: it builds new bounds from the
 * dragged points, optionally keeps the aspect ratio, then maps them back through the inverse
 * rotation into Picture.Rect. Any picture property change reruns OnGeometryChanged, and a
 * MaintainAspectRatio change first reshapes the rectangle.
 */
using System;
using System.Windows.Media;
using PdfSharp.Drawing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Common.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Services.Picture;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Point = System.Windows.Point;
using System.Windows;
using System.ComponentModel;
using Melnotro.Designer.SdDrawing.Implementation.Lib.Logic.Commands.Geometry;
using System.Linq;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{

    using Math = System.Math;
    internal class PictureDrawingItemRenderer : DrawingItemRendererBase
    {
        IDrawingDocumentUiService drawingDocumentUiService;
        IPictureService pictureService;
        /// <summary>
        /// Four corner entries in top-left, top-right, bottom-right, bottom-left order, rebuilt on
        /// each geometry change.
        /// </summary>
        ControlPointData[] controlPoints;

        public PictureDrawingItemRenderer(PictureDocumentItem picture, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Picture = picture;

            // Fills the control points and control location before any handler is attached, so the
            // ControlPoints getter has data from the start.
            OnGeometryChanged(true);

            if (Picture != null)
            {
                Picture.PropertyChanged += PicturePropertyChanged;
                // Subscribes to the document only when the picture belongs to one; Dispose checks
                // the same condition before unsubscribing.
                if (Picture.Document != null)
                    Picture.Document.PropertyChanged += Document_PropertyChanged;
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
                if (Picture != null)
                {
                    Picture.PropertyChanged -= PicturePropertyChanged;
                    if (Picture.Document != null)
                        Picture.Document.PropertyChanged -= Document_PropertyChanged;
                }
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return Picture; }
        }

        public PictureDocumentItem Picture { get; private set; }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();

            if (invalidate)
                InvalidateVisual();
        }

        public Interfaces.UI.IDrawingDocumentUiService DrawingDocumentUiService
        {
            // Resolved lazily and cached; a null result is retried on the next access, and the
            // same holds for PictureService below.
            get { return drawingDocumentUiService ?? (drawingDocumentUiService = CompositionService.TryResolve<Interfaces.UI.IDrawingDocumentUiService>()); }
        }

        public IPictureService PictureService
        {
            get { return pictureService ?? (pictureService = CompositionService.TryResolve<IPictureService>()); }
        }

        void Render(DrawingContextWrapper context)
        {
            // location is the rotated bounds and pictureRect the unrotated rectangle, both in
            // canvas coordinates. Rotating a rectangle about its own centre keeps that centre, so
            // both share one centre, and the bitmap drawn in pictureRect turns in place under the
            // pushed transform.
            Rect location = PageRenderer.RectOnPageToCanvas(GetBounds());
            Rect pictureRect = PageRenderer.RectOnPageToCanvas(Picture.Rect);

            if (Picture.Rotation != PictureRotation.None)
            {
                //Pass rendering context with rotate transform based on location property
                Point center = location.Location + 0.5 * (Vector)location.Size;
                // Uses the negated view rotation value, the same angle GetRotationTransform uses,
                // so the drawing matches the bounds and control points.
                context.PushTransform(new RotateTransform(-RotationHelper.GetViewRotationValue(Picture.Rotation), center.X, center.Y));
            }

            if (Picture.Bitmap != null)
            {
                context.DrawBitmap(pictureRect, Picture.Bitmap);
            }
            else
            {
                // Without a bitmap, a transparent rectangle with the page-border style marks the
                // picture's area.
                context.DrawRectangle(pictureRect, RenderingDefaults.PageBorderLineStyle, RenderingDefaults.TransparentFill);
            }

            // Uses the same condition as the push, so each pushed transform is popped once and
            // later drawing is not rotated.
            if (Picture.Rotation != PictureRotation.None)
            {
                //Restore original context by popping rotate transform
                context.PopTransform();
            }

            // While the picture is being created, a dashed blue outline is drawn over the
            // unrotated rectangle, after the rotation has been popped.
            if (Picture.InCreation && Picture.Document != null)
            {
                int dotSize = 3;

                // The outline thickness is 1 divided by the zoom level, so it stays the same width
                // on screen; at zoom 2 the thickness is 0.5 page units.
                double zoom = DrawingDocumentUiService.GetDocumentUi(Picture.Document).GetPageRenderer(Picture.Page).ParentDocumentControl.ZoomLevel;

                var lineStyle = new LineStyle
                {
                    Color = Colors.Blue,
                    Thickness = 1 / zoom,
                    DashPattern = new double[] { dotSize, dotSize }
                };

                context.DrawRectangle(pictureRect, lineStyle, RenderingDefaults.TransparentFill);
            }
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        void UpdateControlLocation()
        {
            Rect bounds = CalculateBoundsImpl();
            ControlLocation = bounds.TopLeft;
        }

        private void PicturePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The aspect ratio is enforced only when that flag changes, but every property change,
            // whatever its name, refreshes geometry and redraws.
            if (e.PropertyName == "MaintainAspectRatio")
                MaintainAspectRatio();

            OnGeometryChanged(true);
        }

        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        void UpdateControlPoints()
        {
            // Uses the rotated bounds rather than Picture.Rect, so the handles sit on the corners
            // of the visible, axis-aligned outline.
            Rect bounds = GetBounds();
            controlPoints = new[] {
                new ControlPointData
                {
                    Index = (int)ControlPointTypeIndex.GeometryTopLeft,
                    Location = bounds.TopLeft
                },
                new ControlPointData
                { 
                    Index = (int)ControlPointTypeIndex.GeometryTopRight,
                    Location = bounds.TopRight
                },
                new ControlPointData
                { 
                    Index = (int)ControlPointTypeIndex.GeometryBottomRight,
                    Location = bounds.BottomRight
                },
                new ControlPointData
                { 
                    Index = (int)ControlPointTypeIndex.GeometryBottomLeft,
                    Location = bounds.BottomLeft
                }
            };
            OnControlPointsChanged();
        }

        public override ControlPointData[] ControlPoints
        {
            get
            {
                return controlPoints.ToArray();
            }
        }

        private Rect CalculateBoundsImpl()
        {
            Rect bounds = Picture.Rect;

            return bounds;
        }

        private RotateTransform GetRotationTransform(Rect bounds)
        {
            // Centre of the rectangle; for example, (10,20) with size 40×60 gives (30,50).
            Point center = bounds.Location + (Vector)bounds.Size * 0.5;
            return new RotateTransform(-RotationHelper.GetViewRotationValue(Picture.Rotation), center.X, center.Y);
        }

        public override Rect GetBounds()
        {
            Rect bounds = Picture.Rect;
            // If the view rotation value is 90 degrees, a 40×20 rect at (0,0) turns about (20,10)
            // to bounds (10,-10) with size 20×40.
            var rotateTransform = GetRotationTransform(bounds);

            return rotateTransform.TransformBounds(bounds);
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Any array that does not hold exactly four points is ignored.
            if (points.Length == 4)
            {
                Rect bounds = GetNewBounds(points);

                Corner fixedCorner = GetFixedCorner(points);
                // The aspect-ratio correction applies only while a point is being dragged; with no
                // active point, the fixed corner is None and the bounds are used as given.
                if (Picture.MaintainAspectRatio && fixedCorner != Corner.None)
                    bounds = PictureService.GetRectMaintainAspectRatio(Picture, bounds, fixedCorner);

                RotateTransform transform = GetRotationTransform(bounds);
                // The inverse rotation about the new bounds' centre turns the rotated-frame bounds
                // back into Picture.Rect; continuing the 90-degree example, (10,-10,20,40) maps
                // back to (0,0,40,20).
                Picture.Rect = transform.Inverse.TransformBounds(bounds);
            }
        }

        private Rect GetNewBounds(ControlPointData[] points)
        { 
            // Casting to nullable lets FirstOrDefault return null instead of a default struct when
            // no point is active; the first active point wins.
            ControlPointData? activePoint = points.Cast<ControlPointData?>().FirstOrDefault(p => p.Value.Active);
            if (!activePoint.HasValue)
                return new Rect(points[(int)ControlPointTypeIndex.GeometryTopLeft].Location, points[(int)ControlPointTypeIndex.GeometryBottomRight].Location);

            Point newLocation = activePoint.Value.Location;
            const double defaultSize = 1; 
            // The minimum size is 1 mm in points. Each case keeps the dragged corner at least that
            // far from the fixed opposite corner on both axes, so the rectangle never collapses or
            // flips. For example, dragging the bottom-right corner left past the top-left clamps
            // the width to that minimum.
            double defaultSizeInPoints = MeasurementUnitsHelper.MmsToPoints(defaultSize);

            switch (activePoint.Value.Index)
            {
                case (int)ControlPointTypeIndex.GeometryTopLeft:
                    {
                        var fixedCoordinate = points[(int)ControlPointTypeIndex.GeometryBottomRight].Location;
                        // Rect(Point, Vector) with negative components extends left and up from
                        // the fixed bottom-right corner.
                        return new Rect(fixedCoordinate, new Vector(Math.Min(-defaultSizeInPoints, newLocation.X - fixedCoordinate.X), Math.Min(-defaultSizeInPoints, newLocation.Y - fixedCoordinate.Y)));
                    }
                case (int)ControlPointTypeIndex.GeometryTopRight:
                    {
                        var fixedCoordinate = points[(int)ControlPointTypeIndex.GeometryBottomLeft].Location;
                        return new Rect(fixedCoordinate, new Vector(Math.Max(+defaultSizeInPoints, newLocation.X - fixedCoordinate.X), Math.Min(-defaultSizeInPoints, newLocation.Y - fixedCoordinate.Y)));
                    }
                case (int)ControlPointTypeIndex.GeometryBottomRight:
                    {
                        var fixedCoordinate = points[(int)ControlPointTypeIndex.GeometryTopLeft].Location;
                        return new Rect(fixedCoordinate, new Vector(Math.Max(+defaultSizeInPoints, newLocation.X - fixedCoordinate.X), Math.Max(+defaultSizeInPoints, newLocation.Y - fixedCoordinate.Y)));
                    }
                case (int)ControlPointTypeIndex.GeometryBottomLeft:
                    {
                        var fixedCoordinate = points[(int)ControlPointTypeIndex.GeometryTopRight].Location;
                        return new Rect(fixedCoordinate, new Vector(Math.Min(-defaultSizeInPoints, newLocation.X - fixedCoordinate.X), Math.Max(+defaultSizeInPoints, newLocation.Y - fixedCoordinate.Y)));
                    }
                default:
                    // An active point whose index is not a corner throws.
                    throw new Exception();
            }
        }

        private void MaintainAspectRatio()
        {
            if (!Picture.MaintainAspectRatio)
                return;

            Rect bounds = GetBounds();

            // After the flag is turned on, the top-left corner is held fixed while the rectangle
            // is reshaped, and the result is mapped back through the inverse rotation as in
            // ApplyControlPointLocations.
            bounds = PictureService.GetRectMaintainAspectRatio(Picture, bounds, Corner.TopLeft);
            RotateTransform transform = GetRotationTransform(bounds);
            Picture.Rect = transform.Inverse.TransformBounds(bounds);
        }

        private Corner GetFixedCorner(ControlPointData[] points)
        {
            Corner fixedCorner = Corner.None;

            // Inactive points are ignored; if several are active, the last one sets the fixed
            // corner, and an active point with a non-corner index throws.
            for (int i = 0; i < points.Length; i++)
            {
                ControlPointData cp = points[i];
                if (cp.Active)
                    switch (cp.Index)
                    {
                        case (int)ControlPointTypeIndex.GeometryTopLeft:
                            fixedCorner = Corner.BottomRight;
                            break;
                        case (int)ControlPointTypeIndex.GeometryTopRight:
                            fixedCorner = Corner.BottomLeft;
                            break;
                        case (int)ControlPointTypeIndex.GeometryBottomRight:
                            fixedCorner = Corner.TopLeft;
                            break;
                        case (int)ControlPointTypeIndex.GeometryBottomLeft:
                            fixedCorner = Corner.TopRight;
                            break;
                        default:
                            throw new Exception();
                    }
            }
    
            return fixedCorner;
        }

        private Corner RotateCorner(Corner fixedCorder)
        {
            if (Picture.Rotation == PictureRotation.None)
                return fixedCorder;

            return (Corner)(((int)Picture.Rotation + (int)fixedCorder) % 4);
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // A closed outline: the four corners of the rotated bounds, with the top-left
                // repeated at the end to close the shape.
                Rect b = GetBounds();
                return new[] { 
                    new SelectionIndicatorPrimitive {
                        Points = new [] { 
                            b.TopLeft, b.TopRight, 
                            b.BottomRight, b.BottomLeft, b.TopLeft
                        }
                    }
                };
            }
        }
    }
}
