/*
 * Builds the 3D metal of a signal layer as a row of conductor strips and stores it as the layer's
 * Content. Rebuild lays out up to DesirableConductorCount centerline polylines and stops as soon
 * as one would run past the far edge. Each polyline is either straight across the layer or bent
 * with a chamfered corner. GetBoxPipeWithCutsGeometry turns each centerline into a closed outline
 * of ConductorWidth, using GetShiftedPolyline and GetTransPoint to offset it to both sides, then
 * extrudes that outline to the layer Height. GetContoursToSubtract hands the base class the via
 * contours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using Melnotro.LayerStackManager.Abstractions;
using Point = System.Windows.Point;

namespace Melnotro.LayerStackManager.Visualization
{	
	public class SignalLayerModel : LayerModel
	{	
		/// <summary>
		/// This is an upper bound only; the number actually built depends on the layer Length, and
		/// Rebuild stores it in ConductorCount.
		/// </summary>
		public int DesirableConductorCount { get; set; }
		public int ConductorCount { get; private set; }
		public double ConductorWidth { get; set; }
		public double ConductorGap { get; set; }
		/// <summary>
		/// This is the distance of the first conductor from the layer's near edge; in straight mode
		/// the same margin is also kept at the far edge.
		/// </summary>
		public double ConductorStartPos { get; set; }
		public bool StraightConductorLines { get; set; }
		
		public SignalLayerModel(ILayer baseLayer)
			:
			base(baseLayer)
		{	
			DesirableConductorCount = 3;
			ConductorWidth = 0.1;
			ConductorGap = 0.3;
			ConductorStartPos = 0.2;
			StraightConductorLines = false;
		}
		
		public override void Rebuild()
		{	
			MeshBuilder metalPartMeshBuilder = new MeshBuilder(false, false, false);
			GeometryModel3D metalPartModel = new GeometryModel3D();
			
			// The count is reset so it reflects only this build; it goes up once for each strip
			// actually appended.
			ConductorCount = 0;
				
			for (int i = 0; i < DesirableConductorCount; i++)
			{	
				GeometryModel3D pipeModel;
				// With the defaults (start 0.2, gap 0.3) the offsets are 0.2, 0.5 and 0.8.
				double offset = ConductorStartPos + ConductorGap * i;
				if (StraightConductorLines)
				{
					Point startPoint = new Point(Width * 0.5, -Length * 0.5 + offset);
					// The loop stops when the offset exceeds Length minus ConductorStartPos; for
					// Length 1 all three default offsets fit, since 0.8 is not above 0.8.
					if (startPoint.Y > Length * 0.5 - ConductorStartPos) break;
					Point endPoint = new Point(-Width * 0.5, -Length * 0.5 + offset);
					List<Point> points = new List<Point>{startPoint, endPoint};
					pipeModel = GetBoxPipeWithCutsGeometry(ConductorWidth, Height, points);
				}
				else
				{	
					// The chamfer leg is half the gap long.
					double pathSideLength = ConductorGap * 0.5;
					Point startPoint = new Point(Width * 0.5, -Length * 0.5 + offset);
					// The loop stops when the offset exceeds Length minus the gap; for Length 1
					// with the defaults, the offset 0.8 passes 0.7, so only two bent conductors
					// are built.
					if (startPoint.Y > Length * 0.5 - pathSideLength * 2) break;
					// The path runs leftwards from the right edge, cuts the corner diagonally
					// between the two mid points and leaves through the far edge. Its X there
					// comes from the same offset, so the strips nest inside each other.
					Point endPoint = new Point(-Width * 0.5 + offset, Length * 0.5);
					Point midPoint1 = new Point(endPoint.X + pathSideLength, startPoint.Y);
					Point midPoint2 = new Point(endPoint.X, startPoint.Y + pathSideLength);
					List<Point> points = new List<Point>{startPoint, midPoint1, midPoint2, endPoint};
					pipeModel = GetBoxPipeWithCutsGeometry(ConductorWidth, Height, points);
				}
				
				metalPartMeshBuilder.Append(pipeModel.Geometry as MeshGeometry3D);		
				ConductorCount++;
			}
			
			metalPartModel.Geometry = metalPartMeshBuilder.ToMesh(false);	
			metalPartModel.Material = FrontMaterial;
			metalPartModel.BackMaterial = BackMaterial;
		
			AttachedProperties.SetName(metalPartModel, Layer.Name);
			
			Content = metalPartModel;			
		}
		
		protected override IList<IList<Point>> GetContoursToSubtract()
		{
			List<IList<Point>> contoursToCut = new List<IList<Point>>();
			foreach (var via in ViaModels)
				contoursToCut.Add(via.GetTransformedContourPoints(via.CapRadius, via.StepCount));
			return contoursToCut;	
		}
		
		protected virtual GeometryModel3D GetBoxPipeWithCutsGeometry(double width, double height, List<Point> polyline)
		{			
			GeometryModel3D geometryModel = new GeometryModel3D();
			MeshBuilder meshBuilder = new MeshBuilder(false, false, false);
			
			// Offsetting by half the width on each side centers the strip on the polyline.
			List<Point> polyline0 = GetShiftedPolyline(polyline, width * 0.5);
			
			// This reverses the caller's list in place, so the second shift falls on the opposite
			// side and its points run back to the start, making the combined points one closed
			// loop.
			polyline.Reverse();
			
			List<Point> polyline180 = GetShiftedPolyline(polyline, width * 0.5);	
			
			List<Point> points = new List<Point>();
			points.AddRange(polyline0);
			points.AddRange(polyline180);
			
			GenerateExtrudedPolygon(meshBuilder, points, height);
						
			geometryModel.Geometry = meshBuilder.ToMesh(false);
			
			return geometryModel;
		}
		
		/// <summary>
		/// Each segment is moved sideways by shift. The first and last output points are the moved
		/// ends, and each interior point is where consecutive moved segments meet, which gives
		/// mitred corners. The output has as many points as the input; fewer than two input points
		/// yield an empty list.
		/// </summary>
		private List<Point> GetShiftedPolyline(List<Point> polyline, double shift)
		{
			List<Point> transformedPolyline = new List<Point>();
			Point previousStart = new Point();
			Point previousEnd = new Point();
			for (int i = 1; i < polyline.Count; i++)
			{	
				Point start = polyline[i - 1];
				Point end = polyline[i];
				Vector dir = Utils.VectorFromPoints(start, end);
			
				start = GetTransPoint(start, dir, -90, shift);
				end = GetTransPoint(end, dir, -90, shift);
			
				if (i == 1)
					transformedPolyline.Add(start);
				if (i > 1)
				{
					Point intersection;
					bool areIntersecting = 
						Utils.AreLinesIntersecting(previousStart, previousEnd, start, end, out intersection);
					// When the moved segments do not intersect, as with parallel ones, the moved
					// start of the current segment is used instead.
					if (!areIntersecting) intersection = start;
					transformedPolyline.Add(intersection);
				}
				if (i == polyline.Count - 1)
					transformedPolyline.Add(end);
			
				previousStart = start;
				previousEnd = end;
			}
			return transformedPolyline;
		}
		
		private Point GetTransPoint(Point fromP, Vector dir, double rotation, double scale)
		{	
			// dir is turned by the transform that Utils.GetTransform builds from rotation and is
			// then scaled, so the shift equals scale only when dir has unit length.
			Vector3D d = Utils.GetTransform(new Vector3D(), new Vector3D(1, 1, 1),
				0, 0, rotation).Transform(new Vector3D(dir.X, dir.Y, 0));
			var dv = new Vector(d.X, d.Y) * scale;
			return fromP + dv;
		}
	}
}
