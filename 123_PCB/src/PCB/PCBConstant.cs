/*
 * Collects named groupings of board layers from two enumerations, TV6_Layer and TLayerPartition,
 * and offers each grouping both as a plain array and as a set object. Some arrays are written out
 * in this class, and the rest are read from Consts each time their property is accessed. The
 * static constructor runs once, before the first use of any member. It turns each array into a
 * TLayerPartitionSet or TV6_LayerSet and stores the result either in a private field behind a
 * read-only property or in a public auto-property. The arrays are field initializers, so they are
 * already filled when the constructor body reads them.
 */
using RT_PCB;

namespace PCB
{
    /// <summary>
    /// Has only static members, so all of its state is shared by every caller.
    /// </summary>
    public class PCBConstant
    {
        /// <summary>
        /// Backing fields for the read-only V7 set getters below. These explicit null initializers
        /// run before the static constructor body, which then replaces each one with a built set.
        /// </summary>
        private static TLayerPartitionSet ver7FullLayerSet = null;
        private static TLayerPartitionSet ver7AllLayersSet = null;
        private static TLayerPartitionSet ver7SignalLayersSet = null;
        private static TLayerPartitionSet ver7NonEditableLayersSet = null;
        private static TLayerPartitionSet ver7EditableLayersSet = null;
        private static TLayerPartitionSet ver7InternalPlanesSet = null;
        private static TLayerPartitionSet ver7InternalPlaneLayersSet = null;

        /// <summary>
        /// Set forms of the two TV6_Layer arrays declared further down, built from ver6AllLayers
        /// and ver6xAllLayers respectively.
        /// </summary>
        private static TV6_LayerSet ver6AllLayersSet = null;
        private static TV6_LayerSet ver6xAllLayersSet = null;

        /// <summary>
        /// Built from the four-entry ver7ElectricalLayers array declared in this class, not from
        /// Consts.
        /// </summary>
        private static TLayerPartitionSet ver7ElectricalLayersSet = null;

        /// <summary>
        /// These TV6_Layer sets are built from arrays that the V6 array properties read from
        /// Consts.
        /// </summary>
        private static TV6_LayerSet ver6SignalLayersSet = null; 
        private static TV6_LayerSet ver6MultiLayersSet = null;
        private static TV6_LayerSet ver6MechanicalLayersSet = null;
        /// <summary>
        /// Backs V6cMidLayersSet. Its name lacks the ver prefix of its neighbours, so a search for
        /// ver6 fields will not find it.
        /// </summary>
        private static TV6_LayerSet v6cMidLayersSet = null;
        private static TV6_LayerSet ver6InternalPlanesSet = null;
        private static TV6_LayerSet ver6OverlayLayersSet = null;
        private static TV6_LayerSet ver6SolderMaskLayersSet = null;


