/*
 * Draws a callout: a leader from a resolved anchor point to a tag with text, an optional elbow
 * line, border and arrow, for both the screen and PDF output. The anchor's page position comes
 * from the snapping service, and the callout's Leader vector is added to it to get the point where
 * the tag side begins. That point is also the one control point and one corner of the bounds.
 * Changes to the callout's geometry properties, note renumbering and project notifications each
 * call OnGeometryChanged. That method recomputes control points and ControlLocation and redraws.
 * Dispose removes the handlers attached in the constructor and in OnRendererInitialized.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Callouts;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Selection;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Infrastructure.Composition;
using PdfSharp.Drawing;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Point = System.Windows.Point;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;

namespace Melnotro.Designer.SdDrawing.Implementation.Rendering.Items.Callouts
{

    using Math = System.Math;
    /// <summary>
    /// Renderer for one callout item on a page; its anchor, bounds, control point and selection
    /// outline are all derived from the same anchor-plus-Leader pair.
    /// </summary>
    internal class CalloutDrawingItemRenderer : DrawingItemRendererBase, ICalloutDrawingItemRenderer
    {
        #region Imports

        [Import]
        private IGraphicResourcesService graphicResourcesService;

        [Import]
        private IComponentCompositionService componentCompositionService;

        [Import]
        private ICalloutSnappingService calloutSnappingService;

        [Import]
        private ITextCachingService textCachingService;

        [Import]
        private INoteNumberingService noteNumberingService;
    
        [Import]
        private IDocumentParameterService documentParameterService;

        [Import]
        private IBorderDrawingService borderDrawingService;

        [Import]
        private IArrowDrawingService arrowDrawingService;

        #endregion


        #region Constructor

        /// <summary>
        /// Subscribes to the callout's property changes and UI project notifications; both are
        /// removed again in Dispose.
        /// </summary>
        public CalloutDrawingItemRenderer(CalloutDocumentItem callout, IDrawingPageRenderer pageRenderer) : base(pageRenderer)
        {
            Callout = callout;

            Callout.PropertyChanged += Callout_PropertyChanged;
            UI.OnProjectChangedNotificationReceived += UI_OnProjectChangedNotificationReceived;
        }

        public override void OnRendererInitialized()
        {
            base.OnRendererInitialized();

            // Computes the initial control location from the current anchor and Leader and
            // requests a first redraw.
            this.OnGeometryChanged(true);

            // These two subscriptions are paired with the removals in Dispose.
            noteNumberingService.DocumentNotesChanged += NoteNumberingService_DocumentNotesChanged;
            Callout.Document.PropertyChanged += Document_PropertyChanged;
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// A project change can move the item the anchor is snapped to, so the whole geometry is
        /// recomputed.
        /// </summary>
        private void UI_OnProjectChangedNotificationReceived(object sender, DxpNotificationEventArgs e)
        {
            this.OnGeometryChanged(true);
        }

      

        private void Document_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
           
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (Callout != null) Callout.PropertyChanged -= Callout_PropertyChanged;
           
                noteNumberingService.DocumentNotesChanged -= NoteNumberingService_DocumentNotesChanged;
                Callout.Document.PropertyChanged -= Document_PropertyChanged;
                UI.OnProjectChangedNotificationReceived -= UI_OnProjectChangedNotificationReceived;
            }
        }

        /// <summary>
        /// Renumbering notes can change the number shown as tag text for note-based callouts, so
        /// the callout is redrawn.
        /// </summary>
        private void NoteNumberingService_DocumentNotesChanged(object sender, DrawingDocumentEventArgs e)
        {
            this.OnGeometryChanged(true);
        }

        #endregion

        #region Implementation

        public override Designer.SystemDesign.GraphicalObjects.Implementation.DrawingDocumentItem DrawingItem
        {
            get { return Callout; }
        }

        public CalloutDocumentItem Callout { get; private set; }

        /// <summary>
        /// Order matters: control points are refreshed before ControlLocation is taken from the
        /// bounds; invalidate=false updates positions without a redraw.
        /// </summary>
        public override void OnGeometryChanged(bool invalidate)
        {
            OnControlPointsChanged();
            UpdateControlLocation();
            if (invalidate)
            {
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Only the first source is used, so Sources must be non-empty (First throws otherwise).
        /// Custom text has its parameters substituted with the callout as context; note sources
        /// show the note's number; any other source type throws.
        /// </summary>
        private string GetTagText()
        {
            var source = Callout.Sources.First();

            if (source.SourceType == CalloutSourceType.CustomText)
            {
                return documentParameterService.ProcessParameters(source.CustomText, Callout);
            }
            if (source.SourceType == CalloutSourceType.NoteItem)
            {
                return GetNoteItemTagText(source);
            }
            throw new Exception();
        }

        /// <summary>
        /// Returns an empty string when no note id is set or the note is not found, so a dangling
        /// note reference renders as a blank tag.
        /// </summary>
        private string GetNoteItemTagText(CalloutSource source)
        {
            if (source.NoteElementId == null) return String.Empty;

            var item = noteNumberingService.GetNoteElementItemById(Callout.Document, source.NoteElementId);

            if (item == null) return String.Empty;

            return item.Number;
        }

        /// <summary>
        /// Mirrors GetTagText: custom text carries its own border style, a note source uses the
        /// referenced note element's style, and a missing note gives None.
        /// </summary>
        private ReferenceBorderStyle GetBorderStyle()
        {
            var source = Callout.Sources.First();
            if (source.SourceType == CalloutSourceType.CustomText)
            {
                return source.BorderStyle;
            }
            if (source.SourceType == CalloutSourceType.NoteItem)
            {
                var noteElement = noteNumberingService.GetNoteElementItemById(Callout.Document, source.NoteElementId);
                if (noteElement == null)
                {
                    return ReferenceBorderStyle.None;
                }
                return noteElement.Element.BorderStyle;
            }
            throw new Exception();
        }

        /// <summary>
        /// pointer is the resolved anchor and pointerAnchor = pointer + Leader is where the leader
        /// ends and the tag layout starts; all positions here are page coordinates.
        /// </summary>
        private void Render(PageCoordsAdapterDrawingContextWrapper context)
        {
            var callout = Callout;

            // The snapping service returns an array; only its first vector is used as the anchor.
            var pointer = ((Point)(calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, callout.TargetAnchor))[0]);
            var pointerAnchor = pointer + callout.Leader;

            var source = callout.Sources.First();

            // lineSize is 2 mm and halfLineSize 1 mm, both converted to points (2 mm ≈ 5.67 pt).
            var lineSize = MeasurementUnitsHelper.MmsToPoints(2);
            var halfLineSize = MeasurementUnitsHelper.MmsToPoints(1);
            double tagPadding;

            var borderStyle = GetBorderStyle();

            // Both branches currently give 2 mm of padding between the leader end and the text.
            if (borderStyle == ReferenceBorderStyle.None)
            {
                tagPadding = MeasurementUnitsHelper.MmsToPoints(2);
            }
            else
            {
                tagPadding = lineSize;
            }
            
            var tagText = GetTagText();
            // The formatted label is only measured here for Width and Height; the text itself is
            // drawn later by DrawText.
            var tagLabel = textCachingService.GetFormattedText(tagText, callout.FontStyle, Colors.Black, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left);

            Point elbowPosition;
            Point tagPosition;

            // tagPosition is the far end of the horizontal elbow and elbowPosition the text's left
            // edge; e.g. ElbowBeforeTag, Right, ElbowLength 10, anchor (100,50), padding 5.67
            // gives tagPosition (110,50) and text x 115.67.
            if (callout.ElbowStyle == CalloutElbowStyle.NoElbow)
            {
                // Without an elbow the tag starts at the leader end; on the Left the text's left
                // edge is moved by padding plus label width so its right edge sits one padding
                // from the anchor.
                tagPosition = pointerAnchor;
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    elbowPosition = pointerAnchor - new Vector(tagPadding + tagLabel.Width, 0);
                }
                else if (callout.ElbowPosition == CalloutElbowPosition.Right)
                {
                    elbowPosition = pointerAnchor + new Vector(tagPadding, 0);
                }
                else
                {
                    throw new Exception();
                }

            }
            else if (callout.ElbowStyle == CalloutElbowStyle.ElbowBeforeTag)
            {
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    tagPosition = pointerAnchor - new Vector(callout.ElbowLength, 0);
                    elbowPosition = tagPosition - new Vector(tagPadding + tagLabel.Width, 0);
                }
                else if (callout.ElbowPosition == CalloutElbowPosition.Right)
                {
                    tagPosition = pointerAnchor + new Vector(callout.ElbowLength, 0);
                    elbowPosition = tagPosition + new Vector(tagPadding, 0);
                }
                else
                {
                    throw new Exception();
                }
            }
            else if (callout.ElbowStyle == CalloutElbowStyle.ElbowUnderTag)
            {
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    tagPosition = pointerAnchor - new Vector(callout.ElbowLength, 0);
                    // Centers the text on the elbow segment: anchor x 100, ElbowLength 20, label
                    // width 8 gives tagPosition 80 and text x 86, spanning 86–94 around the
                    // segment's midpoint 90.
                    elbowPosition = tagPosition + new Vector((callout.ElbowLength - tagLabel.Width)/2, 0);
                }
                else if (callout.ElbowPosition == CalloutElbowPosition.Right)
                {
                    tagPosition = pointerAnchor + new Vector(callout.ElbowLength, 0);
                    // Same centering for the Right side: anchor x 100, length 20, width 8 gives
                    // tagPosition 120 and text x 120 − (20 − 6) = 106, spanning 106–114 around
                    // midpoint 110.
                    elbowPosition = tagPosition - new Vector(callout.ElbowLength - (callout.ElbowLength - tagLabel.Width)/2, 0);
                }
                else
                {
                    throw new Exception();
                }
            }
            else
            {
                throw new Exception();
            }

            // The horizontal elbow line is drawn only when an elbow style is chosen.
            if (callout.ElbowStyle != CalloutElbowStyle.NoElbow)
            {
                context.DrawLine(pointerAnchor, tagPosition, callout.LineStyle);
            }

            
            // Text beside the line is offset vertically by half the label height; the under-tag
            // style is offset by a full label height plus 1 mm.
            if (callout.ElbowStyle == CalloutElbowStyle.ElbowBeforeTag || callout.ElbowStyle == CalloutElbowStyle.NoElbow)
            {
                elbowPosition += new Vector(0, tagLabel.Height / 2);
            }
            else if (callout.ElbowStyle == CalloutElbowStyle.ElbowUnderTag)
            {
                elbowPosition += new Vector(0, halfLineSize + tagLabel.Height);
            }
            // The border box is the label plus 2 mm per side, and its larger side is the single
            // size handed to the border drawer; a 10×4 label gives 21.34×15.34 and an offset of
            // 21.34.
            var borderSize = new Size(tagLabel.Width + lineSize*2, tagLabel.Height + lineSize*2);
            double borderLineOffset = Math.Max(borderSize.Width, borderSize.Height);
            // Borders are drawn only when a style is set and the tag is not laid out under the
            // elbow.
            if (borderStyle != ReferenceBorderStyle.None && callout.ElbowStyle != CalloutElbowStyle.ElbowUnderTag)
            {
                double bxPositionAdjustment = 0;
                if (borderStyle == ReferenceBorderStyle.Triangle) { bxPositionAdjustment = this.GetTriangleBorderXPositionAdjustment(callout, borderLineOffset); }
                // When the box is taller than wide, the text moves away from the anchor by half
                // the difference: a 2×6 label gives 13.34×17.34, so it shifts by 2 (negative on
                // the Left).
                if (borderSize.Height > borderSize.Width)
                {
                    elbowPosition += new Vector((borderSize.Height - borderSize.Width) / 2, 0) * (callout.ElbowPosition == CalloutElbowPosition.Left ? -1 : 1);
                }

                // The triangle adjustment is applied with opposite signs for Left and Right, to
                // the text here and to the border below, so both move together.
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    elbowPosition += new Vector(bxPositionAdjustment,0);
                }
                else if (callout.ElbowPosition == CalloutElbowPosition.Right)
                {
                    elbowPosition += new Vector(-bxPositionAdjustment, 0);
                }

                // The border is centered vertically on the elbow by half its size; on the Left its
                // reference point moves one full size further left.
                var borderPosition = tagPosition + new Vector(0, borderLineOffset / 2);
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    borderPosition -= new Vector(borderLineOffset, 0);
                }
                if (callout.ElbowPosition == CalloutElbowPosition.Left)
                {
                    borderPosition += new Vector(bxPositionAdjustment, 0);
                }
                else if (callout.ElbowPosition == CalloutElbowPosition.Right)
                {
                    borderPosition += new Vector(-bxPositionAdjustment, 0);
                }

                borderDrawingService.DrawBorder(context, borderStyle, borderPosition, borderLineOffset, callout.LineStyle, new FillStyle() {Color = Colors.Transparent});
                // For triangles the text is also shifted on y by one sixth of the border size.
                if (borderStyle == ReferenceBorderStyle.Triangle) elbowPosition -= new Vector(0, borderLineOffset/6);
            }

            // The text uses the line's colour and is positioned by its top-left corner at
            // elbowPosition.
            context.DrawText(tagText, elbowPosition, callout.FontStyle, callout.LineStyle.Color, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment.Left, Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment.Top);


            // The arrow line runs from the leader end back to the anchor. The head is drawn on the
            // underlying context, so both points are first converted from page to canvas
            // coordinates.
            arrowDrawingService.DrawArrowLine(context, callout.ArrowStyle, pointerAnchor, pointer, callout.LineStyle);
            if (callout.ArrowStyle.HeadStyle != CalloutArrowHeadStyle.None)
            {
                arrowDrawingService.DrawArrowHead(context.RealContext, callout.ArrowStyle, PageRenderer.PointOnPageToCanvas(pointerAnchor), PageRenderer.PointOnPageToCanvas(pointer), callout.LineStyle);
            }
        }


        /// <summary>
        /// Takes a unit vector along a triangle side (direction 0.5,1), scales it by half the
        /// border size, adds (0,−1), then adds half the line thickness to X. Example: size 20 gives
        /// 4.472 + 0.5 = 4.972 for thickness 1.
        /// </summary>
        private double GetTriangleBorderXPositionAdjustment(CalloutDocumentItem callout, double borderSize)
        {
            var oneTriangleSide = new Vector(0.5, 1);
            oneTriangleSide.Normalize();

            var pt = new Vector(0.0, -1) + oneTriangleSide * (borderSize / 2);

            return pt.X + callout.LineStyle.Thickness / 2;
        }


        /// <summary>
        /// After the visible callout, draws a transparent 15-wide line over the leader; in WPF this
        /// stays part of the visual's rendered content, widening the area that hit testing can use.
        /// </summary>
        protected override void Render(System.Windows.Media.DrawingContext drawingContext)
        {
            Render(new RenderingContext() { ScreenDrawingContext = drawingContext }.CreateInPageCoords(PageRenderer, componentCompositionService));

            var transparentPen = graphicResourcesService.GetPen(Colors.Transparent, 15f);
            var point = ((Point)(calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, Callout.TargetAnchor))[0]);
            drawingContext.DrawLine(transparentPen, PageRenderer.PointOnPageToCanvas(point), PageRenderer.PointOnPageToCanvas(point + Callout.Leader));
        }


        /// <summary>
        /// PDF output goes through the same Render method, only with a PDF context instead of a
        /// screen one.
        /// </summary>
        public override void RenderToPdf(XGraphics context)
        {
            Render(new RenderingContext() { PdfDrawingContext = context }.CreateInPageCoords(PageRenderer, componentCompositionService));
        }
        
        /// <summary>
        /// ControlLocation follows the top-left of the anchor-to-leader-end rectangle.
        /// </summary>
        private void UpdateControlLocation()
        {
            var bounds = CalculateBoundsImpl();
            ControlLocation = bounds.TopLeft;
        }

        /// <summary>
        /// Property names are compared as strings, so a renamed callout property must also be
        /// renamed here, or its changes will stop causing a redraw.
        /// </summary>
        private void Callout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TargetAnchor" || e.PropertyName == "ElbowStyle" || e.PropertyName == "ElbowPosition" || e.PropertyName == "ElbowLength" || e.PropertyName == "FontStyle" || e.PropertyName == "Sources"
                 || e.PropertyName=="Leader" || e.PropertyName == "ArrowStyle" || e.PropertyName=="LineStyle")
            {
                OnGeometryChanged(true);
            }
        }

        public override void OnSnappingTargetGeometryChanged()
        {
            this.OnGeometryChanged(true);
        }

     
        /// <summary>
        /// There is one control point, index 0, at the leader end; ApplyControlPointLocations is
        /// its inverse.
        /// </summary>
        public override ControlPointData[] ControlPoints
        {
            get
            {
                var pointer = ((Point)(calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, Callout.TargetAnchor))[0]);
                return new[] { new ControlPointData() { Index = 0, Location = pointer + Callout.Leader } };
            }
        }

        public override void ApplyControlPointLocations(ControlPointData[] points)
        {
            foreach (var point in points)
            {
                if (point.Index == 0)
                {
                    // Dragging moves only the leader end: anchor (100,50) dragged to (130,40)
                    // gives Leader (30,−10).
                    Callout.Leader = ((Vector)point.Location) - calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, Callout.TargetAnchor)[0];
                }
            }
        }


        /// <summary>
        /// The bounds span only the anchor and the leader end; the tag text, elbow and border are
        /// not included. Rect normalizes the two corners, so a negative Leader is fine.
        /// </summary>
        private Rect CalculateBoundsImpl()
        {
            var pointer = ((Point)(calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, Callout.TargetAnchor))[0]);
            return new Rect(pointer, pointer + Callout.Leader);
        }

        public override Rect GetBounds()
        {
            return CalculateBoundsImpl();
        }
        
        /// <summary>
        /// True only for snap anchors whose target item id matches.
        /// </summary>
        public override bool IsSnappedToItem(int itemId)
        {
            var anchor = Callout.TargetAnchor;

            return anchor.AnchorType == CalloutAnchorType.Snap && anchor.SnapTargetItemId == itemId;
        }

        /// <summary>
        /// Only snap anchors can be broken: they are broken when the target item or the snap id can
        /// no longer be resolved.
        /// </summary>
        public override bool HasBrokenSnaps()
        {
            if (Callout.TargetAnchor.AnchorType == CalloutAnchorType.Snap)
            {
                if (calloutSnappingService.TryBindAnchorToSnap(PageRenderer, Callout.TargetAnchor) == null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A single indicator made of the leader segment, from the anchor to the leader end.
        /// </summary>
        public override SelectionIndicatorPrimitive[] SelectionIndicators
        {
            get
            {
                var point = ((Point)(calloutSnappingService.GetAnchorLocationOnPage(PageRenderer, Callout.TargetAnchor))[0]);
                return new[] { new SelectionIndicatorPrimitive() { Points = new Point[] { point, point + Callout.Leader } } };
            }
        }

        #endregion
    }
}
