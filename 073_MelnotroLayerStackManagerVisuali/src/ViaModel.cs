/*
 * Builds a WPF 3D mesh of a via as a hollow tube, with optional caps above and below, all centred
 * on the origin along the Z axis. Rebuild reads the radius, height, cap and arc settings and calls
 * the geometry helpers. Each helper samples circular contours between StartAngle and StopAngle and
 * stitches them into quads and triangles with a HelixToolkit MeshBuilder. The result is stored in
 * Content. Setting any property has no visible effect until Rebuild runs again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Melnotro.LayerStackManager.Abstractions;
using HelixToolkit.Wpf;
using static Melnotro.LayerStackManager.Visualization.Utils;
using Point = System.Windows.Point;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace Melnotro.LayerStackManager.Visualization
{
    public class ViaModel : BaseVisualModel
    {
        /// <summary>
        /// Used only in Rebuild, to look up the display name of the via span.
        /// </summary>
        private readonly IStackupDocument stackupDocument;
        public IViaSpan Via { get; }
        public LayerModel StartLayerModel { get; }
        public LayerModel StopLayerModel { get; }
        public double OuterTopRadius { get; set; }
        public double InnerTopRadius { get; set; }
        public double OuterBottomRadius { get; set; }
        public double InnerBottomRadius { get; set; }
        public double CapRadius { get; set; }
        public double Height { get; set; }
        public double TopCapHeight { get; set; }
        public double BottomCapHeight { get; set; }
        public bool HasTopCap { get; set; }
        public bool HasBottomCap { get; set; }
        public int StepCount { get; set; }
        public double StartAngle { get; set; }
        public double StopAngle { get; set; }

        /// <summary>
        /// The defaults describe a straight tube: inner radius 1.0 and outer radius 1.5 at both
        /// ends, height 1.0, and 0.1-thick caps of radius 2.0 on both ends. The arc runs from 0 to
        /// 360 and is sampled with StepCount 10.
        /// </summary>
        public ViaModel(IStackupDocument stackupDocument, IViaSpan via, LayerModel startLayerModel, LayerModel stopLayerModel)
        {
            this.stackupDocument = stackupDocument;
            Via = via;
            StartLayerModel = startLayerModel;
            StopLayerModel = stopLayerModel;

            StepCount = 10;
            
            InnerTopRadius = 1.0;
            OuterTopRadius = 1.5;
            InnerBottomRadius = InnerTopRadius;
            OuterBottomRadius = OuterTopRadius;
            CapRadius = 2.0;
            Height = 1.0;
            TopCapHeight = 0.1;
            BottomCapHeight = 0.1;
            HasTopCap = true;
            HasBottomCap = true;
            
            StartAngle = 0.0;
            StopAngle = 360.0;
        }

        /// <summary>
        /// Each call builds a fresh group and replaces Content, so the previous geometry is
        /// discarded rather than patched.
        /// </summary>
        public override void Rebuild()
        {
            var group = new Model3DGroup();

            // A via span with a stackup document names the group by the service's display name.
            // With no span, the group falls back to the literal name.
            if (Via != null)
            {
                var name = stackupDocument.StackupInfoService.GetViaSpanDisplayName(Via.ViaSpanId);
                AttachedProperties.SetName(group, name);
            }
            else
            {
                AttachedProperties.SetName(group, "Via");
            }
            

            // Tube     
            var obj = GetConeGeometry(InnerTopRadius, OuterTopRadius, InnerBottomRadius, OuterBottomRadius, Height);
            AttachedProperties.SetName(obj, "Tube");
            group.Children.Add(obj);

            // Cap
            if (HasTopCap)
            {
                // When the tube narrows towards the top, the top cap is a solid disc covering the
                // hole. Otherwise it is a ring leaving the bore open. Example: OuterTopRadius 1.0
                // and OuterBottomRadius 1.5 give a solid cylinder of radius CapRadius. The equal
                // defaults give a ring from 1.0 to 2.0.
                if (OuterTopRadius < OuterBottomRadius)
                {
                    obj = GetCilynderGeometry(CapRadius, TopCapHeight);
                }
                else
                {
                    obj = GetTubeGeometry(InnerTopRadius, CapRadius, TopCapHeight);
                }
                
                AttachedProperties.SetName(obj, "TopCap");
                // The tube spans -Height/2 to +Height/2, so the cap centre is lifted by half the
                // tube plus half the cap. With the defaults that is 0.5 + 0.05 = 0.55, which puts
                // the cap's underside flush on the tube top.
                obj.Transform = GetTransform(new Vector3D(0, 0, Height * 0.5 + TopCapHeight * 0.5));
                group.Children.Add(obj);
            }

            if (HasBottomCap)
            {
                // This mirrors the top-cap rule. A bottom that is narrower than the top gets a
                // solid disc; otherwise the bottom gets a ring.
                if (OuterBottomRadius < OuterTopRadius)
                {
                    obj = GetCilynderGeometry(CapRadius, BottomCapHeight);
                }
                else
                {
                    obj = GetTubeGeometry(InnerBottomRadius, CapRadius, BottomCapHeight);
                }
                
                AttachedProperties.SetName(obj, "BottomCap");
                obj.Transform = GetTransform(new Vector3D(0, 0, -Height * 0.5 - BottomCapHeight * 0.5));
                group.Children.Add(obj);
            }

            Content = group;
        }

        /// <summary>
        /// Builds a wall whose radii may differ between top and bottom, giving a tapered tube. It
        /// combines an outward-facing outer wall, an inward-facing inner wall, top and bottom
        /// rings, and two end quads. The end quads close the faces cut by the first and last arc
        /// samples.
        /// </summary>
        internal GeometryModel3D GetConeGeometry(double innerRadiusTop, double outerRadiusTop, double innerRadiusBottom, double outerRadiusBottom, double height)
        {
            var innerContourTop = GetArcPoints(StartAngle, StopAngle, innerRadiusTop, StepCount);
            var innerContourBottom = GetArcPoints(StartAngle, StopAngle, innerRadiusBottom, StepCount);
            
            var innerModelGroup = GetVertSurfaceGeometry(innerContourTop, innerContourBottom, height, false);

            var outerContourTop = GetArcPoints(StartAngle, StopAngle, outerRadiusTop, StepCount);
            var outerContourBottom = GetArcPoints(StartAngle, StopAngle, outerRadiusBottom, StepCount);
            
            var outerModelGroup = GetVertSurfaceGeometry(outerContourTop, outerContourBottom, height, true);
            
            // The two flags turn off normal and texture-coordinate generation, so only positions
            // and triangles are collected.
            var meshBuilder = new MeshBuilder(false, false);
            meshBuilder.Append(outerModelGroup.Geometry as MeshGeometry3D);
            meshBuilder.Append(innerModelGroup.Geometry as MeshGeometry3D);

            // The contour order is swapped between the top and bottom rings. This flips the quad
            // winding, so the top ring faces up and the bottom ring faces down.
            GenerateHorizSurface(meshBuilder, height * 0.5, outerContourTop, innerContourTop);
            GenerateHorizSurface(meshBuilder, -height * 0.5, innerContourBottom, outerContourBottom);

            var z = height * 0.5;
            // The indexing assumes all four contours have the same length. Indexing the outer
            // contour by the inner contour's count relies on this.
            var p1 = new Point3D(innerContourTop[innerContourTop.Count - 1].X, innerContourTop[innerContourTop.Count - 1].Y, z);
            var p2 = new Point3D(outerContourTop[innerContourTop.Count - 1].X, outerContourTop[innerContourTop.Count - 1].Y, z);
            var p3 = new Point3D(outerContourBottom[outerContourBottom.Count - 1].X, outerContourBottom[outerContourBottom.Count - 1].Y, -z);
            var p4 = new Point3D(innerContourBottom[outerContourBottom.Count - 1].X, innerContourBottom[outerContourBottom.Count - 1].Y, -z);
            meshBuilder.AddQuad(p1, p2, p3, p4);
            
            p1 = new Point3D(outerContourTop[0].X, outerContourTop[0].Y, z);
            p2 = new Point3D(innerContourTop[0].X, innerContourTop[0].Y, z);
            p3 = new Point3D(innerContourBottom[0].X, innerContourBottom[0].Y, -z);
            p4 = new Point3D(outerContourBottom[0].X, outerContourBottom[0].Y, -z);
            meshBuilder.AddQuad(p1, p2, p3, p4);
            
            // The front and back materials come from the base class and are applied to the merged
            // mesh.
            var go = new GeometryModel3D {Geometry = meshBuilder.ToMesh(false), Material = FrontMaterial, BackMaterial = BackMaterial};
            return go;
        }

        /// <summary>
        /// Builds a solid disc of the given thickness: an outward wall and two triangle fans. A
        /// vertical quad spans the chord between the first and last arc samples.
        /// </summary>
        internal GeometryModel3D GetCilynderGeometry(double radius, double height)
        {
            var points = GetArcPoints(StartAngle, StopAngle, radius, StepCount);
            var modelGroup = GetVertSurfaceGeometry(points, height, true);

            var meshBuilder = new MeshBuilder(false, false);
            meshBuilder.Append(modelGroup.Geometry as MeshGeometry3D);
            
            // The fan orientations are opposite so that the top faces +Z and the bottom faces -Z.
            GenerateHorizSurface(meshBuilder, height * 0.5, points, true);
            GenerateHorizSurface(meshBuilder, -height * 0.5, points, false);
            GenerateVertQuad(meshBuilder, height * 0.5, points[0], points[points.Count - 1]);
            
            var go = new GeometryModel3D {Geometry = meshBuilder.ToMesh(false), Material = FrontMaterial, BackMaterial = BackMaterial};
            return go;
        }

        /// <summary>
        /// Same structure as GetConeGeometry, but with one radius per wall, so the walls are
        /// vertical. The end quads are built by GenerateVertQuad instead of explicit points.
        /// </summary>
        internal GeometryModel3D GetTubeGeometry(double innerRadius, double outerRadius, double height)
        {
            var innerContour = GetArcPoints(StartAngle, StopAngle, innerRadius, StepCount);
            var innerModelGroup = GetVertSurfaceGeometry(innerContour, height, false);

            var outerContour = GetArcPoints(StartAngle, StopAngle, outerRadius, StepCount);
            var outerModelGroup = GetVertSurfaceGeometry(outerContour, height, true);
            
            var meshBuilder = new MeshBuilder(false, false);
            meshBuilder.Append(outerModelGroup.Geometry as MeshGeometry3D);
            meshBuilder.Append(innerModelGroup.Geometry as MeshGeometry3D);
            
            GenerateHorizSurface(meshBuilder, height * 0.5, outerContour, innerContour);
            GenerateHorizSurface(meshBuilder, -height * 0.5, innerContour, outerContour);
            
            GenerateVertQuad(meshBuilder, height * 0.5, innerContour[innerContour.Count - 1], outerContour[outerContour.Count - 1]);
            GenerateVertQuad(meshBuilder, height * 0.5, outerContour[0], innerContour[0]);
            
            var go = new GeometryModel3D {Geometry = meshBuilder.ToMesh(false), Material = FrontMaterial, BackMaterial = BackMaterial};
            return go;
        }

        /// <summary>
        /// Adds a vertical rectangle from segmP1 to segmP2, spanning -halfHeight to +halfHeight.
        /// The order of the two points sets which side the quad faces.
        /// </summary>
        private void GenerateVertQuad(MeshBuilder meshBuilder, double halfHeight, Point segmP1, Point segmP2)
        {
            var p1 = new Point3D(segmP1.X, segmP1.Y, halfHeight);
            var p2 = new Point3D(segmP2.X, segmP2.Y, halfHeight);
            var p3 = new Point3D(segmP2.X, segmP2.Y, -halfHeight);
            var p4 = new Point3D(segmP1.X, segmP1.Y, -halfHeight);
            meshBuilder.AddQuad(p1, p2, p3, p4);
        }
        
        /// <summary>
        /// Fills the flat ring between two contours at height z with one quad per sample interval.
        /// contour2 must have at least as many points as contour1. A contour with fewer than two
        /// points adds nothing.
        /// </summary>
        private void GenerateHorizSurface(MeshBuilder meshBuilder, double z, List<Point> contour1, List<Point> contour2)
        {
            for (var i = 1; i < contour1.Count; i++)
            {
                var p1 = new Point3D(contour1[i - 1].X, contour1[i - 1].Y, z);
                var p2 = new Point3D(contour1[i].X, contour1[i].Y, z);
                var p3 = new Point3D(contour2[i].X, contour2[i].Y, z);
                var p4 = new Point3D(contour2[i - 1].X, contour2[i - 1].Y, z);
                meshBuilder.AddQuad(p1, p2, p3, p4);
            }
        }
        
        /// <summary>
        /// Fills a flat disc sector at height z as a triangle fan from the origin to each pair of
        /// neighbouring samples. The flag reverses each pair, which flips the facing of every
        /// triangle.
        /// </summary>
        private void GenerateHorizSurface(MeshBuilder meshBuilder, double z, List<Point> contour, bool normalsLookOutside)
        {
            var centerPoint = new Point3D(0, 0, z);

            for (var i = 1; i < contour.Count; i++)
            {
                Point3D p1;
                Point3D p2;
                
                if ((normalsLookOutside))
                {
                    p1 = new Point3D(contour[i - 1].X, contour[i - 1].Y, z);
                    p2 = new Point3D(contour[i].X, contour[i].Y, z);
                }
                else
                {
                    p1 = new Point3D(contour[i].X, contour[i].Y, z);
                    p2 = new Point3D(contour[i - 1].X, contour[i - 1].Y, z);
                }
                
                meshBuilder.AddTriangle(centerPoint, p1, p2);
            }
        }

        /// <summary>
        /// Returns the arc samples at the given radius in the model's local XY plane, using the
        /// current StartAngle and StopAngle.
        /// </summary>
        public List<Point> GetContourPoints(double radius, int stepCount)
        {
            return GetArcPoints(StartAngle, StopAngle, radius, stepCount);
        }

        /// <summary>
        /// Maps the local contour through this model's Transform, so callers get the points where
        /// the via sits in the scene. The list is modified in place before it is returned.
        /// </summary>
        public List<Point> GetTransformedContourPoints(double radius, int stepCount)
        {
            var points = GetContourPoints(radius, stepCount);
            TransformPoints(Transform, points);
            return points;
        }

        /// <summary>
        /// Extrudes a single contour into a vertical wall from -height/2 to +height/2. The returned
        /// model has no material: callers only take its Geometry and append it to another builder.
        /// </summary>
        private GeometryModel3D GetVertSurfaceGeometry(List<Point> points, double height, bool normalsLookOutside)
        {
            var geometryModel = new GeometryModel3D();
            var meshBuilder = new MeshBuilder(false, false);

            double halfHeight = height * 0.5;
            
            for (int i = 1; i < points.Count; i++)
            {
                Point p1;
                Point p2;
                
                // Walking the samples forward or backward sets the quad winding, and with it
                // whether the wall faces away from the axis or towards it.
                if ((normalsLookOutside))
                {
                    p1 = points[i - 1];
                    p2 = points[i];
                }
                else
                {
                    p1 = points[i];
                    p2 = points[i - 1];
                }
                
                meshBuilder.AddQuad(new Point3D(p1.X, p1.Y, -halfHeight), 
                    new Point3D(p2.X, p2.Y, -halfHeight), 
                    new Point3D(p2.X, p2.Y, halfHeight),
                    new Point3D(p1.X, p1.Y, halfHeight));
            }

            geometryModel.Geometry = meshBuilder.ToMesh();
            return geometryModel;
        }
        
        /// <summary>
        /// Stitches the top contour at +height/2 to the bottom contour at -height/2, so the wall
        /// slopes when their radii differ. Both contours need the same number of points, because
        /// the loop indexes contourBottom by contourTop's range.
        /// </summary>
        private GeometryModel3D GetVertSurfaceGeometry(List<Point> contourTop, List<Point> contourBottom, double height, bool normalsLookOutside)
        {
            var geometryModel = new GeometryModel3D();
            var meshBuilder = new MeshBuilder(false, false);

            double halfHeight = height * 0.5;
            
            for (int i = 1; i < contourTop.Count; i++)
            {
                Point3D p1;
                Point3D p2;
                Point3D p3;
                Point3D p4;
                
                // The outward case starts at the bottom edge and the inward case at the top edge.
                // These are opposite windings.
                if ((normalsLookOutside))
                {
                    p1 = new Point3D(contourBottom[i - 1].X, contourBottom[i - 1].Y, -halfHeight);
                    p2 = new Point3D(contourBottom[i].X, contourBottom[i].Y, -halfHeight);
                    p3 = new Point3D(contourTop[i].X, contourTop[i].Y, halfHeight);
                    p4 = new Point3D(contourTop[i - 1].X, contourTop[i - 1].Y, halfHeight);
                }
                else
                {
                    p1 = new Point3D(contourTop[i - 1].X, contourTop[i - 1].Y, halfHeight);
                    p2 = new Point3D(contourTop[i].X, contourTop[i].Y, halfHeight);
                    p3 = new Point3D(contourBottom[i].X, contourBottom[i].Y, -halfHeight);
                    p4 = new Point3D(contourBottom[i - 1].X, contourBottom[i - 1].Y, -halfHeight);
                }
                
                meshBuilder.AddQuad(p1, p2, p3, p4);
            }

            geometryModel.Geometry = meshBuilder.ToMesh();
            return geometryModel;
        }
    }
}
