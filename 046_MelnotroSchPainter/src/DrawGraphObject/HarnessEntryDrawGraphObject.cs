/*
 * Paints a harness entry as a small filled dot at its location, with its display string drawn
 * beside it with an overline. DoDraw measures the text and picks its orientation from the side: R0
 * for left and right, R90 for top and bottom. It then passes the text anchor by reference to one
 * of four bullet helpers; each draws the same dot but computes a different anchor offset. The
 * final text call uses the anchor those helpers leave behind.
 */
namespace Melnotro.Sch.Painter.DrawGraphObject
{
    using System;
    using System.Drawing;
    using Melnotro.GeometryMaker;
    using Melnotro.Sch.Painter.Extensions;
    using Rt_Schematic;
    using SCHInterfaces;

    public class HarnessEntryDrawGraphObject : BasicEntryDrawGraphObject
    {
        #region Private methods

        /// <summary>
        /// Each bullet helper fills and outlines a circle of radius 100000 at the entry and
        /// overwrites the text anchor. On the right side the text ends 500000 left of the dot,
        /// because DoDraw right-aligns it. Its Y is offset by half the text height, at least
        /// 500000: height 1400000 gives texty = Y - 700000, and height 600000 gives Y - 500000.
        /// </summary>
        private void DrawBulletPointRight(ISchPainterContext context, Size size, Color color, Point location,
            ref int textx, ref int texty)
        {
            texty = location.Y - Math.Max(1000000, size.Height) / 2;
            textx = location.X - 500000;

            FillCircle(context, GetBrushInfo(context, color, false), location.X, location.Y,
                100000);
            DrawCircle(context, GetPenInfo(context, color, 0, DashStyleInfo.Solid),
                location.X, location.Y, 100000);
        }

        /// <summary>
        /// Left side: the Y offset is the same, but the text starts 500000 to the right of the dot.
        /// </summary>
        private void DrawBulletPointLeft(ISchPainterContext context, Size size, Color color, Point location,
            ref int textx, ref int texty)
        {
            texty = location.Y - Math.Max(1000000, size.Height) / 2;
            textx = location.X + 500000;

            FillCircle(context, GetBrushInfo(context, color, false), location.X, location.Y,
                100000);
            DrawCircle(context, GetPenInfo(context, color, 0, DashStyleInfo.Solid),
                location.X, location.Y, 100000);
        }

        /// <summary>
        /// Top side: texty is fixed at location.Y - 500000, and the X offset is half the text
        /// height with a floor of 500000, since the text is drawn at R90 here.
        /// </summary>
        private void DrawBulletPointTop(ISchPainterContext context, Size size, Color color, Point location,
            ref int textx, ref int texty)
        {
            texty = location.Y - 500000;
            textx = location.X + Math.Max(1000000, size.Height) / 2;

            FillCircle(context, GetBrushInfo(context, color, false), location.X, location.Y,
                100000);
            DrawCircle(context, GetPenInfo(context, color, 0, DashStyleInfo.Solid),
                location.X, location.Y, 100000);
        }

        /// <summary>
        /// Bottom side: same as the top side except that texty is location.Y + 500000.
        /// </summary>
        private void DrawBulletPointBottom(ISchPainterContext context, Size size, Color color, Point location,
            ref int textx, ref int texty)
        {
            texty = location.Y + 500000;
            textx = location.X + Math.Max(1000000, size.Height) / 2;

            FillCircle(context, GetBrushInfo(context, color, false), location.X, location.Y,
                100000);
            DrawCircle(context, GetPenInfo(context, color, 0, DashStyleInfo.Solid),
                location.X, location.Y, 100000);
        }

        #endregion Private methods

        #region Public methods

        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var harnessEntry = graphicalObject.DrawObj as ISchHarnessEntry;
            if (harnessEntry == null)
                return;

            TLeftRightSide leftRightSide = harnessEntry.GetState_Side();
            int id = harnessEntry.GetState_TextFontID();
            context.FontManager.IsFontVertical(id); // Note: NOOP.

            TRotationBy90 orientation;

            // Left and right entries get horizontal text; top and bottom entries get text rotated
            // to R90.
            if (leftRightSide == TLeftRightSide.Left || leftRightSide == TLeftRightSide.Right)
            {
                orientation = TRotationBy90.R0;
            }
            else
            {
                orientation = TRotationBy90.R90;
            }

            FontInfo fontInfo = GetFontInfo(context, id);

            Point location = harnessEntry.GetState_Location().ToPoint();
            // x and y start at the entry location and are replaced by the helper chosen below. For
            // a side outside the four cases they stay there and no dot is drawn.
            int x = location.X;
            int y = location.Y;

            TextAlignment alignment = TextAlignment.NoUpdateCp;

            string text = harnessEntry.GetState_DisplayString();
            Size size = MeasureString(context, text, fontInfo);

            Color color = harnessEntry.GetState_TextColor().FromDelphiColor();
            // GetDrawingColorForObject derives the final colour from the text colour and the area
            // colour, and the dot and the text share it.
            Color drawColor = GetDrawingColorForObject(graphicalObject, context, color,
                harnessEntry.GetState_AreaColor().FromDelphiColor());

            switch (leftRightSide)
            {
                case TLeftRightSide.Right:
                    alignment = TextAlignment.Right;
                    DrawBulletPointRight(context, size, drawColor, location, ref x, ref y);
                    break;
                case TLeftRightSide.Left:
                    alignment = TextAlignment.NoUpdateCp;
                    DrawBulletPointLeft(context, size, drawColor, location, ref x, ref y);
                    break;
                case TLeftRightSide.Top:
                    alignment = TextAlignment.Right;
                    DrawBulletPointTop(context, size, drawColor, location, ref x, ref y);
                    break;
                case TLeftRightSide.Bottom:
                    alignment = TextAlignment.NoUpdateCp;
                    DrawBulletPointBottom(context, size, drawColor, location, ref x, ref y);
                    break;
            }

            // Bottom is always added to the alignment chosen for the side before the text is
            // drawn.
            DrawTextWithOverline(context, x, y, text, fontInfo, drawColor, alignment.Or(TextAlignment.Bottom), orientation);
        }

        public override void DrawHotSpots(IGraphicalObject graphicalObject, ISchPainterContext context)
        {
        }

        #endregion Public methods
    }
}
