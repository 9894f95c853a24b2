using System;
using System.Collections.Generic;
using System.Linq;
using Basic;
using Newtonsoft.Json;
using ProtoBuf;
using RT_PCB;

namespace CSharpPlugin.PCBLoad.Board.Items
{
    /// <summary>
    /// A board point in PCB internal units (Z for heights, 0 in the plane).
    /// </summary>
    [ProtoContract]
    public class BoardPoint
    {
        [ProtoMember(1)]
        public int X { get; set; }

        [ProtoMember(2)]
        public int Y { get; set; }

        [ProtoMember(3)]
        public int Z { get; set; }

        public BoardPoint()
        {
        }

        public BoardPoint(int x, int y, int z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static BoardPoint GetCenter(BoardPoint from, BoardPoint to)
        {
            return new BoardPoint((int)(((long)from.X + to.X) / 2), (int)(((long)from.Y + to.Y) / 2), (int)(((long)from.Z + to.Z) / 2));
        }
    }

    /// <summary>
    /// One board region (rigid or flex) of the PCB: its outline contours (first the outer one, then
    /// cutouts), heights, layers and bend lines.
    /// </summary>
    public class BoardRegion
    {
        public class BoardRegionContour
        {
            public List<BoardPoint> Points { get; set; } = new List<BoardPoint>();
        }

        public int InternalUID { get; set; }
        public List<BoardRegionContour> Contours { get; set; } = new List<BoardRegionContour>();
        public int TopZ { get; set; }
        public int BottomZ { get; set; }
        public int ComponentsTopZ { get; set; }
        public int ComponentsBottomZ { get; set; }
        public bool LockedIn3D { get; set; }
        public bool IsFlex { get; set; }
        public HashSet<int> TV7LayerIDsInRegionStack { get; set; } = new HashSet<int>();
        public List<BoardBendingLine> BendingLines { get; set; } = new List<BoardBendingLine>();

        [JsonIgnore]
        public IPCB_Region PCBRegion { get; set; }

        public List<int> GetTV7LayersList()
        {
            return TV7LayerIDsInRegionStack.ToList();
        }
    }

    public class BoardHole
    {
        public BoardPoint Location { get; set; }
        public double Rotation { get; set; }
        public int HoleDiameter { get; set; }
        public int CopperDiameter { get; set; }
        public BoardPoint Size { get; set; }
        public HoleType HoleType { get; set; }
        public bool IsPlated { get; set; }
        public int InternalNetID { get; set; }
        public int RegionID { get; set; }
        public bool IsVia { get; set; }
        public bool IsTentingTop { get; set; }
        public bool IsTentingBottom { get; set; }
        public uint StartLayerV7ID { get; set; }
        public uint EndLayerV7ID { get; set; }
        public TDrillLayerPairType ViaType { get; set; }
    }

    public class BoardLayer
    {
        public string Name { get; set; }
        public int InternalUID { get; set; }
        public uint V6LayerID { get; set; }
        public TV7_Layer TV7Layer { get; set; }
        public int TopZ { get; set; }
        public int BottomZ { get; set; }
        public int Thickness { get; set; }
        public BoardLayerPosition LayerPosition { get; set; }
        public BoardLayerType LayerType { get; set; }
        public LayerGroup LayerGroup { get; set; }
        public TComponentPlacementType ComponentPlacementType { get; set; }
        public bool InvertedGeometry { get; set; }
        public uint Color { get; set; }
        public bool IsVisible { get; set; }
        public bool IsLocked { get; set; }
        public bool IsSelected { get; set; }
        public int LayerStackIndex { get; set; }

        [JsonIgnore]
        public IPCB_LayerObject LayerObject { get; set; }

        /// <summary>Dielectric layers make up the board body, so they cannot be hidden.</summary>
        public bool CanBeHide()
        {
            return LayerType != BoardLayerType.Dielectric;
        }

        public static string LayerGroupToString(LayerGroup group)
        {
            switch (group)
            {
                case LayerGroup.CopperLayers: return "Copper Layers";
                case LayerGroup.DielectricLayers: return "Dielectric Layers";
                case LayerGroup.SilkScreenLayers: return "Silkscreen Layers";
                case LayerGroup.SolderMaskLayers: return "Solder Mask Layers";
                case LayerGroup.PasteLayers: return "Paste Layers";
                default: return "Other Layers";
            }
        }
    }
}
