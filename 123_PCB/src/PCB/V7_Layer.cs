/*
 * Represents one PCB layer and converts it to and from the older layer enums TV6_Layer,
 * TLayerPartition and TLayerConstant. Static factories build single layers (signal, mid, internal
 * plane, mechanical, dielectric, coverlay outline) and family layers that stand for a whole group.
 * Predicates classify an instance either by comparing its ID with a freshly built factory result
 * or by testing the base-class Flags, Family and Species values. LayerPartition and Number reduce
 * a layer to a kind and an index, and ToString, ToInt24 and SafeV6Layer build on that pair.
 * StringToLayer and CreateFromInt24 reverse the mapping, and the save methods wrap the 24-bit form
 * with a marker bit.
 */
using System;
using Basic;
using RT_PCB;

namespace PCB
{

    /// <summary>
    /// Holds one layer value in the base-class fields (ID, Data, Flags, Family, Genus, Species,
    /// Ord) and adds factories, conversions and predicates on top of them. Each static factory
    /// returns a new instance. Most IsX predicates build the matching factory result on every call
    /// and compare only ID, so two layers with the same ID count as the same layer whatever their
    /// other fields hold.
    /// </summary>
    public class V7_Layer : PCB.V7_LayerBase
    {

        /// <summary>
        /// Leaves every field at the base defaults. The factories below start from here and set
        /// fields in object initializers, and CreateFromInt24 returns such an instance for unknown
        /// groups.
        /// </summary>
        public V7_Layer()
        {
        }

        /// <summary>
        /// Wraps an existing TV7_Layer value through the base constructor with no checks. V7ToV6
        /// uses this to read the ID of a raw value.
        /// </summary>
        public V7_Layer(Basic.TV7_Layer val) : base(val)
        {
        }

