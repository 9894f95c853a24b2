/*
 * Converts a PartDesignData board into flat interop records for a native 3D viewer. GetExported
 * copies the scalar fields first. Each Apply step then turns one collection into an array of
 * records, pins that array, and stores its address and element count on the exported board. Every
 * pinned buffer is registered in the one ExportedAllocatedObjects instance returned through the
 * out parameter, and those addresses stay valid only until FreeAllocatedObjects is called on it.
 * PostProcessTemporaryFiles reads the C3D version text and the .c3d files in the working directory
 * back into the design data, and DeleteExportingTemporaryFiles removes that directory, so the
 * reading has to happen first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.ExportToCpp;
using CSharpPlugin.PCBLoad.Serialization;
using RT_PCB;
using SharpDX;
using static CSharpPlugin.PCBLoad.Board.Items.BoardRegion;
using BoardPoint = CSharpPlugin.PCBLoad.Board.Items.BoardPoint;

namespace CSharpPlugin.Export
{
    /// <summary>
    /// The class keeps no state of its own; every allocation made during an export lives in the
    /// ExportedAllocatedObjects instance passed between its methods.
    /// </summary>
    public static class ExportTo3DViewer
    {
        // Get PCBBoard Exported from CSharp Plugins levels.
        public static void GetExported(PartDesignData boardDesignData, out ExportedPCBBoard exportedBoard, out ExportedAllocatedObjects exportedAllocatedObjects)
        {
            exportedBoard = new ExportedPCBBoard();

            /*
             * 
             * 1rst ) Allocate all needed data for export with DotNet MarshHelper
             * These allocated objects must be free after native code execution with (FreeAllocatedObjects)
             * 
             */
            exportedAllocatedObjects = new ExportedAllocatedObjects();

            exportedBoard.DesignFileName = boardDesignData.DesignFileName;
            exportedBoard.WorkingDirectory = boardDesignData.WorkingDirectory;
            exportedBoard.InternalUID = boardDesignData.InternalUID;

            // The unit enum crosses as its underlying integer, so the native side must use the
            // same numbering.
            exportedBoard.SizeUnits = (int)boardDesignData.Unit;

            // The transform is copied into a pinned float array and the board stores only its
            // address, so later changes to boardDesignData.Transform are not seen by the native
            // side.
            exportedBoard.Transform = exportedAllocatedObjects.LockTransform(boardDesignData.Transform);

            // Booleans cross as bytes, 1 for true and 0 for false, the same convention used for
            // nets, layers and components below.
            exportedBoard.IsLocked = boardDesignData.IsLocked ? (byte)1 : (byte)0;
            exportedBoard.IsVisible = boardDesignData.IsVisible ? (byte)1 : (byte)0;
            exportedBoard.IsSelected = boardDesignData.IsSelected ? (byte)1 : (byte)0;
            exportedBoard.IsTransparent = boardDesignData.IsTransparent ? (byte)1 : (byte)0;

            var exportedPoint = new ExportedPCBPoint2D
            {
                X = boardDesignData.PCBInitialOffset.X,
                Y = boardDesignData.PCBInitialOffset.Y
            };
            // LockPoint pins a boxed copy of the point, so the board holds a pointer to a single
            // point rather than the point by value.
            exportedBoard.Origin = exportedAllocatedObjects.LockPoint(exportedPoint);

            exportedBoard.ZTop = boardDesignData.ZTop;
            exportedBoard.ZBottom = boardDesignData.ZBottom;

            //
            //Apply private components
            //
            ApplyRegionsMates(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyHoles(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyBoardRegions(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyBoardLayerStack(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyComponents(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyNets(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplyGeometry2D(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            // The C3DData exported here is the dictionary that PostProcessTemporaryFiles fills
            // from .c3d files, keyed by model number.
            ApplyC3DGenerics(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
            ApplySTEPGenerics(boardDesignData, ref exportedBoard, exportedAllocatedObjects);
        }

        /// <summary>
        /// Reads files left in WorkingDirectory back into boardData: the C3D version text if that
        /// file exists, and every .c3d file, whose name without extension must be a decimal
        /// unsigned number that becomes the C3DData key.
        /// </summary>
        public static void PostProcessTemporaryFiles(PartDesignData boardData)
        {
            // C3DVersion
            var c3DVersionPath = Path.Combine(boardData.WorkingDirectory, PartSerializer.C3DVersionEntryName);
            if (File.Exists(c3DVersionPath))
            {
                // ReadAllText replaces any previous C3DVersion; when the file is missing, the old
                // value stays.
                boardData.C3DVersion = File.ReadAllText(c3DVersionPath);
            }

            // C3DData
            if (Directory.Exists(boardData.WorkingDirectory))
            {
                // Only files matching *.c3d directly inside the working directory are read;
                // subdirectories are not searched.
                var temporaryFiles = Directory.GetFiles(boardData.WorkingDirectory, "*.c3d");
                foreach (var temporaryFile in temporaryFiles)
                {
                    // Convert.ToUInt32 throws FormatException for a name such as "body.c3d" and
                    // OverflowException for a number above 4294967295, which ends the loop with
                    // the remaining files unread; "42.c3d" gives key 42.
                    var generickKey = Convert.ToUInt32(Path.GetFileNameWithoutExtension(temporaryFile));
                    // The indexer adds or overwrites, so a file whose key already exists replaces
                    // the bytes stored for it.
                    boardData.C3DData[generickKey] = File.ReadAllBytes(temporaryFile);
                }
            }
        }

        /// <summary>
        /// Deletes the whole working directory recursively, including the version and .c3d files
        /// that PostProcessTemporaryFiles reads, so that method has to run before this one.
        /// </summary>
        public static void DeleteExportingTemporaryFiles(PartDesignData boardDesignData)
        {
            if (Directory.Exists(boardDesignData.WorkingDirectory))
            {
                Directory.Delete(boardDesignData.WorkingDirectory, true);
            }
        }

        //*******************************************************
        //   Private methods
        //*******************************************************

        private static ExportedPCBBoardGeometryItemPartPoly ExportBoardGeometryItemPartPoly(BoardGeometryItemPartPoly poly, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // Indices are pinned as an int array copied from poly.Indices; an empty list gives
            // IntPtr.Zero with count 0, so the native side must check the count before reading.
            var exportedPoly = new ExportedPCBBoardGeometryItemPartPoly();

            exportedPoly.IndicesCount = poly.Indices.Count;
            exportedPoly.Indices = exportedAllocatedObjects.LockData<int>(poly.Indices);

            //Copy position vertices to their exported situation
            var tmpVertices = new List<ExportedPCBBoardGeometryPointF>(poly.Vertices.Count);
            // Only X and Y of each vertex are copied into plain point records, which are then
            // pinned together as one array.
            foreach (var v in poly.Vertices)
            {
                var exportedVertex = new ExportedPCBBoardGeometryPointF();
                exportedVertex.X = v.X;
                exportedVertex.Y = v.Y;
                tmpVertices.Add(exportedVertex);
            }
            // VerticesCount is taken from the source list, which equals tmpVertices.Count because
            // every vertex is added exactly once.
            exportedPoly.VerticesCount = poly.Vertices.Count;
            exportedPoly.Vertices = exportedAllocatedObjects.LockData(tmpVertices);

            // The remaining scalars are copied unchanged; the returned record holds two pointers
            // that stay valid only until exportedAllocatedObjects is freed.
            exportedPoly.IsCore = poly.IsCore;
            exportedPoly.Outline = poly.Outline;
            exportedPoly.ArgLowZ = poly.ArgLowZ;
            exportedPoly.ArgHighZ = poly.ArgHighZ;
            return exportedPoly;
        }

        private static ExportedPCBBoardGeometryItem GetBoardGeometryItem(BoardGeometryItem bgitem, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // Builds one geometry item from up to four optional part lists. A null list keeps
            // count 0 and a null pointer, and a non-null but empty list ends the same way because
            // LockData returns IntPtr.Zero for zero elements.
            var exportedbgitem = new ExportedPCBBoardGeometryItem();

            exportedbgitem.InternalNetUID = bgitem.InternalNetUID;
            exportedbgitem.InternalLayerID = bgitem.InternalLayerUID;
            exportedbgitem.RegionID = bgitem.RegionID;

            exportedbgitem.UnisCount = 0;
            exportedbgitem.Unis = IntPtr.Zero;
            if (bgitem.Unis != null)
            {
                var tmpUnis = new List<ExportedPCBBoardGeometryItemPartUni>(bgitem.Unis.Count);
                foreach (var uni in bgitem.Unis)
                {
                    var exportedUni = new ExportedPCBBoardGeometryItemPartUni();
                    exportedUni.ArgPosX = uni.ArgPosX;
                    exportedUni.ArgPosY = uni.ArgPosY;
                    exportedUni.ArgDirX = uni.ArgDirX;
                    exportedUni.ArgDirY = uni.ArgDirY;
                    exportedUni.ArgSizeX = uni.ArgSizeX;
                    exportedUni.ArgSizeY = uni.ArgSizeY;
                    exportedUni.ArgRadius = uni.ArgRadius;
                    exportedUni.ArgLowZ = uni.ArgLowZ;
                    exportedUni.ArgHighZ = uni.ArgHighZ;
                    tmpUnis.Add(exportedUni);
                }
                exportedbgitem.UnisCount = tmpUnis.Count;
                exportedbgitem.Unis = exportedAllocatedObjects.LockData(tmpUnis);
            }

            exportedbgitem.ArcsCount = 0;
            exportedbgitem.Arcs = IntPtr.Zero;
            if (bgitem.Arcs != null)
            {
                var tmpArcs = new List<ExportedPCBBoardGeometryItemPartArc>(bgitem.Arcs.Count);
                foreach (var item in bgitem.Arcs)
                {
                    var exportedArc = new ExportedPCBBoardGeometryItemPartArc();
                    exportedArc.ArgCenterX = item.ArgCenterX;
                    exportedArc.ArgCenterY = item.ArgCenterY;
                    exportedArc.ArgngleStart = item.ArgngleStart;
                    exportedArc.ArgngleEnd = item.ArgngleEnd;
                    exportedArc.ArgRadius = item.ArgRadius;
                    exportedArc.ArgWidth = item.ArgWidth;
                    exportedArc.ArgLowZ = item.ArgLowZ;
                    exportedArc.ArgHighZ = item.ArgHighZ;
                    tmpArcs.Add(exportedArc);
                }
                exportedbgitem.ArcsCount = tmpArcs.Count;
                exportedbgitem.Arcs = exportedAllocatedObjects.LockData(tmpArcs);
            }

            exportedbgitem.TracksCount = 0;
            exportedbgitem.Tracks = IntPtr.Zero;
            if (bgitem.Tracks != null)
            {
                var tmpTracks = new List<ExportedPCBBoardGeometryItemPartTrack>(bgitem.Tracks.Count);
                foreach (var item in bgitem.Tracks)
                {
                    // The two end points of each track are flattened into four scalar fields, so
                    // the record holds no nested pointer.
                    var exportedTraxk = new ExportedPCBBoardGeometryItemPartTrack();
                    exportedTraxk.PointFromX = item.PointFrom.X;
                    exportedTraxk.PointFromY = item.PointFrom.Y;
                    exportedTraxk.PointToX = item.PointTo.X;
                    exportedTraxk.PointToY = item.PointTo.Y;
                    exportedTraxk.Width = item.Width;
                    tmpTracks.Add(exportedTraxk);
                }
                exportedbgitem.TracksCount = tmpTracks.Count;
                exportedbgitem.Tracks = exportedAllocatedObjects.LockData(tmpTracks);
            }

            exportedbgitem.PolisCount = 0;
            exportedbgitem.Polis = IntPtr.Zero;
            if (bgitem.Polis != null)
            {
                var tmpDatas = new List<ExportedPCBBoardGeometryItemPartPoly>(bgitem.Polis.Count);
                foreach (var item in bgitem.Polis)
                {
                    // Each poly pins its own index and vertex arrays first; the list of poly
                    // records is pinned afterward, so the nested pointers are already set when
                    // that copy is made.
                    tmpDatas.Add(ExportBoardGeometryItemPartPoly(item, exportedAllocatedObjects));
                }
                exportedbgitem.PolisCount = tmpDatas.Count;
                exportedbgitem.Polis = exportedAllocatedObjects.LockData(tmpDatas);
            }

            return exportedbgitem;
        }

        private static void ApplyGeometry2D(PartDesignData boardDesignData,
                                           ref ExportedPCBBoard exportedBoard,
                                           ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // Geometry2D
            var allObjects = boardDesignData.Geometry2D.GetAsList();
            // Every item from Geometry2D.GetAsList becomes one record, in the same order; the list
            // must not be null, since its Count is read directly.
            var exportedObjects = new List<ExportedPCBBoardGeometryItem>(allObjects.Count);
            foreach (var @object in allObjects)
            {
                var e = GetBoardGeometryItem(@object, exportedAllocatedObjects);
                exportedObjects.Add(e);
            }

            exportedBoard.Geometry2DItemsCount = exportedObjects.Count;
            exportedBoard.Geometry2DItems = exportedAllocatedObjects.LockData(exportedObjects);
        }

        private static void ApplyNets(PartDesignData boardDesignData, ref ExportedPCBBoard exportedBoard, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // With no nets, the board gets count 0 and a null pointer and nothing is allocated.
            if (boardDesignData.Nets.Count == 0)
            {
                exportedBoard.BoardNetsCount = 0;
                exportedBoard.BoardNets = IntPtr.Zero;
                return;
            }
            // Nets go into a fixed array indexed by each net's InternalUID, so the UIDs must run
            // exactly from 0 to Count-1. With 3 nets, UIDs 0, 1 and 2 fill slots 0 to 2; a UID of
            // 3 throws IndexOutOfRangeException, and two nets sharing a UID leave one slot at its
            // default value.
            var nets = new ExportedPCBBoardNet[boardDesignData.Nets.Count];
            foreach (var netFirstApproach in boardDesignData.Nets)
            {
                var net = new ExportedPCBBoardNet();

                net.InternalBMBANetID = netFirstApproach.InternalUID;

                net.IsLocked = netFirstApproach.IsLocked ? (byte)1 : (byte)0;
                net.IsVisible = netFirstApproach.IsVisible ? (byte)1 : (byte)0;
                net.IsSelected = netFirstApproach.IsSelected ? (byte)1 : (byte)0;

                // NetName receives the numeric UID, not a text name, so the native side sees the
                // same number in both fields.
                net.NetName = net.InternalBMBANetID;

                nets[net.InternalBMBANetID] = net;
            }
            exportedBoard.BoardNetsCount = boardDesignData.Nets.Count;
            // The array overload of LockData pins nets in place rather than pinning a copy.
            exportedBoard.BoardNets = exportedAllocatedObjects.LockData(nets);
        }

        private static void ApplyBoardLayerStack(PartDesignData boardDesignData, ref ExportedPCBBoard exportedBoard, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            if (boardDesignData.LayerStack.Count == 0)
            {
                exportedBoard.LayersCount = 0;
                exportedBoard.LayerStack = IntPtr.Zero;
                return;
            }

            var layers = new List<ExportedPCBBoardLayer>(boardDesignData.LayerStack.Count);
            // Layers are taken in the enumeration order of the LayerStack dictionary's values, and
            // that is the order the native side receives.
            foreach (var layerFirstApproach in boardDesignData.LayerStack.Values)
            {
                var layer = new ExportedPCBBoardLayer();

                layer.InternalUID = layerFirstApproach.InternalUID;
                layer.V6LayerID = layerFirstApproach.V6LayerID;

                layer.IsLocked = layerFirstApproach.IsLocked ? (byte)1 : (byte)0;
                layer.IsVisible = layerFirstApproach.IsVisible ? (byte)1 : (byte)0;
                layer.IsSelected = layerFirstApproach.IsSelected ? (byte)1 : (byte)0;

                // Layer types map to 0 Dielectric, 1 Signal and 2 InternalPlane; any other type
                // keeps the default 0 and so looks the same as Dielectric.
                layer.LayerType = 0;
                switch (layerFirstApproach.LayerType)
                {
                    case BoardLayerType.Dielectric:
                        layer.LayerType = 0;
                        break;
                    case BoardLayerType.Signal:
                        layer.LayerType = 1;
                        break;
                    case BoardLayerType.InternalPlane:
                        layer.LayerType = 2;
                        break;
                }
                // Positions map to 0 Top, 1 Internal and 2 Bottom; an unlisted value falls back to
                // 0, the same as Top.
                layer.LayerPosition = 0;
                switch (layerFirstApproach.LayerPosition)
                {
                    case BoardLayerPosition.Top:
                        layer.LayerPosition = 0;
                        break;
                    case BoardLayerPosition.Internal:
                        layer.LayerPosition = 1;
                        break;
                    case BoardLayerPosition.Bottom:
                        layer.LayerPosition = 2;
                        break;
                }

                layer.Thickness = layerFirstApproach.Thickness;
                layer.TopZ = layerFirstApproach.TopZ;
                layer.BottomZ = layerFirstApproach.BottomZ;

                layer.Color = layerFirstApproach.Color;

                // Unlike the byte flags above, InvertedGeometry is written as an int, 1 or 0.
                layer.InvertedGeometry = layerFirstApproach.InvertedGeometry ? 1 : 0;

                layers.Add(layer);
            }
            exportedBoard.LayersCount = layers.Count;
            // Layer records are pinned as a copied array, with count and pointer set together as
            // for every collection here.
            exportedBoard.LayerStack = exportedAllocatedObjects.LockData(layers);
        }

        private static void ApplyRegionsMates(PartDesignData boardDesignData,
                                             ref ExportedPCBBoard exportedBoard,
                                             ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // The replacement is stored in boardDesignData itself, so after export the design data
            // holds an empty list instead of null.
            if (boardDesignData.RegionMates == null) boardDesignData.RegionMates = new List<BoardRegionsMate>();

            var regionsMates = new List<ExportedPCBBoardRegionsMate>(boardDesignData.RegionMates.Count);
            foreach (var regionMate in boardDesignData.RegionMates)
            {
                var mate = new ExportedPCBBoardRegionsMate();

                mate.RegionAInternalUID = regionMate.RegionAInternalUID;
                mate.RegionBInternalUID = regionMate.RegionBInternalUID;
                // The two points of a mate are flattened into X and Y scalars, as tracks are.
                mate.Point1X = regionMate.Point1.X;
                mate.Point1Y = regionMate.Point1.Y;
                mate.Point2X = regionMate.Point2.X;
                mate.Point2Y = regionMate.Point2.Y;

                regionsMates.Add(mate);
            }
            exportedBoard.RegionsMatesCount = regionsMates.Count;
            exportedBoard.RegionsMates = exportedAllocatedObjects.LockData(regionsMates);
        }

        private static void ApplyHoles(PartDesignData boardDesignData, ref ExportedPCBBoard exportedBoard, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // Holes must be non-null; an empty list produces count 0 and IntPtr.Zero.
            var boardHoles = new List<ExportedPCBBoardHole>(boardDesignData.Holes.Count);
            foreach (var boardHoleInstance in boardDesignData.Holes)
            {
                var hole = new ExportedPCBBoardHole();

                hole.LocationX = boardHoleInstance.Location.X;
                hole.LocationY = boardHoleInstance.Location.Y;
                hole.Rotation = (float)boardHoleInstance.Rotation;
                hole.Diameter = boardHoleInstance.HoleDiameter;
                hole.SizeX = boardHoleInstance.Size.X;
                hole.SizeY = boardHoleInstance.Size.Y;
                hole.IsPlated = boardHoleInstance.IsPlated ? 1 : 0;
                hole.IsVia = boardHoleInstance.IsVia ? 1 : 0;
                // With unchecked, values outside the int range wrap instead of throwing, even in a
                // checked build; for example, an unsigned 4294967295 becomes -1.
                hole.StartLayerV7ID = unchecked((int)boardHoleInstance.StartLayerV7ID);
                hole.EndLayerV7ID = unchecked((int)boardHoleInstance.EndLayerV7ID);
                hole.RegionID = boardHoleInstance.RegionID;
                hole.InternalNetUID = boardHoleInstance.InternalNetID;
                hole.ViaType = unchecked((int)boardHoleInstance.ViaType);

                // Hole types map to 0 Circular, 1 Rectangular and 2 Slot; any other value keeps
                // the default 0.
                hole.HoleType = 0;
                switch (boardHoleInstance.HoleType)
                {
                    case HoleType.Circular:
                        hole.HoleType = 0;
                        break;
                    case HoleType.Rectangular:
                        hole.HoleType = 1;
                        break;
                    case HoleType.Slot:
                        hole.HoleType = 2;
                        break;
                }

                boardHoles.Add(hole);
            }

            exportedBoard.BoardHolesCount = boardHoles.Count;
            exportedBoard.BoardHoles = exportedAllocatedObjects.LockData(boardHoles);
        }

        private static void ApplyBoardRegions(PartDesignData boardDesignData,
                                             ref ExportedPCBBoard exportedBoard,
                                             ExportedAllocatedObjects exportedAllocatedObjects)
        {
            var regions = new List<ExportedPCBBoardRegion>();
            foreach (var boardRegion in boardDesignData.BoardRegions)
            {
                var region = new ExportedPCBBoardRegion();

                //
                //Contours
                //
                var exportedContours = new List<ExportedPCBContour>();
                // A region with null Contours still gets a record, with ContoursCount 0 and a null
                // pointer.
                if (boardRegion.Contours != null)
                {
                    foreach (var contour in boardRegion.Contours)
                    {
                        // The points of each contour are pinned as their own array, and only the
                        // contour record holding that address and count goes into the contour
                        // list.
                        var exportedPoints = new List<ExportedPCBPoint2D>(contour.Points.Count);
                        foreach (var p in contour.Points)
                        {
                            // point is a struct assigned field by field, so both fields must be
                            // set before it is added.
                            ExportedPCBPoint2D point;
                            point.X = p.X;
                            point.Y = p.Y;
                            exportedPoints.Add(point);
                        }

                        ExportedPCBContour exportedContour;
                        exportedContour.PointsCount = exportedPoints.Count;
                        exportedContour.Points = exportedAllocatedObjects.LockData(exportedPoints);

                        exportedContours.Add(exportedContour);
                    }
                }

                region.InternalUID = boardRegion.InternalUID;
                region.TopZ = boardRegion.TopZ;
                region.BottomZ = boardRegion.BottomZ;
                region.LockedIn3D = boardRegion.LockedIn3D ? 1 : 0;
                region.IsFlex = boardRegion.IsFlex ? 1 : 0;

                region.ContoursCount = exportedContours.Count;
                // The contour records are pinned after their point arrays, so the copied records
                // already carry valid point addresses.
                region.Contours = exportedAllocatedObjects.LockData(exportedContours);

                //
                //Layers UIDs
                //
                var layersUIDS = boardRegion.GetTV7LayersList();
                // GetTV7LayersList supplies the layer UIDs, which are pinned as a copied array of
                // the same length.
                region.LayersCount = layersUIDS.Count;
                region.LayerUIDs = exportedAllocatedObjects.LockData(layersUIDS);

                //
                //Bending Lines
                //
                var exportedBendingLines = new List<ExportedPCBBoardBendingLine>();
                if (boardRegion.BendingLines != null)
                {
                    foreach (var bendingLine in boardRegion.BendingLines)
                    {
                        // default(...) zeroes the record so its nested From and To points can be
                        // assigned member by member.
                        ExportedPCBBoardBendingLine exportedboardBendingLine = default(ExportedPCBBoardBendingLine);
                        exportedboardBendingLine.Radius = bendingLine.Radius;
                        exportedboardBendingLine.Angle = bendingLine.Angle;
                        exportedboardBendingLine.From.X = bendingLine.From.X;
                        exportedboardBendingLine.From.Y = bendingLine.From.Y;
                        exportedboardBendingLine.To.X = bendingLine.To.X;
                        exportedboardBendingLine.To.Y = bendingLine.To.Y;
                        exportedBendingLines.Add(exportedboardBendingLine);
                    }
                }
                region.BendingLinesCount = exportedBendingLines.Count;
                // A region without bending lines gets count 0 and IntPtr.Zero in BendlingLines.
                region.BendlingLines = exportedAllocatedObjects.LockData(exportedBendingLines);

                regions.Add(region);
            }
            exportedBoard.RegionsCount = regions.Count;
            // Regions are pinned last, after the contour, layer and bending-line buffers of every
            // region already have their addresses.
            exportedBoard.Regions = exportedAllocatedObjects.LockData(regions);
        }

        private static void ApplyComponents(PartDesignData boardDesignData, ref ExportedPCBBoard exportedBoard, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // A null Components list exports as count 0 with a null pointer.
            if (boardDesignData.Components == null)
            {
                exportedBoard.BoardComponentsCount = 0;
                exportedBoard.BoardComponents = IntPtr.Zero;
                return;
            }

            var exportedComponents = new List<ExportedPCBBoardComponent>(boardDesignData.Components.Count);
            foreach (var boardComponentFirstApproach in boardDesignData.Components)
            {
                var exportedComponent = new ExportedPCBBoardComponent();

                // Common
                exportedComponent.InternalUID = boardComponentFirstApproach.InternalUID;
                exportedComponent.RegionID = boardComponentFirstApproach.InternalRegionUID;
                // The four identifier strings are pinned as zero-terminated ASCII byte arrays;
                // null or whitespace-only strings become a single 0 byte, an empty C string.
                exportedComponent.DesignatorStr = exportedAllocatedObjects.LockString(boardComponentFirstApproach.Designator);
                exportedComponent.SourceDesignatorStr = exportedAllocatedObjects.LockString(boardComponentFirstApproach.SourceDesignator);
                exportedComponent.SourceUniqueIdStr = exportedAllocatedObjects.LockString(boardComponentFirstApproach.SourceUniqueId);
                exportedComponent.UniqueIdHandleStr = exportedAllocatedObjects.LockString(boardComponentFirstApproach.UniqueIdHandle);

                exportedComponent.IsLocked = boardComponentFirstApproach.IsLocked ? (byte)1 : (byte)0;
                exportedComponent.IsVisible = boardComponentFirstApproach.IsVisible ? (byte)1 : (byte)0;
                exportedComponent.IsSelected = boardComponentFirstApproach.IsSelected ? (byte)1 : (byte)0;
                exportedComponent.IsTransparent = boardComponentFirstApproach.IsTransparent ? (byte)1 : (byte)0;
                // The component's transform and its original position are each pinned separately,
                // as the board's own are.
                exportedComponent.Transform = exportedAllocatedObjects.LockTransform(boardComponentFirstApproach.Transform);
                var exportedPoint = new ExportedPCBPoint2D
                {
                    X = boardComponentFirstApproach.OriginalPosition.X,
                    Y = boardComponentFirstApproach.OriginalPosition.Y
                };
                exportedComponent.Origin = exportedAllocatedObjects.LockPoint(exportedPoint);

                // Cylinders
                var cylinders = new List<ExportedPCBBoardComponentBodyCylinder>(boardComponentFirstApproach.Cylinders.Count);
                // The Cylinders list must be non-null because its Count is read directly; the
                // transform of each cylinder is pinned on its own, and only the address goes into
                // the record.
                foreach (var cylinder in boardComponentFirstApproach.Cylinders)
                {
                    var exportedBodyCylinder = new ExportedPCBBoardComponentBodyCylinder();
                    exportedBodyCylinder.Radius = cylinder.Radius;
                    exportedBodyCylinder.Height = cylinder.Height;
                    exportedBodyCylinder.Color = cylinder.Color;
                    exportedBodyCylinder.Opacity = cylinder.Opacity;
                    exportedBodyCylinder.Transform = exportedAllocatedObjects.LockTransform(cylinder.Transform);
                    cylinders.Add(exportedBodyCylinder);
                }
                exportedComponent.CylindersCount = cylinders.Count;
                exportedComponent.Cylinders = exportedAllocatedObjects.LockData(cylinders);

                // Spheres
                var spheres = new List<ExportedPCBBoardComponentBodySphere>(boardComponentFirstApproach.Spheres.Count);
                foreach (var sphere in boardComponentFirstApproach.Spheres)
                {
                    var exportedBodySphere = new ExportedPCBBoardComponentBodySphere();
                    exportedBodySphere.Radius = sphere.Radius;
                    exportedBodySphere.Color = sphere.Color;
                    exportedBodySphere.Opacity = sphere.Opacity;
                    exportedBodySphere.Transform = exportedAllocatedObjects.LockTransform(sphere.Transform);
                    spheres.Add(exportedBodySphere);
                }
                exportedComponent.SpheresCount = spheres.Count;
                exportedComponent.Spheres = exportedAllocatedObjects.LockData(spheres);

                // Extruded
                var extrudes = new List<ExportedPCBBoardComponentBodyExtruded>(boardComponentFirstApproach.Extrudes.Count);
                foreach (var extrude in boardComponentFirstApproach.Extrudes)
                {
                    // Each extruded body gets its own pinned segment array, built before the body
                    // record that points to it.
                    var exportedSegments = new List<ExportedPCBBoardComponentBodyExtrudedShapeSegment>(extrude.Segments.Count);
                    foreach (var segment in extrude.Segments)
                    {
                        ExportedPCBBoardComponentBodyExtrudedShapeSegment exportedSegment;
                        // Kind is 0 for a line segment and 1 for any other segment type; the
                        // centre, radius and angle fields are copied for both kinds.
                        exportedSegment.Kind = segment.Kind == TPolySegmentType.ePolySegmentLine ? 0 : 1;
                        exportedSegment.Vx = segment.Vx;
                        exportedSegment.Vy = segment.Vy;
                        exportedSegment.Cx = segment.Cx;
                        exportedSegment.Cy = segment.Cy;
                        exportedSegment.Radius = segment.Radius;
                        exportedSegment.Angle1 = segment.Angle1;
                        exportedSegment.Angle2 = segment.Angle2;
                        exportedSegments.Add(exportedSegment);
                    }

                    var exportedBodyExtruded = new ExportedPCBBoardComponentBodyExtruded();
                    exportedBodyExtruded.MinZ = extrude.MinZ;
                    exportedBodyExtruded.MaxZ = extrude.MaxZ;
                    exportedBodyExtruded.Color = extrude.Color;
                    exportedBodyExtruded.Opacity = extrude.Opacity;
                    exportedBodyExtruded.Transform = exportedAllocatedObjects.LockTransform(extrude.Transform);

                    exportedBodyExtruded.SegmentsCount = exportedSegments.Count;
                    exportedBodyExtruded.Segments = exportedAllocatedObjects.LockData(exportedSegments);
                    extrudes.Add(exportedBodyExtruded);
                }
                exportedComponent.ExtrudesCount = extrudes.Count;
                exportedComponent.Extrudes = exportedAllocatedObjects.LockData(extrudes);

                // Generics objects
                var generics = new List<ExportedPCBBoardComponentBodyGeneric>(boardComponentFirstApproach.Generics.Count);
                foreach (var generic in boardComponentFirstApproach.Generics)
                {
                    var exportedBodyGeneric = new ExportedPCBBoardComponentBodyGeneric();
                    exportedBodyGeneric.ModelID = generic.ModelID;
                    exportedBodyGeneric.Transform = exportedAllocatedObjects.LockTransform(generic.Transform);
                    generics.Add(exportedBodyGeneric);
                }
                exportedComponent.GenericsCount = generics.Count;
                exportedComponent.Generics = exportedAllocatedObjects.LockData(generics);

                exportedComponents.Add(exportedComponent);
            }
            exportedBoard.BoardComponentsCount = exportedComponents.Count;
            // The component array is pinned after all of its per-component buffers, so each copied
            // record keeps valid nested addresses.
            exportedBoard.BoardComponents = exportedAllocatedObjects.LockData(exportedComponents);
        }

        private static void ApplyC3DGenerics(PartDesignData boardDesignData,
                                            ref ExportedPCBBoard exportedBoard,
                                            ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // The C3D blobs go through the same helper as the STEP blobs below; only the source
            // dictionary and the target fields differ.
            var generics = GetExportedGenerics(boardDesignData.C3DData, exportedAllocatedObjects);

            exportedBoard.C3DGenericsCount = generics.Count;
            exportedBoard.C3DGenerics = exportedAllocatedObjects.LockData(generics);
        }

        private static void ApplySTEPGenerics(PartDesignData boardDesignData,
                                              ref ExportedPCBBoard exportedBoard,
                                              ExportedAllocatedObjects exportedAllocatedObjects)
        {
            var generics = GetExportedGenerics(boardDesignData.STEPData, exportedAllocatedObjects);

            exportedBoard.STEPGenericsCount = generics.Count;
            exportedBoard.STEPGenerics = exportedAllocatedObjects.LockData(generics);
        }

        private static List<ExportedGenericData> GetExportedGenerics(Dictionary<uint, byte[]> generics, ExportedAllocatedObjects exportedAllocatedObjects)
        {
            // Each dictionary entry becomes one record holding its key as ModelID, the byte length
            // and a pointer, in the dictionary's enumeration order; the dictionary must not be
            // null.
            var exportedGenerics = new List<ExportedGenericData>(generics.Count);
            foreach (var item in generics)
            {
                var key = item.Key;
                var data = item.Value;
                var generic = new ExportedGenericData();
                generic.ModelID = key;
                // The array overload pins the stored byte array itself, not a copy, so the native
                // side reads the dictionary's own bytes; an empty array gets IntPtr.Zero with
                // Length 0.
                generic.Data = exportedAllocatedObjects.LockData(data);
                generic.Length = data.Length;
                exportedGenerics.Add(generic);
            }
            return exportedGenerics;
        }

        /// <summary>
        /// Collects every GCHandle pinned during one export, so the managed arrays can't be moved
        /// or collected while native code reads them through raw addresses. One instance serves a
        /// whole GetExported call and is released once with FreeAllocatedObjects.
        /// </summary>
        public class ExportedAllocatedObjects
        {
            /// <summary>
            /// Holds the handles in the order they were pinned; it becomes null after
            /// FreeAllocatedObjects, and any Lock call after that throws NullReferenceException.
            /// </summary>
            private List<GCHandle> exportingAllocatedObjects;

            public ExportedAllocatedObjects()
            {
                exportingAllocatedObjects = new List<GCHandle>();
            }

            //
            //Pinned Data and store handle
            //
            public IntPtr LockData<T>(List<T> data)
            {
                // Empty lists are not pinned at all; IntPtr.Zero marks the absence, and callers
                // pair it with count 0.
                if (data.Count == 0)
                    return IntPtr.Zero;

                // ToArray copies the list, so the native side sees a snapshot that later edits to
                // the list don't reach; a pinned GCHandle accepts only blittable element types and
                // throws ArgumentException otherwise.
                var exportedHandle = GCHandle.Alloc(data.ToArray(), GCHandleType.Pinned);
                exportingAllocatedObjects.Add(exportedHandle);

                return exportedHandle.AddrOfPinnedObject();
            }
            //
            //Pinned Data and store handle
            //
            public IntPtr LockData<T>(T[] data)
            {
                // Unlike the list overload, the array is pinned in place without being copied.
                if (data.Length == 0)
                    return IntPtr.Zero;

                var exportedHandle = GCHandle.Alloc(data, GCHandleType.Pinned);
                exportingAllocatedObjects.Add(exportedHandle);

                return exportedHandle.AddrOfPinnedObject();
            }

            //
            //Pinned Transform
            //
            public IntPtr LockTransform(Matrix transform)
            {
                // Matrix.ToArray yields the matrix's 16 floats as a new array, so the pinned data
                // is a copy of the transform.
                var exportedHandle = GCHandle.Alloc(transform.ToArray(), GCHandleType.Pinned);
                exportingAllocatedObjects.Add(exportedHandle);

                return exportedHandle.AddrOfPinnedObject();
            }

            //
            //Pinned Point2D
            //
            public IntPtr LockPoint(ExportedPCBPoint2D point)
            {
                // Alloc takes an object, so the point is boxed, and the handle pins that boxed
                // copy.
                var exportedHandle = GCHandle.Alloc(point, GCHandleType.Pinned);
                exportingAllocatedObjects.Add(exportedHandle);

                return exportedHandle.AddrOfPinnedObject();
            }

            //
            //Pinned String as ASCII char array
            //
            public IntPtr LockString(string str)
            {
                List<byte> datas;
                // Null, empty and whitespace-only strings all export as an empty C string; other
                // text goes through ASCII encoding, which turns non-ASCII characters into '?'. For
                // example, "R1" becomes the bytes 82, 49, 0.
                if (string.IsNullOrWhiteSpace(str))
                {
                    datas = new List<byte>();
                }
                else
                {
                    datas = new List<byte>(System.Text.Encoding.ASCII.GetBytes(str));
                }
                //close because we are coding nullterminated strings for C\C++
                datas.Add(0);
                // datas always holds at least the terminator, so this call never hits the empty
                // case and always returns a real address.
                return LockData(datas.ToArray());
            }

            //
            //Unpinned all pinned Data
            //
            public void FreeAllocatedObjects()
            {
                // Free releases each pin so the garbage collector may move or collect the arrays;
                // every pointer handed to native code is invalid from this point.
                foreach (var handle in exportingAllocatedObjects)
                {
                    handle.Free();
                }
                exportingAllocatedObjects.Clear();
                // Setting the list to null leaves the instance unusable: a second call to this
                // method, or any Lock call afterwards, throws NullReferenceException.
                exportingAllocatedObjects = null;
            }
        }
    }
}
