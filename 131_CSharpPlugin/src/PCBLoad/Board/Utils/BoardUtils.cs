/*
 * Turns a PCB board object model into export data. It walks the board's primitives and keeps the
 * kinds it handles, then sorts them by object kind, with keep-out items set aside. From these it
 * derives drill holes, per-layer 2D geometry split into board regions, region outlines with
 * bending lines, cutouts, mask geometry, a layer table and transforms for 3D component bodies.
 * Points are shifted by a board offset, normally taken from BoardCoordinateTranslation, so
 * exported coordinates are relative to the board origin. Most builders write into a shared
 * PartDesignData: Collect2DGeometry replaces its Geometry2D accumulator, so it must run before
 * CollectMasks, which moves inverted-layer geometry out of that accumulator again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.PCBLoad.Board.Utils.Regions;
using Basic;
using PCB;
using CSharpPlugin.Utils;
using RT_PCB;
using SharpDX;

namespace CSharpPlugin.PCBLoad.Board.Utils
{
    public static partial class BoardUtils
    {
        /// <summary>
        /// Scale between board coordinates and the values CoordToMils returns; for example, a
        /// coordinate of 25000 gives 2.5, and MilsToCoord(2.5) gives 25000 back.
        /// </summary>
        private const double InternalUnits = 10000;
        private const double ToInternalUnits = 1.0 / InternalUnits;
        /// <summary>
        /// DegRad and RadDeg are the two reciprocal angle factors used by DegToRad and RadToDeg; 90
        /// degrees times DegRad gives about 1.5708.
        /// </summary>
        private const double DegRad = Math.PI / 180.0;
        private const double RadDeg = 180.0 / Math.PI;

        /// <summary>
        /// Returns the board primitives the export handles, in iterator order. Kinds outside the
        /// tested object ids are dropped. Component bodies are kept only when no component owns
        /// them, so free 3D bodies stay separate from component-owned ones. The iterator is
        /// destroyed in the finally block even when a primitive throws, and any failure is rethrown
        /// with the primitive's type string and identifier attached.
        /// </summary>
        public static IPCB_Primitive[] GetBoardPrimitives(IPCB_Board board)
        {
            var primitives = new List<IPCB_Primitive>();

            var pcbBoardIterator = board.BoardIterator_Create();
            try
            {
                // Clears the iterator's filters so every object kind is visited; which kinds are
                // kept is decided per primitive below.
                pcbBoardIterator.SetState_FilterAll();
                // Both flags are constant true here, so every track and every via passes its
                // branch of the acceptance test.
                var acceptBestType = true;
                var acceptOthersAsKeepOut = true;


                for (var primitive = pcbBoardIterator.FirstPCBObject();
                    primitive != null;
                    primitive = pcbBoardIterator.NextPCBObject()
                    )
                    try
                    {
                        // The object id alone selects the branch below, so a primitive is tested
                        // at most once against each kind.
                        var objectId = primitive.GetState_ObjectID();
                        var accept = false;

                        // Components, pads, polygons, fills, arcs, texts and regions are always
                        // kept. A component body is kept only when GetState_Component returns
                        // null, meaning it belongs to no component. Tracks and vias are kept
                        // through the two flags.
                        if (objectId == TObjectId.eComponentObject
                            || objectId == TObjectId.ePadObject
                            || objectId == TObjectId.ePolyObject
                            || objectId == TObjectId.eFillObject
                            || objectId == TObjectId.eArcObject
                            || objectId == TObjectId.eTextObject
                            || objectId == TObjectId.eRegionObject
                        )
                            accept = true;
                        else if (objectId == TObjectId.eComponentBodyObject)
                            accept = ((IPCB_ComponentBody) primitive).GetState_Component() == null;
                        else if ((objectId == TObjectId.eTrackObject) && acceptBestType) accept = true;
                        else if ((objectId == TObjectId.eViaObject) && acceptOthersAsKeepOut) accept = true;


                        if (accept) 
                            primitives.Add(primitive);
                    }
                    catch (Exception e)
                    {
                        // The original exception stays as the inner exception, so the underlying
                        // cause is not lost when the message adds the primitive's type and
                        // identifier.
                        throw new Exception(
                            string.Format("Exception while get board primitive. Primitive type: {0}, primitive identifier: {1}",
                            primitive.GetState_ObjectIDString(), 
                            primitive.GetState_Identifier()), e);
                    }
            }
            finally
            {
                // The iterator is passed by reference, so the board's destroy call receives the
                // variable itself, not a copy.
                board.BoardIterator_Destroy(ref pcbBoardIterator);
            }


            return primitives.ToArray();
        }

        /// <summary>
        /// Returns one empty list for each of the ten object kinds that later steps look up
        /// directly. SortComponents adds only to keys that already exist, and CollectHoles and
        /// Collect2DGeometry index these keys without checking. A dictionary built any other way
        /// could drop primitives or make those lookups throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<TObjectId, List<IPCB_Primitive>> CreateSortedPrimitivesDictionary()
        {
            return new Dictionary<TObjectId, List<IPCB_Primitive>>
            {
                {TObjectId.eComponentObject, new List<IPCB_Primitive>()},
                {TObjectId.eComponentBodyObject, new List<IPCB_Primitive>()},
                {TObjectId.ePadObject, new List<IPCB_Primitive>()},
                {TObjectId.eViaObject, new List<IPCB_Primitive>()},
                {TObjectId.eRegionObject, new List<IPCB_Primitive>()},
                {TObjectId.eTrackObject, new List<IPCB_Primitive>()},
                {TObjectId.eFillObject, new List<IPCB_Primitive>()},
                {TObjectId.ePolyObject, new List<IPCB_Primitive>()},
                {TObjectId.eTextObject, new List<IPCB_Primitive>()},
                {TObjectId.eArcObject, new List<IPCB_Primitive>()}
            };
        }

        /// <summary>
        /// Sorts the source primitives into the buckets made by CreateSortedPrimitivesDictionary.
        /// The keep-out test comes first: anything flagged as keep-out, or lying on the keep-out
        /// layer, goes only to keepOuts, whatever its kind. Anything else goes to the list for its
        /// object id, or is dropped when there is no such key. Lists are appended to, never
        /// cleared, so sorting the same source twice duplicates entries.
        /// </summary>
        public static void SortComponents(Dictionary<TObjectId, List<IPCB_Primitive>> sortedPrimitives,
            List<IPCB_Primitive> keepOuts,
            IEnumerable<IPCB_Primitive> sourcePrimitives)
        {
            foreach (var primitive in sourcePrimitives)
                try
                {
                    // A keep-out track, for example, ends up in keepOuts and never in the
                    // eTrackObject list, so it produces no copper geometry later.
                    if (primitive.GetState_IsKeepout() ||
                        primitive.GetState_Layer() == TV6_Layer.eV6_KeepOut)
                    {
                        keepOuts.Add(primitive);
                        continue;
                    }

                    var objectId = primitive.GetState_ObjectID();

                    // Kinds without a bucket are skipped silently rather than treated as an error.
                    if (sortedPrimitives.ContainsKey(objectId))
                    {
                        sortedPrimitives[objectId]
                            .Add(primitive);
                        continue;
                    }
                }
                catch (Exception e)
                {
                    // Only the object type string is added to the message; the inner exception
                    // keeps the original failure.
                    throw new Exception(string.Format("Exception while sort board primitive {0}",
                        primitive.GetState_ObjectIDString()), e);
                }
        }

        /// <summary>
        /// Builds drill holes from the sorted pads first, then from the vias, and returns them in
        /// that order. A pad without a hole, or one not on the multilayer, yields null and is left
        /// out. The designators set and the duplicateDesignators map are shared across all pad
        /// calls. If any duplicate was recorded, the method throws before any via is read.
        /// </summary>
        public static List<BoardHole> CollectHoles(Dictionary<TObjectId, List<IPCB_Primitive>> primitives,
            IPCB_Board board,
            BoardNetsCollection boardNetsCollection,
            PartDesignData boardData,
            BoardPoint boardOffset)
        {
            var holes = new List<BoardHole>();

            var designators = new HashSet<string>();
            var duplicateDesignators = new Dictionary<string, List<BoardHole>>();
            // The foreach casts each entry to IPCB_Pad; that cast runs outside the try, so a wrong
            // type in this list would not be wrapped with the identifier.
            foreach (IPCB_Pad primitive in primitives[TObjectId.ePadObject])
                try
                {
                    var hole = GetPadHole(primitive, designators, duplicateDesignators, boardNetsCollection, boardData, boardOffset);
                    if (hole != null) holes.Add(hole);
                }
                catch (Exception e)
                {
                    throw new Exception("Exception while export pad object as hole: "
                                        + primitive.GetState_Identifier(), e);
                }

            // Stops the export with one message that lists every recorded duplicate key.
            if (duplicateDesignators.Count > 0)
                EnsureNoDuplicateDesignators(duplicateDesignators.Keys, "pad");

            // Vias are converted only after the pad check passes, so a duplicate pad designator
            // means no via work is done.
            foreach (IPCB_Via primitive in primitives[TObjectId.eViaObject])
                try
                {
                    var hole = GetViaHole(primitive, board, boardNetsCollection, boardData, boardOffset);
                    if (hole != null) holes.Add(hole);
                }
                catch (Exception e)
                {
                    throw new Exception("Exception while export via object: " + primitive.GetState_Identifier(), e);
                }


            return holes;
        }

        /// <summary>
        /// Builds a round, plated via hole. The drill size gives the hole diameter and the square
        /// Size. The via's pad size gives the copper diameter. The start and stop layers come from
        /// the via's drill pair, and the tenting flags and drill pair type are copied from the via.
        /// The location is shifted by boardOffset before the region lookup, so the region is found
        /// in the same offset space that the region helper is given.
        /// </summary>
        private static BoardHole GetViaHole(IPCB_Via via,
            IPCB_Board board,
            BoardNetsCollection boardNetsCollection,
            PartDesignData boardData, BoardPoint boardOffset)
        {
            var layerStack = board.GetState_LayerStack();
            
            var diameter = via.GetState_HoleSize();
            var copperDiameter = via.GetState_Size();

            var location = new BoardPoint(via.GetState_XLocation() - boardOffset.X,
                        via.GetState_YLocation() - boardOffset.Y, 0);
            // A negative region id from the lookup is mapped to region 0, so every via is given
            // some region even when it lies outside all region outlines.
            var regionID = boardData.RegionsHelper.GetRegion(location.X, location.Y, true);
            if (regionID < 0)
            {
                regionID = 0;
            }


            return new BoardHole
            {

                Location = location,
                Rotation = 0,
                HoleDiameter = diameter,
                CopperDiameter = copperDiameter,
                Size = new BoardPoint(diameter, diameter, 0),
                HoleType = HoleType.Circular,
                StartLayerV7ID = via.GetState_StartLayer().V7_LayerID().ID,
                EndLayerV7ID = via.GetState_StopLayer().V7_LayerID().ID,
                IsPlated = true,
                InternalNetID = boardNetsCollection.GetNetLocalID(via),
                RegionID = regionID,
                IsVia = true,
                IsTentingTop = via.GetState_IsTenting_Top(),
                IsTentingBottom = via.GetState_IsTenting_Bottom(),
                ViaType = via.GetState_DrillLayerPairType()
            };

        }

        /// <param name="designators">Коллекция для формирования списка уникальных предложений (без дубликатов).</param>
        public static BoardHole GetPadHole(IPCB_Pad pad, HashSet<string> designators, Dictionary<string, List<BoardHole>> duplicateDesignators, BoardNetsCollection boardNetsCollection, PartDesignData boardData, BoardPoint boardOffset)
        {
            // Only through-hole pads become holes: a pad on any layer other than the multilayer,
            // or one with hole size 0, such as an SMD pad, returns null and is skipped by
            // CollectHoles.
            if ((pad.GetState_Layer() != TV6_Layer.eV6_MultiLayer) || (pad.GetState_HoleSize() == 0)) return null;

            HoleType holeType;


            // Maps the pad's hole shape to the export hole type. Round, slot and square are the
            // only shapes handled; any other value throws, and CollectHoles wraps that exception
            // with the pad identifier.
            switch (pad.GetState_HoleType())
            {
                case TExtendedHoleType.eRoundHole:
                    holeType = HoleType.Circular;
                    break;
                case TExtendedHoleType.eSlotHole:
                    holeType = HoleType.Slot;
                    break;
                case TExtendedHoleType.eSquareHole:
                    holeType = HoleType.Rectangular;
                    break;
                default:
                    throw new Exception();
            }

            // The exported designator starts as the pad identifier. For a pad that belongs to a
            // component whose designator does not already appear in that identifier, it is rebuilt
            // as designator-pin. For example, component U1 with pad name 3 gives U1-3, and a
            // variant component gives U1_VARIANT_A-3.
            var padDesignator = pad.GetState_Identifier();
            var component = pad.GetState_Component();
            if (component != null)
            {
                string designator = GetComponentDesignator(component);
                if (designator != null && (padDesignator != null)
                    && (padDesignator.Contains(designator) == false))
                {
                    var pinNumber = pad.GetState_Name();
                    padDesignator = string.Format("{0}-{1}", designator, pinNumber);
                }
            }
            
            // The position is shifted by boardOffset before the region lookup, the same way as for
            // vias.
            var location = new BoardPoint(pad.GetState_XLocation() - boardOffset.X,
                    pad.GetState_YLocation() - boardOffset.Y,
                    0);
            // A negative region id again falls back to region 0.
            var regionID = boardData.RegionsHelper.GetRegion(location.X, location.Y, true);
            if (regionID < 0)
            {
                regionID = 0;
            }


            // Base record shared by all pad hole shapes. The rotation is the hole's own rotation
            // plus the pad rotation. Layer ids are 0 and the drill pair is full stack, since a
            // multilayer pad goes through the whole board, and both sides are marked tented. The
            // size fields are filled in by the switch below.
            var hole = new BoardHole
            {
                HoleType = holeType,
                Location = location,
                Rotation = pad.GetState_HoleRotation() + pad.GetState_Rotation(),
                IsPlated = pad.GetState_Plated(),
                StartLayerV7ID = 0,
                EndLayerV7ID = 0,
                InternalNetID = boardNetsCollection.GetNetLocalID(pad),
                RegionID = regionID,
                IsVia = false,
                IsTentingTop = true,
                IsTentingBottom = true,
                ViaType = TDrillLayerPairType.eLayerPair_FullStack
            };

            switch (holeType)
            {
                case HoleType.Circular:
                    // A round hole gets a square Size whose sides equal the drill diameter, and
                    // its copper diameter is set to the hole diameter.
                    hole.HoleDiameter = pad.GetState_HoleSize();
                    hole.CopperDiameter = hole.HoleDiameter;
                    hole.Size = new BoardPoint(hole.HoleDiameter, hole.HoleDiameter, 0);
                    break;
                case HoleType.Rectangular:
                case HoleType.Slot:
                    //чтобы всегда отдавать правую горизонтальную ориентацию, сравним размеры отверстия
                    var diameter = pad.GetState_HoleSize();
                    // A hole width of 0 is treated as equal to the hole size, which gives a square
                    // or round footprint.
                    var width = pad.GetState_HoleWidth();
                    if (width == 0) width = diameter;

                    // Normalizes so that Size.X is always the longer side and HoleDiameter is the
                    // shorter one. For example, hole size 20 and width 60 give Size (60, 20) and
                    // diameter 20. Hole size 40 and width 15 give diameter 15 and Size (40, 15),
                    // and the rotation grows by 90 so the shape keeps its real orientation. Equal
                    // sides take the else branch and are also turned by 90.
                    if (width > diameter)
                    {
                        hole.Size = new BoardPoint(width, diameter, 0);
                        hole.HoleDiameter = diameter;
                    }
                    else
                    {
                        hole.HoleDiameter = width;
                        hole.Size = new BoardPoint(diameter, width, 0);
                        hole.Rotation += 90;
                    }

                    // A slot whose two sides differ by less than 10 coordinate units is exported
                    // as Circular. Only hole.HoleType changes; HoleDiameter and Size keep the
                    // values set above.
                    if (holeType == HoleType.Slot) //could be round
                        if (Math.Abs(width - diameter) < 10)
                            hole.HoleType = HoleType.Circular;

                    break;
            }

            // The designator is recorded in a HashSet, so adding one that is already there changes
            // nothing and does not throw.
            designators.Add(padDesignator);

            return hole;
        }

        /// <summary>
        /// Throws when the collection is not empty, listing the entries in enumeration order,
        /// separated by a comma and a space, with no separator after the last one. For keys R1 and
        /// R2 with entityName pad, the message reads "Duplicate pad designators detected: R1, R2.
        /// All the pad designators must be unique." An empty collection returns without effect.
        /// </summary>
        public static void EnsureNoDuplicateDesignators(
            ICollection<string> duplicateDesignators,
            string entityName)
        {
            if (duplicateDesignators.Count > 0)
            {
                var builder = new System.Text.StringBuilder();
                var iterator = 0;
                foreach (var designator in duplicateDesignators)
                {
                    builder.Append(designator);
                    ++iterator;
                    if (iterator < duplicateDesignators.Count)
                        builder.Append(", ");
                }

                throw new Exception(
                    string.Format(
                        "Duplicate {0} designators detected: {1}. All the {0} designators must be unique.",
                        entityName, builder.ToString()));
            }
        }

        /// <summary>
        /// Joins the two parts with a fixed marker; for example, R5 and Alt give R5_VARIANT_Alt.
        /// GetComponentDesignator relies on this to keep variant copies of one physical designator
        /// distinct.
        /// </summary>
        public static string MakeComponentVariantDesignator(string physicalDesignator, string variantName)
        {
            return physicalDesignator + "_VARIANT_" + variantName;
        }

        /// <summary>
        /// Returns the component identifier. When the source unique id contains '@', the text after
        /// the first '@' is treated as a variant name and appended through
        /// MakeComponentVariantDesignator. For example, R1 with source id X@V2 gives R1_VARIANT_V2.
        /// With no '@', or nothing after it, the identifier is returned unchanged.
        /// </summary>
        public static string GetComponentDesignator(IPCB_Component component)
        {
            var componentDesignator = component.GetState_Identifier();
            var uniqueId = component.GetState_SourceUniqueId();
            if (uniqueId != null)
            {
                var sourceIndex = uniqueId.IndexOf('@');
                if (sourceIndex != -1)         
                {
                    var variantName = uniqueId.Substring(sourceIndex + 1, uniqueId.Length - sourceIndex - 1);
                    if (!String.IsNullOrEmpty(variantName))
                        componentDesignator = MakeComponentVariantDesignator(componentDesignator, variantName);
                }
            }

            return componentDesignator;
        }

        /// <summary>
        /// Copies one geometry item's arcs, unis and polygons for a single layer into a
        /// BoardGeometryItem, shifting every position by boardOffset. It then splits the item by
        /// board region and adds each non-empty part to Geometry2D under region, layer and net.
        /// Layers missing from boardData.LayerStack are ignored at once. Inverted layers are split
        /// with the negative-region helper, all others with the positive one. Directions, sizes,
        /// radii, widths and Z limits are copied without change.
        /// </summary>
        private static void ExtractBoardGeometryItemPart(PartDesignData boardData,
            IPCB_GeometryLayerData layerData,
            int internalLayerUID,
            int netID,
            BoardPoint boardOffset)
        {
            if (!boardData.LayerStack.ContainsKey(internalLayerUID)) return;

            var totalLayerCount = layerData.MeshCount() + layerData.UniCount(true) +
                                  layerData.ArcCount(true) + layerData.PolyCount(true);

            BoardGeometryItem layerItem =
                new BoardGeometryItem
                {
                    Unis = new List<BoardGeometryItemPartUni>(),
                    Arcs = new List<BoardGeometryItemPartArc>(),
                    Polis = new List<BoardGeometryItemPartPoly>(),
                    Tracks = new List<BoardGeometryItemPartTrack>()
                };

            // Passing false to ArcCount, UniCount and PolyCount, and to their matching getters,
            // selects one set of the layer data; the same flag is used for the count and for each
            // element, so indices stay in range.
            var primGeomArcCount = layerData.ArcCount(false);
            if (primGeomArcCount > 0)
            {
                for (var i = 0; i < primGeomArcCount; i++)
                {
                    float centerX, centerY, angleStart, angleEnd, radius, width;
                    int lowZ, highZ;
                    IPCB_ColorID color;
                    layerData.Arc(false, i, out centerX, out centerY, out angleStart, out angleEnd, out radius, out width,
                        out lowZ, out highZ, out color);
                    var arc = new BoardGeometryItemPartArc();
                    // Only the center is shifted by the offset; angles, radius and width do not
                    // depend on the origin.
                    arc.ArgCenterX = centerX - boardOffset.X;
                    arc.ArgCenterY = centerY - boardOffset.Y;
                    arc.ArgngleStart = angleStart;
                    arc.ArgngleEnd = angleEnd;
                    arc.ArgRadius = radius;
                    arc.ArgWidth = width;
                    arc.ArgLowZ = lowZ;
                    arc.ArgHighZ = highZ;
                    layerItem.Arcs.Add(arc);
                }
            }

            // Unis keep their direction and size vectors unchanged; only the position is moved.
            var primGeomUnCount = layerData.UniCount(false);
            if (primGeomUnCount > 0)
            {
                for (var i = 0; i < primGeomUnCount; i++)
                {
                    float posX, posY, dirX, dirY, sizeX, sizeY, radius;
                    int lowZ, highZ;
                    IPCB_ColorID color;
                    layerData.Uni(false, i, out posX, out posY, out dirX, out dirY, out sizeX, out sizeY, out radius,
                        out lowZ, out highZ, out color);
                    var uni = new BoardGeometryItemPartUni();
                    // Only the position is shifted by the board offset.
                    uni.ArgPosX = posX - boardOffset.X;
                    uni.ArgPosY = posY - boardOffset.Y;
                    uni.ArgDirX = dirX;
                    uni.ArgDirY = dirY;
                    uni.ArgSizeX = sizeX;
                    uni.ArgSizeY = sizeY;
                    uni.ArgRadius = radius;
                    uni.ArgLowZ = lowZ;
                    uni.ArgHighZ = highZ;
                    layerItem.Unis.Add(uni);
                }
            }

            // Each polygon's vertices are stored in a local frame and placed on the board with the
            // matrix below; its cap indices are copied as they come.
            var primGeomPolyCount = layerData.PolyCount(false);
            if (primGeomPolyCount > 0)
            {
                for (var i = 0; i < primGeomPolyCount; i++)
                {
                    IPCB_CopperPolygon poly;
                    bool core, outline;
                    float dirX1, dirX2, dirY1, dirY2, cX, cY, sX, sY, sZ;
                    int lowZ, highZ;
                    IPCB_ColorID col;
                    layerData.Poly(false, i, out poly, out core, out outline, out dirX1, out dirX2, out cX, out dirY1,
                        out dirY2, out cY, out sX, out sY, out sZ, out lowZ, out highZ, out col);
                    // The WPF matrix maps a local vertex (x, y) to (x*dirX1 + y*dirX2 + cX,
                    // x*dirY1 + y*dirY2 + cY). For example, with dirX (1, 0), dirY (0, 1) and
                    // center (100, 200), vertex (5, 7) becomes (105, 207) before the board offset
                    // is subtracted.
                    System.Windows.Media.Matrix transform = new System.Windows.Media.Matrix(dirX1, dirY1, dirX2, dirY2, cX, cY);
                    BoardGeometryItemPartPoly primGeomPoly = new BoardGeometryItemPartPoly();
                    primGeomPoly.IsCore = core ? 1 : 0;
                    primGeomPoly.Outline = outline ? 1 : 0;
                    primGeomPoly.ArgLowZ = lowZ;
                    primGeomPoly.ArgHighZ = highZ;
                    var primGeomPolyVertexCount = poly.VertexCount();
                    primGeomPoly.Vertices = new List<BoardGeometryPointF>(primGeomPolyVertexCount);
                    for (var j = 0; j < primGeomPolyVertexCount; j++)
                    {
                        float polyVertexX, polyVertexY;
                        poly.GetVertex(j, out polyVertexX, out polyVertexY);
                        System.Windows.Point p = new System.Windows.Point(polyVertexX, polyVertexY);
                        p = transform.Transform(p);
                        // The offset is subtracted after the transform because the center (cX, cY)
                        // is in board coordinates; the result is narrowed to float.
                        var polyVertex = new BoardGeometryPointF((float)(p.X - boardOffset.X), 
                            (float)(p.Y - boardOffset.Y));
                        primGeomPoly.Vertices.Add(polyVertex);
                    }
                    // The index list is copied in order; its entries refer to positions in
                    // Vertices.
                    var primGeomPolyIndexCount = poly.CapIndexCount();
                    primGeomPoly.Indices = new List<int>(primGeomPolyIndexCount);
                    for (var j = 0; j < primGeomPolyIndexCount; j++)
                    {
                        primGeomPoly.Indices.Add(poly.GetCapIndex(j));
                    }

                    // On the bottom copper and bottom overlay layers, the winding of the first
                    // index triple is tested. If it is clockwise, the whole index list is
                    // reversed, which reverses the order inside every consecutive triple when the
                    // count is a multiple of three. Fewer than three indices skip the test, since
                    // no triple exists.
                    if (primGeomPolyIndexCount >= 3)
                    {
                        var v6Layer = boardData.LayerStack[internalLayerUID].V6LayerID;
                        if ((v6Layer == (int) TV6_Layer.eV6_BottomLayer) ||
                            (v6Layer == (int) TV6_Layer.eV6_BottomOverlay))
                        {
                            if (BoardGeometryPointF.IsCW(primGeomPoly.Vertices[primGeomPoly.Indices[0]],
                                primGeomPoly.Vertices[primGeomPoly.Indices[1]],
                                primGeomPoly.Vertices[primGeomPoly.Indices[2]]))
                            {
                                primGeomPoly.Indices.Reverse();
                            }
                        }
                    }

                    layerItem.Polis.Add(primGeomPoly);

                }
            }


            // A layer with no arcs, unis or polygons returns here, so no empty entry is created in
            // Geometry2D.
            if (primGeomPolyCount + primGeomUnCount + primGeomArcCount == 0) return;
            Dictionary<int, BoardGeometryItem> boardPolys;


            // Inverted layers, which CollectLayers sets for solder masks and internal planes, go
            // through the negative-region search, so their geometry is split as negative shapes.
            if (boardData.LayerStack[internalLayerUID].InvertedGeometry)
                boardPolys = boardData.RegionsHelper.FindNegativeItemRegions(layerItem);
            else
                boardPolys = boardData.RegionsHelper.FindPositiveItemRegions(layerItem);


            // Each key of the returned map is a region id. Parts that came out empty for a region
            // are skipped, and the rest are merged into the accumulator entry for that region,
            // layer and net.
            foreach (KeyValuePair<int, BoardGeometryItem> kvp in boardPolys)
            {
                if (kvp.Value.IsEmpty()) 
                    continue;
                boardData.Geometry2D.GetGeometryItem(kvp.Key,
                    internalLayerUID,
                    netID).AddItem(kvp.Value);
            }
        }

        /// <summary>
        /// Returns the outline of each board-cutout region as a list of points shifted by
        /// boardOffset. A region is skipped when it is not simple, when it is not of the cutout
        /// kind, or when its main contour has fewer than three points. Every list entry is cast to
        /// IPCB_Region before the try, so the list must hold only region primitives.
        /// </summary>
        public static List<List<BoardPoint>> GetBoardCutouts(this List<IPCB_Primitive> regions, BoardPoint boardOffset)
        {
            var cutouts = new List<List<BoardPoint>>();
            foreach (var primitive in regions)
            {
                var region = (IPCB_Region)primitive;
                try
                {
                    if (!region.IsSimpleRegion()) continue;
                    if (region.GetState_Kind() != TRegionKind.eRegionKind_BoardCutout) continue;

                    // Only the main contour is read; any other contours of the region are not
                    // exported.
                    var contour = region.GetMainContour();
                    var contourPointsCount = contour.GetState_Count();

                    if (contourPointsCount < 3) continue;

                    var points = new List<BoardPoint>(contourPointsCount);
                    for (var pointIndex = 0; pointIndex < contourPointsCount; pointIndex++)
                    {
                        var point = new BoardPoint(contour.GetState_PointX(pointIndex) - boardOffset.X,
                            contour.GetState_PointY(pointIndex) - boardOffset.Y, 0);
                        points.Add(point);
                    }

                    cutouts.Add(points);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format(
                        "Exception while export region object as cutout: {0}", region.GetState_Identifier()), e);
                }
            }

            return cutouts;
        }

        /// <summary>
        /// Строит у этого примитива геометрию на всех существующих слоях
        /// </summary>
        private static void Extract2DGeometryFromAllLayers(IPCB_Primitive primitive,
            IPCB_Board board,
            IPCB_GeometryMaker geometryMaker,
            PartDesignData boardData,
            BoardNetsCollection boardNetsCollection,
            BoardPoint boardOffset)
        {
            // The primitive's geometry is built once and then read layer by layer. A null geometry
            // means nothing is exported for this primitive.
            var geometryItems = new List<BoardGeometryItem>();

            var geometry = geometryMaker.BuildGeometry(primitive);

            if (geometry == null) 
                return;

            // Layers without a layer object are skipped; CollectLayers creates its synthetic
            // Multilayer entry with a null layer object, so that entry never receives geometry
            // here.
            foreach (var layer in boardData.LayerStack.Values)
            {
                if (layer.LayerObject == null)
                    continue;

                // The net id depends only on the primitive, so the same value is used for every
                // layer and every item.
                var net = boardNetsCollection.GetNetLocalID(primitive);

                var v7layerId = layer.LayerObject.V7_LayerID();
                
                // Each geometry item is asked for its board-primitive data on the current layer.
                // Items that have none for that layer are skipped, and the rest are added to
                // Geometry2D through ExtractBoardGeometryItemPart under the layer's internal UID.
                for (var i = 0; i < geometry.Count(); i++)
                {
                    IPCB_GeometryItem item = geometry.Item(i);
                    if (item == null) continue;

                    var layerData = item.GetLayerData(v7layerId, TGeometryLayerType.eBoardPrimitive);
                    if (layerData == null) continue;//не найдено нужного layerdata

                    ExtractBoardGeometryItemPart(boardData, layerData, layer.InternalUID, net, boardOffset);
                }
            }
        }
		
        /// <summary>
        /// Runs the per-primitive extraction for each primitive in list order. There is no try
        /// block here, so a failure on one primitive stops the loop and reaches the caller
        /// unwrapped.
        /// </summary>
        public static void Collect2DGeometryFromAllLayers(List<IPCB_Primitive> primitives,
            IPCB_Board board,
            IPCB_GeometryMaker geometryMaker,
            PartDesignData boardData,
            BoardNetsCollection boardNetsCollection,
            BoardPoint boardOffset)
        {
            foreach (var primitive in primitives)
            {
                Extract2DGeometryFromAllLayers(primitive,
                    board,
                    geometryMaker,
                    boardData,
                    boardNetsCollection,
                    boardOffset);
            }
        }

        /// <summary>
        /// Rebuilds the 2D geometry from scratch. It assigns a new Geometry2DAccumulator, then adds
        /// texts, arcs, regions, fills, pads, vias and tracks, in that order, into the same
        /// accumulator. The primitives dictionary must contain all seven keys, which
        /// CreateSortedPrimitivesDictionary guarantees. Components, component bodies and polygons
        /// are not passed in here.
        /// </summary>
        public static void Collect2DGeometry(
            Dictionary<TObjectId, List<IPCB_Primitive>> primitives,
            IPCB_Board board,
            IPCB_GeometryMaker geometryMaker,
            PartDesignData boardData,
            BoardNetsCollection boardNetsCollection,
            BoardPoint boardOffset)
        {
            // Any geometry left from an earlier run is discarded here, so CollectMasks must run
            // after this method, not before it.
            boardData.Geometry2D = new Geometry2DAccumulator();
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eTextObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eArcObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eRegionObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eFillObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.ePadObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eViaObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
            Collect2DGeometryFromAllLayers(primitives[TObjectId.eTrackObject], board, geometryMaker, boardData, boardNetsCollection, boardOffset);
        }

        /// <summary>
        /// Places each track as a two-point segment into Geometry2D by region. Tracks on layers
        /// missing from LayerStack are skipped. On inverted layers, the track goes to the single
        /// region the negative search returns. On other layers, the positive search result decides:
        /// -2 means the track is cut into contour polygons for each region it touches, -1 means the
        /// track is dropped, and any other value adds the whole track to that region.
        /// </summary>
        private static void CollectTracks(
            IEnumerable<IPCB_Primitive> tracks,
            IPCB_Board board,
            PartDesignData boardData,
            BoardNetsCollection boardNetsCollection,
            BoardPoint boardOffset)
        {
            foreach (var primitive in tracks)
                try
                {
                    var track = (IPCB_Track)primitive;

                    // LayerStack is keyed by the V7 layer id, as CollectLayers builds it, so the
                    // track's V7 id can be used directly as the key.
                    var layer = (int)track.GetState_V7Layer().ID;
                    if (!boardData.LayerStack.ContainsKey(layer))
                        continue;

                    // Both endpoints are shifted by boardOffset, the same way as every other
                    // exported point.
                    var from = new BoardPoint(track.GetState_X1() - boardOffset.X, 
                        track.GetState_Y1() - boardOffset.Y, 0);
                    var to = new BoardPoint(track.GetState_X2() - boardOffset.X, 
                        track.GetState_Y2() - boardOffset.Y, 0);
                    var trackCenter = BoardPoint.GetCenter(from, to);

                    var netID = boardNetsCollection.GetNetLocalID(track);
                    var trackItem = new BoardGeometryItemPartTrack();
                    trackItem.PointFrom = from;
                    trackItem.PointTo = to;
                    trackItem.Width = track.GetState_Width();

                    // Inverted layers use the negative-region search; for them, a track is never
                    // split into polygons.
                    if (boardData.LayerStack[layer].InvertedGeometry)
                    { 
                        var regionID = boardData.RegionsHelper.FindNegativeTrackRegions(trackItem);
                        var region = boardData.Geometry2D.GetGeometryItem(regionID, layer, netID);

                        // The accumulator entry may have no Tracks list yet, so one is created
                        // before the first track is added.
                        if (region.Tracks == null)
                            region.Tracks = new List<BoardGeometryItemPartTrack>();
                        region.Tracks.Add(trackItem);
                    }
                    else
                    {
                        var regionID = boardData.RegionsHelper.FindPositiveTrackRegion(trackItem);
                        // For the -2 case, the pieces returned for each region are added to that
                        // region's Polis instead of its Tracks.
                        if (regionID == -2)
                        {
                            foreach (var polysRegion in boardData.RegionsHelper.FindPositiveTrackRegionsContour(trackItem))
                            {
                                var region = boardData.Geometry2D.GetGeometryItem(polysRegion.Key, layer, netID);
                                if (region.Polis == null)
                                    region.Polis = new List<BoardGeometryItemPartPoly>();
                                region.Polis.Add(polysRegion.Value);
                            }
                        }
                        else if (regionID != -1)
                        {
                            var region = boardData.Geometry2D.GetGeometryItem(regionID, layer,netID);
                            if (region.Tracks == null)
                                region.Tracks = new List<BoardGeometryItemPartTrack>();
                            region.Tracks.Add(trackItem);
                        }
                    }
                }
                catch (Exception e)
                {
                    throw new Exception(
                        string.Format("Exception while export track object: {0}",
                            primitive.GetState_Identifier()), e);
                }
        }

        /// <summary>
        /// Returns the board origin used as the offset for every exported point. When the X origin
        /// equals int.MinValue, both X and Y are reset to 0, so points are then exported in raw
        /// board coordinates. Only X is tested for that value.
        /// </summary>
        public static BoardPoint BoardCoordinateTranslation(this IPCB_Board board)
        {

            var offset = new BoardPoint(board.GetState_XOrigin(), board.GetState_YOrigin(), 0);
            if (offset.X == int.MinValue)
            {
                offset.X = 0;
                offset.Y = 0;
            }
            return offset;
        }



        /// <summary>
        /// Builds the layer table from the board's master stack, keyed by V7 layer id. Each layer
        /// starts as an internal plane with default values and is then refined. Electrical layers
        /// take their copper thickness; signal layers also take their placement side and top or
        /// bottom position. Dielectrics other than solder and paste take their dielectric height.
        /// Solder masks and internal planes get inverted geometry. After the loop, a synthetic
        /// Multilayer entry is added when the stack has none, and every entry is put into a
        /// LayerGroup.
        /// </summary>
        public static Dictionary<int, BoardLayer> CollectLayers(this IPCB_Board board)
        {
            var result = new Dictionary<int, BoardLayer>();
            var layerStack = board.GetState_MasterStack();
            var layerIterator = layerStack.Iterator();

            // An empty stack returns an empty table, without the synthetic Multilayer entry.
            if (!layerIterator.First())
                return result;

            // copperLayerPreset records whether the stack contains the multilayer.
            // defaultPlaneColor ends as the color of the last layer read. planeOuterMaxColor ends
            // as the color of the last electrical layer read, or stays null if there is none.
            var copperLayerPreset = false;
            uint defaultPlaneColor = 0;
            uint? planeOuterMaxColor = null;

            // LayerStackIndex numbers the layers 0, 1, 2 and so on in iteration order, including
            // layers that are not added to the table.
            var layerIndex = 0;
            do
            {
                var layerObject = layerIterator.LayerObject();
                PCB.V7_Layer layerID = new V7_Layer(layerObject.V7_LayerID());
                var isInternalPlane = layerID.IsInternalPlaneLayer();
                var v6LayerId = layerObject.V6_LayerID();
                // Defaults that the checks below may override: internal position, no component
                // placement, internal-plane type and non-inverted geometry. Color comes from the
                // 3D view configuration for the layer.
                var boardLayer =
                    new BoardLayer
                    {
                        Name = layerObject.GetState_LayerName(),
                        TopZ = layerStack.Get_ZTop(layerObject),
                        BottomZ = layerStack.Get_ZBottom(layerObject),
                        LayerPosition = BoardLayerPosition.Internal,
                        ComponentPlacementType = TComponentPlacementType.eComponentPlacement_None,
                        V6LayerID = (uint)v6LayerId,
                        TV7Layer = layerObject.V7_LayerID(),
                        InternalUID = (int)layerObject.V7_LayerID().ID,
                        LayerType = BoardLayerType.InternalPlane,
                        LayerObject = layerObject,
                        InvertedGeometry = false,
                        Color = board.GetState_ViewConfigColor3D(PCB.V7_Layer.V6ToV7(v6LayerId)),
                        IsVisible = true,
                        IsLocked = false,
                        IsSelected = false,
                        LayerStackIndex = layerIndex++
                    };

                defaultPlaneColor = boardLayer.Color;

                copperLayerPreset |= v6LayerId == TV6_Layer.eV6_MultiLayer;

                // The Z extent is the fallback thickness; electrical and dielectric layers replace
                // it below. For example, ZTop 1000 and ZBottom 3000 give a thickness of 2000.
                boardLayer.Thickness = Math.Abs(boardLayer.BottomZ - boardLayer.TopZ);

                if (layerID.IsElectricalLayer())
                {
                    // The casts to the electrical, signal and dielectric interfaces rely on the
                    // layer id checks just made for each.
                    boardLayer.Thickness = ((IPCB_ElectricalLayer)layerObject).GetState_CopperThickness();
                    if (layerID.IsSignalLayer())
                    {
                        boardLayer.LayerType = BoardLayerType.Signal;
                        boardLayer.ComponentPlacementType =
                            (layerObject as IPCB_SignalLayer).GetState_ComponentPlacement();

                        if (layerID.IsTopLayer())
                            boardLayer.LayerPosition = BoardLayerPosition.Top;
                        else if (layerID.IsBottomLayer())
                            boardLayer.LayerPosition = BoardLayerPosition.Bottom;
                    }
                    else
                    {
                        boardLayer.LayerType = BoardLayerType.InternalPlane;

                    }

                    // Overwritten on each electrical layer, so the last one read supplies the
                    // color of the synthetic Multilayer.
                    planeOuterMaxColor = boardLayer.Color;
                }
                else if (layerID.IsDielectricLayer() && !layerID.IsTopSolder()
                         && !layerID.IsBottomSolder() && !layerID.IsPasteMaskLayer())
                {
                    boardLayer.Thickness =
                        ((IPCB_DielectricLayer)layerObject).GetState_DielectricHeight();
                    boardLayer.LayerType = BoardLayerType.Dielectric;
                }

                // Solder masks and internal planes are marked as inverted, so 2D extraction splits
                // them with the negative-region helpers and CollectMasks turns them into masks.
                if (v6LayerId == TV6_Layer.eV6_TopSolder || v6LayerId == TV6_Layer.eV6_BottomSolder ||
                    layerID.IsInternalPlaneLayer())
                {
                    boardLayer.InvertedGeometry = true;
                }

                // A non-signal layer whose key is already present is skipped, so the first such
                // layer wins. A signal layer is always added, which relies on its key being new,
                // since Dictionary.Add throws on a repeated key.
                if (layerID.IsSignalLayer()
                    || !result.ContainsKey(boardLayer.InternalUID))
                    result.Add(boardLayer.InternalUID, boardLayer);
            } while (layerIterator.Next());

            
            // Without any electrical layer, the Multilayer entry takes the last layer's color
            // instead.
            if (planeOuterMaxColor == null) planeOuterMaxColor = defaultPlaneColor;

            // The synthetic Multilayer has UID -1, zero Z and thickness, and a null layer object.
            // Its LayerStackIndex is Int32.MaxValue, above every real index.
            if (!copperLayerPreset)
            {
                var boardLayer = new BoardLayer
                {
                    Name = "Multilayer",
                    TopZ = 0,
                    BottomZ = 0,
                    LayerPosition = BoardLayerPosition.Internal,
                    ComponentPlacementType = TComponentPlacementType.eComponentPlacement_None,
                    V6LayerID = (uint)TV6_Layer.eV6_MultiLayer,
                    InternalUID = -1,
                    LayerType = BoardLayerType.Signal,
                    LayerObject = null,
                    Thickness = 0,
                    InvertedGeometry = false,
                    Color = planeOuterMaxColor.Value,
                    IsVisible = true,
                    IsLocked = false,
                    IsSelected = false,
                    LayerStackIndex = Int32.MaxValue
                };

                result.Add(boardLayer.InternalUID, boardLayer);
            }

            // The V6 id checks run before the type checks. Solder and paste layers skip the
            // dielectric branch, so unless the electrical branch changed them they keep the
            // default InternalPlane type; testing the ids first keeps them out of CopperLayers.
            // The Multilayer entry is a signal layer, so it lands in CopperLayers.
            foreach (BoardLayer value in result.Values)
            {
                //SILKSCREEN_LAYERS, SOLDERMASK_LAYERS, PASTE_LAYERS, DIELECTRIC_LAYERS, COPPER_LAYERS, OTHER
                if (value.V6LayerID == (uint)TV6_Layer.eV6_BottomOverlay || value.V6LayerID == (uint)TV6_Layer.eV6_TopOverlay)
                {
                    value.LayerGroup = LayerGroup.SilkScreenLayers;
                }

                else if (value.V6LayerID == (uint)TV6_Layer.eV6_BottomSolder || value.V6LayerID == (uint)TV6_Layer.eV6_TopSolder)
                {
                    value.LayerGroup = LayerGroup.SolderMaskLayers;
                }
                else if (value.V6LayerID == (uint)TV6_Layer.eV6_BottomPaste || value.V6LayerID == (uint)TV6_Layer.eV6_TopPaste)
                {
                    value.LayerGroup = LayerGroup.PasteLayers;
                }
                else if (value.LayerType == BoardLayerType.Dielectric)
                {
                    value.LayerGroup = LayerGroup.DielectricLayers;
                }
                else if (value.LayerType == BoardLayerType.Signal || value.LayerType == BoardLayerType.InternalPlane)
                {
                    value.LayerGroup = LayerGroup.CopperLayers;
                }
                else
                {
                    value.LayerGroup = LayerGroup.Other;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a new folder under the system temp path with a random name and returns its path;
        /// deleting it later is up to the caller.
        /// </summary>
        public static string GetBoardTemporaryDirectory()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Tests each unordered pair of regions once, with i &lt; j, and records a mate with both
        /// indices, a direction and a normal wherever FindRegionsMate succeeds. Four regions give
        /// six pair tests; with zero or one region, the outer loop does not run and the list is
        /// empty.
        /// </summary>
        public static List<BoardRegionsMate> CollectBoardRegionsMates(PartDesignData boardData)
        {
            var regionsMates = new List<BoardRegionsMate>();
            for (var boardRegion1Index = 0; boardRegion1Index < (boardData.BoardRegions.Count - 1); ++boardRegion1Index)
            {
                for (var boardRegion2Index = (boardRegion1Index + 1); boardRegion2Index < boardData.BoardRegions.Count; ++boardRegion2Index)
                {
                    BoardPoint direction;
                    BoardPoint normal;
                    if (!GeometryMath.FindRegionsMate(boardData.BoardRegions[boardRegion1Index], boardData.BoardRegions[boardRegion2Index], out direction, out normal)) continue;
                    var regionsMate = new BoardRegionsMate(boardRegion1Index, boardRegion2Index, direction, normal);
                    regionsMates.Add(regionsMate);
                }
            }
            return regionsMates;
        }

        /// <summary>
        /// Appends every cutout as an extra contour to every board region, so n regions and m
        /// cutouts add n times m contours. Each contour gets its own point list; calling this twice
        /// adds the cutouts twice.
        /// </summary>
        public static void AddBoardCutouts(this PartDesignData boardData, List<List<BoardPoint>> boardCutouts)
        {
            foreach (var boardRegion in boardData.BoardRegions)
            {
                foreach (var boardCutout in boardCutouts)
                {
                    var newRegion = new BoardRegion.BoardRegionContour();
                    boardRegion.Contours.Add(newRegion);

                    newRegion.Points = new List<BoardPoint>(boardCutout.Count);
                    for (var pointIndex = 0; pointIndex < boardCutout.Count; pointIndex++)
                        newRegion.Points.Add(boardCutout[pointIndex]);
                }
            }
        }

        /// <summary>
        /// Converts each board region into a BoardRegion. Every polygon contour becomes a point
        /// list shifted by boardOffset. The region also gets its flex flag, board and component Z
        /// limits, bending lines and the set of V7 layer ids in its stack. InternalUID is the
        /// region's index in the returned list; CollectMasks relies on this, since it uses the UID
        /// as an index into BoardRegions.
        /// </summary>
        public static List<BoardRegion> CollectBoardRegions(IPCB_Board pcbBoard, BoardPoint boardOffset)
        {
            var regions = GetBoardRegions(pcbBoard);
            var boardRegions = new List<BoardRegion>(regions.Count);
            foreach (var region in regions)
            {
                var polygon = region.GetGeometricPolygon();
                var polygonCount = polygon.GetState_Count();

                var boardRegion = new BoardRegion();
                boardRegion.Contours = new List<BoardRegion.BoardRegionContour>(polygonCount);
                // The UID is assigned before the region is added, so the first region gets 0, the
                // next 1, and so on.
                boardRegion.InternalUID = boardRegions.Count;
                boardRegion.LockedIn3D = region.GetState_Locked3D();
                boardRegions.Add(boardRegion);

                for (var polygonIndex = 0; polygonIndex < polygonCount; polygonIndex++)
                {
                    var contour = polygon.GetState_Contour(polygonIndex);
                    var contourPointsCount = contour.GetState_Count();
                    var contourRegion = new BoardRegion.BoardRegionContour();
                    boardRegion.Contours.Add(contourRegion);
                    contourRegion.Points = new List<BoardPoint>(contourPointsCount);
                    for (var pointIndex = 0; pointIndex < contourPointsCount; pointIndex++)
                    {
                        var point = new BoardPoint(contour.GetState_PointX(pointIndex) - boardOffset.X,
                            contour.GetState_PointY(pointIndex) - boardOffset.Y, 0);
                        contourRegion.Points.Add(point);
                    }
                }

                // mils holds the board origin as read here; the bending-line endpoints below are
                // shifted by it instead of by boardOffset.
                var mils = new BoardPoint(pcbBoard.GetState_XOrigin(), pcbBoard.GetState_YOrigin(), 0);

                var regionLayerStack = region.GetState_LayerStack();
                boardRegion.IsFlex = regionLayerStack.GetState_IsFlex();
                // Board Z limits skip the paste, overlay and solder layers at each face. The
                // component Z limits use the same rule over all layer classes.
                boardRegion.TopZ = GetGetinaxTopZ(regionLayerStack);
                boardRegion.BottomZ = GetGetinaxBottomZ(regionLayerStack);
                boardRegion.ComponentsTopZ = GetComponentTopZ(regionLayerStack);
                boardRegion.ComponentsBottomZ = GetComponentBottomZ(regionLayerStack);
                boardRegion.PCBRegion = region;
                boardRegion.TV7LayerIDsInRegionStack = new HashSet<int>();
                var regionLayerStackIterator = regionLayerStack.Iterator();
                var bendingLinesCount = region.GetState_BendingLinesCount();
                boardRegion.BendingLines = new List<BoardBendingLine>(bendingLinesCount);
                for (var bendingLinesIterator = 0; bendingLinesIterator < bendingLinesCount; bendingLinesIterator++)
                {
                    var bendingLine = region.GetBendingLines(bendingLinesIterator);
                    var fromPoint = bendingLine.GetState_FromPoint();
                    var toPoint = bendingLine.GetState_ToPoint();
                    var bendingLineData = new BoardBendingLine
                    {
                        From = new BoardPoint(fromPoint.x - mils.X, fromPoint.y - mils.Y, 0),
                        To = new BoardPoint(toPoint.x - mils.X, toPoint.y - mils.Y, 0),
                        Radius = bendingLine.GetState_Radius(),
                        Angle = bendingLine.GetState_Angle()
                    };
                    boardRegion.BendingLines.Add(bendingLineData);
                }


                // Only layers that report IsInLayerStack are recorded; CollectMasks builds masks
                // only for inverted layers found in this set.
                if (regionLayerStackIterator.First())
                    do
                    {
                        var layer = regionLayerStackIterator.LayerObject();
                        if (layer.IsInLayerStack())
                            boardRegion.TV7LayerIDsInRegionStack.Add((int)layer.V7_LayerID().ID);
                    } while (regionLayerStackIterator.Next());
            }

            return boardRegions;
        }

        /// <summary>
        /// Returns the top Z of the first dielectric-class layer after skipping, in this order, at
        /// most one top paste, one top overlay and one top solder layer. A null at any step gives
        /// 0. For a stack of paste, overlay, solder and core, this returns the core's top. The
        /// order matters: if an overlay came before the paste, the paste would not be skipped.
        /// </summary>
        private static int GetGetinaxTopZ(IPCB_LayerStack regionLayerStack)
        {
            var layer = regionLayerStack.First(TLayerClassID.eLayerClassDielectric);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopPaste)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassDielectric, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopOverlay)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassDielectric, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopSolder)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassDielectric, layer);

            if (layer == null) return 0;
            return regionLayerStack.Get_ZTop(layer);
        }

        /// <summary>
        /// Mirror of GetGetinaxTopZ from the bottom. It starts at the last dielectric-class layer
        /// and steps back over, in order, at most one bottom paste, bottom overlay and bottom
        /// solder. It returns that layer's bottom Z, or 0 when a step finds nothing.
        /// </summary>
        private static int GetGetinaxBottomZ(IPCB_LayerStack regionLayerStack)
        {
            var layer = regionLayerStack.Last(TLayerClassID.eLayerClassDielectric);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomPaste)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassDielectric, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomOverlay)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassDielectric, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomSolder)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassDielectric, layer);

            if (layer == null) return 0;
            return regionLayerStack.Get_ZBottom(layer);
        }

        /// <summary>
        /// Same skipping rule as GetGetinaxTopZ, but over every layer class, so the result is the
        /// top of the first layer of any kind below the paste, overlay and solder layers.
        /// </summary>
        private static int GetComponentTopZ(IPCB_LayerStack regionLayerStack)
        {
            var layer = regionLayerStack.First(TLayerClassID.eLayerClassAll);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopPaste)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassAll, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopOverlay)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassAll, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_TopSolder)
                layer = regionLayerStack.Next(TLayerClassID.eLayerClassAll, layer);

            if (layer == null) return 0;
            return regionLayerStack.Get_ZTop(layer);
        }

        /// <summary>
        /// Bottom counterpart of GetComponentTopZ over all layer classes. Its absolute difference
        /// from the top value is the region width that GetBodyModel passes into the body
        /// transformation.
        /// </summary>
        private static int GetComponentBottomZ(IPCB_LayerStack regionLayerStack)
        {
            var layer = regionLayerStack.Last(TLayerClassID.eLayerClassAll);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomPaste)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassAll, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomOverlay)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassAll, layer);
            if (layer == null) return 0;
            if (layer.V6_LayerID() == TV6_Layer.eV6_BottomSolder)
                layer = regionLayerStack.Previous(TLayerClassID.eLayerClassAll, layer);

            if (layer == null) return 0;
            return regionLayerStack.Get_ZBottom(layer);
        }

        public static double DegToRad(double degrees)
        {
            return degrees * DegRad;
        }

        public static double RadToDeg(double rads)
        {
            return rads * RadDeg;
        }

        /// <summary>
        /// Converts a board coordinate to mils; for example, 12345 gives 1.2345.
        /// </summary>
        public static double CoordToMils(int c)
        {
            return ToInternalUnits * c;
        }

        public static int MilsToCoord(double c)
        {
            // The cast truncates toward zero, so 1.23456 mils gives 12345 rather than 12346.
            return (int)(InternalUnits * c);
        }

        public static int MMs2Coords(double millimeters)
        {
            // Math.Round rounds halves to even by default. Adding 0.5 and then casting truncates
            // toward zero, so a positive result keeps its rounded value, while a negative one
            // moves one unit toward zero. For example, 1 gives 393701, but -1 gives -393700.
            return (int)(Math.Round(millimeters * 393700.7874) + 0.5);
        }

        public static double Coords2MMs(int coords)
        {
            // For example, 393701 coordinates give about 1.0000005.
            return coords * 2.54e-06;
        }

        /// <summary>
        /// Builds the model's own placement matrix: X, then Y, then Z rotation from the model's
        /// stored angles, followed by a Z translation of its stored offset converted with
        /// CoordToMils. For bottom-projected bodies that are neither extruded nor generic, the
        /// offset and the Y and Z angles are negated. When the projected side differs from the
        /// placement side, the region width is added to the offset or subtracted from it. For
        /// example, offset 20000 and width 16000 on a bottom sphere placed on top give -36000, so Z
        /// is -3.6.
        /// </summary>
        private static Matrix AddComponentPlacement(TComponentPlacementType placementType, IPCB_ComponentBody body,
            IPCB_Model model,
            int regionWidth)
        {
            var retMatrix = Matrix.Identity;

            double xRotation, yRotation, zRotation;
            int zOffset;
            model.GetState(out xRotation, out yRotation, out zRotation, out zOffset);
            var modelType = model.GetState_ModelType();

            if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom &&
                modelType != T3DModelType.e3DModelType_Extrude &&
                modelType != T3DModelType.e3DModelType_Generic)
            {
                zOffset *= -1;
                yRotation *= -1;
                zRotation *= -1;
            }


            // SharpDX matrices act on row vectors, so in this product the X rotation is applied
            // first and the Z rotation last.
            var rotationMatrix = retMatrix * Matrix.RotationX((float)DegToRad(xRotation)) *
                                 Matrix.RotationY((float)DegToRad(yRotation)) *
                                 Matrix.RotationZ((float)DegToRad(zRotation));

            // For generic models, the region width is added in both mismatch cases. For the other
            // types, it is subtracted for a bottom body on a top placement and added for a top
            // body on a bottom placement.
            if (modelType == T3DModelType.e3DModelType_Generic)
            {
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom
                    && placementType == TComponentPlacementType.eComponentPlacement_Top)
                    zOffset += regionWidth;
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Top
                    && placementType == TComponentPlacementType.eComponentPlacement_Bottom)
                    zOffset += regionWidth;
            }
            else
            {
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom
                    && placementType == TComponentPlacementType.eComponentPlacement_Top)
                    zOffset -= regionWidth;
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Top
                    && placementType == TComponentPlacementType.eComponentPlacement_Bottom)
                    zOffset += regionWidth;
            }

            return rotationMatrix * Matrix.Translation(0f, 0f, (float)CoordToMils(zOffset));
        }

        /// <summary>
        /// Moves the body to its placement. In either placement type, a generic model projected to
        /// the bottom side is first turned half a turn about X. The body is then translated to the
        /// origin converted with CoordToMils, with Z set to minus zplacement. For example, origin
        /// (50000, 20000) and zplacement 10000 give a translation of (5, 2, -1).
        /// </summary>
        private static Matrix AddPcbPlacement(int zplacement, TComponentPlacementType placementType,
            IPCB_ComponentBody body, TCoordPoint origin)
        {
            var model = body.GetModel();
            var retMatrix = Matrix.Identity;
            var modelType = model.GetState_ModelType();

            int zMetersOffset = 0;
            
            if (placementType == TComponentPlacementType.eComponentPlacement_Top)
            {
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom &&
                    modelType == T3DModelType.e3DModelType_Generic)
                    retMatrix *= Matrix.RotationX((float) Math.PI);
            }
            else
            {
                if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom &&
                    modelType == T3DModelType.e3DModelType_Generic)
                    retMatrix *= Matrix.RotationX((float) Math.PI);
            }
            var moveToXCoord = (float)CoordToMils(origin.x);
            var moveToYCoord = (float)CoordToMils(origin.y);
            var moveToZCoord = (float)(-CoordToMils(zplacement + zMetersOffset));

            var moveMatrix = Matrix.Translation(moveToXCoord, moveToYCoord, moveToZCoord);

            retMatrix *= moveMatrix;


            return retMatrix;
        }

        /// <summary>
        /// Composes the full body transform in row-vector order: the model's own placement, then
        /// the model's Z rotation, then the translation to the model origin, then a shift by the
        /// negated board origin for non-extruded models. Extruded models keep a zero origin and get
        /// no board shift here, because GetBodyModel moves their shape segments by boardOffset
        /// instead.
        /// </summary>
        private static Matrix GetComponentBodyTransformation(int zplacement,
            TComponentPlacementType placementType, IPCB_Board board,
            IPCB_ComponentBody body, int regionWidth)
        {
            // The origin stays (0, 0) for extruded models; other types use the model's stored
            // origin.
            var modelOrigin = new TCoordPoint();
            if (body.GetModel().GetState_ModelType() != T3DModelType.e3DModelType_Extrude)
                modelOrigin = body.GetModel().GetOrigin();
            var retMatrix = Matrix.Identity;
            var model = body.GetModel();

            retMatrix *= AddComponentPlacement(placementType, body, model, regionWidth);

            retMatrix *= Matrix.RotationZ((float)DegToRad(model.GetRotation()));

            retMatrix *= AddPcbPlacement(zplacement, placementType, body, modelOrigin);

            if (body.GetModel().GetState_ModelType() != T3DModelType.e3DModelType_Extrude)
            {
                var xOffset = -CoordToMils(board.GetState_XOrigin());
                var yOffset = -CoordToMils(board.GetState_YOrigin());
                retMatrix *= Matrix.Translation((float)xOffset, (float)yOffset, 0);
            }
            return retMatrix;
        }

        /// <summary>
        /// Wraps one component body as an MBoardComponent holding one shape entry. The shape type
        /// depends on the model: generic, sphere, extruded or cylinder. The transform uses the
        /// component Z span of the given region as the region width and is multiplied by
        /// compensationMatrix. A generic model's STEP file is saved and read only the first time
        /// its checksum is seen, as tracked in genericBodyIDCashe. Other model types return the
        /// component with no shapes.
        /// </summary>
        private static MBoardComponent GetBodyModel(int componentUID, IPCB_ComponentBody body,
            int zplacement,
            TComponentPlacementType placementType,
            IPCB_Board board,
            HashSet<uint> genericBodyIDCashe,
            PartDesignData boardData,
            BoardPoint boardOffset,
            Matrix compensationMatrix,
            int boardRegion)
        {
            var result = new MBoardComponent(componentUID, body);
            result.ComponentPlacementType = placementType;
            result.TreeNodeName = body.GetState_DescriptorString();
            var model = body.GetModel();
            var modelType = model.GetState_ModelType();
            var retMatrix = GetComponentBodyTransformation(zplacement, placementType, board, body,
                            Math.Abs(boardData.BoardRegions[boardRegion].ComponentsBottomZ - boardData.BoardRegions[boardRegion].ComponentsTopZ)) * compensationMatrix;

            // Only the translation row is scaled; rotation is left as it is. For example, a
            // translation of (100, 50, -2) becomes (2.54, 1.27, -0.0508).
            retMatrix.TranslationVector = retMatrix.TranslationVector * 0.0254f;
            switch (modelType)
            {
                case T3DModelType.e3DModelType_Generic:
                    var genericModel = model;
                    var genericBodyData = new MBoardComponentBodyGeneric{ Transform = retMatrix };
                    genericBodyData.ModelID = genericModel.GetChecksum();
                    result.Generics.Add(genericBodyData);
                    // The cache stops the same model from being written twice and keeps
                    // STEPData.Add from seeing a repeated key, which would throw. Every body still
                    // gets its own entry with its own transform.
                    if (!genericBodyIDCashe.Contains(genericBodyData.ModelID))
                    {
                        var ext = Path.GetExtension(genericModel.GetFileName());
                        // Any extension other than .stp or .step, as compared by SameText, and a
                        // missing extension are both replaced with .stp. The file is named after
                        // the model checksum and placed in WorkingDirectory.
                        if (string.IsNullOrEmpty(ext) || !(ext.SameText(".stp") || ext.SameText(".step")))
                            ext = ".stp";

                        var modelOutputFile = genericBodyData.ModelID.ToString() + ext;
                        var modelOutputPath = Path.Combine(boardData.WorkingDirectory, modelOutputFile);

                        body.SaveModelToFile(modelOutputPath);
                        genericBodyIDCashe.Add(genericBodyData.ModelID);

                        // The saved file is read back whole, and its bytes are stored under the
                        // model id for export.
                        boardData.STEPData.Add(genericBodyData.ModelID, File.ReadAllBytes(modelOutputPath));
                    }
                    break;

                case T3DModelType.e3DModelType_Sphere:
                    var sphereModel = (IPCB_ModelProperties_Sphere)model;
                    var sphereBodyData = new MBoardComponentBodySphere();
                    sphereBodyData.Radius = sphereModel.GetState_Radius();
                    sphereBodyData.Color = body.GetBodyColor3D();
                    sphereBodyData.Opacity = body.GetBodyOpacity3D();
                    sphereBodyData.Transform = retMatrix;
                    result.Spheres.Add(sphereBodyData);
                    break;

                case T3DModelType.e3DModelType_Extrude:
                    var extrudeModel = (IPCB_ModelProperties_Extruded)model;
                    var extrudeBodyData = new MBoardComponentBodyExtruded();
                    extrudeBodyData.Color = body.GetBodyColor3D();
                    extrudeBodyData.Opacity = body.GetBodyOpacity3D();
                    extrudeBodyData.Transform = retMatrix;                    
                    extrudeBodyData.MinZ = extrudeModel.GetState_MinZ();
                    extrudeBodyData.MaxZ = extrudeModel.GetState_MaxZ();
                    // For bottom-projected extrusions, both Z limits are negated, so a body from 0
                    // to 50 becomes 0 to -50.
                    if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom)
                    {
                        extrudeBodyData.MinZ = -extrudeBodyData.MinZ;
                        extrudeBodyData.MaxZ = -extrudeBodyData.MaxZ;
                    }
                    var extrudedModel = (IPCB_RegionShape)body;
                    extrudeBodyData.Segments = new List<MBoardComponentBodyExtrudedShapeSegment>(extrudedModel.GetState_ShapeSegmentCount());
                    // Segment vertices and arc centers are shifted by boardOffset; radius and
                    // angles are copied, with the angles narrowed to float.
                    for (var i = 0; i < extrudedModel.GetState_ShapeSegmentCount(); i++)
                    {
                        var segment = extrudedModel.GetState_ShapeSegment(i);
                        var seg = new MBoardComponentBodyExtrudedShapeSegment();
                        seg.Kind = segment.Kind;
                        seg.Vx = segment.vx - boardOffset.X;
                        seg.Vy = segment.vy - boardOffset.Y;
                        seg.Cx = segment.cx - boardOffset.X;
                        seg.Cy = segment.cy - boardOffset.Y;
                        seg.Radius = segment.Radius;
                        seg.Angle1 = (float)segment.Angle1;
                        seg.Angle2 = (float)segment.Angle2;
                        extrudeBodyData.Segments.Add(seg);
                    }
                    result.Extrudes.Add(extrudeBodyData);
                    break;

                case T3DModelType.e3DModelType_Cylinder:
                    var cylinderModel = (IPCB_ModelProperties_Cylinder)model;
                    var cylinderBodyData = new MBoardComponentBodyCylinder();
                    cylinderBodyData.Color = body.GetBodyColor3D();
                    cylinderBodyData.Opacity = body.GetBodyOpacity3D();
                    cylinderBodyData.Transform = retMatrix;
                    cylinderBodyData.Radius = cylinderModel.GetState_Radius();
                    cylinderBodyData.Height = cylinderModel.GetState_Height();
                    // A bottom-projected cylinder gets a negative height, so it extends downward
                    // from its base.
                    if (body.GetBodyProjection() == TBoardSide.eBoardSide_Bottom)
                        cylinderBodyData.Height = -cylinderBodyData.Height;
                    result.Cylinders.Add(cylinderBodyData);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Places a free body by its projection side. Top uses the top Z of the first signal layer,
        /// and bottom uses the bottom Z of the last signal layer. Any other side leaves the
        /// placement as None with z set to 0.
        /// </summary>
        private static void GetComponentPlacement(IPCB_ComponentBody standaloneComponentBody,
            IPCB_Board pcbBoard, out int z, out TComponentPlacementType placementType)
        {
            var pcbLayerStack = pcbBoard.GetState_LayerStack();

            var bodyProjection = standaloneComponentBody.GetBodyProjection();
            placementType = TComponentPlacementType.eComponentPlacement_None;
            z = 0;
            switch (bodyProjection)
            {
                case TBoardSide.eBoardSide_Top:
                    placementType = TComponentPlacementType.eComponentPlacement_Top;
                    var layerTop = pcbLayerStack.First(TLayerClassID.eLayerClassSignal);
                    z = pcbLayerStack.Get_ZTop(layerTop);
                    return;

                case TBoardSide.eBoardSide_Bottom:
                    placementType = TComponentPlacementType.eComponentPlacement_Bottom;
                    var layerBottom = pcbLayerStack.Last(TLayerClassID.eLayerClassSignal);
                    z = pcbLayerStack.Get_ZBottom(layerBottom);
                    return;
            }
        }

        /// <summary>
        /// Places a component by the signal layer it sits on. Top gives that layer's top Z, and
        /// bottom gives its bottom Z. None gives the midpoint by integer division; for example, 100
        /// and 51 give 75. A layer that is not a signal layer leaves None with z set to 0.
        /// </summary>
        private static void GetComponentPlacement(IPCB_Component component,
            IPCB_Board pcbBoard, out int z, out TComponentPlacementType placementType)
        {
            var pcbLayerStack = pcbBoard.GetState_LayerStack();
            var layer = pcbLayerStack.LayerObject(component.GetState_V7Layer());
            var signalLayer = layer as IPCB_SignalLayer;
            placementType = TComponentPlacementType.eComponentPlacement_None;
            z = 0;
            if (signalLayer == null) return;

            placementType = signalLayer.GetState_ComponentPlacement();
            switch (placementType)
            {
                case TComponentPlacementType.eComponentPlacement_Top:
                    z = pcbLayerStack.Get_ZTop(layer);
                    return;

                case TComponentPlacementType.eComponentPlacement_Bottom:
                    z = pcbLayerStack.Get_ZBottom(layer);
                    return;

                case TComponentPlacementType.eComponentPlacement_None:
                    z = (pcbLayerStack.Get_ZTop(layer) + pcbLayerStack.Get_ZBottom(layer)) / 2;
                    return;
            }
        }

        public static int FindComponentRegion(List<BoardRegion> boardRegions, IPCB_Component component)
        {
            var body = component.BoundingRectangle();
            body.x1 = body.x2;
            body.y1 = body.y2;
            for (var i = 0; i < boardRegions.Count; i++)
            {
            }
            return -1;
        }

        /// <summary>
        /// For an extruded body, the origin is the average of its main contour points; for example,
        /// a square at (0,0), (100,0), (100,100) and (0,100) gives (50, 50). An empty contour
        /// leaves (0, 0). Other model types use the model's stored origin. The result is shifted by
        /// boardOffset in both cases.
        /// </summary>
        private static TCoordPoint GetFree3DBodyOriginPoint(IPCB_ComponentBody body, BoardPoint boardOffset)
        {
            TCoordPoint point;
            if (body.GetModel().GetState_ModelType() == T3DModelType.e3DModelType_Extrude)
            {
                point.x = 0;
                point.y = 0;
                var contour = body.GetMainContour();
                for (var i = 0; i < contour.GetState_Count(); i++)
                {
                    point.x += contour.GetState_PointX(i);
                    point.y += contour.GetState_PointY(i);
                }
                var pointsCount = contour.GetState_Count();
                if (pointsCount > 0)
                {
                    point.x /= pointsCount;
                    point.y /= pointsCount;
                }
            }
            else
            {
                point = body.GetModel().GetOrigin();
            }
            point.x = point.x - boardOffset.X;
            point.y = point.y - boardOffset.Y;
            return point;
        }

        /// <summary>
        /// Turns the inverted-layer geometry of each region into masks. It first lists, for every
        /// region, the inverted layers present in that region's layer stack. It then moves those
        /// layers' geometry out of Geometry2D. Finally, for every listed pair, it asks FindMask for
        /// a mask from the region contours, the cutouts and the moved geometry, and adds that mask
        /// back under net -1. It must run after Collect2DGeometry.
        /// </summary>
        public static void CollectMasks(this PartDesignData boardDesign,
            List<List<BoardPoint>> boardCutouts)
        {
            var regionsAndLayers =
                new Dictionary<int, Dictionary<int, List<BoardGeometryItem>>>();

            for (var i = 0; i < boardDesign.BoardRegions.Count; i++)
            {
                var region = boardDesign.BoardRegions[i];
                // Keys are region InternalUIDs; Dictionary.Add throws if two regions share one.
                regionsAndLayers.Add(region.InternalUID, new Dictionary<int, List<BoardGeometryItem>>());

                foreach (var layer in boardDesign.LayerStack.Values)
                    if (layer.InvertedGeometry && region.TV7LayerIDsInRegionStack.Contains(layer.InternalUID))
                        regionsAndLayers[region.InternalUID].Add(layer.InternalUID, new List<BoardGeometryItem>());
            }

            foreach (var regionID in regionsAndLayers.Keys)
            {
                // Regions with no geometry at all are skipped here, but a mask is still built for
                // them in the last loop.
                if (!boardDesign.Geometry2D.GeometryLib.ContainsKey(regionID)) continue;

                var currentRegion = boardDesign.Geometry2D.GeometryLib[regionID];
                // Layer keys are collected first and removed afterwards; removing a layer the
                // region lacks does nothing.
                var toRemove = new List<int>(boardDesign.LayerStack.Count);
                //copy all necessary layers from geo library (2D geometry) and remove from library
                foreach (var layerID in regionsAndLayers[regionID].Keys)
                    if (boardDesign.LayerStack[layerID].InvertedGeometry)
                    {
                        toRemove.Add(layerID);

                        if (!currentRegion.ContainsKey(layerID)) continue;
                        // The geometry of every net on this layer is gathered into one list, so
                        // the mask does not depend on nets.
                        foreach (var geometry in currentRegion[layerID].Values)
                            regionsAndLayers[regionID][layerID].Add(geometry);
                    }

                foreach (var key in toRemove)
                    currentRegion.Remove(key);
            }

            foreach (var regionID in regionsAndLayers.Keys)
            {
                // The region id is used as an index into BoardRegions, which holds because
                // CollectBoardRegions sets InternalUID to each region's position.
                var currentRegion = boardDesign.BoardRegions[regionID];
                foreach (var geomKey in regionsAndLayers[regionID].Keys)
                {

                    // A mask is built for every listed pair, including pairs with no geometry.
                    // Running this method a second time would find these masks as the input
                    // geometry.
                    var geomMask = MathUtilities.FindMask(currentRegion.Contours, boardCutouts,
                        regionsAndLayers[regionID][geomKey]);
                    // The mask is tagged with net -1 and the matching layer and region, and stored
                    // under that same key in Geometry2D.
                    geomMask.InternalNetUID = -1;
                    geomMask.InternalLayerUID = geomKey;
                    geomMask.RegionID = regionID;
                    boardDesign.Geometry2D.GetGeometryItem(regionID, geomKey, -1).AddItem(geomMask);
                }
            }

        }
    }
}
