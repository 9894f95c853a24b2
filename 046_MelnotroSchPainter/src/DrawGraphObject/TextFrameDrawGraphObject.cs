using System;
using System.Drawing;
using System.Linq;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Interfaces;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using Rt_Graphics;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.GeometryMaker;
using TSize = Rt_Schematic.TSize;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class TextFrameDrawGraphObject : RectangleDrawGraphObject
    {
        /// <summary>
        /// Builds the rectangle between two opposite corners in any order, then shrinks it by the
        /// margin on every side. The left and top edges never pass the centre, and the width and
        /// height never go below zero. Example: corners (0,0) and (10,10) with margin 8 give left
        /// min(8,5)=5 and width max(0,10-16)=0.
        /// </summary>
        protected Rectangle GetTextRect(Point pt1, Point pt2, int margin)
        {
            var r = new Rectangle(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y),
                    Utils.MathAbs(pt2.X - pt1.X), Utils.MathAbs(pt2.Y - pt1.Y));
            int lft = Math.Min(r.Left + margin, (r.Left + r.Right) / 2);
            int top = Math.Min(r.Top + margin, (r.Top + r.Bottom) / 2);
            int wid = Math.Max(0, r.Width - 2 * margin);
            int hig = Math.Max(0, r.Height - 2 * margin);

            var res = new Rectangle(lft, top, wid, hig);

            return res;
        }
        /// <summary>
        /// When the border is hidden, a solid frame is filled by drawing the base rectangle with
        /// the area colour swapped in as the line colour. The finally block puts the object's own
        /// colour back even if drawing throws.
        /// </summary>
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var o = graphicalObject.DrawObj as ITextFrame;
            if (o == null)
                return;

            if (!o.GetState_ShowBorder())
            {
                if (o.GetState_IsSolid())
                {
                    uint c = o.GetState_Color();
                    o.SetState_Color(o.GetState_AreaColor());
                    try
                    {
                        base.DoDraw(graphicalObject, context);
                    }
                    finally
                    {
                        o.SetState_Color(c);
                    }
                }
                // In inverted mode a borderless frame still gets a thin dotted outline, so its
                // extent stays visible.
                if (context.Settings.Inverted)
                {
                    var ol = o.GetState_Location();
                    var or = o.GetState_Corner();
                    var pen = GetPenInfo(context, Color.Black, SchematicConstants.LineWidth[TSize.eSmall],
                        DashStyleInfo.Solid);
                    pen.DashStyle = DashStyleInfo.Dot;
                    DrawRectangle(context, pen, ol.X, ol.Y, or.X, or.Y);
                }
            }
            else
            {
                base.DoDraw(graphicalObject, context);
            }
            
            FontInfo fi = GetFontInfo(context, o.GetState_FontId());
            int penWidth = SchematicConstants.LineWidth[o.GetState_LineWidth()];
            int margin = o.GetState_TextMargin();
            // The inset adds the border pen width to the text margin, so text never overlaps the
            // border line.
            Rectangle rec = GetTextRect(o.GetState_Location().ToPoint(), o.GetState_Corner().ToPoint(), penWidth + margin);
            Color areaColor = ColorManager.FromDelphiColor(o.GetState_AreaColor());
            Color color = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(o.GetState_TextColor()), areaColor);
            DrawTextFrame(context, o.GetState_Text(), fi, rec, color, areaColor, o.GetState_Alignment(),
                o.GetState_WordWrap(), o.GetState_ClipToRect());
        }
    }
}