        /// <summary>
        /// Holds 75 entries: TopLayer, MidLayer1–30, BottomLayer, the six overlay, paste and solder
        /// layers, InternalPlane1–16, DrillGuide, KeepOutLayer, Mechanical1–16, DrillDrawing,
        /// MultiLayer and ConnectLayer. V6AllLayers returns this same array instance, so a caller
        /// writing into it changes what every later reader of the property sees.
        /// </summary>
        private static TV6_Layer[] ver6AllLayers = { TV6_Layer.eTopLayer, TV6_Layer.eMidLayer1, TV6_Layer.eMidLayer2, TV6_Layer.eMidLayer3, TV6_Layer.eMidLayer4, TV6_Layer.eMidLayer5, TV6_Layer.eMidLayer6,
                                                    TV6_Layer.eMidLayer7, TV6_Layer.eMidLayer8, TV6_Layer.eMidLayer9, TV6_Layer.eMidLayer10, TV6_Layer.eMidLayer11, TV6_Layer.eMidLayer12, TV6_Layer.eMidLayer13,
                                                    TV6_Layer.eMidLayer14, TV6_Layer.eMidLayer15, TV6_Layer.eMidLayer16, TV6_Layer.eMidLayer17, TV6_Layer.eMidLayer18, TV6_Layer.eMidLayer19, TV6_Layer.eMidLayer20,
                                                    TV6_Layer.eMidLayer21, TV6_Layer.eMidLayer22, TV6_Layer.eMidLayer23, TV6_Layer.eMidLayer24, TV6_Layer.eMidLayer25, TV6_Layer.eMidLayer26, TV6_Layer.eMidLayer27,
                                                    TV6_Layer.eMidLayer28, TV6_Layer.eMidLayer29, TV6_Layer.eMidLayer30, TV6_Layer.eBottomLayer, TV6_Layer.eTopOverlay, TV6_Layer.eBottomOverlay, TV6_Layer.eTopPaste,
                                                    TV6_Layer.eBottomPaste, TV6_Layer.eTopSolder, TV6_Layer.eBottomSolder, TV6_Layer.eInternalPlane1, TV6_Layer.eInternalPlane2, TV6_Layer.eInternalPlane3, 
                                                    TV6_Layer.eInternalPlane4, TV6_Layer.eInternalPlane5, TV6_Layer.eInternalPlane6, TV6_Layer.eInternalPlane7, TV6_Layer.eInternalPlane8, TV6_Layer.eInternalPlane9, 
                                                    TV6_Layer.eInternalPlane10, TV6_Layer.eInternalPlane11, TV6_Layer.eInternalPlane12, TV6_Layer.eInternalPlane13, TV6_Layer.eInternalPlane14, TV6_Layer.eInternalPlane15,
                                                    TV6_Layer.eInternalPlane16, TV6_Layer.eDrillGuide, TV6_Layer.eKeepOutLayer, TV6_Layer.eMechanical1, TV6_Layer.eMechanical2,  TV6_Layer.eMechanical3, TV6_Layer.eMechanical4,                                            
                                                    TV6_Layer.eMechanical5, TV6_Layer.eMechanical6, TV6_Layer.eMechanical7, TV6_Layer.eMechanical8, TV6_Layer.eMechanical9, TV6_Layer.eMechanical10, TV6_Layer.eMechanical11,           
                                                    TV6_Layer.eMechanical12, TV6_Layer.eMechanical13, TV6_Layer.eMechanical14, TV6_Layer.eMechanical15, TV6_Layer.eMechanical16, TV6_Layer.eDrillDrawing,
                                                    TV6_Layer.eMultiLayer, TV6_Layer.eConnectLayer }; 

