/*
 * Converts board geometry (arcs, tracks, unis and triangulated polys) into closed outline contours
 * and combines them with Clipper and LibTess. Arcs are split into straight tracks, tracks become
 * unis, and each uni is outlined as a 64-point rounded rectangle built from a sine/cosine table
 * that is filled on first use and shared by all calls. Outlines go either to LibTess ContourVertex
 * lists or to Clipper IntPoint paths. Clipper clips them, either as an intersection with a region
 * or as a difference from positive contours, and LibTess triangulates the result into index and
 * vertex lists for a BoardGeometryItemPartPoly. FindContours works the other way: it recovers
 * boundary loops of vertex indices from a triangle list by cancelling edges that two triangles
 * share in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using LibTessDotNet.Double;
using ClipperLib;

using CSharpPlugin.PCBLoad.Board.Items;
using static CSharpPlugin.PCBLoad.Board.Items.BoardRegion;

namespace CSharpPlugin.PCBLoad.Board.Utils
{
    public static class MathUtilities
    {
        /// <summary>
        /// Number of samples around the full circle, so each contour that FindUniContour produces
        /// has this many points.
        /// </summary>
        private const int SincosSidesCount = 64;     // количество сторон многоугольника

        /// <summary>
        /// Maps each sample angle in radians to its (sine, cosine) pair; null until
        /// CheckSincosCache first runs, then filled once and reused by every later call.
        /// </summary>
        private static Dictionary<double, KeyValuePair<double, double>> sincosCache;
        /// <summary>
        /// True when a and b differ by at most epsilon, both ends inclusive; e.g. 10 and 13 are
        /// close with epsilon 3 but not with epsilon 2.
        /// </summary>
        public static bool AreClose(int a, int b, int epsilon)
        { return Math.Abs(a - b) <= epsilon; }

        /// <summary>
        /// Folds toAdd into a running hash; the caller keeps totalHashCode and shift between calls
        /// so successive values are mixed in at different bit offsets.
        /// </summary>
        public static void AddToHashCode(ref int totalHashCode, int toAdd, ref int shift)
        {
            // XORs in toAdd shifted left by shift, combined with one masked bit of toAdd shifted
            // right by 32 - shift.
            totalHashCode = totalHashCode ^ ((toAdd << shift) | ((toAdd >> (32 - shift)) & (1 << (shift - 1))));
            // shift advances by one per call and wraps from 31 back to 0.
            shift = (shift + 1) % 32;
        }

        /// <summary>
        /// Fills the shared table on first use; later calls return at once because the table is no
        /// longer null.
        /// </summary>
        private static void CheckSincosCache()
        {
            if (sincosCache != null)
                return;

            sincosCache = new Dictionary<double, KeyValuePair<double, double>>();
            // One step is 2π/64, about 0.098 rad, so the keys run from 0 up to 63·2π/64 and stop
            // short of 2π, so no angle repeats.
            double angleStep = Math.PI * 2 / SincosSidesCount;

            for (int x = 0; x < SincosSidesCount; x++)
            {
                double tetta = angleStep * x;
                double sin = Math.Sin(tetta);
                double cos = Math.Cos(tetta);
                KeyValuePair<double, double> sincosValues = new KeyValuePair<double, double>(sin, cos);
                // The angles are distinct multiples of the step, so Add never meets a duplicate
                // key.
                sincosCache.Add(tetta, sincosValues);
            }
        }

        // заменение дуги трекового отрезка
        public static List<BoardGeometryItemPartTrack> ArcToTracks(BoardGeometryItemPartArc arc)
        {
            // Splits the arc into equal-angle chords. The segment count is 1 plus the truncated
            // product of the angle span, the radius and 6.35e-06, and dA is the angle per segment.
            // E.g. a span of π with radius 100000 gives 1 + (int)1.99 = 2 segments of π/2 each. A
            // span whose product truncates to 0 still yields one chord. A negative span whose
            // product is -1 or less leaves segments at zero or below, so the loop adds nothing and
            // the list comes back empty.
            List<BoardGeometryItemPartTrack> tracks = new List<BoardGeometryItemPartTrack>();
            // координаты центра, начала и конца, радиуса
            float X = arc.ArgCenterX;
            float Y = arc.ArgCenterY;
            float angleStart = arc.ArgngleStart;
            float angleEnd = arc.ArgngleEnd;
            float R = arc.ArgRadius;
            // количество пересечений 
            int segments = 1 + (int)(((angleEnd - angleStart) * arc.ArgRadius ) * 6.35e-06);

            // длина дуги
            float dA = (angleEnd - angleStart) / segments;

            // первые точки для трека
            int x0 = (int)(Math.Cos(angleStart) * R + X);
            // The first chord starts at angleStart; coordinates are the centre plus the radius
            // offset, truncated to integers.
            int y0 = (int)(Math.Sin(angleStart) * R + Y);
            BoardPoint firstPoint = new BoardPoint(x0, y0, 0);

            for (int i = 1; i <= segments; ++i)
            {
                // For i = segments the angle reaches angleStart + (angleEnd - angleStart), so the
                // last chord ends at the arc's end angle, up to float rounding.
                float angle = angleStart + dA * i;
                int x = (int)(Math.Cos(angle) * R + X);
                int y = (int)(Math.Sin(angle) * R + Y);
                BoardPoint secondPoint = new BoardPoint(x, y, 0);
                // Every chord takes the arc's width cast to int and starts at the previous chord's
                // end point, so the chords form one connected chain.
                BoardGeometryItemPartTrack track = new BoardGeometryItemPartTrack
                {
                    PointFrom = firstPoint,
                    PointTo = secondPoint,
                    Width = (int)arc.ArgWidth,
                };
                // добавляем трек в список треков
                tracks.Add(track);

                // сохраняем конечную координату как начальную дл следующего трека
                firstPoint = secondPoint;
            }
            return tracks;
        }

        #region Работа с треками
        // представляет трек в виде уни
        public static BoardGeometryItemPartUni TrackToUni(BoardGeometryItemPartTrack track)
        {
            // Describes the track as a uni: the centre is the segment midpoint, the direction is
            // the unit vector along the segment, the radius is half the width, SizeX is length
            // plus width and SizeY is the width. E.g. (0,0)→(100,0) with width 20 gives direction
            // (1,0), position (50,0), radius 10, SizeX 120 and SizeY 20.
            BoardGeometryItemPartUni uni = new BoardGeometryItemPartUni();

            // определяем разницу между координатами
            double _x = track.PointTo.X - track.PointFrom.X;
            double _y = track.PointTo.Y - track.PointFrom.Y;
            // определяем длину
            double length = Math.Sqrt((_x * _x) + (_y * _y));

            // Tracks of length 0.5 or less, including zero-length ones, get the fixed direction
            // (1,0) instead of a division by a near-zero length; their outline is then close to a
            // circle whose diameter is the width.
            if (length > 0.5)
            {
                // вектор направления трека
                uni.ArgDirX = (float)(_x / length);
                uni.ArgDirY = (float)(_y / length);
            }
            else
            {
                // вектор направления трека
                uni.ArgDirX = 1.0f;
                uni.ArgDirY = 0.0f;
            }

            // позиция трека
            uni.ArgPosX = 0.5f * (float)(track.PointTo.X + track.PointFrom.X);
            uni.ArgPosY = 0.5f * (float)(track.PointTo.Y + track.PointFrom.Y);
            // радиус трека
            uni.ArgRadius = 0.5f * (float)track.Width;
            // размеры трека
            uni.ArgSizeX = (float)(length + track.Width);
            uni.ArgSizeY = track.Width;
            return uni;
        }

        #region Построение контура полигона уни
        // контур уни
        public static List<BoardGeometryPointF> FindUniContour(BoardGeometryItemPartUni uni)
        {
            // The table must exist before its values are enumerated below.
            CheckSincosCache(); // предварительно вычисленные синусы и косинусы

            // создается массив точек, образующих многоугольник
            // который задаст форму переходного отверстия

            List<BoardGeometryPointF> uniContourPoints = new List<BoardGeometryPointF>();
            // Each sample direction contributes one outline point, in the table's enumeration
            // order. The shape is an xSize by ySize rectangle whose edges are pushed out by
            // ArgRadius, i.e. a rounded rectangle.
            foreach (KeyValuePair<double, double> sincosValues in sincosCache.Values)
            {
                double sin = sincosValues.Key;
                double cos = sincosValues.Value;

                float posX = uni.ArgPosX;
                float posY = uni.ArgPosY;
                // xSize and ySize are the straight parts left after removing the rounded ends; for
                // a uni made by TrackToUni, ySize is 0 and xSize is the track length.
                float xSize = uni.ArgSizeX - 2.0f * uni.ArgRadius;
                float ySize = uni.ArgSizeY - 2.0f * uni.ArgRadius;

                // (dirXX, dirXY) is half of xSize along the direction; (dirYX, dirYY) is half of
                // ySize along the perpendicular (dirY, -dirX).
                float dirXX = uni.ArgDirX * xSize * 0.5f;
                float dirXY = uni.ArgDirY * xSize * 0.5f;
                float dirYX = uni.ArgDirY * ySize * 0.5f;
                float dirYY = -uni.ArgDirX * ySize * 0.5f;

                // These are the centres of the two end arcs: lodt on the negative side of the
                // direction, rodt on the positive side.
                float lodtX = posX - dirXX;
                float lodtY = posY - dirXY;
                float rodtX = posX + dirXX;
                float rodtY = posY + dirXY;

                // скалярное произведение для определения принадлежности точки
                double dotR = dirXX * cos + dirXY * sin;
                // The signs of these dot products show which end centre, and which side of the
                // perpendicular, the current sample direction faces.
                double dotL = dirYX * cos + dirYY * sin;

                float x, y;
                // With the 100-long, 20-wide track above, at angle 0 dotR is 50 and x = 100 + 10 =
                // 110; at angle π dotR is -50 and x = 0 - 10 = -10, so the outline covers the
                // track plus a half-width cap at each end.
                if (dotR >= 0.0)
                {
                    x = (float)(rodtX + cos * uni.ArgRadius);
                    y = (float)(rodtY + sin * uni.ArgRadius);
                }
                else
                {
                    x = (float)(lodtX + cos * uni.ArgRadius);
                    y = (float)(lodtY + sin * uni.ArgRadius);
                }
                // A zero dot product picks the positive side; when ySize is 0, both branches add
                // nothing.
                if (dotL >= 0.0)
                {
                    x += dirYX;
                    y += dirYY;
                }
                else
                {
                    x -= dirYX;
                    y -= dirYY;
                }
                // добавляем рассчитанную точку к списку точек
                uniContourPoints.Add(new BoardGeometryPointF(x, y));
            }
            return uniContourPoints;
        }
        #endregion Построение контура полигона уни
        #endregion Работа с треками

        #region Работа с полигонами
        /// <summary>
        /// Разбивает поли на список треугольников
        /// </summary>
        /// <param name="poly">полигон</param>
        /// <returns>список треугольников</returns>
        public static List<List<BoardGeometryPointF>> FindPolyContours(BoardGeometryItemPartPoly poly)
        {
            List<List<BoardGeometryPointF>> polyContours = new List<List<BoardGeometryPointF>>();
            // Indices are read as consecutive triples, and any one or two left over at the end are
            // ignored; e.g. 7 indices give 2 triangles.
            int patchesCount = poly.Indices.Count / 3;
            for (int i = 0; i < patchesCount; i++)
            {
                int oi = i * 3;
                List<BoardGeometryPointF> contour = new List<BoardGeometryPointF>(3);
                // Each index must be a valid position in Vertices.
                contour.Add(poly.Vertices[poly.Indices[oi]]);
                contour.Add(poly.Vertices[poly.Indices[oi + 1]]);
                contour.Add(poly.Vertices[poly.Indices[oi + 2]]);
                polyContours.Add(contour);
            }
            return polyContours;
        }
        #endregion Работа с полигонами

        #region Работа с контурами плат регионов и др
        /// <summary>
        /// Recovers outline loops from triangles given as vertex-index triples; only the first
        /// three entries of each patch are read. Every directed edge is stored as a 64-bit key with
        /// the from index in the high 32 bits and the to index in the low 32 bits. An edge whose
        /// reverse is already present cancels it, so edges shared by two triangles wound the same
        /// way disappear and only boundary edges remain. E.g. (0,1,2) and (0,2,3) leave 0→1, 1→2,
        /// 2→3 and 3→0, which chain into the single contour [0,1,2,3].
        /// </summary>
        public static List<List<int>> FindContours(List<List<int>> patches)
        {
            // hash set с записями(fromPointIndex, toPointIndex), таких, что существует только направление на,
            // (т.е нет ни в одном из контуров в обратном направлении from <- to)
            HashSet<ulong> forwardDirections = new HashSet<ulong>();

            // hash set с записями(toPointIndex, fromPointIndex), таких, что существует только обратное направление,
            // (т.е нет ни в одном из контуров в прямом направлении from -> to)
            HashSet<ulong> backwardDirections = new HashSet<ulong>();

            foreach (List<int> patch in patches)
            {
                ulong p1 = (ulong)patch[0];
                ulong p2 = (ulong)patch[1];
                ulong p3 = (ulong)patch[2];
                // The three edges follow the triangle's own winding, closing back from p3 to p1.
                ApplyDirection(forwardDirections, backwardDirections, p1, p2);
                ApplyDirection(forwardDirections, backwardDirections, p2, p3);
                ApplyDirection(forwardDirections, backwardDirections, p3, p1);
            }

            // Turns the surviving edges into a from→to lookup that is used to walk the loops.
            Dictionary<int, int> directionsTable = DirectionsToTable(forwardDirections, backwardDirections);

            if (directionsTable == null)
                return null;

            List<List<int>> contours = new List<List<int>>();
            // Each pass removes the entries it walks, so the loop ends once every edge has been
            // used or a chain is too short.
            while (directionsTable.Count > 0)
            {
                List<int> contour = ExtractContour(directionsTable);
                // A null chain stops extraction altogether, and entries still in the table are not
                // turned into contours.
                if (contour == null)
                    break;

                contours.Add(contour);
            }
            return contours;
        }

        // извлекает прямые или обратные пунктирные контуры из полигонов и регионов
        private static List<int> ExtractContour(Dictionary<int, int> directionsTable)
        {
            // Starts from the dictionary's first entry in enumeration order and follows from→to
            // links, removing each visited entry so it is not walked twice.
            List<int> res = new List<int>(directionsTable.Count);

            // The table must not be empty here; FindContours calls this only while Count > 0.
            KeyValuePair<int, int> first = directionsTable.First();
            int startPointIndex = first.Key;
            res.Add(startPointIndex);
            int toPointIndex = first.Value;
            directionsTable.Remove(startPointIndex);

            res.Add(toPointIndex);

            int next;
            // The walk stops when no entry starts at the current point; for a closed loop this
            // happens on returning to the start, whose entry was removed first.
            while (directionsTable.TryGetValue(toPointIndex, out next))
            {
                directionsTable.Remove(toPointIndex);
                res.Add(next);
                toPointIndex = next;
            }

            // Chains of three or fewer elements, such as [a, b, a], are rejected. Otherwise the
            // last element is dropped, which for a closed loop is the repeat of the start.
            if (res.Count <= 3)
                return null;

            // получаем контур без лишнего замыкающего элемента
            res.RemoveAt(res.Count - 1);

            // получаем контур пунктиром
            return res;
        }

        /// <summary>
        /// Builds a from-index → to-index map from the packed edge keys, after removing any key
        /// that also appears in backwardDirections.
        /// </summary>
        private static Dictionary<int, int> DirectionsToTable(HashSet<ulong> forwardDirections, HashSet<ulong> backwardDirections)
        {
            // убираем одинаковые обратные контуры
            foreach (ulong u2 in backwardDirections)
                forwardDirections.Remove(u2);

            // находим все прямые контуры
            Dictionary<int, int> res = new Dictionary<int, int>(forwardDirections.Count);
            foreach (ulong u1 in forwardDirections)
            {
                // определяем индексы точек триугольников полигонов
                int fromIndex = (int)(u1 >> 32);
                // The low 32 bits hold the to index and the high 32 bits the from index, reversing
                // the packing used when the edges were recorded.
                int toIndex = (int)(u1 & UInt32.MaxValue);
                // When several edges leave the same vertex, only the one enumerated first is kept,
                // so that vertex can start only one chain.
                if (!res.ContainsKey(fromIndex))
                    res.Add(fromIndex, toIndex);
            }
            return res;
        }


        /// <summary>
        /// создает контур вытянутый пунктиром
        /// </summary>
        /// <param name="forwardDirections"> прямой контур </param>
        /// <param name="backwardDirections"> обратный контур </param>
        /// <param name="fromPointIndex"> индекс точки от </param>
        /// <param name="toPointIndex"> индекс точки до </param>
        private static void ApplyDirection(HashSet<ulong> forwardDirections, HashSet<ulong> backwardDirections, ulong fromPointIndex, ulong toPointIndex)
        {
            // определяем прямой обратный контур
            ulong bw = (toPointIndex << 32) | fromPointIndex;
            // определяем прямой контур
            if (forwardDirections.Remove(bw))
                return;
            // определяем прямой пунктирный контур
            ulong fw = (fromPointIndex << 32) | toPointIndex;
            // Reached only when the reverse edge was absent; this edge is recorded with from in
            // the high half and to in the low half, e.g. 2→5 becomes (2 << 32) | 5. Adding the
            // same direction twice leaves a single key.
            forwardDirections.Add(fw);
        }
        #endregion

        #region Работа c контурами Tess
        /// <summary>
        /// Turns each cutout outline into a LibTess contour with one vertex per board point, in the
        /// same order, with Z fixed at 0.
        /// </summary>
        public static List<List<ContourVertex>> TessCutouts(List<List<BoardPoint>> boardCutouts)
        {
            List<List<ContourVertex>> tessCutouts = new List<List<ContourVertex>>();

            foreach (List<BoardPoint> cutout in boardCutouts)
            {
                List<ContourVertex> verticesSmall = new List<ContourVertex>(cutout.Count);
                for (int i = 0; i < cutout.Count; i++)
                {
                    ContourVertex smallCutout = default(ContourVertex);
                    smallCutout.Position.X = cutout[i].X;
                    smallCutout.Position.Y = cutout[i].Y;
                    smallCutout.Position.Z = 0;
                    verticesSmall.Add(smallCutout);
                }
                tessCutouts.Add(verticesSmall);
            }
            return tessCutouts;
        }

        /// <summary>
        /// Concatenates the contours of all items into one flat list, without recording which item
        /// each contour came from.
        /// </summary>
        public static List<List<ContourVertex>> FinditemsTessContour(List<BoardGeometryItem> items)
        {
            List<List<ContourVertex>> tessItems = new List<List<ContourVertex>>();
            foreach (BoardGeometryItem item in items)
            {
                tessItems.AddRange(FinditemTessContour(item));
            }
            return tessItems;
        }

        /// <summary>
        /// Outlines every part of one item as a separate LibTess contour. Each arc chord and each
        /// track becomes a rounded-rectangle uni outline, each uni is outlined directly, and each
        /// poly contributes one triangle per index triple. Null part lists are skipped, and the
        /// order is arcs, unis, tracks, then polys.
        /// </summary>
        public static List<List<ContourVertex>> FinditemTessContour(BoardGeometryItem item)
        {
            List<List<ContourVertex>> tessItem = new List<List<ContourVertex>>();
            if (item.Arcs != null)
            {
                foreach (BoardGeometryItemPartArc arc in item.Arcs)
                {
                    // The chords are outlined one by one, so a curved trace is covered by rounded
                    // rectangles whose ends overlap at shared chord endpoints when the width is
                    // above zero.
                    List<BoardGeometryItemPartTrack> tracks = ArcToTracks(arc);
                    foreach (BoardGeometryItemPartTrack track in tracks)
                    {
                        List<BoardGeometryPointF> uniPointList = FindUniContour(MathUtilities.TrackToUni(track));
                        tessItem.Add(BoardGeometryPointF.ToTessVertices(uniPointList));
                    }
                }
            }
            if (item.Unis != null)
            {
                foreach (BoardGeometryItemPartUni uni in item.Unis)
                {
                    List<BoardGeometryPointF> uniPointList = FindUniContour(uni);
                    tessItem.Add(BoardGeometryPointF.ToTessVertices(uniPointList));
                }
            }
            if (item.Tracks != null)
            {
                foreach (BoardGeometryItemPartTrack track in item.Tracks)
                {
                    List<BoardGeometryPointF> uniPointList = FindUniContour(MathUtilities.TrackToUni(track));
                    tessItem.Add(BoardGeometryPointF.ToTessVertices(uniPointList));
                }
            }
            if (item.Polis != null)
            {
                foreach (BoardGeometryItemPartPoly poly in item.Polis)
                {
                    List<List<BoardGeometryPointF>> polyContours = FindPolyContours(poly);
                    foreach (var polyContour in polyContours)
                        tessItem.Add(BoardGeometryPointF.ToTessVertices(polyContour));
                }
            }

            return tessItem;
        }
        #endregion Работа c контурами Tess

        #region Работа с контурами Int
        /// <summary>
        /// Построение Int-контура по геометрическому представлению детали
        /// </summary>
        /// <param name="item">геометрическое представление элемента платы</param>
        /// <returns>Int-контур</returns>
        public static List<List<IntPoint>> FindItemIntContour(BoardGeometryItem item)
        {
            // Produces the same outlines as FinditemTessContour, but as integer Clipper paths;
            // only unis, tracks and polys are read, and the item's arcs are not.
            List<List<IntPoint>> itemContours = new List<List<IntPoint>>();
            if (item.Unis != null)
            {
                foreach (BoardGeometryItemPartUni uni in item.Unis)
                {
                    List<BoardGeometryPointF> uniPoints = FindUniContour(uni);

                    itemContours.Add(BoardGeometryPointF.ToIntVertices(uniPoints));
                }
            }
            if (item.Tracks != null)
            {
                foreach (BoardGeometryItemPartTrack track in item.Tracks)
                {
                    List<BoardGeometryPointF> uniPoints = FindUniContour(TrackToUni(track));

                    itemContours.Add(BoardGeometryPointF.ToIntVertices(uniPoints));
                }
            }
            if (item.Polis != null)
            {
                foreach (BoardGeometryItemPartPoly poly in item.Polis)
                {
                    // Each poly triangle becomes its own three-point path.
                    List<List<BoardGeometryPointF>> polyPoints = FindPolyContours(poly);
                    foreach (var polyContour in polyPoints)
                        itemContours.Add(
                            BoardGeometryPointF.ToIntVertices(polyContour
                            ));
                }
            }
            return itemContours;
        }
        /// <summary>
        /// Корректировка геометрии объекта
        /// </summary>
        /// <param name="itemsContours">геометрическое представление объекта</param>
        /// <param name="regionContours">геометрическое представление региона</param>
        /// <returns>полигон пересечения объектов с регионом</returns>
        public static BoardGeometryItemPartPoly CorrectBoardGeometryItemByRegion(List<List<IntPoint>> itemsContours, List<List<IntPoint>> regionContours)
        {
            // определяем точек пересечения
            Clipper c = new Clipper();
            // Intersects the item outlines with the region outlines, then triangulates the overlap
            // into a new poly with its own vertex and index lists. Under non-zero filling a point
            // counts as covered when its winding number over all paths of that side is not zero,
            // so overlapping outlines with the same orientation merge rather than cancel.
            List<List<IntPoint>> solution = new List<List<IntPoint>>();

            // Both sides are closed paths; the items are the subject and the region is the clip.
            c.AddPaths(itemsContours, PolyType.ptSubject, true);
            c.AddPaths(regionContours, PolyType.ptClip, true);
            c.Execute(ClipType.ctIntersection, solution, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

            // определяем triangle пересечения
            List<List<ContourVertex>> results = new List<List<ContourVertex>>(solution.Count);
            // Each result path becomes a LibTess contour with Z 0, and its integer coordinates
            // become doubles.
            foreach (List<IntPoint> res in solution)
            {
                List<ContourVertex> result = new List<ContourVertex>(res.Count);
                foreach (var intResult in res)
                {
                    ContourVertex contourVertex = default(ContourVertex);
                    contourVertex.Position.X = intResult.X;
                    contourVertex.Position.Y = intResult.Y;
                    contourVertex.Position.Z = 0;
                    result.Add(contourVertex);
                }
                results.Add(result);
            }

            Tess bttess = new Tess();
            foreach (List<ContourVertex> doubleContourVertex in results)
                bttess.AddContour(doubleContourVertex.ToArray());
            // The positive rule keeps areas whose winding number is above zero, and polygons of
            // size 3 make every element a triangle of three vertex indices.
            bttess.Tessellate(WindingRule.Positive, ElementType.Polygons, 3);

            // определяем полигон по triangle_пересечения пластины с регионом
            BoardGeometryItemPartPoly polyTessTriangulation = new BoardGeometryItemPartPoly();

            //Indexes
            int[] polyIndexesTess = new int[bttess.ElementCount * 3];


            // Elements holds ElementCount·3 indices into Vertices, which are copied triple by
            // triple into the poly's index list.
            for (int i = 0; i < bttess.ElementCount; i++)
            {
                int oi = i * 3;
                polyIndexesTess[oi] = bttess.Elements[oi];
                polyIndexesTess[oi + 1] = bttess.Elements[oi + 1];
                polyIndexesTess[oi + 2] = bttess.Elements[oi + 2];
            }
            polyTessTriangulation.Indices = new List<int>(polyIndexesTess);

            //Vertices
            polyTessTriangulation.Vertices = new List<BoardGeometryPointF>(bttess.VertexCount);
            // Vertices are narrowed from double to float.
            for (int i = 0; i < bttess.VertexCount; i++)
            {
                ContourVertex p = bttess.Vertices[i];
                BoardGeometryPointF pointF = new BoardGeometryPointF((float)p.Position.X, (float)p.Position.Y);
                polyTessTriangulation.Vertices.Add(pointF);
            }
            bttess = null;  //очищаем
            return polyTessTriangulation;
        }
        #endregion Работа Int-контурами
        #region Работа с полигонами

        // наружный контур (пластина, регион и т.д.)
        public static List<List<ContourVertex>> EvaluateResultContours(List<BoardRegionContour> positiveContours, List<List<ContourVertex>> negativeContours)
        {
            // положительный контур, отрицательные контуры
            Clipper bc = new Clipper();
            // Subtracts the negative outlines from the positive ones with Clipper and returns the
            // remaining area as LibTess contours. Every path on both sides is first given
            // Orientation false by reversing those whose Orientation is true, so under non-zero
            // filling overlapping paths add up instead of cancelling each other.
            List<List<IntPoint>> positiveContourPoints = new List<List<IntPoint>>();

            foreach (BoardRegionContour contour in positiveContours)
            {
                List<IntPoint> contourPoints = new List<IntPoint>();
                foreach (BoardPoint point in contour.Points)
                    contourPoints.Add(new IntPoint(point.X, point.Y));
                // Перевернем направление обхода контура
                if (Clipper.Orientation(contourPoints))
                    Clipper.ReversePaths(new List<List<IntPoint>> { contourPoints });
                // ReversePaths reverses the paths inside the one-element wrapper, and that path is
                // contourPoints itself, so the list added here already has its final direction.
                positiveContourPoints.Add(contourPoints);
            }
            bc.AddPaths(positiveContourPoints, PolyType.ptSubject, true);

            // цилинридрические отрицательные объекты
            List<List<IntPoint>> negativeContourPoints = new List<List<IntPoint>>();
            foreach (List<ContourVertex> item in negativeContours)
            {
                List<IntPoint> contourPoints = new List<IntPoint>();
                foreach (ContourVertex doubleContourVertex in item)
                {
                    ContourVertex contourVertex = doubleContourVertex;
                    // Tess double coordinates are converted to Clipper's integer IntPoint.
                    contourPoints.Add(new IntPoint(contourVertex.Position.X, contourVertex.Position.Y));
                }
                // если контур отрицательный то перевернем его
                if (Clipper.Orientation(contourPoints))
                    Clipper.ReversePaths(new List<List<IntPoint>> { contourPoints });

                negativeContourPoints.Add(contourPoints);
            }
            // The difference writes into positiveContourPoints, so after Execute that list holds
            // the result paths instead of the input contours.
            bc.AddPaths(negativeContourPoints, PolyType.ptClip, true);

            // ищем отличие выпуклых полигонов
            bc.Execute(ClipType.ctDifference, positiveContourPoints, PolyFillType.pftNonZero, PolyFillType.pftNonZero);

            // переводим в формат tess
            List<List<ContourVertex>> contours = new List<List<ContourVertex>>(positiveContourPoints.Count);
            // Each result path becomes a LibTess contour with Z 0.
            foreach (List<IntPoint> positiveContourPoint in positiveContourPoints)
            {
                List<ContourVertex> contour = new List<ContourVertex>(positiveContourPoint.Count);
                foreach (IntPoint point in positiveContourPoint)
                {
                    ContourVertex vertex = default(ContourVertex);
                    vertex.Position.X = point.X;
                    vertex.Position.Y = point.Y;
                    vertex.Position.Z = 0;
                    contour.Add(vertex);
                }
                contours.Add(contour);
            }
            return contours;
        }

        /// <summary>
        /// Clips with EvaluateResultContours, triangulates the remaining area with the positive
        /// winding rule and returns it through out arrays: resultIndexes holds three vertex indices
        /// per triangle and resultPoints the vertices they refer to.
        /// </summary>
        public static void Triangulate(List<BoardRegionContour> positiveContours, List<List<ContourVertex>> negativeContours,
            out ContourVertex[] resultPoints, out int[] resultIndexes)
        {
            // вычисление контура с учетом tess
            List<List<ContourVertex>> contours = EvaluateResultContours(positiveContours, negativeContours);

            // 2. создание полигона по результату функции убирания детали с полигона заливки
            Tess tess = new Tess();
            foreach (List<ContourVertex> doubleContourVertex in contours)
                tess.AddContour(doubleContourVertex.ToArray());
            tess.Tessellate(WindingRule.Positive, ElementType.Polygons, 3);

            // создание результирующих индексов
            resultIndexes = new int[tess.ElementCount * 3];
            // Elements already lists the indices three per triangle, and they are copied in the
            // same order.
            for (int i = 0; i < tess.ElementCount; i++)
            {
                int oi = i * 3;

                resultIndexes[oi] = tess.Elements[oi];
                resultIndexes[oi + 1] = tess.Elements[oi + 1];
                resultIndexes[oi + 2] = tess.Elements[oi + 2];
            }

            // Vertices
            resultPoints = new ContourVertex[tess.VertexCount];
            for (int i = 0; i < tess.VertexCount; i++)
                resultPoints[i] = tess.Vertices[i];
            tess = null;
        }

        /// <summary>
        /// Builds a mask item: the positive contours minus every outline of negativeItems and every
        /// board cutout, triangulated into a single poly. Both kinds of negative outline go into
        /// one list, so the difference treats them alike.
        /// </summary>
        public static BoardGeometryItem FindMask(List<BoardRegionContour> positiveContours, List<List<BoardPoint>> boardCutouts,
            List<BoardGeometryItem> negativeItems)
        {
            // считаем контуры отверстий и смещений
            List<List<ContourVertex>> negativeContours = FinditemsTessContour(negativeItems);
            // считаем контуры вырезов
            negativeContours.AddRange(TessCutouts(boardCutouts));

            ContourVertex[] resultPoints;
            int[] resultIndexes;
            Triangulate(positiveContours, negativeContours, out resultPoints, out resultIndexes);

            #region Создание полигона
            BoardGeometryItemPartPoly polyTessTriangulation = new BoardGeometryItemPartPoly();
            // The core flag, the outline flag and both Z bounds are all set to 0.
            polyTessTriangulation.IsCore = 0;
            polyTessTriangulation.Outline = 0;
            polyTessTriangulation.ArgLowZ = 0;
            polyTessTriangulation.ArgHighZ = 0;

            // points - результирующие вершины полигона регион
            polyTessTriangulation.Vertices = BoardGeometryPointF.FromTessVertices(resultPoints);
            // Indices refer to positions in Vertices, which keep the order LibTess produced.
            polyTessTriangulation.Indices = new List<int>(resultIndexes);
            #endregion Создание полигона


            #region Заполнение маски полигонами
            // Only Polis is set on the returned item, and it holds this one poly.
            BoardGeometryItem boardGeometry = new BoardGeometryItem { Polis = new List<BoardGeometryItemPartPoly> { polyTessTriangulation } };
            #endregion Добавление в маску
            return boardGeometry;
        }
        #endregion Работа с полигонами
    }
}
