namespace CSharpPlugin.PCBLoad.Board.Utils.Regions
{
    using ClipperLib;
    using F3Dutils;
    using LibTessDotNet.Double;
    using Newtonsoft.Json.Linq;
    using RT_PCB;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Sorts board geometry among the board regions. With exactly one region every lookup returns
    /// that region's UID and no region tables are built, so regions and regionsNet stay null in
    /// that case.
    /// </summary>
    public class RegionsHelper
    {
        private Dictionary<int, Region> regions;
        private RegionsNet regionsNet;

        /// <summary>
        /// Returned by the point lookups for "no region"; the code itself compares against the
        /// literal -1, so this value must stay -1.
        /// </summary>
        public const int NOREGION = -1;
        /// <summary>
        /// Marks a part that touches more than one region or a region border; callers clip such
        /// parts per region instead of assigning them whole.
        /// </summary>
        public const int SEVERALREGIONS = -2;

        public bool SingleRegion
        {
            get;
            private set;
        } = false;

        private int singleRegionInternalUID = -1;

        /// <summary>
        /// Constructor for RegionsHelper. If there is only one region, it is used for every lookup; otherwise the regions are calculated.
        /// </summary>
        /// <param name="boardRegions"></param>
        public RegionsHelper(List<PCBLoad.Board.Items.BoardRegion> boardRegions)
        {
            // An empty list also takes the multi-region path and builds empty tables, so every
            // later lookup then finds no region.
            if (boardRegions.Count == 1)
            {
                SingleRegion = true;
                this.singleRegionInternalUID = boardRegions.First().InternalUID;
            }
            else
            {
                SingleRegion = false;
                CalculateRegions(boardRegions);
            }
        }

        /// <summary>
        /// Calculates the regions and stores them in a dictionary using RegionID as the key.
        /// </summary>
        /// <param name="boardRegions">Unparsed regions retrieved from the Melnotro Designer API.</param>
        private void CalculateRegions(List<PCBLoad.Board.Items.BoardRegion> boardRegions)
        {
            // Initializing region dictionary.
            this.regions = new Dictionary<int, Region>();

            // For each board region, converts them to the appropriate equivalent class and adds it to the dictionary.
            foreach (var boardRegion in boardRegions)
            {
                // List to store clipping contours of the converted board region.
                List<List<ContourPoint>> outerRegions = new List<List<ContourPoint>>();

                // For each board region contour.
                foreach (PCBLoad.Board.Items.BoardRegion.BoardRegionContour boardRegionOuterContour in boardRegion.Contours)
                {
                    // List to store a set clipping contour of the current board region.
                    List<ContourPoint> contourVertices = new List<ContourPoint>();

                    // For each board point.
                    foreach (PCBLoad.Board.Items.BoardPoint boardPoint in boardRegionOuterContour.Points)
                    {
                        // Create an equivalent contour point for the current board point.
                        ContourPoint contourPoint = new ContourPoint(boardPoint.X, boardPoint.Y);
                        // Add the created contour point to the list.
                        contourVertices.Add(contourPoint);
                    }

                    // Add the generated list of contour points to the list.
                    outerRegions.Add(contourVertices);
                }

                // Create a new region with the generated region for the current board region and add the created region to the dictionary.
                Region region = new Region(outerRegions, boardRegion.InternalUID);
                // Dictionary.Add throws if two board regions share an InternalUID.
                this.regions.Add(region.InternalUID, region);
            }

            // Create a region net with the generated dictionary.
            this.regionsNet = new RegionsNet(regions);
        }

        /// <summary>
        /// Gets the Region corresponding to the given Internal UID.
        /// </summary>
        /// <param name="internalRegionUID">Internal UID of the given Region.</param>
        /// <returns>The Region corresponding to the given ID, null if no Region matches the given Internal UID.</returns>
        public Region GetRegion(int internalRegionUID)
        {
            if (regions.TryGetValue(internalRegionUID, out Region region) == false)
            {
                return null;
            }

            return region;
        }

        /// <summary>
        /// Gets the region which contains the pos.
        /// </summary>
        /// <param name="pos">The point.</param>
        /// <param name="findNearest">Find nearest region when "pos" is not in any regions</param>
        /// <returns>The region's internal UID</returns>
        public int GetRegion(TVecI2 pos, bool findNearest = true)
        {
            return GetRegion(pos.x, pos.y, findNearest);
        }

