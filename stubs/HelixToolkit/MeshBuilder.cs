// Stand-in for HelixToolkit.Wpf: builds triangle meshes from triangles, quads and other meshes.
using System;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    public class MeshBuilder
    {
        private readonly Point3DCollection positions = new Point3DCollection();
        private readonly Int32Collection triangleIndices = new Int32Collection();

        /// <summary>The stand-in builds positions and triangles only: no normals or texture coordinates.</summary>
        public MeshBuilder(bool generateNormals, bool generateTextureCoordinates, bool shareVertices = false)
        {
        }

        public void AddTriangle(Point3D p0, Point3D p1, Point3D p2)
        {
            var i = positions.Count;
            positions.Add(p0);
            positions.Add(p1);
            positions.Add(p2);
            triangleIndices.Add(i);
            triangleIndices.Add(i + 1);
            triangleIndices.Add(i + 2);
        }

        public void AddQuad(Point3D p0, Point3D p1, Point3D p2, Point3D p3)
        {
            AddTriangle(p0, p1, p2);
            AddTriangle(p2, p3, p0);
        }

        public void Append(MeshGeometry3D mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));
            var offset = positions.Count;
            foreach (var p in mesh.Positions)
                positions.Add(p);
            foreach (var i in mesh.TriangleIndices)
                triangleIndices.Add(i + offset);
        }

        public MeshGeometry3D ToMesh(bool freeze = false)
        {
            var mesh = new MeshGeometry3D { Positions = positions.Clone(), TriangleIndices = triangleIndices.Clone() };
            if (freeze)
                mesh.Freeze();
            return mesh;
        }
    }

    public static class MeshGeometryHelper
    {
        /// <summary>Each vertex gets the normalised sum of the normals of the triangles using it.</summary>
        public static Vector3DCollection CalculateNormals(MeshGeometry3D mesh)
        {
            var normals = new Vector3D[mesh.Positions.Count];
            for (var t = 0; t + 2 < mesh.TriangleIndices.Count; t += 3)
            {
                int i0 = mesh.TriangleIndices[t], i1 = mesh.TriangleIndices[t + 1], i2 = mesh.TriangleIndices[t + 2];
                var n = Vector3D.CrossProduct(mesh.Positions[i1] - mesh.Positions[i0], mesh.Positions[i2] - mesh.Positions[i0]);
                normals[i0] += n;
                normals[i1] += n;
                normals[i2] += n;
            }
            for (var i = 0; i < normals.Length; i++)
                normals[i].Normalize();
            return new Vector3DCollection(normals);
        }
    }

    public static class Materials
    {
        public static readonly Material Red = new DiffuseMaterial(Brushes.Red);
    }

    public static class Transform3DHelper
    {
        /// <summary>The first transform, then the second.</summary>
        public static Transform3D CombineTransform(Transform3D t1, Transform3D t2)
        {
            if (t1 == null)
                return t2 ?? Transform3D.Identity;
            if (t2 == null)
                return t1;
            var group = new Transform3DGroup();
            group.Children.Add(t1);
            group.Children.Add(t2);
            return group;
        }
    }
}
