/*
 * Paints the IEEE logic symbol held by a schematic symbol object. DoDraw reads the symbol kind,
 * location, orientation, mirror flag and scale factor, then pushes a uniform scale about the
 * location. It then calls DrawSymbolGraphics, which builds one pen and one brush and pushes a
 * mirror transform and a 90-degree rotation about the same point. Inside those transforms it
 * switches on the kind to a helper that draws fixed offsets from the location through the base
 * class's line, polygon and arc calls. Every helper's geometry is therefore laid out unscaled,
 * unmirrored and unrotated, and the pushed transforms place it. DrawGuideLines adds a rectangle
 * around the object's child bounds after the base guides.
 */
using System.Drawing;
using Melnotro.GeometryMaker;
using Melnotro.Sch.Painter.Extensions;
using SCHInterfaces;
using Rt_Schematic;

namespace Melnotro.Sch.Painter.DrawGraphObject
{
	/// <summary>
	/// Each DrawSymbol helper takes the same context, pen, brush and location so the dispatcher can
	/// call any of them alike. Offsets are written as multiples of 10*1000 units, so 6*10*1000 is
	/// 60000. Only the signal-flow and input/output helpers use the brush. All others stroke
	/// outlines with the pen only.
	/// </summary>
	public class SymbolDrawGraphObject : DrawGraphObjectBase
	{
		/// <summary>
		/// Draws two filled triangles back to back with a 10000 gap. The first has its tip at loc
		/// and its base at x+60000, spanning y-20000 to y+20000, so it points toward -x. The second
		/// has its base at x+70000 and its tip at x+130000 on y, so it points toward +x.
		/// </summary>
		private void DrawSymbolBidirectionalSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush,
			Point loc)
		{
			var p = new Point(6*10*1000, 2*10*1000);
			var po = new[]
			{
				new Point(loc.X + p.X, loc.Y + p.Y),
				new Point(loc.X, loc.Y),
				new Point(loc.X + p.X, loc.Y - p.Y)
			};
			// Fill comes before the outline so the pen stroke is painted over the fill's edge
			// rather than covered by it. The same fill-then-draw order is used in every filled
			// helper.
			FillPolygon(context, brush, po);
			DrawPolygon(context, pen, po);
			// Only p2.X is used. The second triangle takes its half-height from p.Y, so both
			// triangles share the same 20000 half-height.
			var p2 = new Point(7*10*1000, 2*10*1000);
			var po2 = new[]
			{
				new Point(loc.X + p2.X, loc.Y + p.Y),
				new Point(loc.X + p2.X, loc.Y - p.Y),
				new Point(loc.X + p2.X + 6*10*1000, loc.Y)
			};
			FillPolygon(context, brush, po2);
			DrawPolygon(context, pen, po2);
		}

