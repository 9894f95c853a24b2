/*
 * Draws a schematic power port symbol and its optional net name. DoDraw picks a stem length from
 * the style (1000000, 1600000 for the GOST ground, earth and bar styles, or 2000000 for
 * ePowerGostBar). It finds the stem's far end from the orientation and draws the style's glyph at
 * that end, and some glyphs pull the end back toward the location. It then draws the net name
 * through DisplayName, which reuses the stem length and the ground-style test to place text past
 * the glyph. Last, it draws the stem from the location to the end point. DrawGuideLines adds a
 * rectangle around NonAccessibleChildrenBounds on top of the base class guide lines.
 */
using System.Drawing;
using SCHInterfaces;
using Melnotro.GeometryMaker;
using rt_basic;
using Melnotro.Sch.Painter.Extensions;
using static Rt_Schematic.TPowerObjectStyle;
using static Melnotro.Sch.Painter.SchematicConstants;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Draws power object
    /// </summary>
    public class PowerObjectDrawGraphObject : LabelDrawGraphObject
    {
        /// <summary>
        /// Returns true for the five ground and earth styles, whose glyphs reach beyond the stem
        /// end; ePowerGostBar and every non-ground style return false, so DisplayName uses the
        /// plain stem length as their text offset.
        /// </summary>
        bool IsGroundTypeStyle(Rt_Schematic.TPowerObjectStyle style)
        {
            if (style == ePowerGndPower || style == ePowerGndSignal || style == ePowerGndEarth || style == ePowerGostPowerGround || style == ePowerGostEarth)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Computes a text anchor past the symbol's outer edge along the orientation axis, then
        /// draws the display string at that anchor, unrotated, in the object's colour; powerLen
        /// must be the same stem length DoDraw used, or the text will not line up with the glyph.
        /// </summary>
        void DisplayName(ISchPainterContext context, ISchPowerObject powerObj, int powerLen, Rt_Schematic.TPowerObjectStyle style, Rt_Schematic.TRotationBy90 orientation)
        {
            TLocation location = powerObj.GetState_Location();
            int x = location.X;
            int y = location.Y;
            TextAlignment alignment = TextAlignment.Bottom;
            // The distance from the location to where the glyph ends. For ePowerGostEarth, 1600000
            // + 1200000 = 2800000 matches the stem end plus the circle radius. For
            // ePowerGostPowerGround, 1600000 + 800000 = 2400000 reaches the outermost bar. For
            // ePowerGndSignal, 2 * 1000000 = 2000000 is the triangle apex. For ePowerGndPower,
            // 2000000 clears the outermost bar at 1900000.
            int addPosX;
            if (IsGroundTypeStyle(style))
            {
                if(style == ePowerGostEarth)
                {
                    addPosX = powerLen + 1200000;
                }
                else if(style == ePowerGostPowerGround)
                {
                    addPosX = powerLen + 800000;
                }
                else
                {
                    addPosX = 2 * powerLen;
                }
            }
            else
            {
                addPosX = powerLen;
            }
            string displayText = powerObj.GetState_DisplayString();
            int fontId = powerObj.GetState_FontId();
            // A font id of zero falls back to the system horizontal font from the painter
            // settings, so the text always has a font to measure and draw with.
            if (fontId == 0)
            {
                fontId = context.Settings.HorizontalSysFontId;
            }
            FontInfo fontInfo = GetFontInfo(context, fontId);
            // There is no default case: an orientation value outside the four listed leaves the
            // anchor at the location with Bottom alignment. The text is always drawn unrotated,
            // because the call below passes eRotate0 whatever the symbol's orientation.
            switch (orientation)
            {
                // Pointing left: the anchor goes addPosX plus a 200000 gap left of the location,
                // the text is right-aligned so it extends away from the symbol, and y moves down
                // by half the measured text height.
                case Rt_Schematic.TRotationBy90.eRotate180:
                    alignment = TextAlignment.Right | TextAlignment.Bottom;
                    x -= addPosX + 200000;
                    y -= MeasureString(context, displayText, fontInfo).Height / 2;
                    break;
                // Pointing along +Y: the anchor moves addPosX along Y and is centred horizontally
                // on the stem, with no extra gap as in the horizontal cases.
                case Rt_Schematic.TRotationBy90.eRotate90:
                    alignment = TextAlignment.Center | TextAlignment.Bottom;
                    y += addPosX;
                    break;
                // Pointing along -Y: the anchor moves addPosX back along Y and is centred on the
                // stem, with no extra gap as in the horizontal cases.
                case Rt_Schematic.TRotationBy90.eRotate270:
                    alignment = TextAlignment.Center;
                    y -= addPosX;
                    break;
                // Pointing right: mirrors the eRotate180 case. The anchor goes addPosX plus 200000
                // right of the location, with the same half-height Y shift; with powerLen 1000000
                // and a plain bar style, x ends 1200000 right of the location.
                case Rt_Schematic.TRotationBy90.eRotate0:
                    alignment = TextAlignment.Bottom;
                    x += addPosX + 200000;
                    y -= MeasureString(context, displayText, fontInfo).Height / 2;
                    break;
            }

            BrushInfo brushInfo = GetBrushInfo(context, powerObj.GetState_Color());
            DrawSingleLineText(context, x, y, displayText, fontInfo, brushInfo, alignment, Rt_Schematic.TRotationBy90.eRotate0, true);
        }

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Objects that are not power objects are ignored, so this drawer can be handed any
            // draw object safely.
            if (!(graphicalObject.DrawObj is ISchPowerObject powerObject)) return;
            bool bus = powerObject.IsBusObject();
            Rt_Schematic.TPowerObjectStyle style = powerObject.GetState_Style();
            int powerLen;
            // GOST ground, earth and bar styles use a longer 1600000 stem and the rest use
            // 1000000; ePowerGostBar then gains another 400000, giving 2000000.
            if (style == ePowerGostPowerGround || style == ePowerGostEarth || style == ePowerGostBar)
            {
                powerLen = 1600000;
            }
            else
            {
                powerLen = 1000000;
            }
            if (style == ePowerGostBar)
            {
                powerLen += 400000;
            }
            TLocation location = powerObject.GetState_Location();
            int x = location.X;
            int y = location.Y;
            var orientation = powerObject.GetState_Orientation();
            // These two variables start as the stem's far end and are later used as the stem's end
            // point, which several glyph cases move back toward the location.
            int placeText_node_offsetX, placeText_node_offsetY;
            switch (orientation)
            {
                case Rt_Schematic.TRotationBy90.eRotate180:
                    placeText_node_offsetX = x - powerLen;
                    placeText_node_offsetY = y;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate90:
                    placeText_node_offsetX = x;
                    placeText_node_offsetY = y + powerLen;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate270:
                    placeText_node_offsetX = x;
                    placeText_node_offsetY = y - powerLen;
                    break;
                // The default case covers eRotate0 and any other value, so an unexpected
                // orientation is drawn as pointing right.
                default:
                    placeText_node_offsetX = x + powerLen;
                    placeText_node_offsetY = y;
                    break;

            }
            // lcPenInfo uses the default width and draws the circle and wave outlines.
            // littlePenInfo is 100000 wide and draws arrows and ground marks. principalPenInfo
            // draws the stem and plain bars, at the bus line width for bus objects and otherwise
            // the same as littlePenInfo.
            PenInfo lcPenInfo = GetPenInfo(context, powerObject.GetState_Color());
            PenInfo littlePenInfo = GetPenInfo(context, powerObject.GetState_Color(), 100000);
            PenInfo principalPenInfo;
            if (bus)
            {
                principalPenInfo = GetPenInfo(context, powerObject.GetState_Color(), BusLineWidth[Rt_Schematic.TSize.sMedium]);
            }
            else
            {
                principalPenInfo = littlePenInfo;
            }

            // Each style draws its glyph around the stem's far end; the circle, closed arrow and
            // wave cases also pull the stem end back so the stem stops at the glyph instead of
            // crossing it.
            switch (style)
            {
                // A circle of radius 300000 sits just inside the stem end, and the stem end moves
                // 600000 back to the circle's near edge. For eRotate0 with powerLen 1000000, the
                // circle spans x+400000 to x+1000000 and the stem covers only x to x+400000.
                case ePowerCircle:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawCircle(context, lcPenInfo, placeText_node_offsetX + 300000, placeText_node_offsetY, 300000);
                            placeText_node_offsetX += 600000;
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawCircle(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY - 300000, 300000);
                            placeText_node_offsetY -= 600000;
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawCircle(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY + 300000, 300000);
                            placeText_node_offsetY += 600000;
                            break;
                        default:
                            DrawCircle(context, lcPenInfo, placeText_node_offsetX - 300000, placeText_node_offsetY, 300000);
                            placeText_node_offsetX -= 600000;
                            break;
                    }
                    break;
                // Both arrow styles draw a V whose tip is at the stem end, with arms reaching
                // 600000 back and 300000 to each side. Only ePowerArrow closes it with a base line
                // and moves the stem end back to that base; ePowerGostArrow leaves the stem
                // running up to the tip.
                case ePowerArrow:
                case ePowerGostArrow:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX + 600000, placeText_node_offsetY + 300000);
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX + 600000, placeText_node_offsetY - 300000);
                            if (style == ePowerArrow)
                            {
                                DrawLine(context, littlePenInfo, placeText_node_offsetX + 600000, placeText_node_offsetY + 300000, placeText_node_offsetX + 600000, placeText_node_offsetY - 300000);
                                placeText_node_offsetX += 600000;
                            }
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX - 300000, placeText_node_offsetY - 600000);
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX + 300000, placeText_node_offsetY - 600000);
                            if (style == ePowerArrow)
                            {
                                DrawLine(context, littlePenInfo, placeText_node_offsetX - 300000, placeText_node_offsetY - 600000, placeText_node_offsetX + 300000, placeText_node_offsetY - 600000);
                                placeText_node_offsetY -= 600000;
                            }
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX - 300000, placeText_node_offsetY + 600000);
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX + 300000, placeText_node_offsetY + 600000);
                            if (style == ePowerArrow)
                            {
                                DrawLine(context, littlePenInfo, placeText_node_offsetX - 300000, placeText_node_offsetY + 600000, placeText_node_offsetX + 300000, placeText_node_offsetY + 600000);
                                placeText_node_offsetY += 600000;
                            }
                            break;
                        default:
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX - 600000, placeText_node_offsetY + 300000);
                            DrawLine(context, littlePenInfo, placeText_node_offsetX, placeText_node_offsetY, placeText_node_offsetX - 600000, placeText_node_offsetY - 300000);
                            if (style == ePowerArrow)
                            {
                                DrawLine(context, littlePenInfo, placeText_node_offsetX - 600000, placeText_node_offsetY + 300000, placeText_node_offsetX - 600000, placeText_node_offsetY - 300000);
                                placeText_node_offsetX -= 600000;
                            }
                            break;
                    }
                    break;
                // Two quarter arcs of radius 400000 are drawn 800000 apart on either side of the
                // stem end, and the stem end moves 400000 toward the location to meet them.
                case ePowerWave:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY, 400000, 400000, 0, 90);
                            DrawArc(context, lcPenInfo, placeText_node_offsetX + 800000, placeText_node_offsetY, 400000, 400000, 180, 270);
                            placeText_node_offsetX += 400000;
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY, 400000, 400000, 270, 360);
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY - 800000, 400000, 400000, 90, 180);
                            placeText_node_offsetY -= 400000;
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY, 400000, 400000, 90, 180);
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY + 800000, 400000, 400000, 270, 360);
                            placeText_node_offsetY += 400000;
                            break;
                        default:
                            DrawArc(context, lcPenInfo, placeText_node_offsetX, placeText_node_offsetY, 400000, 400000, 180, 270);
                            DrawArc(context, lcPenInfo, placeText_node_offsetX - 800000, placeText_node_offsetY, 400000, 400000, 0, 90);
                            placeText_node_offsetX -= 400000;
                            break;
                    }
                    break;
                // Four parallel bars across the stem axis, the first at the stem end and each next
                // one 300000 further out. Their half-lengths shrink from 1000000 to 700000, 400000
                // and 100000. This case works from x and y plus powerLen directly, not from the
                // stem end variables, so the stem itself is left at full length.
                case ePowerGndPower:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawLine(context, littlePenInfo, x - powerLen, y + 1000000, x - powerLen, y - 1000000);
                            DrawLine(context, littlePenInfo, x - powerLen - 300000, y + 700000, x - powerLen - 300000, y - 700000);
                            DrawLine(context, littlePenInfo, x - powerLen - 600000, y + 400000, x - powerLen - 600000, y - 400000);
                            DrawLine(context, littlePenInfo, x - powerLen - 900000, y + 100000, x - powerLen - 900000, y - 100000);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawLine(context, littlePenInfo, x - 1000000, y - powerLen, x + 1000000, y - powerLen);
                            DrawLine(context, littlePenInfo, x - 700000, y - powerLen - 300000, x + 700000, y - powerLen - 300000);
                            DrawLine(context, littlePenInfo, x - 400000, y - powerLen - 600000, x + 400000, y - powerLen - 600000);
                            DrawLine(context, littlePenInfo, x - 100000, y - powerLen - 900000, x + 100000, y - powerLen - 900000);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawLine(context, littlePenInfo, x - 1000000, y + powerLen, x + 1000000, y + powerLen);
                            DrawLine(context, littlePenInfo, x - 700000, y + powerLen + 300000, x + 700000, y + powerLen + 300000);
                            DrawLine(context, littlePenInfo, x - 400000, y + powerLen + 600000, x + 400000, y + powerLen + 600000);
                            DrawLine(context, littlePenInfo, x - 100000, y + powerLen + 900000, x + 100000, y + powerLen + 900000);
                            break;
                        default:
                            DrawLine(context, littlePenInfo, x + powerLen, y + 1000000, x + powerLen, y - 1000000);
                            DrawLine(context, littlePenInfo, x + powerLen + 300000, y + 700000, x + powerLen + 300000, y - 700000);
                            DrawLine(context, littlePenInfo, x + powerLen + 600000, y + 400000, x + powerLen + 600000, y - 400000);
                            DrawLine(context, littlePenInfo, x + powerLen + 900000, y + 100000, x + powerLen + 900000, y - 100000);
                            break;
                    }
                    break;
                // Three bars 400000 apart with half-lengths 1000000, 600000 and 200000, starting
                // at the stem end. ePowerGostEarth also draws a circle of radius 1200000 centred
                // on the stem end around them.
                case ePowerGostPowerGround:
                case ePowerGostEarth:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawLine(context, littlePenInfo, x - powerLen, y + 1000000, x - powerLen, y - 1000000);
                            DrawLine(context, littlePenInfo, x - powerLen - 400000, y + 600000, x - powerLen - 400000, y - 600000);
                            DrawLine(context, littlePenInfo, x - powerLen - 800000, y + 200000, x - powerLen - 800000, y - 200000);
                            if (style == ePowerGostEarth)
                            {
                                DrawCircle(context, littlePenInfo, x - powerLen, y, 1200000);
                            }
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawLine(context, littlePenInfo, x - 1000000, y - powerLen, x + 1000000, y - powerLen);
                            DrawLine(context, littlePenInfo, x - 600000, y - powerLen - 400000, x + 600000, y - powerLen - 400000);
                            DrawLine(context, littlePenInfo, x - 200000, y - powerLen - 800000, x + 200000, y - powerLen - 800000);
                            if (style == ePowerGostEarth)
                            {
                                DrawCircle(context, littlePenInfo, x, y - powerLen, 1200000);
                            }
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawLine(context, littlePenInfo, x - 1000000, y + powerLen, x + 1000000, y + powerLen);
                            DrawLine(context, littlePenInfo, x - 600000, y + powerLen + 400000, x + 600000, y + powerLen + 400000);
                            DrawLine(context, littlePenInfo, x - 200000, y + powerLen + 800000, x + 200000, y + powerLen + 800000);
                            if (style == ePowerGostEarth)
                            {
                                DrawCircle(context, littlePenInfo, x, y + powerLen, 1200000);
                            }
                            break;
                        default:
                            DrawLine(context, littlePenInfo, x + powerLen, y + 1000000, x + powerLen, y - 1000000);
                            DrawLine(context, littlePenInfo, x + powerLen + 400000, y + 600000, x + powerLen + 400000, y - 600000);
                            DrawLine(context, littlePenInfo, x + powerLen + 800000, y + 200000, x + powerLen + 800000, y - 200000);
                            if (style == ePowerGostEarth)
                            {
                                DrawCircle(context, littlePenInfo, x + powerLen, y, 1200000);
                            }
                            break;
                    }
                    break;
                // A triangle whose base is 2 * powerLen wide and crosses the stem end, with its
                // apex a further powerLen out. The whole glyph scales with powerLen, so with
                // 1000000 the apex lies 2000000 from the location.
                case ePowerGndSignal:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x - powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x - 2 * powerLen, y);
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x - 2 * powerLen, y);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x + powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x, y - 2 * powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y - powerLen, x, y - 2 * powerLen);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x + powerLen, y + powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x, y + 2 * powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x, y + 2 * powerLen);
                            break;
                        default:
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x + powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x + 2 * powerLen, y);
                            DrawLine(context, littlePenInfo, x + powerLen, y - powerLen, x + 2 * powerLen, y);
                            break;
                    }
                    break;
                // A base bar 2 * powerLen wide crossing the stem end, plus three slanted strokes
                // from its two ends and middle reaching powerLen further out, each ending 500000
                // off to one side.
                case ePowerGndEarth:
                    switch (orientation)
                    {
                        case Rt_Schematic.TRotationBy90.eRotate180:
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x - powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x - 2 * powerLen, y - 500000);
                            DrawLine(context, littlePenInfo, x - powerLen, y, x - 2 * powerLen, y + 500000);
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x - 2 * powerLen, y + powerLen + 500000);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate270:
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x + powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y - powerLen, x - powerLen - 500000, y - 2 * powerLen);
                            DrawLine(context, littlePenInfo, x, y - powerLen, x - 500000, y - 2 * powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y - powerLen, x + 500000, y - 2 * powerLen);
                            break;
                        case Rt_Schematic.TRotationBy90.eRotate90:
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x + powerLen, y + powerLen);
                            DrawLine(context, littlePenInfo, x - powerLen, y + powerLen, x - 500000, y + 2 * powerLen);
                            DrawLine(context, littlePenInfo, x, y + powerLen, x + 500000, y + 2 * powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x + powerLen + 500000, y + 2 * powerLen);
                            break;
                        default:
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x + powerLen, y - powerLen);
                            DrawLine(context, littlePenInfo, x + powerLen, y - powerLen, x + 2 * powerLen, y - powerLen - 500000);
                            DrawLine(context, littlePenInfo, x + powerLen, y, x + 2 * powerLen, y - 500000);
                            DrawLine(context, littlePenInfo, x + powerLen, y + powerLen, x + 2 * powerLen, y + 500000);
                            break;
                    }
                    break;
                // This branch handles ePowerGostBar and every style not matched above, drawing a
                // single bar across the stem end. For ePowerGostBar the half-length is 800000 at a
                // 2000000 stem; for the others it is 500000. principalPenInfo is used, so bus
                // objects get a thick bar.
                default:
                    if (style == ePowerGostBar)
                    {
                        switch (orientation)
                        {
                            case Rt_Schematic.TRotationBy90.eRotate180:
                                DrawLine(context, principalPenInfo, x - powerLen, y + 800000, x - powerLen, y - 800000);
                                break;
                            case Rt_Schematic.TRotationBy90.eRotate270:
                                DrawLine(context, principalPenInfo, x - 800000, y - powerLen, x + 800000, y - powerLen);
                                break;
                            case Rt_Schematic.TRotationBy90.eRotate90:
                                DrawLine(context, principalPenInfo, x - 800000, y + powerLen, x + 800000, y + powerLen);
                                break;
                            default:
                                DrawLine(context, principalPenInfo, x + powerLen, y + 800000, x + powerLen, y - 800000);
                                break;
                        }
                    }
                    else
                    {
                        switch (orientation)
                        {
                            case Rt_Schematic.TRotationBy90.eRotate180:
                                DrawLine(context, principalPenInfo, x - powerLen, y + 500000, x - powerLen, y - 500000);
                                break;
                            case Rt_Schematic.TRotationBy90.eRotate270:
                                DrawLine(context, principalPenInfo, x - 500000, y - powerLen, x + 500000, y - powerLen);
                                break;
                            case Rt_Schematic.TRotationBy90.eRotate90:
                                DrawLine(context, principalPenInfo, x - 500000, y + powerLen, x + 500000, y + powerLen);
                                break;
                            default:
                                DrawLine(context, principalPenInfo, x + powerLen, y + 500000, x + powerLen, y - 500000);
                                break;
                        }
                    }
                    break;
            }

            // The name is drawn before the stem; the stem line below is therefore painted over any
            // text it overlaps.
            if (powerObject.GetState_ShowNetName())
            {
                DisplayName(context, powerObject, powerLen, style, orientation);
            }
            // The stem goes last, from the raw location to the possibly shortened end point, using
            // the bus-aware pen.
            DrawLine(context, principalPenInfo, location.X, location.Y, placeText_node_offsetX, placeText_node_offsetY);
        }

        /// <summary>
        /// Draws the base class guide lines first, then outlines the object's
        /// NonAccessibleChildrenBounds with the guide-line pen.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGuideLines(graphicalObject, context);
            Rectangle rect = graphicalObject.NonAccessibleChildrenBounds;
            PenInfo penInfo = GetGuideLinePenInfo(context, graphicalObject);
            DrawRectangle(context, penInfo, rect);
        }
    }
}