        /// <summary>
        /// Holds the same entries in the same order as ver6AllLayers but stops at MultiLayer,
        /// giving 74 entries. ConnectLayer is the only layer left out. Keep the two lists in step
        /// when adding a layer to either one.
        /// </summary>
        private static TV6_Layer[] ver6xAllLayers = { TV6_Layer.eTopLayer, TV6_Layer.eMidLayer1, TV6_Layer.eMidLayer2, TV6_Layer.eMidLayer3, TV6_Layer.eMidLayer4, TV6_Layer.eMidLayer5, TV6_Layer.eMidLayer6,
                                                    TV6_Layer.eMidLayer7, TV6_Layer.eMidLayer8, TV6_Layer.eMidLayer9, TV6_Layer.eMidLayer10, TV6_Layer.eMidLayer11, TV6_Layer.eMidLayer12, TV6_Layer.eMidLayer13,
                                                    TV6_Layer.eMidLayer14, TV6_Layer.eMidLayer15, TV6_Layer.eMidLayer16, TV6_Layer.eMidLayer17, TV6_Layer.eMidLayer18, TV6_Layer.eMidLayer19, TV6_Layer.eMidLayer20,
                                                    TV6_Layer.eMidLayer21, TV6_Layer.eMidLayer22, TV6_Layer.eMidLayer23, TV6_Layer.eMidLayer24, TV6_Layer.eMidLayer25, TV6_Layer.eMidLayer26, TV6_Layer.eMidLayer27,
                                                    TV6_Layer.eMidLayer28, TV6_Layer.eMidLayer29, TV6_Layer.eMidLayer30, TV6_Layer.eBottomLayer, TV6_Layer.eTopOverlay, TV6_Layer.eBottomOverlay, TV6_Layer.eTopPaste,
                                                    TV6_Layer.eBottomPaste, TV6_Layer.eTopSolder, TV6_Layer.eBottomSolder, TV6_Layer.eInternalPlane1, TV6_Layer.eInternalPlane2, TV6_Layer.eInternalPlane3,
                                                    TV6_Layer.eInternalPlane4, TV6_Layer.eInternalPlane5, TV6_Layer.eInternalPlane6, TV6_Layer.eInternalPlane7, TV6_Layer.eInternalPlane8, TV6_Layer.eInternalPlane9,
                                                    TV6_Layer.eInternalPlane10, TV6_Layer.eInternalPlane11, TV6_Layer.eInternalPlane12, TV6_Layer.eInternalPlane13, TV6_Layer.eInternalPlane14, TV6_Layer.eInternalPlane15,
                                                    TV6_Layer.eInternalPlane16, TV6_Layer.eDrillGuide, TV6_Layer.eKeepOutLayer, TV6_Layer.eMechanical1, TV6_Layer.eMechanical2,  TV6_Layer.eMechanical3, TV6_Layer.eMechanical4, 
                                                    TV6_Layer.eMechanical5, TV6_Layer.eMechanical6, TV6_Layer.eMechanical7, TV6_Layer.eMechanical8, TV6_Layer.eMechanical9, TV6_Layer.eMechanical10, TV6_Layer.eMechanical11,
                                                    TV6_Layer.eMechanical12, TV6_Layer.eMechanical13, TV6_Layer.eMechanical14, TV6_Layer.eMechanical15, TV6_Layer.eMechanical16, TV6_Layer.eDrillDrawing,
                                                    TV6_Layer.eMultiLayer };


        /// <summary>
        /// Holds 27 entries: the generic eConductor, conductor Top and M1–M3, MultiLayer, both
        /// silkscreens, Mechanical1–16, KeepOut, DrillGuide and DrillDrawing. Unlike
        /// ver7EditableLayers, it includes eConductor, Mechanical9–16 and the keep-out and drill
        /// partitions.
        /// </summary>
        private static TLayerPartition[] ver7FullLayers = { TLayerPartition.eConductor, TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2, TLayerPartition.eConductor_M3, 
                                            TLayerPartition.eMultiLayer, TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom,
                                            TLayerPartition.eMechanical1, TLayerPartition.eMechanical2, TLayerPartition.eMechanical3, TLayerPartition.eMechanical4, 
                                            TLayerPartition.eMechanical5, TLayerPartition.eMechanical6, TLayerPartition.eMechanical7, TLayerPartition.eMechanical8, TLayerPartition.eMechanical9,
                                            TLayerPartition.eMechanical10, TLayerPartition.eMechanical11, TLayerPartition.eMechanical12, TLayerPartition.eMechanical13, TLayerPartition.eMechanical14,
                                            TLayerPartition.eMechanical15, TLayerPartition.eMechanical16, TLayerPartition.eKeepOut, TLayerPartition.eDrillGuide, TLayerPartition.eDrillDrawing };

        /// <summary>
        /// Holds 15 entries: conductor Top and M1–M3, MultiLayer, both silkscreens and
        /// Mechanical1–8. Mechanical9–16, KeepOut, DrillGuide, DrillDrawing and the generic
        /// eConductor are not listed.
        /// </summary>
        private static TLayerPartition[] ver7EditableLayers = { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2, 
                                            TLayerPartition.eConductor_M3, TLayerPartition.eMultiLayer, TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom, 
                                            TLayerPartition.eMechanical1, TLayerPartition.eMechanical2, TLayerPartition.eMechanical3, TLayerPartition.eMechanical4, 
                                            TLayerPartition.eMechanical5, TLayerPartition.eMechanical6, TLayerPartition.eMechanical7, TLayerPartition.eMechanical8 };   

        /// <summary>
        /// Lists only the four named conductor partitions. The generic eConductor, which
        /// ver7FullLayers and ver7MiscLayers carry, is not included.
        /// </summary>
        private static TLayerPartition[] ver7ElectricalLayers = { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2, TLayerPartition.eConductor_M3 };

