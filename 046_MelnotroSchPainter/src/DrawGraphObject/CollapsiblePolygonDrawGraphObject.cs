using System;
using System.Drawing;
using Melnotro.Dxp.Classes;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	public class CollapsiblePolygonDrawGraphObject : StraightPolygonDrawGraphObject
	{
		protected override void DrawNormal( ISchPainterContext context, DrawObjectInfo objectInfo,
			IStraightPolygon poly, TLineStyle lineStyle, Color buttonColor )
		{
			if ( context.DrawProperties.OwnerDocument == null )
				return;

			// The polygon body is drawn first; the collapse button is drawn over it only for
			// collapsible polygons.
			base.DrawNormal( context, objectInfo, poly, lineStyle, buttonColor );

			if ( !( poly is ICollapsiblePolygon collapsiblePoly ) )
				return;

			Point[] buttonVerticesArray = SetupCollapseButtonVerticesArray( collapsiblePoly );
			Color correctedAreaColor = DrawGraphObjectBase.GetDrawingColorForObject( objectInfo, context, buttonColor );

			// The button color is a mix of the polygon color and the corrected area color at a
			// ratio of 0.2.
			correctedAreaColor = ColorManager.ColorSplit( ColorManager.FromDelphiColor( poly.GetState_Color() ), correctedAreaColor, 0.2 );
			PenInfo pen = GetPenInfo( context, correctedAreaColor, 0, DashStyleInfo.DashStyleSolid );

			DrawPolygon( context, pen, buttonVerticesArray );
		}

		protected override Point[] SetupVertexList( IStraightPolygon poly )
		{
			if ( IsCollapsed( poly ) )
			{
				// A collapsed polygon is drawn as its own bounding box, normalized whatever order
				// the corners come in.
				Point[] vertexList = new Point[ 4 ];
				var rect = poly.GetState_OwnBoundingRectangle();

				int left = Math.Min( rect.x1, rect.x2 );
				int right = Math.Max( rect.x1, rect.x2 );
				int top = Math.Min( rect.y1, rect.y2 );
				int bottom = Math.Max( rect.y1, rect.y2 );

				vertexList[ 0 ] = new Point( left, top );
				vertexList[ 1 ] = new Point( left, bottom );
				vertexList[ 2 ] = new Point( right, bottom );
				vertexList[ 3 ] = new Point( right, top );

				return vertexList;
			}

			return base.SetupVertexList( poly );
		}

		protected override bool IsCollapsed( IStraightPolygon poly )
		{
			if ( poly is ICollapsiblePolygon collapsiblePoly )
			{
				return collapsiblePoly.GetState_Collapsed();
			}
			return false;
		}

		private Point[] SetupCollapseButtonVerticesArray( ICollapsiblePolygon poly )
		{
			Point[] vertices = new Point[ 3 ];
			Rectangle rect = poly.GetState_CollapseButtonRectangle().ToRectangle();

			// An expanded polygon's triangle points to the bottom edge; a collapsed one points to
			// the top. The tip is inset 100000 units from that edge.
			if ( !poly.GetState_Collapsed() )
			{
				vertices[ 0 ] = new Point( rect.Left, rect.Top );
				vertices[ 1 ] = new Point( rect.Right, rect.Top );
				vertices[ 2 ] = new Point( ( rect.Left + rect.Right ) / 2, rect.Bottom - 100000 );
			}
			else
			{
				vertices[ 0 ] = new Point( rect.Left, rect.Bottom );
				vertices[ 1 ] = new Point( rect.Right, rect.Bottom );
				vertices[ 2 ] = new Point( ( rect.Left + rect.Right ) / 2, rect.Top + 100000 );
			}

			return vertices;
		}

		public override void DrawGraphicalHandles( DrawObjectInfo graphicalObject, ISchPainterContext context )
		{
			if ( !( graphicalObject.DrawObj is ICollapsiblePolygon polygon ) )
				return;

			// A collapsed polygon shows no vertex handles, since its real vertices are not drawn.
			if ( polygon.GetState_Collapsed() )
				return;

			base.DrawGraphicalHandles( graphicalObject, context );
		}

		public override void DrawGuideLines( DrawObjectInfo graphicalObject, ISchPainterContext context )
		{
			if ( !( graphicalObject.DrawObj is ICollapsiblePolygon polygon ) )
				return;

			// Guides are drawn only when the polygon is collapsed, framing its bounding box.
			if ( !polygon.GetState_Collapsed() )
				return;

			Rectangle rect = polygon.GetState_OwnBoundingRectangle().ToRectangle();
			PenInfo penInfo = GetGuideLinePenInfo( context, graphicalObject );

			DrawRectangle( context, penInfo, rect.Left, rect.Top, rect.Right, rect.Bottom );
		}

		public override THitTestResult HitTest( ISchPainterContext context, DrawObjectInfo graphObject,
			ISCHHitTester hitTester, int x, int y )
		{
			if ( !( graphObject.DrawObj is ICollapsiblePolygon polygon ) )
				return THitTestResult.HitTest_None;

			// Hits on a collapsed polygon are reported as none here, since they are tested earlier
			// elsewhere.
			if ( polygon.GetState_Collapsed() )
				// test is made prior for it
				return THitTestResult.HitTest_None;

			return base.HitTest( context, graphObject, hitTester, x, y );
		}
	}
}
