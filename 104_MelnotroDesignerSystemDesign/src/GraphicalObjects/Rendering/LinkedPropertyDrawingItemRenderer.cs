/*
 * Draws a linked property as a text label for screen or PDF, and draws nothing while the item is
 * hidden. When Autoposition is on and the rotation is Ccw90, the label's canvas rectangle is
 * rotated about its centre and then shifted by an anchor-dependent offset. The text and the
 * selection outline both apply these same transforms, so the outline follows the drawn text. The
 * outline starts at the parent's snap point nearest the control location, which is the item's
 * top-left corner, forming a leader segment to the label box. Geometry is refreshed at
 * construction, after property changes not in the observable set, and after relevant document
 * option changes; Dispose removes the subscriptions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering
{
    internal sealed class LinkedPropertyDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Backing field for the lazily resolved MathService.
        /// </summary>
        private IMathService mathService;

        public LinkedPropertyDrawingItemRenderer(LinkedPropertyDocumentItem sheetSymbol, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            SheetSymbol = sheetSymbol;

            FillObservableProperties(sheetSymbol);

            OnGeometryChanged(true);
            SheetSymbol.PropertyChanged += OnPropertyChanged;
            SheetSymbol.Document.DocumentOptionsChanged += OnDocumentOptionsChanged;
        }

        public override ControlPointData[] ControlPoints
        {
            // No control points; a new empty array is returned on each call.
            get { return new ControlPointData[0]; }
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return SheetSymbol; }
        }

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                if (!SheetSymbol.IsVisible)
                {
                    return CollectionHelper.Empty<SelectionIndicatorPrimitive>();
                }
                // The rectangle goes to canvas coordinates, is transformed there, and then goes
                // back to page coordinates. Rect.Transform keeps the axis-aligned bounding box, so
                // a 90° turn of a 40×10 box yields a 10×40 box around the same centre.
                var selectionRectangle = PageRenderer.RectOnPageToCanvas(SheetSymbol.GetBounds());
                var geometryTransforms = SheetSymbol.Autoposition
                    ? GetGeometryTransform(selectionRectangle)
                    : CollectionHelper.Empty<Transform>();
                foreach (var transform in geometryTransforms)
                {
                    selectionRectangle.Transform(transform.Value);
                }
                selectionRectangle = PageRenderer.RectOnCanvasToPage(selectionRectangle);

                var nearestPoint = GetNearestParentPoint();

                // The first point is the snap point, so the outline begins with a segment from the
                // parent to the label's top-left corner and then closes around the box.
                var geometryPoints = new[]
                {
                    nearestPoint,
                    selectionRectangle.TopLeft,
                    selectionRectangle.TopRight,
                    selectionRectangle.BottomRight,
                    selectionRectangle.BottomLeft,
                    selectionRectangle.TopLeft
                };

                var primitive = new SelectionIndicatorPrimitive { Points = geometryPoints };

                return new[] { primitive };
            }
        }

        public LinkedPropertyDocumentItem SheetSymbol { get; }

        public override Rect GetBounds()
        {
            return SheetSymbol.GetBounds();
        }

        public override bool IsDependentFromItem(int itemId)
        {
            // With no parent, the null-conditional gives null, which never equals an id, so the
            // result is false.
            return SheetSymbol.Parent?.Id == itemId;
        }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlLocation();
            OnControlPointsChanged();
            if (invalidate)
            {
                InvalidateVisual();
            }
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { PdfDrawingContext = context }, CompositionService));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                SheetSymbol.PropertyChanged -= OnPropertyChanged;
                SheetSymbol.Document.DocumentOptionsChanged -= OnDocumentOptionsChanged;
            }
        }

        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext { ScreenDrawingContext = drawingContext }, CompositionService));
        }

        private Transform[] GetGeometryTransform(Rect geometryRect)
        {
            var transforms = new List<Transform>();
            // Centre = top-left + half the size. Example: a rectangle at (10,20) sized 40×10 has
            // its centre at (30,25).
            var geometryCenter = new Point(geometryRect.X, geometryRect.TopLeft.Y) + 0.5 * (Vector)geometryRect.Size;
            var halfWidth = geometryRect.Width / 2;
            var halfHeight = geometryRect.Height / 2;

            // Any rotation other than Ccw90 yields no transforms, and the rectangle is used as-is.
            if (SheetSymbol.Rotation == OrthogonalRotation.Ccw90)
            {
                // Rotates about the centre by the negated view value of the rotation.
                transforms.Add(new RotateTransform(-SheetSymbol.Rotation.GetViewRotationValue(), geometryCenter.X, geometryCenter.Y));

                // Offsets are added after the rotation. TopCenter with width 40 shifts by
                // (-20,-20); anchors not listed add no shift.
                switch (SheetSymbol.AnchorType)
                {
                    case AnchorType.TopCenter:
                        transforms.Add(new TranslateTransform(-halfWidth, -halfWidth));
                        break;
                    case AnchorType.BottomCenter:
                        transforms.Add(new TranslateTransform(halfWidth, halfWidth));
                        break;
                    case AnchorType.MiddleCenter:
                        transforms.Add(new TranslateTransform(0, 0));
                        break;
                    case AnchorType.BottomLeft:
                        transforms.Add(new TranslateTransform(-halfWidth - halfHeight, -halfWidth - halfHeight));
                        break;
                    case AnchorType.BottomRight:
                        transforms.Add(new TranslateTransform(-halfWidth - halfHeight, halfWidth - halfHeight));
                        break;
                }
            }

            return transforms.ToArray();
        }

        public IMathService MathService
        {
            // If TryResolve returns null, the field stays null, so resolution is attempted again
            // on the next access.
            get { return mathService ?? (mathService = CompositionService.TryResolve<IMathService>()); }
        }

        private Point GetNearestParentPoint()
        {
            // Without a parent, the outline's leader starts at the page origin (0,0).
            if (SheetSymbol.Parent == null)
            {
                return new Point();
            }
            var pointsEnum = SheetSymbol.Parent.LinkedPropertySnapPoints;

            // First throws on an empty sequence, so a parent must have at least one snap point. On
            // equal distances, the earlier point is kept.
            var nearestPoint = pointsEnum.First();
            var dist = MathService.Distance(ControlLocation, nearestPoint);

            foreach (var point in pointsEnum)
            {
                var newDist = MathService.Distance(ControlLocation, point);
                if (newDist < dist)
                {
                    dist = newDist;
                    nearestPoint = point;
                }
            }
            return nearestPoint;
        }

        private void OnDocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // && binds tighter than ||: a font change counts only when the item uses the document
            // font, while a Scale change always counts.
            if (e.PropertyName == nameof(SheetSymbol.Document.FontStyle) && SheetSymbol.UseDocumentFont
                || e.PropertyName == nameof(LinkedPropertyDocumentItem.Scale))
            {
                OnGeometryChanged(true);
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (ObservableProperties != null && ObservableProperties.Contains(e.PropertyName))
            {
                InvalidateVisual();
                return;
            }

            OnGeometryChanged(true);
        }

        private void Render(DrawingContextWrapper context)
        {
            if (!SheetSymbol.IsVisible)
            {
                return;
            }
            // A z-index of 99 keeps the label above sibling elements with lower values in the
            // panel.
            Panel.SetZIndex(this, 99);

            var geometryRect = PageRenderer.RectOnPageToCanvas(SheetSymbol.GetBounds());

            // The text anchor is the rectangle's left edge, moved down by the item's Size.Height.
            var location = new Point(geometryRect.TopLeft.X, geometryRect.TopLeft.Y + SheetSymbol.Size.Height);
            var geometryTransforms = SheetSymbol.Autoposition
                ? GetGeometryTransform(geometryRect)
                : CollectionHelper.Empty<Transform>();

            // The group applies its children in order, rotation first and then translation,
            // matching the selection outline.
            var transform = new TransformGroup();
            foreach (var item in geometryTransforms)
            {
                transform.Children.Add(item);
            }
            context.PushTransform(transform);

            context.DrawText(SheetSymbol.GetFormattedText(), location, SheetSymbol.Font, SheetSymbol.Color,
                GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left,
                GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top,
                null, SheetSymbol.Size.Height);

            // Pops the transform pushed above, so drawing after the label is not shifted or
            // rotated.
            context.PopTransform();
        }

        private void UpdateControlLocation()
        {
            var bounds = SheetSymbol.GetBounds();
            // The top-left corner in page coordinates; GetNearestParentPoint measures snap-point
            // distances from here.
            ControlLocation = bounds.TopLeft;
        }
    }
}
