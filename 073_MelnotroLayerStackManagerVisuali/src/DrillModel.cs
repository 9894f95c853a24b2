using Melnotro.ExtensibleLibraries;
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace Melnotro.LayerStackManager.Visualization
{
    /// <summary>
    /// Drill bit visual for a via span, either a simple cone-cylinder or a twisted bit, and it can
    /// spin about its own axis.
    /// </summary>
    public class DrillModel : BaseVisualModel
    {
        private RotateTransform3D animatedRotationTransform = null;

        /// <summary>
        /// Underlaying via span
        /// </summary>
        public IViaSpan Via { get; }

        /// <summary>
        /// Maximum visual layer
        /// </summary>
        public LayerModel OuterLayerModel { get; }

        /// <summary>
        /// Minimum visual layer
        /// </summary>
        public LayerModel InnerLayerModel { get; }
      
        /// <summary>
        /// Gets or sets drill radius
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Gets or sets drill height
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets length of the cone side at the tip of the drill.
        /// </summary>
        public double ConeHeight { get; set; }

        /// <summary>
        /// Gets or sets number of the representing drill shape segments
        /// </summary>
        public int StepCount { get; set; }

        /// <summary>
        /// Gets or sets flag indicating whether to use simplified geometry of model instead of the twister drill bit shape.
        /// Simple shape is used for a buried via, since it is not visible.
        /// </summary>
        public bool SimpleGeometry { get; set; }

        /// <summary>
        /// Get flag indicating whether the via is at the top or bottom of the layer stack.
        /// </summary>
        public bool IsTop
        {
            get
            {
                //must have both layers, otherwise drill goes through
                if (InnerLayerModel != null && OuterLayerModel != null)
                    return OuterLayerModel.Center.Z > InnerLayerModel.Center.Z;
                else
                    return true;
            }
        }

        public DrillModel(IViaSpan via, LayerModel innerLayerModel, LayerModel outerLayerModel)
        {
            Via = via;
            InnerLayerModel = innerLayerModel;
            OuterLayerModel = outerLayerModel;
        }

        public override void Rebuild()
        {
            Model3DGroup result = new Model3DGroup();

            if (SimpleGeometry)
            {
                //draw elongated cone with cylinder at the base
                GeometryModel3D model = GetConeCylinderGeometry(Radius, Height, ConeHeight);
                AttachedProperties.SetName(model, "Drill");

                result.Children.Add(model);
            }
            else
            {
                //draw twister drill, which has pointy top with long cone and an elongated cylinder

                //cap at the top
                double topHeight = Height / 3;

                GeometryModel3D topCylinderModel = GetConeCylinderGeometry(Radius, topHeight, ConeHeight);
                AttachedProperties.SetName(topCylinderModel, "TopCylinder");
                // This shifts the cap so that its top face lies at Height/2; for example, Height 9
                // gives topHeight 3 and offset 3, a span of 1.5 to 4.5.
                topCylinderModel.Transform = Utils.GetTransform(new Vector3D(0, 0, Height * 0.5 - topHeight * 0.5));
                result.Children.Add(topCylinderModel);

                //draw drill
                double twisterLength = Height - topHeight - ConeHeight * 0.5;
                // A slightly thinner twist sits inside the cap outline so that it does not poke
                // through the cap.
                double twisterRadius = Radius * 0.9;

                GeometryModel3D twisterModel = GetDrillGeometry(0, twisterLength, ConeHeight, twisterRadius, twisterRadius, StepCount, StepCount);

                //smoothen cone normals
                BuildSmoothNormals(twisterModel);
                AttachedProperties.SetName(twisterModel, "Drill");

                // The twist starts at the bottom of the cap, since GetDrillGeometry builds
                // downward from topZ = 0.
                twisterModel.Transform = Utils.GetTransform(new Vector3D(0, 0, Height * 0.5 - topHeight));
                result.Children.Add(twisterModel);
            }

            Content = result;
        }

        private GeometryModel3D GetConeCylinderGeometry(double radius, double height, double coneHeight)
        {
            // The circle is built with StepCount segments, so StepCount must be positive.
            List<Point> points = Utils.GetArcPoints(0, 360, radius, StepCount);

            GeometryModel3D cylinderModel = GetExtrudedPolylineGeometry(points, 0, height);
            GeometryModel3D topConeModel = GetConeGeometry(points, height * 0.5, 0, true);
            // Only the bottom cone has height; the top "cone" is flat and closes the cylinder top.
            GeometryModel3D btmConeModel = GetConeGeometry(points, -height * 0.5, coneHeight, false);

            MeshBuilder builder = new MeshBuilder(false, false, false);
            builder.Append(cylinderModel.Geometry as MeshGeometry3D);
            builder.Append(topConeModel.Geometry as MeshGeometry3D);
            builder.Append(btmConeModel.Geometry as MeshGeometry3D);

            return new GeometryModel3D() { Geometry = builder.ToMesh(false), Material = FrontMaterial, BackMaterial = BackMaterial };
        }

        /// <summary>
        /// Calculates vertex normals orthogonal to the vertex plane.
        /// </summary>
        private void BuildSmoothNormals(GeometryModel3D model)
        {
            MeshGeometry3D mesh = model.Geometry as MeshGeometry3D;
            if (mesh == null)
                return;

            //cone normals are calculated as planes normals, resulting in invalid lighting. Need to alter normals to point out of cone
            Vector3DCollection normals = MeshGeometryHelper.CalculateNormals(mesh);

            // Points are grouped by exact Point3D equality, so vertices that differ only by
            // rounding keep separate normals.
            Dictionary<Point3D, NormalInfo> dict = new Dictionary<Point3D, NormalInfo>();
            for (int i = 0; i < mesh.Positions.Count; i++)
            {
                Point3D position = mesh.Positions[i];
                NormalInfo info;

                if (!dict.TryGetValue(position, out info))
                {
                    info = new NormalInfo()
                    {
                        VertexNormals = new List<Vector3D>(),
                        VertexIndices = new List<int>()
                    };

                    dict.Add(position, info);
                }

                info.VertexNormals.Add(normals[i]);

                //position might appear multiple times due to mesh and path segments,
                //  so use index to keep track of normals to change below.
                info.VertexIndices.Add(i);
            }

            foreach (NormalInfo info in dict.Values)
            {
                Vector3D planeNormal = new Vector3D(0, 0, 0);
                foreach (Vector3D flatNormal in info.VertexNormals)
                {
                    planeNormal += flatNormal;
                }

                // If the normals at a point cancel out, Normalize gives NaN components.
                planeNormal.Normalize();

                foreach (int index in info.VertexIndices)
                {
                    normals[index] = planeNormal;
                }
            }

            mesh.Normals = normals;
        }

        private class NormalInfo
        {
            public List<Vector3D> VertexNormals { get; set; }
            public List<int> VertexIndices { get; set; }
        }

        /// <summary>
        /// Gets the twisted drill geometry
        /// </summary>
        private GeometryModel3D GetDrillGeometry(double topZ, double length, double coneLength, double thickness, double radius, int vertSegmentCount, int horizSegmentCount)
        {
            GeometryModel3D result = new GeometryModel3D();
            MeshBuilder builder = new MeshBuilder(false, false, false);

            double height = length + coneLength;
            double bottomZ = topZ - height;

            double zStep = height / vertSegmentCount;

            // Degrees turned per segment make one full turn over a length of ten radii; for
            // example, height 20, radius 1, 10 segments gives 72 per step.
            double rotationStep = height / (radius * 10) * 360 / vertSegmentCount;

            double widthStep = radius * 0.2;
            // This is the radius reduction per segment, so that across the cone segments the width
            // tapers to about 0.2 of the radius.
            double wstep = (radius - widthStep) / (coneLength / zStep);

            List<Point> prevPoints = GetRoundedRectanglePoints(thickness, radius * 2, horizSegmentCount, horizSegmentCount);
            List<Point> points = null;

            double rotation = 0;
            //use for loop to the told number of points, since rounding errors can produce different number of segments
            for (int iz = 0; iz < vertSegmentCount; iz++)
            {
                //integrate rotation to have points build helix along the drill length. First in place, then like twister.
                RotateTransform3D prevRotateTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), rotation));

                RotateTransform3D rotateTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), rotation - rotationStep));

                double z = topZ - iz * zStep;
                rotation -= rotationStep;
                //shrink drill before the end go, revealing a cone tip
                if (z < bottomZ + coneLength)
                {
                    // This guard stops the radius from going to zero or negative at the tip.
                    if (radius > wstep)
                    {
                        radius -= wstep;
                        prevPoints = GetRoundedRectanglePoints(thickness, radius * 2, horizSegmentCount, horizSegmentCount);
                    }
                }

                if (points != null)
                {
                    // The loop pairs the previous ring (rotated by the previous angle) with the
                    // current ring (rotated one step further), which forms the helix.
                    for (int i = 1; i < prevPoints.Count; i++)
                    {
                        Point p1 = points[i];
                        Point p0 = points[i - 1];
                        Point prevP1 = prevPoints[i - 1];
                        Point prevP0 = prevPoints[i];

                        // The previous z is recomputed here instead of stored; for iz 0 the loop
                        // is skipped because points is still null.
                        double prevZ = topZ - (iz - 1) * zStep;

                        Point3D prevPt1 = new Point3D(p1.X, p1.Y, prevZ);
                        Point3D prevPt0 = new Point3D(p0.X, p0.Y, prevZ);

                        Point3D pt1 = new Point3D(prevP1.X, prevP1.Y, z);
                        Point3D pt0 = new Point3D(prevP0.X, prevP0.Y, z);

                        prevPt1 = prevRotateTransform.Transform(prevPt1);
                        prevPt0 = prevRotateTransform.Transform(prevPt0);

                        pt1 = rotateTransform.Transform(pt1);
                        pt0 = rotateTransform.Transform(pt0);

                        builder.AddTriangle(prevPt1, prevPt0, pt1);
                        builder.AddTriangle(prevPt1, pt1, pt0);
                    }
                }

                points = prevPoints;

                //draw the closing layer of triangles at the final Z position
                if (iz == vertSegmentCount - 1)
                {
                    // The cap is closed by pairing points from opposite ends of the outline,
                    // walking inward to the middle.
                    int i1 = prevPoints.Count - 2;
                    for (int i = 1; i < prevPoints.Count / 2; i++)
                    {
                        Point p1 = prevPoints[i];
                        Point p0 = prevPoints[i - 1];
                        Point p1Opposite = prevPoints[i1];//find segment at the circle opposite point
                        Point p0Opposite = prevPoints[i1 - 1];

                        Point3D pt1 = new Point3D(p1.X, p1.Y, z);
                        Point3D pt0 = new Point3D(p0.X, p0.Y, z);
                        Point3D pt1Mirror = new Point3D(p1Opposite.X, p1Opposite.Y, z);
                        Point3D pt0Mirror = new Point3D(p0Opposite.X, p0Opposite.Y, z);

                        pt1 = rotateTransform.Transform(pt1);
                        pt0 = rotateTransform.Transform(pt0);
                        pt1Mirror = rotateTransform.Transform(pt1Mirror);
                        pt0Mirror = rotateTransform.Transform(pt0Mirror);

                        builder.AddTriangle(pt1, pt0, pt1Mirror);
                        builder.AddTriangle(pt1, pt1Mirror, pt0Mirror);

                        i1--;
                    }
                }
            }

            result.Geometry = builder.ToMesh(false);
            result.Material = FrontMaterial;
            result.BackMaterial = BackMaterial;

            return result;
        }

        /// <summary>
        /// Gives a closed outline: straight long sides with arcs at the ends, where the last point
        /// repeats the first.
        /// </summary>
        private List<Point> GetRoundedRectanglePoints(double width, double length, int widthStepCount, int lengthStepCount)
        {
            double hw = width * 0.5;
            double hl = length * 0.5;

            Point p1 = new Point(hw, -hl);
            Point p0 = new Point(-hw, -hl);
            Point p3 = new Point(-hw, hl);
            Point p2 = new Point(hw, hl);

            Point center = new Point(0, 0);
            double radius = (p1 - center).Length;
            // This converts the chord width into degrees of arc per step on the circle through the
            // corners.
            double widthStep = width / widthStepCount / (2 * Math.PI * radius) * 360;

            double lengthStep = length / lengthStepCount;

            List<Point> points = new List<Point>();
            // The half-step margin keeps floating-point steps from adding an extra point at the
            // corner.
            for (double y = p1.Y; y < p2.Y - lengthStep * 0.5; y += lengthStep)
            {
                points.Add(new Point(p1.X, y));
            }

            List<Point> arcPoints = Utils.GetArcPointsByCount(Utils.GetRotation(p2 - center), widthStepCount, radius, widthStep, 0, 0);
            points.AddRange(arcPoints);

            for (double y = p3.Y; y > p0.Y + lengthStep * 0.5; y -= lengthStep)
            {
                points.Add(new Point(p3.X, y));
            }

            arcPoints = Utils.GetArcPointsByCount(Utils.GetRotation(p0 - center), widthStepCount, radius, widthStep, 0, 0);
            points.AddRange(arcPoints);

            //connect back to start
            points.Add(points.First());

            return points;
        }

        private GeometryModel3D GetExtrudedPolylineGeometry(List<Point> points, double z, double height)
        {
            GeometryModel3D result = new GeometryModel3D();
            MeshBuilder builder = new MeshBuilder(false, false, false);

            double hZ = height * 0.5;
            for (int i = 1; i < points.Count; i++)
            {
                Point3D btmPt0 = new Point3D(points[i - 1].X, points[i - 1].Y, z - hZ);
                Point3D btmPt1 = new Point3D(points[i].X, points[i].Y, z - hZ);

                Point3D topPt0 = new Point3D(points[i].X, points[i].Y, z + hZ);
                Point3D topPt1 = new Point3D(points[i - 1].X, points[i - 1].Y, z + hZ);

                builder.AddTriangle(btmPt0, btmPt1, topPt1);
                builder.AddTriangle(btmPt1, topPt0, topPt1);
            }

            result.Geometry = builder.ToMesh(false);

            return result;
        }

        private GeometryModel3D GetConeGeometry(List<Point> points, double z, double height, bool isTop)
        {
            GeometryModel3D result = new GeometryModel3D();
            MeshBuilder builder = new MeshBuilder(false, false, false);

            Point3D center = new Point3D(0, 0, z + (isTop ? height : -height));

            for (int i = 1; i < points.Count; i++)
            {
                Point3D circlePt0 = new Point3D(points[i - 1].X, points[i - 1].Y, z);
                Point3D circlePt1 = new Point3D(points[i].X, points[i].Y, z);

                if (isTop)
                {
                    builder.AddTriangle(circlePt0, circlePt1, center);
                }
                else
                {
                    builder.AddTriangle(circlePt1, circlePt0, center);
                }
            }

            result.Geometry = builder.ToMesh(false);

            return result;
        }

        /// <summary>
        /// Starts drill rotation animation.
        /// </summary>
        /// <param name="rotationCount"></param>
        /// <param name="durationInSec"></param>
        public void StartRotationAnimation(int rotationCount, double durationInSec)
        {
            // The spin transform is added once and appended last, so it rotates about the
            // world-space centre after placement; without a Transform3DGroup nothing animates.
            if (animatedRotationTransform == null && Transform is Transform3DGroup)//create rotation transform, which is always applied after any transform has been applied
            {
                Point3D pt = Transform.Transform(new Point3D(0, 0, 0));
                animatedRotationTransform = new RotateTransform3D(new AxisAngleRotation3D(new Vector3D(0, 0, 1), 0), pt.X, pt.Y, pt.Z);
                ((Transform3DGroup)Transform).Children.Add(animatedRotationTransform);
            }

            if (animatedRotationTransform != null)
            {
                //need to override, if drill is located on the bottom layer
                if (!IsTop)
                {
                    rotationCount = -rotationCount;
                }

                DoubleAnimation animation = new DoubleAnimation(0, -rotationCount * 360, new Duration(TimeSpan.FromSeconds(durationInSec)));
                // Ease-out makes the spin slow to a stop; a later call restarts from angle 0.
                animation.EasingFunction = new PowerEase() { EasingMode = EasingMode.EaseOut };

                animatedRotationTransform.Rotation.BeginAnimation(AxisAngleRotation3D.AngleProperty, animation);
            }
        }
    }
}
