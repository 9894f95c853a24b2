using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace Melnotro.LayerStackManager.Visualization
{
    /// <summary>
    /// 3D visualization model for surface finish, which differs from normal layers by creating
    /// caps over its conductors, which indicate what vias are connected on the same side as surface finish.
    /// </summary>
    class SurfaceFinishLayerModel : SignalLayerModel
    {
        public SurfaceFinishLayerModel(ILayer baseLayer)
            : base(baseLayer)
        {
        }

        protected override GeometryModel3D GetBoxPipeWithCutsGeometry(double width, double height, List<Point> polyline)
        {
            MeshBuilder builder = new MeshBuilder(false, false, false);

            GeometryModel3D model = new GeometryModel3D();

            //combine conductor tube with its cap 
            Point p0 = polyline[0];

            // The conductor tube comes first so that the cap is appended after it in one mesh.
            GeometryModel3D signalLayerMesh = base.GetBoxPipeWithCutsGeometry(width, height, polyline);
            builder.Append(signalLayerMesh.Geometry as MeshGeometry3D);

            GeometryModel3D capModel = GetViaCapModel(p0);
            if (capModel != null)
            {
                builder.Append(capModel.Geometry as MeshGeometry3D);
            }

            model.Geometry = builder.ToMesh(false);

            return model;
        }

        /// <summary>
        /// Gets the mesh geometry of the via cap, which is located in the center of conductor.
        /// </summary>
        private GeometryModel3D GetViaCapModel(Point center)
        {
            // The search limit is the conductor width, so a via farther from the conductor start
            // than that gets no cap.
            ViaModel viaModel = FindClosestViaModel(center, ConductorWidth);
            if (viaModel == null)
                return null;

            // The cap is a ring from the larger outer via radius out to CapRadius, one layer high.
            GeometryModel3D result = viaModel.GetTubeGeometry(Math.Max(viaModel.OuterTopRadius, viaModel.OuterBottomRadius),
                viaModel.CapRadius, Height);

            Transform3DGroup transform = Utils.GetTransform(new Vector3D(center.X, center.Y, 0), new Vector3D(1, 1, 1), 0, 0, 90);
            Utils.TransformMesh(result.Geometry as MeshGeometry3D, transform);

            return result;
        }

        private ViaModel FindClosestViaModel(Point p, double maxDist)
        {
            ViaModel result = null;
            double minDist = double.MaxValue;

            foreach (ViaModel viaModel in ViaModels)
            {
                Point3D c = viaModel.Center;

                // This is a squared distance, so it is compared against maxDist squared below;
                // for example, a via at distance 3 gives 9.
                double dist = Point.Subtract(p, new Point(c.X, c.Y)).LengthSquared;
                if (dist < minDist)
                {
                    result = viaModel;
                    minDist = dist;
                }
            }

            // When ViaModels is empty, minDist stays at double.MaxValue and null is returned.
            if (minDist <= maxDist * maxDist)
            {
                return result;
            }

            return null;
        }
    }
}