        /// <summary>
        /// Gets the region which contains the point xy.
        /// </summary>
        /// <param name="x">The point's coordinate along x-axis</param>
        /// <param name="y">The point's coordinate along y-axis</param>
        /// <returns>The region's internal UID</returns>
        public int GetRegion(int x, int y, bool findNearest = true)
        {
            // For single region
            if (SingleRegion == true)
            {
                return this.singleRegionInternalUID;
            }

            // For several regions
            Region intersectedRegion = regionsNet.GetCell(x, y).GetRegion(x, y);
            
            // If the point is in a region
            if (intersectedRegion != null)
            {
                return intersectedRegion.InternalUID;
            }
            else  // If the point is not in any region, find the nearest region.
            {
                if (!findNearest)
                {
                    return -1;
                }
                else 
                {
                    // Linear scan over all regions, used only when the point lies outside every
                    // region.
                    double minDistance = double.MaxValue;
                    Region res = null;
                    foreach (var region in regions.Values)
                    {
                        double distance = region.GetOuterDistance(x, y);
                        // Strict comparison, so on equal distances the region met first in
                        // dictionary order wins.
                        if (minDistance > distance)
                        {
                            minDistance = distance;
                            res = region;
                        }
                    }

                    // For the point with infinitely long distance to all regions.
                    if (res == null)
                    {
                        return -1;
                    }

                    return res.InternalUID;
                }
            }
        }

        /// <summary>
        /// Determines which region the given points belong to and returns the internal UID of the region, but does not allow points to cross regions. 
        /// </summary>
        /// <param name="radius">Radius around each point that must not intersect the region's border.</param>
        /// <param name="points"></param>
        /// <returns>The region's internal UID</returns>
        public int GetPointsRegion(float radius, params PCBLoad.Board.Items.BoardPoint[] points)
        {
            // An empty point set belongs to no region.
            if (points.Length < 1)
            {
                return -1;
            }
            else
            {
                int x = points[0].X;
                int y = points[0].Y;
                // findNearest is off so a point outside all regions is reported as crossing, not
                // snapped to a neighbour.
                int regionInternalUID1 = GetRegion(x, y, false);
                // For single region
                if (SingleRegion == true)
                {
                    return regionInternalUID1;
                }
                // if this point is nor in any regions
                if (regionInternalUID1 == -1)
                {
                    return SEVERALREGIONS;
                }

                var region = regions[regionInternalUID1];

                // A point inside the region whose radius reaches the border still spans regions,
                // for example a track edge crossing a seam.
                if (region.IsCircleIntersects(x, y, radius) == true)
                {
                    return SEVERALREGIONS;
                }
                else
                {
                    // Starts at 1 because the first point was already checked against both rules.
                    for (int i = 1; i < points.Length; i++)
                    {
                        x = points[i].X;
                        y = points[i].Y;

                        // if this point is not in the same region with other points
                        if (regionInternalUID1 != GetRegion(x, y, false))
                        {
                            return SEVERALREGIONS;
                        }
                        else
                        {
                            // if intersects
                            if (region.IsCircleIntersects(x, y, radius) == true)
                            {
                                return SEVERALREGIONS;
                            }
                        }
                    }

                    return regionInternalUID1;
                }
            }
        }

        /// <summary>
        /// Like the radius overload but with no border test; coordinates are truncated to int. The
        /// first point is checked again by the loop, which is harmless.
        /// </summary>
        public int GetPointsRegion(List<PCBLoad.Board.Items.BoardGeometryPointF> points)
        {
            if (points.Count < 1)
            {
                return -1;
            }
            var first = points.First();
            int x = (int)first.X;
            int y = (int)first.Y;
            int regionInternalUID1 = GetRegion(x, y, false);
            if (regionInternalUID1 == -1)
            {
                return SEVERALREGIONS;
            }
            else
            {
                foreach (var point in points)
                {
                    x = (int)point.X;
                    y = (int)point.Y;

                    // if this point is not in the same region with other points
                    if (regionInternalUID1 != GetRegion(x, y, false))
                    {
                        return SEVERALREGIONS;
                    }
                }

                return regionInternalUID1;
            }
        }

