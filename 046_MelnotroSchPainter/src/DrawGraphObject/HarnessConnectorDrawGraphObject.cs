/*
 * Paints a harness connector as a translucent brace-shaped fill with an outlined brace on the side
 * given by GetState_Side; the point of the brace sits at the master entry location.
 * SetupPolyforHarnessConnector builds the fill polygon in the left-side layout. The right, top and
 * bottom drawers reuse that polygon by mirroring and rotating it about the master entry, then
 * stroke four arcs and two straight segments in the connector's colour or its highlight colour.
 * DoDraw picks the drawer from the side. PrepareGraphicalHandlesLocation and HitTest move the mid
 * handle on that same side onto the master entry, and fall back to the base rectangular group
 * behaviour for everything else.
 */
namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using Melnotro.GeometryMaker;
    using Melnotro.Sch.Painter.Extensions;
    using Graphics;
    using rt_basic;
    using Rt_Schematic;
    using SCHInterfaces;

    public class HarnessConnectorDrawGraphObject : RectangularGroupDrawGraphObject
    {
        #region Protected methods

        /// <summary>
        /// Starts from the base rectangle handles and replaces only the mid handle on the
        /// connector's side with the master entry point; HitTest relies on this to find that
        /// handle. A side value outside the four cases leaves the base handles unchanged.
        /// </summary>
        protected override Handles PrepareGraphicalHandlesLocation(DrawObjectInfo graphicalObject)
        {
            Handles handles = base.PrepareGraphicalHandlesLocation(graphicalObject);

            var connector = graphicalObject.DrawObj as ISchHarnessConnector;
            if (connector == null)
                return handles;

            var point = connector.GetState_MasterEntryLocation().ToPoint();
            switch (connector.GetState_Side())
            {
                case TLeftRightSide.Left:
                    handles.LocationLeftMidY = point;
                    break;
                case TLeftRightSide.Right:
                    handles.LocationRightMidY = point;
                    break;
                case TLeftRightSide.Top:
                    handles.LocationMidXTop = point;
                    break;
                case TLeftRightSide.Bottom:
                    handles.LocationMidXBottom = point;
                    break;
            }

            return handles;
        }

        #endregion Protected methods

        #region Private methods

        /// <summary>
        /// Returns 15 points outlining the brace fill for a left-side connector, relative to the
        /// master entry location loc. There is a straight edge at loc.X+curx spanning Y from
        /// loc.Y+ncur to loc.Y+ncur-cury, curved shoulders built from fractions of the radius, and
        /// the brace point at (loc.X+radius/4, loc.Y). Integer division truncates each fraction.
        /// Example with radius 100, ncur 500, curx and cury 1000: (1000,500), (200,500), (150,488),
        /// (112,450), (100,400), (100,75), (75,33), (25,0), then back out through (75,-33) and
        /// (100,-400) to (1000,-500), each offset by loc.
        /// </summary>
        private Point[] SetupPolyforHarnessConnector(ISchHarnessConnector connector)
        {
            TLocation loc = connector.GetState_MasterEntryLocation();
            int radius = connector.GetState_ArcRadius();
            int ncur = connector.GetState_PrimaryConnectionPosition();
            // For vertical connectors the X and Y sizes are swapped, so the polygon is still built
            // in the left-side frame and the top and bottom drawers rotate it afterwards.
            bool dif = connector.IsVertical();
            int curx = dif ? connector.GetState_YSize() : connector.GetState_XSize();
            int cury = dif ? connector.GetState_XSize() : connector.GetState_YSize();

            return new[]
            {
                new Point(loc.X + curx, loc.Y + ncur),
                new Point(loc.X + radius * 2, loc.Y + ncur),
                new Point(loc.X + radius * 3 / 2, loc.Y + ncur - radius / 8),
                new Point(loc.X + radius * 9 / 8, loc.Y + ncur - radius / 2),
                new Point(loc.X + radius, loc.Y + ncur - radius),
                new Point(loc.X + radius, loc.Y + radius * 3 / 4),
                new Point(loc.X + radius * 3 / 4, loc.Y + radius / 3),
                new Point(loc.X + radius / 4, loc.Y),
                new Point(loc.X + radius * 3 / 4, loc.Y - radius / 3),
                new Point(loc.X + radius, loc.Y - radius * 3 / 4),
                new Point(loc.X + radius, loc.Y + ncur - cury + radius),
                new Point(loc.X + radius * 9 / 8, loc.Y + ncur - cury + radius / 2),
                new Point(loc.X + radius * 3 / 2, loc.Y + ncur - cury + radius / 8),
                new Point(loc.X + radius * 2, loc.Y + ncur - cury),
                new Point(loc.X + curx, loc.Y + ncur - cury)
            };
        }

        /// <summary>
        /// Draws the brace on the left edge, fill first and outline on top. The outline is a line
        /// at location.X+arcRadius in two segments: one from location.Y-arcRadius to
        /// mloc.Y+arcRadius, the other from mloc.Y-arcRadius to location.Y+arcRadius-YSize. This
        /// leaves a gap of 2*arcRadius around the master entry and arcRadius at each end. Four arcs
        /// close those gaps: two centred at location.X beside the point, and two centred at
        /// location.X+2*arcRadius at the ends.
        /// </summary>
        private void DrawBraceLeft(ISchHarnessConnector connector, ISchPainterContext context)
        {
            var location = connector.GetState_Location();
            TLocation mloc = connector.GetState_MasterEntryLocation();

            int arcRadius = connector.GetState_ArcRadius();

            int y = connector.GetState_YSize();

            Color oColor;

            // Only a connector that is dimmed and also highlights its brace outlines in the
            // highlight colour; the fill always comes from the area colour.
            if (connector.GetState_Dimmed() && connector.GetState_HighlightBrace())
            {
                oColor = connector.GetState_HighlightColor().FromDelphiColor();
            }
            else
            {
                oColor = connector.GetState_Color().FromDelphiColor();
            }

            Color areaColor = connector.GetState_AreaColor().FromDelphiColor();
            // Alpha 125 makes the fill about half transparent, and the polygon edge is stroked in
            // that same colour with a zero-width pen.
            Color clrLine = Color.FromArgb(125, areaColor);
            PenInfo polyPen = GetPenInfo(context, clrLine, 0, DashStyleInfo.Solid);

            Point[] currPoly = SetupPolyforHarnessConnector(connector);

            FillPolygon(context, GetBrushInfo(context, clrLine, false), currPoly);
            DrawPolygon(context, polyPen, currPoly);

            // Outline thickness is looked up in SheetSymbolLineWidth using the connector's
            // line-width index.
            PenInfo arcPen = GetPenInfo(context, oColor, SchematicConstants.SheetSymbolLineWidth[connector.GetState_LineWidth()],
                DashStyleInfo.Solid);

            DrawArc(context, arcPen,
                location.X, mloc.Y - arcRadius,
                arcRadius, arcRadius,
                0,
                90);

            DrawArc(context, arcPen,
                location.X, mloc.Y + arcRadius,
                arcRadius, arcRadius,
                270,
                0);

            DrawArc(context, arcPen,
                location.X + arcRadius * 2, location.Y - arcRadius,
                arcRadius, arcRadius,
                90,
                180);

            DrawArc(context, arcPen,
                location.X + arcRadius * 2, location.Y + arcRadius - y,
                arcRadius, arcRadius,
                180,
                270);

            DrawLine(context, arcPen, location.X + arcRadius, location.Y - arcRadius, location.X + arcRadius, mloc.Y + arcRadius);
            DrawLine(context, arcPen, location.X + arcRadius, mloc.Y - arcRadius, location.X + arcRadius, location.Y + arcRadius - y);
        }

        /// <summary>
        /// Reflects each point's X about x in place, as x' = 2x - X, and leaves Y untouched; e.g.
        /// with x = 1000 a point at 1150 moves to 850.
        /// </summary>
        private void MirrorX(Point[] points, int x)
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i].X = x - (points[i].X - x);
            }
        }

        /// <summary>
        /// Right-side counterpart of DrawBraceLeft. The same polygon is mirrored about the master
        /// entry's X so its point faces the other way, and the outline is built from
        /// location.X+XSize inward, with the line at location.X+XSize-arcRadius and the arcs
        /// mirrored to match.
        /// </summary>
        private void DrawBraceRight(ISchHarnessConnector connector, ISchPainterContext context)
        {
            var location = connector.GetState_Location();
            TLocation mloc = connector.GetState_MasterEntryLocation();

            int arcRadius = connector.GetState_ArcRadius();

            int y = connector.GetState_YSize();
            int x = connector.GetState_XSize();

            Color oColor;

            if (connector.GetState_Dimmed() && connector.GetState_HighlightBrace())
            {
                oColor = connector.GetState_HighlightColor().FromDelphiColor();
            }
            else
            {
                oColor = connector.GetState_Color().FromDelphiColor();
            }

            Color areaColor = connector.GetState_AreaColor().FromDelphiColor();
            Color clrLine = Color.FromArgb(125, areaColor);
            PenInfo polyPen = GetPenInfo(context, clrLine, 0, DashStyleInfo.Solid);

            Point[] currPoly = SetupPolyforHarnessConnector(connector);

            // The mirror must happen before filling, because the polygon is always built in the
            // left-side layout.
            MirrorX(currPoly, mloc.X);

            FillPolygon(context, GetBrushInfo(context, clrLine, false), currPoly);
            DrawPolygon(context, polyPen, currPoly);

            PenInfo arcPen = GetPenInfo(context, oColor, SchematicConstants.SheetSymbolLineWidth[connector.GetState_LineWidth()],
                DashStyleInfo.Solid);

            DrawArc(context, arcPen,
                location.X + x, mloc.Y - arcRadius,
                arcRadius, arcRadius,
                90,
                180);

            DrawArc(context, arcPen,
                location.X + x, mloc.Y + arcRadius,
                arcRadius, arcRadius,
                180,
                270);

            DrawArc(context, arcPen,
                location.X + x - arcRadius * 2, location.Y - arcRadius,
                arcRadius, arcRadius,
                0,
                90);

            DrawArc(context, arcPen,
                location.X + x - arcRadius * 2, location.Y + arcRadius - y,
                arcRadius, arcRadius,
                270,
                0);

            DrawLine(context, arcPen, location.X + x - arcRadius, location.Y - arcRadius, location.X + x - arcRadius,
                mloc.Y + arcRadius);
            DrawLine(context, arcPen, location.X + x - arcRadius, mloc.Y - arcRadius, location.X + x - arcRadius,
                location.Y + arcRadius - y);
        }

        /// <summary>
        /// Top-side brace. The outline runs along location.Y-arcRadius between location.X+arcRadius
        /// and location.X+XSize-arcRadius, split around mloc.X. Arcs are centred beside mloc.X at
        /// location.Y, and at the two ends at location.Y-2*arcRadius.
        /// </summary>
        private void DrawBraceTop(ISchHarnessConnector connector, ISchPainterContext context)
        {
            var location = connector.GetState_Location();
            TLocation mloc = connector.GetState_MasterEntryLocation();

            int arcRadius = connector.GetState_ArcRadius();

            connector.GetState_YSize();
            int x = connector.GetState_XSize();

            Color oColor;

            if (connector.GetState_Dimmed() && connector.GetState_HighlightBrace())
            {
                oColor = connector.GetState_HighlightColor().FromDelphiColor();
            }
            else
            {
                oColor = connector.GetState_Color().FromDelphiColor();
            }

            Color areaColor = connector.GetState_AreaColor().FromDelphiColor();
            Color clrLine = Color.FromArgb(125, areaColor);
            PenInfo polyPen = GetPenInfo(context, clrLine, 0, DashStyleInfo.Solid);

            Point[] currPoly = SetupPolyforHarnessConnector(connector);
            // Matrix.RotateAt turns the left-side polygon 270 degrees about the master entry, and
            // it is then mirrored about mloc.X. TransformPoints writes the rounded results back
            // into the Point array.
            var rm = new Matrix();
            rm.RotateAt(270, new PointF(mloc.X, mloc.Y));
            rm.TransformPoints(currPoly);

            MirrorX(currPoly, mloc.X);

            FillPolygon(context, GetBrushInfo(context, clrLine, false), currPoly);
            DrawPolygon(context, polyPen, currPoly);

            PenInfo arcPen = GetPenInfo(context, oColor, SchematicConstants.SheetSymbolLineWidth[connector.GetState_LineWidth()],
                DashStyleInfo.Solid);

            DrawArc(context, arcPen,
                mloc.X - arcRadius, location.Y,
                arcRadius, arcRadius,
                270,
                0);

            DrawArc(context, arcPen,
                mloc.X + arcRadius, location.Y,
                arcRadius, arcRadius,
                180,
                270);

            DrawArc(context, arcPen,
                location.X + arcRadius, location.Y - arcRadius * 2,
                arcRadius, arcRadius,
                90,
                180);

            DrawArc(context, arcPen,
                location.X + x - arcRadius, location.Y - arcRadius * 2,
                arcRadius, arcRadius,
                0,
                90);

            DrawLine(context, arcPen, location.X + arcRadius, location.Y - arcRadius, mloc.X - arcRadius, location.Y - arcRadius);
            DrawLine(context, arcPen, mloc.X + arcRadius, mloc.Y - arcRadius, location.X + x - arcRadius, location.Y - arcRadius);
        }

        /// <summary>
        /// Bottom-side brace. The polygon is only rotated 90 degrees about the master entry, with
        /// no mirror. The outline is laid out around mloc.Y: arcs are centred at mloc.Y beside the
        /// point and at mloc.Y+2*arcRadius at the ends, joined by lines at mloc.Y+arcRadius.
        /// </summary>
        private void DrawBraceBottom(ISchHarnessConnector connector, ISchPainterContext context)
        {
            var location = connector.GetState_Location();
            TLocation mloc = connector.GetState_MasterEntryLocation();

            int arcRadius = connector.GetState_ArcRadius();

            connector.GetState_YSize();
            int x = connector.GetState_XSize();

            Color oColor;

            if (connector.GetState_Dimmed() && connector.GetState_HighlightBrace())
            {
                oColor = connector.GetState_HighlightColor().FromDelphiColor();
            }
            else
            {
                oColor = connector.GetState_Color().FromDelphiColor();
            }

            Color areaColor = connector.GetState_AreaColor().FromDelphiColor();
            Color clrLine = Color.FromArgb(125, areaColor);
            PenInfo polyPen = GetPenInfo(context, clrLine, 0, DashStyleInfo.Solid);

            Point[] currPoly = SetupPolyforHarnessConnector(connector);
            var rm = new Matrix();
            rm.RotateAt(90, new PointF(mloc.X, mloc.Y));
            rm.TransformPoints(currPoly);

            FillPolygon(context, GetBrushInfo(context, clrLine, false), currPoly);
            DrawPolygon(context, polyPen, currPoly);

            PenInfo arcPen = GetPenInfo(context, oColor, SchematicConstants.SheetSymbolLineWidth[connector.GetState_LineWidth()],
                DashStyleInfo.Solid);

            DrawArc(context, arcPen,
                mloc.X - arcRadius, mloc.Y,
                arcRadius, arcRadius,
                0,
                90);

            DrawArc(context, arcPen,
                mloc.X + arcRadius, mloc.Y,
                arcRadius, arcRadius,
                90,
                180);

            DrawArc(context, arcPen,
                location.X + arcRadius, mloc.Y + arcRadius * 2,
                arcRadius, arcRadius,
                180,
                270);

            DrawArc(context, arcPen,
                location.X + x - arcRadius, mloc.Y + arcRadius * 2,
                arcRadius, arcRadius,
                270,
                0);

            DrawLine(context, arcPen, location.X + arcRadius, mloc.Y + arcRadius, mloc.X - arcRadius, mloc.Y + arcRadius);
            DrawLine(context, arcPen, mloc.X + arcRadius, mloc.Y + arcRadius, location.X + x - arcRadius, mloc.Y + arcRadius);
        }

        #endregion Private methods

        #region Public methods

        /// <summary>
        /// Dispatches on the side; a side outside the four cases draws nothing.
        /// </summary>
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var connector = graphicalObject.DrawObj as ISchHarnessConnector;
            if (connector == null)
                return;

            switch (connector.GetState_Side())
            {
                case TLeftRightSide.Left:
                    DrawBraceLeft(connector, context);
                    break;
                case TLeftRightSide.Right:
                    DrawBraceRight(connector, context);
                    break;
                case TLeftRightSide.Top:
                    DrawBraceTop(connector, context);
                    break;
                case TLeftRightSide.Bottom:
                    DrawBraceBottom(connector, context);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Only the mid handle on the connector's side is tested here, at the position
        /// PrepareGraphicalHandlesLocation moved onto the master entry. A hit returns HandleLM,
        /// HandleRM, HandleTM or HandleBM to match the side. Every other point, including the
        /// remaining handles and the body, is decided by the base class.
        /// </summary>
        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject,
            ISCHHitTester hitTester, int x, int y)
        {
            var connector = graphObject.DrawObj as ISchHarnessConnector;
            if (connector == null)
                return THitTestResult.HitNone;

            Point l = connector.GetState_MasterEntryLocation().ToPoint();

            Handles handles = PrepareGraphicalHandlesLocation(graphObject);

            switch (connector.GetState_Side())
            {
                case TLeftRightSide.Left:
                    if (context.Settings.IsPointOnHandle(handles.LocationLeftMidY, x, y))
                    {
                        return THitTestResult.HandleLM;
                    }
                    break;
                case TLeftRightSide.Right:
                    if (context.Settings.IsPointOnHandle(handles.LocationRightMidY, x, y))
                    {
                        return THitTestResult.HandleRM;
                    }
                    break;
                case TLeftRightSide.Top:
                    if (context.Settings.IsPointOnHandle(handles.LocationMidXTop, x, y))
                    {
                        return THitTestResult.HandleTM;
                    }
                    break;
                case TLeftRightSide.Bottom:
                    if (context.Settings.IsPointOnHandle(handles.LocationMidXBottom, x, y))
                    {
                        return THitTestResult.HandleBM;
                    }
                    break;
            }

            return base.HitTest(context, graphObject, hitTester, x, y);
        }

        /// <summary>
        /// Empty override, so no hot spots are drawn for harness connectors.
        /// </summary>
        public override void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
        }

        #endregion Public methods
    }
}
