/*
 * Draws no-ERC markers as a thick cross, a stemmed check box or a filled triangle, chosen by the
 * object's symbol kind, and frames them with a guide-line rectangle. DoDraw filters metafile
 * output by preferences. It looks up the marker's half length and pen width in per-symbol tables
 * from SchematicConstants. It picks a color, using the object's own when active and the disabled
 * color otherwise, and then dispatches to one shape helper. The check box and triangle helpers
 * rotate their geometry around the marker location by the object's orientation, while the cross is
 * drawn without rotation.
 */
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using System.Drawing;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class NoErcDrawGraphObject : DrawGraphObjectBase
    {
        // ---------------- ERC marks Constants -----------------

        private const int NoERCTargetOffsetX = 0;
        private const int NoERCTargetRadius  = 200000;
        private const int NoERCTargetOffsetY = 0;
        private const int NoERCTargetThickness = 66666;

        private const int NoERCShadowOffset = 75000;
        /// <summary>
        /// Pen width used only for the stem line of the check-box marker.
        /// </summary>
        private const int ThicknessStem = 10000;

        // ---------------- ERC marks Constants -----------------

        /// <summary>
        /// Draw erc symbol: cross with thick lines.
        /// </summary>
        /// <param name="context">Painter context to perform drawing.</param>
        /// <param name="location">Location represents symbol's center.</param>
        /// <param name="pen">Default drawing parameters.</param> 
        /// <param name="length">Half of symbol's stem length.</param>        
        private void DrawCross(ISchPainterContext context, Point location, PenInfo pen, int length)
        {
            // The two diagonals cross at the location and each spans 2 * length on both axes, so a
            // half length of 100 gives a cross filling a 200 by 200 square.
            DrawLine(context, pen, location.X - length, location.Y - length, location.X + length, location.Y + length);
            DrawLine(context, pen, location.X - length, location.Y + length, location.X + length, location.Y - length);
        }

        private void DrawCheckBox(ISchPainterContext context, Point location, PenInfo pen, PenInfo stemPen, int length,
            Rt_Schematic.TRotationBy90 rotation)
        {
            // With length L, the unrotated box corners are (X+L/2, Y+L/2) and (X+3L/2, Y+3L/2), so
            // the box has side L and sits diagonally away from the location. For L = 400 that is
            // (X+200, Y+200) to (X+600, Y+600).
            int lineHalfLenght = length / 2;
            Point beginPoint = Utils.PointRotatedAroundPoint(
                new Point(location.X + lineHalfLenght, location.Y + lineHalfLenght), rotation, location);
            Point endPoint = Utils.PointRotatedAroundPoint(
                new Point(location.X + lineHalfLenght + length, location.Y + lineHalfLenght + length), rotation, location);
            Point centerPoint = new Point {X = (beginPoint.X + endPoint.X) / 2, Y = (beginPoint.Y + endPoint.Y) / 2};
            // The tick's corner is pulled back from the rotated box centre by L/8 on X and L/6 on
            // Y.
            Point stemCSPoint = new Point {X = centerPoint.X - (length / 8), Y = centerPoint.Y - (length / 6)};
            int checkLineHalfLength = length / 4;
            int checkLineLength = length / 2;
            // Two segments meet at stemCSPoint: a short arm of L/4 per axis and a long arm of L/2
            // per axis. These offsets are not rotated, so only the tick's position follows the
            // orientation.
            Point[] checkBoxPoints = new Point[3]
            {
                new Point(stemCSPoint.X - checkLineHalfLength, stemCSPoint.Y + checkLineHalfLength),
                stemCSPoint,
                new Point(stemCSPoint.X + checkLineLength, stemCSPoint.Y + checkLineLength)
            };
            // The stem runs from the marker location to the nearer box corner. The box and then
            // the tick are drawn after it, so they paint over the stem's end.
            DrawLine(context, stemPen, location.X, location.Y, beginPoint.X, beginPoint.Y);
            Rectangle rect = Utils.RectangleFromPoints(endPoint.X, endPoint.Y, beginPoint.X, beginPoint.Y);
            DrawRectangle(context, pen, rect);
            DrawLines(context, pen, checkBoxPoints);
        }

        private void DrawTriangle(ISchPainterContext context, Point location, PenInfo pen, BrushInfo brush, int length,
            Rt_Schematic.TRotationBy90 rotation)
        {
            // Scaling by the square root of three makes the triangle equilateral with side 2 *
            // length. For length 100, the far vertices are (X+173, Y-100) and (X+173, Y+100)
            // before rotation, each about 200 from the apex at the location.
            int lineLength = (int)(System.Math.Sqrt(3.0) * length);
            int offsetY = length;
            Point checkALocation = Utils.PointRotatedAroundPoint(new Point(location.X + lineLength, location.Y - offsetY),
                rotation, location);
            Point checkBLocation = Utils.PointRotatedAroundPoint(new Point(location.X + lineLength, location.Y + offsetY),
                rotation, location);
            Point[] trianglePoints = new Point[3] {location, checkALocation, checkBLocation};
            // Filling before outlining keeps the border visible on top of the fill.
            FillPolygon(context, brush, trianglePoints);
            DrawPolygon(context, pen, trianglePoints);
        }             

        /// <inheritdoc />
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            SCHInterfaces.INoERC objectObject = graphicalObject.DrawObj as SCHInterfaces.INoERC;
            if (objectObject == null)
                return;
            Rt_Schematic.TNoERCSymbol symbol = objectObject.GetSymbol();
            // In metafile output, a marker is drawn only if no-ERC markers are enabled and the
            // preference string contains this symbol's name, compared case-insensitively. A null
            // string skips every marker.
            if (context.Settings.IsMetaFile)
            {
                if (!context.Preferences.Get_Metafile_NoERCMarkers())
                    return;
                string str = context.Preferences.Get_Metafile_StrNoERCSymbolsToShow();
                if (str == null || str.IndexOf(SchematicConstants.NoERCSymbolStrings[symbol], System.StringComparison.InvariantCultureIgnoreCase) < 0)
                    return;
            }
            if (context.DrawProperties.OwnerDocument == null)
                return;
            Point location = Melnotro.Sch.Painter.Extensions.TLocationHelper.ToPoint(objectObject.GetState_Location());
            // Half length and pen width both come from tables indexed by the symbol, so each
            // symbol kind has its own size.
            int halfLength = SchematicConstants.NoERCSymbolHalfLengths[symbol];
            int lineWidth = SchematicConstants.NoERCSymbolThicknesses[symbol];
            Color color;
            // Inactive markers use the shared disabled color instead of their own.
            if (objectObject.GetIsActive())
                color = ColorManager.FromDelphiColor(objectObject.GetState_Color());
            else
                color = ColorManager.Disabled; 
            PenInfo thicknessPenInfo = GetPenInfo(context, color, lineWidth, DashStyleInfo.Solid, 1f);
            // Symbol kinds not listed in this switch compute a pen but draw nothing.
            switch (symbol)
            {
                case Rt_Schematic.TNoERCSymbol.eThickCross2Mils:
                case Rt_Schematic.TNoERCSymbol.eThickCross4Mils:
                case Rt_Schematic.TNoERCSymbol.eThickCross8Mils:
                    DrawCross(context, location, thicknessPenInfo, halfLength);
                    break;
                // check box mark
                case Rt_Schematic.TNoERCSymbol.eThickStemsOnCheckBox2Mils:
                    // Only the check-box kind needs a second, thinner pen for its stem.
                    PenInfo stemsPenInfo = GetPenInfo(context, color, ThicknessStem, DashStyleInfo.Solid, 1f);
                    DrawCheckBox(context, location, thicknessPenInfo, stemsPenInfo, halfLength, objectObject.GetOrientation());
                    break;
                case Rt_Schematic.TNoERCSymbol.eStylizedTriangle:
                    DrawTriangle(context, location, thicknessPenInfo, GetBrushInfo(context, color, false), halfLength, objectObject.GetOrientation());
                    break;
            }
        }

        /// <inheritdoc />
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Guide lines are skipped in metafile output when no-ERC markers are disabled, which
            // matches the first filter in DoDraw.
            if ( context.Settings.IsMetaFile && !context.Preferences.Get_Metafile_NoERCMarkers() ) 
                return;
            // The base guide lines are drawn first, then a rectangle around the non-accessible
            // children bounds.
            base.DrawGuideLines(graphicalObject, context);
            Rectangle region = graphicalObject.NonAccessibleChildrenBounds;
            PenInfo pen = GetGuideLinePenInfo(context, graphicalObject);
            DrawRectangle(context, pen, region);
        }
    }
}