        /// <summary>
        /// Converts a TV6_Layer value. Numbered kinds (top, mid, bottom, internal planes,
        /// mechanical) copy Data from the indexed factories, so they match what SignalLayer,
        /// MidLayer, InternalPlaneLayer and MechanicalLayer produce for the same index. All other
        /// kinds store the enum value itself as ID.
        /// </summary>
        public V7_Layer(RT_PCB.TV6_Layer argLayer)
        {
            switch (argLayer)
            {
                case RT_PCB.TV6_Layer.eNoLayer:
                    // The enum value is written as ID directly. NoLayer, IsNoLayer and
                    // LayerPartition all test for this same raw value.
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer;
                    return;
                case RT_PCB.TV6_Layer.eTopLayer:
                    // Top is signal layer 1. Copying Data rather than ID takes over every field
                    // the factory set.
                    Data = PCB.V7_Layer.SignalLayer(1UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer1:
                    // Mid layer n is signal layer n + 1. MidLayer(1) calls SignalLayer(2), which
                    // lands on eMidLayer1 + 0.
                    Data = PCB.V7_Layer.MidLayer(1UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer2:
                    Data = PCB.V7_Layer.MidLayer(2UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer3:
                    Data = PCB.V7_Layer.MidLayer(3UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer4:
                    Data = PCB.V7_Layer.MidLayer(4UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer5:
                    Data = PCB.V7_Layer.MidLayer(5UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer6:
                    Data = PCB.V7_Layer.MidLayer(6UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer7:
                    Data = PCB.V7_Layer.MidLayer(7UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer8:
                    Data = PCB.V7_Layer.MidLayer(8UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer9:
                    Data = PCB.V7_Layer.MidLayer(9UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer10:
                    Data = PCB.V7_Layer.MidLayer(10UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer11:
                    Data = PCB.V7_Layer.MidLayer(11UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer12:
                    Data = PCB.V7_Layer.MidLayer(12UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer13:
                    Data = PCB.V7_Layer.MidLayer(13UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer14:
                    Data = PCB.V7_Layer.MidLayer(14UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer15:
                    Data = PCB.V7_Layer.MidLayer(15UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer16:
                    Data = PCB.V7_Layer.MidLayer(16UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer17:
                    Data = PCB.V7_Layer.MidLayer(17UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer18:
                    Data = PCB.V7_Layer.MidLayer(18UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer19:
                    Data = PCB.V7_Layer.MidLayer(19UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer20:
                    Data = PCB.V7_Layer.MidLayer(20UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer21:
                    Data = PCB.V7_Layer.MidLayer(21UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer22:
                    Data = PCB.V7_Layer.MidLayer(22UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer23:
                    Data = PCB.V7_Layer.MidLayer(23UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer24:
                    Data = PCB.V7_Layer.MidLayer(24UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer25:
                    Data = PCB.V7_Layer.MidLayer(25UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer26:
                    Data = PCB.V7_Layer.MidLayer(26UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer27:
                    Data = PCB.V7_Layer.MidLayer(27UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer28:
                    Data = PCB.V7_Layer.MidLayer(28UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer29:
                    Data = PCB.V7_Layer.MidLayer(29UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMidLayer30:
                    // MidLayer(30) calls SignalLayer(31), the last index that SignalLayer maps
                    // back onto the V6 mid enum (eMidLayer1 + 29).
                    Data = PCB.V7_Layer.MidLayer(30UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eBottomLayer:
                    // Bottom goes through BottomLayer, that is SignalLayer(65535), so Number later
                    // reports 65535 for it.
                    Data = PCB.V7_Layer.BottomLayer().Data;
                    return;
                case RT_PCB.TV6_Layer.eTopOverlay:
                    // Overlay, paste, solder and the other unnumbered kinds keep their V6 value as
                    // ID. The matching factories (TopOverlay and so on) set the same ID, so
                    // IsTopOverlay and the similar predicates hold for these results.
                    ID = (uint)RT_PCB.TV6_Layer.eTopOverlay;
                    return;
                case RT_PCB.TV6_Layer.eBottomOverlay:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomOverlay;
                    return;
                case RT_PCB.TV6_Layer.eTopPaste:
                    ID = (uint)RT_PCB.TV6_Layer.eTopPaste;
                    return;
                case RT_PCB.TV6_Layer.eBottomPaste:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomPaste;
                    return;
                case RT_PCB.TV6_Layer.eTopSolder:
                    ID = (uint)RT_PCB.TV6_Layer.eTopSolder;
                    return;
                case RT_PCB.TV6_Layer.eBottomSolder:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomSolder;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane1:
                    // Planes 1 to 16 fall in InternalPlaneLayer's V6 range, so the result is
                    // eInternalPlane1 + (n - 1).
                    Data = PCB.V7_Layer.InternalPlaneLayer(1UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane2:
                    Data = PCB.V7_Layer.InternalPlaneLayer(2UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane3:
                    Data = PCB.V7_Layer.InternalPlaneLayer(3UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane4:
                    Data = PCB.V7_Layer.InternalPlaneLayer(4UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane5:
                    Data = PCB.V7_Layer.InternalPlaneLayer(5UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane6:
                    Data = PCB.V7_Layer.InternalPlaneLayer(6UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane7:
                    Data = PCB.V7_Layer.InternalPlaneLayer(7UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane8:
                    Data = PCB.V7_Layer.InternalPlaneLayer(8UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane9:
                    Data = PCB.V7_Layer.InternalPlaneLayer(9UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane10:
                    Data = PCB.V7_Layer.InternalPlaneLayer(10UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane11:
                    Data = PCB.V7_Layer.InternalPlaneLayer(11UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane12:
                    Data = PCB.V7_Layer.InternalPlaneLayer(12UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane13:
                    Data = PCB.V7_Layer.InternalPlaneLayer(13UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane14:
                    Data = PCB.V7_Layer.InternalPlaneLayer(14UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane15:
                    Data = PCB.V7_Layer.InternalPlaneLayer(15UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eInternalPlane16:
                    Data = PCB.V7_Layer.InternalPlaneLayer(16UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eDrillGuide:
                    ID = (uint)RT_PCB.TV6_Layer.eDrillGuide;
                    return;
                case RT_PCB.TV6_Layer.eKeepOutLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eKeepOutLayer;
                    return;
                case RT_PCB.TV6_Layer.eMechanical1:
                    // Mechanical layers 1 to 16 fall in MechanicalLayer's V6 range. The resulting
                    // ID equals what Mechanical1 through Mechanical16 set directly.
                    Data = PCB.V7_Layer.MechanicalLayer(1UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical2:
                    Data = PCB.V7_Layer.MechanicalLayer(2UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical3:
                    Data = PCB.V7_Layer.MechanicalLayer(3UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical4:
                    Data = PCB.V7_Layer.MechanicalLayer(4UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical5:
                    Data = PCB.V7_Layer.MechanicalLayer(5UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical6:
                    Data = PCB.V7_Layer.MechanicalLayer(6UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical7:
                    Data = PCB.V7_Layer.MechanicalLayer(7UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical8:
                    Data = PCB.V7_Layer.MechanicalLayer(8UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical9:
                    Data = PCB.V7_Layer.MechanicalLayer(9UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical10:
                    Data = PCB.V7_Layer.MechanicalLayer(10UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical11:
                    Data = PCB.V7_Layer.MechanicalLayer(11UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical12:
                    Data = PCB.V7_Layer.MechanicalLayer(12UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical13:
                    Data = PCB.V7_Layer.MechanicalLayer(13UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical14:
                    Data = PCB.V7_Layer.MechanicalLayer(14UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical15:
                    Data = PCB.V7_Layer.MechanicalLayer(15UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eMechanical16:
                    Data = PCB.V7_Layer.MechanicalLayer(16UL).Data;
                    return;
                case RT_PCB.TV6_Layer.eDrillDrawing:
                    ID = (uint)RT_PCB.TV6_Layer.eDrillDrawing;
                    return;
                case RT_PCB.TV6_Layer.eMultiLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eMultiLayer;
                    return;
                case RT_PCB.TV6_Layer.eConnectLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eConnectLayer;
                    return;
                case RT_PCB.TV6_Layer.eBackground:
                    ID = (uint)RT_PCB.TV6_Layer.eBackground;
                    return;
                case RT_PCB.TV6_Layer.eDRCErrorMarkers:
                    ID = (uint)RT_PCB.TV6_Layer.eDRCErrorMarkers;
                    return;
                case RT_PCB.TV6_Layer.eSelectLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eSelectLayer;
                    return;
                case RT_PCB.TV6_Layer.eVisibleGridOne:
                    ID = (uint)RT_PCB.TV6_Layer.eVisibleGridOne;
                    return;
                case RT_PCB.TV6_Layer.eVisibleGridTwo:
                    ID = (uint)RT_PCB.TV6_Layer.eVisibleGridTwo;
                    return;
                case RT_PCB.TV6_Layer.ePadHoleLayer:
                    ID = (uint)RT_PCB.TV6_Layer.ePadHoleLayer;
                    return;
                case RT_PCB.TV6_Layer.eViaHoleLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eViaHoleLayer;
                    return;
                default:
                    // Unlisted values set ID to 0 instead of throwing, unlike the TLayerPartition
                    // and TLayerConstant constructors. V6ToV7 therefore returns that layer's Data
                    // for such input.
                    ID = 0;
                    return;
            }
        }

        /// <summary>
        /// Converts a TLayerPartition. A partition names a kind, not a numbered layer. So ePartMid,
        /// ePartPlaneFamily and ePartMechanicalFamily produce family layers, while ePartTop and
        /// ePartBottom produce the single top and bottom layers. StringToLayer and CreateFromInt24
        /// both build layers through this constructor.
        /// </summary>
        public V7_Layer(RT_PCB.TLayerPartition argVal)
        {
            switch (argVal)
            {
                case RT_PCB.TLayerPartition.ePartNone:
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartTop:
                    // ePartTop maps to signal layer 1, the same layer TopLayer returns.
                    Data = PCB.V7_Layer.SignalLayer(1UL).Data;
                    return;
                case RT_PCB.TLayerPartition.ePartMid:
                    // ePartMid becomes the whole mid-layer family. A single mid layer taken
                    // through LayerPartition and back through here therefore loses its index.
                    Data = PCB.V7_Layer.MidLayerFamily().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartBottom:
                    Data = PCB.V7_Layer.BottomLayer().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartTopOverlay:
                    ID = (uint)RT_PCB.TV6_Layer.eTopOverlay;
                    return;
                case RT_PCB.TLayerPartition.ePartBottomOverlay:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomOverlay;
                    return;
                case RT_PCB.TLayerPartition.ePartTopPaste:
                    ID = (uint)RT_PCB.TV6_Layer.eTopPaste;
                    return;
                case RT_PCB.TLayerPartition.ePartBottomPaste:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomPaste;
                    return;
                case RT_PCB.TLayerPartition.ePartTopSolder:
                    ID = (uint)RT_PCB.TV6_Layer.eTopSolder;
                    return;
                case RT_PCB.TLayerPartition.ePartBottomSolder:
                    ID = (uint)RT_PCB.TV6_Layer.eBottomSolder;
                    return;
                case RT_PCB.TLayerPartition.ePartPlaneFamily:
                    Data = PCB.V7_Layer.InternalPlaneLayerFamily().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartDrillGuide:
                    ID = (uint)RT_PCB.TV6_Layer.eDrillGuide;
                    return;
                case RT_PCB.TLayerPartition.ePartKeepOut:
                    ID = (uint)RT_PCB.TV6_Layer.eKeepOutLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartMechanicalFamily:
                    Data = PCB.V7_Layer.MechanicalLayerFamily().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartDrillDrawing:
                    ID = (uint)RT_PCB.TV6_Layer.eDrillDrawing;
                    return;
                case RT_PCB.TLayerPartition.ePartMultilayer:
                    ID = (uint)RT_PCB.TV6_Layer.eMultiLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartConnectLayer:
                    ID = (uint)RT_PCB.TV6_Layer.eConnectLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartBackground:
                    ID = (uint)RT_PCB.TV6_Layer.eBackground;
                    return;
                case RT_PCB.TLayerPartition.ePartDRCError:
                    ID = (uint)RT_PCB.TV6_Layer.eDRCErrorMarkers;
                    return;
                case RT_PCB.TLayerPartition.ePartDRCDetail:
                    // DRC detail has no TV6_Layer case in this switch. It is built from
                    // DRCDetailLayer's Flags and Species instead of from a raw ID.
                    Data = PCB.V7_Layer.DRCDetailLayer().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartHighlight:
                    ID = (uint)RT_PCB.TV6_Layer.eSelectLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartGridColor1:
                    ID = (uint)RT_PCB.TV6_Layer.eVisibleGridOne;
                    return;
                case RT_PCB.TLayerPartition.ePartGridColor10:
                    ID = (uint)RT_PCB.TV6_Layer.eVisibleGridTwo;
                    return;
                case RT_PCB.TLayerPartition.ePartPadHole:
                    ID = (uint)RT_PCB.TV6_Layer.ePadHoleLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartViaHole:
                    ID = (uint)RT_PCB.TV6_Layer.eViaHoleLayer;
                    return;
                case RT_PCB.TLayerPartition.ePartTopPad:
                    // The pad master partitions also come from factories that set only Flags and
                    // Species.
                    Data = PCB.V7_Layer.TopPadMasterPlot().Data;
                    return;
                case RT_PCB.TLayerPartition.ePartBottomPad:
                    Data = PCB.V7_Layer.BottomPadMasterPlot().Data;
                    return;
                default:
                    // Any partition without a case throws here, including ePartUnknown and the two
                    // coverlay-outline partitions. Coverlay outlines come from
                    // CoverlayOutlineLayer instead.
                    throw new Exception("Assertion");
            }
        }

        /// <summary>
        /// Converts a TLayerConstant by calling the named factory for each constant. Single-layer
        /// constants map to one layer each, and the six family constants map to family layers.
        /// eNoLayer and eIgnoreLayer both resolve to the same NoLayer value.
        /// </summary>
        public V7_Layer(RT_PCB.TLayerConstant argVal)
        {
            switch (argVal)
            {
                case RT_PCB.TLayerConstant.eNoLayer:
                    Data = PCB.V7_Layer.NoLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eIgnoreLayer:
                    // IgnoreLayer returns NoLayer, so after this constructor an ignore layer
                    // cannot be told apart from no layer.
                    Data = PCB.V7_Layer.IgnoreLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eTopLayer:
                    Data = PCB.V7_Layer.TopLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer1:
                    // MidLayer1 through MidLayer30 wrap MidLayer(n). They give the same IDs the
                    // TV6_Layer constructor produces for eMidLayer1 through eMidLayer30.
                    Data = PCB.V7_Layer.MidLayer1().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer2:
                    Data = PCB.V7_Layer.MidLayer2().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer3:
                    Data = PCB.V7_Layer.MidLayer3().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer4:
                    Data = PCB.V7_Layer.MidLayer4().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer5:
                    Data = PCB.V7_Layer.MidLayer5().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer6:
                    Data = PCB.V7_Layer.MidLayer6().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer7:
                    Data = PCB.V7_Layer.MidLayer7().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer8:
                    Data = PCB.V7_Layer.MidLayer8().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer9:
                    Data = PCB.V7_Layer.MidLayer9().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer10:
                    Data = PCB.V7_Layer.MidLayer10().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer11:
                    Data = PCB.V7_Layer.MidLayer11().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer12:
                    Data = PCB.V7_Layer.MidLayer12().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer13:
                    Data = PCB.V7_Layer.MidLayer13().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer14:
                    Data = PCB.V7_Layer.MidLayer14().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer15:
                    Data = PCB.V7_Layer.MidLayer15().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer16:
                    Data = PCB.V7_Layer.MidLayer16().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer17:
                    Data = PCB.V7_Layer.MidLayer17().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer18:
                    Data = PCB.V7_Layer.MidLayer18().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer19:
                    Data = PCB.V7_Layer.MidLayer19().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer20:
                    Data = PCB.V7_Layer.MidLayer20().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer21:
                    Data = PCB.V7_Layer.MidLayer21().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer22:
                    Data = PCB.V7_Layer.MidLayer22().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer23:
                    Data = PCB.V7_Layer.MidLayer23().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer24:
                    Data = PCB.V7_Layer.MidLayer24().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer25:
                    Data = PCB.V7_Layer.MidLayer25().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer26:
                    Data = PCB.V7_Layer.MidLayer26().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer27:
                    Data = PCB.V7_Layer.MidLayer27().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer28:
                    Data = PCB.V7_Layer.MidLayer28().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer29:
                    Data = PCB.V7_Layer.MidLayer29().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayer30:
                    Data = PCB.V7_Layer.MidLayer30().Data;
                    return;
                case RT_PCB.TLayerConstant.eBottomLayer:
                    Data = PCB.V7_Layer.BottomLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eTopOverlay:
                    Data = PCB.V7_Layer.TopOverlay().Data;
                    return;
                case RT_PCB.TLayerConstant.eBottomOverlay:
                    Data = PCB.V7_Layer.BottomOverlay().Data;
                    return;
                case RT_PCB.TLayerConstant.eTopPaste:
                    Data = PCB.V7_Layer.TopPaste().Data;
                    return;
                case RT_PCB.TLayerConstant.eBottomPaste:
                    Data = PCB.V7_Layer.BottomPaste().Data;
                    return;
                case RT_PCB.TLayerConstant.eTopSolder:
                    Data = PCB.V7_Layer.TopSolder().Data;
                    return;
                case RT_PCB.TLayerConstant.eBottomSolder:
                    Data = PCB.V7_Layer.BottomSolder().Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane1:
                    // The int literal widens to ulong for InternalPlaneLayer. The result matches
                    // the TV6_Layer constructor's eInternalPlane cases.
                    Data = PCB.V7_Layer.InternalPlaneLayer(1).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane2:
                    Data = PCB.V7_Layer.InternalPlaneLayer(2).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane3:
                    Data = PCB.V7_Layer.InternalPlaneLayer(3).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane4:
                    Data = PCB.V7_Layer.InternalPlaneLayer(4).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane5:
                    Data = PCB.V7_Layer.InternalPlaneLayer(5).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane6:
                    Data = PCB.V7_Layer.InternalPlaneLayer(6).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane7:
                    Data = PCB.V7_Layer.InternalPlaneLayer(7).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane8:
                    Data = PCB.V7_Layer.InternalPlaneLayer(8).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane9:
                    Data = PCB.V7_Layer.InternalPlaneLayer(9).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane10:
                    Data = PCB.V7_Layer.InternalPlaneLayer(10).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane11:
                    Data = PCB.V7_Layer.InternalPlaneLayer(11).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane12:
                    Data = PCB.V7_Layer.InternalPlaneLayer(12).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane13:
                    Data = PCB.V7_Layer.InternalPlaneLayer(13).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane14:
                    Data = PCB.V7_Layer.InternalPlaneLayer(14).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane15:
                    Data = PCB.V7_Layer.InternalPlaneLayer(15).Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlane16:
                    Data = PCB.V7_Layer.InternalPlaneLayer(16).Data;
                    return;
                case RT_PCB.TLayerConstant.eDrillGuide:
                    Data = PCB.V7_Layer.DrillGuide().Data;
                    return;
                case RT_PCB.TLayerConstant.eKeepOutLayer:
                    Data = PCB.V7_Layer.KeepOutLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical1:
                    Data = PCB.V7_Layer.MechanicalLayer(1).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical2:
                    Data = PCB.V7_Layer.MechanicalLayer(2).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical3:
                    Data = PCB.V7_Layer.MechanicalLayer(3).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical4:
                    Data = PCB.V7_Layer.MechanicalLayer(4).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical5:
                    Data = PCB.V7_Layer.MechanicalLayer(5).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical6:
                    Data = PCB.V7_Layer.MechanicalLayer(6).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical7:
                    Data = PCB.V7_Layer.MechanicalLayer(7).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical8:
                    Data = PCB.V7_Layer.MechanicalLayer(8).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical9:
                    Data = PCB.V7_Layer.MechanicalLayer(9).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical10:
                    Data = PCB.V7_Layer.MechanicalLayer(10).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical11:
                    Data = PCB.V7_Layer.MechanicalLayer(11).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical12:
                    Data = PCB.V7_Layer.MechanicalLayer(12).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical13:
                    Data = PCB.V7_Layer.MechanicalLayer(13).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical14:
                    Data = PCB.V7_Layer.MechanicalLayer(14).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical15:
                    Data = PCB.V7_Layer.MechanicalLayer(15).Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanical16:
                    Data = PCB.V7_Layer.MechanicalLayer(16).Data;
                    return;
                case RT_PCB.TLayerConstant.eDrillDrawing:
                    Data = PCB.V7_Layer.DrillDrawing().Data;
                    return;
                case RT_PCB.TLayerConstant.eMultiLayer:
                    Data = PCB.V7_Layer.MultiLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eConnectLayer:
                    Data = PCB.V7_Layer.ConnectLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eBackGroundLayer:
                    Data = PCB.V7_Layer.BackGroundLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eDRCErrorLayer:
                    Data = PCB.V7_Layer.DRCErrorLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eDRCDetailLayer:
                    Data = PCB.V7_Layer.DRCDetailLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eHighlightLayer:
                    Data = PCB.V7_Layer.HighlightLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eGridColor1:
                    Data = PCB.V7_Layer.GridColor1().Data;
                    return;
                case RT_PCB.TLayerConstant.eGridColor10:
                    Data = PCB.V7_Layer.GridColor10().Data;
                    return;
                case RT_PCB.TLayerConstant.ePadHoleLayer:
                    Data = PCB.V7_Layer.PadHoleLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eViaHoleLayer:
                    Data = PCB.V7_Layer.ViaHoleLayer().Data;
                    return;
                case RT_PCB.TLayerConstant.eSignalLayers:
                    // The family constants start here. LayerToString names the resulting layers
                    // through the family-name delegate, and ToInt24 encodes them in group 128.
                    Data = PCB.V7_Layer.SignalLayerFamily().Data;
                    return;
                case RT_PCB.TLayerConstant.eInternalPlaneLayers:
                    Data = PCB.V7_Layer.InternalPlaneLayerFamily().Data;
                    return;
                case RT_PCB.TLayerConstant.eMechanicalLayers:
                    Data = PCB.V7_Layer.MechanicalLayerFamily().Data;
                    return;
                case RT_PCB.TLayerConstant.eElectricalLayers:
                    Data = PCB.V7_Layer.ElectricalLayerFamily().Data;
                    return;
                case RT_PCB.TLayerConstant.eAllLayers:
                    // eAllLayers uses AllLayers, the only factory in this class that sets Family
                    // and Genus to 255.
                    Data = PCB.V7_Layer.AllLayers().Data;
                    return;
                case RT_PCB.TLayerConstant.eMidLayers:
                    Data = PCB.V7_Layer.MidLayerFamily().Data;
                    return;
                case RT_PCB.TLayerConstant.eTopPadLayer:
                    // eTopPadLayer and eBottomPadLayer map to the pad master plot layers, not to
                    // the top or bottom copper layers.
                    Data = PCB.V7_Layer.TopPadMasterPlot().Data;
                    return;
                case RT_PCB.TLayerConstant.eBottomPadLayer:
                    Data = PCB.V7_Layer.BottomPadMasterPlot().Data;
                    return;
                default:
                    // Constants without a case throw rather than falling back to NoLayer.
                    throw new Exception("Assertion");
            }
        }

        /// <summary>
        /// First mechanical index reserved for coverlay outlines. Each sub-stack takes two
        /// consecutive indices: the even one for the top outline and the odd one for the bottom.
        /// The base value is even, which the parity tests in IsCoverlayOutlineTopLayer and
        /// IsCoverlayOutlineBottomLayer depend on.
        /// </summary>
        public static int COVERLAY_OUTLINE_MECHANICAL_INDEX_BASE
        {
            get {
                return 64530;
            }
        }

        /// <summary>
        /// Inclusive upper bound used by IsCoverlayOutlineLayer: 64530 + 1000 = 65530. With two
        /// indices per sub-stack, top outlines are recognized for sub-stacks 0 to 500 and bottom
        /// outlines for 0 to 499. The whole range stays at or below 65535, so MechanicalLayer keeps
        /// these indices as extended layers.
        /// </summary>
        public static int COVERLAY_OUTLINE_MECHANICAL_INDEX_MAX
        {
            get {
                return COVERLAY_OUTLINE_MECHANICAL_INDEX_BASE + 1000;
            }
        }

        /// <summary>
        /// Builds mechanical layer n. Indices 1 to 16 map onto the V6 enum as eMechanical1 + (n -
        /// 1). Indices 17 to 65535 keep n as ID and set Family to 4. Index 0 and anything above
        /// 65535 give eNoLayer. For example, 3 gives eMechanical1 + 2, and 64535 gives an extended
        /// layer with ID 64535.
        /// </summary>
        public static PCB.V7_Layer MechanicalLayer(ulong argIndex)
        {
            PCB.V7_Layer result;
            // The V6 range is tested first, so indices 1 to 16 never take the extended form and
            // stay equal to Mechanical1 through Mechanical16.
            if (argIndex >= 1UL && argIndex <= 16UL)
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)((ulong)RT_PCB.TV6_Layer.eMechanical1 + (argIndex - 1UL))
                };
            }
            else if (argIndex > 0UL && argIndex <= 65535UL)
            {
                // Indices 17 to 65535 keep the raw index as ID alongside Family 4. Coverlay
                // outline indices from 64530 upward land in this branch while they stay within
                // 65535.
                result = new PCB.V7_Layer
                {
                    ID = (uint)argIndex,
                    Family = 4
                };
            }
            else
            {
                // Index 0 and values past 65535 give eNoLayer. CoverlayOutlineLayer reaches this
                // branch when its computed index exceeds 65535. It also does so when that int is
                // negative, because casting it to ulong produces a value far above 65535.
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer
                };
            }
            // Every branch assigns result, so exactly one new instance is returned.
            return result;
        }

        /// <summary>
        /// Picks the coverlay outline side from a solder mask layer. Top solder gives the top
        /// outline, bottom solder gives the bottom one, and any other layer throws, so callers must
        /// pass one of the two solder mask layers.
        /// </summary>
        public static PCB.V7_Layer CoverlayOutlineLayer(int subStackIndex, PCB.V7_Layer solderMaskLayer)
        {
            if (solderMaskLayer.IsTopSolder())
            {
                return PCB.V7_Layer.CoverlayOutlineLayer(subStackIndex, true);
            }
            if (solderMaskLayer.IsBottomSolder())
            {
                return PCB.V7_Layer.CoverlayOutlineLayer(subStackIndex, false);
            }
            throw new Exception("Solder layer required");
        }

        /// <summary>
        /// Computes the mechanical index as 64530 + 2 × subStackIndex, plus 1 for the bottom side.
        /// Example: sub-stack 2, bottom side gives 64530 + 4 + 1 = 64535, which MechanicalLayer
        /// turns into an extended mechanical layer. GetCoverlayOutlineSubstackIndex reverses this
        /// calculation.
        /// </summary>
        public static PCB.V7_Layer CoverlayOutlineLayer(int subStackIndex, bool isTop)
        {
            int num = PCB.V7_Layer.COVERLAY_OUTLINE_MECHANICAL_INDEX_BASE + subStackIndex * 2;
            if (!isTop)
            {
                // Bottom outlines take the odd index, which IsCoverlayOutlineBottomLayer detects
                // with Species % 2.
                num++;
            }
            return PCB.V7_Layer.MechanicalLayer((ulong)num);
        }

        /// <summary>
        /// Names only the six family constants, which are the ones StringToLayer and LayerToString
        /// ask about; every other constant yields an empty string. It reads no instance state.
        /// ToString and FromString pass it as the default family-name delegate.
        /// </summary>
        public string LayerConstantToString(RT_PCB.TLayerConstant l)
        {
            string result = "";
            switch (l)
            {
                case RT_PCB.TLayerConstant.eMidLayers:
                    result = "Mid Layers";
                    break;
                case RT_PCB.TLayerConstant.eAllLayers:
                    result = "All Layers";
                    break;
                case RT_PCB.TLayerConstant.eSignalLayers:
                    result = "Signal Layers";
                    break;
                case RT_PCB.TLayerConstant.eInternalPlaneLayers:
                    result = "Internal Plane Layers";
                    break;
                case RT_PCB.TLayerConstant.eElectricalLayers:
                    result = "Electrical Layers";
                    break;
                case RT_PCB.TLayerConstant.eMechanicalLayers:
                    result = "Mechanical Layers";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Default base-name delegate for ToString and FromString. LayerToString appends an index
        /// to the mechanical, mid and plane names, and StringToLayer strips that index again.
        /// Unlisted values such as ePartUnknown throw.
        /// </summary>
        public string LayerPartitionToString(RT_PCB.TLayerPartition l)
        {
            string result;
            switch (l)
            {
                case RT_PCB.TLayerPartition.ePartNone:
                    result = "No Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartTop:
                    result = "Top Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartMid:
                    result = "Mid Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartBottom:
                    result = "Bottom Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartPlaneFamily:
                    result = "Internal Plane";
                    break;
                case RT_PCB.TLayerPartition.ePartMechanicalFamily:
                    result = "Mechanical Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartTopOverlay:
                    result = "Top Overlay";
                    break;
                case RT_PCB.TLayerPartition.ePartBottomOverlay:
                    result = "Bottom Overlay";
                    break;
                case RT_PCB.TLayerPartition.ePartTopPaste:
                    result = "Top Paste";
                    break;
                case RT_PCB.TLayerPartition.ePartBottomPaste:
                    result = "Bottom Paste";
                    break;
                case RT_PCB.TLayerPartition.ePartTopSolder:
                    result = "Top Solder Mask";
                    break;
                case RT_PCB.TLayerPartition.ePartBottomSolder:
                    result = "Bottom Solder Mask";
                    break;
                case RT_PCB.TLayerPartition.ePartDrillGuide:
                    result = "Drill Guide";
                    break;
                case RT_PCB.TLayerPartition.ePartKeepOut:
                    result = "Keep Out Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartDrillDrawing:
                    result = "Drill Drawing";
                    break;
                case RT_PCB.TLayerPartition.ePartMultilayer:
                    result = "Multi Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartConnectLayer:
                    result = "Connect Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartBackground:
                    result = "BackGround";
                    break;
                case RT_PCB.TLayerPartition.ePartDRCError:
                    result = "DRC Errors";
                    break;
                case RT_PCB.TLayerPartition.ePartDRCDetail:
                    result = "DRC Details";
                    break;
                case RT_PCB.TLayerPartition.ePartHighlight:
                    result = "Highlight Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartGridColor1:
                    result = "Grid Color 1";
                    break;
                case RT_PCB.TLayerPartition.ePartGridColor10:
                    result = "Grid Color 10";
                    break;
                case RT_PCB.TLayerPartition.ePartPadHole:
                    result = "Pad Hole Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartViaHole:
                    result = "Via Hole Layer";
                    break;
                case RT_PCB.TLayerPartition.ePartTopPad:
                    result = "Top Pad Master";
                    break;
                case RT_PCB.TLayerPartition.ePartBottomPad:
                    result = "Bottom Pad Master";
                    break;
                // LayerToString appends a 1-based sub-stack number to the coverlay names, for
                // example TopCoverlayOutlineLayer1 for sub-stack 0.
                case RT_PCB.TLayerPartition.ePartTopCoverlayOutline:
                    result = "TopCoverlayOutlineLayer";
                    break;
                case RT_PCB.TLayerPartition.ePartBottomCoverlayOutline:
                    result = "BottomCoverlayOutlineLayer";
                    break;
                default:
                    throw new Exception("Assertion");
            }
            return result;
        }

        /// <summary>
        /// Mid layers are numbered from 1 after the top layer, so mid index n is signal index n +
        /// 1. MidLayer(30) gives the last V6 mid layer. MidLayer(31) gives an extended signal layer
        /// with ID 32, and MidLayer(65534) gives the bottom layer.
        /// </summary>
        public static PCB.V7_Layer MidLayer(ulong argIndex)
        {
            return PCB.V7_Layer.SignalLayer(argIndex + 1UL);
        }

        /// <summary>
        /// Maps a 1-based signal index onto layer values. 1 is eTopLayer and 65535 is eBottomLayer.
        /// 2 to 31 become eMidLayer1 + (n - 2). 32 to 65534 keep n as ID with Flags 257. 0 or
        /// anything above 65535 gives eNoLayer. Example: SignalLayer(5) gives eMidLayer1 + 3, the
        /// fourth mid layer.
        /// </summary>
        public static PCB.V7_Layer SignalLayer(ulong argIndex)
        {
            PCB.V7_Layer result;
            if (argIndex == 1UL)
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eTopLayer
                };
            }
            else if (argIndex == 65535UL)
            {
                // 65535 is tested before the generic range, so the bottom layer keeps its V6 ID
                // instead of taking the extended form.
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eBottomLayer
                };
            }
            else if (argIndex - 1UL >= 1UL && argIndex - 1UL <= 30UL)
            {
                // For argIndex 0 the unsigned subtraction in the test above wraps to the maximum
                // ulong value. The range test then fails, and 0 falls through to eNoLayer rather
                // than becoming a mid layer.
                result = new PCB.V7_Layer
                {
                    ID = (uint)((ulong)RT_PCB.TV6_Layer.eMidLayer1 + (argIndex - 2UL))
                };
            }
            else if (argIndex > 0UL && argIndex <= 65535UL)
            {
                // Flags 257 is the value IsSignalLayer looks for on non-V6 layers.
                // SignalLayerFamily sets the same Flags, so only IsFamilyLayer separates an
                // extended signal layer from that family.
                result = new PCB.V7_Layer
                {
                    ID = (uint)argIndex,
                    Flags = 257
                };
            }
            else
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer
                };
            }
            return result;
        }

        /// <summary>
        /// Uses the same scheme as MechanicalLayer. 1 to 16 become eInternalPlane1 + (n - 1), 17 to
        /// 65535 keep n as ID with Flags 260, and other values give eNoLayer. Example: 17 gives ID
        /// 17 with Flags 260.
        /// </summary>
        public static PCB.V7_Layer InternalPlaneLayer(ulong argIndex)
        {
            PCB.V7_Layer result;
            if (argIndex >= 1UL && argIndex <= 16UL)
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)((ulong)RT_PCB.TV6_Layer.eInternalPlane1 + argIndex - 1UL)
                };
            }
            else if (argIndex > 0UL && argIndex <= 65535UL)
            {
                // Flags 260 matches IsInternalPlaneLayer's non-V6 test and also
                // InternalPlaneLayerFamily's Flags.
                result = new PCB.V7_Layer
                {
                    ID = (uint)argIndex,
                    Flags = 260
                };
            }
            else
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer
                };
            }
            return result;
        }

        /// <summary>
        /// Dielectric layers have no V6 form. Indices 1 to 65535 keep n as ID with Flags 513, the
        /// value IsDielectricLayer checks, and other values give eNoLayer.
        /// </summary>
        public static PCB.V7_Layer DielectricLayer(ulong argIndex)
        {
            PCB.V7_Layer result;
            if (argIndex > 0UL && argIndex <= 65535UL)
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)argIndex,
                    Flags = 513
                };
            }
            else
            {
                result = new PCB.V7_Layer
                {
                    ID = (uint)RT_PCB.TV6_Layer.eNoLayer
                };
            }
            return result;
        }

        /// <summary>
        /// Family layer that covers every layer. Species is 0, which IsFamilyLayer requires. Family
        /// and Genus are 255 here and nowhere else in this class.
        /// </summary>
        public static PCB.V7_Layer AllLayers()
        {
            return new PCB.V7_Layer
            {
                Family = 255,
                Genus = 255,
                Species = 0
            };
        }

        /// <summary>
        /// DRC detail and the two pad master plots set only Flags 1 and a Species (26, 24 and 25
        /// respectively). Their IsX predicates compare the ID the base reports for such a value.
        /// </summary>
        public static PCB.V7_Layer DRCDetailLayer()
        {
            return new PCB.V7_Layer
            {
                Flags = 1,
                Species = 26
            };
        }

        /// <summary>
        /// Top pad master plot, Species 24. The TLayerPartition and TLayerConstant constructors
        /// route their top pad values here.
        /// </summary>
        public static PCB.V7_Layer TopPadMasterPlot()
        {
            return new PCB.V7_Layer
            {
                Flags = 1,
                Species = 24
            };
        }

        /// <summary>
        /// Bottom pad master plot, Species 25. It differs from the top one only in Species.
        /// </summary>
        public static PCB.V7_Layer BottomPadMasterPlot()
        {
            return new PCB.V7_Layer
            {
                Flags = 1,
                Species = 25
            };
        }

        /// <summary>
        /// Family factories set Ord 0 together with either a Family or a Flags value. The
        /// electrical and dielectric families use Family 1 and 2. The predicates that recognize
        /// them compare ID with a fresh instance from the same factory.
        /// </summary>
        public static PCB.V7_Layer ElectricalLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Family = 1
            };
        }

        public static PCB.V7_Layer DielectricLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Family = 2
            };
        }

        /// <summary>
        /// The mechanical family shares Flags 1024 with the single-layer check in
        /// IsMechanicalLayer. That method tests IsFamilyLayer before Flags, and this is the only
        /// place the two are told apart.
        /// </summary>
        public static PCB.V7_Layer MechanicalLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Flags = 1024
            };
        }

        /// <summary>
        /// Flags 260, the same as extended internal planes; see IsInternalPlaneLayer.
        /// </summary>
        public static PCB.V7_Layer InternalPlaneLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Flags = 260
            };
        }

        /// <summary>
        /// Flags 257, the same as extended signal layers built by SignalLayer.
        /// </summary>
        public static PCB.V7_Layer SignalLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Flags = 257
            };
        }

        /// <summary>
        /// Alias for AllLayers. IsAllLayerFamily and DoCreateFamily go through this name.
        /// </summary>
        public static PCB.V7_Layer AllLayerFamily()
        {
            return PCB.V7_Layer.AllLayers();
        }

        /// <summary>
        /// Flags 258 is set by no single-layer factory here, so only this family carries that
        /// value.
        /// </summary>
        public static PCB.V7_Layer MidLayerFamily()
        {
            return new PCB.V7_Layer
            {
                Ord = 0,
                Flags = 258
            };
        }

        /// <summary>
        /// Parses a layer name using the given name delegates. The input is uppercased and then
        /// tried three ways: as an indexed mechanical, mid or plane name; as an exact partition
        /// name; and as an exact family name. Input that matches none of these gives the eNoLayer
        /// layer.
        /// </summary>
        public static PCB.V7_Layer StringToLayer(string argStr, PCB.LayerPartitionToStringFunction baseNames, PCB.LayerConstantToStringFunction familyNames)
        {
            // Uppercasing here, and uppercasing each delegate result in the loops below, makes the
            // exact-name comparisons ignore case.
            argStr = argStr.ToUpper();
            int num;
            // Indexed names are tried first. When DXP.Utils.GetStringPrefixAndIndex reports a
            // match, its index goes straight to MechanicalLayer, so 17 and above give extended
            // mechanical layers and 0 gives eNoLayer.
            if (DXP.Utils.GetStringPrefixAndIndex(argStr, baseNames(RT_PCB.TLayerPartition.ePartMechanicalFamily), out num))
            {
                return PCB.V7_Layer.MechanicalLayer((ulong)num);
            }
            if (DXP.Utils.GetStringPrefixAndIndex(argStr, baseNames(RT_PCB.TLayerPartition.ePartMid), out num))
            {
                // The parsed index is a mid-layer number, which matches the Number() - 1 that
                // LayerToString writes. Parsing index 3 calls MidLayer(3), that is SignalLayer(4),
                // giving eMidLayer1 + 2.
                return PCB.V7_Layer.MidLayer((ulong)num);
            }
            if (DXP.Utils.GetStringPrefixAndIndex(argStr, baseNames(RT_PCB.TLayerPartition.ePartPlaneFamily), out num))
            {
                // Plane indices follow InternalPlaneLayer's ranges, so 1 to 16 come back as V6
                // planes.
                return PCB.V7_Layer.InternalPlaneLayer((ulong)num);
            }
            // Exact partition names are compared only when a base-name delegate was supplied.
            if (baseNames != null)
            {
                // Walks partition values 0 to 26 and skips the three indexed kinds handled above.
                // A bare name of one of those three kinds is therefore never turned into a family
                // layer by this loop.
                for (int i = 0; i <= 26; i++)
                {
                    if (i != (int)RT_PCB.TLayerPartition.ePartMid && i != (int)RT_PCB.TLayerPartition.ePartMechanicalFamily && i != (int)RT_PCB.TLayerPartition.ePartPlaneFamily && baseNames((RT_PCB.TLayerPartition)i).ToUpper() == argStr)
                    {
                        // The first matching partition wins and is converted through the
                        // TLayerPartition constructor.
                        return new PCB.V7_Layer((RT_PCB.TLayerPartition)i);
                    }
                }
            }
            if (familyNames != null)
            {
                // Lists the six family constants in the order ToInt24 numbers them, electrical as
                // 1 through mid as 6. The first exact match is returned.
                RT_PCB.TLayerConstant[] array = new RT_PCB.TLayerConstant[]
                {
                    RT_PCB.TLayerConstant.eElectricalLayers,
                    RT_PCB.TLayerConstant.eMechanicalLayers,
                    RT_PCB.TLayerConstant.eInternalPlaneLayers,
                    RT_PCB.TLayerConstant.eSignalLayers,
                    RT_PCB.TLayerConstant.eAllLayers,
                    RT_PCB.TLayerConstant.eMidLayers
                };
                for (int i = 0; i < 6; i++)
                {
                    if (familyNames(array[i]).ToUpper() == argStr)
                    {
                        return new PCB.V7_Layer(array[i]);
                    }
                }
            }
            // No match at all gives the eNoLayer layer through ePartNone.
            return new PCB.V7_Layer(RT_PCB.TLayerPartition.ePartNone);
        }

        /// <summary>
        /// Builds a display name. Family layers are named through argFamilyNames and give null when
        /// that delegate is null. Coverlay outlines are tested before plain mechanical layers,
        /// because they pass IsMechanicalLayer too and would otherwise take the mechanical branch.
        /// Indexed kinds get their number appended, and every other layer uses its partition name.
        /// </summary>
        public static string LayerToString(PCB.V7_Layer argLayer, PCB.LayerPartitionToStringFunction argBaseNames, PCB.LayerConstantToStringFunction argFamilyNames)
        {
            string result = null;
            if (argLayer.IsFamilyLayer())
            {
                if (argFamilyNames != null)
                {
                    // The family checks run in a fixed order, and the first that holds names the
                    // family.
                    if (argLayer.IsElectricalLayerFamily())
                    {
                        result = argFamilyNames(RT_PCB.TLayerConstant.eElectricalLayers);
                    }
                    else if (argLayer.IsMechanicalLayerFamily())
                    {
                        result = argFamilyNames(RT_PCB.TLayerConstant.eMechanicalLayers);
                    }
                    else if (argLayer.IsInternalPlaneLayerFamily())
                    {
                        result = argFamilyNames(RT_PCB.TLayerConstant.eInternalPlaneLayers);
                    }
                    else if (argLayer.IsSignalLayerFamily())
                    {
                        result = argFamilyNames(RT_PCB.TLayerConstant.eSignalLayers);
                    }
                    else if (argLayer.IsAllLayerFamily())
                    {
                        result = argFamilyNames(RT_PCB.TLayerConstant.eAllLayers);
                    }
                    else
                    {
                        if (!argLayer.IsMidLayerFamily())
                        {
                            // A family layer that matches none of the six predicates throws here.
                            throw new Exception("Assertion");
                        }
                        result = argFamilyNames(RT_PCB.TLayerConstant.eMidLayers);
                    }
                }
            }
            else if (argLayer.IsCoverlayOutlineTopLayer())
            {
                // Sub-stack indices are 0-based but the printed number is 1-based, so index 2
                // prints with 3 appended. The int is added by string concatenation.
                result = argBaseNames(RT_PCB.TLayerPartition.ePartTopCoverlayOutline) + (argLayer.GetCoverlayOutlineSubstackIndex() + 1);
            }
            else if (argLayer.IsCoverlayOutlineBottomLayer())
            {
                result = argBaseNames(RT_PCB.TLayerPartition.ePartBottomCoverlayOutline) + (argLayer.GetCoverlayOutlineSubstackIndex() + 1);
            }
            else if (argLayer.IsMechanicalLayer())
            {
                // Mechanical layers print their Number() directly. A V6 mechanical layer therefore
                // shows 1 to 16, matching the index MechanicalLayer expects when StringToLayer
                // parses it back.
                result = argBaseNames(RT_PCB.TLayerPartition.ePartMechanicalFamily) + string.Format("{0}", argLayer.Number());
            }
            else if (argLayer.IsMidLayer())
            {
                // Number() counts the top layer as 1, so subtracting 1 gives the mid-layer number.
                // A layer whose Number() is 4 prints as Mid Layer3, and StringToLayer maps 3 back
                // through MidLayer(3) to SignalLayer(4).
                result = argBaseNames(RT_PCB.TLayerPartition.ePartMid) + string.Format("{0}", argLayer.Number() - 1);
            }
            else if (argLayer.IsInternalPlaneLayer())
            {
                result = argBaseNames(RT_PCB.TLayerPartition.ePartPlaneFamily) + string.Format("{0}", argLayer.Number());
            }
            else
            {
                // Remaining layers use their partition name. LayerPartition throws for layers it
                // cannot classify. The default LayerPartitionToString throws for ePartUnknown,
                // which a non-solder dielectric layer produces, and both exceptions reach the
                // caller.
                result = argBaseNames(argLayer.LayerPartition());
            }
            return result;
        }

        /// <summary>
        /// Reverses CoverlayOutlineLayer from Species as (Species - 64530) / 2 with integer
        /// division. 64535 gives 2, and 64534 also gives 2; the side comes from parity. Layers that
        /// are not coverlay outlines give -1.
        /// </summary>
        public int GetCoverlayOutlineSubstackIndex()
        {
            if (this.IsCoverlayOutlineLayer())
            {
                return (Species - PCB.V7_Layer.COVERLAY_OUTLINE_MECHANICAL_INDEX_BASE) / 2;
            }
            return -1;
        }

        /// <summary>
        /// Odd Species inside the coverlay range means the bottom side, matching the +1 that
        /// CoverlayOutlineLayer adds for bottom.
        /// </summary>
        public bool IsCoverlayOutlineBottomLayer()
        {
            return this.IsCoverlayOutlineLayer() && Species % 2 != 0;
        }

        /// <summary>
        /// A coverlay outline is a mechanical layer whose Species lies in 64530 to 65530 inclusive.
        /// Both side predicates start from this test.
        /// </summary>
        public bool IsCoverlayOutlineLayer()
        {
            return this.IsMechanicalLayer() && Species >= PCB.V7_Layer.COVERLAY_OUTLINE_MECHANICAL_INDEX_BASE && Species <= PCB.V7_Layer.COVERLAY_OUTLINE_MECHANICAL_INDEX_MAX;
        }

        /// <summary>
        /// Even Species means the top side, because the base index 64530 is even.
        /// </summary>
        public bool IsCoverlayOutlineTopLayer()
        {
            return this.IsCoverlayOutlineLayer() && Species % 2 == 0;
        }

        /// <summary>
        /// Sets bit 24 (16777216) above the 24-bit value from ToInt24 as a marker, which
        /// CreateFromIntegerForSave requires. Example: ElectricalLayerFamily gives 8388609 |
        /// 16777216 = 25165825.
        /// </summary>
        public int ToInteger_ForSave()
        {
            return this.ToInt24() | 16777216;
        }

        /// <summary>
        /// Rejects integers without the marker bit by throwing, with the value in the message.
        /// Otherwise it decodes the low 24 bits (mask 16777215). 25165825 becomes 8388609, which
        /// CreateFromInt24 turns back into the electrical family.
        /// </summary>
        public static PCB.V7_Layer CreateFromIntegerForSave(int i)
        {
            if ((i & 16777216) != 0)
            {
                return PCB.V7_Layer.CreateFromInt24(i & 16777215);
            }
            throw new Exception(string.Format("CreateFromIntegerForSave({0})", i));
        }

        /// <summary>
        /// Maps the family code written by ToInt24 (1 electrical, 2 mechanical, 3 plane, 4 signal,
        /// 5 all, 6 mid) to a family layer. Any other code keeps the eNoLayer layer built first,
        /// including 0, whose n - 1 wraps to the maximum ulong value.
        /// </summary>
        public static PCB.V7_Layer DoCreateFamily(ulong n)
        {
            PCB.V7_Layer result = new PCB.V7_Layer(RT_PCB.TLayerPartition.ePartNone);
            ulong num = n - 1UL;
            // Comparing n - 1 as unsigned against 5 checks 1 ≤ n ≤ 6 in a single test.
            if (n - 1UL <= 5UL)
            {
                switch ((uint)num)
                {
                    case 0u:
                        result = PCB.V7_Layer.ElectricalLayerFamily();
                        break;
                    case 1u:
                        result = PCB.V7_Layer.MechanicalLayerFamily();
                        break;
                    case 2u:
                        result = PCB.V7_Layer.InternalPlaneLayerFamily();
                        break;
                    case 3u:
                        result = PCB.V7_Layer.SignalLayerFamily();
                        break;
                    case 4u:
                        result = PCB.V7_Layer.AllLayerFamily();
                        break;
                    case 5u:
                        result = PCB.V7_Layer.MidLayerFamily();
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Packs the layer into 24 bits. Bits 16 to 23 select a group (0 signal, 1 plane, 2
        /// mechanical, 3 misc, 4 dielectric, 128 family), and the low 16 bits hold Number(), or the
        /// family code in group 128. Number() handles V6 signal, plane and mechanical layers inside
        /// its misc branch, so testing those kinds first keeps them out of group 3. Example: a
        /// mechanical layer whose Number() is 3 gives 131072 + 3 = 131075.
        /// </summary>
        public int ToInt24()
        {
            int result = 0;
            if (this.IsSignalLayer())
            {
                // Signal layers store their index directly, including 65535 for bottom, so group 0
                // decodes through SignalLayer.
                result = this.Number();
            }
            else if (this.IsInternalPlaneLayer())
            {
                result = 65536 + this.Number();
            }
            else if (this.IsMechanicalLayer())
            {
                result = 131072 + this.Number();
            }
            else if (this.IsMiscLayer())
            {
                // For misc layers Number() returns the partition value, which CreateFromInt24
                // casts back to a TLayerPartition.
                result = 196608 + this.Number();
            }
            else if (this.IsDielectricLayer())
            {
                result = 262144 + this.Number();
            }
            else if (this.IsFamilyLayer())
            {
                // 8388608 is group 128 shifted into bits 16 to 23, and the family code is added to
                // it.
                result = 8388608;
                if (this.IsElectricalLayerFamily())
                {
                    result++;
                }
                else if (this.IsMechanicalLayerFamily())
                {
                    result += 2;
                }
                else if (this.IsInternalPlaneLayerFamily())
                {
                    result += 3;
                }
                else if (this.IsSignalLayerFamily())
                {
                    result += 4;
                }
                else if (this.IsAllLayerFamily())
                {
                    result += 5;
                }
                else if (this.IsMidLayerFamily())
                {
                    result += 6;
                }
                else if (this.IsDielectricLayerFamily())
                {
                    result += 7;
                }
                else
                {
                    // An unrecognized family encodes as 0, which CreateFromInt24 decodes to
                    // eNoLayer.
                    result = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Reverses ToInt24. 0 gives eNoLayer. Otherwise bits 16 to 23 pick the factory and the low
        /// 16 bits are its index. Bit 24, the save marker, lies outside the mask 16711680 and is
        /// ignored. Unknown groups return a default-constructed layer. Example: 131075 has group 2
        /// and index 3, giving MechanicalLayer(3).
        /// </summary>
        public static PCB.V7_Layer CreateFromInt24(int i)
        {
            PCB.V7_Layer result = new PCB.V7_Layer();
            PCB.V7_Layer result2;
            if (i == 0)
            {
                result.ID = (uint)RT_PCB.TV6_Layer.eNoLayer;
                result2 = result;
            }
            else
            {
                // num keeps the low 16 bits. part casts only the low 8 bits to a partition and is
                // used only for group 3.
                ulong num = (ulong)((long)i & 65535L);
                RT_PCB.TLayerPartition part = (RT_PCB.TLayerPartition)((byte)num);
                switch ((i & 16711680) >> 16)
                {
                    case 0:
                        return PCB.V7_Layer.SignalLayer(num);
                    case 1:
                        return PCB.V7_Layer.InternalPlaneLayer(num);
                    case 2:
                        return PCB.V7_Layer.MechanicalLayer(num);
                    case 3:
                        // Group 3 goes through the TLayerPartition constructor, which throws for
                        // partitions it has no case for.
                        return new PCB.V7_Layer(part);
                    case 4:
                        return PCB.V7_Layer.DielectricLayer(num);
                    case 128:
                        // Family codes 1 to 6 come back as families. Other codes keep the eNoLayer
                        // default from DoCreateFamily.
                        result2 = PCB.V7_Layer.DoCreateFamily(num);
                        break;
                    default:
                        result2 = result;
                        break;
                }
            }
            return result2;
        }

        /// <summary>
        /// Electrical means a signal layer (top, mid, bottom or extended signal) or an internal
        /// plane; dielectric layers are not included.
        /// </summary>
        public bool IsElectricalLayer()
        {
            return this.IsSignalLayer() || this.IsInternalPlaneLayer();
        }

        /// Returns true if the layer is an actual electrical signal layer (top, bottom, or mid)
        /// @return bool
        public bool IsSignalLayer()
        {
            bool result;
            // Family layers are excluded first, since SignalLayerFamily has the same Flags 257 as
            // extended signal layers.
            if (this.IsFamilyLayer())
            {
                result = false;
            }
            else if (Flags == 0)
            {
                // With Flags 0 the layer uses the V6 encoding. Membership is looked up in
                // PCBConstant.V6SignalLayers, comparing only the low byte of ID with each entry.
                foreach (RT_PCB.TV6_Layer current in PCBConstant.V6SignalLayers)
                {
                    if ((byte)current == (byte)ID)
                    {
                        return true;
                    }
                }
                result = false;
            }
            else
            {
                // A non-V6 layer is a signal layer exactly when Flags is 257, as set by
                // SignalLayer's extended branch.
                result = (Flags == 257);
            }
            return result;
        }

        /// <summary>
        /// A layer is a family when Species is 0 and ID is not eNoLayer. NoLayer itself never
        /// counts as a family, even if its Species is 0.
        /// </summary>
        public bool IsFamilyLayer()
        {
            return Species == 0 && ID != (uint)RT_PCB.TV6_Layer.eNoLayer;
        }

        /// <summary>
        /// Compares with a freshly built top layer. The other IsX predicates below follow the same
        /// build-and-compare pattern.
        /// </summary>
        public bool IsTopLayer()
        {
            return ID == PCB.V7_Layer.SignalLayer(1UL).ID;
        }

        /// <summary>
        /// Matches only the V6 bottom layer that SignalLayer(65535) returns.
        /// </summary>
        public bool IsBottomLayer()
        {
            return ID == PCB.V7_Layer.BottomLayer().ID;
        }

        /// <summary>
        /// Family 0 marks the misc group. Number() handles V6 signal, plane and mechanical layers
        /// inside this branch, so callers such as ToInt24 and LayerPartition test those kinds
        /// first.
        /// </summary>
        public bool IsMiscLayer()
        {
            return Family == 0;
        }

        public bool IsNoLayer()
        {
            return ID == (uint)RT_PCB.TV6_Layer.eNoLayer;
        }

        /// <summary>
        /// Tells whether the layer has a TV6_Layer counterpart. The fixed partitions do. Planes and
        /// mechanical layers do only for numbers 1 to 16, and mid layers only for Number() 2 to 31.
        /// Coverlay outlines, DRC detail, pad masters and unknown partitions fall through to false.
        /// Example: a mid layer with Number() 32 gives false.
        /// </summary>
        public bool IsV6Layer()
        {
            bool result = false;
            switch (this.LayerPartition())
            {
                case RT_PCB.TLayerPartition.ePartNone:
                case RT_PCB.TLayerPartition.ePartTop:
                case RT_PCB.TLayerPartition.ePartBottom:
                case RT_PCB.TLayerPartition.ePartTopOverlay:
                case RT_PCB.TLayerPartition.ePartBottomOverlay:
                case RT_PCB.TLayerPartition.ePartTopPaste:
                case RT_PCB.TLayerPartition.ePartBottomPaste:
                case RT_PCB.TLayerPartition.ePartTopSolder:
                case RT_PCB.TLayerPartition.ePartBottomSolder:
                case RT_PCB.TLayerPartition.ePartDrillGuide:
                case RT_PCB.TLayerPartition.ePartKeepOut:
                case RT_PCB.TLayerPartition.ePartDrillDrawing:
                case RT_PCB.TLayerPartition.ePartMultilayer:
                case RT_PCB.TLayerPartition.ePartConnectLayer:
                case RT_PCB.TLayerPartition.ePartBackground:
                case RT_PCB.TLayerPartition.ePartDRCError:
                case RT_PCB.TLayerPartition.ePartHighlight:
                case RT_PCB.TLayerPartition.ePartGridColor1:
                case RT_PCB.TLayerPartition.ePartGridColor10:
                case RT_PCB.TLayerPartition.ePartPadHole:
                case RT_PCB.TLayerPartition.ePartViaHole:
                    result = true;
                    break;
                case RT_PCB.TLayerPartition.ePartPlaneFamily:
                    result = (this.Number() >= 1 && this.Number() <= 16);
                    break;
                case RT_PCB.TLayerPartition.ePartMechanicalFamily:
                    result = (this.Number() >= 1 && this.Number() <= 16);
                    break;
                case RT_PCB.TLayerPartition.ePartMid:
                    // Number() counts the top layer as 1, so mid layers 1 to 30 appear as 2 to 31.
                    result = (this.Number() >= 2 && this.Number() <= 31);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The family predicates compare ID with the matching factory result, so they depend on ID
        /// alone.
        /// </summary>
        public bool IsAllLayerFamily()
        {
            return ID == PCB.V7_Layer.AllLayerFamily().ID;
        }

        public bool IsSignalLayerFamily()
        {
            return ID == PCB.V7_Layer.SignalLayerFamily().ID;
        }

        public bool IsInternalPlaneLayerFamily()
        {
            return ID == PCB.V7_Layer.InternalPlaneLayerFamily().ID;
        }

        public bool IsMechanicalLayerFamily()
        {
            return ID == PCB.V7_Layer.MechanicalLayerFamily().ID;
        }

        public bool IsElectricalLayerFamily()
        {
            return ID == PCB.V7_Layer.ElectricalLayerFamily().ID;
        }

        public bool IsDielectricLayerFamily()
        {
            return ID == PCB.V7_Layer.DielectricLayerFamily().ID;
        }

        public bool IsMidLayerFamily()
        {
            return ID == PCB.V7_Layer.MidLayerFamily().ID;
        }

        /// <summary>
        /// Either overlay side; both are fixed V6 IDs.
        /// </summary>
        public bool IsOverlayLayer()
        {
            return this.IsTopOverlay() || this.IsBottomOverlay();
        }

        /// <summary>
        /// Any signal layer that is neither top nor bottom, including the extended signal layers
        /// with IDs 32 and up from SignalLayer.
        /// </summary>
        public bool IsMidLayer()
        {
            return this.IsSignalLayer() && !this.IsTopLayer() && !this.IsBottomLayer();
        }

        /// <summary>
        /// Same structure as IsSignalLayer. Families are excluded, V6 layers are looked up by the
        /// low byte of ID in PCBConstant.V6InternalPlanes, and other layers are accepted when Flags
        /// is 260.
        /// </summary>
        public bool IsInternalPlaneLayer()
        {
            bool result;
            if (this.IsFamilyLayer())
            {
                result = false;
            }
            else if (Flags == 0)
            {
                foreach (RT_PCB.TV6_Layer current in PCBConstant.V6InternalPlanes)
                {
                    if ((byte)current == (byte)ID)
                    {
                        return true;
                    }
                }
                result = false;
            }
            else
            {
                result = (Flags == 260);
            }
            return result;
        }

        /// <summary>
        /// Same structure again, using PCBConstant.V6MechanicalLayers and Flags 1024. Coverlay
        /// outlines pass this test, which is why LayerPartition and LayerToString test the coverlay
        /// predicates first.
        /// </summary>
        public bool IsMechanicalLayer()
        {
            bool result;
            if (this.IsFamilyLayer())
            {
                result = false;
            }
            else if (Flags == 0)
            {
                foreach (RT_PCB.TV6_Layer current in PCBConstant.V6MechanicalLayers)
                {
                    if ((byte)current == (byte)ID)
                    {
                        return true;
                    }
                }
                result = false;
            }
            else
            {
                result = (Flags == 1024);
            }
            return result;
        }

        /// <summary>
        /// Layers with nonzero Flags qualify when they are electrical or mechanical. V6-encoded
        /// layers qualify when ID lies in the inclusive range PCBConstant.V6MinLayer to
        /// V6MaxWarehouseLayer.
        /// </summary>
        public bool IsBoardWarehouseLayer()
        {
            bool result;
            if (Flags != 0)
            {
                result = (this.IsElectricalLayer() || this.IsMechanicalLayer());
            }
            else
            {
                result = (ID >= (uint)PCBConstant.V6MinLayer && ID <= (uint)PCBConstant.V6MaxWarehouseLayer);
            }
            return result;
        }

        /// <summary>
        /// A layer is editable unless its partition is in this list of display and marker
        /// partitions. The result comes from LayerPartition, which throws for layers it cannot
        /// classify.
        /// </summary>
        public bool IsEditable()
        {
            RT_PCB.TLayerPartition[] array = new RT_PCB.TLayerPartition[]
            {
                RT_PCB.TLayerPartition.ePartNone,
                RT_PCB.TLayerPartition.ePartConnectLayer,
                RT_PCB.TLayerPartition.ePartBackground,
                RT_PCB.TLayerPartition.ePartDRCError,
                RT_PCB.TLayerPartition.ePartDRCDetail,
                RT_PCB.TLayerPartition.ePartHighlight,
                RT_PCB.TLayerPartition.ePartGridColor1,
                RT_PCB.TLayerPartition.ePartGridColor10,
                RT_PCB.TLayerPartition.ePartPadHole,
                RT_PCB.TLayerPartition.ePartViaHole,
                RT_PCB.TLayerPartition.ePartTopPad,
                RT_PCB.TLayerPartition.ePartBottomPad
            };
            RT_PCB.TLayerPartition lhs = this.LayerPartition();
            RT_PCB.TLayerPartition[] array2 = array;
            // Linear scan over the twelve entries; the first match returns false.
            foreach (RT_PCB.TLayerPartition rhs in array2)
            {
                if (lhs.Equals(rhs))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the layer's index within its kind, starting from the low 16 bits of Ord. For
        /// misc-group layers it rebases V6 values to 1-based indices: mechanical by 57 and planes
        /// by 39. Bottom becomes 65535, other signal layers keep Ord, and any other misc layer
        /// returns its partition value. Non-misc layers return Ord unchanged. Example: a plane with
        /// Ord 41 gives 41 - 39 + 1 = 3, and SafeV6Layer maps 3 back to 39 + 2 = 41.
        /// </summary>
        public int Number()
        {
            int num = (int)((ushort)Ord);
            if (this.IsMiscLayer())
            {
                if (this.IsMechanicalLayer())
                {
                    num = num - 57 + 1;
                }
                else if (this.IsSignalLayer())
                {
                    if (this.IsBottomLayer())
                    {
                        // 65535 matches the index BottomLayer passes to SignalLayer. ToInt24
                        // writes it and CreateFromInt24 rebuilds the bottom layer from it.
                        num = 65535;
                    }
                    else
                    {
                        // Subtracting and adding 1 leaves num unchanged, so a top or mid V6
                        // layer's number is its Ord.
                        num = num - 1 + 1;
                    }
                }
                else if (this.IsInternalPlaneLayer())
                {
                    num = num - 39 + 1;
                }
                else
                {
                    // Misc layers outside the three numbered kinds report their partition, which
                    // ToInt24 stores in group 3.
                    num = (int)this.LayerPartition();
                }
            }
            return num;
        }

        /// <summary>
        /// Declared with new, so it hides object.ToString rather than overriding it. Calls through
        /// an object or base-class reference, string interpolation and string.Format do not reach
        /// this method. It passes this instance's name methods to LayerToString as delegates.
        /// </summary>
        public new string ToString()
        {
            return PCB.V7_Layer.LayerToString(this, new PCB.LayerPartitionToStringFunction(this.LayerPartitionToString), new PCB.LayerConstantToStringFunction(this.LayerConstantToString));
        }

        /// <summary>
        /// An instance method only so it can pass this instance's name methods as delegates. It
        /// reads no state of this instance and returns a new layer.
        /// </summary>
        public PCB.V7_Layer FromString(string argStr)
        {
            return PCB.V7_Layer.StringToLayer(argStr, new PCB.LayerPartitionToStringFunction(this.LayerPartitionToString), new PCB.LayerConstantToStringFunction(this.LayerConstantToString));
        }

        /// <summary>
        /// Maps the layer to a TV6_Layer, clamping indices past the V6 range to the last member of
        /// that kind. Planes use 39 + (min(Number(), 16) - 1), and mechanical layers use 57 with
        /// the same clamp. Partitions with no V6 counterpart throw, such as DRC detail, pad
        /// masters, coverlay outlines and ePartUnknown.
        /// </summary>
        public RT_PCB.TV6_Layer SafeV6Layer()
        {
            RT_PCB.TV6_Layer result = RT_PCB.TV6_Layer.eNoLayer;
            switch (this.LayerPartition())
            {
                case RT_PCB.TLayerPartition.ePartNone:
                    result = RT_PCB.TV6_Layer.eNoLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartTop:
                    result = RT_PCB.TV6_Layer.eTopLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartMid:
                    // Mid layers use 2 + (min(Number() - 1, 30) - 1). Number() 2, which is mid
                    // layer 1, gives 2. Number() 40 clamps to 30 and gives 31, the value for mid
                    // layer 30.
                    result = (RT_PCB.TV6_Layer)(2 + (((this.Number() - 1 < 30) ? (this.Number() - 1) : 30) - 1));
                    break;
                case RT_PCB.TLayerPartition.ePartBottom:
                    result = RT_PCB.TV6_Layer.eBottomLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartTopOverlay:
                    result = RT_PCB.TV6_Layer.eTopOverlay;
                    break;
                case RT_PCB.TLayerPartition.ePartBottomOverlay:
                    result = RT_PCB.TV6_Layer.eBottomOverlay;
                    break;
                case RT_PCB.TLayerPartition.ePartTopPaste:
                    result = RT_PCB.TV6_Layer.eTopPaste;
                    break;
                case RT_PCB.TLayerPartition.ePartBottomPaste:
                    result = RT_PCB.TV6_Layer.eBottomPaste;
                    break;
                case RT_PCB.TLayerPartition.ePartTopSolder:
                    result = RT_PCB.TV6_Layer.eTopSolder;
                    break;
                case RT_PCB.TLayerPartition.ePartBottomSolder:
                    result = RT_PCB.TV6_Layer.eBottomSolder;
                    break;
                case RT_PCB.TLayerPartition.ePartPlaneFamily:
                    // Number() 20 clamps to 16 and gives 39 + 15 = 54, the last V6 plane value
                    // under this arithmetic.
                    result = (RT_PCB.TV6_Layer)(39 + (((this.Number() < 16) ? this.Number() : 16) - 1));
                    break;
                case RT_PCB.TLayerPartition.ePartDrillGuide:
                    result = RT_PCB.TV6_Layer.eDrillGuide;
                    break;
                case RT_PCB.TLayerPartition.ePartKeepOut:
                    result = RT_PCB.TV6_Layer.eKeepOutLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartMechanicalFamily:
                    result = (RT_PCB.TV6_Layer)(57 + (((this.Number() < 16) ? this.Number() : 16) - 1));
                    break;
                case RT_PCB.TLayerPartition.ePartDrillDrawing:
                    result = RT_PCB.TV6_Layer.eDrillDrawing;
                    break;
                case RT_PCB.TLayerPartition.ePartMultilayer:
                    result = RT_PCB.TV6_Layer.eMultiLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartConnectLayer:
                    result = RT_PCB.TV6_Layer.eConnectLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartBackground:
                    result = RT_PCB.TV6_Layer.eBackground;
                    break;
                case RT_PCB.TLayerPartition.ePartDRCError:
                    result = RT_PCB.TV6_Layer.eDRCErrorMarkers;
                    break;
                case RT_PCB.TLayerPartition.ePartHighlight:
                    result = RT_PCB.TV6_Layer.eSelectLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartGridColor1:
                    result = RT_PCB.TV6_Layer.eVisibleGridOne;
                    break;
                case RT_PCB.TLayerPartition.ePartGridColor10:
                    result = RT_PCB.TV6_Layer.eVisibleGridTwo;
                    break;
                case RT_PCB.TLayerPartition.ePartPadHole:
                    result = RT_PCB.TV6_Layer.ePadHoleLayer;
                    break;
                case RT_PCB.TLayerPartition.ePartViaHole:
                    result = RT_PCB.TV6_Layer.eViaHoleLayer;
                    break;
                default:
                    throw new Exception("Assertion");
            }
            return result;
        }

        /// <summary>
        /// Classifies the layer into a TLayerPartition. Checks run from specific to general:
        /// electrical kinds first, then coverlay outlines before plain mechanical layers, then
        /// dielectric layers (which include the solder masks), then misc layers. A layer that
        /// matches none of these must be NoLayer; any other layer throws.
        /// </summary>
        public RT_PCB.TLayerPartition LayerPartition()
        {
            RT_PCB.TLayerPartition result = RT_PCB.TLayerPartition.ePartNone;
            if (this.IsElectricalLayer())
            {
                if (this.IsSignalLayer())
                {
                    if (this.IsTopLayer())
                    {
                        result = RT_PCB.TLayerPartition.ePartTop;
                    }
                    else if (this.IsBottomLayer())
                    {
                        result = RT_PCB.TLayerPartition.ePartBottom;
                    }
                    else
                    {
                        result = RT_PCB.TLayerPartition.ePartMid;
                    }
                }
                else if (this.IsInternalPlaneLayer())
                {
                    result = RT_PCB.TLayerPartition.ePartPlaneFamily;
                }
            }
            else if (this.IsCoverlayOutlineTopLayer())
            {
                result = RT_PCB.TLayerPartition.ePartTopCoverlayOutline;
            }
            else if (this.IsCoverlayOutlineBottomLayer())
            {
                result = RT_PCB.TLayerPartition.ePartBottomCoverlayOutline;
            }
            else if (this.IsMechanicalLayer())
            {
                result = RT_PCB.TLayerPartition.ePartMechanicalFamily;
            }
            else if (this.IsDielectricLayer())
            {
                // IsDielectricLayer counts solder masks, so they are classified here. Other
                // dielectric layers become ePartUnknown, which LayerPartitionToString and
                // SafeV6Layer do not accept.
                if (this.IsTopSolder())
                {
                    result = RT_PCB.TLayerPartition.ePartTopSolder;
                }
                else if (this.IsBottomSolder())
                {
                    result = RT_PCB.TLayerPartition.ePartBottomSolder;
                }
                else
                {
                    result = RT_PCB.TLayerPartition.ePartUnknown;
                }
            }
            else if (this.IsMiscLayer())
            {
                // V6-encoded misc layers are mapped by the low byte of ID. A value with no case
                // below leaves ePartNone.
                if (Flags == 0)
                {
                    switch ((RT_PCB.TV6_Layer)(byte)ID)
                    {
                        case RT_PCB.TV6_Layer.eTopOverlay:
                            result = RT_PCB.TLayerPartition.ePartTopOverlay;
                            break;
                        case RT_PCB.TV6_Layer.eBottomOverlay:
                            result = RT_PCB.TLayerPartition.ePartBottomOverlay;
                            break;
                        case RT_PCB.TV6_Layer.eTopPaste:
                            result = RT_PCB.TLayerPartition.ePartTopPaste;
                            break;
                        case RT_PCB.TV6_Layer.eBottomPaste:
                            result = RT_PCB.TLayerPartition.ePartBottomPaste;
                            break;
                        case RT_PCB.TV6_Layer.eTopSolder:
                            result = RT_PCB.TLayerPartition.ePartTopSolder;
                            break;
                        case RT_PCB.TV6_Layer.eBottomSolder:
                            result = RT_PCB.TLayerPartition.ePartBottomSolder;
                            break;
                        case RT_PCB.TV6_Layer.eDrillGuide:
                            result = RT_PCB.TLayerPartition.ePartDrillGuide;
                            break;
                        case RT_PCB.TV6_Layer.eKeepOutLayer:
                            result = RT_PCB.TLayerPartition.ePartKeepOut;
                            break;
                        case RT_PCB.TV6_Layer.eDrillDrawing:
                            result = RT_PCB.TLayerPartition.ePartDrillDrawing;
                            break;
                        case RT_PCB.TV6_Layer.eMultiLayer:
                            result = RT_PCB.TLayerPartition.ePartMultilayer;
                            break;
                        case RT_PCB.TV6_Layer.eConnectLayer:
                            result = RT_PCB.TLayerPartition.ePartConnectLayer;
                            break;
                        case RT_PCB.TV6_Layer.eBackground:
                            result = RT_PCB.TLayerPartition.ePartBackground;
                            break;
                        case RT_PCB.TV6_Layer.eDRCErrorMarkers:
                            result = RT_PCB.TLayerPartition.ePartDRCError;
                            break;
                        case RT_PCB.TV6_Layer.eSelectLayer:
                            result = RT_PCB.TLayerPartition.ePartHighlight;
                            break;
                        case RT_PCB.TV6_Layer.eVisibleGridOne:
                            result = RT_PCB.TLayerPartition.ePartGridColor1;
                            break;
                        case RT_PCB.TV6_Layer.eVisibleGridTwo:
                            result = RT_PCB.TLayerPartition.ePartGridColor10;
                            break;
                        case RT_PCB.TV6_Layer.ePadHoleLayer:
                            result = RT_PCB.TLayerPartition.ePartPadHole;
                            break;
                        case RT_PCB.TV6_Layer.eViaHoleLayer:
                            result = RT_PCB.TLayerPartition.ePartViaHole;
                            break;
                    }
                }
                else
                {
                    // With nonzero Flags, the low byte of ID is read directly as the partition
                    // value.
                    result = (RT_PCB.TLayerPartition)((byte)ID);
                }
            }
            else
            {
                // Reaching this branch with a real layer is treated as a broken invariant and
                // throws.
                if (!this.IsNoLayer())
                {
                    throw new Exception("Assertion");
                }
                result = RT_PCB.TLayerPartition.ePartNone;
            }
            return result;
        }

        /// <summary>
        /// Built through the TV6_Layer constructor, which stores eNoLayer as the raw ID.
        /// </summary>
        public static PCB.V7_Layer NoLayer()
        {
            return new PCB.V7_Layer(RT_PCB.TV6_Layer.eNoLayer);
        }

        /// <summary>
        /// Returns the same value as NoLayer.
        /// </summary>
        public static PCB.V7_Layer IgnoreLayer()
        {
            return PCB.V7_Layer.NoLayer();
        }

        /// <summary>
        /// Equivalent to IsNoLayer, since IgnoreLayer is NoLayer.
        /// </summary>
        public bool IsIgnoreLayer()
        {
            return ID == PCB.V7_Layer.IgnoreLayer().ID;
        }

        public static PCB.V7_Layer TopLayer()
        {
            return PCB.V7_Layer.SignalLayer(1UL);
        }

        /// <summary>
        /// Mid layer 1, that is SignalLayer(2). Like the other numbered accessors below, it builds
        /// a new instance on each call.
        /// </summary>
        public static PCB.V7_Layer MidLayer1()
        {
            return PCB.V7_Layer.MidLayer(1UL);
        }

        /// <summary>
        /// The IsMidLayerN checks compare ID only. They hold for layers built through the TV6_Layer
        /// constructor, the TLayerConstant constructor or the index factories alike.
        /// </summary>
        public bool IsMidLayer1()
        {
            return ID == PCB.V7_Layer.MidLayer1().ID;
        }

        public static PCB.V7_Layer MidLayer2()
        {
            return PCB.V7_Layer.MidLayer(2UL);
        }

        public bool IsMidLayer2()
        {
            return ID == PCB.V7_Layer.MidLayer2().ID;
        }

        public static PCB.V7_Layer MidLayer3()
        {
            return PCB.V7_Layer.MidLayer(3UL);
        }

        public bool IsMidLayer3()
        {
            return ID == PCB.V7_Layer.MidLayer3().ID;
        }

        public static PCB.V7_Layer MidLayer4()
        {
            return PCB.V7_Layer.MidLayer(4UL);
        }

        public bool IsMidLayer4()
        {
            return ID == PCB.V7_Layer.MidLayer4().ID;
        }

        public static PCB.V7_Layer MidLayer5()
        {
            return PCB.V7_Layer.MidLayer(5UL);
        }

        public bool IsMidLayer5()
        {
            return ID == PCB.V7_Layer.MidLayer5().ID;
        }

        public static PCB.V7_Layer MidLayer6()
        {
            return PCB.V7_Layer.MidLayer(6UL);
        }

        public bool IsMidLayer6()
        {
            return ID == PCB.V7_Layer.MidLayer6().ID;
        }

        public static PCB.V7_Layer MidLayer7()
        {
            return PCB.V7_Layer.MidLayer(7UL);
        }

        public bool IsMidLayer7()
        {
            return ID == PCB.V7_Layer.MidLayer7().ID;
        }

        public static PCB.V7_Layer MidLayer8()
        {
            return PCB.V7_Layer.MidLayer(8UL);
        }

        public bool IsMidLayer8()
        {
            return ID == PCB.V7_Layer.MidLayer8().ID;
        }

        public static PCB.V7_Layer MidLayer9()
        {
            return PCB.V7_Layer.MidLayer(9UL);
        }

        public bool IsMidLayer9()
        {
            return ID == PCB.V7_Layer.MidLayer9().ID;
        }

        /// <summary>
        /// MidLayer10 is SignalLayer(11), with ID eMidLayer1 + 9. The numbered accessors follow
        /// this n + 1 rule up to 30.
        /// </summary>
        public static PCB.V7_Layer MidLayer10()
        {
            return PCB.V7_Layer.MidLayer(10UL);
        }

        public bool IsMidLayer10()
        {
            return ID == PCB.V7_Layer.MidLayer10().ID;
        }

        public static PCB.V7_Layer MidLayer11()
        {
            return PCB.V7_Layer.MidLayer(11UL);
        }

        public bool IsMidLayer11()
        {
            return ID == PCB.V7_Layer.MidLayer11().ID;
        }

        public static PCB.V7_Layer MidLayer12()
        {
            return PCB.V7_Layer.MidLayer(12UL);
        }

        public bool IsMidLayer12()
        {
            return ID == PCB.V7_Layer.MidLayer12().ID;
        }

        public static PCB.V7_Layer MidLayer13()
        {
            return PCB.V7_Layer.MidLayer(13UL);
        }

        public bool IsMidLayer13()
        {
            return ID == PCB.V7_Layer.MidLayer13().ID;
        }

        public static PCB.V7_Layer MidLayer14()
        {
            return PCB.V7_Layer.MidLayer(14UL);
        }

        public bool IsMidLayer14()
        {
            return ID == PCB.V7_Layer.MidLayer14().ID;
        }

        public static PCB.V7_Layer MidLayer15()
        {
            return PCB.V7_Layer.MidLayer(15UL);
        }

        public bool IsMidLayer15()
        {
            return ID == PCB.V7_Layer.MidLayer15().ID;
        }

        public static PCB.V7_Layer MidLayer16()
        {
            return PCB.V7_Layer.MidLayer(16UL);
        }

        public bool IsMidLayer16()
        {
            return ID == PCB.V7_Layer.MidLayer16().ID;
        }

        public static PCB.V7_Layer MidLayer17()
        {
            return PCB.V7_Layer.MidLayer(17UL);
        }

        public bool IsMidLayer17()
        {
            return ID == PCB.V7_Layer.MidLayer17().ID;
        }

        public static PCB.V7_Layer MidLayer18()
        {
            return PCB.V7_Layer.MidLayer(18UL);
        }

        public bool IsMidLayer18()
        {
            return ID == PCB.V7_Layer.MidLayer18().ID;
        }

        public static PCB.V7_Layer MidLayer19()
        {
            return PCB.V7_Layer.MidLayer(19UL);
        }

        public bool IsMidLayer19()
        {
            return ID == PCB.V7_Layer.MidLayer19().ID;
        }

        public static PCB.V7_Layer MidLayer20()
        {
            return PCB.V7_Layer.MidLayer(20UL);
        }

        public bool IsMidLayer20()
        {
            return ID == PCB.V7_Layer.MidLayer20().ID;
        }

        public static PCB.V7_Layer MidLayer21()
        {
            return PCB.V7_Layer.MidLayer(21UL);
        }

        public bool IsMidLayer21()
        {
            return ID == PCB.V7_Layer.MidLayer21().ID;
        }

        public static PCB.V7_Layer MidLayer22()
        {
            return PCB.V7_Layer.MidLayer(22UL);
        }

        public bool IsMidLayer22()
        {
            return ID == PCB.V7_Layer.MidLayer22().ID;
        }

        public static PCB.V7_Layer MidLayer23()
        {
            return PCB.V7_Layer.MidLayer(23UL);
        }

        public bool IsMidLayer23()
        {
            return ID == PCB.V7_Layer.MidLayer23().ID;
        }

        public static PCB.V7_Layer MidLayer24()
        {
            return PCB.V7_Layer.MidLayer(24UL);
        }

        public bool IsMidLayer24()
        {
            return ID == PCB.V7_Layer.MidLayer24().ID;
        }

        public static PCB.V7_Layer MidLayer25()
        {
            return PCB.V7_Layer.MidLayer(25UL);
        }

        public bool IsMidLayer25()
        {
            return ID == PCB.V7_Layer.MidLayer25().ID;
        }

        public static PCB.V7_Layer MidLayer26()
        {
            return PCB.V7_Layer.MidLayer(26UL);
        }

        public bool IsMidLayer26()
        {
            return ID == PCB.V7_Layer.MidLayer26().ID;
        }

        public static PCB.V7_Layer MidLayer27()
        {
            return PCB.V7_Layer.MidLayer(27UL);
        }

        public bool IsMidLayer27()
        {
            return ID == PCB.V7_Layer.MidLayer27().ID;
        }

        public static PCB.V7_Layer MidLayer28()
        {
            return PCB.V7_Layer.MidLayer(28UL);
        }

        public bool IsMidLayer28()
        {
            return ID == PCB.V7_Layer.MidLayer28().ID;
        }

        public static PCB.V7_Layer MidLayer29()
        {
            return PCB.V7_Layer.MidLayer(29UL);
        }

        public bool IsMidLayer29()
        {
            return ID == PCB.V7_Layer.MidLayer29().ID;
        }

        /// <summary>
        /// MidLayer30 is SignalLayer(31), the last index mapped to a V6 mid member. There is no
        /// MidLayer31 accessor, and MidLayer(31) gives an extended signal layer instead.
        /// </summary>
        public static PCB.V7_Layer MidLayer30()
        {
            return PCB.V7_Layer.MidLayer(30UL);
        }

        /// <summary>
        /// An extended signal layer with ID 32 fails this and every other IsMidLayerN check while
        /// still passing IsMidLayer.
        /// </summary>
        public bool IsMidLayer30()
        {
            return ID == PCB.V7_Layer.MidLayer30().ID;
        }

        /// <summary>
        /// Returns SignalLayer(65535). The bottom layer is addressed by the top of the 16-bit index
        /// range, so its index does not depend on the number of mid layers.
        /// </summary>
        public static PCB.V7_Layer BottomLayer()
        {
            return PCB.V7_Layer.SignalLayer(65535UL);
        }

        /// <summary>
        /// Overlays, pastes, solder masks and the remaining single-purpose layers are plain V6 IDs
        /// with no Flags set in the initializer.
        /// </summary>
        public static PCB.V7_Layer TopOverlay()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eTopOverlay
            };
        }

        public bool IsTopOverlay()
        {
            return ID == PCB.V7_Layer.TopOverlay().ID;
        }

        public static PCB.V7_Layer BottomOverlay()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eBottomOverlay
            };
        }

        public bool IsBottomOverlay()
        {
            return ID == PCB.V7_Layer.BottomOverlay().ID;
        }

        public static PCB.V7_Layer TopPaste()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eTopPaste
            };
        }

        public bool IsTopPaste()
        {
            return ID == PCB.V7_Layer.TopPaste().ID;
        }

        public static PCB.V7_Layer BottomPaste()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eBottomPaste
            };
        }

        public bool IsBottomPaste()
        {
            return ID == PCB.V7_Layer.BottomPaste().ID;
        }

        /// <summary>
        /// CoverlayOutlineLayer(int, V7_Layer) accepts this layer or BottomSolder to pick a side.
        /// IsDielectricLayer counts both as dielectric.
        /// </summary>
        public static PCB.V7_Layer TopSolder()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eTopSolder
            };
        }

        public bool IsTopSolder()
        {
            return ID == PCB.V7_Layer.TopSolder().ID;
        }

        public static PCB.V7_Layer BottomSolder()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eBottomSolder
            };
        }

        public bool IsBottomSolder()
        {
            return ID == PCB.V7_Layer.BottomSolder().ID;
        }

        /// <summary>
        /// InternalPlane1 through InternalPlane16 cover InternalPlaneLayer's V6 range. Planes from
        /// 17 up exist only as extended layers and have no accessor.
        /// </summary>
        public static PCB.V7_Layer InternalPlane1()
        {
            return PCB.V7_Layer.InternalPlaneLayer(1UL);
        }

        public bool IsInternalPlane1()
        {
            return ID == PCB.V7_Layer.InternalPlane1().ID;
        }

        public static PCB.V7_Layer InternalPlane2()
        {
            return PCB.V7_Layer.InternalPlaneLayer(2UL);
        }

        public bool IsInternalPlane2()
        {
            return ID == PCB.V7_Layer.InternalPlane2().ID;
        }

        public static PCB.V7_Layer InternalPlane3()
        {
            return PCB.V7_Layer.InternalPlaneLayer(3UL);
        }

        public bool IsInternalPlane3()
        {
            return ID == PCB.V7_Layer.InternalPlane3().ID;
        }

        public static PCB.V7_Layer InternalPlane4()
        {
            return PCB.V7_Layer.InternalPlaneLayer(4UL);
        }

        public bool IsInternalPlane4()
        {
            return ID == PCB.V7_Layer.InternalPlane4().ID;
        }

        public static PCB.V7_Layer InternalPlane5()
        {
            return PCB.V7_Layer.InternalPlaneLayer(5UL);
        }

        public bool IsInternalPlane5()
        {
            return ID == PCB.V7_Layer.InternalPlane5().ID;
        }

        public static PCB.V7_Layer InternalPlane6()
        {
            return PCB.V7_Layer.InternalPlaneLayer(6UL);
        }

        public bool IsInternalPlane6()
        {
            return ID == PCB.V7_Layer.InternalPlane6().ID;
        }

        public static PCB.V7_Layer InternalPlane7()
        {
            return PCB.V7_Layer.InternalPlaneLayer(7UL);
        }

        public bool IsInternalPlane7()
        {
            return ID == PCB.V7_Layer.InternalPlane7().ID;
        }

        public static PCB.V7_Layer InternalPlane8()
        {
            return PCB.V7_Layer.InternalPlaneLayer(8UL);
        }

        public bool IsInternalPlane8()
        {
            return ID == PCB.V7_Layer.InternalPlane8().ID;
        }

        public static PCB.V7_Layer InternalPlane9()
        {
            return PCB.V7_Layer.InternalPlaneLayer(9UL);
        }

        public bool IsInternalPlane9()
        {
            return ID == PCB.V7_Layer.InternalPlane9().ID;
        }

        public static PCB.V7_Layer InternalPlane10()
        {
            return PCB.V7_Layer.InternalPlaneLayer(10UL);
        }

        public bool IsInternalPlane10()
        {
            return ID == PCB.V7_Layer.InternalPlane10().ID;
        }

        public static PCB.V7_Layer InternalPlane11()
        {
            return PCB.V7_Layer.InternalPlaneLayer(11UL);
        }

        public bool IsInternalPlane11()
        {
            return ID == PCB.V7_Layer.InternalPlane11().ID;
        }

        public static PCB.V7_Layer InternalPlane12()
        {
            return PCB.V7_Layer.InternalPlaneLayer(12UL);
        }

        public bool IsInternalPlane12()
        {
            return ID == PCB.V7_Layer.InternalPlane12().ID;
        }

        public static PCB.V7_Layer InternalPlane13()
        {
            return PCB.V7_Layer.InternalPlaneLayer(13UL);
        }

        public bool IsInternalPlane13()
        {
            return ID == PCB.V7_Layer.InternalPlane13().ID;
        }

        public static PCB.V7_Layer InternalPlane14()
        {
            return PCB.V7_Layer.InternalPlaneLayer(14UL);
        }

        public bool IsInternalPlane14()
        {
            return ID == PCB.V7_Layer.InternalPlane14().ID;
        }

        public static PCB.V7_Layer InternalPlane15()
        {
            return PCB.V7_Layer.InternalPlaneLayer(15UL);
        }

        public bool IsInternalPlane15()
        {
            return ID == PCB.V7_Layer.InternalPlane15().ID;
        }

        /// <summary>
        /// Last V6 plane. InternalPlaneLayer(17) gives an extended plane with Flags 260 that no
        /// IsInternalPlaneN check matches.
        /// </summary>
        public static PCB.V7_Layer InternalPlane16()
        {
            return PCB.V7_Layer.InternalPlaneLayer(16UL);
        }

        public bool IsInternalPlane16()
        {
            return ID == PCB.V7_Layer.InternalPlane16().ID;
        }

        public static PCB.V7_Layer DrillGuide()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eDrillGuide
            };
        }

        public bool IsDrillGuide()
        {
            return ID == PCB.V7_Layer.DrillGuide().ID;
        }

        public static PCB.V7_Layer KeepOutLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eKeepOutLayer
            };
        }

        public bool IsKeepOutLayer()
        {
            return ID == PCB.V7_Layer.KeepOutLayer().ID;
        }

        /// <summary>
        /// Sets the V6 ID directly. MechanicalLayer(1) yields the same ID, so a layer built either
        /// way passes IsMechanical1.
        /// </summary>
        public static PCB.V7_Layer Mechanical1()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical1
            };
        }

        public bool IsMechanical1()
        {
            return ID == PCB.V7_Layer.Mechanical1().ID;
        }

        public static PCB.V7_Layer Mechanical2()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical2
            };
        }

        public bool IsMechanical2()
        {
            return ID == PCB.V7_Layer.Mechanical2().ID;
        }

        public static PCB.V7_Layer Mechanical3()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical3
            };
        }

        public bool IsMechanical3()
        {
            return ID == PCB.V7_Layer.Mechanical3().ID;
        }

        public static PCB.V7_Layer Mechanical4()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical4
            };
        }

        public bool IsMechanical4()
        {
            return ID == PCB.V7_Layer.Mechanical4().ID;
        }

        public static PCB.V7_Layer Mechanical5()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical5
            };
        }

        public bool IsMechanical5()
        {
            return ID == PCB.V7_Layer.Mechanical5().ID;
        }

        public static PCB.V7_Layer Mechanical6()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical6
            };
        }

        public bool IsMechanical6()
        {
            return ID == PCB.V7_Layer.Mechanical6().ID;
        }

        public static PCB.V7_Layer Mechanical7()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical7
            };
        }

        public bool IsMechanical7()
        {
            return ID == PCB.V7_Layer.Mechanical7().ID;
        }

        public static PCB.V7_Layer Mechanical8()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical8
            };
        }

        public bool IsMechanical8()
        {
            return ID == PCB.V7_Layer.Mechanical8().ID;
        }

        public static PCB.V7_Layer Mechanical9()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical9
            };
        }

        public bool IsMechanical9()
        {
            return ID == PCB.V7_Layer.Mechanical9().ID;
        }

        public static PCB.V7_Layer Mechanical10()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical10
            };
        }

        public bool IsMechanical10()
        {
            return ID == PCB.V7_Layer.Mechanical10().ID;
        }

        public static PCB.V7_Layer Mechanical11()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical11
            };
        }

        public bool IsMechanical11()
        {
            return ID == PCB.V7_Layer.Mechanical11().ID;
        }

        public static PCB.V7_Layer Mechanical12()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical12
            };
        }

        public bool IsMechanical12()
        {
            return ID == PCB.V7_Layer.Mechanical12().ID;
        }

        public static PCB.V7_Layer Mechanical13()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical13
            };
        }

        public bool IsMechanical13()
        {
            return ID == PCB.V7_Layer.Mechanical13().ID;
        }

        public static PCB.V7_Layer Mechanical14()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical14
            };
        }

        public bool IsMechanical14()
        {
            return ID == PCB.V7_Layer.Mechanical14().ID;
        }

        public static PCB.V7_Layer Mechanical15()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical15
            };
        }

        public bool IsMechanical15()
        {
            return ID == PCB.V7_Layer.Mechanical15().ID;
        }

        /// <summary>
        /// Last V6 mechanical layer. Extended mechanical layers from MechanicalLayer(17) upward,
        /// coverlay outlines included, match none of the IsMechanicalN checks.
        /// </summary>
        public static PCB.V7_Layer Mechanical16()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMechanical16
            };
        }

