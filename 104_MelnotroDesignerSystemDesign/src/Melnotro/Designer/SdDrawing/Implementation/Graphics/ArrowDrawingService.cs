/*
 * Draws arrow heads and the line leading into them. For pointed styles, a shared calculation keeps
 * the stroke thickness from pushing the tip or the line end past the target point. DrawArrowLine
 * shortens the line by GetStickingOutArrowLineTipCorrection. DrawArrowHead moves a stroked pointed
 * head back by the head correction. It then builds the shape in a local frame with the tip at the
 * origin and the body along negative x, and translates and rotates that frame onto the target. The
 * imported composition service is needed whenever a head geometry is created.
 */
using System;
using System.ComponentModel.Composition;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{

    using Math = System.Math;
    [Export(typeof(IArrowDrawingService))]
    class ArrowDrawingService : IArrowDrawingService
    {
        /// <summary>
        /// Handed to StreamGeometryWrapper.Create each time a head shape is built.
        /// </summary>
        [Import]
        private IComponentCompositionService componentCompositionService;

        /// <summary>
        /// True only for the pointed styles, whose joined or stroked tip can reach past the target
        /// point; circles, the slash and any other style get no correction.
        /// </summary>
        private bool ArrowNeedsStickingOutTipCorrection(ArrowHeadStyle arrowStyle)
        {
            switch (arrowStyle)
            {
                case ArrowHeadStyle.FilledArrow:
                case ArrowHeadStyle.HollowArrow:
                case ArrowHeadStyle.GostArrow:
                case ArrowHeadStyle.OpenArrow:
                case ArrowHeadStyle.FilledArrowBottomOnly:
                case ArrowHeadStyle.FilledArrowTopOnly:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns how far a sharp stroked tip extends beyond the geometric point: half the
        /// thickness divided by the sine of half the tip angle, capped at five thicknesses.
        /// Example: width 10, length 10, thickness 2 gives h 5, hypotenuse about 11.18 and sine
        /// about 0.447, so the result is about 2.24, under the cap of 10. The out angle is always
        /// 0.
        /// </summary>
        private double GetStickingOutArrowHeadTipCorrection(ArrowStyle arrowStyle, double lineThickness, out double angle)
        {
            angle = 0;

            if (!ArrowNeedsStickingOutTipCorrection(arrowStyle.HeadStyle))
            {
                return 0;
            }

            var w = arrowStyle.Width;

            if (arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrowTopOnly
                || arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrowBottomOnly)
            {
                // Half-arrows have one barb, so their half-width is a quarter of the full width.
                w = w / 2;
            }

            var l = arrowStyle.Length;

            var h = w / 2;

            var hypotenuse = Math.Sqrt(l * l + h * h);

            // Near-zero sizes or a near-zero tip angle yield a zero correction instead of a
            // division by zero.
            var sinAlpha = hypotenuse < 0.01 ? 0 : h / hypotenuse;

            var maxCorrection = sinAlpha < 0.01 ? 0 : lineThickness * 0.5 / sinAlpha;

            return Math.Min(10 * lineThickness / 2, maxCorrection);
        }

        /// <summary>
        /// Adds 1.5 thicknesses to the head tip correction, so the line end stops inside the head;
        /// with the example above that is 3 + 2.24, about 5.24.
        /// </summary>
        public double GetStickingOutArrowLineTipCorrection(ArrowStyle arrowStyle, double lineThickness)
        {
            if (!ArrowNeedsStickingOutTipCorrection(arrowStyle.HeadStyle))
            {
                return 0;
            }

            var angle = 0d;

            var headTipCorrection = GetStickingOutArrowHeadTipCorrection(arrowStyle, lineThickness, out angle);
            return lineThickness * 1.5 + headTipCorrection;
        }

        public void DrawArrowHead(DrawingContextWrapper context, ArrowStyle arrowStyle, System.Windows.Point fromPoint, System.Windows.Point toPoint, LineStyle lineStyle)
        {
            if (arrowStyle.HeadStyle == ArrowHeadStyle.None)
            {
                return;
            }

            // Unit vector from the target back toward the source; both tip corrections move along
            // it.
            var arrowDirection = (fromPoint - toPoint);
            arrowDirection.Normalize();
            // Rotation that carries local (-1,0), the direction the head body extends in the local
            // frame, onto arrowDirection.
            var angle = -System.Windows.Vector.AngleBetween(arrowDirection, new System.Windows.Vector(-1, 0));

            var toPointStart = toPoint;

            var fillStyle = arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrow
                || arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrowBottomOnly
                || arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrowTopOnly
                || arrowStyle.HeadStyle == ArrowHeadStyle.FilledCircle
                || arrowStyle.HeadStyle == ArrowHeadStyle.GostArrow;

            if (ArrowNeedsStickingOutTipCorrection(arrowStyle.HeadStyle))
            {
                var correctionAngle = 0d;
                // Filled heads pass a thickness of zero, which makes their correction zero, so
                // only stroked heads are moved back.
                var shouldCorrectlyJoinAndHaveSharpOuterPart = GetStickingOutArrowHeadTipCorrection(arrowStyle, fillStyle ? 0 : lineStyle.Thickness, out correctionAngle);


                toPointStart = toPoint + (arrowDirection * shouldCorrectlyJoinAndHaveSharpOuterPart);
            }

            // The geometry is rotated about its local origin and then moved to the corrected tip;
            // the two pops in finally must match these two pushes.
            context.PushTranslateTransform(toPointStart.X, toPointStart.Y);
            context.PushRotateTransform(angle);

            try
            {
                var streamGeometryWrapper = StreamGeometryWrapper.Create(context, componentCompositionService);
                switch (arrowStyle.HeadStyle)
                {
                    case ArrowHeadStyle.FilledArrow:
                    case ArrowHeadStyle.HollowArrow:
                        // Triangle with the tip at the origin and the base at -Length; only
                        // FilledArrow sets the fill flag, and the closing flag is true for both
                        // styles here.
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(0, 0), arrowStyle.HeadStyle == ArrowHeadStyle.FilledArrow, arrowStyle.HeadStyle != ArrowHeadStyle.OpenArrow);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, -arrowStyle.Width / 2), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, arrowStyle.Width / 2), true, false);
                        break;

                    case ArrowHeadStyle.OpenArrow:
                        // V shape running upper barb, tip, lower barb; it is left open, so no base
                        // line is drawn.
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(-arrowStyle.Length,
                            -arrowStyle.Width/2), false, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(0, 0), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length,
                            arrowStyle.Width/2), true, false);
                        break;

                    case ArrowHeadStyle.FilledCircle:
                    case ArrowHeadStyle.HollowCircle:
                        // Circle of radius Width/2 centred on the endpoint itself, with no tip
                        // shift.
                        streamGeometryWrapper.AddEllipse(new System.Windows.Point(), new System.Windows.Size(arrowStyle.Width / 2, arrowStyle.Width / 2), arrowStyle.HeadStyle == ArrowHeadStyle.FilledCircle);
                        break;

                    case ArrowHeadStyle.Slash:
                        // A single diagonal stroke crossing the endpoint, centred on it.
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(arrowStyle.Length / 2, -arrowStyle.Width / 2), false, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length / 2, arrowStyle.Width / 2), true, false);
                        break;

                    case ArrowHeadStyle.FilledArrowTopOnly:
                        // One-sided barb whose inner edge lies at half the line thickness on the
                        // far side, so the fill also covers the line's own width under the head.
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(0, lineStyle.Thickness / 2), true, true);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, -arrowStyle.Width / 2), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, lineStyle.Thickness / 2), true, false);
                        break;

                    case ArrowHeadStyle.FilledArrowBottomOnly:
                        // Mirror image of the top-only case across the line axis.
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(0, -lineStyle.Thickness / 2), true, true);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, arrowStyle.Width / 2), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, -lineStyle.Thickness / 2), true, false);
                        break;

                    case ArrowHeadStyle.GostArrow:
                        // Example: width 9 and length 12 give bodyWidth 3 and the points
                        // (-12,-4.5), (0,0), (-12,4.5), (-9,1.5) and (-9,-1.5), a closed head with
                        // a notch cut into its back.
                        var bodyWidth = arrowStyle.Width / 3;
                        streamGeometryWrapper.BeginFigure(new System.Windows.Point(-arrowStyle.Length, -arrowStyle.Width / 2), true, true);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(0, 0), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length, arrowStyle.Width / 2), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length + bodyWidth, arrowStyle.Width / 2 - bodyWidth), true, false);
                        streamGeometryWrapper.LineTo(new System.Windows.Point(-arrowStyle.Length + bodyWidth, arrowStyle.Width / 2 - bodyWidth * 2), true, false);
                        break;

                    default:
                        // Reached for any head style not handled above; None has already returned.
                        throw new Exception();
                }
                // Filled heads get no outline, which matches their zero-thickness correction;
                // every head's fill colour is the line colour.
                streamGeometryWrapper.Draw(fillStyle ? null : lineStyle, new FillStyle { Color = lineStyle.Color });
            }
            finally
            {
                // Both transforms are popped even when building the geometry throws.
                context.PopTransform();
                context.PopTransform();
            }
        }

        public void DrawArrowLine(DrawingContextWrapper context, ArrowStyle arrowStyle, System.Windows.Point fromPoint, System.Windows.Point toPoint, LineStyle lineStyle)
        {
            // Styles without a pointed tip draw the line all the way to toPoint.
            var toPointPoint = toPoint;

            if (ArrowNeedsStickingOutTipCorrection(arrowStyle.HeadStyle))
            {
                var ArrowDirection = (fromPoint - toPoint);
                ArrowDirection.Normalize();
                var ArrowExceed = GetStickingOutArrowLineTipCorrection(arrowStyle, lineStyle.Thickness);
                // Pulls the end back toward fromPoint so it lies under the head rather than
                // showing past the tip.
                toPointPoint = toPoint + (ArrowDirection * ArrowExceed);
            }

            context.DrawLine(fromPoint, toPointPoint, lineStyle);
        }
    }
}