        /// <summary>
        /// Feeds both V7SilkscreenLayersSet and SilkscreenLayersSet in the static constructor.
        /// </summary>
        private static TLayerPartition[] ver7SilkscreenLayers =  { TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom };
        /// <summary>
        /// Stops at eConductor_M2. eConductor_M3, which ver7ElectricalLayers includes, is absent
        /// here.
        /// </summary>
        private static TLayerPartition[] ver7cWidthRuleLayers =  { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2 };
        /// <summary>
        /// Holds the same three partitions as ver7cWidthRuleLayers but is a separate array, so
        /// editing one list leaves the other unchanged.
        /// </summary>
        private static TLayerPartition[] ver7PadstackLayers =  { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2 };
        
        /// <summary>
        /// Holds 22 entries: ver7FullLayers with conductor Top, M1–M3 and MultiLayer removed. It
        /// keeps the generic eConductor, both silkscreens, all sixteen mechanical partitions,
        /// KeepOut and the two drill partitions. As a check, 27 full entries minus 5 removed gives
        /// 22.
        /// </summary>
        private static TLayerPartition[] ver7MiscLayers =  { TLayerPartition.eConductor, TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom,
                                                TLayerPartition.eMechanical1, TLayerPartition.eMechanical2, TLayerPartition.eMechanical3, TLayerPartition.eMechanical4, 
                                                TLayerPartition.eMechanical5, TLayerPartition.eMechanical6, TLayerPartition.eMechanical7, TLayerPartition.eMechanical8, TLayerPartition.eMechanical9, 
                                                TLayerPartition.eMechanical10, TLayerPartition.eMechanical11, TLayerPartition.eMechanical12, TLayerPartition.eMechanical13, TLayerPartition.eMechanical14, 
                                                TLayerPartition.eMechanical15, TLayerPartition.eMechanical16, TLayerPartition.eKeepOut, TLayerPartition.eDrillGuide, TLayerPartition.eDrillDrawing };
        /// <summary>
        /// Holds 14 entries: conductor Top, M1 and M2 (not M3), MultiLayer, both silkscreens and
        /// Mechanical1–8. The mechanical entries appear as 3, 4, 1, 2, 5, 7, 8, 6, so code that
        /// walks V7PolygonLayers in order meets them in that sequence rather than numerically.
        /// </summary>
        private static TLayerPartition[] ver7PolygonLayers = { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2, TLayerPartition.eMultiLayer,
                                            TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom, TLayerPartition.eMechanical3, TLayerPartition.eMechanical4, TLayerPartition.eMechanical1,
                                            TLayerPartition.eMechanical2, TLayerPartition.eMechanical5, TLayerPartition.eMechanical7, TLayerPartition.eMechanical8, TLayerPartition.eMechanical6 };
        /// <summary>
        /// Holds 9 entries: all four named conductor partitions, both silkscreens, and of the
        /// mechanical partitions only Mechanical3, Mechanical4 and Mechanical9.
        /// </summary>
        private static TLayerPartition[] ver7ActiveIn3D = { TLayerPartition.eConductor_Top, TLayerPartition.eConductor_M1, TLayerPartition.eConductor_M2, TLayerPartition.eConductor_M3, 
                                      TLayerPartition.eSilkscreen_Top, TLayerPartition.eSilkscreen_Bottom, TLayerPartition.eMechanical3, TLayerPartition.eMechanical4, TLayerPartition.eMechanical9 };

        /// <summary>
        /// Read-only views of the private set fields. With no setter, outside code cannot replace
        /// these sets, unlike the settable auto-properties further down.
        /// </summary>
        public static TLayerPartitionSet V7FullLayerSet  { get { return ver7FullLayerSet; } }
        public static TLayerPartitionSet V7AllLayersSet  { get { return ver7AllLayersSet; } }
        public static TLayerPartitionSet V7SignalLayersSet  { get { return ver7SignalLayersSet; } }
        public static TLayerPartitionSet V7NonEditableLayersSet { get { return ver7NonEditableLayersSet; } }
        public static TLayerPartitionSet V7EditableLayersSet  { get { return ver7EditableLayersSet; } }
        public static TLayerPartitionSet V7InternalPlanesSet  { get { return ver7InternalPlanesSet; } }
        public static TLayerPartitionSet V7InternalPlaneLayersSet { get { return ver7InternalPlaneLayersSet; } }
        public static TLayerPartitionSet V7ElectricalLayersSet { get { return ver7ElectricalLayersSet; } }

