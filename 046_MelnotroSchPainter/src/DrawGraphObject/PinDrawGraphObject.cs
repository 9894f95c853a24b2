/*
 * Renders a schematic pin: its line, the IEEE symbols placed on its inner edge, inside, outer edge
 * and outside, its name and its pad designator, plus error zigzags, guide rectangles and hotspots.
 * DoDraw picks a line width and calls DrawPin, which draws the line and, unless drawing is
 * optimized, calls DrawSymbols and then draws the name and designator text. Every symbol goes
 * through the same chain: GetSymbolOrientation, GetSymbolLocation and GetSymbolMirrored compute
 * its placement, and DrawSymbolGraphics pushes rotate and scale transforms before it calls one
 * shape routine that draws in unrotated coordinates. Inner symbols are drawn into a separate group
 * whose measured bounds widen the rectangle that DrawName places the name against, so symbols must
 * be drawn before the name.
 */
using System;
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using DXPInterfaces;
using rt_basic;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;
using ISchPin = SCHInterfaces.ISchPin;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// The class has no instance fields, so every call works out placement again from the pin's
    /// current state and the constants below.
    /// </summary>
    public class PinDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        /// <summary>
        /// Symbol offsets and sizes, in the same coordinate units as pin locations.
        /// GetSymbolLocation uses them as per-symbol shifts along the pin. The shape routines also
        /// use them as plain sizes, so changing one value also changes shapes that have nothing to
        /// do with its symbol (SymbolDotXOffset, for example, gives 300000 to the sigma, digital
        /// input and shift shapes).
        /// </summary>
        private const int SymbolDotXOffset = 300000;
        private const int SymbolALOXOffset = 600000;
        private const int SymbolClockXOffset = 400000;
        private const int SymbolPPOXOffset = 200000;
        private const int SymbolInnerXOffset = 400000;
        private const int SymbolPulseXOffset = 200000;
        private const int SymbolSchmittXOffset = 1800000;
        private const int SymbolSchmittYOffset = 400000;
        /// <summary>
        /// Besides its own symbol, this value gives 800000 to the Schmitt, less-equal,
        /// greater-equal and pulse shapes.
        /// </summary>
        private const int SymbolSLeftXOffset = 800000;
        /// <summary>
        /// This value also gives the 600000 distance by which DrawSymbolInner and DrawSymbolOuter
        /// move a symbol further along the pin.
        /// </summary>
        private const int SymbolRLSFlowXOffset = 600000;
        private const int SymbolSgnlInXOffset = 900000;
        private const int SymbolSgnlInYOffset = 400000;
        private const int SymbolNLConnXOffset = 900000;
        private const int SymbolLRSFlowXOffset = 1200000;
        private const int SymbolBiSgnlXOffset = 600000;

        /// <summary>
        /// Works out where a symbol is drawn. A per-symbol offset is added to the pin location
        /// while still unrotated, and the result is rotated about the pin location by the pin
        /// orientation, so offsets are always measured along and across the pin. No symbol matches
        /// more than one test, so the order of the tests does not matter. Symbols with no test,
        /// such as eDelay or the gate shapes, keep offset (0, 0). Example: eClock on a pin at
        /// (1000000, 500000) gives the point (600000, 500000) before rotation.
        /// </summary>
        private Point GetSymbolLocation(TIeeeSymbol symbol, Point pinLocation, TRotationBy90 pinOrientation)
        {
            // Starting at zero keeps unlisted symbols exactly on the pin location.
            var offset = new Point(0, 0);
            if (symbol == TIeeeSymbol.ePinDot)
            {
                offset.X = SymbolDotXOffset;
                offset.Y = 0;
            }

            // This gives an explicit zero offset, the same result as having no test at all for
            // this symbol.
            if (symbol == TIeeeSymbol.eActiveLowInput)
            {
                offset.X = 0;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.eActiveLowOutput)
            {
                offset.X = SymbolALOXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.eClock)
            {
                offset.X = -SymbolClockXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.ePostPonedOutput)
            {
                offset.X = -SymbolPPOXOffset;
                offset.Y = 0;
            }

            // All seven edge markers share one inward offset of -400000 along the pin and none
            // across it.
            if ((symbol == TIeeeSymbol.eOpenCollector)
                || (symbol == TIeeeSymbol.eOpenCollectorPullUp)
                || (symbol == TIeeeSymbol.eHiZ)
                || (symbol == TIeeeSymbol.eOpenEmitter)
                || (symbol == TIeeeSymbol.eOpenEmitterPullUp)
                || (symbol == TIeeeSymbol.eOpenCircuitOutput)
                || (symbol == TIeeeSymbol.eHighCurrent))
            {
                offset.X = -SymbolInnerXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.ePulse)
            {
                offset.X = -SymbolPulseXOffset;
                offset.Y = 0;
            }

            // Schmitt moves both along and across the pin. For 180 and 270 the cross offset
            // changes sign before rotation, which matches the separate 180 and 270 branches of
            // DrawSymbolPinSchmitt. Example: at eRotate180 the offset becomes (-1800000, 400000).
            if (symbol == TIeeeSymbol.eSchmitt)
            {
                offset.X = -SymbolSchmittXOffset;
                offset.Y = -SymbolSchmittYOffset;
                if (pinOrientation == TRotationBy90.eRotate180 || pinOrientation == TRotationBy90.eRotate270)
                    offset.Y = -offset.Y;
            }

            if (symbol == TIeeeSymbol.eShiftLeft)
            {
                offset.X = -SymbolSLeftXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.eSignalFlowRight)
            {
                offset.X = SymbolRLSFlowXOffset;
                offset.Y = 0;
            }

            // Both signal-in symbols share one diagonal offset, and its cross part changes sign
            // for 180 and 270. Example: at eRotate270 the offset becomes (900000, -400000) before
            // rotation.
            if ((symbol == TIeeeSymbol.eDigitalSignalIn)
                || (symbol == TIeeeSymbol.eAnalogSignalIn))
            {
                offset.X = SymbolSgnlInXOffset;
                offset.Y = SymbolSgnlInYOffset;
                if (pinOrientation == TRotationBy90.eRotate180 || pinOrientation == TRotationBy90.eRotate270)
                    offset.Y = -offset.Y;
            }

            if (symbol == TIeeeSymbol.eNLConn)
            {
                offset.X = SymbolNLConnXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.eLeftRightSignalFlow)
            {
                offset.X = SymbolLRSFlowXOffset;
                offset.Y = 0;
            }

            if (symbol == TIeeeSymbol.eBidirectionalSignalFlow)
            {
                offset.X = SymbolBiSgnlXOffset;
                offset.Y = 0;
            }

            // The pivot is the pin location itself, so a zero offset leaves the symbol on the pin
            // for any orientation.
            return Utils.PointRotatedAroundPoint(
                new Point(pinLocation.X + offset.X, pinLocation.Y + offset.Y),
                pinOrientation, pinLocation);
        }

        /// <summary>
        /// Draws two filled triangles in a row. The first has its apex at loc and its base at
        /// x+600000, spanning y±200000. The second starts 100000 further on, with its base at
        /// x+700000 and its apex at x+1300000. The result is a pair of arrowheads pointing away
        /// from each other.
        /// </summary>
        private void DrawSymbolPinBidirectionalSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + SymbolBiSgnlXOffset, loc.Y + 200000),
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolBiSgnlXOffset, loc.Y - 200000)
            };
            // Filling comes before outlining so the pin-colored outline is drawn over the
            // surface-colored fill and stays visible.
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X + SymbolBiSgnlXOffset + 100000, loc.Y + 200000),
                new Point(loc.X + SymbolBiSgnlXOffset + 100000, loc.Y - 200000),
                new Point(loc.X + SymbolBiSgnlXOffset + 700000, loc.Y)
            };
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);
        }

        /// <summary>
        /// Draws one filled triangle with its apex at loc and its base 600000 back along -X,
        /// spanning y±200000. It is the arrow that DrawPin substitutes for output pins.
        /// </summary>
        private void DrawSymbolPinLeftRightSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X - SymbolBiSgnlXOffset, loc.Y + 200000),
                new Point(loc.X - SymbolBiSgnlXOffset, loc.Y - 200000)
            };
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);
        }

        /// <summary>
        /// Draws a closed diamond with radius 200000 around loc. The first point is repeated at the
        /// end so that DrawLines closes the outline without needing a polygon.
        /// </summary>
        private void DrawSymbolPinOpenCircuitOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws two filled triangles that lie entirely on the +Y side of loc, covering y to
        /// y+400000. One has its apex at (x, y+200000) and its base at x+600000. The other has its
        /// base at x+700000 and its apex at x+1300000.
        /// </summary>
        private void DrawSymbolPinInputOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + SymbolBiSgnlXOffset, loc.Y),
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X + SymbolBiSgnlXOffset, loc.Y + 400000)
            };
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X + 700000, loc.Y),
                new Point(loc.X + SymbolBiSgnlXOffset + 700000, loc.Y + 200000),
                new Point(loc.X + 700000, loc.Y + 400000)
            };
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);
        }

        /// <summary>
        /// Draws an open polyline: a shaft from loc to x+300000, then the outline of an arrowhead
        /// whose tip is at x+600000 and whose base spans y±200000. The line ends back on the shaft.
        /// </summary>
        private void DrawSymbolPinShiftLeft(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolDotXOffset, loc.Y),
                new Point(loc.X + SymbolDotXOffset, loc.Y + 200000),
                new Point(loc.X + SymbolALOXOffset, loc.Y),
                new Point(loc.X + SymbolDotXOffset, loc.Y - 200000),
                new Point(loc.X + SymbolDotXOffset, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws the same shape as DrawSymbolPinOrGate shifted 500000 along +X, with one extra back
        /// arc 500000 behind the first. The horizontal lines run from x+500000 to x+3500000, and
        /// the closing arcs are anchored at x+3500000.
        /// </summary>
        private void DrawSymbolPinXorGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            DrawArc(context, pen, loc.X - 1500000, loc.Y, 2800000, 2800000, 315, 45);
            DrawArc(context, pen, loc.X - 2000000, loc.Y, 2800000, 2800000, 315, 45);

            // Top and bottom edges of the body, at y±2000000.
            Point[] pts =
            {
                new Point(loc.X + 500000, loc.Y + 2000000),
                new Point(loc.X + 3500000, loc.Y + 2000000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X + 500000, loc.Y - 2000000),
                new Point(loc.X + 3500000, loc.Y - 2000000)
            };
            DrawLines(context, pen, pts);

            // Two input stubs, each 600000 long, at y±1000000, starting at loc.X so they reach
            // past the back arcs.
            pts = new[]
            {
                new Point(loc.X, loc.Y + 1000000),
                new Point(loc.X + 600000, loc.Y + 1000000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y - 1000000),
                new Point(loc.X + 600000, loc.Y - 1000000)
            };
            DrawLines(context, pen, pts);

            // The two arcs closing the front of the body are anchored at the ends of the top and
            // bottom edges.
            DrawArc(context, pen, loc.X + 3500000, loc.Y - 2000000, 4000000, 4000000, 30, 90);
            DrawArc(context, pen, loc.X + 3500000, loc.Y + 2000000, 4000000, 4000000, 270, 330);
        }

        /// <summary>
        /// Draws an OR body: one back arc, top and bottom edges from x to x+3000000 at y±2000000,
        /// two 600000 input stubs at y±1000000, and two front arcs anchored at the edge ends.
        /// </summary>
        private void DrawSymbolPinOrGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            DrawArc(context, pen, loc.X - 2000000, loc.Y, 2800000, 2800000, 315, 45);

            Point[] pts =
            {
                new Point(loc.X, loc.Y + 2000000),
                new Point(loc.X + 3000000, loc.Y + 2000000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y - 2000000),
                new Point(loc.X + 3000000, loc.Y - 2000000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y + 1000000),
                new Point(loc.X + 600000, loc.Y + 1000000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y - 1000000),
                new Point(loc.X + 600000, loc.Y - 1000000)
            };
            DrawLines(context, pen, pts);

            DrawArc(context, pen, loc.X + 3000000, loc.Y - 2000000, 4000000, 4000000, 30, 90);
            DrawArc(context, pen, loc.X + 3000000, loc.Y + 2000000, 4000000, 4000000, 270, 330);
        }

        /// <summary>
        /// Draws a closed triangle outline whose base is the vertical segment at loc.X spanning
        /// y±2000000 and whose tip is at (x+4000000, y). The start point is repeated to close it.
        /// </summary>
        private void DrawSymbolPinInvertor(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + 2000000),
                new Point(loc.X, loc.Y - 2000000),
                new Point(loc.X + 4000000, loc.Y),
                new Point(loc.X, loc.Y + 2000000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an AND body: an open rectangle running from x+4000000 back to x, spanning
        /// y±2000000, closed on the right by an arc centered on the right side at (x+4000000, y).
        /// </summary>
        private void DrawSymbolPinAndGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            DrawArc(context, pen, loc.X + 4000000, loc.Y, 2000000, 2000000, 270, 90);

            var pts = new[]
            {
                new Point(loc.X + 4000000, loc.Y + 2000000),
                new Point(loc.X, loc.Y + 2000000),
                new Point(loc.X, loc.Y - 2000000),
                new Point(loc.X + 4000000, loc.Y - 2000000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws four short strokes. The layout depends on the symbol orientation, because
        /// GetSymbolOrientation keeps eRotate180 for this symbol instead of turning it into
        /// eRotate0.
        /// </summary>
        private void DrawSymbolPinDigitalSignalIn(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc,
            TRotationBy90 orientation)
        {
            // 0 and 90 share one layout; 180 and 270 use the mirrored-offset layout in the else
            // branch.
            if (orientation == TRotationBy90.eRotate0 || orientation == TRotationBy90.eRotate90)
            {
                var pts = new[]
                {
                    new Point(loc.X - 200000, loc.Y),
                    new Point(loc.X + SymbolDotXOffset, loc.Y)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X, loc.Y + 200000),
                    new Point(loc.X + 500000, loc.Y + 200000)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X - 100000, loc.Y - 100000),
                    new Point(loc.X + 200000, loc.Y + SymbolDotXOffset)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X + 100000, loc.Y - 100000),
                    new Point(loc.X + 400000, loc.Y + SymbolDotXOffset)
                };
                DrawLines(context, pen, pts);
            }
            else
            {
                var pts = new[]
                {
                    new Point(loc.X + 200000, loc.Y - 100000),
                    new Point(loc.X - SymbolDotXOffset, loc.Y - 100000)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X, loc.Y + 100000),
                    new Point(loc.X - 500000, loc.Y + 100000)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X + 100000, loc.Y - 200000),
                    new Point(loc.X - 200000, loc.Y + 200000)
                };
                DrawLines(context, pen, pts);

                pts = new[]
                {
                    new Point(loc.X - 100000, loc.Y - 200000),
                    new Point(loc.X - 400000, loc.Y + 200000)
                };
                DrawLines(context, pen, pts);
            }
        }

        /// <summary>
        /// Draws the open-collector diamond, a bar on the +Y side at y+200000, and a horizontal
        /// line through the center. It differs from DrawSymbolPinOpenCollectorPullUp only in which
        /// side the bar is on.
        /// </summary>
        private void DrawSymbolPinOpenEmitterPullUp(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y + 200000),
                new Point(loc.X + 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a diamond with radius 200000 and a bar across its +Y corner at y+200000, with no
        /// center line.
        /// </summary>
        private void DrawSymbolPinOpenEmitter(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y + 200000),
                new Point(loc.X + 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a diamond with radius 200000, a bar at y-200000 and a horizontal line through the
        /// center.
        /// </summary>
        private void DrawSymbolPinOpenCollectorPullUp(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws one open seven-point polyline from (x+200000, y+200000) to (x+200000, y-300000),
        /// shaped by the offsets shown. The constant supplies the value 300000.
        /// </summary>
        private void DrawSymbolPinSigma(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y + 200000),
                new Point(loc.X + 100000, loc.Y + SymbolDotXOffset),
                new Point(loc.X - SymbolDotXOffset, loc.Y + SymbolDotXOffset),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X - 400000, loc.Y - 400000),
                new Point(loc.X + 100000, loc.Y - 400000),
                new Point(loc.X + 200000, loc.Y - SymbolDotXOffset)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a chevron with its apex at loc and its arms reaching to x+1200000 at y±600000. A
        /// separate stroke from (x, y-200000) to (x+1200000, y-800000) sits under the chevron.
        /// </summary>
        private void DrawSymbolPinLessEqual(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y + 600000),
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y - 600000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y - SymbolSLeftXOffset)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws the mirror of DrawSymbolPinLessEqual: the chevron apex is at x+1200000 with its
        /// arms at x, and the extra stroke runs from (x, y-800000) to (x+1200000, y-200000).
        /// </summary>
        private void DrawSymbolPinGreaterEqual(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + 600000),
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y),
                new Point(loc.X, loc.Y - 600000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y - SymbolSLeftXOffset),
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws two straight strokes and one arc. The constants supply the numbers 400000, 200000,
        /// 300000, 1200000 and 200000 for the coordinates, not their symbols' offsets.
        /// </summary>
        private void DrawSymbolPinPiSymbol(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X - SymbolInnerXOffset, loc.Y + SymbolInnerXOffset),
                new Point(loc.X + 500000, loc.Y + SymbolInnerXOffset)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - SymbolPulseXOffset, loc.Y + SymbolInnerXOffset),
                new Point(loc.X - SymbolDotXOffset, loc.Y - 500000)
            };
            DrawLines(context, pen, pts);

            DrawArc(context, pen, loc.X + SymbolLRSFlowXOffset, loc.Y + SymbolPPOXOffset, 900000, 900000, 173, 244);
        }

        /// <summary>
        /// Draws one slanted stroke from loc back to (x-600000, y+300000), the open side of the
        /// triangle that DrawSymbolPinActiveLowInput closes.
        /// </summary>
        private void DrawSymbolPinActiveLowOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X - SymbolALOXOffset, loc.Y + SymbolDotXOffset)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an open seven-point polyline spanning y to y+600000. It bends out from x+100000 to
        /// a point at (x+300000, y+300000) and back.
        /// </summary>
        private void DrawSymbolPinGroupBinary(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 100000, loc.Y),
                new Point(loc.X + SymbolPPOXOffset, loc.Y + 100000),
                new Point(loc.X + SymbolPPOXOffset, loc.Y + SymbolPPOXOffset),
                new Point(loc.X + SymbolDotXOffset, loc.Y + SymbolDotXOffset),
                new Point(loc.X + SymbolPPOXOffset, loc.Y + 400000),
                new Point(loc.X + SymbolPPOXOffset, loc.Y + 500000),
                new Point(loc.X + 100000, loc.Y + 600000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a bracket, open toward -X, 300000 deep and spanning y±1100000.
        /// </summary>
        private void DrawSymbolPinGroupLine(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + 1100000),
                new Point(loc.X + SymbolDotXOffset, loc.Y + 1100000),
                new Point(loc.X + SymbolDotXOffset, loc.Y - 1100000),
                new Point(loc.X, loc.Y - 1100000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a 1000000-long line from loc along +X, with a 400000 tick (y±200000) across each
        /// end.
        /// </summary>
        private void DrawSymbolPinDelay(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y + SymbolPPOXOffset),
                new Point(loc.X, loc.Y - SymbolPPOXOffset)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X + 1000000, loc.Y)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X + 1000000, loc.Y + SymbolPPOXOffset),
                new Point(loc.X + 1000000, loc.Y - SymbolPPOXOffset)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws one closed seven-point outline whose layout is chosen by orientation. 0 and 90
        /// share the first layout, and 180 and 270 each have their own, which matches the
        /// cross-offset sign change in GetSymbolLocation. Any other orientation value draws
        /// nothing.
        /// </summary>
        private void DrawSymbolPinSchmitt(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc,
            TRotationBy90 orientation)
        {
            if (orientation == TRotationBy90.eRotate0 || orientation == TRotationBy90.eRotate90)
            {
                var pts = new[]
                {
                    new Point(loc.X, loc.Y),
                    new Point(loc.X + 400000, loc.Y + 100000),
                    new Point(loc.X + 400000, loc.Y + 700000),
                    new Point(loc.X + 1600000, loc.Y + SymbolSLeftXOffset),
                    new Point(loc.X + SymbolLRSFlowXOffset, loc.Y + 700000),
                    new Point(loc.X + SymbolLRSFlowXOffset, loc.Y + 100000),
                    new Point(loc.X, loc.Y)
                };
                DrawLines(context, pen, pts);
            }
            else if (orientation == TRotationBy90.eRotate180)
            {
                // This layout is the first one reflected through loc and moved down by 800000.
                var pts = new[]
                {
                    new Point(loc.X, loc.Y - SymbolSLeftXOffset),
                    new Point(loc.X - 400000, loc.Y - 700000),
                    new Point(loc.X - 400000, loc.Y - 100000),
                    new Point(loc.X - 1600000, loc.Y),
                    new Point(loc.X - SymbolLRSFlowXOffset, loc.Y - 100000),
                    new Point(loc.X - SymbolLRSFlowXOffset, loc.Y - 700000),
                    new Point(loc.X, loc.Y - SymbolSLeftXOffset)
                };
                DrawLines(context, pen, pts);
            }
            else if (orientation == TRotationBy90.eRotate270)
            {
                // This layout is the eRotate180 one reflected across loc.Y, drawn on the +X side.
                var pts = new[]
                {
                    new Point(loc.X, loc.Y + SymbolSLeftXOffset),
                    new Point(loc.X + 400000, loc.Y + 700000),
                    new Point(loc.X + 400000, loc.Y + 100000),
                    new Point(loc.X + 1600000, loc.Y),
                    new Point(loc.X + SymbolLRSFlowXOffset, loc.Y + 100000),
                    new Point(loc.X + SymbolLRSFlowXOffset, loc.Y + 700000),
                    new Point(loc.X, loc.Y + SymbolSLeftXOffset)
                };
                DrawLines(context, pen, pts);
            }
        }

        /// <summary>
        /// Draws a step polyline along -X: flat to x-400000, up to y+400000, across to x-800000,
        /// down again and flat out to x-1200000.
        /// </summary>
        private void DrawSymbolPinPulse(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X - 400000, loc.Y),
                new Point(loc.X - 400000, loc.Y + 400000),
                new Point(loc.X - SymbolSLeftXOffset, loc.Y + 400000),
                new Point(loc.X - SymbolSLeftXOffset, loc.Y),
                new Point(loc.X - SymbolLRSFlowXOffset, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a closed triangle with its tip at (x+200000, y) and its base at x-200000, spanning
        /// y±200000.
        /// </summary>
        private void DrawSymbolPinHighCurrent(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X - 200000, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a closed triangle with its base at y+200000, spanning x±200000, and its apex at
        /// (x, y-200000).
        /// </summary>
        private void DrawSymbolPinHiz(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y + 200000),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws a diamond with radius 200000 and a bar at y-200000, with no center line.
        /// </summary>
        private void DrawSymbolPinOpenCollector(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an L-shaped open polyline: from (x-400000, y+200000) to (x, y+200000), then down
        /// to (x, y-200000).
        /// </summary>
        private void DrawSymbolPinPostPonedOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X - 400000, loc.Y + 200000),
                new Point(loc.X, loc.Y + 200000),
                new Point(loc.X, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an arrow shape as one polyline that starts and ends at loc. It goes out to
        /// x+600000 at y±300000 and reaches x+1200000 along the axis, drawing the shaft segment
        /// twice.
        /// </summary>
        private void DrawSymbolPinShiftRight(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolALOXOffset, loc.Y + SymbolDotXOffset),
                new Point(loc.X + SymbolALOXOffset, loc.Y),
                new Point(loc.X + SymbolLRSFlowXOffset, loc.Y),
                new Point(loc.X + SymbolALOXOffset, loc.Y),
                new Point(loc.X + SymbolALOXOffset, loc.Y - SymbolDotXOffset),
                new Point(loc.X, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an X: two diagonals through loc across a 400000 square.
        /// </summary>
        private void DrawSymbolPinNotLogicConnection(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X - 200000, loc.Y - 200000),
                new Point(loc.X + 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y + 200000),
                new Point(loc.X + 200000, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws two 200000 uprights at x±200000 on the +Y side, joined by an arc anchored at (x,
        /// y+200000).
        /// </summary>
        private void DrawSymbolPinAnalogSignalIn(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + 200000, loc.Y),
                new Point(loc.X + 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            pts = new[]
            {
                new Point(loc.X - 200000, loc.Y),
                new Point(loc.X - 200000, loc.Y + 200000)
            };
            DrawLines(context, pen, pts);

            DrawArc(context, pen, loc.X, loc.Y + 200000, 200000, 200000, 0, 180);
        }

        /// <summary>
        /// Draws a closed right triangle: loc, (x+600000, y+300000) and (x+600000, y). The
        /// constants supply 600000 and 300000.
        /// </summary>
        private void DrawSymbolPinActiveLowInput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolALOXOffset, loc.Y + SymbolDotXOffset),
                new Point(loc.X + SymbolALOXOffset, loc.Y),
                new Point(loc.X, loc.Y)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws an open chevron with its apex at loc and its arms 400000 along +X at y±200000.
        /// </summary>
        private void DrawSymbolPinClock(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + SymbolClockXOffset, loc.Y + 200000),
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolClockXOffset, loc.Y - 200000)
            };
            DrawLines(context, pen, pts);
        }

        /// <summary>
        /// Draws one filled triangle with its apex at loc and its base at x+600000, spanning
        /// y±200000. The switch uses it for eSignalFlowRight, and DrawPin substitutes it for input
        /// pins.
        /// </summary>
        private void DrawSymbolPinRightLeftSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush,
            Point loc)
        {
            var pts = new[]
            {
                new Point(loc.X + SymbolALOXOffset, loc.Y + 200000),
                new Point(loc.X, loc.Y),
                new Point(loc.X + SymbolALOXOffset, loc.Y - 200000)
            };
            FillPolygon(context, brush, pts);
            DrawPolygon(context, pen, pts);
        }

        /// <summary>
        /// Fills and outlines a round dot at location. Both calls use SymbolDotXOffset as the size.
        /// </summary>
        private void DrawSymbolPinDot(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point location)
        {
            FillCircle(context, brush, location.X, location.Y, SymbolDotXOffset);
            DrawArc(context, pen, location.X, location.Y, SymbolDotXOffset, SymbolDotXOffset, 0, 360);
        }

        /// <summary>
        /// Sets up the pen and brush, pushes a rotation about location by orientation and then a
        /// scale about location, and calls the one shape routine for the symbol. The shape routines
        /// draw as if the pin points along +X, and the transforms orient them. Symbols that are not
        /// in the switch, eNoSymbol among them, draw nothing.
        /// </summary>
        private void DrawSymbolGraphics(ISchPainterContext context, ISchPin pin, Point location, TRotationBy90 orientation,
            TIeeeSymbol symbol, bool mirror)
        {
            // The pen color is the pin color, and its width comes from the SheetSymbolLineWidth
            // table, indexed by the pin's symbol line width setting.
            var pen = GetPenInfo(context, pin.GetState_Color(), SchematicConstants.SheetSymbolLineWidth[pin.GetState_Symbol_LineWidth()], DashStyleInfo.Solid);
            // The brush uses the surface color, so filled arrows cover what lies under them with
            // the background.
            var brush = GetBrushInfo(context, context.Settings.SurfaceColor, false);

            var scaleX = 1.0f;
            var scaleY = 1.0f;

            // Mirroring flips Y only for pins at eRotate270 and flips X for every other
            // orientation. Example: a pin at eRotate180 gives scale (-1, 1) about location.
            if (mirror)
            {
                if (pin.GetState_Orientation() == TRotationBy90.eRotate270)
                    scaleY = -1.0f;
                else
                    scaleX = -1.0f;
            }

            // Both transforms are disposed when the using blocks end, also on each case's return,
            // so nothing leaks into later drawing on the same group.
            using (context.DrawGroup.PushTransform(new RotateBy90Transform(new System.Windows.Point(location.X, location.Y), orientation)))
            using (context.DrawGroup.PushTransform(new ScaleTransform(location.X, location.Y, scaleX, scaleY)))
            {
                switch (symbol)
                {
                    case TIeeeSymbol.ePinDot:
                        DrawSymbolPinDot(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eSignalFlowRight:
                        DrawSymbolPinRightLeftSignalFlow(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eClock:
                        DrawSymbolPinClock(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eActiveLowInput:
                        DrawSymbolPinActiveLowInput(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eAnalogSignalIn:
                        DrawSymbolPinAnalogSignalIn(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eNLConn:
                        DrawSymbolPinNotLogicConnection(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eShiftRight:
                        DrawSymbolPinShiftRight(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.ePostPonedOutput:
                        DrawSymbolPinPostPonedOutput(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOpenCollector:
                        DrawSymbolPinOpenCollector(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eHiZ:
                        DrawSymbolPinHiz(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eHighCurrent:
                        DrawSymbolPinHighCurrent(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.ePulse:
                        DrawSymbolPinPulse(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eSchmitt:
                        DrawSymbolPinSchmitt(context, pen, brush, location, orientation);
                        return;
                    case TIeeeSymbol.eDelay:
                        DrawSymbolPinDelay(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eGroupLine:
                        DrawSymbolPinGroupLine(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eGroupBin:
                        DrawSymbolPinGroupBinary(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eActiveLowOutput:
                        DrawSymbolPinActiveLowOutput(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.ePi:
                        DrawSymbolPinPiSymbol(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eGreaterEqual:
                        DrawSymbolPinGreaterEqual(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eLessEqual:
                        DrawSymbolPinLessEqual(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eSigma:
                        DrawSymbolPinSigma(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOpenCollectorPullUp:
                        DrawSymbolPinOpenCollectorPullUp(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOpenEmitter:
                        DrawSymbolPinOpenEmitter(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOpenEmitterPullUp:
                        DrawSymbolPinOpenEmitterPullUp(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eDigitalSignalIn:
                        DrawSymbolPinDigitalSignalIn(context, pen, brush, location, orientation);
                        return;
                    case TIeeeSymbol.eAndGate:
                        DrawSymbolPinAndGate(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eInvertor:
                        DrawSymbolPinInvertor(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOrGate:
                        DrawSymbolPinOrGate(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eXorGate:
                        DrawSymbolPinXorGate(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eShiftLeft:
                        DrawSymbolPinShiftLeft(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eInputOutput:
                        DrawSymbolPinInputOutput(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eOpenCircuitOutput:
                        DrawSymbolPinOpenCircuitOutput(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eLeftRightSignalFlow:
                        DrawSymbolPinLeftRightSignalFlow(context, pen, brush, location);
                        return;
                    case TIeeeSymbol.eBidirectionalSignalFlow:
                        DrawSymbolPinBidirectionalSignalFlow(context, pen, brush, location);
                        return;
                }
            }
        }

        /// <summary>
        /// Works out the rotation to draw a symbol with. 90 and 270 pass through, while 0 and 180
        /// become 0, because 180 is handled by mirroring. There are two exceptions. Example: a
        /// clock on a pin at eRotate180 gives eRotate0, but a Schmitt on the same pin gives
        /// eRotate180.
        /// </summary>
        private TRotationBy90 GetSymbolOrientation(TRotationBy90 pinOrientation, TIeeeSymbol symbol)
        {
            var symbolRot = pinOrientation == TRotationBy90.eRotate90 || pinOrientation == TRotationBy90.eRotate270
                ? pinOrientation
                : TRotationBy90.eRotate0;

            // The dot alone is turned by 90 on a pin at 0.
            if (symbol == TIeeeSymbol.ePinDot && pinOrientation == TRotationBy90.eRotate0)
                symbolRot = TRotationBy90.eRotate90;

            // These two symbols keep 180, because their shape routines have separate layouts for
            // that orientation.
            if (symbol == TIeeeSymbol.eDigitalSignalIn || symbol == TIeeeSymbol.eSchmitt)
            {
                if (pinOrientation == TRotationBy90.eRotate180)
                    symbolRot = TRotationBy90.eRotate180;
            }

            return symbolRot;
        }
        /// <summary>
        /// Decides whether DrawSymbolGraphics flips the symbol: true for 180 and 270. Schmitt tests
        /// the symbol orientation instead of the pin orientation. With GetSymbolOrientation as it
        /// stands, both tests agree for all four orientations.
        /// </summary>
        private bool GetSymbolMirrored(TRotationBy90 pinOrientation, TIeeeSymbol symbol, TRotationBy90 symbolOrientation)
        {
            return symbol == TIeeeSymbol.eSchmitt
                ? (symbolOrientation == TRotationBy90.eRotate180 || symbolOrientation == TRotationBy90.eRotate270)
                : (pinOrientation == TRotationBy90.eRotate180 || pinOrientation == TRotationBy90.eRotate270);
        }

        /// <summary>
        /// Draws the inner-edge symbol at the position GetSymbolLocation gives, with no further
        /// shift. eNoSymbol draws nothing.
        /// </summary>
        private void DrawSymbolInnerEdge(ISchPainterContext context, ISchPin pin, TIeeeSymbol symbol)
        {
            if (symbol == TIeeeSymbol.eNoSymbol)
                return;

            var pinOrientation = pin.GetState_Orientation();
            var symbolOrientation = GetSymbolOrientation(pinOrientation, symbol);
            var symbolLocation = GetSymbolLocation(symbol, TLocationHelper.ToPoint(pin.GetState_Location()), pinOrientation);
            var isSymbolMirrored = GetSymbolMirrored(pinOrientation, symbol, symbolOrientation);
            DrawSymbolGraphics(context, pin, symbolLocation, symbolOrientation, symbol, isSymbolMirrored);
        }

        /// <summary>
        /// Draws the inner symbol. When the pin also has an inner-edge symbol, the inner symbol is
        /// moved another 600000 in a fixed direction per orientation, so that the two do not
        /// overlap. Example: a pin at eRotate0 with both symbols moves the inner one from x to
        /// x-600000.
        /// </summary>
        private void DrawSymbolInner(ISchPainterContext context, ISchPin pin, TIeeeSymbol symbol)
        {
            if (symbol == TIeeeSymbol.eNoSymbol)
                return;

            var pinOrientation = pin.GetState_Orientation();
            var symbolOrientation = GetSymbolOrientation(pinOrientation, symbol);
            var symbolLocation = GetSymbolLocation(symbol, TLocationHelper.ToPoint(pin.GetState_Location()), pinOrientation);
            var isSymbolMirrored = GetSymbolMirrored(pinOrientation, symbol, symbolOrientation);

            // Only the presence of an inner-edge symbol matters here, not which symbol it is.
            if (pin.GetState_Symbol_InnerEdge() != TIeeeSymbol.eNoSymbol)
            {
                switch (pinOrientation)
                {
                    case TRotationBy90.eRotate0:
                        symbolLocation.X -= SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate90:
                        symbolLocation.Y -= SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate180:
                        symbolLocation.X += SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate270:
                        symbolLocation.Y += SymbolALOXOffset;
                        break;
                }
            }

            DrawSymbolGraphics(context, pin, symbolLocation, symbolOrientation, symbol, isSymbolMirrored);
        }

        /// <summary>
        /// Draws the outer-edge symbol in the caller's context, unlike the inner ones, so it does
        /// not count toward the inner bounds used for the name.
        /// </summary>
        private void DrawSymbolOuterEdge(ISchPainterContext context, ISchPin pin, TIeeeSymbol symbol)
        {
            if (symbol == TIeeeSymbol.eNoSymbol)
                return;

            var pinOrientation = pin.GetState_Orientation();
            var symbolOrientation = GetSymbolOrientation(pinOrientation, symbol);
            var symbolLocation = GetSymbolLocation(symbol, TLocationHelper.ToPoint(pin.GetState_Location()), pinOrientation);
            var isSymbolMirrored = GetSymbolMirrored(pinOrientation, symbol, symbolOrientation);
            DrawSymbolGraphics(context, pin, symbolLocation, symbolOrientation, symbol, isSymbolMirrored);
        }

        /// <summary>
        /// Draws the outer symbol, which may be a direction arrow chosen by DrawPin. It is moved
        /// 600000 per orientation only when the pin has no outer-edge symbol. Example: at eRotate90
        /// with no outer-edge symbol, Y drops by 600000.
        /// </summary>
        private void DrawSymbolOuter(ISchPainterContext context, ISchPin pin, TIeeeSymbol symbol)
        {
            if (symbol == TIeeeSymbol.eNoSymbol)
                return;

            var pinOrientation = pin.GetState_Orientation();
            var symbolOrientation = GetSymbolOrientation(pinOrientation, symbol);
            var symbolLocation = GetSymbolLocation(symbol, TLocationHelper.ToPoint(pin.GetState_Location()), pinOrientation);
            var isSymbolMirrored = GetSymbolMirrored(pinOrientation, symbol, symbolOrientation);

            if (pin.GetState_Symbol_OuterEdge() == TIeeeSymbol.eNoSymbol)
            {
                switch (pinOrientation)
                {
                    case TRotationBy90.eRotate0:
                        symbolLocation.X -= SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate90:
                        symbolLocation.Y -= SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate180:
                        symbolLocation.X += SymbolALOXOffset;
                        break;
                    case TRotationBy90.eRotate270:
                        symbolLocation.Y += SymbolALOXOffset;
                        break;
                }
            }

            DrawSymbolGraphics(context, pin, symbolLocation, symbolOrientation, symbol, isSymbolMirrored);
        }

        /// <summary>
        /// Draws all four symbol slots and returns innerBounds, the pin's own bounding rectangle
        /// widened by whatever the inner and inner-edge symbols covered. DrawName places the name
        /// against this rectangle.
        /// </summary>
        private void DrawSymbols(ISchPainterContext context, ISchPin pin, TIeeeSymbol symbolOuter, out System.Drawing.Rectangle innerBounds)
        {
            // This is the starting rectangle, kept unchanged if the inner symbol group reports no
            // bounds.
            innerBounds = pin.GetState_OwnBoundingRectangle().ToRectangle();

            // Inner symbols go into a child group named from the current group id with a fixed
            // suffix. The group is found again if it already exists, so its measured bounds hold
            // only inner symbols.
            var innerSymbolsGroup = context.Graphics.CreateOrFindGroup(context.DrawGroup,
                context.DrawGroup.Group.GroupId + "_PinInnerSymbol");
            // The cloned context points at the child group, so the two inner draws below land
            // there and not in the main group.
            var innerSymbolsContext = context.CloneWithNewGroup(innerSymbolsGroup);

            DrawSymbolInnerEdge(innerSymbolsContext, pin, pin.GetState_Symbol_InnerEdge());
            DrawSymbolInner(innerSymbolsContext, pin, pin.GetState_Symbol_Inner());
            // The bounds are read only after both inner symbols are drawn. Moving this above the
            // draws would measure an empty or stale group.
            if (innerSymbolsGroup.Group.GetBounds(out var bounds))
            {
                // Converts group bounds back to pin coordinates: each value is divided by 0.00064,
                // and Y is flipped about 1e8. Example: a bounds Top of 6400 gives 1e8 - 10000000 =
                // 90000000.
                const double coordToPixelDiv = 0.00064f;
                int left = (int)(bounds.Left / coordToPixelDiv);
                int right = (int)(bounds.Right / coordToPixelDiv);
                int top = (int)(1e8 - bounds.Top / coordToPixelDiv);
                int bottom = (int)(1e8 - bounds.Bottom / coordToPixelDiv);
                // The flip can make top greater than bottom, so the rectangle uses the smaller
                // value as its origin and absolute differences as its size.
                var synbolsBounds = new Rectangle(left, Math.Min(top, bottom), (right - left).MathAbs(), (top - bottom).MathAbs());
                innerBounds = Rectangle.Union(innerBounds, synbolsBounds);
            }

            // The outer slots are drawn after measuring, into the original context, so they never
            // change innerBounds.
            DrawSymbolOuterEdge(context, pin, pin.GetState_Symbol_OuterEdge());
            DrawSymbolOuter(context, pin, symbolOuter);
        }

        /// <summary>
        /// True only for 90 and 270.
        /// </summary>
        private bool IsRotationVertical(TRotationBy90 rotation)
        {
            return rotation == TRotationBy90.eRotate270 || rotation == TRotationBy90.eRotate90;
        }

        /// <summary>
        /// Turns a rotation given relative to an anchor into 0 or 90. The anchor is the pin
        /// orientation, or the owner component orientation for other anchors, with 0 used when the
        /// pin has no owner. The result is 90 when exactly one of the two is vertical. Example:
        /// relative 90 on a pin anchored at eRotate90 gives eRotate0.
        /// </summary>
        private TRotationBy90 RotationFromRelativeRotationAndAnchor(ISchPin pin, TRotationBy90 rotation, TPinTextRotationAnchor anchor)
        {
            var anchorRotation = TRotationBy90.eRotate0;
            if (anchor == TPinTextRotationAnchor.ePinTextRotationAnchorPin)
                anchorRotation = pin.GetState_Orientation();
            else
                anchorRotation = pin.OwnerComponent()?.GetState_Orientation() ?? anchorRotation;

            if (IsRotationVertical(rotation) ^ IsRotationVertical(anchorRotation))
                return TRotationBy90.eRotate90;
            return TRotationBy90.eRotate0;
        }

        /// <summary>
        /// Draws the pad designator at margin along the pin from its location. It adjusts position
        /// and alignment when the text rotation crosses the pin direction. Then, if needed, it adds
        /// the pin designator as a superscript after it.
        /// </summary>
        private void DrawPadDesignator(ISchPainterContext context, ISchPin pin, int fontId, Color color, int margin, TRotationBy90 rotation, TPinTextRotationAnchor anchor)
        {
            var pinOrientation = pin.GetState_Orientation();
            var symbolRotation = RotationFromRelativeRotationAndAnchor(pin, rotation, anchor);
            // pinRotated is true when the text runs across the pin rather than along it.
            var pinRotated = IsRotationVertical(symbolRotation) ^ IsRotationVertical(pinOrientation);

            var pinLocation = pin.GetState_Location();
            // The margin is applied along +X and then rotated with the pin. Example: a pin at
            // (1000000, 0), margin 300000, gives (1300000, 0) before rotation.
            var designatorLocation = new Point(pinLocation.X + margin, pinLocation.Y);
            designatorLocation = Utils.PointRotatedAroundPoint(designatorLocation, pinOrientation, pinLocation.ToPoint());

            // Text that runs across the pin is nudged 200000 sideways: in -X for vertical pins and
            // in +Y for horizontal ones.
            if (pinRotated)
            {
                if (IsRotationVertical(pinOrientation))
                    designatorLocation.X -= SymbolPPOXOffset;
                else
                    designatorLocation.Y += SymbolPPOXOffset;
            }

            // Alignment is built in two steps and combined through Or. Example: an unrotated pin
            // at eRotate180 gets Bottom then Right; a rotated pin at eRotate270 gets NoUpdateCp
            // then Right.
            TextAlignment align;
            if (pinRotated && (pinOrientation == TRotationBy90.eRotate0 || pinOrientation == TRotationBy90.eRotate270))
                align = TextAlignment.NoUpdateCp;
            else
                align = TextAlignment.Bottom;

            if (pinRotated && !IsRotationVertical(pinOrientation))
                align = align.Or(TextAlignment.NoUpdateCp);
            else if (!pinRotated && (pinOrientation == TRotationBy90.eRotate0 || pinOrientation == TRotationBy90.eRotate90))
                align = align.Or(TextAlignment.NoUpdateCp);
            else
                align = align.Or(TextAlignment.Right);

            var fontInfo = GetFontInfo(context, fontId);
            var brushInfo = GetBrushInfo(context, color, false);

            // Only the pad designator is drawn here. The pin designator follows only when it is
            // non-empty, differs from the pad text ignoring case, and ShowPinDesignator is set.
            var padNameText = pin.GetState_PadDesignator();
            DrawSingleLineText(context, designatorLocation.X, designatorLocation.Y, padNameText, fontInfo, brushInfo, align, symbolRotation, true);

            var pinNameText = pin.GetState_Designator();
            if (!string.IsNullOrEmpty(pinNameText) && !pinNameText.Equals(padNameText, StringComparison.OrdinalIgnoreCase) && context.DrawProperties.ShowPinDesignator)
            {
                DrawPinDesignatorAsSuperscript(context, pin, designatorLocation, pinNameText, padNameText, color, fontInfo, align, symbolRotation);
            }
        }

        /// <summary>
        /// Draws the pin designator in parentheses just past the end of the pad designator text. It
        /// uses the pin's superscript font, the same alignment and rotation, and a color derived
        /// from the pad text color.
        /// </summary>
        private void DrawPinDesignatorAsSuperscript(ISchPainterContext context, ISchPin pin,
            Point padDesignatorLocation, string pinDesignator, string padDesignator, Color padDesignatorColor,
            FontInfo padDesignatorFont,
            TextAlignment pinDesignatorAlign, TRotationBy90 pinDesignatorOrientation)
        {
            // Nothing is drawn without an owner document.
            if (context.DrawProperties.OwnerDocument == null)
                return;

            var pinDesignatorFontId = pin.GetState_PinDesignatorSuperscriptFontID();
            var pinNameFont = GetFontInfo(context, pinDesignatorFontId);

            var pinDesignatorLocation = new Point(padDesignatorLocation.X, padDesignatorLocation.Y);
            // Both strings are measured, so the superscript's position follows the actual pad text
            // size in its own font.
            var pinNameSize = MeasureString(context, pinDesignator, pinNameFont);
            var padDesignatorSize = MeasureString(context, padDesignator, padDesignatorFont);
            // For horizontal pins the superscript moves past the pad text width plus 200000 and
            // shares its bottom edge. Vertical pins swap the roles of width and height. Example:
            // at eRotate0, with a pad text of 500000 by 800000 and a pin text height of 600000,
            // the shift is (+700000, +200000).
            switch (pin.GetState_Orientation())
            {
                case TRotationBy90.eRotate0:
                    pinDesignatorLocation.X += padDesignatorSize.Width + SymbolPPOXOffset;
                    pinDesignatorLocation.Y += padDesignatorSize.Height - pinNameSize.Height;
                    break;
                case TRotationBy90.eRotate90:
                    pinDesignatorLocation.X += -padDesignatorSize.Height + pinNameSize.Height;
                    pinDesignatorLocation.Y += padDesignatorSize.Width + SymbolPPOXOffset;
                    break;
                case TRotationBy90.eRotate180:
                    pinDesignatorLocation.X += -padDesignatorSize.Width - SymbolPPOXOffset;
                    pinDesignatorLocation.Y += padDesignatorSize.Height - pinNameSize.Height;
                    break;
                case TRotationBy90.eRotate270:
                    pinDesignatorLocation.X += -padDesignatorSize.Height + pinNameSize.Height;
                    pinDesignatorLocation.Y += -padDesignatorSize.Width - SymbolPPOXOffset;
                    break;
            }
            // The color comes from ColorManager.ModifyColor, given 70, the pad designator color
            // and the document area color.
            var pinDesignatorColor = ColorManager.ModifyColor(70, padDesignatorColor, context.DrawProperties.DocumentAreaColor);
            DrawSingleLineText(context, pinDesignatorLocation.X, pinDesignatorLocation.Y, "(" + pinDesignator + ")", pinNameFont,
                GetBrushInfo(context, pinDesignatorColor), pinDesignatorAlign, pinDesignatorOrientation, true);
        }

        /// <summary>
        /// Draws the pin name against the side of innerBounds that the pin orientation selects,
        /// moved out by margin and centered across the pin. Alignment and rotation depend on
        /// whether the text crosses the pin.
        /// </summary>
        private void DrawName(ISchPainterContext context, ISchPin pin, int fontId, Color color, int margin, TRotationBy90 rotation, TPinTextRotationAnchor anchor, Rectangle innerBounds)
        {
            var pinOrientation = pin.GetState_Orientation();
            var symbolRotation = RotationFromRelativeRotationAndAnchor(pin, rotation, anchor);
            var pinRotated = IsRotationVertical(symbolRotation) ^ IsRotationVertical(pinOrientation);

            var font = GetFontInfo(context, fontId);

            float originX = 0;
            float originY = 0;
            // Example: at eRotate0 with innerBounds Left 2000000, Top 1000000, Bottom 1400000 and
            // margin 500000, the origin is (1500000, 1200000). The midpoint uses integer division
            // before it is stored as a float.
            switch (pinOrientation)
            {
                case TRotationBy90.eRotate0:
                    originX = innerBounds.Left - margin;
                    originY = (innerBounds.Top + innerBounds.Bottom) / 2;
                    break;
                case TRotationBy90.eRotate90:
                    originX = (innerBounds.Left + innerBounds.Right) / 2;
                    originY = innerBounds.Top - margin;
                    break;
                case TRotationBy90.eRotate180:
                    originX = innerBounds.Right + margin;
                    originY = (innerBounds.Top + innerBounds.Bottom) / 2;
                    break;
                case TRotationBy90.eRotate270:
                    originX = (innerBounds.Left + innerBounds.Right) / 2;
                    originY = innerBounds.Bottom + margin;
                    break;
            }
            var nameLocation = new Point((int)originX, (int)originY);

            TextAlignment align;

            // Text that runs along the pin is moved by half the font size, in +X for vertical pins
            // and in -Y for horizontal ones, so it sits centered on the pin line.
            if (!pinRotated)
            {
                var shift = (int) (font.Size / 2.0);
                if (IsRotationVertical(pinOrientation))
                    nameLocation.X += shift;
                else
                    nameLocation.Y -= shift;
            }

            // The results are: unrotated 0 or 90 gives Bottom|Right, unrotated 180 or 270 gives
            // Bottom|NoUpdateCp, rotated 90 or 180 gives NoUpdateCp|Center, and rotated 0 or 270
            // gives Bottom|Center.
            if (pinRotated && (pinOrientation == TRotationBy90.eRotate90 || pinOrientation == TRotationBy90.eRotate180))
                align = TextAlignment.NoUpdateCp; 
            else
                align = TextAlignment.Bottom; 

            if (pinRotated)
                align = align.Or(TextAlignment.Center);
            else if (pinOrientation == TRotationBy90.eRotate0 || pinOrientation == TRotationBy90.eRotate90)
                align = align.Or(TextAlignment.Right);
            else
                align = align.Or(TextAlignment.NoUpdateCp);

            var text = pin.GetState_Name();
            // The name text is passed unchanged to DrawTextWithOverline.
            DrawTextWithOverline(context, nameLocation.X, nameLocation.Y, text, font, color, align, symbolRotation);
        }

        /// <summary>
        /// Draws one pin: the line first, then, unless settings are optimized, the symbols, the
        /// name and the designator. Symbols come before the name because the name needs innerBounds
        /// from DrawSymbols.
        /// </summary>
        private void DrawPin(ISchPainterContext context, ISchPin pin, int lineWidth)
        {
            // A hidden pin is drawn only when its owner component shows hidden pins. A pin with no
            // owner counts as not showing them.
            var showHidden = pin.OwnerComponent()?.GetShowHiddenPins() ?? false;
            if (!(showHidden || !pin.GetState_IsHidden()))
                return;

            var location = pin.GetState_Location();
            var orientation = pin.GetState_Orientation();
            var length = pin.GetState_PinLength();
            var pen = GetPenInfo(context, pin.GetState_Color(), lineWidth, DashStyleInfo.Solid);

            // The end point is location plus length along +X, rotated with the pin. Example: at
            // (0, 0) with length 3000000, the end is (3000000, 0) before rotation.
            var end = new Point(location.X + length, location.Y);
            end = Utils.PointRotatedAroundPoint(end, orientation, location.ToPoint());
            DrawLine(context, pen, location.X, location.Y, end.X, end.Y);

            // In optimized drawing only the pin line is drawn.
            if (!context.Settings.Optimized)
            {
                var symbolOuter = pin.GetState_Symbol_Outer();

                // With the show-pin-direction preference on, a pin with no outer symbol gets an
                // arrow chosen from its electrical type. Types other than output, input and IO
                // keep eNoSymbol. This substitute only affects what is drawn; the pin's stored
                // outer symbol stays as it is.
                if (context.Preferences.Get_ShowPinDirection() && symbolOuter == TIeeeSymbol.eNoSymbol)
                {
                    switch (pin.GetState_Electrical())
                    {
                        case TPinElectrical.eElectricalOutput:
                            symbolOuter = TIeeeSymbol.eLeftRightSignalFlow;
                            break;
                        case TPinElectrical.eElectricalInput:
                            symbolOuter = TIeeeSymbol.eSignalFlowRight;
                            break;
                        case TPinElectrical.eElectricalIO:
                            symbolOuter = TIeeeSymbol.eBidirectionalSignalFlow;
                            break;
                    }
                }

                // This must run before DrawName, which needs innerBounds.
                DrawSymbols(context, pin, symbolOuter, out var innerBounds);

                // When hidden pins are shown, the name is drawn even if the pin's own show-name
                // flag is off.
                if (showHidden || pin.GetState_ShowName())
                {
                    var nameMargin = 0;
                    var nameOrientation = TRotationBy90.eRotate0;
                    var nameAnchor = TPinTextRotationAnchor.ePinTextRotationAnchorPin;
                    // Default mode takes the margin from preferences and uses rotation 0 anchored
                    // to the pin. Custom mode reads all three from the pin. Any other mode keeps
                    // the zero defaults above.
                    switch (pin.GetState_Name_PositionMode())
                    {
                        case TPinItemMode.ePinItemDefault:
                            nameMargin = context.Preferences.Get_PinNameMargin();
                            nameOrientation = TRotationBy90.eRotate0;
                            nameAnchor = TPinTextRotationAnchor.ePinTextRotationAnchorPin;
                            break;
                        case TPinItemMode.ePinItemCustom:
                            nameMargin = pin.GetState_Name_CustomPosition_Margin();
                            nameOrientation = pin.GetState_Name_CustomPosition_RotationRelative();
                            nameAnchor = pin.GetState_Name_CustomPosition_RotationAnchor();
                            break;
                    }

                    // Default font mode uses the horizontal system font and the pin color. Custom
                    // mode uses the pin's own font and color. Black is used only if the mode is
                    // neither.
                    int nameFontId = context.Settings.HorizontalSysFontId;
                    var colorName = Color.Black;
                    switch (pin.GetState_Name_FontMode())
                    {
                        case TPinItemMode.ePinItemDefault:
                            nameFontId = context.Settings.HorizontalSysFontId;
                            colorName = pin.GetState_Color().FromDelphiColor();
                            break;
                        case TPinItemMode.ePinItemCustom:
                            nameFontId = pin.GetState_Name_CustomFontID();
                            colorName = pin.GetState_Name_CustomColor().FromDelphiColor();
                            break;
                    }

                    DrawName(context, pin, nameFontId, colorName, nameMargin, nameOrientation, nameAnchor, innerBounds);
                }

                // The designator follows the same rule as the name: it is always drawn while
                // hidden pins are shown.
                if (showHidden || pin.GetState_ShowDesignator())
                {
                    var designatorMargin = 0;
                    var designatorOrientation = TRotationBy90.eRotate0;
                    var designatorAnchor = TPinTextRotationAnchor.ePinTextRotationAnchorPin;
                    switch (pin.GetState_Designator_PositionMode())
                    {
                        case TPinItemMode.ePinItemDefault:
                            designatorMargin = context.Preferences.Get_PinNumberMargin();
                            designatorOrientation = TRotationBy90.eRotate0;
                            designatorAnchor = TPinTextRotationAnchor.ePinTextRotationAnchorPin;
                            break;
                        case TPinItemMode.ePinItemCustom:
                            designatorMargin = pin.GetState_Designator_CustomPosition_Margin();
                            designatorOrientation = pin.GetState_Designator_CustomPosition_RotationRelative();
                            designatorAnchor = pin.GetState_Designator_CustomPosition_RotationAnchor();
                            break;
                    }

                    // The font and color are chosen exactly as for the name, but from the
                    // designator's own settings.
                    int designatorFontId = context.Settings.HorizontalSysFontId;
                    var colorDesignator = Color.Black;
                    switch (pin.GetState_Designator_FontMode())
                    {
                        case TPinItemMode.ePinItemDefault:
                            designatorFontId = context.Settings.HorizontalSysFontId;
                            colorDesignator = pin.GetState_Color().FromDelphiColor();
                            break;
                        case TPinItemMode.ePinItemCustom:
                            designatorFontId = pin.GetState_Designator_CustomFontID();
                            colorDesignator = pin.GetState_Designator_CustomColor().FromDelphiColor();
                            break;
                    }
                    DrawPadDesignator(context, pin, designatorFontId, colorDesignator, designatorMargin, designatorOrientation, designatorAnchor);
                }
            }
        }

        /// <summary>
        /// Ignores anything that is not a pin. Bus pins are drawn with the small bus line width,
        /// and all other pins with a fixed width of 100000.
        /// </summary>
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ISchPin pin))
                return;

            if (pin.IsBusPin())
            {
                DrawPin(context, pin, SchematicConstants.BusLineWidth[TSize.eSmall]);
                return;
            }

            const int lineWidth = 100000;
            DrawPin(context, pin, lineWidth);
        }

        /// <summary>
        /// Draws an error zigzag beside the pin's non-accessible children bounds, on the side the
        /// pin orientation selects. Hidden pins in open-bus documents are skipped.
        /// </summary>
        public override void DrawError(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ISchPin pin))
                return;

            if (IsOpenBusHiddenPin(context, pin))
                return;

            var color = GetErrorColorForObject(graphicalObject, context);
            var bounds = graphicalObject.NonAccessibleChildrenBounds;

            // 0 and 180 both run along the bottom, 100000 inside it. 90 runs 100000 to the right
            // of the bounds, and 270 runs 100000 to the left.
            switch (pin.GetState_Orientation())
            {
                case TRotationBy90.eRotate0:
                    DrawZigZag(context, bounds.Left, bounds.Bottom - 100000, bounds.Right, bounds.Bottom - 100000, color);
                    return;
                case TRotationBy90.eRotate90:
                    DrawZigZag(context, bounds.Right + 100000, bounds.Bottom, bounds.Right + 100000, bounds.Top, color);
                    return;
                case TRotationBy90.eRotate180:
                    DrawZigZag(context, bounds.Left, bounds.Bottom - 100000, bounds.Right, bounds.Bottom - 100000, color);
                    return;
                case TRotationBy90.eRotate270:
                    DrawZigZag(context, bounds.Left - 100000, bounds.Bottom, bounds.Left - 100000, bounds.Top, color);
                    return;
            }
        }

        /// <summary>
        /// Adds an outline of the non-accessible children bounds on top of the base guide lines.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGuideLines(graphicalObject, context);

            var rect = graphicalObject.NonAccessibleChildrenBounds;
            var penInfo = GetGuideLinePenInfo(context, graphicalObject);

            DrawRectangle(context, penInfo, rect);
        }

        /// <summary>
        /// True only when there is an owner document, the pin is hidden, and the client reports
        /// that document's kind as exactly "OPENBUS", compared ordinally and so case-sensitively.
        /// </summary>
        private bool IsOpenBusHiddenPin(ISchPainterContext context, ISchPin pin)
        {
            return context.DrawProperties.OwnerDocument != null && pin.GetState_IsHidden() &&
                   string.CompareOrdinal(DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(context.DrawProperties.OwnerDocument.GetState_DocumentName()), "OPENBUS") == 0;
        }

        /// <summary>
        /// Hotspots are left to the base class for every pin except hidden pins in open-bus
        /// documents, which get none. Objects that are not pins also get none.
        /// </summary>
        public override void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject is ISchPin pin))
            {
                return;
            }

            if (!IsOpenBusHiddenPin(context, pin))
            {
                base.DrawHotSpots(graphicalObject, context);
            }
        }
    }
}