        public int GetBoardGeometryItemRegions(PCBLoad.Board.Items.BoardGeometryItemPartUni uni)
        {
            var center = new SharpDX.Vector2(uni.ArgPosX, uni.ArgPosY);
            // The corner radius is taken off both sizes so the four corners are the centres of the
            // rounding circles; for example size 100 with radius 10 gives a half-extent of 40.
            float dirX = uni.ArgSizeX - 2 * uni.ArgRadius;
            SharpDX.Vector2 argDirX = new SharpDX.Vector2(uni.ArgDirX * dirX * 0.5f, uni.ArgDirY * dirX * 0.5f);
            float dirY = uni.ArgSizeY - 2 * uni.ArgRadius;
            // Perpendicular to the direction vector, (dirY, -dirX), which spans the second axis of
            // the rotated shape.
            SharpDX.Vector2 argDirY = new SharpDX.Vector2(uni.ArgDirY * dirY * 0.5f, -uni.ArgDirX * dirY * 0.5f);

            var p0 = center + argDirX + argDirY;
            var p1 = center + argDirX - argDirY;
            var p2 = center - argDirX - argDirY;
            var p3 = center - argDirX + argDirY;

            PCBLoad.Board.Items.BoardPoint point0 = new PCBLoad.Board.Items.BoardPoint((int)p0.X, (int)p0.Y, 0);
            PCBLoad.Board.Items.BoardPoint point1 = new PCBLoad.Board.Items.BoardPoint((int)p1.X, (int)p1.Y, 0);
            PCBLoad.Board.Items.BoardPoint point2 = new PCBLoad.Board.Items.BoardPoint((int)p2.X, (int)p2.Y, 0);
            PCBLoad.Board.Items.BoardPoint point3 = new PCBLoad.Board.Items.BoardPoint((int)p3.X, (int)p3.Y, 0);
            
            // Passing the corner radius as the circle radius makes the rounded outline, not just
            // the inner rectangle, stay clear of region borders.
            return GetPointsRegion(uni.ArgRadius, point0, point1, point2, point3);
        }

        public int GetBoardGeometryItemRegions(PCBLoad.Board.Items.BoardGeometryItemPartArc arc)
        {
            // An arc is placed by its centre alone and uses nearest-region fallback, so it is
            // never reported as spanning regions.
            return GetRegion((int)arc.ArgCenterX, (int)arc.ArgCenterY);
        }

        public int GetBoardGeometryItemRegions(PCBLoad.Board.Items.BoardGeometryItemPartPoly poly)
        {
            return GetPointsRegion(poly.Vertices);
        }

        public int GetBoardGeometryItemRegions(PCBLoad.Board.Items.BoardGeometryItemPartTrack track)
        {
            // Half the width is the distance from the centreline to the track edge. Integer
            // division truncates, so a width of 5 gives 2.
            return GetPointsRegion(track.Width / 2, track.PointFrom, track.PointTo);
        }

        /// <summary>
        /// The Center variants use the nearest-region fallback, so they only return -1 when no
        /// region has a finite distance, or when the region is missing.
        /// </summary>
        public int GetBoardGeometryItemCenterRegions(PCBLoad.Board.Items.BoardGeometryItemPartUni uni)
        {
            return GetRegion((int)uni.ArgPosX, (int)uni.ArgPosY);
        }

        public int GetBoardGeometryItemCenterRegions(PCBLoad.Board.Items.BoardGeometryItemPartArc arc)
        {
            return GetRegion((int)arc.ArgCenterX, (int)arc.ArgCenterY);
        }

        public int GetBoardGeometryItemCenterRegions(PCBLoad.Board.Items.BoardGeometryItemPartPoly poly)
        {
            if (poly.Vertices.Count == 0)
            {
                return -1;
            }
            // The float sums lose precision for large coordinates or many vertices; the vertex
            // average is not the true area centroid.
            float x = 0;
            float y = 0;
            foreach (var vertex in poly.Vertices)
            {
                x += vertex.X;
                y += vertex.Y;
            }
            float oneCount = 1.0f / poly.Vertices.Count;
            return GetRegion((int)(x * oneCount), (int)(y * oneCount));
        }

        public int GetBoardGeometryItemCenterRegions(PCBLoad.Board.Items.BoardGeometryItemPartTrack track)
        {
            // Integer average; the sum of the two coordinates can overflow int for coordinates
            // near the int limits.
            return GetRegion((track.PointFrom.X + track.PointTo.X) / 2, (track.PointFrom.Y + track.PointTo.Y) / 2);
        }