        /// <summary>
        /// TV6_Layer counterparts of the getters above, backed by the ver6 and v6c fields.
        /// </summary>
        public static TV6_LayerSet V6AllLayersSet { get { return ver6AllLayersSet; } }
        public static TV6_LayerSet V6xAllLayersSet { get { return ver6xAllLayersSet; } }
        public static TV6_LayerSet V6MultiLayersSet { get { return ver6MultiLayersSet; } }
        public static TV6_LayerSet V6SignalLayersSet { get { return ver6SignalLayersSet; } }
        public static TV6_LayerSet V6MechanicalLayersSet { get { return ver6MechanicalLayersSet; } }
        public static TV6_LayerSet V6InternalPlanesSet { get { return ver6InternalPlanesSet; } }
        public static TV6_LayerSet V6cMidLayersSet { get { return v6cMidLayersSet; } }
        public static TV6_LayerSet V6OverlayLayersSet { get { return ver6OverlayLayersSet; } }
        public static TV6_LayerSet V6SolderMaskLayersSet { get { return ver6SolderMaskLayersSet; } }


        /// <summary>
        /// Return the arrays declared in this class by reference without copying, so all callers
        /// share one instance per property.
        /// </summary>
        public static TV6_Layer[] V6AllLayers { get { return ver6AllLayers; } }
        public static TV6_Layer[] V6xAllLayers { get { return ver6xAllLayers; } }

        /// <summary>
        /// Pass-throughs to Consts. Each access reads the Consts member again instead of keeping a
        /// local copy.
        /// </summary>
        public static TV6_Layer[] V6MultiLayers { get { return Consts.V6_MultiLayers; } }
        public static TV6_Layer[] V6SignalLayers { get { return Consts.V6_SignalLayers; } }
        public static TV6_Layer[] V6MechanicalLayers { get { return Consts.V6_MechanicalLayers; } }
        public static TV6_Layer[] V6InternalPlanes { get { return Consts.V6_InternalPlanes; } }
        public static TV6_Layer[] V6cMidLayers { get { return Consts.V6_cMidLayers; } }
        public static TV6_Layer[] V6OverlayLayers { get { return Consts.V6_OverlayLayers; } }
        public static TV6_Layer[] V6SolderMaskLayers { get { return Consts.V6_SolderMaskLayers; } }



        /// <summary>
        /// This group mixes local and forwarded arrays. V7FullLayers, V7EditableLayers,
        /// V7ElectricalLayers, V7SilkscreenLayers, V7cWidthRuleLayers, V7PadstackLayers,
        /// V7MiscLayers, V7PolygonLayers and V7ActiveIn3D return arrays declared here, and the rest
        /// read Consts.
        /// </summary>
        public static TLayerPartition[] V7FullLayers { get { return ver7FullLayers; } }
        public static TLayerPartition[] V7AllLayers { get { return Consts.V7_AllLayers; } }
        public static TLayerPartition[] V7SignalLayers { get { return Consts.V7_SignalLayers; } }    
        public static TLayerPartition[] V7NonEditableLayers { get { return Consts.V7_NonEditableLayers; } }
        public static TLayerPartition[] V7EditableLayers { get { return ver7EditableLayers; } }
        public static TLayerPartition[] V7InternalPlanes { get { return Consts.V7_InternalPlanes; } }
        public static TLayerPartition[]  V7InternalPlaneLayers { get { return Consts.V7_InternalPlaneLayers; } }
        public static TLayerPartition[] V7ElectricalLayers { get { return ver7ElectricalLayers; } }

