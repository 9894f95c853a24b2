/*
 * Draws a schematic parameter as one line of text and, for parameters owned by a wire, picks the
 * bounds corners nearest that wire. DoDraw skips hidden parameters and the "<no parameter>" text,
 * chooses the colour, draws the text at its justified location, then draws any superscript.
 * GetClosestCorners replaces the base calculation when the owner is a wire, aiming at the middle
 * of the wire's longest segment.
 */
using System;
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class SchParameterDrawGraphObject : ComplexTextDrawGraphObject
    {
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            var param = graphicalObject.DrawObj as ISchParameter;

            if (param == null)
            {
                return;
            }

            if (param.GetState_IsHidden())
            {
                return;
            }

            // A null display string is treated as empty, so the checks below need no null test.
            string str = param.GetState_DisplayString() ?? String.Empty;

            if (String.CompareOrdinal(str, "<no parameter>") == 0)
            {
                return;
            }

            Color color = DrawGraphObjectBase.GetDrawingColorForObject(graphicalObject, context, ColorManager.FromDelphiColor(param.GetState_DisplayColor()));

            var location = GetJustifiedLocation(context, param);
            var isEmpty = false;

            // Mouse-over on a parameter with a URL lightens the colour. Otherwise, text starting
            // with '=' is shown in the empty-value colour.
            if (param.GetState_IsMouseOver() && !(String.IsNullOrEmpty(param.GetState_Url())))
            {
                color = ColorManager.ApplyLight(color, 80);
            }
            else if ((str.Length > 0) && (str[0] == '='))
            {
                color = ColorManager.FromDelphiColor(context.Preferences.Get_EmptyValueTextColor());
                isEmpty = true;
            }

            // Empty-value text is drawn on screen but left out of metafile output.
            if (!isEmpty || !context.Settings.IsMetaFile)
            {
                FontInfo font = GetFontInfo(context, param.GetState_DisplayFontId());

                DrawSingleLineText(context, location.X, location.Y, str, font, GetBrushInfo(context, color, true), TextAlignment.Bottom, 
                                    param.GetState_DrawOrientation(), true);
            }

            // The superscript is drawn even when the main text was skipped for a metafile.
            if (!String.IsNullOrEmpty(param.GetState_SuperscriptString()))
            {
                DrawSuperscript(context, param);
            }
        }

        protected override bool GetClosestCorners(DrawObjectInfo graphicalObject, ISchPainterContext context, out Point location1, out Point location2)
        {
            var wire = graphicalObject.DrawObj.GetSchDataContainer().GetOwnerContainer()?.GetOwner() as IWire;
            if (wire != null)
            {
                var vertices = wire.GetState_VerticesCount();
                var len = 0.0;
                var id = 0;
                // Finds the longest wire segment; when two segments are equally long, the first
                // one found is kept.
                for (var i = 1; i < vertices; i++)
                {
                    var dist = GeometryMaker.GeometryUtils.CalculateDistance(wire.GetState_Vertex(i).ToPoint(), wire.GetState_Vertex(i + 1).ToPoint());
                    if (dist > len)
                    {
                        len = dist;
                        id = i;
                    }
                }
                var center = GeometryMaker.GeometryUtils.CalculateCenter(wire.GetState_Vertex(id).ToPoint(), wire.GetState_Vertex(id + 1).ToPoint());
                // A 1x1 rectangle at the segment centre lets the rectangle-based helper pick the
                // corners of the bounds nearest that point.
                Extensions.Utils.GetClosestCorners(graphicalObject.NonAccessibleChildrenBounds, new Rectangle(center.X, center.Y, 1, 1), out location1, out location2);
                return true;
            }
            return base.GetClosestCorners(graphicalObject, context, out location1, out location2);
        }
    }
}
