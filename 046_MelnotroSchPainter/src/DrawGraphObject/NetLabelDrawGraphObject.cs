/*
 * Draws a schematic net label as overlined text anchored at a corner of its own bounding
 * rectangle, and can add a bracketed superscript next to it. DoDraw is the entry point. It skips
 * optimized rendering and gets the anchor from GetNetLabelJustifiedLocation. It then draws the
 * display string, and calls DrawNetLabelSuperscript only when the superscript string is non-empty.
 * Both text draws use bottom alignment and an orientation taken from the label. They rely on the
 * font, measuring and drawing helpers inherited from LabelDrawGraphObject.
 */
using System.Drawing;
using Melnotro.Sch.Painter.Extensions;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    /// <summary>
    /// Represents NetLabel object graph drawer.
    /// </summary>
    public class NetLabelDrawGraphObject : LabelDrawGraphObject
    {                
        /// <summary>
        /// Calculates organized location for net label.
        /// </summary>
        /// <param name="context">Context to calculate metrics with.</param>
        /// <param name="label">Net label to calculate metrics according to.</param>
        /// <returns>Position for net label according to its orientation.</returns>
        protected Point GetNetLabelJustifiedLocation(ISchPainterContext context, SCHInterfaces.ILabel label)
        {
            // The label's stored location is the starting value, and it is returned unchanged when
            // the orientation matches none of the four cases below.
            rt_basic.TLocation location = label.GetState_Location();
            Rectangle boundsRect = label.GetState_OwnBoundingRectangle().ToRectangle();
            // Each rotation picks a different corner of the bounding rectangle: eRotate0 gives
            // (Left, Top), eRotate90 (Right, Top), eRotate180 (Right, Bottom) and eRotate270
            // (Left, Bottom).
            switch (label.GetState_Orientation())
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    location.X = boundsRect.Left;
                    location.Y = boundsRect.Top;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate90:
                    location.X = boundsRect.Right;
                    location.Y = boundsRect.Top;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate180:
                    location.X = boundsRect.Right;
                    location.Y = boundsRect.Bottom;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate270:
                    location.X = boundsRect.Left;
                    location.Y = boundsRect.Bottom;
                    break;
            }
            return new Point(location.X, location.Y);
        }                        

        /// <summary>
        /// Draw superscript mark for net label.
        /// </summary>
        /// <param name="context">Context used for drawing.</param>
        /// <param name="label">Net label to get metrics from.</param>
        protected void DrawNetLabelSuperscript(ISchPainterContext context, SCHInterfaces.ILabel label)
        {                                   
            // Nothing is drawn when the label reports it cannot show a superscript, or when there
            // is no owner document.
            if (!label.CanDisplaySuperScript())
                return;
            if (context.DrawProperties.OwnerDocument == null)
                return;
            Melnotro.GeometryMaker.FontInfo fontInfo = GetFontInfo(context, label.GetState_SuperscriptFontId());
            string str = label.GetState_SuperscriptString();
            // The measured size of the superscript string sets the offsets below, which move the
            // point outward from a bounds corner. For example, eRotate0 with Right 1000, Top 500
            // and a 80 by 40 measure gives (920, 460).
            Size sizeForDrawString = MeasureString(context, str, fontInfo);
            Basic.TCoordRect boundsRect = label.GetState_OwnBoundingRectangle();
            rt_basic.TLocation location;
            Rt_Schematic.TRotationBy90 orientation = label.GetState_Orientation();
            switch (orientation)
            {
                case Rt_Schematic.TRotationBy90.eRotate0:
                    location.X = boundsRect.Right - sizeForDrawString.Width;
                    location.Y = boundsRect.Top - sizeForDrawString.Height;
                    break;                
                case Rt_Schematic.TRotationBy90.eRotate90:
                    location.X = boundsRect.Left + sizeForDrawString.Width;
                    location.Y = boundsRect.Top - sizeForDrawString.Height;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate180:
                    location.X = boundsRect.Left + sizeForDrawString.Width;
                    location.Y = boundsRect.Bottom + sizeForDrawString.Height;
                    break;
                case Rt_Schematic.TRotationBy90.eRotate270:
                    location.X = boundsRect.Right - sizeForDrawString.Width;
                    location.Y = boundsRect.Bottom + sizeForDrawString.Height;
                    break;
                // Any other orientation falls back to the label's stored location.
                default:
                    location = label.GetState_Location();
                    break;
            }
            string text = label.GetState_SuperScriptDisplayString();
            // The drawn superscript is the display string wrapped in parentheses, so "A" becomes
            // "(A)".
            text = '(' + text + ')';
            // The label color is passed through ModifyColor with 70 and the document area color,
            // so the superscript color differs from the main text color.
            Color netLabelColor = ColorManager.ModifyColor(70, ColorManager.FromDelphiColor(label.GetState_Color()), context.DrawProperties.DocumentAreaColor);
            DrawTextWithOverline(context, location.X, location.Y, text, fontInfo, netLabelColor,
                TextAlignment.Bottom, orientation);
        }             

        /// <inheritdoc />
        public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
        {
            // Optimized rendering draws no net labels at all.
            if (context.Settings.Optimized)
                return;            
            // Objects that are not net labels are ignored without drawing.
            SCHInterfaces.ISchNetLabel label = graphicalObject.DrawObj as SCHInterfaces.ISchNetLabel;
            if (label == null)
                return;
            Point location = GetNetLabelJustifiedLocation(context, label);
            string text = label.GetState_DisplayString();
            Melnotro.GeometryMaker.FontInfo fontInfo = GetFontInfo(context, label.GetState_FontId());
            Color netLabelColor = ColorManager.FromDelphiColor(label.GetState_Color());
            // The main text is drawn with the draw orientation, while the anchor above came from
            // GetState_Orientation.
            Rt_Schematic.TRotationBy90 orientation = label.GetState_DrawOrientation();
            DrawTextWithOverline(context, location.X, location.Y, text, fontInfo, netLabelColor,
                TextAlignment.Bottom, orientation);            
            // The superscript pass runs only for a non-empty superscript string, and
            // DrawNetLabelSuperscript applies its own further checks.
            if (!string.IsNullOrEmpty(label.GetState_SuperscriptString()))
                DrawNetLabelSuperscript(context, label);
        }
    }
}