        public static TLayerPartition[] V7MechanicalLayers { get { return Consts.V7_MechanicalLayers; } }
        public static TLayerPartition[] V7MultiLayer { get { return Consts.V7_MultiLayer; } }
        public static TLayerPartition[] V7OverlayLayers { get { return Consts.V7_OverlayLayers; } }
        public static TLayerPartition[] V7SilkscreenLayers { get { return ver7SilkscreenLayers; } }
        public static TLayerPartition[] V7SolderMaskLayers { get { return Consts.V7_SolderMaskLayers; } }          
        public static TLayerPartition[] V7PasteMaskLayers { get { return Consts.V7_PasteMaskLayers; } }             
        public static TLayerPartition[] V7MultiLayers { get { return Consts.V7_MultiLayers; } }    
        public static TLayerPartition[] V7cWidthRuleLayers { get { return ver7cWidthRuleLayers; } }    
        public static TLayerPartition[] V7PadstackLayers { get { return ver7PadstackLayers; } }         
        public static TLayerPartition[] V7MidLayers { get { return Consts.V7_MidLayers; } }   
        public static TLayerPartition[] V7InvertedLayers { get { return Consts.V7_InvertedLayers; } }                       
        public static TLayerPartition[] V7MiscLayers { get { return ver7MiscLayers; } }
        public static TLayerPartition[] V7PolygonLayers { get { return ver7PolygonLayers; } }                                                       
        /// <summary>
        /// This is the only V7 array property whose Consts source name lacks the V7_ prefix.
        /// </summary>
        public static TLayerPartition[] V7AlwaysVisibleLayers { get { return Consts.cAlwaysVisibleLayers; } }              
        public static TLayerPartition[] V7NotActiveIn3D { get { return Consts.V7_NotActiveIn3D; } }           
        public static TLayerPartition[] V7ActiveIn3D  { get { return ver7ActiveIn3D; } }                      
   
        /// <summary>
        /// Single TV6_Layer values forwarded from Consts. No set is built from them, and this class
        /// does not check them against V6AllLayers.
        /// </summary>
        public static TV6_Layer V6MinLayer { get { return Consts.V6_MinLayer; } }
        public static TV6_Layer V6MaxLayer { get { return Consts.V6_MaxLayer; } }
        public static TV6_Layer V6MaxBoardLayer { get { return Consts.V6_MaxBoardLayer; } }
        public static TV6_Layer V6MaxRouteLayer { get { return Consts.V6_MaxRouteLayer; } }
        public static TV6_Layer V6kMinInternalPlane { get { return Consts.V6_kMinInternalPlane; } }
        public static TV6_Layer V6kMaxInternalPlane { get { return Consts.V6_kMaxInternalPlane; } }
        public static TV6_Layer V6cMaxEditableLayer { get { return Consts.V6_cMaxEditableLayer; } }
        public static TV6_Layer V6MaxMechanicalLayer { get { return Consts.V6_MaxMechanicalLayer; } }
        public static TV6_Layer V6MinMechanicalLayer { get { return Consts.V6_MinMechanicalLayer; } }
        public static TV6_Layer V6MaxWarehouseLayer { get { return Consts.V6_MaxWarehouseLayer; } }

