/*
 * Builds the 3D mesh for one layer of a stack: a width-by-length slab of given height, centered on
 * the origin, with holes cut where its vias sit, and optionally painted with a generated texture.
 * Rebuild drives the work. GetBoxWithCutsGeometry outlines the rectangle, and
 * GenerateExtrudedPolygon subtracts the via contours and builds the top, bottom and side walls.
 * When Outline or Hatch is set, ApplyTextureToBox has CreateBoxTexture render an unfolded six-face
 * bitmap, then maps each mesh triangle onto the box face that points the same way. The material
 * must be assigned before texturing, because the texture colors are read from it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media.Imaging;
using System;
using Melnotro.ExtensibleLibraries.Abstractions;
using Geometry = System.Windows.Media.Geometry;

namespace Melnotro.LayerStackManager.Visualization
{
    public class LayerModel : BaseVisualModel
    {
        /// <summary>
        /// In this code Layer supplies only the name given to the geometry in Rebuild; the
        /// dimensions are stored separately on this model.
        /// </summary>
        public ILayer Layer { get; }
        /// <summary>
        /// Width runs along X, Length along Y and Height along Z, each centered on the origin; the
        /// constructor starts them at 2, 2 and 0.5.
        /// </summary>
        public double Width { get; set; }
        public double Length { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Either flag makes Rebuild apply the generated texture; Outline draws a border around
        /// each face region, Hatch covers the image with crossing diagonals.
        /// </summary>
        public bool Outline { get; set; }
        public bool Hatch { get; set; }

        /// <summary>
        /// Each via's contour is cut out of the slab when Rebuild runs, so changes to this list
        /// show up on the next Rebuild.
        /// </summary>
        public List<ViaModel> ViaModels { get; } = new List<ViaModel>();

        public LayerModel(ILayer layer)
        {
            Layer = layer;
            Width = 2;
            Length = 2;
            Height = 0.5;
        }

        /// <summary>
        /// Recreates the geometry from the current dimensions, vias and flags and replaces Content.
        /// Materials are set before texturing because ApplyTextureToBox reads the front material's
        /// color and then swaps in a textured material.
        /// </summary>
        public override void Rebuild()
        {
            var geometry3d = GetBoxWithCutsGeometry(Width, Length, Height);
            geometry3d.Material = FrontMaterial;
            geometry3d.BackMaterial = BackMaterial;
            // Tags the model with the layer name through HelixToolkit's attached Name property.
            AttachedProperties.SetName(geometry3d, Layer.Name);
            Content = geometry3d;
            if (Outline || Hatch) ApplyTextureToBox(geometry3d, Width, Length, Height, Outline, Hatch);

        }

        /// <summary>
        /// Builds the slab mesh: a rectangle centered at the origin, optionally moved within the XY
        /// plane by transform, extruded symmetrically about Z = 0 with the via holes removed.
        /// </summary>
        protected GeometryModel3D GetBoxWithCutsGeometry(double width, double length, double height, Transform3D transform = null)
        {
            var geometry3d = new GeometryModel3D();

            // The builder is created with its generation flags off; texture coordinates, when
            // needed, are added later by ApplyTextureToBox.
            var meshBuilder = new MeshBuilder(false, false, false);

            var halfWidth = width * 0.5;
            var halfLength = length * 0.5;

            var extrudedList = new List<Point>();

            // Corners run counter-clockwise seen from +Z; with that order GenerateVertSurface
            // makes outward walls, e.g. edge (hw,-hl) to (hw,hl) gives a wall with normal +X.
            extrudedList.Add(new Point(halfWidth, -halfLength));
            extrudedList.Add(new Point(halfWidth, halfLength));
            extrudedList.Add(new Point(-halfWidth, halfLength));
            extrudedList.Add(new Point(-halfWidth, -halfLength));

            if (transform != null)
            {
                for (int i = 0; i < extrudedList.Count; i++)
                {
                    // Only X and Y of each transformed corner are kept, so any Z offset or tilt
                    // out of the plane is dropped; the via contours are not passed through this
                    // transform.
                    var pretransformed = transform.Transform(new Point3D(extrudedList[i].X, extrudedList[i].Y, 0));
                    extrudedList[i] = new Point(pretransformed.X, pretransformed.Y);
                }
            }

            GenerateExtrudedPolygon(meshBuilder, extrudedList, height);

            // The mesh is left unfrozen (false) so that ApplyTextureToBox can fill its
            // TextureCoordinates afterwards.
            geometry3d.Geometry = meshBuilder.ToMesh(false);

            return geometry3d;
        }

        /// <summary>
        /// Returns one closed contour per via, sized by the larger of its outer top and bottom
        /// radius and built with its StepCount. With no vias the list is empty and the rectangle
        /// stays whole. Virtual so a derived model can cut other shapes.
        /// </summary>
        protected virtual IList<IList<Point>> GetContoursToSubtract()
        {
            var contoursToSubtract = new List<IList<Point>>();

            foreach (var viaModel in ViaModels)
            {
                contoursToSubtract.Add(viaModel.GetTransformedContourPoints(Math.Max(viaModel.OuterTopRadius, viaModel.OuterBottomRadius), viaModel.StepCount));
            }

            return contoursToSubtract;
        }
        /// <summary>
        /// Cuts the holes out of polygonToExtrude, then emits side walls for every resulting
        /// contour and a triangulated cap at +halfHeight and another at -halfHeight.
        /// </summary>
        protected void GenerateExtrudedPolygon(MeshBuilder meshBuilder, List<Point> polygonToExtrude, double height)
        {
            var halfHeight = height * 0.5;

            var contoursToSubtract = GetContoursToSubtract();

            var outputPolygon = Utils.SubtractContours(polygonToExtrude, contoursToSubtract);

            var poly = new TriangleNet.Geometry.Polygon();
            int contourIndex = 0;
            bool isHole = false;
            // The first contour of the subtraction result is taken as the outer boundary and each
            // later one as a hole, so the outline must come first; the running index is passed as
            // the contour's TriangleNet marker.
            foreach (var contour in outputPolygon)
            {
                poly.AddContour(contour.Select(p => new TriangleNet.Geometry.Vertex(p.X, p.Y)), contourIndex++, isHole, false);
                // Walls are generated for hole contours too, lining each via cut-out.
                GenerateVertSurface(meshBuilder, halfHeight, contour);
                isHole = true;
            }

            var mesher = new TriangleNet.Meshing.GenericMesher();
            var constraintOptions = new TriangleNet.Meshing.ConstraintOptions();
            // Triangulates the area inside the outer contour, minus the contours marked as holes,
            // with default constraint options.
            var mesh = mesher.Triangulate(poly, constraintOptions);

            foreach (var triangle in mesh.Triangles)
            {
                var v0 = triangle.GetVertex(0);
                var v1 = triangle.GetVertex(1);
                var v2 = triangle.GetVertex(2);

                // The top cap keeps the triangle's vertex order and the bottom cap reverses it, so
                // the two caps face opposite directions.
                meshBuilder.AddTriangle(new Point3D(v0.X, v0.Y, halfHeight), new Point3D(v1.X, v1.Y, halfHeight), new Point3D(v2.X, v2.Y, halfHeight));
                meshBuilder.AddTriangle(new Point3D(v2.X, v2.Y, -halfHeight), new Point3D(v1.X, v1.Y, -halfHeight), new Point3D(v0.X, v0.Y, -halfHeight));
            }
        }

        /// <summary>
        /// Adds two triangles per contour edge, forming a quad from -halfHeight to +halfHeight.
        /// Index i runs from 1 to Count so the last edge wraps from the final point back to
        /// contour[0]; a 4-point contour gives 4 quads, 8 triangles.
        /// </summary>
        private void GenerateVertSurface(MeshBuilder meshBuilder, double halfHeight, IList<Point> contour)
        {
            for (int i = 1; i <= contour.Count; i++)
            {
                var a = contour[i - 1];
                var b = contour[i % contour.Count];

                var bl = new Point3D(a.X, a.Y, -halfHeight);
                var br = new Point3D(b.X, b.Y, -halfHeight);
                var tr = new Point3D(b.X, b.Y, halfHeight);
                var tl = new Point3D(a.X, a.Y, halfHeight);

                // Both triangles face the right-hand side of a to b as seen from +Z, so a
                // counter-clockwise contour gets outward walls and a clockwise one inward walls.
                meshBuilder.AddTriangle(bl, br, tl);
                meshBuilder.AddTriangle(br, tr, tl);
            }
        }

        /// <summary>
        /// Names the six regions of the unfolded texture; DrawInfo.Text turns each into its label.
        /// </summary>
        protected enum FaceOrientation
        {
            Left,
            Top,
            Right,
            Bottom,
            Front,
            Back
        }

        /// <summary>
        /// One face's pixel rectangle in the texture image, plus the label text and the rotation
        /// used when face names are drawn.
        /// </summary>
        protected class DrawInfo
        {
            public FaceOrientation FaceSide { get; set; }
            public string Text
            {
                get
                {
                    // Any value outside the six names yields an empty label.
                    switch (FaceSide)
                    {
                        case FaceOrientation.Left:
                            return "LEFT";
                        case FaceOrientation.Top:
                            return "TOP";
                        case FaceOrientation.Right:
                            return "RIGHT";
                        case FaceOrientation.Bottom:
                            return "BOTTOM";
                        case FaceOrientation.Front:
                            return "FRONT";
                        case FaceOrientation.Back:
                            return "BACK";
                        default:
                            return "";
                    }
                }
            }
            public double TextRotation { get; set; }
            public Rect Rect { get; set; }
        }

        /// <summary>
        /// Pairs four box corners with four texture points, index for index, so that a point on the
        /// face can be turned into a texture coordinate.
        /// </summary>
        protected class QuadFaceInfo
        {
            public Point[] TexCoords { get; } = new Point[4];
            public Point3D[] WorldCoords { get; } = new Point3D[4];
            public Vector3D Normal
            {
                get
                {
                    // The normal follows the corner order, edge 0 to 1 crossed with edge 0 to 3;
                    // FindFaceByNormal compares triangle normals against this value.
                    var v1 = Point3D.Subtract(WorldCoords[1], WorldCoords[0]);
                    var v2 = Point3D.Subtract(WorldCoords[3], WorldCoords[0]);
                    var normal = Vector3D.CrossProduct(v1, v2);
                    normal.Normalize();
                    return normal;
                }
            }

            public double Area
            {
                get
                {
                    // Heron's formula on triangle 0-1-2, doubled, which equals the quad's area for
                    // a parallelogram: a 2 by 1 rectangle gives sides 2, 1 and √5, triangle area
                    // 1, result 2.
                    var a = (WorldCoords[0] - WorldCoords[1]).Length;
                    var b = (WorldCoords[1] - WorldCoords[2]).Length;
                    var c = (WorldCoords[2] - WorldCoords[0]).Length;

                    var s = (a + b + c) * 0.5;

                    return Math.Sqrt(s * (s - a) * (s - b) * (s - c)) * 2;
                }
            }

            /// <summary>
            /// Projects p orthogonally onto the face plane by intersecting the line through p along
            /// the normal; it returns the origin if the plane reports no intersection.
            /// </summary>
            public Point3D GetProjectedOnFacePoint(Point3D p)
            {
                var pos = WorldCoords[0];
                var proj = new Plane3D() { Normal = Normal, Position = pos };
                var intersectionPoint = proj.LineIntersection(p, p + Normal);

                if (intersectionPoint.HasValue) return intersectionPoint.Value;
                else return new Point3D();
            }

            /// <summary>
            /// Measures the projected point's distance from edge 0-3 and from edge 3-2 and divides
            /// each by its edge length. It then steps from TexCoords[3] along the two texture edges
            /// by those ratios. Corner 3 gives ratios 0,0 and TexCoords[3]; corner 0 gives 0,1 and
            /// TexCoords[0]; corner 1 gives 1,1 and TexCoords[3]+(T1-T0)+(T0-T3), which is
            /// TexCoords[1].
            /// </summary>
            public Point GetTextureCoordinatesForPoint(Point3D p)
            {
                var intersectionPoint = GetProjectedOnFacePoint(p);

                var width = (WorldCoords[0] - WorldCoords[1]).Length;
                var height = (WorldCoords[0] - WorldCoords[3]).Length;

                // Both distances are taken to lines through face edges, so the corner traces above
                // describe points lying on the face itself.
                var xaxisDistance = Utils.GetDistanceFromPointToLine(intersectionPoint, WorldCoords[0], WorldCoords[3]);
                var zaxisDistance = Utils.GetDistanceFromPointToLine(intersectionPoint, WorldCoords[2], WorldCoords[3]);

                var xaxisRatio = xaxisDistance / width;
                var zaxisRatio = zaxisDistance / height;

                var xaxisVec = (TexCoords[1] - TexCoords[0]) * xaxisRatio;
                var zaxisVec = (TexCoords[0] - TexCoords[3]) * zaxisRatio;

                var totalVec = xaxisVec + zaxisVec;

                return new Point(TexCoords[3].X + totalVec.X,
                                 TexCoords[3].Y + totalVec.Y);
            }

        }

        /// <summary>
        /// A triangle of the extruded mesh; ApplyTextureToBox reads its Normal to choose a texture
        /// region.
        /// </summary>
        protected class TriangleFaceInfo
        {
            public Point3D[] WorldCoords { get; } = new Point3D[3];
            public Vector3D Normal
            {
                get
                {
                    // The normal follows the winding 0 to 1 to 2, so it points to the side the
                    // triangle faces as it was added to the mesh.
                    var v1 = Point3D.Subtract(WorldCoords[1], WorldCoords[0]);
                    var v2 = Point3D.Subtract(WorldCoords[2], WorldCoords[0]);
                    var normal = Vector3D.CrossProduct(v1, v2);
                    normal.Normalize();
                    return normal;
                }
            }
            public double Area
            {
                get
                {
                    var a = (WorldCoords[0] - WorldCoords[1]).Length;
                    var b = (WorldCoords[1] - WorldCoords[2]).Length;
                    var c = (WorldCoords[2] - WorldCoords[0]).Length;

                    var s = (a + b + c) * 0.5;

                    // Plain Heron's formula, not doubled as in QuadFaceInfo.
                    return Math.Sqrt(s * (s - a) * (s - b) * (s - c));
                }
            }
        }

        /// <summary>
        /// Result of CreateBoxTexture: the rendered bitmap brush and the six faces that point into
        /// it.
        /// </summary>
        protected class TextureInfo
        {
            public List<QuadFaceInfo> Faces { get; } = new List<QuadFaceInfo>();
            public ImageBrush Image { get; set; }

            public QuadFaceInfo FindFaceByNormal(Vector3D normal)
            {
                foreach (var face in Faces)
                {
                    // Vector3D.AngleBetween returns degrees and the tolerance is double.Epsilon,
                    // so only an essentially exact direction match counts; the first matching face
                    // wins, and null means none matched.
                    if (Vector3D.AngleBetween(face.Normal, normal) <= double.Epsilon) return face;
                }
                return null;
            }
        }

        /// <summary>
        /// Hook for derived models to draw extra content. It runs last inside the drawing context,
        /// so it paints over background, hatch, outline and labels, and receives the pixel size and
        /// the six face rectangles.
        /// </summary>
        protected virtual void DrawTexture(DrawingContext drawingContext,
            int imageWidth, int imageHeight, List<DrawInfo> drawList)
        { }

        /// <summary>
        /// Renders an unfolded box, a cross of six rectangles, into one bitmap and records for each
        /// face its world corners and the matching normalized texture corners.
        /// </summary>
        private TextureInfo CreateBoxTexture(double width, double length, double height, bool outline, bool hatch,
            Color backgroundColor, Color outlineColor, Color hatchColor, bool nameFaces = false)
        {
            var maxSize = new[]{width,length,height}.Max();
            // The largest dimension maps to 512 pixels: with the defaults 2, 2 and 0.5 the scale
            // is 256, giving face sizes 512, 512 and 128 pixels and a 1282 by 770 image.
            var imageScale = 512 / maxSize;

            var imageWidth = (int)Math.Round(width*imageScale);
            var imageLength = (int)Math.Round(length*imageScale);
            var imageHeight = (int)Math.Round(height*imageScale);

            // The middle row holds Left, Top, Right and Bottom side by side, with Back above Top
            // and Front below it; the extra 2 pixels leave the 1-pixel offsetPixels margin on
            // every side.
            var totalImageWidth = imageHeight*2 + imageLength*2 + 2;
            var totalImageHeight = imageHeight*2 + imageWidth + 2;

            var halfWidth = width*0.5;
            var halfLength = length*0.5;
            var halfHeight = height*0.5;

            const int offsetPixels = 1;

            var result = new TextureInfo();

            var drawList = new List<DrawInfo>();

            DrawInfo di;
            di = new DrawInfo();

            // Left is the -Y side of the box. Its rect is imageHeight wide and imageWidth tall
            // because the face's X extent runs down the image, and its label is turned 90 degrees
            // to match.
            di.Rect = new Rect(0 + offsetPixels, imageHeight + offsetPixels, imageHeight, imageWidth);
            di.FaceSide = FaceOrientation.Left;
            di.TextRotation = 90;
            drawList.Add(di);

            var quadFace = new QuadFaceInfo();
            // Texture corners are pixel positions divided by the total image size, giving 0 to 1
            // coordinates, in the same order as the world corners set below.
            quadFace.TexCoords[0] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(-halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[1] = new Point3D(+halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[2] = new Point3D(+halfWidth, -halfLength, +halfHeight);
            quadFace.WorldCoords[3] = new Point3D(-halfWidth, -halfLength, +halfHeight);

            result.Faces.Add(quadFace);

            di = new DrawInfo();

            // Top is the +Z face, with normal (0,0,1).
            di.Rect = new Rect(imageHeight + offsetPixels, imageHeight + offsetPixels, imageLength, imageWidth);
            di.FaceSide = FaceOrientation.Top;
            di.TextRotation = 0;
            drawList.Add(di);

            quadFace = new QuadFaceInfo();
            quadFace.TexCoords[0] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(+halfWidth, -halfLength, +halfHeight);
            quadFace.WorldCoords[1] = new Point3D(+halfWidth, +halfLength, +halfHeight);
            quadFace.WorldCoords[2] = new Point3D(-halfWidth, +halfLength, +halfHeight);
            quadFace.WorldCoords[3] = new Point3D(-halfWidth, -halfLength, +halfHeight);

            result.Faces.Add(quadFace);

            di = new DrawInfo();

            // Right is the +Y side of the box.
            di.Rect = new Rect(imageHeight + imageLength + offsetPixels, imageHeight + offsetPixels, imageHeight, imageWidth);
            di.FaceSide = FaceOrientation.Right;
            di.TextRotation = -90;
            drawList.Add(di);

            quadFace = new QuadFaceInfo();
            quadFace.TexCoords[0] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(+halfWidth, +halfLength, -halfHeight);
            quadFace.WorldCoords[1] = new Point3D(-halfWidth, +halfLength, -halfHeight);
            quadFace.WorldCoords[2] = new Point3D(-halfWidth, +halfLength, +halfHeight);
            quadFace.WorldCoords[3] = new Point3D(+halfWidth, +halfLength, +halfHeight);

            result.Faces.Add(quadFace);

            di = new DrawInfo();

            // Bottom is the -Z face, placed at the right end of the middle row.
            di.Rect = new Rect(imageHeight * 2 + imageLength + offsetPixels, imageHeight + offsetPixels, imageLength, imageWidth);
            di.FaceSide = FaceOrientation.Bottom;
            di.TextRotation = 0;
            drawList.Add(di);

            quadFace = new QuadFaceInfo();
            quadFace.TexCoords[0] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(+halfWidth, +halfLength, -halfHeight);
            quadFace.WorldCoords[1] = new Point3D(+halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[2] = new Point3D(-halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[3] = new Point3D(-halfWidth, +halfLength, -halfHeight);

            result.Faces.Add(quadFace);



            di = new DrawInfo();

            // Back is the -X side, drawn above Top with its label turned upside down.
            di.Rect = new Rect(imageHeight + offsetPixels, 0 + offsetPixels, imageLength, imageHeight);
            di.FaceSide = FaceOrientation.Back;
            di.TextRotation = 180;
            drawList.Add(di);

            quadFace = new QuadFaceInfo();
            quadFace.TexCoords[0] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(-halfWidth, +halfLength, -halfHeight);
            quadFace.WorldCoords[1] = new Point3D(-halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[2] = new Point3D(-halfWidth, -halfLength, +halfHeight);
            quadFace.WorldCoords[3] = new Point3D(-halfWidth, +halfLength, +halfHeight);

            result.Faces.Add(quadFace);

            di = new DrawInfo();

            // Front is the +X side below Top; ApplyTextureToBox uses this face for triangles whose
            // normal matches no face.
            di.Rect = new Rect(imageHeight + offsetPixels, imageHeight +imageWidth+ offsetPixels, imageLength, imageHeight);
            di.FaceSide = FaceOrientation.Front;
            di.TextRotation = 0;
            drawList.Add(di);

            quadFace = new QuadFaceInfo();
            quadFace.TexCoords[0] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[1] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Bottom / totalImageHeight);
            quadFace.TexCoords[2] = new Point(di.Rect.Right / totalImageWidth, di.Rect.Top / totalImageHeight);
            quadFace.TexCoords[3] = new Point(di.Rect.Left / totalImageWidth, di.Rect.Top / totalImageHeight);

            quadFace.WorldCoords[0] = new Point3D(+halfWidth, -halfLength, -halfHeight);
            quadFace.WorldCoords[1] = new Point3D(+halfWidth, +halfLength, -halfHeight);
            quadFace.WorldCoords[2] = new Point3D(+halfWidth, +halfLength, +halfHeight);
            quadFace.WorldCoords[3] = new Point3D(+halfWidth, -halfLength, +halfHeight);

            result.Faces.Add(quadFace);



            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
            {
                // The clip keeps the long hatch lines inside the bitmap.
                drawingContext.PushClip(new RectangleGeometry(new Rect(0,0,totalImageWidth, totalImageHeight)));

                var brush = new SolidColorBrush(backgroundColor);
                drawingContext.DrawRectangle(brush, null, new Rect(0,0, totalImageWidth, totalImageHeight));

                if (hatch)
                {
                    var hatchPen = new Pen(new SolidColorBrush(hatchColor), 1.0);
                    // Lines every 20 pixels run from the top edge toward the left and from the top
                    // edge toward the right, forming a cross-hatch. i goes up to width plus height
                    // so the diagonals sweep the whole image, e.g. below 2052 for 1282 by 770.
                    for (int i = 20; i < totalImageWidth + totalImageHeight; i += 20)
                    {
                        drawingContext.DrawLine(hatchPen, new Point(i, 0), new Point(0, i));
                        drawingContext.DrawLine(hatchPen, new Point(totalImageWidth - i, 0), new Point(totalImageWidth, i));
                    }
                }

                if (outline)
                {
                    var pen = new Pen(new SolidColorBrush(outlineColor),2.0);

                    foreach (var ri in drawList)
                    {
                        // Each face rectangle gets a 2-pixel border, which marks the box edges
                        // once the texture is mapped.
                        drawingContext.DrawRectangle(null, pen, ri.Rect);
                    }
                }

                if (nameFaces)
                {
                    foreach (var ri in drawList)
                    {
                        var text = Utils.CreateText(ri.Text, 20, Colors.Black, false, "Arial");
                        var txtCenter = new Point((ri.Rect.Left+ri.Rect.Right) * .5f, (ri.Rect.Top + ri.Rect.Bottom) * .5f);
                        var offset = new Vector(0, -text.Height * 0.5);
                        // Each label is rotated by TextRotation about its rectangle's center and
                        // shifted up by half its height.
                        drawingContext.PushTransform(new RotateTransform(ri.TextRotation, txtCenter.X, txtCenter.Y));
                        drawingContext.DrawText(text, txtCenter + offset);
                        drawingContext.Pop();
                    }
                }


                DrawTexture(drawingContext, totalImageWidth, totalImageHeight, drawList);
            }

            // At 96 DPI one device-independent unit is one pixel, so the rectangle coordinates
            // above are bitmap pixels.
            var bitmap = new RenderTargetBitmap(totalImageWidth, totalImageHeight, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(drawingVisual);

            var brushImage = new ImageBrush();
            brushImage.Stretch = Stretch.Fill;
            // Absolute viewport units keep the brush's default 0 to 1 viewport in
            // texture-coordinate space, so the normalized coordinates address the bitmap directly
            // rather than the mesh's coordinate bounds.
            brushImage.ViewportUnits = BrushMappingMode.Absolute;
            brushImage.ImageSource = bitmap;

            result.Image = brushImage;

            return result;
        }

        /// <summary>
        /// Replaces the model's material with the generated texture and writes one texture
        /// coordinate per mesh position.
        /// </summary>
        protected void ApplyTextureToBox(GeometryModel3D model, double width, double length, double height, bool outline, bool hatch)
        {
            var mesh = model.Geometry as MeshGeometry3D;
            // Only a MeshGeometry3D carries texture coordinates; any other geometry is left
            // untouched.
            if (mesh == null) return;

            // The current material's color becomes the background, with outline and hatch colors
            // derived from it using darkening factors 0.25 and 0.5.
            var modelColor = MaterialFactory.GetMaterialColor(model.Material);
            var outlineColor = Utils.GetDarkerColor(modelColor, 0.25);
            var hatchColor = Utils.GetDarkerColor(modelColor, 0.5);

            var texInfo = CreateBoxTexture(width, length, height, outline, hatch, modelColor, outlineColor, hatchColor);

            // The +X (Front) face is the fallback for triangles whose normal matches no box face,
            // such as slanted walls around via holes.
            var defaultQuad = texInfo.FindFaceByNormal(new Vector3D(1, 0, 0));
            if (defaultQuad == null) return;

            // Clearing first keeps the coordinates aligned one-to-one with Positions.
            mesh.TextureCoordinates.Clear();

            var face = new TriangleFaceInfo();

            // Positions are read three at a time as one triangle, which relies on the mesh listing
            // each triangle's three corners consecutively.
            for (int iTri = 0; iTri < mesh.Positions.Count / 3; iTri++)
            {
                for (int iPoint = 0; iPoint < 3; iPoint++)
                    face.WorldCoords[iPoint] = mesh.Positions[iTri * 3 + iPoint];
                // A triangle takes the region of the box face pointing the same way; e.g. a wall
                // on x = +halfWidth has normal (1,0,0) and takes the Front region.
                var quad = texInfo.FindFaceByNormal(face.Normal);

                if (quad == null)
                    quad = defaultQuad;

                // Each corner is projected onto the chosen face's plane before mapping, so its
                // coordinate lands inside that face's image region.
                foreach (var texCoord in face.WorldCoords)
                    mesh.TextureCoordinates.Add(quad.GetTextureCoordinatesForPoint(texCoord));
            }

            // Only the front material is replaced; BackMaterial keeps the plain material Rebuild
            // gave it.
            var brush = new DiffuseMaterial(texInfo.Image);
            model.Material = brush;
        }
    }
}
