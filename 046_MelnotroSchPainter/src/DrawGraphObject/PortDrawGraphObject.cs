/*
 * Draws schematic ports as arrow-ended outlines with a text label, and supplies their guide lines,
 * resize handles and handle hit testing. DoDraw starts from the port's stored arrow style and,
 * when the show-direction preference is on, replaces it with one derived from the port's IO type,
 * connected end and position on the sheet. DrawPort then picks the font, may grow the port to fit
 * its text, and hands off to the horizontal or vertical drawing routine. Both AdjustWidth and
 * PrepareGraphicalHandlesLocation can write a new width or height back to the port, so drawing and
 * handle placement can change the port model itself. HitTest depends on
 * PrepareGraphicalHandlesLocation returning its four handles in a fixed order.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using Rt_Schematic;
using rt_basic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Painter for ports; only objects whose DrawObj is an ISchPort are drawn or handled here,
    /// anything else is skipped or left to the base class.
    /// </summary>
    public class PortDrawGraphObject : ParametrizedGroupDrawGraphObject
    {
        #region Private Members

        /// <summary>
        /// Sizes the port before drawing, writing any change back to the port so later geometry and
        /// handles use it. With auto size on, the size only ever grows: text 5000000 wide plus the
        /// 2000000 margin gives 7000000, so a port 6000000 wide becomes 7000000 and one 9000000
        /// wide is left alone.
        /// </summary>
        private void AdjustWidth(ISchPainterContext context, ISchPort port, FontInfo font)
        {
            // Runs before the auto-size check, so the text measurement can still enlarge a port
            // that the OrCAD-style width rule has just set.
            if (context.Preferences.Get_UseOrcadPortWidth())
            {
                port.AdjustWidth();
            }

            if (port.GetState_AutoSize())
            {
                // Measured with the same font that will draw the label, so the fitted size matches
                // the rendered text.
                Size textSize = MeasureString(context, port.GetState_DisplayString(), font, false);

                // Add margin to text size.
                textSize.Width += 2000000;

                // Height and width are tested separately, so either one may grow on its own.
                if (port.GetState_Height() < textSize.Height)
                    port.SetState_Height(textSize.Height);

                if (port.GetState_Width() < textSize.Width)
                    port.SetState_Width(textSize.Width);
            }
        }

        /// <summary>
        /// Builds a closed polygon around the port, drawn left to right, with an arrow tip on
        /// whichever ends the style asks for. The location is the left end at mid height, and the
        /// outline spans Y minus to Y plus half the height. With location (0,0), width 10 and
        /// height 4 (half 2), the both-arrows style gives (2,-2),(0,0),(2,2),(8,2),(10,0),(8,-2).
        /// </summary>
        private void DrawPortHorizontal(ISchPainterContext context, DrawObjectInfo drawObject, ISchPort port, TPortArrowStyle style, FontInfo font)
        {
            var port_LeftBottom = port.GetState_Location();
            var width = port.GetState_Width();
            var half_height = port.GetState_Height() / 2;

            // The left-end points run from low Y to high Y and the right-end points run back from
            // high Y to low Y, so the list traces the outline in one direction without crossing.
            var ptList = new List<Point>();
            if (style == TPortArrowStyle.ePortArrowBoth ||
                style == TPortArrowStyle.ePortArrowLeft)
            {
                // Left arrow: the tip sits at the location and the two shoulders sit half a height
                // inward, giving a 45-degree point.
                ptList.Add(new Point(port_LeftBottom.X + half_height, port_LeftBottom.Y - half_height));
                ptList.Add(new Point(port_LeftBottom.X, port_LeftBottom.Y));
                ptList.Add(new Point(port_LeftBottom.X + half_height, port_LeftBottom.Y + half_height));
            }
            else
            {
                // No left arrow: a flat left edge from Y minus half height to Y plus half height.
                ptList.Add(new Point(port_LeftBottom.X, port_LeftBottom.Y - half_height));
                ptList.Add(new Point(port_LeftBottom.X, port_LeftBottom.Y + half_height));
            }
            if (style == TPortArrowStyle.ePortArrowBoth ||
                style == TPortArrowStyle.ePortArrowRight)
            {
                // Right arrow: shoulders half a height in from the right end, tip at location.X +
                // width.
                ptList.Add(new Point(width + port_LeftBottom.X - half_height, port_LeftBottom.Y + half_height));
                ptList.Add(new Point(width + port_LeftBottom.X, port_LeftBottom.Y));
                ptList.Add(new Point(width + port_LeftBottom.X - half_height, port_LeftBottom.Y - half_height));
            }
            else
            {
                // No right arrow: flat right edge, listed high Y first to keep the outline order.
                ptList.Add(new Point(width + port_LeftBottom.X, port_LeftBottom.Y + half_height));
                ptList.Add(new Point(width + port_LeftBottom.X, port_LeftBottom.Y - half_height));
            }

            // Calc width.
            //
            var lineWidth = SchematicConstants.LineWidth[port.GetState_BorderWidth()];

            // The text position and alignment are filled in later by the alignment switch, after
            // the shape has been drawn.
            Point ptTextPos = new Point();
            int leftX, rightX, baseY;
            TextAlignment textPositionAlignment;
            Color textColor;

            // Harness ports get a translucent shadow and derived colors; other ports use their own
            // border and area colors directly.
            if (port.GetState_IsHarnessObject())
            {
                Color areaColor;
                Color borderColor;
                // With harness coloring, the fill is the harness color lightened by 40 and the
                // border is that fill darkened by 100; both then pass through
                // GetDrawingColorForObject so the object's drawing state can alter them.
                if (context.Preferences.Get_UseHarnessColor())
                {
                    areaColor = ColorManager.ApplyLight(ColorManager.FromDelphiColor(port.GetState_HarnessColor()), 40);
                    borderColor = ColorManager.ApplyDark(areaColor, 100);

                    areaColor = GetDrawingColorForObject(drawObject, context, areaColor);
                    borderColor = GetDrawingColorForObject(drawObject, context, borderColor);
                }
                else
                {
                    areaColor = ColorManager.FromDelphiColor(port.GetState_AreaColor());
                    borderColor = ColorManager.FromDelphiColor(port.GetState_Color());
                }
                // The shadow tint blends the fill with the shadow base color at 60 and is then
                // lightened separately for its border (80) and its fill (100).
                var borderShadow = GetDrawingColorForObject(drawObject, context, ColorManager.ShadowBase);

                var harnessShadow = ColorManager.ModifyColor(60, areaColor, borderShadow);
                var harnessShadowBorder = ColorManager.ApplyLight(harnessShadow, 80);
                var harnessShadowArea = ColorManager.ApplyLight(harnessShadow, 100);

                var shadowBorderPenInfo = GetPenInfo(context, Color.FromArgb(125, harnessShadowBorder));
                var shadowAreaBrushInfo = GetBrushInfo(context, Color.FromArgb(125, harnessShadowArea), false);
                // The shadow uses its own copy of the points so the Offset call leaves the port's
                // own polygon where it was.
                var shadowPoints = ptList.ToArray();
                // The shadow is shifted by 50000 in X and -100000 in Y, then drawn at alpha 125
                // before the port, so the port body paints over most of it.
                shadowPoints.Offset(50000, -100000);
                FillPolygon(context, shadowAreaBrushInfo, shadowPoints);
                DrawPolygon(context, shadowBorderPenInfo, shadowPoints);

                var portBorderPenInfo = GetPenInfo(context, borderColor, lineWidth);
                var portAreaBrushInfo = GetBrushInfo(context, areaColor, false);
                // The port is filled first and outlined second, so the border stays visible on top
                // of the fill.
                var portPoints = ptList.ToArray();
                FillPolygon(context, portAreaBrushInfo, portPoints);
                DrawPolygon(context, portBorderPenInfo, portPoints);
            }
            else
            {
                // Draw port.
                var borderPenInfo = GetPenInfo(context, port.GetState_Color(), lineWidth);
                // Non-harness ports are drawn without a shadow, using the port's stored area and
                // border colors at the border width taken from the LineWidth table.
                var areaBrushInfo = GetBrushInfo(context, port.GetState_AreaColor());
                var points = ptList.ToArray();
                FillPolygon(context, areaBrushInfo, points);
                DrawPolygon(context, borderPenInfo, points);
            }

            // Draw text.
            leftX = port_LeftBottom.X;
            rightX = port_LeftBottom.X + width;
            // The half-height terms cancel, so the baseline is the location's Y plus half the font
            // size; with size 10 it lands 5 above the location's Y.
            baseY = port_LeftBottom.Y - half_height + half_height + (int) font.Size / 2; // Y for baseLine.
            
            // Center puts the text at the middle of the port; right and the default left inset the
            // anchor by 1000000 from the chosen end so the text clears the arrow.
            switch (port.GetState_Alignment())
            {
                case THorizontalAlign.eHorizontalAlignCenter:
                    textPositionAlignment = TextAlignment.Center;
                    ptTextPos.X = (leftX + rightX) / 2;
                    break;
                case THorizontalAlign.eHorizontalAlignRight:
                    textPositionAlignment = TextAlignment.Right;
                    ptTextPos.X = rightX - 1000000;
                    break;
                default:
                    textPositionAlignment = TextAlignment.NoUpdateCp;
                    ptTextPos.X = leftX + 1000000;
                    break;
            }

            // The text color is worked out from both the text color and the area color, so the
            // label can be adjusted against the fill behind it.
            textColor = GetDrawingColorForObject(drawObject, context, port.GetState_TextColor(), port.GetState_AreaColor());
            DrawTextWithOverline(context, ptTextPos.X, baseY, port.GetState_DisplayString(), font, textColor, textPositionAlignment, TRotationBy90.eRotate0);
        }

        /// <summary>
        /// Vertical counterpart of the horizontal drawing: the stored width is used as the length
        /// along Y and the stored height as the thickness along X. The location is the low-Y end at
        /// the centre line, and the outline runs from Y to Y plus the length. The label is drawn
        /// rotated by 90 degrees.
        /// </summary>
        private void DrawPortVertical(ISchPainterContext context, DrawObjectInfo drawObject, ISchPort port, TPortArrowStyle style, FontInfo font)
        {
            var port_LeftBottom = port.GetState_Location();
            var height = port.GetState_Width();
            var half_width = port.GetState_Height() / 2;

            var ptList = new List<Point>();
            // The left-neck styles put a tip at the location with shoulders half a thickness
            // further along Y; otherwise that end is a flat edge across X minus to X plus half the
            // thickness.
            if (style == TPortArrowStyle.ePortArrowLeftNeck ||
                style == TPortArrowStyle.ePortArrowBothNeck)
            {
                ptList.Add(new Point(port_LeftBottom.X + half_width, port_LeftBottom.Y + half_width));
                ptList.Add(new Point(port_LeftBottom.X, port_LeftBottom.Y));
                ptList.Add(new Point(port_LeftBottom.X - half_width, port_LeftBottom.Y + half_width));
            }
            else
            {
                ptList.Add(new Point(port_LeftBottom.X + half_width, port_LeftBottom.Y));
                ptList.Add(new Point(port_LeftBottom.X - half_width, port_LeftBottom.Y));
            }
            // The right-neck styles put the tip at Y plus the length, with shoulders half a
            // thickness back from it.
            if (style == TPortArrowStyle.ePortArrowBothNeck ||
                style == TPortArrowStyle.ePortArrowRightNeck)
            {
                // The far-end points run from low X to high X, the reverse of the near end, so the
                // outline closes without crossing.
                ptList.Add(new Point(port_LeftBottom.X - half_width, port_LeftBottom.Y + height - half_width));
                ptList.Add(new Point(port_LeftBottom.X, port_LeftBottom.Y + height));
                ptList.Add(new Point(port_LeftBottom.X + half_width, port_LeftBottom.Y + height - half_width));
            }
            else
            {
                ptList.Add(new Point(port_LeftBottom.X - half_width, port_LeftBottom.Y + height));
                ptList.Add(new Point(port_LeftBottom.X + half_width, port_LeftBottom.Y + height));
            }

            // Calc width.
            //
            var lineWidth = SchematicConstants.LineWidth[port.GetState_BorderWidth()];

            Point ptTextPos = new Point();
            int leftX, rightX, baseY;
            TextAlignment textPositionAlignment;
            Color textColor;

            // Same harness and non-harness coloring, shadow offset and draw order as the
            // horizontal routine.
            if (port.GetState_IsHarnessObject())
            {
                Color areaColor;
                Color borderColor;
                if (context.Preferences.Get_UseHarnessColor())
                {
                    areaColor = ColorManager.ApplyLight(ColorManager.FromDelphiColor(port.GetState_HarnessColor()), 40);
                    borderColor = ColorManager.ApplyDark(areaColor, 100);

                    areaColor = GetDrawingColorForObject(drawObject, context, areaColor);
                    borderColor = GetDrawingColorForObject(drawObject, context, borderColor);
                }
                else
                {
                    areaColor = ColorManager.FromDelphiColor(port.GetState_AreaColor());
                    borderColor = ColorManager.FromDelphiColor(port.GetState_Color());
                }
                var borderShadow = GetDrawingColorForObject(drawObject, context, ColorManager.ShadowBase);
                var harnessShadow = ColorManager.ModifyColor(60, areaColor, borderShadow);
                var harnessShadowBorder = ColorManager.ApplyLight(harnessShadow, 80);
                var harnessShadowArea = ColorManager.ApplyLight(harnessShadow, 100);

                var shadowBorderPenInfo = GetPenInfo(context, Color.FromArgb(125, harnessShadowBorder));
                var shadowAreaBrushInfo = GetBrushInfo(context, Color.FromArgb(125, harnessShadowArea), false);
                var shadowPoints = ptList.ToArray();
                shadowPoints.Offset(50000, -100000);
                FillPolygon(context, shadowAreaBrushInfo, shadowPoints);
                DrawPolygon(context, shadowBorderPenInfo, shadowPoints);

                var portBorderPenInfo = GetPenInfo(context, borderColor, lineWidth);
                var portAreaBrushInfo = GetBrushInfo(context, areaColor, false);
                var portPoints = ptList.ToArray();
                FillPolygon(context, portAreaBrushInfo, portPoints);
                DrawPolygon(context, portBorderPenInfo, portPoints);
            }
            else
            {
                // Draw port.
                var borderPenInfo = GetPenInfo(context, port.GetState_Color(), lineWidth);
                var areaBrushInfo = GetBrushInfo(context, port.GetState_AreaColor());
                var points = ptList.ToArray();
                FillPolygon(context, areaBrushInfo, points);
                DrawPolygon(context, borderPenInfo, points);
            }

            // Draw text.
            leftX = port_LeftBottom.X - half_width;
            rightX = port_LeftBottom.Y + height;
            baseY = port_LeftBottom.Y;
            // The half-width terms cancel, so the rotated text sits at the location's X minus half
            // the font size, centred across the port.
            int textX = leftX + half_width - (int) font.Size / 2;

            // Center uses the middle of the port's length; the right alignment anchors 1000000
            // past the low-Y end with NoUpdateCp, and the default anchors 1000000 before the far
            // end with Right alignment.
            switch (port.GetState_Alignment())
            {
                case THorizontalAlign.eHorizontalAlignCenter:
                    textPositionAlignment = TextAlignment.Center;
                    ptTextPos.Y = (rightX + baseY) / 2;
                    break;
                case THorizontalAlign.eHorizontalAlignRight:
                    textPositionAlignment = TextAlignment.NoUpdateCp;
                    ptTextPos.Y = baseY + 1000000;
                    break;
                default:
                    textPositionAlignment = TextAlignment.Right;
                    ptTextPos.Y = rightX - 1000000;
                    break;
            }

            textColor = GetDrawingColorForObject(drawObject, context, port.GetState_TextColor(), port.GetState_AreaColor());
            DrawTextWithOverline(context, textX, ptTextPos.Y, port.GetState_DisplayString(), font, textColor, textPositionAlignment, TRotationBy90.eRotate90);
        }

        /// <summary>
        /// Draws nothing when there is no owner document; otherwise resolves the font, grows the
        /// port if needed, then draws it. AdjustWidth must run before the drawing call because the
        /// geometry reads the port's width and height.
        /// </summary>
        private void DrawPort(ISchPainterContext context, DrawObjectInfo drawObject, ISchPort port, TPortArrowStyle style)
        {
            // Little speed optimization.
            // If current document is null (ie. for example painting is called from free dxp-menu) just return.
            if (context.DrawProperties.OwnerDocument == null)
                return;

            var isVertical = port.IsVertical();
            var fontId = port.GetState_FontId();
            // Font id 1 is swapped for the system font of the matching orientation from the
            // painter settings; any other id is used as stored.
            if (fontId == 1)
            {
                if (isVertical)
                {
                    fontId = context.Settings.VerticalSysFontId;
                }
                else
                {
                    fontId = context.Settings.HorizontalSysFontId;
                }
            }

            var font = GetFontInfo(context, fontId);

            AdjustWidth(context, port, font);

            if (!isVertical)
            {
                DrawPortHorizontal(context, drawObject, port, style, font);
            }
            else
            {
                DrawPortVertical(context, drawObject, port, style, font);
            }
        }

        /// <summary>
        /// True when the port's location is left of the horizontal midpoint of the document box. It
        /// returns true when there is no owner document, and DrawPort draws nothing in that case.
        /// </summary>
        private bool IsOnLeftOfDocument(ISchPainterContext context, ISchPort port)
        {
            // Little speed optimization.
            // If current document is null (ie. for example painting is called from free dxp-menu) just return.
            if (context.DrawProperties.OwnerDocument == null)
                return true;

            var documentBox = context.DrawProperties.DocumentOwnBoundingRectangle;
            return port.GetState_Location().X < (documentBox.Left + documentBox.Right)/2;
        }

        /// <summary>
        /// True when the port's Y is above the vertical midpoint of the document box, taking larger
        /// Y as higher; also true when there is no owner document.
        /// </summary>
        private bool IsOnTopOfDocument(ISchPainterContext context, ISchPort port)
        {
            // Little speed optimization.
            // If current document is null (ie. for example painting is called from free dxp-menu) just return.
            if (context.DrawProperties.OwnerDocument == null)
                return true;

            var documentBox = context.DrawProperties.DocumentOwnBoundingRectangle;
            return port.GetState_Location().Y > (documentBox.Top + documentBox.Bottom)/2;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Works out the arrow style and draws the port. With show-direction off, the port's stored
        /// style is used unchanged.
        /// </summary>
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            if (!(graphicalObject.DrawObj is ISchPort obj))
                return;

            var style = obj.GetState_Style();

            // Process show port direction.
            if (context.Preferences.Get_ShowPortDirection())
            {
                var type = obj.GetState_IOType();
                var connType = obj.GetState_ConnectedEnd();

                // Each orientation uses the same chain of rules and the first match wins, with
                // only the style family changing (neck styles for vertical). Harness ports and
                // bidirectional ports always get both arrows.
                if (obj.IsVertical())
                {
                    // The half of the sheet the port sits in only matters for the unconnected
                    // cases further down.
                    var isTop = IsOnTopOfDocument(context, obj);

                    // In Harness.
                    if (obj.GetState_IsHarnessObject())
                    {
                        style = TPortArrowStyle.ePortArrowBothNeck;
                    }
                    else if ((type == TPortIO.ePortAndBetween))
                    {
                        style = TPortArrowStyle.ePortArrowBothNeck;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedBoth))
                    {
                        style = TPortArrowStyle.ePortArrowBothNeck;
                    }
                    else if ((context.Preferences.Get_UnconnectedLeft2Right() && (connType == TPortConnectedEnd.ePortUnknown)))
                    {
                        style = TPortArrowStyle.ePortArrowLeftNeck;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedLeft))
                    {
                        style = TPortArrowStyle.ePortArrowRightNeck;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedRight))
                    {
                        style = TPortArrowStyle.ePortArrowRightNeck;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortUnknown) && isTop)
                    {
                        style = TPortArrowStyle.ePortArrowRightNeck;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortUnknown) && !isTop)
                    {
                        style = TPortArrowStyle.ePortArrowRightNeck;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedLeft))
                    {
                        style = TPortArrowStyle.ePortArrowLeftNeck;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedRight))
                    {
                        style = TPortArrowStyle.ePortArrowLeftNeck;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortUnknown) && isTop)
                    {
                        style = TPortArrowStyle.ePortArrowLeftNeck;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortUnknown) && !isTop)
                    {
                        style = TPortArrowStyle.ePortArrowLeftNeck;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedBoth))
                    {
                        style = TPortArrowStyle.ePortArrowNoneNeck;
                    }
                }
                else
                {
                    // For horizontal ports the side rules are reversed compared with the vertical
                    // top test: an unconnected input on the right half points right, and on the
                    // left half points left.
                    var isLeft = IsOnLeftOfDocument(context, obj);

                    // In Harness.
                    if (obj.GetState_IsHarnessObject())
                    {
                        style = TPortArrowStyle.ePortArrowBoth;
                    }
                    else if ((type == TPortIO.ePortAndBetween))
                    {
                        style = TPortArrowStyle.ePortArrowBoth;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedBoth))
                    {
                        style = TPortArrowStyle.ePortArrowBoth;
                    }
                    else if ((context.Preferences.Get_UnconnectedLeft2Right() && (connType == TPortConnectedEnd.ePortUnknown)))
                    {
                        style = TPortArrowStyle.ePortArrowRight;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedLeft))
                    {
                        style = TPortArrowStyle.ePortArrowRight;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedRight))
                    {
                        style = TPortArrowStyle.ePortArrowRight;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortUnknown) && !isLeft)
                    {
                        style = TPortArrowStyle.ePortArrowRight;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortUnknown) && isLeft)
                    {
                        style = TPortArrowStyle.ePortArrowRight;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortConnectedLeft))
                    {
                        style = TPortArrowStyle.ePortArrowLeft;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedRight))
                    {
                        style = TPortArrowStyle.ePortArrowLeft;
                    }
                    else if ((type == TPortIO.ePortOutput) && (connType == TPortConnectedEnd.ePortUnknown) && !isLeft)
                    {
                        style = TPortArrowStyle.ePortArrowLeft;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortUnknown) && isLeft)
                    {
                        style = TPortArrowStyle.ePortArrowLeft;
                    }
                    else if ((type == TPortIO.ePortInput) && (connType == TPortConnectedEnd.ePortConnectedBoth))
                    {
                        style = TPortArrowStyle.ePortArrowNone;
                    }
                }
            }

            // The style chosen here is passed on for this draw only and is not written back to the
            // port.
            DrawPort(context, graphicalObject, obj, style);
        }

        /// <summary>
        /// Adds a guide rectangle around the NonAccessibleChildrenBounds, drawn after the base
        /// guide lines.
        /// </summary>
        public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGuideLines(graphicalObject, context);

            Rectangle r = graphicalObject.NonAccessibleChildrenBounds;
            PenInfo guidePen = GetGuideLinePenInfo(context, graphicalObject);

            DrawRectangle(context, guidePen, r);
        }

        /// <summary>
        /// Returns the four handles in a fixed order that HitTest indexes directly: the two ends
        /// first, then the two middles of the long sides. It applies the OrCAD-style width rule
        /// like AdjustWidth does, but not the auto-size growth, so the handles follow the stored
        /// size after that rule only.
        /// </summary>
        private Point[] PrepareGraphicalHandlesLocation(ISchPainterContext context, ISchPort port)
        {
            if (context.Preferences.Get_UseOrcadPortWidth())
            {
                port.AdjustWidth();
            }

            var portLocation = port.GetState_Location();
            var width = port.GetState_Width();
            var height = port.GetState_Height();

            // Vertical: ends at Y and Y plus width, side handles at X plus and minus half the
            // height. Horizontal: ends at X and X plus width, side handles at Y plus and minus
            // half the height.
            return port.IsVertical() ? new []
            {
                new Point(portLocation.X, portLocation.Y),
                new Point(portLocation.X, portLocation.Y + width),
                new Point(portLocation.X + height / 2, portLocation.Y + width / 2),
                new Point(portLocation.X - height / 2, portLocation.Y + width / 2)
            }
            : new []
            {
                new Point(portLocation.X, portLocation.Y),
                new Point(portLocation.X + width, portLocation.Y),
            new Point(portLocation.X + width / 2, portLocation.Y + height / 2),
            new Point(portLocation.X + width / 2, portLocation.Y - height / 2)
            };
        }

        /// <summary>
        /// Draws one handle at each of the four points, after the base handles and with the same
        /// brush and pen for all of them.
        /// </summary>
        public override void DrawGraphicalHandles(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            base.DrawGraphicalHandles(graphicalObject, context);

            if (!(graphicalObject.DrawObj is ISchPort obj))
                return;

            Point[] handles = PrepareGraphicalHandlesLocation(context, obj);
            BrushInfo brushInfo = GetGraphicalHandleBrush(context, graphicalObject);
            PenInfo penInfo = GetGraphicalHandlePen(context);

            foreach (var t in handles)
            {
                DrawGraphicalHandle(context, t, brushInfo, penInfo);
            }
        }

        /// <summary>
        /// The base result is returned unless the port is selected and the point lies on one of its
        /// handles; in that case the handle result replaces it.
        /// </summary>
        public override THitTestResult HitTest(ISchPainterContext context, DrawObjectInfo graphObject, ISCHHitTester hitTester, int x, int y)
        {
            var result = base.HitTest(context, graphObject, hitTester, x, y);

            if (!(graphObject.DrawObj is ISchPort obj))
                return result;

            // Handle placement can write a new width back to the port, so hit testing can also
            // change the port's size.
            var handles = PrepareGraphicalHandlesLocation(context, obj);

            if (obj.GetState_Selection())
            {
                // The first handle that matches wins, so when a small port's handles overlap, the
                // earlier check takes priority.
                if (obj.IsVertical())
                {
                    if (context.Settings.IsPointOnHandle(handles[0], x, y))
                        return THitTestResult.eHitTestResultPortTopHandle;
                    if (context.Settings.IsPointOnHandle(handles[1], x, y))
                        return THitTestResult.eHitTestResultPortBottomHandle;
                    if (context.Settings.IsPointOnHandle(handles[2], x, y))
                        return THitTestResult.eHitTestResultPortRightHandle;
                    if (context.Settings.IsPointOnHandle(handles[3], x, y))
                        return THitTestResult.eHitTestResultPortLeftHandle;
                }
                else
                {
                    // Horizontal ports test the far-end handle before the location handle, then
                    // the two side handles.
                    if (context.Settings.IsPointOnHandle(handles[1], x, y))
                        return THitTestResult.eHitTestResultPortLeftHandle;
                    if (context.Settings.IsPointOnHandle(handles[0], x, y))
                        return THitTestResult.eHitTestResultPortRightHandle;
                    if (context.Settings.IsPointOnHandle(handles[2], x, y))
                        return THitTestResult.eHitTestResultPortTopHandle;
                    if (context.Settings.IsPointOnHandle(handles[3], x, y))
                        return THitTestResult.eHitTestResultPortBottomHandle;
                }
            }

            return result;
        }

        #endregion
    }
}
