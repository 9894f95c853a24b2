/*
 * Renders a TextDocumentItem on screen and into PDF with document parameters substituted into its
 * text. It gives the editor control points, a selection outline and bounds that take the item's
 * orthogonal rotation into account. These trigger OnGeometryChanged: any item change, a document
 * Parameters change, a FontStyle change when the item uses the document font, a Scale change, or a
 * project-change notification from UI. OnGeometryChanged rebuilds the control points from the
 * rotated bounds, moves ControlLocation and can invalidate the visual. Services for text
 * measurement, parameter processing and document UI are resolved lazily from CompositionService.
 * ApplyControlPointLocations undoes the rotation so that Text.Rect holds the unrotated rectangle.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Compositions.Aspects;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.ViewModels;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Geometry
{

    using Math = System.Math;
    internal class TextDrawingItemRenderer : DrawingItemRendererBase
    {
        /// <summary>
        /// Service references are filled on first use by the properties below.
        /// </summary>
        private ITextCachingService textCachingService;
        private IDocumentParameterService documentParameterService;
        private IDrawingDocumentUiService drawingDocumentUiService;

        public TextDrawingItemRenderer(TextDocumentItem text, IDrawingPageRenderer pageRenderer)
            : base(pageRenderer)
        {
            Text = text;
            // Control points are built before the handlers are attached, so ControlPoints has data
            // from the start.
            OnGeometryChanged(true);
            
            if (Text != null)
            {
                Text.PropertyChanged += Text_PropertyChanged;
                if (Text.Document != null)
                {
                    Text.Document.PropertyChanged += Document_PropertyChanged;
                    Text.Document.DocumentOptionsChanged += Document_DocumentOptionsChanged;
                }
            }

            // Subscribed whether or not Text is null, so Dispose removes it outside the Text null
            // check.
            UI.OnProjectChangedNotificationReceived += UI_OnProjectChangedNotificationReceived;
        }

        private void UI_OnProjectChangedNotificationReceived(object sender, DxpNotificationEventArgs e)
        {
            OnGeometryChanged(true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            
            // Mirrors the constructor: each handler is detached under the same null checks it was
            // attached under.
            if (disposing)
            {
                if (Text != null)
                {
                    Text.PropertyChanged -= Text_PropertyChanged;
                    if (Text.Document != null)
                    {
                        Text.Document.PropertyChanged -= Document_PropertyChanged;
                        Text.Document.DocumentOptionsChanged -= Document_DocumentOptionsChanged;
                    }
                }
                UI.OnProjectChangedNotificationReceived -= UI_OnProjectChangedNotificationReceived;
            }
        }

        private void Document_DocumentOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // A document FontStyle change only affects items using the document font; a Scale
            // change refreshes every text item.
            if ((e.PropertyName == "FontStyle" && Text.UseDocumentFont) || (e.PropertyName == "Scale"))
                OnGeometryChanged(true);
        }

        public override DrawingDocumentItem DrawingItem
        {
            get { return Text; }
        }

        public TextDocumentItem Text { get; private set; }

        public override void OnGeometryChanged(bool invalidate)
        {
            UpdateControlPoints();
            UpdateControlLocation();
            if (invalidate)
                InvalidateVisual();
        }
        
        public ITextCachingService TextCachingService
        {
            // A non-null TryResolve result is kept; a null result is not cached, so resolution is
            // retried on the next access.
            get { return textCachingService ?? (textCachingService = CompositionService.TryResolve<ITextCachingService>()); }
        }

        public IDocumentParameterService DocumentParameterService
        {
            get 
            { 
                return documentParameterService ?? 
                    (documentParameterService = CompositionService.TryResolve<IDocumentParameterService>()); 
            }
        }

        public IDrawingDocumentUiService DrawingDocumentUiService
        {
            get
            {
                return drawingDocumentUiService ??
                       (drawingDocumentUiService = CompositionService.TryResolve<IDrawingDocumentUiService>());
            }
        }

        private void Render(DrawingContextWrapper context)
        {
            // UseDocumentFont selects the document-wide font instead of the item's own.
            var fontStyle = Text.UseDocumentFont ? Text.Document.DocumentOptions.FontStyle : Text.Font;
            // Parameters in the raw text are substituted before measuring and drawing.
            var text = DocumentParameterService.ProcessParameters(Text.Text, Text);
            var isEmptyText = String.IsNullOrWhiteSpace(text);
            // If substitution leaves nothing visible, screen output shows the raw text (drawn
            // light gray below); other wrappers, such as PDF, keep the empty result.
            if (isEmptyText && context is ScreenDrawingContextWrapper)
                text = Text.Text;

            // CalculateBoundsImpl returns Text.Rect, so bounds and textRect are the same canvas
            // rectangle; rotation is applied later as a transform, not to these rectangles.
            var bounds = PageRenderer.RectOnPageToCanvas(CalculateBoundsImpl());
            var textRect = PageRenderer.RectOnPageToCanvas(Text.Rect);

            // With ClipToBounds set, the formatted text is limited to the bounds' width and
            // height; otherwise no limit is passed.
            var formattedText = TextCachingService.GetFormattedText(text, fontStyle, 
                Text.Color, Text.HorizontalAlignment, Text.ClipToBounds ? bounds.Width : (double?)null, 
                Text.ClipToBounds ? bounds.Height : (double?)null);

            double yOffset = 0;
            double xOffset = 0;

            var minTextWidth = 0d;
            var minTextHeight = 0d;
            if (Text.ClipToBounds)
            {
                // The size of "W..." sets a minimum below which clipped text is not drawn; taking
                // the smaller of it and the real text keeps short text from being held to it.
                // Example: "W..." 30 wide and text 20 wide give a width threshold of 20.
                var minWidthText = TextCachingService.GetFormattedText("W...", fontStyle, Text.Color,
                    Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left);
                minTextWidth = Math.Min(minWidthText.Width, formattedText.Width);
                minTextHeight = Math.Min(minWidthText.Height, formattedText.Height);
            }

            // Clipped text is skipped unless the rect is strictly larger than both minimums;
            // unclipped text is always drawn.
            if (!Text.ClipToBounds || (textRect.Height > minTextHeight && textRect.Width > minTextWidth))
            {
                // yOffset is the distance from the rect's top to the lower edge of the text block:
                // with rect height 100 and text height 20, Top gives 20, Bottom 100 and Center
                // (100-20)/2+20 = 60.
                switch (Text.VerticalAlignment)
                {
                    case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top:
                        yOffset = formattedText.Height;
                        break;
                    case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Bottom:
                        yOffset = textRect.Height;
                        break;
                    case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Center:
                        // For text taller than the rect, clipping changes Center: with rect height
                        // 10 and text height 20, clipped text gets 20 (the Top value) while
                        // unclipped text gets (10-20)/2+20 = 15.
                        if (Text.ClipToBounds)
                        {
                            yOffset = textRect.Height > formattedText.Height
                                ? (textRect.Height - formattedText.Height) / 2 + formattedText.Height
                                : formattedText.Height;
                        }
                        else
                        {
                            yOffset = (textRect.Height - formattedText.Height) / 2 + formattedText.Height;
                        }
                        break;
                    default:
                        // Any other enum value throws.
                        throw new Exception();
                }

                //Text is aligned by default gdi renderer for clip rect. If it is not clipped to bounds then text is not aligned.
                if (!Text.ClipToBounds)
                {
                    // With rect width 100 and text width 60, Center gives 20 and Right 40; text
                    // wider than the rect gives a negative offset.
                    switch (Text.HorizontalAlignment)
                    {
                        case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left:
                            xOffset = 0;
                            break;
                        case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Center:
                            xOffset = (textRect.Width - formattedText.Width)/2;
                            break;
                        case Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Right:
                            xOffset = textRect.Width - formattedText.Width;
                            break;
                        default:
                            throw new Exception();
                    }
                }

                var textPoint = new Point(textRect.TopLeft.X + xOffset, textRect.TopLeft.Y + yOffset);                

                // The rotation is about the center of bounds using the negated view rotation
                // value, as GetRotationTransform builds it. It is popped right after the text, so
                // the creation frame below is drawn unrotated.
                if (Text.Rotation != OrthogonalRotation.Ccw0)
                {
                    var center = bounds.Location + 0.5 * (Vector)bounds.Size;
                    context.PushTransform(new RotateTransform(-RotationHelper.GetViewRotationValue(Text.Rotation), center.X, center.Y));
                }

                // LightGray marks text whose parameters resolved to nothing. Clipped text gets the
                // bounds' size as its box, and unclipped text gets its own measured size.
                context.DrawText(text, textPoint, fontStyle,
                    isEmptyText ? Colors.LightGray : Text.Color,
                    Text.HorizontalAlignment, Text.VerticalAlignment, 
                    Text.ClipToBounds ? bounds.Width : (double?)formattedText.Width,
                    Text.ClipToBounds ? bounds.Height : (double?)formattedText.Height);

                if (Text.Rotation != OrthogonalRotation.Ccw0)
                {
                    context.PopTransform();
                }
            }

            // The dashed blue frame is drawn while the item is in creation, whether or not the
            // text itself was drawn.
            if (Text.InCreation && Text.Document != null)
            {
                const int dashSize = 3;
                var zoom = DrawingDocumentUiService.GetDocumentUi(Text.Document).GetPageRenderer(Text.Page)
                    .ParentDocumentControl.ZoomLevel;
                // Thickness is the reciprocal of the zoom level, e.g. 0.5 at zoom 2, so it cancels
                // the zoom factor.
                var frameStyle = new LineStyle
                {
                    Color = Colors.Blue,
                    Thickness = 1/zoom,
                    DashPattern = new double[] { dashSize, dashSize }
                };
                context.DrawRectangle(textRect, frameStyle, RenderingDefaults.TransparentFill);
            }
        }
        
        protected override void Render(DrawingContext drawingContext)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext
            {
                ScreenDrawingContext = drawingContext
            }, CompositionService));
        }

        public override void RenderToPdf(XGraphics context)
        {
            Render(DrawingContextWrapper.Create(new RenderingContext
            {
                PdfDrawingContext = context
            }, CompositionService));
        }

        private void UpdateControlLocation()
        {
            var bounds = CalculateBoundsImpl();
            // ControlLocation uses the unrotated Text.Rect top-left, unlike the control points,
            // which follow the rotated bounds.
            ControlLocation = bounds.TopLeft;
        }

        private void Text_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change on the item triggers a refresh, whatever its name.
            OnGeometryChanged(true);
        }

        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Parameter values feed ProcessParameters in Render, so changing them can change the
            // displayed text.
            if (e.PropertyName == "Parameters")
            {
                OnGeometryChanged(true);
            }
        }

        /// <summary>
        /// Rebuilt on each geometry change; ControlPoints hands out a copy.
        /// </summary>
        private ControlPointData[] controlPoints;
        private void UpdateControlPoints()
        {
            // Corners come from GetBounds, the axis-aligned box around the rotated text, not from
            // Text.Rect.
            var bounds = GetBounds();
            controlPoints = new[]
            {
                new ControlPointData
                {
                    Index = 0,
                    Location = bounds.TopLeft
                },
                new ControlPointData
                {
                    Index = 1,
                    Location = bounds.TopRight
                },
                new ControlPointData
                {
                    Index = 2,
                    Location = bounds.BottomRight
                },
                new ControlPointData
                {
                    Index = 3,
                    Location = bounds.BottomLeft
                }
            };

            OnControlPointsChanged();
        }

        public override ControlPointData[] ControlPoints
        {
            get { return controlPoints.ToArray(); }
        }

        private Rect CalculateBoundsImpl()
        {
            return Text.Rect;
        }

        /// <summary>
        /// Rotating about the rect's own center leaves that center in place, which lets
        /// ApplyControlPointLocations invert the rotation using the center of the new bounds.
        /// </summary>
        private RotateTransform GetRotationTransform(Rect bounds)
        {
            var center = bounds.Location + (Vector)bounds.Size * 0.5;
            return new RotateTransform(-RotationHelper.GetViewRotationValue(Text.Rotation), center.X, center.Y);
        }

        /// <summary>
        /// If the view rotation value is 90, Text.Rect (0,0,100,20) turns about (50,10) and yields
        /// the box x 40, y -40, width 20, height 100.
        /// </summary>
        public override Rect GetBounds()
        {
            var bounds = Text.Rect;
            var transform = GetRotationTransform(bounds);
            return transform.TransformBounds(bounds);
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            // Arrays of any other length are ignored.
            if (points.Length == 4)
            {
                // The handles are in rotated space; the inverse rotation about the new box's
                // center maps it back, so the box (40,-40,20,100) from the 90-degree example
                // becomes Text.Rect (0,0,100,20) again.
                var bounds = GetNewBounds(points);
                var transform = GetRotationTransform(bounds);
                Text.Rect = transform.Inverse.TransformBounds(bounds);
            }
        }

        private Rect GetNewBounds(ControlPointData[] points)
        {
            // Uses the active point and its opposite corner, or points 0 and 2 when none is
            // active; an index outside 0 to 3 throws.
            var activeControl = points.Cast<ControlPointData?>().FirstOrDefault(p => p.Value.Active);

            if (activeControl == null)
                return new Rect(points[0].Location, points[2].Location);

            var cpIdx = activeControl.Value.Index;
            switch (cpIdx)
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

        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                // The outline follows the rotated bounds and repeats the top-left corner to close.
                var bounds = GetBounds();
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
    }
}
