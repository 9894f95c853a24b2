/*
 * Draws a schematic cross-section of a transmission line as a WPF DrawingImage, built from a
 * TLConfig. Generate sizes every layer from fixed fractions of Height and stacks the trace layer,
 * coatings, dielectrics and optional reference planes outward from the trace layer using a running
 * y coordinate. It then paints the layers with dielectrics first, outlines them, and clips that
 * group along zigzag side edges. Dimension arrows and W1, W2, S, G, C1 and C2 labels go into a
 * second group that is not clipped. The label helpers locate features by fixed point indices on
 * the trace or coating baselines.
 */
using Melnotro.ImpedanceCalculator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Melnotro.LayerStackManager.UI.TraceLineImages
{
    /// <summary>
    /// Holds sizing, colour, line-width and font settings, then reads them on each Generate call;
    /// nothing from a previous call is kept, so one instance can be reused for several
    /// configurations.
    /// </summary>
    public class TLImageGenerator
    {
        /// <summary>
        /// Every layer is drawn this wide, and all vertical proportions come from Height. With the
        /// parameterless constructor both stay 0 until set, so every layer would have zero size.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }

        public Color TextColor { get; set; } = Colors.White;
        public Color ArrowLineColor { get; set; } = Colors.White;
        public Color DimensionLineColor { get; set; } = Colors.LightGray;
        public Color LayerOutlineColor { get; set; } = Colors.Black;
        public Color DielectricLayerColor { get; set; } = TLHelper.ColorFromHTML("#807c69");
        public Color TraceLayerColor { get; set; } = Colors.Orange;
        public Color ReferenceLayerColor { get; set; } = Colors.Orange;
        /// <summary>
        /// The first coating, Index 0, uses Coating1LayerColor, and every further coating uses
        /// Coating2LayerColor.
        /// </summary>
        public Color Coating1LayerColor { get; set; } = Colors.Green;
        public Color Coating2LayerColor { get; set; } = Colors.GreenYellow;

        public double LayerOutlineWidth { get; set; } = 1;
        public double ArrowLineWidth { get; set; } = 1;
        public string TextFontName { get; set; } = "Arial";

        public TLImageGenerator()
        {

        }
        public TLImageGenerator(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// Returns null for a null config; otherwise returns a new image on each call.
        /// </summary>
        public DrawingImage Generate(TLConfig tlconfig)
        {
            if (tlconfig is null)
            {
                return null;
            }

            // Splits each side's dielectric list into plain dielectrics and coatings, because the
            // two kinds get different heights and placement.
            int aboveDielectricLayersCount = tlconfig.DielectricsAbove.Where(x => !x.IsCoating).Count();
            int aboveCoatingLayersCount = tlconfig.DielectricsAbove.Where(x => x.IsCoating).Count();
            int belowDielectricLayersCount = tlconfig.DielectricsBelow.Where(x => !x.IsCoating).Count();
            int belowCoatingLayersCount = tlconfig.DielectricsBelow.Where(x => x.IsCoating).Count();
            bool isCoated = tlconfig.IsCoated();
            bool isCoplanar = tlconfig.IsCoplanar;
            bool isDifferential = tlconfig.IsDifferential;
            // A null SignalTraces array or a null first entry makes the comparison with false
            // fail, so the traces are treated as top-oriented.
            bool bottomOrientation = tlconfig.SignalTraces?[0]?.AtTop == false;

            // All offsets and thicknesses scale with Height. For example, Height 100 gives
            // arrowOffset 10, textOffset 15, text 8, trace layer 11, plane 8 and coating gap 7.
            double arrowOffset = Height * 0.1;
            double textOffset = Height * 0.15;
            double textHeight = Height * 0.08;
            double traceLayerHeight = Height * 0.11;
            double planeLayerHeight = Height * 0.08;
            double gap = Height * 0.07;
            // Whatever Height is left after the trace layer, every coating (above and below) and
            // each present reference plane is shared equally among the dielectrics. With Height
            // 100, one coating, both planes and two dielectrics: 100-11-7-8-8 = 66, then 66/2 = 33
            // each.
            double dielectricLayerHeight = Height - traceLayerHeight;
            dielectricLayerHeight -= aboveCoatingLayersCount * gap;
            dielectricLayerHeight -= belowCoatingLayersCount * gap;
            if (tlconfig.TopRef != null)
            {
                dielectricLayerHeight -= planeLayerHeight;
            }
            if (tlconfig.BottomRef != null)
            {
                dielectricLayerHeight -= planeLayerHeight;
            }
            // Dividing by at least 1 avoids dividing by zero when there are no plain dielectrics.
            dielectricLayerHeight /= Math.Max(1, aboveDielectricLayersCount + belowDielectricLayersCount);
            // Each dielectric is at least one gap tall, so with many layers the stack can grow
            // taller than Height.
            dielectricLayerHeight = Math.Max(dielectricLayerHeight, gap);

            // TraceCount falls back to 1 when there is no SignalTraces array.
            TLTraceLayerDrawing traceLayerDrawing = new TLTraceLayerDrawing()
            {
                Width = Width,
                Height = traceLayerHeight,
                FillColor = TraceLayerColor,
                OutlineColor = LayerOutlineColor,
                OutlineWidth = LayerOutlineWidth,
                TraceCount = tlconfig.SignalTraces?.Length ?? 1,
                IsCoplanar = isCoplanar,
                BottomOrientation = bottomOrientation
            };

            List<TLLayerDrawing> layerDrawings = new List<TLLayerDrawing>();
            layerDrawings.Add(traceLayerDrawing);

            // When the trace itself is coated, the coatings sit on the trace side of the trace
            // layer. The count comes from the dielectric list on that side: below for
            // bottom-oriented traces, above otherwise.
            if (isCoated)
            {
                List<TLLayerDrawing> coatingLayers = GetCoatingLayers(bottomOrientation ? traceLayerDrawing.BottomLine : traceLayerDrawing.TopLine, bottomOrientation ? belowCoatingLayersCount : aboveCoatingLayersCount, gap, bottomOrientation);
                layerDrawings.AddRange(coatingLayers);
            }

            // Both the upward and the downward stacks start from the same y: the trace rect's top
            // when traces are bottom-oriented, and its bottom otherwise.
            Rect layerRect = traceLayerDrawing.GetLayerRect();
            double layerY = traceLayerDrawing.BottomOrientation ? layerRect.Top : layerRect.Bottom;

            // Dielectric layers (above)
            for (int i = 0; i < aboveDielectricLayersCount; i++)
            {
                TLDielectricLayerDrawing dielectricLayerDrawing = new TLDielectricLayerDrawing()
                {
                    Width = Width,
                    Height = dielectricLayerHeight,
                    FillColor = DielectricLayerColor,
                    OutlineColor = LayerOutlineColor,
                    OutlineWidth = LayerOutlineWidth
                };
                // Above layers grow upward. Moving y up by the layer height first and then placing
                // the layer there puts each layer's top at the new y, directly over the previous
                // one.
                layerY -= dielectricLayerHeight;
                TLHelper.MoveDrawingGroup(dielectricLayerDrawing.Drawing, 0, layerY);
                layerDrawings.Add(dielectricLayerDrawing);
            }

            // Coating layers (above)
            if (tlconfig.TopRef == null && !isCoated && aboveCoatingLayersCount > 0)
            {
                // The last added drawing is the topmost above-layer. Its TopLine is in its own
                // coordinates, so layerY is passed as the offset that puts the coatings at that
                // layer's position.
                TLLayerDrawing lastDielectricLayerDrawing = layerDrawings.Last();
                List<TLLayerDrawing> coatingLayers = GetCoatingLayers(lastDielectricLayerDrawing.TopLine, aboveCoatingLayersCount, gap, false, layerY);
                layerDrawings.AddRange(coatingLayers);
            }

            // Reference layer (above)
            if (tlconfig.TopRef != null)
            {
                TLInternalPlaneLayerDrawing referenceLayerDrawing = new TLInternalPlaneLayerDrawing()
                {
                    Width = Width,
                    Height = planeLayerHeight,
                    FillColor = ReferenceLayerColor,
                    OutlineColor = LayerOutlineColor,
                    OutlineWidth = LayerOutlineWidth
                };
                // The top plane is stacked above everything else on this side, using the same
                // move-then-place pattern as the dielectrics.
                layerY -= planeLayerHeight;
                TLHelper.MoveDrawingGroup(referenceLayerDrawing.Drawing, 0, layerY);
                layerDrawings.Add(referenceLayerDrawing);
            }

            // Dielectric layers (below)
            layerY = traceLayerDrawing.BottomOrientation ? layerRect.Top : layerRect.Bottom;
            // Below layers grow downward. Each layer is placed at the current y, and then y
            // advances by its height, so after the loop layerY is the bottom edge of the lowest
            // dielectric.
            for (int i = 0; i < belowDielectricLayersCount; i++)
            {
                TLDielectricLayerDrawing dielectricLayerDrawing = new TLDielectricLayerDrawing()
                {
                    Width = Width,
                    Height = dielectricLayerHeight,
                    FillColor = DielectricLayerColor,
                    OutlineColor = LayerOutlineColor,
                    OutlineWidth = LayerOutlineWidth
                };
                TLHelper.MoveDrawingGroup(dielectricLayerDrawing.Drawing, 0, layerY);
                layerY = layerY + dielectricLayerDrawing.Height;
                layerDrawings.Add(dielectricLayerDrawing);
            }

            // Coating layers (below)
            if (tlconfig.BottomRef == null && !isCoated && belowCoatingLayersCount > 0)
            {
                TLLayerDrawing lastDielectricLayerDrawing = layerDrawings.Last();
                // layerY is now the bottom of the last dielectric, so subtracting that layer's
                // height gives back its top. That top is the offset its own-coordinate BottomLine
                // needs.
                List<TLLayerDrawing> coatingLayers = GetCoatingLayers(lastDielectricLayerDrawing.BottomLine, belowCoatingLayersCount, gap, true, layerY - lastDielectricLayerDrawing.Height);
                layerDrawings.AddRange(coatingLayers);
            }

            // Reference layer (below)
            if (tlconfig.BottomRef != null)
            {
                TLInternalPlaneLayerDrawing referenceLayerDrawing = new TLInternalPlaneLayerDrawing()
                {
                    Width = Width,
                    Height = planeLayerHeight,
                    FillColor = ReferenceLayerColor,
                    OutlineColor = LayerOutlineColor,
                    OutlineWidth = LayerOutlineWidth
                };
                // The bottom plane takes the final layerY, directly under the lowest dielectric.
                // Nothing is stacked after it, so y is not advanced.
                TLHelper.MoveDrawingGroup(referenceLayerDrawing.Drawing, 0, layerY);
                layerDrawings.Add(referenceLayerDrawing);
            }

            // Dielectric layers first, so the other layers are drawn over them
            layerDrawings.Sort(
                (TLLayerDrawing l1, TLLayerDrawing l2) =>
                {
                    // false sorts before true, so this returns -1 when only l1 is a dielectric and
                    // moves dielectrics to the front. List.Sort is not stable, so the order within
                    // each group is not kept.
                    return (l2 is TLDielectricLayerDrawing).CompareTo(l1 is TLDielectricLayerDrawing);
                });

            // Layers drawn
            DrawingGroup layersDrawingGroup = new DrawingGroup();
            foreach (TLLayerDrawing layerDrawing in layerDrawings)
            {
                layersDrawingGroup.Children.Add(layerDrawing.Drawing);
            }

            // OutlineLayers re-sorts layerDrawings by vertical position, but painting order is
            // already fixed by the group. The label helpers find layers by type, not by position,
            // so they are unaffected by the new order.
            OutlineLayers(layersDrawingGroup, layerDrawings);

            // The clip is built last because it reads drawingGroup.Bounds, which by now includes
            // the outlines.
            MakeClipping(layersDrawingGroup, layerDrawings);

            // Measurements drawn in separate group (to avoid clipping them)
            DrawingGroup measurementsDrawingGroup = new DrawingGroup();
            LabelTraceW1(measurementsDrawingGroup, layerDrawings, isCoplanar, textHeight, arrowOffset, textOffset);
            LabelTraceW2(measurementsDrawingGroup, layerDrawings, isCoplanar, textHeight, arrowOffset, textOffset);
            if (isCoplanar)
            {
                LabelTraceS(measurementsDrawingGroup, layerDrawings, textHeight, arrowOffset, textOffset);
            }
            if (isDifferential)
            {
                LabelTraceG(measurementsDrawingGroup, layerDrawings, isCoplanar, textHeight, arrowOffset, textOffset);
            }
            if (isCoated)
            {
                LabelCoatingC1(measurementsDrawingGroup, layerDrawings, isCoplanar, isDifferential, textHeight, arrowOffset, textOffset);
                LabelCoatingC2(measurementsDrawingGroup, layerDrawings, isCoplanar, isDifferential, textHeight, arrowOffset, textOffset);
            }
            

            // The layers group comes first, so the measurement arrows and text are painted over
            // the layers.
            DrawingGroup drawingGroup = new DrawingGroup
            {
                Children = { layersDrawingGroup, measurementsDrawingGroup }
            };
            return new DrawingImage(drawingGroup);
        }

        /// <summary>
        /// Builds coatingCount layers, each resting on the outer edge of the one before, and shifts
        /// all of them by the same offsetY. A count of 0 returns an empty list.
        /// </summary>
        private List<TLLayerDrawing> GetCoatingLayers(List<Point> startBaseLine, int coatingCount, double coatingLayerHeight, bool isBottomOrientation, double offsetY = 0)
        {
            List<TLLayerDrawing> coatingLayerDrawings = new List<TLLayerDrawing>();
            // The first coating follows the given baseline, so it takes on the shape of the trace
            // profile or dielectric surface underneath.
            List<Point> baseLine = startBaseLine;
            for (int i = 0; i < coatingCount; i++)
            {
                TLCoatingLayerDrawing coatingLayerDrawing = new TLCoatingLayerDrawing()
                {
                    Width = Width,
                    Height = coatingLayerHeight,
                    FillColor = i == 0 ? Coating1LayerColor : Coating2LayerColor,
                    OutlineColor = LayerOutlineColor,
                    OutlineWidth = LayerOutlineWidth,
                    BottomOrientation = isBottomOrientation,
                    BaseLine = baseLine,
                    Index = i
                };
                // All coatings get the same vertical shift because each baseline already carries
                // the offset built up from the layers below it.
                TLHelper.MoveDrawingGroup(coatingLayerDrawing.Drawing, 0, offsetY);
                coatingLayerDrawings.Add(coatingLayerDrawing);
                // The next coating's base is this coating's outer line: BottomLine when building
                // downward, TopLine when building upward. For two top coatings, coating 1 sits on
                // coating 0's TopLine.
                if (isBottomOrientation)
                {
                    baseLine = coatingLayerDrawing.BottomLine;
                }
                else
                {
                    baseLine = coatingLayerDrawing.TopLine;
                }
            }
            return coatingLayerDrawings;
        }

        /// <summary>
        /// Works out the stack's extent from the transformed first and last points of each layer's
        /// top and bottom lines, not from rendered bounds. Outline thickness is therefore left out.
        /// Generate always passes a list that holds at least the trace layer.
        /// </summary>
        private Rect GetLayersRect(List<TLLayerDrawing> layers)
        {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;

            foreach (TLLayerDrawing layer in layers)
            {
                // TopLine and BottomLine are in each layer's own coordinates, so they are mapped
                // through the drawing's transform before being compared.
                List<Point> topLine = TLHelper.TransformPoints(layer.TopLine, layer.Drawing.Transform);
                List<Point> bottomLine = TLHelper.TransformPoints(layer.BottomLine, layer.Drawing.Transform);
                Point tlTopLine = topLine[0]; // Top left
                Point trTopLine = topLine[topLine.Count - 1]; // Top right
                Point tlBottomLine = bottomLine[0]; // Bottom left
                Point trBottomLine = bottomLine[bottomLine.Count - 1]; // Bottom right

                minX = Math.Min(minX, tlTopLine.X);
                minX = Math.Min(minX, tlBottomLine.X);
                minY = Math.Min(minY, tlTopLine.Y);
                minY = Math.Min(minY, trTopLine.Y);
                maxX = Math.Max(maxX, trTopLine.X);
                maxX = Math.Max(maxX, trBottomLine.X);
                maxY = Math.Max(maxY, tlBottomLine.Y);
                maxY = Math.Max(maxY, trBottomLine.Y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Unions the rendered Bounds of every layer drawing; the label methods use the result as
        /// the outer edge to draw arrows beyond.
        /// </summary>
        private Rect GetLayersDrawingRect(List<TLLayerDrawing> layers)
        {
            double minX = double.MaxValue;
            double minY = double.MaxValue;
            double maxX = double.MinValue;
            double maxY = double.MinValue;

            foreach (TLLayerDrawing layer in layers)
            {
                Rect layerBounds = layer.Drawing.Bounds;
                minX = Math.Min(minX, layerBounds.Left);
                minY = Math.Min(minY, layerBounds.Top);
                maxX = Math.Max(maxX, layerBounds.Right);
                maxY = Math.Max(maxY, layerBounds.Bottom);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Draws H1, H2, … height dimensions to the left of each dielectric. Layers are ordered
        /// bottom to top, so H1 is the lowest dielectric.
        /// </summary>
        private void LabelDielectricLayersHeights(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, double textHeight, double leftOffset)
        {
            List<TLLayerDrawing> dielectricLayers = layers.Where(l => l is TLDielectricLayerDrawing).ToList();
            dielectricLayers.Sort(
            (TLLayerDrawing l1, TLLayerDrawing l2) =>
            {
                // Comparing l2 to l1 sorts by Top in descending order. In WPF y grows downward, so
                // the lowest layer comes first.
                return l2.Drawing.Bounds.Top.CompareTo(l1.Drawing.Bounds.Top);
            });

            // Extension marks reach 10% of leftOffset past the arrow line, and the label sits to
            // the left of the marks.
            double extra = 0.1 * leftOffset;
            for (int i = 0; i < dielectricLayers.Count(); i++)
            {
                Rect layerBounds = dielectricLayers[i].Drawing.Bounds;

                GeometryDrawing TopNumberMarkDrawing = TLHelper.CreateLineDrawing(
                    new Point(layerBounds.Left - leftOffset - extra, layerBounds.Top),
                    new Point(layerBounds.Left, layerBounds.Top),
                    ArrowLineWidth,
                    DimensionLineColor);

                GeometryDrawing BottomNumberMarkDrawing = TLHelper.CreateLineDrawing(
                    new Point(layerBounds.Left - leftOffset - extra, layerBounds.Bottom),
                    new Point(layerBounds.Left, layerBounds.Bottom),
                    ArrowLineWidth,
                    DimensionLineColor);                

                GeometryDrawing heightArrowDrawing = TLHelper.CreateArrowDrawing(
                    new Point(layerBounds.Left - leftOffset, layerBounds.Top + ArrowLineWidth * 2),
                    new Point(layerBounds.Left - leftOffset, layerBounds.Bottom - ArrowLineWidth * 2),
                    ArrowLineWidth,
                    ArrowLineColor,
                    true,
                    true);

                GeometryDrawing heightLabelDrawing = TLHelper.CreateTextDrawing(string.Format("H{0}", i + 1), TextFontName, textHeight, TextColor);
                // The label is right-aligned against the marks with a 2×ArrowLineWidth gap and
                // centred vertically on the layer.
                Point heightLabelOrigin = new Point(layerBounds.Left - leftOffset - extra - heightLabelDrawing.Bounds.Width - ArrowLineWidth * 2, (layerBounds.Top + layerBounds.Bottom) / 2 - heightLabelDrawing.Bounds.Height / 2);
                TLHelper.MoveDrawingTo(heightLabelDrawing, heightLabelOrigin);

                // Each layer gets a bottom mark; only the topmost (last) layer also gets a top
                // mark, so shared edges between stacked layers are marked once.
                if (i == dielectricLayers.Count() - 1)
                {
                    drawingGroup.Children.Add(TopNumberMarkDrawing);
                }
                drawingGroup.Children.Add(BottomNumberMarkDrawing);
                drawingGroup.Children.Add(heightArrowDrawing);
                drawingGroup.Children.Add(heightLabelDrawing);
            }
        }

        /// <summary>
        /// Places Er1, Er2, … text at rightOffset from each dielectric's left edge, centred
        /// vertically, numbered from the lowest layer up like the H labels.
        /// </summary>
        private void LabelDielectricLayersErs(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, double textHeight, double rightOffset)
        {
            List<TLLayerDrawing> dielectricLayers = layers.Where(l => l is TLDielectricLayerDrawing).ToList();
            dielectricLayers.Sort(
            (TLLayerDrawing l1, TLLayerDrawing l2) =>
            {
                return l2.Drawing.Bounds.Top.CompareTo(l1.Drawing.Bounds.Top);
            });

            for (int i = 0; i < dielectricLayers.Count(); i++)
            {
                Rect layerBounds = dielectricLayers[i].Drawing.Bounds;
                GeometryDrawing dValueLabelDrawing = TLHelper.CreateTextDrawing(string.Format("Er{0}", i + 1), TextFontName, textHeight, TextColor);
                Point dValueLabelOrigin = new Point(layerBounds.Left + rightOffset, (layerBounds.Top + layerBounds.Bottom) / 2 - dValueLabelDrawing.Bounds.Height / 2);
                TLHelper.MoveDrawingTo(dValueLabelDrawing, dValueLabelOrigin);
                drawingGroup.Children.Add(dValueLabelDrawing);
            }
        }

        /// <summary>
        /// Dimensions W1 between two points of the trace-side baseline, drawn on the side set by
        /// BottomOrientation, which is the opposite side from the W2, S and G dimensions.
        /// </summary>
        private void LabelTraceW1(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, bool isCoplanar, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            if (traceLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            List<Point> baseLine = traceLayerDrawing.BottomOrientation ? traceLayerDrawing.BottomLine : traceLayerDrawing.TopLine;
            // Coplanar baselines have two extra leading points, so the indices move from 1..4 to
            // 3..6.
            int pIndex1 = isCoplanar ? 3 : 1;
            int pIndex2 = isCoplanar ? 6 : 4;
            // If the baseline has too few points the dimension is skipped without any error;
            // pIndex1 is always smaller, so only pIndex2 is checked.
            if (pIndex2 >= baseLine.Count)
            {
                return;
            }
            MakeHorizDimension(drawingGroup,
                layerBounds,
                "W1",
                baseLine[pIndex1],
                baseLine[pIndex2],
                traceLayerDrawing.BottomOrientation,
                textHeight,
                arrowOffset,
                textOffset);
        }

        /// <summary>
        /// W2 uses the inner pair of the W1 points (2..3, or 4..5 for coplanar) and is drawn on the
        /// side opposite W1.
        /// </summary>
        private void LabelTraceW2(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, bool isCoplanar, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            if (traceLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            List<Point> baseLine = traceLayerDrawing.BottomOrientation ? traceLayerDrawing.BottomLine : traceLayerDrawing.TopLine;
            int pIndex1 = isCoplanar ? 4 : 2;
            int pIndex2 = isCoplanar ? 5 : 3;
            if (pIndex2 >= baseLine.Count)
            {
                return;
            }
            MakeHorizDimension(drawingGroup,
                layerBounds,
                "W2",
                baseLine[pIndex1],
                baseLine[pIndex2],
                !traceLayerDrawing.BottomOrientation,
                textHeight,
                arrowOffset,
                textOffset);
        }

        /// <summary>
        /// S spans baseline points 2..3 and is drawn on the same side as W2. Generate only calls
        /// this for coplanar configurations.
        /// </summary>
        private void LabelTraceS(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            if (traceLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            List<Point> baseLine = traceLayerDrawing.BottomOrientation ? traceLayerDrawing.BottomLine : traceLayerDrawing.TopLine;
            int pIndex1 = 2;
            int pIndex2 = 3;
            if (pIndex2 >= baseLine.Count)
            {
                return;
            }
            MakeHorizDimension(drawingGroup,
                layerBounds,
                "S",
                baseLine[pIndex1],
                baseLine[pIndex2],
                !traceLayerDrawing.BottomOrientation,
                textHeight,
                arrowOffset,
                textOffset);
        }

        /// <summary>
        /// G spans points 4..5, or 6..7 for coplanar, the pair just after W1's right point, and is
        /// drawn on the same side as W2.
        /// </summary>
        private void LabelTraceG(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, bool isCoplanar, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            if (traceLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            List<Point> baseLine = traceLayerDrawing.BottomOrientation ? traceLayerDrawing.BottomLine : traceLayerDrawing.TopLine;
            int pIndex1 = isCoplanar ? 6 : 4;
            int pIndex2 = isCoplanar ? 7 : 5;
            if (pIndex2 >= baseLine.Count)
            {
                return;
            }
            MakeHorizDimension(drawingGroup,
                layerBounds,
                "G",
                baseLine[pIndex1],
                baseLine[pIndex2],
                !traceLayerDrawing.BottomOrientation,
                textHeight,
                arrowOffset,
                textOffset);
        }

        /// <summary>
        /// Marks the thickness of the first coating (Index 0) with two arrows on one vertical line
        /// through the midpoint of a pair of its points. The label is placed beyond the stack edge
        /// on the coating's side. Returns without drawing when there is no trace layer, no coating,
        /// or too few points.
        /// </summary>
        private void LabelCoatingC1(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, bool isCoplanar, bool isDifferential, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            TLCoatingLayerDrawing coatingLayerDrawing = layers.Where(l => l is TLCoatingLayerDrawing && (l as TLCoatingLayerDrawing).Index == 0).FirstOrDefault() as TLCoatingLayerDrawing;
            if (traceLayerDrawing is null || coatingLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            // The pair is counted from the end of the coating BottomLine: the last two points, or
            // the 4th and 3rd from last for coplanar. pIndex2 = pIndex1 + 1 is always in range
            // once pIndex1 is not negative.
            int pIndex1 = isCoplanar ? coatingLayerDrawing.BottomLine.Count - 4 : coatingLayerDrawing.BottomLine.Count - 2;
            int pIndex2 = pIndex1 + 1;
            if (pIndex1 < 0)
            {
                return;
            }
            // The arrows start half a line width off the coating faces so they do not touch the
            // outline.
            double extra = ArrowLineWidth * 0.5;
            Point b1, b2;
            double x = (coatingLayerDrawing.BottomLine[pIndex1].X + coatingLayerDrawing.BottomLine[pIndex2].X) / 2;
            // The outer arrow starts just outside the coating's outer face and runs to arrowOffset
            // beyond the stack bounds: below for bottom-oriented traces, above otherwise.
            if (traceLayerDrawing.BottomOrientation)
            {
                b1 = new Point(x, coatingLayerDrawing.BottomLine[pIndex1].Y + extra);
                b2 = new Point(b1.X, layerBounds.Bottom + arrowOffset);
            }
            else
            {
                b1 = new Point(x, coatingLayerDrawing.TopLine[pIndex1].Y - extra);
                b2 = new Point(b1.X, layerBounds.Top - arrowOffset);
            }

            GeometryDrawing c1b = TLHelper.CreateArrowDrawing(b1, b2, ArrowLineWidth, ArrowLineColor, true, false);
            Point c2, c1;
            // The inner arrow starts just off the inner face and runs arrowOffset further inward,
            // so the coating lies between the two arrows.
            if (traceLayerDrawing.BottomOrientation)
            {
                c1 = new Point(x, coatingLayerDrawing.TopLine[pIndex1].Y - extra);
                c2 = new Point(c1.X, c1.Y - arrowOffset);
            }
            else
            {
                c1 = new Point(x, coatingLayerDrawing.BottomLine[pIndex1].Y + extra);
                c2 = new Point(c1.X, c1.Y + arrowOffset);
            }
            GeometryDrawing c1c = TLHelper.CreateArrowDrawing(c1, c2, ArrowLineWidth, ArrowLineColor, true, false);


            GeometryDrawing c1Label = TLHelper.CreateTextDrawing("C1", TextFontName, textHeight, TextColor);
            // The C1 label is centred on the arrow's x and placed textOffset beyond the stack;
            // when it goes above, its height is also subtracted so its bottom edge sits at that
            // offset.
            Point c1LabelOrigin = new Point(b1.X - c1Label.Bounds.Width / 2, traceLayerDrawing.BottomOrientation ? layerBounds.Bottom + textOffset : layerBounds.Top - textOffset - c1Label.Bounds.Height);
            TLHelper.MoveDrawingTo(c1Label, c1LabelOrigin);
            drawingGroup.Children.Add(c1b);
            drawingGroup.Children.Add(c1c);
            drawingGroup.Children.Add(c1Label);
        }

        /// <summary>
        /// Marks the same Index 0 coating as C1, but at the opposite point pair (last two for
        /// coplanar, 4th and 3rd from last otherwise), using the same two-arrow layout.
        /// </summary>
        private void LabelCoatingC2(DrawingGroup drawingGroup, List<TLLayerDrawing> layers, bool isCoplanar, bool isDifferential, double textHeight, double arrowOffset, double textOffset)
        {
            TLTraceLayerDrawing traceLayerDrawing = layers.Where(l => l is TLTraceLayerDrawing).FirstOrDefault() as TLTraceLayerDrawing;
            TLCoatingLayerDrawing coatingLayerDrawing = layers.Where(l => l is TLCoatingLayerDrawing && (l as TLCoatingLayerDrawing).Index == 0).FirstOrDefault() as TLCoatingLayerDrawing;
            if (traceLayerDrawing is null || coatingLayerDrawing is null)
            {
                return;
            }
            Rect layerBounds = GetLayersDrawingRect(layers);
            int pIndex1 = isCoplanar ? coatingLayerDrawing.BottomLine.Count - 2 : coatingLayerDrawing.BottomLine.Count - 4;
            int pIndex2 = pIndex1 + 1;
            if (pIndex1 < 0)
            {
                return;
            }

            // For a plain single-ended microstrip the arrows move sideways off the coating, with
            // extension lines leading to them. Coplanar or differential layouts keep the arrows at
            // the pair's midpoint.
            bool longArrow = !isCoplanar && !isDifferential;
            double extra = longArrow ? ArrowLineWidth * 2 : ArrowLineWidth * 0.5;
            Point b1, b2;
            double x;
            if (longArrow)
            {
                // The long-arrow case puts the arrows 2×arrowOffset right of the pair's right
                // point. With Height 100 that is 20 units out, and the arrows start
                // 2×ArrowLineWidth off the faces.
                x = coatingLayerDrawing.BottomLine[pIndex2].X + arrowOffset * 2;
            }
            else
            {
                x = (coatingLayerDrawing.BottomLine[pIndex1].X + coatingLayerDrawing.BottomLine[pIndex2].X) / 2;
            }
            if (traceLayerDrawing.BottomOrientation)
            {
                b1 = new Point(x, coatingLayerDrawing.BottomLine[pIndex1].Y + extra);
                b2 = new Point(b1.X, layerBounds.Bottom + arrowOffset);
            }
            else
            {
                b1 = new Point(x, coatingLayerDrawing.TopLine[pIndex1].Y - extra);
                b2 = new Point(b1.X, layerBounds.Top - arrowOffset);
            }
            GeometryDrawing c2b = TLHelper.CreateArrowDrawing(b1, b2, ArrowLineWidth, ArrowLineColor, true, false);
            Point c2, c1;
            if (traceLayerDrawing.BottomOrientation)
            {
                c1 = new Point(x, coatingLayerDrawing.TopLine[pIndex1].Y - extra);
                c2 = new Point(c1.X, c1.Y - arrowOffset);
            }
            else
            {
                c1 = new Point(x, coatingLayerDrawing.BottomLine[pIndex1].Y + extra);
                c2 = new Point(c1.X, c1.Y + arrowOffset);
            }
            GeometryDrawing c2c = TLHelper.CreateArrowDrawing(c1, c2, ArrowLineWidth, ArrowLineColor, true, false);

            // Two dimension lines carry the outer and inner coating face levels from just right of
            // the coating (0.2×arrowOffset, e.g. 2 units) across to the shifted arrows.
            if (longArrow)
            {
                double extra1 = arrowOffset * 0.2;
                // The x start uses the face line on the inner side of the coating, and y0 is the
                // outer-face level, where the outer arrow begins.
                double x0 = (traceLayerDrawing.BottomOrientation ? coatingLayerDrawing.TopLine[pIndex2].X : coatingLayerDrawing.BottomLine[pIndex2].X) + extra1;
                double y0 = traceLayerDrawing.BottomOrientation ? coatingLayerDrawing.BottomLine[pIndex1].Y : coatingLayerDrawing.TopLine[pIndex1].Y;
                GeometryDrawing c1LineB = TLHelper.CreateLineDrawing(
                    new Point(x0, y0),
                    new Point(b1.X + extra1, y0),
                    ArrowLineWidth,
                    DimensionLineColor);
                double y1 = traceLayerDrawing.BottomOrientation ? coatingLayerDrawing.TopLine[pIndex1].Y : coatingLayerDrawing.BottomLine[pIndex1].Y;
                GeometryDrawing c1LineC = TLHelper.CreateLineDrawing(
                    new Point(x0, y1),
                    new Point(c1.X + extra1, y1),
                    ArrowLineWidth,
                    DimensionLineColor);
                drawingGroup.Children.Add(c1LineB);
                drawingGroup.Children.Add(c1LineC);
            }

            GeometryDrawing c2Label = TLHelper.CreateTextDrawing("C2", TextFontName, textHeight, TextColor);
            Point c2LabelOrigin = new Point(b1.X - c2Label.Bounds.Width / 2, traceLayerDrawing.BottomOrientation ? layerBounds.Bottom + textOffset : layerBounds.Top - textOffset - c2Label.Bounds.Height);
            TLHelper.MoveDrawingTo(c2Label, c2LabelOrigin);
            drawingGroup.Children.Add(c2b);
            drawingGroup.Children.Add(c2c);
            drawingGroup.Children.Add(c2Label);
        }



        /// <summary>
        /// Draws a horizontal dimension from p1.X to p2.X: two extension lines from the points to
        /// an arrow line arrowOffset beyond the rect's top or bottom, plus a centred text label.
        /// </summary>
        private void MakeHorizDimension(DrawingGroup drawingGroup, Rect rect, string text, Point p1, Point p2, bool drawAbove, double textHeight, double arrowOffset, double textOffset)
        {
            double extra = arrowOffset * 0.1;
            // textOffset is measured from the stack edge, so it is turned into the gap between the
            // arrow line and the text and clamped at 0. With 15 and 10 the gap is 5.
            textOffset = Math.Max(0, textOffset - arrowOffset);
            Point a1, a2;
            // Above the stack, y decreases outward, so the overshoot and text offset are negated.
            if (drawAbove)
            {
                a1 = new Point(p1.X, rect.Top - arrowOffset);
                a2 = new Point(p2.X, rect.Top - arrowOffset);
                extra *= -1;
                textOffset *= -1;
            }
            else
            {
                a1 = new Point(p1.X, rect.Bottom + arrowOffset);
                a2 = new Point(p2.X, rect.Bottom + arrowOffset);
            }
            // Extension lines run from the points to just past the arrow line: 10% of arrowOffset,
            // for example 1 unit.
            GeometryDrawing lineDrawing1 = TLHelper.CreateLineDrawing(new Point(p1.X, p1.Y), new Point(p1.X, a1.Y + extra), ArrowLineWidth, DimensionLineColor);
            GeometryDrawing lineDrawing2 = TLHelper.CreateLineDrawing(new Point(p2.X, p2.Y), new Point(p2.X, a2.Y + extra), ArrowLineWidth, DimensionLineColor);
            // The arrow is inset by 2×ArrowLineWidth at each end so it stays inside the extension
            // lines.
            GeometryDrawing arrowDrawing = TLHelper.CreateArrowDrawing(
                new Point(a1.X + ArrowLineWidth * 2, a1.Y),
                new Point(a2.X - ArrowLineWidth * 2, a2.Y),
                ArrowLineWidth,
                ArrowLineColor,
                true,
                true);

            GeometryDrawing labelDrawing = TLHelper.CreateTextDrawing(text, TextFontName, textHeight, TextColor);
            // The label is centred on the arrow; above the stack it is also raised by its own
            // height so it does not cover the arrow line.
            Point origin = new Point((a1.X + a2.X) / 2 - labelDrawing.Bounds.Width / 2, a1.Y + textOffset);
            if (drawAbove)
            {
                origin.Y = origin.Y - labelDrawing.Bounds.Height;
            }
            TLHelper.MoveDrawingTo(labelDrawing, origin);

            drawingGroup.Children.Add(lineDrawing1);
            drawingGroup.Children.Add(lineDrawing2);
            drawingGroup.Children.Add(arrowDrawing);
            drawingGroup.Children.Add(labelDrawing);

        }

        /// <summary>
        /// Sets a clip on the layers group whose left and right sides are zigzags inset into the
        /// stack ends by 2% of the stack width.
        /// </summary>
        private void MakeClipping(DrawingGroup drawingGroup, List<TLLayerDrawing> layers)
        {
            Rect layerBounds = GetLayersRect(layers);
            // The zigzag depth is 2% of the stack width, e.g. 4 for width 200. With pCount 6 each
            // side has 7 points, spaced a sixth of the height apart.
            double width = layerBounds.Width * 0.02;
            int pCount = 6;
            List<Point> topLine = new List<Point>();
            // The right edge runs top to bottom, alternating between Right-width (even i) and
            // Right (odd i).
            for (int i = 0; i <= pCount; i++)
            {
                double x = i % 2 == 0 ? layerBounds.Right - width : layerBounds.Right;
                double y = layerBounds.Top + i * (layerBounds.Height / pCount);
                topLine.Add(new Point(x, y));
            }
            List<Point> bottomLine = new List<Point>();
            // The left edge runs bottom to top, so after the bottom corners the polygon goes back
            // up the left side.
            for (int i = 0; i <= pCount; i++)
            {
                double x = i % 2 == 0 ? layerBounds.Left + width : layerBounds.Left;
                double y = layerBounds.Bottom - i * (layerBounds.Height / pCount);
                bottomLine.Add(new Point(x, y));
            }
            PolyLineSegment polyLineSegment = new PolyLineSegment();
            Rect drawingBounds = drawingGroup.Bounds;
            // Inflate adds the height to both top and bottom, making the clip three times the
            // drawing's height, so only the sides are cut.
            drawingBounds.Inflate(0, drawingBounds.Height); // Increase the clip area height
            polyLineSegment.Points.Add(drawingBounds.TopLeft);
            polyLineSegment.Points.Add(drawingBounds.TopRight);
            TLHelper.AddRange(polyLineSegment.Points, topLine);
            polyLineSegment.Points.Add(drawingBounds.BottomRight);
            polyLineSegment.Points.Add(drawingBounds.BottomLeft);
            TLHelper.AddRange(polyLineSegment.Points, bottomLine);
            PathFigure pathFigure = new PathFigure();
            // The figure starts at the top-right, passes both top corners, goes down the right
            // zigzag to the bottom corners, back up the left zigzag, and then IsClosed returns it
            // to the start.
            pathFigure.StartPoint = drawingBounds.TopRight;
            pathFigure.Segments.Add(polyLineSegment);
            pathFigure.IsClosed = true;
            pathFigure.IsFilled = true;
            PathGeometry pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);
            drawingGroup.ClipGeometry = pathGeometry;
        }

        /// <summary>
        /// Adds one outline per layer along its upper line, plus the lowest layer's bottom line, so
        /// shared edges are not stroked twice. This sorts the caller's list in place.
        /// </summary>
        private void OutlineLayers(DrawingGroup drawingGroup, List<TLLayerDrawing> layers)
        {
            layers.Sort(
            (TLLayerDrawing l1, TLLayerDrawing l2) =>
            {
                // Sorting by Top ascending makes the last element the lowest layer, which is the
                // one that gets the bottom outline.
                return l1.Drawing.Bounds.Top.CompareTo(l2.Drawing.Bounds.Top);
            });
            for (int i = 0; i < layers.Count; i++)
            {
                TLLayerDrawing layer = layers[i];
                List<Point> pathPoints = layer.TopLine;
                // A bottom-oriented trace layer has its trace profile on BottomLine, so that line
                // is outlined in place of TopLine.
                if (layer is TLTraceLayerDrawing traceLayerDrawing && traceLayerDrawing.BottomOrientation)
                {
                    pathPoints = layer.BottomLine;
                }
                GeometryDrawing layerOutlineDrawing = TLHelper.CreateOutlinePathDrawing(
                    pathPoints,
                    LayerOutlineWidth,
                    LayerOutlineColor,
                    false);
                layerOutlineDrawing.Geometry.Transform = layer.Drawing.Transform;
                drawingGroup.Children.Add(layerOutlineDrawing);
                // The loop outlines each layer's top (or trace-side) line; only the last, lowest
                // layer also gets its bottom edge.
                if (i == layers.Count - 1) // Last layer, draw bottom line
                {
                    GeometryDrawing layerOutlineDrawing1 = TLHelper.CreateOutlinePathDrawing(
                        layer.BottomLine,
                        LayerOutlineWidth,
                        LayerOutlineColor,
                        false);
                    layerOutlineDrawing1.Geometry.Transform = layer.Drawing.Transform;
                    drawingGroup.Children.Add(layerOutlineDrawing1);
                }
            }
        }

        /// <summary>
        /// Renders a drawing to a PNG file at 96 DPI, with the pixel size taken from the drawing
        /// bounds truncated to whole pixels.
        /// </summary>
        private void SaveDrawingToFile(Drawing drawing, string fileName)
        {
            Image image = new Image()
            {
                Source = new DrawingImage(drawing)
            };
            double width = drawing.Bounds.Width;
            double height = drawing.Bounds.Height;
            // The Image is arranged directly at the drawing's size, without being placed in a
            // visual tree, so that RenderTargetBitmap can render it.
            image.Arrange(new Rect(0, 0, width, height));
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
               (int)width,
               (int)height,
               96d,
               96d,
               PixelFormats.Pbgra32);
            renderBitmap.Render(image);
            PngBitmapEncoder bitmapEncode = new PngBitmapEncoder();
            bitmapEncode.Frames.Add(BitmapFrame.Create(renderBitmap));
            // FileMode.Create replaces any existing file with the same name.
            using (Stream os = new FileStream(fileName, FileMode.Create))
            {
                bitmapEncode.Save(os);
            }
        }
    }
}
