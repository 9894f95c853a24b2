using System;
using System.Drawing;
using Melnotro.Dxp.Classes;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using SCHInterfaces;
using rt_basic;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
    public class BusDrawGraphObject : WireDrawGraphObject
    {
        private void UnderlineBus( DrawObjectInfo info, ISchBus bus, ISchPainterContext context )
        {
            uint argb = context.DrawProperties.OwnerDocument.Get_UnderlineColorForDrawing( bus );
            // Zero means there is no underline color. An underline also needs a transparent back
            // group to draw into.
            if ( argb != 0U && context.TransparentBackGroup != null )
            {
                string id = info.GetTransparentBackId( context );
                // The group is looked up by object id, and the underline is drawn only when the
                // group is empty, so it is not drawn twice.
                if ( context.Graphics.CreateOrFindEmptyGroup( context.TransparentBackGroup,
                    id, out IGeometryGroupContext group ) )
                {
                    // The underline is either the bus width plus a fixed margin or a fixed
                    // minimum, whichever is larger.
                    int over = Math.Max( 0x7A120, SchematicConstants.BusLineWidth[ bus.GetState_LineWidth() ] + 0x38F75 );
                    DrawUnderlined( context.CloneWithNewGroup( group ), info, bus, ColorManager.FromDelphiColor( argb ), over );
                }
            }
        }

        public override void DoDraw( DrawObjectInfo graphicalObject, ISchPainterContext context )
        {
            if ( !( graphicalObject.DrawObj is ISchBus bus ) )
                return;

            // Drawing and underlining both depend on the owner document, so nothing is drawn
            // without it.
            if ( context.DrawProperties.OwnerDocument == null )
                return;

            int vCount = bus.GetState_VerticesCount();
            // In auto-wire mode, the last segment is drawn dotted and the rest use the bus line
            // style.
            if ( bus.GetState_AutoWire() )
            {
                Color color = ColorManager.FromDelphiColor( bus.GetState_Color() );
                int width = SchematicConstants.BusLineWidth[ bus.GetState_LineWidth() ];

                // A single vertex has no segment to draw and also skips the underline.
                if ( vCount == 1 )
                {
                     return;
                }

                if ( vCount == 2 )
                {
                    PenInfo pen21 = GetPenInfo( context, color, width, DashStyleInfo.DashStyleDotted );
                    // Vertices are numbered from 1; this takes vertices 1 and 2.
                    var points3 = GetVertexRange( bus, 1, 2 );
                    DrawLine( context, pen21, points3[ 0 ].X, points3[ 0 ].Y, points3[ 1 ].X, points3[ 1 ].Y );
                }
                else
                {
                    // This takes vertex count minus 2 vertices from vertex 1, ending at the
                    // second-to-last vertex, which the dotted tail below starts from.
                    Point[] points = GetVertexRange( bus, 1, vCount - 2 );
                    GetWirePens( context, color, width, SchematicConstants.LineStyle[ bus.GetState_LineStyle() ],
                        out PenInfo normalWirePen, out PenInfo selectionWirePen, out PenInfo guidelineWirePen );
                    DrawPolyLine( context, points, normalWirePen, selectionWirePen, guidelineWirePen );

                    // The last two vertices form the dotted tail, sharing one vertex with the
                    // solid part.
                    Point[] points2 = GetVertexRange( bus, vCount - 2, 2 );
                    GetPenInfo( context, color, width, DashStyleInfo.DashStyleDotted );
                    GetWirePens( context, color, width, DashStyleInfo.DashStyleDotted,
                        out PenInfo normalWirePen3, out PenInfo selectionWirePen3, out PenInfo guidelineWirePen3 );
                    DrawPolyLine( context, points2, normalWirePen3, selectionWirePen3, guidelineWirePen3 );
                }
            }
            else
            {
                // While an end point is being edited on a bus with more than two vertices, the
                // look-ahead drawing is used.
                if ( vCount != 2 && bus.GetState_EditingEndPoint() )
                {
                    DrawWireWithLookAhead( graphicalObject, bus, context );
                }
                else
                {
                    DrawNormal( graphicalObject, bus, context );
                }
            }
            // The underline is drawn after the bus in every path except the early returns.
            UnderlineBus( graphicalObject, bus, context );
        }
    }
}