        public bool IsMechanical16()
        {
            return ID == PCB.V7_Layer.Mechanical16().ID;
        }

        public static PCB.V7_Layer DrillDrawing()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eDrillDrawing
            };
        }

        public bool IsDrillDrawing()
        {
            return ID == PCB.V7_Layer.DrillDrawing().ID;
        }

        /// <summary>
        /// IsOnSignalLayers counts this layer alongside the signal layers.
        /// </summary>
        public static PCB.V7_Layer MultiLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eMultiLayer
            };
        }

        public bool IsMultiLayer()
        {
            return ID == PCB.V7_Layer.MultiLayer().ID;
        }

        public static PCB.V7_Layer ConnectLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eConnectLayer
            };
        }

        public bool IsConnectLayer()
        {
            return ID == PCB.V7_Layer.ConnectLayer().ID;
        }

        public static PCB.V7_Layer BackGroundLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eBackground
            };
        }

        public bool IsBackGroundLayer()
        {
            return ID == PCB.V7_Layer.BackGroundLayer().ID;
        }

        public static PCB.V7_Layer DRCErrorLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eDRCErrorMarkers
            };
        }

        public bool IsDRCErrorLayer()
        {
            return ID == PCB.V7_Layer.DRCErrorLayer().ID;
        }

        /// <summary>
        /// DRCDetailLayer sets no ID itself, so this compares with whatever ID the base reports for
        /// Flags 1 and Species 26.
        /// </summary>
        public bool IsDRCDetailLayer()
        {
            return ID == PCB.V7_Layer.DRCDetailLayer().ID;
        }

        public static PCB.V7_Layer HighlightLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eSelectLayer
            };
        }

        public bool IsHighlightLayer()
        {
            return ID == PCB.V7_Layer.HighlightLayer().ID;
        }

        public static PCB.V7_Layer GridColor1()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eVisibleGridOne
            };
        }

        public bool IsGridColor1()
        {
            return ID == PCB.V7_Layer.GridColor1().ID;
        }

        public static PCB.V7_Layer GridColor10()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eVisibleGridTwo
            };
        }

        public bool IsGridColor10()
        {
            return ID == PCB.V7_Layer.GridColor10().ID;
        }

        public static PCB.V7_Layer PadHoleLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.ePadHoleLayer
            };
        }

        public bool IsPadHoleLayer()
        {
            return ID == PCB.V7_Layer.PadHoleLayer().ID;
        }

        public static PCB.V7_Layer ViaHoleLayer()
        {
            return new PCB.V7_Layer
            {
                ID = (uint)RT_PCB.TV6_Layer.eViaHoleLayer
            };
        }

        public bool IsViaHoleLayer()
        {
            return ID == PCB.V7_Layer.ViaHoleLayer().ID;
        }

        /// <summary>
        /// Covers top copper, overlay, paste and solder mask; mechanical and coverlay layers are
        /// not included.
        /// </summary>
        public bool IsTopSideLayer()
        {
            return this.IsTopLayer() || this.IsTopOverlay() || this.IsTopPaste() || this.IsTopSolder();
        }

        public bool IsBottomSideLayer()
        {
            return this.IsBottomLayer() || this.IsBottomOverlay() || this.IsBottomPaste() || this.IsBottomSolder();
        }

        /// Returns the layer that is the "parent" of the given layer in the layer hierarchy.
        public PCB.V7_Layer Parent()
        {
            // Starts from NoLayer and picks the parent by raw ID. The listed IDs form chains: 2 to
            // 31 go to 16908288, whose parent is 16842752; 1 and 32 go straight to 16842752. 39 to
            // 54 go to 17039360, and both 16842752 and 17039360 go to 16777216. 57 to 72 go to
            // 67108864. 16777216, 67108864 and the other listed IDs go to 4294901760. IDs not
            // listed fall to predicate checks in the default branch.
            PCB.V7_Layer result = new PCB.V7_Layer(RT_PCB.TLayerConstant.eNoLayer);
            switch (ID)
            {
                // ID 0 maps to 4294901760, and 4294901760 maps back to 0. Repeated Parent calls
                // starting from either value therefore alternate between them.
                case 0u:
                    result.ID = 4294901760u;
                    break;
                case 1u:
                // 1 and 32 sit one level above 2 to 31, sharing the parent that 16908288 itself
                // has.
                case 32u:
                    result.ID = 16842752u;
                    break;
                case 2u: case 3u: case 4u: case 5u: case 6u: case 7u: case 8u: case 9u: case 10u: case 11u:
                case 12u: case 13u: case 14u: case 15u: case 16u: case 17u: case 18u: case 19u: case 20u: case 21u:
                case 22u: case 23u: case 24u: case 25u: case 26u: case 27u: case 28u: case 29u: case 30u: case 31u:
                    result.ID = 16908288u;
                    break;
                case 33u: case 34u: case 35u: case 36u: case 37u: case 38u:
                case 55u: case 56u:
                case 73u: case 74u: case 75u: case 76u: case 77u: case 78u: case 79u: case 80u: case 81u: case 82u:
                // 16777216 and 67108864, which are targets of other cases, themselves map to
                // 4294901760.
                case 16777216u:
                case 67108864u:
                    result.ID = 4294901760u;
                    break;
                case 39u: case 40u: case 41u: case 42u: case 43u: case 44u: case 45u: case 46u:
                case 47u: case 48u: case 49u: case 50u: case 51u: case 52u: case 53u: case 54u:
                    result.ID = 17039360u;
                    break;
                case 57u: case 58u: case 59u: case 60u: case 61u: case 62u: case 63u: case 64u:
                case 65u: case 66u: case 67u: case 68u: case 69u: case 70u: case 71u: case 72u:
                    result.ID = 67108864u;
                    break;
                case 16842752u:
                case 17039360u:
                    result.ID = 16777216u;
                    break;
                case 16908288u:
                    result.ID = 16842752u;
                    break;
                case 4294901760u:
                    result.ID = 0u;
                    break;
                default:
                    // Default branch for IDs not listed above, such as extended layers. Top and
                    // bottom are checked before mid. Families map to the next family up: mid to
                    // signal, signal and planes to electrical, electrical and mechanical to all.
                    // Any other misc layer goes to AllLayers, and a layer matching nothing keeps
                    // NoLayer.
                    if (this.IsTopLayer() || this.IsBottomLayer())
                    {
                        // Assigning a new instance replaces the NoLayer result built at the start.
                        result = PCB.V7_Layer.SignalLayerFamily();
                    }
                    else if (this.IsMidLayer())
                    {
                        result = PCB.V7_Layer.MidLayerFamily();
                    }
                    else if (this.IsMechanicalLayer())
                    {
                        result = PCB.V7_Layer.MechanicalLayerFamily();
                    }
                    else if (this.IsElectricalLayerFamily())
                    {
                        result = PCB.V7_Layer.AllLayers();
                    }
                    else if (this.IsSignalLayerFamily())
                    {
                        result = PCB.V7_Layer.ElectricalLayerFamily();
                    }
                    else if (this.IsMidLayerFamily())
                    {
                        result = PCB.V7_Layer.SignalLayerFamily();
                    }
                    else if (this.IsInternalPlaneLayerFamily())
                    {
                        result = PCB.V7_Layer.ElectricalLayerFamily();
                    }
                    else if (this.IsMechanicalLayerFamily())
                    {
                        result = PCB.V7_Layer.AllLayers();
                    }
                    else if (this.IsInternalPlaneLayer())
                    {
                        result = PCB.V7_Layer.InternalPlaneLayerFamily();
                    }
                    else if (this.IsMiscLayer())
                    {
                        result = PCB.V7_Layer.AllLayers();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Signal layers plus the multi layer.
        /// </summary>
        public bool IsOnSignalLayers()
        {
            return this.IsSignalLayer() || this.IsMultiLayer();
        }

        /// <summary>
        /// InSignalLayers and the other In... methods below are aliases of the matching Is...
        /// predicates.
        /// </summary>
        public bool InSignalLayers()
        {
            return this.IsSignalLayer();
        }

        public bool InInternalPlanes()
        {
            return this.IsInternalPlaneLayer();
        }

        public bool InMechanicalLayers()
        {
            return this.IsMechanicalLayer();
        }

        public bool InElectricalLayers()
        {
            return this.IsElectricalLayer();
        }

        public bool InDielectricLayers()
        {
            return this.IsDielectricLayer();
        }

        /// <summary>
        /// Family layers are excluded. Otherwise Flags 513 from DielectricLayer qualifies, and so
        /// does either solder mask.
        /// </summary>
        public bool IsDielectricLayer()
        {
            return !this.IsFamilyLayer() && (Flags == 513 || this.IsSolderMaskLayer());
        }

        /// <summary>
        /// Paste masks are not counted as dielectric, unlike solder masks.
        /// </summary>
        public bool IsPasteMaskLayer()
        {
            return this.IsTopPaste() || this.IsBottomPaste();
        }

        public bool IsSolderMaskLayer()
        {
            return this.IsTopSolder() || this.IsBottomSolder();
        }

        public bool InMultiLayers()
        {
            return this.IsMultiLayer();
        }

        /// <summary>
        /// Drill guide or drill drawing; pad and via hole layers are not included.
        /// </summary>
        public bool IsDrillLayer()
        {
            return this.IsDrillGuide() || this.IsDrillDrawing();
        }

        public bool IsTopPadMasterPlot()
        {
            return ID == PCB.V7_Layer.TopPadMasterPlot().ID;
        }

        public bool IsBottomPadMasterPlot()
        {
            return ID == PCB.V7_Layer.BottomPadMasterPlot().ID;
        }

        /// <summary>
        /// True for either pad master plot.
        /// </summary>
        public bool IsPadMasterPlot()
        {
            return this.IsTopPadMasterPlot() || this.IsBottomPadMasterPlot();
        }

        /// <summary>
        /// Converts through the TV6_Layer constructor and returns the raw Data. Unknown enum values
        /// give the Data of a layer with ID 0.
        /// </summary>
        public static Basic.TV7_Layer V6ToV7(RT_PCB.TV6_Layer v6layer)
        {
            PCB.V7_Layer v7_Layer = new PCB.V7_Layer(v6layer);
            return v7_Layer.Data;
        }

        /// <summary>
        /// Wraps the raw value and reads the low byte of ID as the enum, with no clamping or
        /// partition mapping, so ID 300 becomes 44. SafeV6Layer is the mapping that clamps extended
        /// indices instead.
        /// </summary>
        public static RT_PCB.TV6_Layer V7ToV6(Basic.TV7_Layer v7layer)
        {
            PCB.V7_Layer v7_Layer = new PCB.V7_Layer(v7layer);
            return (RT_PCB.TV6_Layer)(byte)v7_Layer.ID;
        }
    }
}