        /// <summary>
        /// Filters the given BoardGeometryItem by region, using the center of each part.
        /// Parts whose center lies outside all regions are assigned to the nearest region.
        /// </summary>
        /// <param name="geomItem">The BoardGeometryItem to filter.</param>
        /// <returns>All the Items filtered and sorted by region.</returns>
        public Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem> FindNegativeItemRegions(PCBLoad.Board.Items.BoardGeometryItem geomItem)
        {
            // Assigns whole parts by their centre and never clips them.
            Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem> result = new Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem>();

            // For single region
            if (SingleRegion == true)
            {
                result.Add(this.singleRegionInternalUID, geomItem);
                return result;
            }

            // Every region gets an entry, even an empty one, so the indexers below always find the
            // key.
            foreach (var region in regions.Keys)
            {
                PCBLoad.Board.Items.BoardGeometryItem newItem = new PCBLoad.Board.Items.BoardGeometryItem
                {
                    Unis = new List<PCBLoad.Board.Items.BoardGeometryItemPartUni>(),
                    Arcs = new List<PCBLoad.Board.Items.BoardGeometryItemPartArc>(),
                    Polis = new List<PCBLoad.Board.Items.BoardGeometryItemPartPoly>(),
                    Tracks = new List<PCBLoad.Board.Items.BoardGeometryItemPartTrack>()
                };
                result.Add(region, newItem);
            }

            if (geomItem.Unis != null)
            {
                foreach (var uni in geomItem.Unis)
                {
                    int regionsID = GetBoardGeometryItemCenterRegions(uni);
                    if (regionsID != -1)
                    {
                        result[regionsID].Unis.Add(uni);
                    }
                }
            }

            if (geomItem.Arcs != null)
            {
                foreach (var arc in geomItem.Arcs)
                {
                    int regionsID = GetBoardGeometryItemCenterRegions(arc);
                    if (regionsID != -1)
                    {
                        result[regionsID].Arcs.Add(arc);
                    }
                }
            }

            if (geomItem.Polis != null)
            {
                foreach (var poli in geomItem.Polis)
                {
                    int regionsID = GetBoardGeometryItemCenterRegions(poli);
                    if (regionsID != -1)
                    {
                        result[regionsID].Polis.Add(poli);
                    }
                }
            }

            if (geomItem.Tracks != null)
            {
                foreach (var track in geomItem.Tracks)
                {
                    int regionsID = GetBoardGeometryItemCenterRegions(track);
                    if (regionsID != -1)
                    {
                        result[regionsID].Tracks.Add(track);
                    }
                }
            }

            return result;
        }

        public int FindNegativeTrackRegions(PCBLoad.Board.Items.BoardGeometryItemPartTrack track)
        {
            return GetBoardGeometryItemCenterRegions(track);
        }

        public int FindPositiveTrackRegion(PCBLoad.Board.Items.BoardGeometryItemPartTrack track)
        {
            // For single region
            if (SingleRegion == true)
            {
                return this.singleRegionInternalUID;
            }

            return GetBoardGeometryItemRegions(track);
        }

        /// <summary>
        /// Clips the track outline against each region and keeps only the regions where the clipped
        /// result has triangles.
        /// </summary>
        public Dictionary<int, PCBLoad.Board.Items.BoardGeometryItemPartPoly> FindPositiveTrackRegionsContour(PCBLoad.Board.Items.BoardGeometryItemPartTrack track)
        {
            List<List<IntPoint>>uniIntContours  = new List<List<IntPoint>>();
            // Getting the contours of the track's equivalent uni primitive.
            List<PCBLoad.Board.Items.BoardGeometryPointF> uniContour = MathUtilities.FindUniContour(MathUtilities.TrackToUni(track));
            uniIntContours.Add(PCBLoad.Board.Items.BoardGeometryPointF.ToIntVertices(uniContour));
            Dictionary<int, PCBLoad.Board.Items.BoardGeometryItemPartPoly> result = new Dictionary<int, PCBLoad.Board.Items.BoardGeometryItemPartPoly>();

            // For single region the whole track lies in it, so its outline is clipped by itself
            // only to be triangulated.
            if (SingleRegion == true)
            {
                result.Add(this.singleRegionInternalUID, MathUtilities.CorrectBoardGeometryItemByRegion(uniIntContours, uniIntContours));
                return result;
            }

            foreach (var boardRegion in regions.Values)
            {
                // Clipping the uni with the region.
                var item = MathUtilities.CorrectBoardGeometryItemByRegion(uniIntContours, boardRegion.ClippingContours);
                // An empty index list means the clip produced no area in this region.
                if (item.Indices != null && item.Indices.Count != 0)
                {
                    result.Add(boardRegion.InternalUID, item);
                }
            }

            return result;
        }

