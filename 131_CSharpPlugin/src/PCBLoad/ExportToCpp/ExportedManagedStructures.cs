/*
 * Declares the flat structures that carry a PCB board's data to native code: holes, bending lines,
 * region mates, nets, layers, regions, components with their bodies, embedded model files and 2D
 * geometry. Every struct uses sequential layout with Pack = 1, so fields sit back to back with no
 * padding, and the native side must declare the same field order and packing. Lists are passed
 * mostly as a count followed by a pointer. Flags are int or byte rather than bool, so their size
 * is fixed.
 */
using System.Runtime.InteropServices;
using Newtonsoft.Json;
using System.Drawing;
using System;
using System.IO.Compression;
using System.Windows.Media.Media3D;

using CSharpPlugin.PCBLoad.Board.Items;
using CSharpPlugin.PCBLoad.Legacy;

namespace CSharpPlugin.PCBLoad.ExportToCpp
{
    /// <summary>
    /// Fourteen 4-byte fields make a 56-byte record, so hole arrays step 56 bytes per element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardHole
    {
        public int LocationX;//координаты отверстия
        public int LocationY;//координаты отверстия
        public float Rotation;//поворот отверстия
        public int Diameter;
        public int SizeX;//размерность
        public int SizeY;//размерность
        public int HoleType;
        public int IsPlated;
        public int RegionID;
        public int InternalNetUID;

        public int IsVia; //Признак отверстия-перехода
        public int StartLayerV7ID; //<Слой начала перехода в 70-формате
        public int EndLayerV7ID; //<Слой окончания перехода в 70-формате
        public int ViaType; //<Тип перехода
    };
    /// <summary>
    /// With Pack = 1, Radius takes bytes 0 to 3, the double Angle sits unaligned at offset 4, and
    /// From and To follow at 12 and 20, for 28 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardBendingLine
    {
        public int Radius;
        public double Angle;
        public ExportedPCBPoint2D From;
        public ExportedPCBPoint2D To;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardRegionsMate
    {
        public int RegionAInternalUID;
        public int RegionBInternalUID;
        public int Point1X;
        public int Point1Y;
        public int Point2X;
        public int Point2Y;
    };
    /// <summary>
    /// Two ints and three flag bytes make 11 bytes, so consecutive nets in an array sit 11 bytes
    /// apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardNet
    {
        public int NetName;
        public int InternalBMBANetID;

        public byte IsVisible;
        public byte IsLocked;
        public byte IsSelected;
    };
    /// <summary>
    /// V6LayerID and Color are unsigned. Nine 4-byte fields plus three flag bytes make 39 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardLayer
    {
        public int LayerType;
        public int LayerPosition;
        public int InternalUID;
        public uint V6LayerID;
        public int Thickness;
        public int TopZ;
        public int BottomZ;
        public uint Color;
        public int InvertedGeometry;

        public byte IsVisible;
        public byte IsLocked;
        public byte IsSelected;
    };
    /// <summary>
    /// Each pointer here follows the count field directly before it. IsFlex and LockedIn3D are int
    /// flags, not bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardRegion
    {
        public int InternalUID;

        public int ContoursCount;
        public System.IntPtr Contours;

        public int TopZ;
        public int BottomZ;

        public int LockedIn3D;

        public int LayersCount;
        public System.IntPtr LayerUIDs;

        public int IsFlex;

        public int BendingLinesCount;
        public System.IntPtr BendlingLines;
    };
    /// <summary>
    /// Unlike the count-before-pointer pairs, Length comes after Data. Because IntPtr size follows
    /// the process, Length sits at offset 12 in a 64-bit process and at 8 in a 32-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedGenericData
    {
        public uint ModelID;//внутренний uid файла
        public System.IntPtr Data;//сам файл - массив байтов
        public int Length;//длина массива
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBContour
    {
        public int PointsCount;
        public System.IntPtr Points;
    };
    /// <summary>
    /// The four string fields are raw pointers rather than marshalled strings, so whoever fills the
    /// struct must place the text in memory and store its address. Transform and Origin are
    /// pointers too.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponent
    {
        public int InternalUID;

        public IntPtr DesignatorStr;
        public IntPtr SourceDesignatorStr;
        public IntPtr SourceUniqueIdStr;
        public IntPtr UniqueIdHandleStr;

        public IntPtr Transform;

        public int RegionID;
        public byte IsVisible;
        public byte IsLocked;
        public byte IsSelected;
        public byte IsTransparent;

        /// <summary>
        /// One count/pointer pair for each body kind: cylinders, spheres, extrudes and generic
        /// models.
        /// </summary>
        public int CylindersCount;
        public System.IntPtr Cylinders;
        public int SpheresCount;
        public System.IntPtr Spheres;
        public int ExtrudesCount;
        public System.IntPtr Extrudes;
         public int GenericsCount;
        public System.IntPtr Generics;

        public System.IntPtr Origin;

    };
    /// <summary>
    /// Color as uint and Opacity as float match the cylinder and sphere bodies, and each body
    /// carries its own Transform pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponentBodyExtruded
    {
        public int SegmentsCount;
        public System.IntPtr Segments;

        public int MinZ;
        public int MaxZ;

        public uint Color;
        public float Opacity;

        public System.IntPtr Transform;
    };
    /// <summary>
    /// Six ints and two floats make 32 bytes for each segment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponentBodyExtrudedShapeSegment
    {
        public int Kind;
        public int Vx;
        public int Vy;
        public int Cx;
        public int Cy;
        public int Radius;
        public float Angle1;
        public float Angle2;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponentBodyCylinder
    {
        public int Radius;
        public int Height;
        public uint Color;
        public float Opacity;
        public System.IntPtr Transform;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponentBodySphere
    {
        public int Radius;
        public uint Color;
        public float Opacity;
        public System.IntPtr Transform;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardComponentBodyGeneric
    {
        /// <summary>
        /// ModelID has the same uint type as ExportedGenericData.ModelID, the id carried with each
        /// embedded file.
        /// </summary>
        public uint ModelID;
        public System.IntPtr Transform;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryPointF
    {
        public float X;
        public float Y;
    };
    /// <summary>
    /// Indices and Vertices are separate count/pointer pairs, and IsCore and Outline are int flags.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryItemPartPoly
    {
        public int IndicesCount;
        public System.IntPtr Indices;
        public int VerticesCount;
        public System.IntPtr Vertices;

        public int IsCore;
        public int Outline;

        public int ArgLowZ;
        public int ArgHighZ;
    };
    /// <summary>
    /// Position, angles, radius and width are floats here, while the Z bounds stay ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryItemPartArc
    {
        public float ArgCenterX;
        public float ArgCenterY;
        public float ArgngleStart;
        public float ArgngleEnd;
        public float ArgRadius;
        public float ArgWidth;

        public int ArgLowZ;
        public int ArgHighZ;
    };
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryItemPartUni
    {
        public float ArgPosX;
        public float ArgPosY;
        public float ArgDirX;
        public float ArgDirY;
        public float ArgSizeX;
        public float ArgSizeY;
        public float ArgRadius;

        public int ArgLowZ;
        public int ArgHighZ;
    };
    /// <summary>
    /// Unlike the arc and uni parts, the endpoints and width are ints. The five fields make 20
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryItemPartTrack
    {
        public int PointFromX;
        public int PointFromY;
        public int PointToX;
        public int PointToY;
        public int Width;//ширина линии
    };
    /// <summary>
    /// Groups shapes under one net, layer and region id, with a count/pointer pair for each of the
    /// four part kinds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ExportedPCBBoardGeometryItem
    {
        public int InternalNetUID;
        public int InternalLayerID;
        public int RegionID;

        public int UnisCount;
        public System.IntPtr Unis;

        public int ArcsCount;
        public System.IntPtr Arcs;

        public int PolisCount;
        public System.IntPtr Polis;

        public int TracksCount;
        public System.IntPtr Tracks;
    };
}
