/*
 * Spatial lookup for one sheet. Point-like objects and line sections are kept in two quad trees,
 * and queries return object ids or typed objects resolved through a caller-supplied dataProvider.
 * One proximityDelta, set through SetProximityDelta, widens every query; at 0, lookups use the
 * exact point. Entries are removed with the same location and id they were added with. Point
 * lookups remove duplicate ids, section lookups yield each section id once, and section-based
 * point lookups skip an object only when it repeats at the same location.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using System.Collections.Generic;
using RT_TextModels;
using System.IO;
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace Melnotro.Sch.Core.DesignUtils
{
    public class SurfaceObjectsFast
    {
        /// <summary>
        /// Holds one SurfacePoint per added (location, id) pair. An object with several locations
        /// has several entries under the same id.
        /// </summary>
        private readonly QuadTree<SurfacePoint> pointObjects;
        /// <summary>
        /// Holds one SurfaceSection per added segment. One object may own several segments.
        /// </summary>
        private readonly QuadTree<SurfaceSection> sections;

        /// <summary>
        /// Starts at 0 until SetProximityDelta is called. It is read at query time, not stored per
        /// entry.
        /// </summary>
        private int proximityDelta;
        public SurfaceObjectsFast(int sheetSizeX, int sheetSizeY)
        {
            // Both trees get the same bounds arguments, so they index the same area.
            pointObjects = new QuadTree<SurfacePoint>(0, 0, sheetSizeX, sheetSizeY);
            sections = new QuadTree<SurfaceSection>(0, 0, sheetSizeX, sheetSizeY);
        }

        public void Clear()
        {
            pointObjects.Clear();
            sections.Clear();
        }

        public List<Layer2Id> GetObjects(Point location)
        {
            // At delta 0 the exact point is queried. Otherwise the point is grown into a box by
            // Extend, so nearby entries also collide.
            var surfObjs = proximityDelta == 0 ? pointObjects.CollidesWith(location)
                : pointObjects.CollidesWith(GeomUtils.Extend(location, proximityDelta));
            var res = new List<Layer2Id>(surfObjs.Count);
            foreach (var surfObj in surfObjs)
            {
                var id = surfObj.ObjId;
                // An id that has several entries near the location is reported once. The
                // List.Contains check makes this quadratic in the number of hits.
                if (!res.Contains(id))
                {
                    res.Add(id);
                }
            }

            return res;
        }

        /// <summary>
        /// Ids the dataProvider maps to null or to another type are dropped. The remaining results
        /// keep the order of GetObjects.
        /// </summary>
        public List<T> GetObjects<T>(Point location, Func<Layer2Id, object> dataProvider)
        {
            var ids = GetObjects(location);
            var res = new List<T>(ids.Count);
            foreach (var id in ids)
            {
                if (dataProvider(id) is T obj)
                {
                    res.Add(obj);
                }
            }

            return res;
        }

        /// <summary>
        /// Gets objects touching to a section
        /// </summary>
        /// <param name="section">Section to check objects for</param>
        /// <param name="dataProvider">DataProvider</param>
        /// <typeparam name="T">Type of an object to return</typeparam>
        /// <param name="ignoreEndpoints">Should objects on the section endpoints be ignored</param>
        /// <returns>Returns an enumerator with requested objects</returns>
        public IEnumerable<T> GetObjects<T>(ISection section, Func<Layer2Id, CoreObject> dataProvider, bool ignoreEndpoints = false) where T : CoreObject
        {
            return GetObjectsWithLocation<T>(section, dataProvider, ignoreEndpoints).Select(tuple => tuple.Item1);
        }

        /// <summary>
        /// Gets objects touching to a section
        /// </summary>
        /// <param name="section">Section to check objects for</param>
        /// <param name="dataProvider">DataProvider</param>
        /// <typeparam name="T">Type of an object to return</typeparam>
        /// <param name="ignoreEndpoints">Should objects on the section endpoints be ignored</param>
        /// <returns>Returns an enumerator with Item1: requested objects; Item2: requested objects location</returns>
        public IEnumerable<Tuple<T,Point>> GetObjectsWithLocation<T>(ISection section, Func<Layer2Id, CoreObject> dataProvider, bool ignoreEndpoints=false) where T:CoreObject
        {
            // Created only on the first match. It records, per id, the locations already yielded,
            // so an object comes out once per distinct location.
            Dictionary<Layer2Id, List<Point>> returnedObjectsIdsLocations = null;
            // Candidates come from the section's endpoint box widened by the delta, and each hit
            // is then checked exactly with Contains.
            foreach (var surfPoint in pointObjects.CollidesWith(new Box2(section.GetPoint1(), section.GetPoint2()).Extend(proximityDelta)))
            {
                var location = surfPoint.Point;
                if (!section.Contains(location, proximityDelta))
                {
                    continue;
                }

                // With ignoreEndpoints, a point within the delta of either end of the section is
                // skipped.
                if (ignoreEndpoints && IsSectionEndpoint(section, location))
                {
                    continue;
                }

                Point? pointObjectLocation = null;
                var objId = surfPoint.ObjId;
                
                if (dataProvider(objId) is T obj)
                {
                    // With a nonzero delta, the stored point may only lie near the section. The
                    // object's own location is re-checked, and objects of types it does not handle
                    // are dropped. At delta 0 the stored point is taken as is.
                    if (proximityDelta != 0 && !DoesSectionContainPointObject(section, obj, ref pointObjectLocation))
                    {
                        continue;
                    }

                    // Prefers the location the re-check found. For example, if stored point (10,1)
                    // passes with delta 2 and the object's pin at (10,0) lies on section
                    // (0,0)-(20,0), the yielded location is (10,0).
                    var pointObjLocation = pointObjectLocation??location;
                    if (returnedObjectsIdsLocations == null)
                    {
                        returnedObjectsIdsLocations = new Dictionary<Layer2Id, List<Point>>();
                    }

                    // The same id at an already yielded location is skipped, while the same id at
                    // a new location is yielded again.
                    if (returnedObjectsIdsLocations.TryGetValue(objId, out var list))
                    {
                        if (list.Contains(pointObjLocation))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        returnedObjectsIdsLocations.Add(objId, list = new List<Point>());
                    }

                    list.Add(pointObjLocation);
                    // This runs lazily: the tree, the dataProvider and proximityDelta are read
                    // only while the caller enumerates.
                    yield return new Tuple<T, Point>(obj, pointObjLocation);
                }
            }
        }

        /// <summary>
        /// A location counts as an endpoint when AreConnected, under the current delta, links it to
        /// either end.
        /// </summary>
        private bool IsSectionEndpoint(ISection section, Point location)
        {
            return SchematicUtils.AreConnected(section.GetPoint1(),location, proximityDelta)
                   || SchematicUtils.AreConnected(section.GetPoint2(),location,proximityDelta);
        }

        /// <summary>
        /// Tests the object's own location rather than the indexed point, and writes it to
        /// pointObjectLocation when it passes. For a Connection, the first junction inside the
        /// section wins. Any type other than the four cases returns false and leaves the location
        /// unset.
        /// </summary>
        private bool DoesSectionContainPointObject(ISection section, object pointObject, ref Point? pointObjectLocation)
        {
            switch (pointObject)
            {
                case Connection conn:
                    foreach (var junction in conn.GetJunctions())
                    {
                        if (section.Contains(junction.Location, proximityDelta))
                        {
                            pointObjectLocation = junction.Location;
                            return true;
                        }
                    }

                    break;
                case PinBase pin:
                    if (section.Contains(pin.Location, proximityDelta))
                    {
                        pointObjectLocation = pin.Location;
                        return true;
                    }

                    break;
                case NetLabel netLabel:
                    if (section.Contains(netLabel.Location, proximityDelta))
                    {
                        pointObjectLocation = netLabel.Location;
                        return true;
                    }

                    break;
                case DirectiveObject directiveObjectPin:
                {
                    if (section.Contains(directiveObjectPin.Location,proximityDelta))
                    {
                        pointObjectLocation = directiveObjectPin.Location;
                        return true;
                    }

                    break;
                }
            }

            return false;

        }

        /// <summary>
        /// Finds sections passing through a point. The tree gives candidates whose boxes touch the
        /// point, which IsPointBetweenTwoOthers then confirms. Each section id is yielded at most
        /// once, so an object with several segments through the point appears once.
        /// </summary>
        public IEnumerable<T> GetSections<T>(Point location, Func<Layer2Id, CoreObject> dataProvider, bool ignoreEndpoints = false) where T:CoreObject
        {
            // Created on the first match. It holds the ids already yielded so that later segments
            // of the same object are skipped.
            List<Layer2Id> returnedSectionsIds = null;
            var surfSections = proximityDelta == 0 ? sections.CollidesWith(location)
                : sections.CollidesWith(GeomUtils.Extend(location, proximityDelta));
            foreach (var surfSection in surfSections)
            {
                if (!MathematicalOperations.IsPointBetweenTwoOthers(location, surfSection.P1, surfSection.P2, proximityDelta))
                {
                    continue;
                }

                if (ignoreEndpoints && IsSectionEndpoint(surfSection, location))
                {
                    continue;
                }
                if (dataProvider(surfSection.ObjId) is T obj)
                {
                    if (returnedSectionsIds == null)
                    {
                        returnedSectionsIds = new List<Layer2Id>();
                    }

                    if (!returnedSectionsIds.Contains(surfSection.ObjId))
                    {
                        returnedSectionsIds.Add(surfSection.ObjId);
                        yield return obj;
                    }
                }
            }
        }

        public void AddPoint(Point location, Layer2Id objectId)
        {
            // Several points may be added for one id; each becomes its own entry.
            pointObjects.Add(new SurfacePoint(objectId, location));
        }

        public void RemovePoint(Point location, Layer2Id objectId)
        {
            // A new entry is built for removal. Because SurfacePoint equality compares only ObjId,
            // the location here serves only to place the lookup.
            pointObjects.Remove(new SurfacePoint(objectId, location));
        }

        public void AddSection(Point p1, Point p2, Layer2Id id)
        {
            sections.Add(new SurfaceSection(id, p1, p2));
        }

        public void RemoveSections(Point p1, Point p2, Layer2Id id)
        {
            // As with RemovePoint, SurfaceSection equality compares only ObjId, and the endpoints
            // place the lookup.
            sections.Remove(new SurfaceSection(id, p1, p2));
        }

        /// <summary>
        /// This affects every later query, including iterators created earlier but not yet
        /// enumerated.
        /// </summary>
        public void SetProximityDelta(int proximityDelta)
        {
            this.proximityDelta = proximityDelta;
        }

        /// <summary>
        /// Writes the text dump of each tree to a fixed absolute file path, overwriting any
        /// existing file.
        /// </summary>
        public void Dump()
        {
            File.WriteAllText(@"d:\!point_quad.txt", pointObjects.Dump());
            File.WriteAllText(@"d:\!sections_quad.txt", sections.Dump());
        }
    }
}
