using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	public class BlanketDrawGraphObject : CollapsiblePolygonDrawGraphObject
	{
		protected override void DrawNormalBorder( ISchPainterContext context, PenInfo pen, Point[] points )
		{
			// Solid borders go through the base path; only dashed or dotted borders are drawn edge
			// by edge here.
			if ( pen.DashStyle == DashStyleInfo.DashStyleSolid )
			{
				//don't need to do this if the pen style is solid, as it's done in Listed Fill
				base.DrawNormalBorder( context, pen, points );
				return;
			}

			if ( points.Length != 0 )
			{
				// Each edge is drawn separately, then the closing edge back to the first point is
				// added.
				for ( int i = 0; i < points.Length - 1; i++ )
				{
					DrawLine( context, pen, points[ i ].X, points[ i ].Y, points[ i + 1 ].X, points[ i + 1 ].Y );
				}

				DrawLine( context, pen, points[ 0 ].X, points[ 0 ].Y, points[ points.Length - 1 ].X,
					points[ points.Length - 1 ].Y );
			}
		}

		public override void DoDraw( DrawObjectInfo graphicalObject, ISchPainterContext context )
		{
			if ( !( graphicalObject.DrawObj is ISchBlanket blanket ) )
				return;

			// Blankets are left out of metafile output unless the preference allows them.
			if ( context.Settings.IsMetaFile && !context.Preferences.Get_Metafile_Blankets() )
			{
				return;
			}

			TLineStyle lineStyle = blanket.GetState_LineStyle();
			// Blankets support only solid and dashed styles; any later style is forced to dotted.
			if ( lineStyle > TLineStyle.Line_Dashed )
				lineStyle = TLineStyle.Line_Datted;

			DrawNormal( context, graphicalObject, blanket, lineStyle, ColorManager.BlanketCollapse );
		}
	}
}
