using System.Drawing;
using Melnotro.Dxp.Classes;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using NLog;
using Rt_Schematic;
using SCHInterfaces;
using SharpDX.Direct2D1;
using rt_basic;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	public class BezierDrawGraphObject : BasicPolyLineDrawGrpahObject
	{
		/// <summary>
		/// Bezier subdivision is split into 32 segments this is due to older Melnotro code in TLib
		/// TLib.DrawBezier. Generally this constants can be crafted on the fly depending on
		/// precision required
		/// </summary>
		const int BezDepth = 5; // subdivide by a power of 2
		/// <summary>
		/// With BezDepth of 5, each segment gives 32 end points plus the start point, so the array
		/// exactly fills to index 32.
		/// </summary>
		const int NumBezPts = 33; // 2^BezDepth segments plus the starting point

		private void SubDivideBez( Point[] points, ref int index, Point p0, Point p1, Point p2, Point p3, int depth)
		{
			// At depth zero, only the end point is stored; each start point comes from the
			// previous leaf or the caller.
			if (depth == 0)
			{
				// end of recursion
				points[index] = p3;
				++index;
				return;
			}

			// divide into sections
			Point numCP1 = new Point((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2);
			Point numCP2 = new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
			Point numCP3 = new Point((p2.X + p3.X) / 2, (p2.Y + p3.Y) / 2);
			Point numCP4 = new Point((numCP1.X + numCP2.X) / 2, (numCP1.Y + numCP2.Y) / 2);
			Point numCP5 = new Point((numCP2.X + numCP3.X) / 2, (numCP2.Y + numCP3.Y) / 2);

			Point numCP6 = new Point((numCP4.X + numCP5.X) / 2, (numCP4.Y + numCP5.Y) / 2);

			--depth;
			// The first half must recurse before the second so the points are written in path
			// order.
			SubDivideBez(points, ref index, p0, numCP1, numCP4, numCP6, depth);
			SubDivideBez(points, ref index, numCP6, numCP5, numCP3, p3, depth);
		}

		private void DrawBezeirPart(ISchPainterContext context, PenInfo pen, Point c1, Point h1, Point h2, Point c2)
		{
			Point[] bezPts = new Point[NumBezPts];

            // The start point is placed in advance because SubDivideBez only writes end points.
            bezPts[0] = c1;
			int index = 1;

			SubDivideBez(bezPts, ref index, c1, h1, h2, c2, BezDepth);

			DrawLines(context, pen, bezPts);
        }

		private void DrawBezier( IBezier bezier, ISchPainterContext context )
		{
			// create pen here
			PenInfo pen = GetPenInfo(context,
									bezier.GetState_Color(),
									SchematicConstants.LineWidth[bezier.GetState_LineWidth()],
									DashStyleInfo.DashStyleSolid);

			int count = bezier.GetState_VerticesCount();
			// Vertices are numbered from 1, and consecutive segments share an end point. For
			// example, 7 vertices give segments 1 to 4 and 4 to 7, and leftover vertices are
			// ignored.
			for (int i = 1; i + 3 <= count; i += 3)
			{
				Point c1 = bezier.GetState_Vertex(i).ToPoint();
				Point h1 = bezier.GetState_Vertex(i + 1).ToPoint();
				Point h2 = bezier.GetState_Vertex(i + 2).ToPoint();
				Point c2 = bezier.GetState_Vertex(i + 3).ToPoint();

				DrawBezeirPart(context, pen, c1, h1, h2, c2);
			}
		}

		public override void DoDraw( DrawObjectInfo graphicalObject, ISchPainterContext context )
		{
			if ( !( graphicalObject.DrawObj is IBezier bezier ) )
				return;

			// Fewer than four vertices cannot form a cubic, so the object is drawn as a polyline
			// instead.
			if (bezier.GetState_VerticesCount() >= 4)
			{
				// means a single part with four vertices in original coordinates
				// so it is a bezeir
				DrawBezier( bezier, context );
				return;
			}

			// 2 points is a line segment
			base.DoDraw( graphicalObject, context );
		}
	}
}