        /// <summary>
        /// Filters the given BoardGeometryItem by region.
        /// Also corrects any outlying vertices and breaks each contour corresponding to a specific region into individual triangles,
        /// which is then added to the PolyItem of that specific region.
        /// </summary>
        /// <param name="geomItem">The BoardGeometryItem to filter.</param>
        /// <returns>All the Items filtered and sorted by region.</returns>
        public Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem> FindPositiveItemRegions(PCBLoad.Board.Items.BoardGeometryItem geomItem)
        {
            // Parts wholly inside one region are kept as they are; parts that cross a border are
            // turned into clipped, triangulated polygons for each region.
            Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem> result = new Dictionary<int, PCBLoad.Board.Items.BoardGeometryItem>();

            // For single region
            if (SingleRegion == true)
            {
                result.Add(this.singleRegionInternalUID, geomItem);
                return result;
            }

            foreach (var region in regions.Keys)
            {
                PCBLoad.Board.Items.BoardGeometryItem newItem = new PCBLoad.Board.Items.BoardGeometryItem
                {
                    Unis = new List<PCBLoad.Board.Items.BoardGeometryItemPartUni>(),
                    Arcs = new List<PCBLoad.Board.Items.BoardGeometryItemPartArc>(),
                    Polis = new List<PCBLoad.Board.Items.BoardGeometryItemPartPoly>(),
                    Tracks = new List<PCBLoad.Board.Items.BoardGeometryItemPartTrack>()
                };
                result.Add(region, newItem);
            }

            // Creating a BoardGeometryItem to store the items that lie across several regions.
            PCBLoad.Board.Items.BoardGeometryItem vertexRmdr = new PCBLoad.Board.Items.BoardGeometryItem
            {
                Unis = new List<PCBLoad.Board.Items.BoardGeometryItemPartUni>(),
                Arcs = new List<PCBLoad.Board.Items.BoardGeometryItemPartArc>(),
                Polis = new List<PCBLoad.Board.Items.BoardGeometryItemPartPoly>(),
                Tracks = new List<PCBLoad.Board.Items.BoardGeometryItemPartTrack>()
            };


            if (geomItem.Unis != null)
            {
                foreach (var uni in geomItem.Unis)
                {
                    int regionID = GetBoardGeometryItemRegions(uni);
                    if (regionID == SEVERALREGIONS)
                    {
                        vertexRmdr.Unis.Add(uni);
                    }
                    else if (regionID != -1)
                    {
                        result[regionID].Unis.Add(uni);
                    }
                }
            }

            if (geomItem.Arcs != null)
            {
                foreach (var arc in geomItem.Arcs)
                {
                    int regionID = GetBoardGeometryItemRegions(arc);
                    if (regionID == SEVERALREGIONS)
                    {
                        vertexRmdr.Arcs.Add(arc);

                    }
                    else if (regionID != -1)
                    {
                        result[regionID].Arcs.Add(arc);
                    }
                }
            }

            if (geomItem.Polis != null)
            {
                foreach (var poli in geomItem.Polis)
                {
                    int regionID = GetBoardGeometryItemRegions(poli);
                    if (regionID == SEVERALREGIONS)
                    {
                        vertexRmdr.Polis.Add(poli);
                    }
                    else if (regionID != -1)
                    {
                        result[regionID].Polis.Add(poli);
                    }
                }
            }

            if (geomItem.Tracks != null)
            {
                foreach (var track in geomItem.Tracks)
                {
                    int regionID = GetBoardGeometryItemRegions(track);
                    if (regionID == SEVERALREGIONS)
                    {
                        vertexRmdr.Tracks.Add(track);
                    }
                    else if (regionID != -1)
                    {
                        result[regionID].Tracks.Add(track);
                    }
                }
            }

            // If vertexRmdr is empty, end the method prematurely
            if(vertexRmdr.IsEmpty())
            {
                return result;
            }

            // Getting the contours of all the items present in vertexRmdr.
            List<List<ClipperLib.IntPoint>> itemContours = MathUtilities.FindItemIntContour(vertexRmdr);

            // Repeating the following process for each region:
            foreach (var boardRegion in regions.Values)
            {
                // Clipping the items present in vertexRmdr with the respective BoardRegion.
                var item = MathUtilities.CorrectBoardGeometryItemByRegion(itemContours, boardRegion.ClippingContours);
                if (item.Indices != null && item.Indices.Count != 0)
                {
                    result[boardRegion.InternalUID].Polis.Add(item);
                }
            }

            return result;
        }
    }
}