        /// <summary>
        /// Public auto-properties with setters. The static constructor fills them, but any code may
        /// later assign a different set, and because the storage is static, every later reader sees
        /// that replacement.
        /// </summary>
        public static TLayerPartitionSet V7MechanicalLayersSet { get; set; }
        public static TLayerPartitionSet V7MultiLayerSet { get; set; }
        public static TLayerPartitionSet V7OverlayLayersSet { get; set; }
        public static TLayerPartitionSet V7SilkscreenLayersSet { get; set; }
        public static TLayerPartitionSet V7SolderMaskLayersSet { get; set; }
        public static TLayerPartitionSet V7PasteMaskLayersSet { get; set; }
        public static TLayerPartitionSet V7MultiLayersSet { get; set; }
        public static TLayerPartitionSet V7cWidthRuleLayersSet { get; set; }
        public static TLayerPartitionSet V7PadstackLayersSet { get; set; }
        public static TLayerPartitionSet V7MidLayersSet { get; set; }
        public static TLayerPartitionSet V7InvertedLayersSet { get; set; }
        public static TLayerPartitionSet V7MiscLayersSet { get; set; }
        public static TLayerPartitionSet V7PolygonLayersSet { get; set; }
        public static TLayerPartitionSet V7AlwaysVisibleLayersSet { get; set; }
        public static TLayerPartitionSet V7NotActiveIn3DSet { get; set; }
        public static TLayerPartitionSet V7ActiveIn3DSet { get; set; }
        /// <summary>
        /// Unprefixed twins of the V7 sets. The constructor builds each one from the same array as
        /// its V7 counterpart, but with a separate new call. For example, SignalLayersSet and
        /// V7SignalLayersSet are distinct objects, so replacing SignalLayersSet through its setter
        /// leaves V7SignalLayersSet as it was.
        /// </summary>
        public static TLayerPartitionSet AllLayersSet { get; set; }
        public static TLayerPartitionSet SignalLayersSet { get; set; }
        public static TLayerPartitionSet EditableLayersSet { get; set; }
        public static TLayerPartitionSet InternalPlanesSet { get; set; }
        public static TLayerPartitionSet InternalPlaneLayersSet { get; set; }
        public static TLayerPartitionSet ElectricalLayersSet { get; set; }
        public static TLayerPartitionSet MechanicalLayersSet { get; set; }
        public static TLayerPartitionSet MultiLayerSet { get; set; }
        public static TLayerPartitionSet OverlayLayersSet { get; set; }
        public static TLayerPartitionSet SilkscreenLayersSet { get; set; }
        public static TLayerPartitionSet SolderMaskLayersSet { get; set; }
        public static TLayerPartitionSet PasteMaskLayersSet { get; set; }
        public static TLayerPartitionSet MultiLayersSet { get; set; }
        public static TLayerPartitionSet WidthRuleLayersSet { get; set; }
        public static TLayerPartitionSet PadstackLayersSet { get; set; }
        public static TLayerPartitionSet MidLayersSet { get; set; }
        public static TLayerPartitionSet InvertedLayersSet { get; set; }
        public static TLayerPartitionSet MiscLayersSet { get; set; }
        public static TLayerPartitionSet PolygonLayersSet { get; set; }