		/// <summary>
		/// Draws one filled triangle with its tip at loc and its base 60000 toward -x, spanning
		/// y-20000 to y+20000. The symbol therefore sits entirely on the -x side of the location
		/// and points toward +x.
		/// </summary>
		private void DrawSymbolLeftRightSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var p = new Point(6*10*1000, 2*10*1000);
			var po = new[]
			{
				new Point(loc.X, loc.Y),
				new Point(loc.X-p.X, loc.Y+p.Y),
				new Point(loc.X-p.X, loc.Y-p.Y)
			};
			FillPolygon(context, brush, po);
			DrawPolygon(context, pen, po);
		}

		/// <summary>
		/// Draws a diamond outline centred on loc with a 20000 half-diagonal. The first vertex is
		/// repeated last so the stroke returns to its start. The brush is not used, so the interior
		/// stays unfilled.
		/// </summary>
		private void DrawSymbolOpenCircuitOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var p = new Point(2*10*1000, 2*10*1000);
			var po = new[]
			{
				new Point(loc.X + p.X, loc.Y),
				new Point(loc.X, loc.Y+p.Y),
				new Point(loc.X-p.X, loc.Y),
				new Point(loc.X, loc.Y-p.Y),
				new Point(loc.X+p.X, loc.Y), 
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws two filled triangles that are not centred on loc. Both span loc.Y to loc.Y+80000,
		/// which is 2*p1.Y. The first has its base at x+120000 and its tip at (x, y+40000),
		/// pointing toward -x. The second has its base at x+140000 and its tip at x+260000,
		/// pointing toward +x. p2.Y is 0 and only p2.X is read.
		/// </summary>
		private void DrawSymbolInputOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var p1 = new Point(12*10*1000, 4*10*1000);
			var p2 = new Point(14*10*1000, 0);
			var p3 = new Point(26*10*1000, 4 *10* 1000);
			var po = new[]
			{
				new Point(loc.X + p1.X, loc.Y) ,
				new Point(loc.X, loc.Y+p1.Y) ,
				new Point(loc.X + p1.X, loc.Y+2*p1.Y),
			};
			FillPolygon(context, brush, po);
			DrawPolygon(context, pen, po);
			var po2 = new[]
			{
				new Point(loc.X + p2.X, loc.Y) ,
				new Point(loc.X + p3.X, loc.Y+p1.Y) ,
				new Point(loc.X + p2.X, loc.Y+2*p1.Y),
			};
			FillPolygon(context, brush, po2);
			DrawPolygon(context, pen, po2);
		}

		/// <summary>
		/// Draws one polyline: a stem from loc to x+60000, then up to y+30000, across to a tip at
		/// (x+120000, y), down to y-30000 and back to the stem end. The result is a triangle
		/// outline pointing toward +x with a tail reaching back to loc.
		/// </summary>
		private void DrawSymbolShiftLeft(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var p = new Point(6*10*1000, 3*10*1000);
			var po = new[]
			{
				new Point(loc.X, loc.Y) ,
				new Point(loc.X + p.X, loc.Y) ,
				new Point(loc.X + p.X, loc.Y+p.Y),

				new Point(loc.X + 2 * p.X, loc.Y),
				new Point(loc.X + p.X, loc.Y - p.Y),
				new Point(loc.X + p.X, loc.Y),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Built from the same parts as DrawSymbolOrGate, with a second back curve and shifted
		/// lines. The back arcs are anchored at x-150000 and x-200000, both 280000 in size. The one
		/// at x-200000 is the same arc the OR gate uses, and the extra one gives the doubled back
		/// edge. The top and bottom edges run from x+50000 to x+350000 at y±200000.
		/// </summary>
		private void DrawSymbolXorGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			DrawArc(context, pen, loc.X - 15*10*1000, loc.Y, 28*10*1000, 28*10*1000, 315f, 45f);
			DrawArc(context, pen, loc.X - 20*10*1000, loc.Y, 28*10*1000, 28*10*1000, 315f, 45f);
			var po = new[]
			{
				new Point(loc.X + 5 * 10 * 1000, loc.Y + 20*10*1000) ,
				new Point(loc.X + 35 * 10 * 1000, loc.Y + 20*10*1000) ,
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 5 * 10 * 1000, loc.Y - 20 * 10 * 1000) ,
				new Point(loc.X + 35 * 10 * 1000, loc.Y - 20 * 10 * 1000) 
			};
			DrawLines(context, pen, po);
			// Two 60000-long input stubs at y+100000 and y-100000 start at loc. They are identical
			// to the OR gate's stubs.
			po = new[]
			{
				new Point(loc.X, loc.Y + 10*10*1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 10*10*1000) ,
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y - 10 * 10 * 1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y - 10 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
			// The two front arcs are anchored at the right-hand ends of the top and bottom edges
			// (x+350000, y∓200000). They use the same 400000 size and angle pairs as the OR gate.
			DrawArc(context, pen, loc.X + 35 * 10 * 1000, loc.Y - 20 * 10 * 1000, 40 * 10 * 1000, 40 * 10 * 1000, 30f, 90f);
			DrawArc(context, pen, loc.X + 35 * 10 * 1000, loc.Y + 20 * 10 * 1000, 40 * 10 * 1000, 40 * 10 * 1000, 270f, 330f);
		}

		/// <summary>
		/// Draws an OR-gate outline. One back arc is anchored at x-200000, top and bottom edges run
		/// from x to x+300000 at y±200000, and input stubs run from x to x+60000 at y±100000. Two
		/// front arcs are anchored at the edge ends, x+300000 and y∓200000. DrawSymbolXorGate
		/// reuses these values, shifted 50000 toward +x.
		/// </summary>
		private void DrawSymbolOrGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			DrawArc(context, pen, loc.X - 20*10*1000, loc.Y, 28 * 10 * 1000, 28 * 10 * 1000, 315f, 45f);
			var po = new[]
			{
				new Point(loc.X, loc.Y + 20 * 10 * 1000) ,
				new Point(loc.X + 30 * 10 * 1000, loc.Y + 20 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y - 20 * 10 * 1000) ,
				new Point(loc.X + 30 * 10 * 1000, loc.Y - 20 * 10 * 1000)
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y + 10 * 10 * 1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 10 * 10 * 1000),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y - 10 * 10 * 1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y - 10 * 10 * 1000),
			};
			DrawLines(context, pen, po);
			DrawArc(context, pen, loc.X + 30 * 10 * 1000, loc.Y - 20 * 10 * 1000, 40 * 10 * 1000, 40 * 10 * 1000, 30f, 90f);
			DrawArc(context, pen, loc.X + 30 * 10 * 1000, loc.Y + 20 * 10 * 1000, 40 * 10 * 1000, 40 * 10 * 1000, 270f, 330f);
		}
		/// <summary>
		/// Draws a closed triangle outline whose base is the vertical segment at x from y-200000 to
		/// y+200000. Its apex is at (x+400000, y). The start point is repeated last so the third
		/// side is stroked.
		/// </summary>
		private void DrawSymbolInvertor(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X, loc.Y + 20 * 10 * 1000) ,
				new Point(loc.X, loc.Y - 20 * 10 * 1000) ,
				new Point(loc.X + 40 * 10 * 1000, loc.Y) ,
				new Point(loc.X, loc.Y + 20 * 10 * 1000) 
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws an AND-gate outline as a three-sided box plus an arc. The polyline runs from
		/// (x+400000, y+200000) back to x, across to y-200000 and out to x+400000 again, so the +x
		/// side is left open. The arc anchored at (x+400000, y) closes that side.
		/// </summary>
		private void DrawSymbolAndGate(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			DrawArc(context, pen, loc.X + 40 * 10 * 1000, loc.Y, 20 * 10 * 1000, 20 * 10 * 1000, 270f, 90f);
			var po = new[]
			{
				new Point(loc.X + 40 * 10 * 1000, loc.Y + 20 * 10 * 1000) ,
				new Point(loc.X, loc.Y + 20 * 10 * 1000) ,
				new Point(loc.X, loc.Y - 20 * 10 * 1000) ,
				new Point(loc.X + 40 * 10 * 1000, loc.Y - 20 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws four separate segments: two horizontals and two parallel slanted strokes that
		/// cross them. The horizontals run from x-20000 to x+30000 on y and from x to x+50000 on
		/// y+20000. The slanted strokes run from (x-10000, y-10000) to (x+20000, y+30000) and from
		/// (x+10000, y-10000) to (x+40000, y+30000). Both slants have the same 30000-by-40000 run,
		/// so they stay parallel.
		/// </summary>
		private void DrawSymbolDigitalSignalIn(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc, TRotationBy90 orientation)
		{
			var po = new[]
			{
				new Point(loc.X - 2 * 10 * 1000, loc.Y),
				new Point(loc.X + 3 * 10 * 1000, loc.Y), 
			};
			DrawLines(context, pen, po);

			po = new[]
			{
				new Point(loc.X + 0* 10 * 1000, loc.Y + 2 * 10 * 1000),
				new Point(loc.X + 5*10*1000, loc.Y + 2 * 10 * 1000),
			};
			DrawLines(context, pen, po);

			po = new[]
			{
				new Point(loc.X + (-1 * 10 * 1000), loc.Y + (-1 * 10 * 1000)),
				new Point(loc.X + 2 * 10 * 1000, loc.Y + 3 * 10 * 1000),
			};
			DrawLines(context, pen, po);

			po = new[]
			{
				new Point(loc.X + 1 * 10 * 1000, loc.Y + (-1 * 10 * 1000)),
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 3 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Uses the same diamond as the other open-emitter and open-collector helpers. Its vertices
		/// lie at x+40000 on y and y+80000, and at x and x+80000 on y+40000. This variant adds a
		/// bar along the bottom vertex line, y+80000, and a bar through the centre, y+40000, both
		/// spanning x to x+80000.
		/// </summary>
		private void DrawSymbolOpenEmitterPullUp(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 4*10*1000, loc.Y),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4*10*1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 8*10*1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 8 * 10 * 1000),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws the shared diamond plus only the bottom bar at y+80000.
		/// DrawSymbolOpenEmitterPullUp is this shape with the extra centre bar.
		/// </summary>
		private void DrawSymbolOpenEmitter(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 4*10*1000, loc.Y),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4*10*1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 8*10*1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 8 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws the shared diamond with a bar along the top vertex line, y, and a bar through the
		/// centre, y+40000. DrawSymbolOpenCollector is this shape without the centre bar.
		/// </summary>
		private void DrawSymbolOpenCollectorPullUp(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 4*10*1000, loc.Y),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4*10*1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 8*10*1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y),
				new Point(loc.X + 8 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws one open seven-point polyline spanning x-40000 to x+20000 and y-40000 to y+30000.
		/// It is not closed, so the last point (x+20000, y-30000) is a free end.
		/// </summary>
		private void DrawSymbolSigma(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 2*10*1000, loc.Y + 2*10*1000),
				new Point(loc.X + 1 * 10 * 1000, loc.Y + 3 * 10 * 1000),
				new Point(loc.X - 3 * 10 * 1000, loc.Y + 3 * 10 * 1000),
				new Point(loc.X - 2 * 10 * 1000, loc.Y + 0 * 10 * 1000),
				new Point(loc.X - 4 * 10 * 1000, loc.Y - 4 * 10 * 1000),
				new Point(loc.X + 1 * 10 * 1000, loc.Y - 4 * 10 * 1000),
				new Point(loc.X + 2 * 10 * 1000, loc.Y - 3 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a chevron with its tip at loc and arms out to x+120000 at y±60000, opening toward
		/// +x. A separate bar runs from (x, y-20000) to (x+120000, y-80000). That bar has the same
		/// slope as the -y arm and sits 20000 further toward -y.
		/// </summary>
		private void DrawSymbolLessEqual(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 12*10*1000, loc.Y + 6*10*1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0),
				new Point(loc.X + 12 * 10 * 1000, loc.Y - 6 * 10 * 1000), 

			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y - 2 * 10 * 1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y - 8 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Mirror of DrawSymbolLessEqual. The chevron tip is at (x+120000, y) and the arms start at
		/// x on y±60000. The bar from (x, y-80000) to (x+120000, y-20000) runs parallel to the -y
		/// arm, 20000 beyond it.
		/// </summary>
		private void DrawSymbolGreaterEqual(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 6*10*1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y + 0 * 10 * 1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y - 6 * 10 * 1000), 

			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y - 8 * 10 * 1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y - 2 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a bar from x-40000 to x+50000 at y+40000 and a slightly slanted stroke from
		/// (x-20000, y+40000) down to (x-30000, y-50000). A single arc anchored at (x+120000,
		/// y+20000), 90000 in size, supplies the remaining curve.
		/// </summary>
		private void DrawSymbolPiSymbol(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X -4*10*1000, loc.Y + 4*10*1000),
				new Point(loc.X + 5*10*1000, loc.Y + 4*10*1000),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X -2*10*1000, loc.Y + 4*10*1000),
				new Point(loc.X -3 * 10 * 1000, loc.Y - 5 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
			DrawArc(context, pen, loc.X + 12 * 10 * 1000, loc.Y + 2 * 10 * 1000, 9 * 10 * 1000,
				9 * 10 * 1000, 173f, 244f);
		}

		/// <summary>
		/// Draws one diagonal from (x, y+60000) to (x+120000, y).
		/// </summary>
		private void DrawSymbolActiveLowOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 6*10*1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y + 0 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a seven-point zigzag from (x+10000, y) to (x+10000, y+60000). It bulges to x+30000
		/// at the midpoint y+30000 and holds x+20000 on the two 10000-long straight runs on either
		/// side.
		/// </summary>
		private void DrawSymbolGroupBinary(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 1*10*1000, loc.Y + 0*10*1000),
				new Point(loc.X + 2 * 10 * 1000, loc.Y + 1 * 10 * 1000), 
				new Point(loc.X + 2 * 10 * 1000, loc.Y + 2 * 10 * 1000), 
				new Point(loc.X + 3 * 10 * 1000, loc.Y + 3 * 10 * 1000), 
				new Point(loc.X + 2 * 10 * 1000, loc.Y + 4 * 10 * 1000), 
				new Point(loc.X + 2 * 10 * 1000, loc.Y + 5 * 10 * 1000), 
				new Point(loc.X + 1 * 10 * 1000, loc.Y + 6 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws a bracket. It runs from x out to x+30000 at y+110000, along x+30000 to y-110000,
		/// then back to x, so it opens toward -x and is 220000 tall.
		/// </summary>
		private void DrawSymbolGroupLine(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 11*10*1000),
				new Point(loc.X + 3*10*1000, loc.Y + 11 * 10 * 1000),
				new Point(loc.X + 3 * 10 * 1000, loc.Y - 11 * 10 * 1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y - 11 * 10 * 1000),
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a 200000-long line on y with 40000-tall ticks (y±20000) at each end, at x and
		/// x+200000.
		/// </summary>
		private void DrawSymbolDelay(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 2*10*1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y - 2 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 20 * 10 * 1000, loc.Y + 0 * 10 * 1000),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 20 * 10 * 1000, loc.Y + 2 * 10 * 1000) ,
				new Point(loc.X + 20 * 10 * 1000, loc.Y - 2 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws a closed seven-point loop starting and ending at loc. Its two sides sit at x+40000
		/// (y+10000 to y+70000) and x+120000 (y+70000 to y+10000). The far corner is at (x+160000,
		/// y+80000). The orientation argument is accepted but the geometry does not depend on it,
		/// because rotation is already applied by the pushed transform.
		/// </summary>
		private void DrawSymbolSchmitt(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc, TRotationBy90 orientation)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 1 * 10 * 1000), 
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 7 * 10 * 1000) ,
				new Point(loc.X + 16 * 10 * 1000, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y + 7 * 10 * 1000), 
				new Point(loc.X + 12 * 10 * 1000, loc.Y + 1 * 10 * 1000) ,
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws a square pulse 240000 long. It runs at y from x to x+80000, steps 80000 in +y,
		/// runs to x+160000, steps back to y and runs to x+240000.
		/// </summary>
		private void DrawSymbolPulse(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 8 * 10 * 1000) ,
				new Point(loc.X + 16 * 10 * 1000, loc.Y + 8 * 10 * 1000) ,
				new Point(loc.X + 16 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 24 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a closed triangle outline with its base on x from y to y+80000 and its tip at
		/// (x+80000, y+40000), pointing toward +x.
		/// </summary>
		private void DrawSymbolHighCurrent(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 4 * 10 * 1000), 
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0 * 10 * 1000), 
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws a closed triangle outline with its apex at (x+40000, y) and its base along y+80000
		/// from x to x+80000.
		/// </summary>
		private void DrawSymbolHiz(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 4*10*1000, loc.Y),
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 8*10*1000), 
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y),
			};
			DrawLines(context,pen, po);
		}
		/// <summary>
		/// Draws the shared 80000 diamond with one bar along its top vertex line, y, from x to
		/// x+80000.
		/// </summary>
		private void DrawSymbolOpenCollector(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 4*10*1000, loc.Y),
				new Point(loc.X + 8*10*1000, loc.Y + 4*10*1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 4 * 10 * 1000),
				new Point(loc.X + 4 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y), 
				new Point(loc.X + 8 * 10 * 1000, loc.Y),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws an open L shape. It runs down the x+80000 side from y to y+80000, then along
		/// y+80000 back to x.
		/// </summary>
		private void DrawSymbolPostPonedOutput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 8*10*1000, loc.Y),
				new Point(loc.X + 8*10*1000, loc.Y + 8 * 10 * 1000), 
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 8 * 10 * 1000)
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws one polyline that starts and ends at loc. It forms a triangle outline with its tip
		/// at loc and its base at x+60000, spanning y-30000 to y+30000, so it points toward -x. A
		/// tail is traced out to x+120000 and back along y. The triangle is the reverse of the one
		/// in DrawSymbolShiftLeft.
		/// </summary>
		private void DrawSymbolShiftRight(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0*10*1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 3 * 10 * 1000) ,
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 0 * 10 * 1000),

				new Point(loc.X + 12 * 10 * 1000, loc.Y + 0 * 10 * 1000),
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 0 * 10 * 1000),
				new Point(loc.X + 6 * 10 * 1000, loc.Y - 3 * 10 * 1000),

				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
		}

		/// <summary>
		/// Draws an X as the two diagonals of an 80000 square whose corner is at loc.
		/// </summary>
		private void DrawSymbolNotLogicConnection(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 8 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 0 * 10 * 1000, loc.Y + 8 * 10 * 1000) ,
				new Point(loc.X + 8 * 10 * 1000, loc.Y + 0 * 10 * 1000) ,
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws two 30000-long strokes running from y to y+30000 at x and x+60000. An arc,
		/// anchored midway between them at (x+30000, y+30000) and 30000 in size, spans 0 to 180
		/// degrees.
		/// </summary>
		private void DrawSymbolAnalogSignalIn(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X, loc.Y),
				new Point(loc.X, loc.Y + 3 * 10 * 1000),

			};
			DrawLines(context, pen, po);
			po = new[]
			{
				new Point(loc.X + 6 * 10 * 1000, loc.Y),
				new Point(loc.X + 6 * 10 * 1000, loc.Y + 3 * 10 * 1000),

			};
			DrawLines(context, pen, po);
			DrawArc(context, pen, loc.X + 3 * 10 * 1000, loc.Y + 3 * 10 * 1000, 3 * 10 * 1000, 3 * 10 * 1000, 0f, 180f);
		}
		/// <summary>
		/// Draws a closed right triangle with its right angle at loc, one leg 60000 along +y and
		/// one 120000 along +x.
		/// </summary>
		private void DrawSymbolActiveLowInput(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X, loc.Y),
				new Point(loc.X, loc.Y + 6 * 10 * 1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y),
				new Point(loc.X, loc.Y),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws an open chevron from (x, y+80000) to a tip at (x+120000, y+40000) and back to loc.
		/// The side at x is left unstroked.
		/// </summary>
		private void DrawSymbolClock(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var po = new[]
			{
				new Point(loc.X, loc.Y + 8 * 10 * 1000),
				new Point(loc.X + 12 * 10 * 1000, loc.Y + 4 * 10 * 1000),
				new Point(loc.X, loc.Y),
			};
			DrawLines(context, pen, po);
		}
		/// <summary>
		/// Draws one filled triangle with its tip at (x, y+40000) and its base at x+120000,
		/// spanning y to y+80000, so it points toward -x. Unlike DrawSymbolLeftRightSignalFlow, it
		/// is not centred on loc.Y but extends only toward +y.
		/// </summary>
		private void DrawSymbolRightLeftSignalFlow(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point loc)
		{
			var p = new Point(6 * 10 * 1000, 4 * 10 * 1000);
			var po = new[]
			{
				new Point(loc.X + p.X*2, loc.Y +p.Y*2),
				new Point(loc.X, loc.Y +p.Y),
				new Point(loc.X + p.X*2, loc.Y)
			};
			FillPolygon(context, brush, po);
			DrawPolygon(context, pen, po);
		}
		/// <summary>
		/// Draws a full 360-degree arc of size 30000 at the location. It is stroked only, with no
		/// fill.
		/// </summary>
		private void DrawSymbolDot(ISchPainterContext context, PenInfo pen, BrushInfo brush, Point location)
		{
			DrawArc(context, pen, location.X, location.Y, 3 * 10 * 1000, 3 * 10 * 1000, 0f, 360f);
		}

		/// <summary>
		/// scale is the uniform factor already pushed by DoDraw. It is used here only to
		/// counter-scale the stroke width.
		/// </summary>
		private void DrawSymbolGraphics(ISchPainterContext context, ISymbol symbol, Point location, TRotationBy90 orientation, TIeeeSymbol sym, bool mirror, float scale)
		{
			// The symbol's line-width state is an index into a constant width table. An index
			// outside the table would throw.
			int lineWidth = SchematicConstants.SheetSymbolLineWidth[symbol.GetState_LineWidth()];
			// Dividing by scale cancels the outer scale transform for strokes, so lines keep their
			// table width at any symbol size. For example, a table width of 20000 at scale 2.0
			// gives a pen of 10000, which the transform draws back at 20000. A zero or negative
			// scale skips the division and keeps the table width. The int cast truncates any
			// fraction.
			if (scale > 0)
			{
				lineWidth = (int) (lineWidth/scale);
			}
			PenInfo pen = GetPenInfo(context, symbol.GetState_Color(), lineWidth);
			// The fill brush uses the sheet's surface colour rather than the symbol colour. Filled
			// shapes therefore cover what lies beneath and are outlined in the symbol colour.
			BrushInfo brush = GetBrushInfo(context, context.Settings.SurfaceColor);
			// Mirroring is a -1 scale on x only, about the symbol's location, so the location
			// stays fixed and y is untouched. Each using block keeps its pushed transform in
			// effect only for the draw calls it contains.
			using (context.DrawGroup.PushTransform(new ScaleTransform(location.X, location.Y, mirror ? -1 : 1, 1.0)))
			{
				// The rotation is pushed inside the mirror and pivots on the same location, so
				// both act on the helpers' unrotated geometry about one fixed point.
				using (context.DrawGroup.PushTransform(new RotateBy90Transform(new System.Windows.Point(location.X, location.Y),
					orientation)))
				{
					// Kinds with no case here fall through and draw nothing, although the pen,
					// brush and transforms have already been set up.
					switch (sym)
					{
						case TIeeeSymbol.eIeee_Dot:
							DrawSymbolDot(context, pen, brush, location);
							break;
						// This kind is drawn by DrawSymbolRightLeftSignalFlow, and eIeee_ShiftRght
						// below is drawn by DrawSymbolShiftRight.
						case TIeeeSymbol.eIeee_ShiftRghtFill:
							DrawSymbolRightLeftSignalFlow(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Clock:
							DrawSymbolClock(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_ActiveLowInput:
							DrawSymbolActiveLowInput(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_AnalogSignalIn:
							DrawSymbolAnalogSignalIn(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_NotLogicConnection:
							DrawSymbolNotLogicConnection(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_ShiftRght:
							DrawSymbolShiftRight(context, pen, brush, location);
							break;
						// This kind is drawn by DrawSymbolPostPonedOutput.
						case TIeeeSymbol.eIeee_ThreeStateOutput:
							DrawSymbolPostPonedOutput(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_OpenCollector:
							DrawSymbolOpenCollector(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_HiZ:
							DrawSymbolHiz(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_HighCurrent:
							DrawSymbolHighCurrent(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Pulse:
							DrawSymbolPulse(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_SchmittHyseresis:
							DrawSymbolSchmitt(context, pen, brush, location, orientation);
							break;
						case TIeeeSymbol.eIeee_Delay:
							DrawSymbolDelay(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_GroupLine:
							DrawSymbolGroupLine(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_GroupBinary:
							DrawSymbolGroupBinary(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_ActiveLowOutput:
							DrawSymbolActiveLowOutput(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Pi:
							DrawSymbolPiSymbol(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_GreaterEqual:
							DrawSymbolGreaterEqual(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_LessEqual:
							DrawSymbolLessEqual(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Sigma:
							DrawSymbolSigma(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_OpenCollectorPullUp:
							DrawSymbolOpenCollectorPullUp(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_OpenEmitter:
							DrawSymbolOpenEmitter(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_OpenEmitterPullUp:
							DrawSymbolOpenEmitterPullUp(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_DigitalSignalIn:
							DrawSymbolDigitalSignalIn(context, pen, brush, location, orientation);
							break;
						case TIeeeSymbol.eIeee_And:
							DrawSymbolAndGate(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Not:
							DrawSymbolInvertor(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Or:
							DrawSymbolOrGate(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_Xor:
							DrawSymbolXorGate(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_ShiftLeft:
							DrawSymbolShiftLeft(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_InputOutput:
							DrawSymbolInputOutput(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_OpenOutput:
							DrawSymbolOpenCircuitOutput(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_LeftRightSignalFlow:
							DrawSymbolLeftRightSignalFlow(context, pen, brush, location);
							break;
						case TIeeeSymbol.eIeee_BidirectionalSignalFlow:
							DrawSymbolBidirectionalSignalFlow(context, pen, brush, location);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Draws nothing unless the object is an ISymbol with a kind other than NoSymbol.
		/// </summary>
		public override void DoDraw(DrawObjectInfo graphicalObject, ISchPainterContext context)
		{
			var symbol = graphicalObject.DrawObj as ISymbol;
			if (symbol == null)
			{
				return;
			}
			var symtype = symbol.GetState_Symbol();
			if (symtype == TIeeeSymbol.NoSymbol)
			{
				return;
			}
			var orientation = symbol.GetState_Orientation();
			var p = symbol.GetState_Location().ToPoint();
			var mirror = symbol.GetState_IsMirrored();
			// Converts the stored scale factor to a multiplier by dividing by 100000 and then by
			// 10, which is 1,000,000 in all. A stored 1,000,000 gives 1.0 and 2,000,000 gives 2.0.
			// Multiplying by 1f first keeps the divisions in floating point, so factors below
			// 1,000,000 yield fractions instead of being truncated to 0.
			var scale = symbol.GetState_ScaleFactor() * 1f/100000/10;
			// The scale is centred on the symbol's location, so the location stays put while the
			// symbol grows or shrinks around it. The mirror and rotation pushed later in
			// DrawSymbolGraphics pivot on the same point.
			ScaleTransform st = new ScaleTransform(p.X, p.Y, scale, scale);
			using (context.DrawGroup.PushTransform(st))
			{
				DrawSymbolGraphics(context, symbol, p, orientation, symtype, mirror,(float)scale); 
			}
		}

		/// <summary>
		/// Draws the base class's guide lines first, then adds a rectangle around the object's
		/// NonAccessibleChildrenBounds using the guide-line pen.
		/// </summary>
		public override void DrawGuideLines(DrawObjectInfo graphicalObject, ISchPainterContext context)
		{
			base.DrawGuideLines(graphicalObject, context);
			var r = graphicalObject.NonAccessibleChildrenBounds;
			PenInfo pen = GetGuideLinePenInfo(context, graphicalObject);
			DrawRectangle(context, pen, r);
		}
	}
}
