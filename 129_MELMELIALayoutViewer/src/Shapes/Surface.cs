/*
 * Builds a surface shape by tracing each polygon of an ODB surface into one Direct2D path, with
 * one figure per polygon. Plain points become straight segments and curved points become arc
 * segments. No transform is applied, so the path stays in the surface's own coordinates and Centre
 * stays zero.
 */
using System.Collections.Generic;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Surface : Shape
    {
        
        #region Constructors ----------------------------------------------------------------------

        public Surface(SDXD2D.Factory factory, MELMELIA.Odb.Features.Surface odbSurface) : base (odbSurface)
        {
            var geometry = new SDXD2D.PathGeometry(factory);
            var gs = geometry.Open();
            
            foreach (Polygon polygon in odbSurface)
            {
                List<Polygon.Point> polygonPoints = polygon.Points;
                // Every polygon must hold at least one point; an empty one makes this index throw.
                Polygon.Point firstPoint = polygonPoints[0];
                gs.BeginFigure(new SharpDX.Vector2(firstPoint.EndPoint.X, firstPoint.EndPoint.Y),
                    SDXD2D.FigureBegin.Filled);

                // The previous end point is kept because the arc helper needs the start of each
                // curve as well as its end and centre.
                var prevPoint = firstPoint.EndPoint;
                for (int i = 1; i < polygonPoints.Count; i++)
                {
                    if (polygonPoints[i].CurveType == CurveType.None)
                    {
                        gs.AddLine(new SharpDX.Vector2(polygonPoints[i].EndPoint.X 
                                                     , polygonPoints[i].EndPoint.Y));
                    }
                    else
                    {
                        // One curved point may produce several arc segments, and they are added in
                        // order.
                        var arcSegments = Arc.GetArcSegments(prevPoint,
                                                             polygonPoints[i].EndPoint, 
                                                             polygonPoints[i].CentrePoint,
                                                             polygonPoints[i].CurveType);

                        foreach (SDXD2D.ArcSegment arc in arcSegments)
                        {
                            gs.AddArc(arc);
                        }
                    }
                    prevPoint = polygonPoints[i].EndPoint;
                }
                gs.EndFigure(SDXD2D.FigureEnd.Open);
            }

            gs.Close();
            Geometry = geometry;
        }

        #endregion

    }
}