        /// <summary>
        /// Runs once, on first access to any member of the class, after the field initializers
        /// above have filled the arrays it reads. If any set constructor here throws,
        /// initialization is aborted and every later use of PCBConstant throws
        /// TypeInitializationException.
        /// </summary>
        static PCBConstant()
        {
            // Builds the sets for the public V7 auto-properties. Where the array property forwards
            // to Consts, these lines are where this class first reads from Consts.
            V7MechanicalLayersSet = new TLayerPartitionSet(V7MechanicalLayers);
            V7MultiLayerSet = new TLayerPartitionSet(V7MultiLayer);
            V7OverlayLayersSet = new TLayerPartitionSet(V7OverlayLayers);
            V7SilkscreenLayersSet = new TLayerPartitionSet(V7SilkscreenLayers);
            V7SolderMaskLayersSet = new TLayerPartitionSet(V7SolderMaskLayers);
            V7PasteMaskLayersSet = new TLayerPartitionSet(V7PasteMaskLayers);
            V7MultiLayersSet = new TLayerPartitionSet(V7MultiLayers);
            V7cWidthRuleLayersSet = new TLayerPartitionSet(V7cWidthRuleLayers);
            V7PadstackLayersSet = new TLayerPartitionSet(V7PadstackLayers);
            V7MidLayersSet = new TLayerPartitionSet(V7MidLayers);
            V7InvertedLayersSet = new TLayerPartitionSet(V7InvertedLayers);
            V7MiscLayersSet = new TLayerPartitionSet(V7MiscLayers);
            V7PolygonLayersSet = new TLayerPartitionSet(V7PolygonLayers);
            V7AlwaysVisibleLayersSet = new TLayerPartitionSet(V7AlwaysVisibleLayers);
            V7NotActiveIn3DSet = new TLayerPartitionSet(V7NotActiveIn3D);
            V7ActiveIn3DSet = new TLayerPartitionSet(V7ActiveIn3D);

            // Second pass over mostly the same arrays, producing independent set instances for the
            // unprefixed properties. EditableLayersSet, ElectricalLayersSet, SilkscreenLayersSet,
            // WidthRuleLayersSet, PadstackLayersSet, MiscLayersSet and PolygonLayersSet come from
            // arrays declared in this class.
            AllLayersSet = new TLayerPartitionSet(V7AllLayers);
            SignalLayersSet = new TLayerPartitionSet(V7SignalLayers);
            EditableLayersSet = new TLayerPartitionSet(V7EditableLayers);
            InternalPlanesSet = new TLayerPartitionSet(V7InternalPlanes);
            InternalPlaneLayersSet = new TLayerPartitionSet(V7InternalPlaneLayers);
            ElectricalLayersSet = new TLayerPartitionSet(V7ElectricalLayers);
            MechanicalLayersSet = new TLayerPartitionSet(V7MechanicalLayers);
            MultiLayerSet = new TLayerPartitionSet(V7MultiLayer);
            OverlayLayersSet = new TLayerPartitionSet(V7OverlayLayers);
            SilkscreenLayersSet = new TLayerPartitionSet(V7SilkscreenLayers);
            SolderMaskLayersSet = new TLayerPartitionSet(V7SolderMaskLayers);
            PasteMaskLayersSet = new TLayerPartitionSet(V7PasteMaskLayers);
            MultiLayersSet = new TLayerPartitionSet(V7MultiLayers);
            WidthRuleLayersSet = new TLayerPartitionSet(V7cWidthRuleLayers);
            PadstackLayersSet = new TLayerPartitionSet(V7PadstackLayers);
            MidLayersSet = new TLayerPartitionSet(V7MidLayers);
            InvertedLayersSet = new TLayerPartitionSet(V7InvertedLayers);
            MiscLayersSet = new TLayerPartitionSet(V7MiscLayers);
            PolygonLayersSet = new TLayerPartitionSet(V7PolygonLayers);
            // Fills the private fields behind the read-only V7 getters. ver7FullLayerSet and
            // ver7NonEditableLayersSet are the only sets built from V7FullLayers and
            // V7NonEditableLayers, and neither has an auto-property twin.
            ver7FullLayerSet = new TLayerPartitionSet(V7FullLayers);
            ver7AllLayersSet = new TLayerPartitionSet(V7AllLayers);
            ver7SignalLayersSet = new TLayerPartitionSet(V7SignalLayers);
            ver7NonEditableLayersSet = new TLayerPartitionSet(V7NonEditableLayers);
            ver7EditableLayersSet = new TLayerPartitionSet(V7EditableLayers);
            ver7InternalPlanesSet = new TLayerPartitionSet(V7InternalPlanes);
            ver7InternalPlaneLayersSet = new TLayerPartitionSet(V7InternalPlaneLayers);
            ver7ElectricalLayersSet = new TLayerPartitionSet(V7ElectricalLayers);

            // Only the first two TV6_LayerSet fields come from arrays declared in this class; the
            // other seven come from Consts through the V6 array properties. No V6 set has a
            // setter, and within this class only this constructor assigns these fields.
            ver6AllLayersSet = new TV6_LayerSet(V6AllLayers);
            ver6xAllLayersSet = new TV6_LayerSet(V6xAllLayers);
            ver6MultiLayersSet = new TV6_LayerSet(V6MultiLayers);
            ver6SignalLayersSet = new TV6_LayerSet(V6SignalLayers);
            ver6MechanicalLayersSet = new TV6_LayerSet(V6MechanicalLayers);
            ver6InternalPlanesSet = new TV6_LayerSet(V6InternalPlanes);
            v6cMidLayersSet = new TV6_LayerSet(V6cMidLayers);
            ver6OverlayLayersSet = new TV6_LayerSet(V6OverlayLayers);
            ver6SolderMaskLayersSet = new TV6_LayerSet(V6SolderMaskLayers);
        }
    }
}
