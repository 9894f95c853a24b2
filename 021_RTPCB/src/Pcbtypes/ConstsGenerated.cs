using RT_PCB;

namespace Pcbtypes
{
    /// <summary>
    /// Contains data that is described by the interfaces generator using the data from the Entry.Interfaces resource dictionary.
    /// </summary>
    public partial class Consts
    {
        /// <summary>
        /// All the rule kinds mapped to the string representation they would appear in in the DRC report.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TRuleKind, string> cRuleIdStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TRuleKind, string>(new System.Collections.Generic.Dictionary<TRuleKind, string>
            {
                {TRuleKind.eRule_Clearance, "Clearance"},
                {TRuleKind.eRule_ParallelSegment, "ParallelSegment"},
                {TRuleKind.eRule_MaxMinWidth, "Width"},
                {TRuleKind.eRule_MaxMinLength, "Length"},
                {TRuleKind.eRule_MatchedLengths, "MatchedLengths"},
                {TRuleKind.eRule_DaisyChainStubLength, "StubLength"},
                {TRuleKind.eRule_PlaneConnect, "PlaneConnect"},
                {TRuleKind.eRule_RoutingTopology, "RoutingTopology"},
                {TRuleKind.eRule_RoutingPriority, "RoutingPriority"},
                {TRuleKind.eRule_RoutingLayers, "RoutingLayers"},
                {TRuleKind.eRule_RoutingCorners, "RoutingCorners"},
                {TRuleKind.eRule_RoutingVias, "RoutingVias"},
                {TRuleKind.eRule_PlaneClearance, "PlaneClearance"},
                {TRuleKind.eRule_SolderMaskExpansion, "SolderMaskExpansion"},
                {TRuleKind.eRule_PasteMaskExpansion, "PasteMaskExpansion"},
                {TRuleKind.eRule_ShortCircuit, "ShortCircuit"},
                {TRuleKind.eRule_UnRoutedNet, "UnRoutedNet"},
                {TRuleKind.eRule_ViasUnderSMD, "ViasUnderSMD"},
                {TRuleKind.eRule_MaximumViaCount, "MaximumViaCount"},
                {TRuleKind.eRule_MinimumAnnularRing, "MinimumAnnularRing"},
                {TRuleKind.eRule_PolygonConnect, "PolygonConnect"},
                {TRuleKind.eRule_AcuteAngle, "AcuteAngle"},
                {TRuleKind.eRule_RoomDefinition, "RoomDefinition"},
                {TRuleKind.eRule_SMDToCorner, "SMDToCorner"},
                {TRuleKind.eRule_ComponentClearance, "ComponentClearance"},
                {TRuleKind.eRule_ComponentOrientations, "ComponentOrientations"},
                {TRuleKind.eRule_PermittedLayers, "PermittedLayers"},
                {TRuleKind.eRule_NetsToIgnore, "NetsToIgnore"},
                {TRuleKind.eRule_SignalStimulus, "SignalStimulus"},
                {TRuleKind.eRule_OvershootFalling, "OvershootFalling"},
                {TRuleKind.eRule_OvershootRising, "OvershootRising"},
                {TRuleKind.eRule_UndershootFalling, "UndershootFalling"},
                {TRuleKind.eRule_UndershootRising, "UndershootRising"},
                {TRuleKind.eRule_MaxMinImpedance, "MaxMinImpedance"},
                {TRuleKind.eRule_SignalTopValue, "SignalTopValue"},
                {TRuleKind.eRule_SignalBaseValue, "SignalBaseValue"},
                {TRuleKind.eRule_FlightTimeRising, "FlightTimeRising"},
                {TRuleKind.eRule_FlightTimeFalling, "FlightTimeFalling"},
                {TRuleKind.eRule_LayerStack, "LayerStack"},
                {TRuleKind.eRule_SlewRateRising, "SlopeRising"},
                {TRuleKind.eRule_SlewRateFalling, "SlopeFalling"},
                {TRuleKind.eRule_SupplyNets, "SupplyNets"},
                {TRuleKind.eRule_MaxMinHoleSize, "HoleSize"},
                {TRuleKind.eRule_TestPointStyle, "FabricationTestpoint"},
                {TRuleKind.eRule_TestPointUsage, "FabricationTestPointUsage"},
                {TRuleKind.eRule_UnconnectedPin, "UnConnectedPin"},
                {TRuleKind.eRule_SMDToPlane, "SMDToPlane"},
                {TRuleKind.eRule_SMDNeckDown, "SMDNeckDown"},
                {TRuleKind.eRule_LayerPair, "LayerPairs"},
                {TRuleKind.eRule_FanoutControl, "FanoutControl"},
                {TRuleKind.eRule_MaxMinHeight, "Height"},
                {TRuleKind.eRule_DifferentialPairsRouting, "DiffPairsRouting"},
                {TRuleKind.eRule_MaxMinHoleToHoleClearance, "HoleToHoleClearance"},
                {TRuleKind.eRule_MinimumSolderMaskSliver, "MinimumSolderMaskSliver"},
                {TRuleKind.eRule_SilkToSolderMaskConstraint, "SilkToSolderMaskClearance"},
                {TRuleKind.eRule_SilkToSilkConstraint, "SilkToSilkClearance"},
                {TRuleKind.eRule_NetAntennae, "NetAntennae"},
                {TRuleKind.eRule_AssemblyTestPointStyle, "AssemblyTestpoint"},
                {TRuleKind.eRule_AssemblyTestPointUsage, "AssemblyTestPointUsage"},
                {TRuleKind.eRule_SilkToBoardRegion, "SilkToBoardRegionClearance"},
                {TRuleKind.eRule_PCAD, "PCAD Rule"},
                {TRuleKind.eRule_SMDEntryControl, "SMDEntry"},
                {TRuleKind.eRule_UnpouredPolygon, "UnpouredPolygon"},
                {TRuleKind.eRule_BoardOutlineClearance, "BoardOutlineClearance"},
                {TRuleKind.eRule_BackDrilling, "BackDrilling"},
                {TRuleKind.eRule_Creepage, "Creepage"},
                {TRuleKind.eRule_ReturnPath, "ReturnPath"},
            });

        /// <summary>
        /// All the hole types mapped to the string representation they would appear in in the DRC report.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<RT_PCB.TExtendedHoleType, string> cHoleTypeStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<RT_PCB.TExtendedHoleType, string>(new System.Collections.Generic.Dictionary<RT_PCB.TExtendedHoleType, string>
            {
                {RT_PCB.TExtendedHoleType.ehtRound, "Round"},
                {RT_PCB.TExtendedHoleType.ehtSquare, "Square"},
                {RT_PCB.TExtendedHoleType.ehtSlot, "Slot"},
            });

        /// <summary>
        /// All the drill types mapped to the string representation they would appear in in the DRC report.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TExtendedDrillType, string> cDrillTypeStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TExtendedDrillType, string>(new System.Collections.Generic.Dictionary<TExtendedDrillType, string>
            {
                {TExtendedDrillType.edtDrilled, "Drilled"},
                {TExtendedDrillType.edtPunched, "Punched"},
                {TExtendedDrillType.edtLaserDrilled, "Laser Drilled"},
                {TExtendedDrillType.edtPlasmaDrilled, "Plasma Drilled"},
            });

        /// <summary>
        /// All the dielectric types mapped to the string representation they would appear in in the layer stack manager.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TDielectricType, string> kDielectricTypeStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TDielectricType, string>(new System.Collections.Generic.Dictionary<TDielectricType, string>
            {
                {TDielectricType.eNoDielectric, "No dielectric"},
                {TDielectricType.eCore, "Core"},
                {TDielectricType.ePrepreg, "Prepreg"},
                {TDielectricType.eSurfaceMaterial, "Surface Material"},
            });

        /// <summary>
        /// All the plane connection styles mapped to the string they should be shown to the user as.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TPlaneConnectionStyle, string> kConnectionStyleStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TPlaneConnectionStyle, string>(new System.Collections.Generic.Dictionary<TPlaneConnectionStyle, string>
            {
                {TPlaneConnectionStyle.eNoConnect, "No Connection"},
                {TPlaneConnectionStyle.eReliefConnect, "Relief Connection"},
                {TPlaneConnectionStyle.eDirectConnect, "Direct Connection"}
            });

        /// <summary>
        /// All the plane connect styles mapped to the string they should be shown to the user as.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TPlaneConnectStyle, string> kPlaneConnectStyleStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TPlaneConnectStyle, string>(new System.Collections.Generic.Dictionary<TPlaneConnectStyle, string>
            {
                {TPlaneConnectStyle.ePCS_Relief, "Relief"},
                {TPlaneConnectStyle.ePCS_Direct, "Direct"},
                {TPlaneConnectStyle.ePCS_NoConnect, "None"},
            });

        /// <summary>
        /// All the TV6 layers mapped to the string they used to be shown to the user as.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<RT_PCB.TV6_Layer, string> cLayerStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<RT_PCB.TV6_Layer, string>(new System.Collections.Generic.Dictionary<RT_PCB.TV6_Layer, string>
            {
                {RT_PCB.TV6_Layer.eNoLayer, "NoLayer"},
                {RT_PCB.TV6_Layer.eTopLayer, "TopLayer"},
                {RT_PCB.TV6_Layer.eMidLayer1, "MidLayer1"},
                {RT_PCB.TV6_Layer.eMidLayer2, "MidLayer2"},
                {RT_PCB.TV6_Layer.eMidLayer3, "MidLayer3"},
                {RT_PCB.TV6_Layer.eMidLayer4, "MidLayer4"},
                {RT_PCB.TV6_Layer.eMidLayer5, "MidLayer5"},
                {RT_PCB.TV6_Layer.eMidLayer6, "MidLayer6"},
                {RT_PCB.TV6_Layer.eMidLayer7, "MidLayer7"},
                {RT_PCB.TV6_Layer.eMidLayer8, "MidLayer8"},
                {RT_PCB.TV6_Layer.eMidLayer9, "MidLayer9"},
                {RT_PCB.TV6_Layer.eMidLayer10, "MidLayer10"},
                {RT_PCB.TV6_Layer.eMidLayer11, "MidLayer11"},
                {RT_PCB.TV6_Layer.eMidLayer12, "MidLayer12"},
                {RT_PCB.TV6_Layer.eMidLayer13, "MidLayer13"},
                {RT_PCB.TV6_Layer.eMidLayer14, "MidLayer14"},
                {RT_PCB.TV6_Layer.eMidLayer15, "MidLayer15"},
                {RT_PCB.TV6_Layer.eMidLayer16, "MidLayer16"},
                {RT_PCB.TV6_Layer.eMidLayer17, "MidLayer17"},
                {RT_PCB.TV6_Layer.eMidLayer18, "MidLayer18"},
                {RT_PCB.TV6_Layer.eMidLayer19, "MidLayer19"},
                {RT_PCB.TV6_Layer.eMidLayer20, "MidLayer20"},
                {RT_PCB.TV6_Layer.eMidLayer21, "MidLayer21"},
                {RT_PCB.TV6_Layer.eMidLayer22, "MidLayer22"},
                {RT_PCB.TV6_Layer.eMidLayer23, "MidLayer23"},
                {RT_PCB.TV6_Layer.eMidLayer24, "MidLayer24"},
                {RT_PCB.TV6_Layer.eMidLayer25, "MidLayer25"},
                {RT_PCB.TV6_Layer.eMidLayer26, "MidLayer26"},
                {RT_PCB.TV6_Layer.eMidLayer27, "MidLayer27"},
                {RT_PCB.TV6_Layer.eMidLayer28, "MidLayer28"},
                {RT_PCB.TV6_Layer.eMidLayer29, "MidLayer29"},
                {RT_PCB.TV6_Layer.eMidLayer30, "MidLayer30"},
                {RT_PCB.TV6_Layer.eBottomLayer, "BottomLayer"},
                {RT_PCB.TV6_Layer.eTopOverlay, "TopOverlay"},
                {RT_PCB.TV6_Layer.eBottomOverlay, "BottomOverlay"},
                {RT_PCB.TV6_Layer.eTopPaste, "TopPaste"},
                {RT_PCB.TV6_Layer.eBottomPaste, "BottomPaste"},
                {RT_PCB.TV6_Layer.eTopSolder, "TopSolder"},
                {RT_PCB.TV6_Layer.eBottomSolder, "BottomSolder"},
                {RT_PCB.TV6_Layer.eInternalPlane1, "InternalPlane1"},
                {RT_PCB.TV6_Layer.eInternalPlane2, "InternalPlane2"},
                {RT_PCB.TV6_Layer.eInternalPlane3, "InternalPlane3"},
                {RT_PCB.TV6_Layer.eInternalPlane4, "InternalPlane4"},
                {RT_PCB.TV6_Layer.eInternalPlane5, "InternalPlane5"},
                {RT_PCB.TV6_Layer.eInternalPlane6, "InternalPlane6"},
                {RT_PCB.TV6_Layer.eInternalPlane7, "InternalPlane7"},
                {RT_PCB.TV6_Layer.eInternalPlane8, "InternalPlane8"},
                {RT_PCB.TV6_Layer.eInternalPlane9, "InternalPlane9"},
                {RT_PCB.TV6_Layer.eInternalPlane10, "InternalPlane10"},
                {RT_PCB.TV6_Layer.eInternalPlane11, "InternalPlane11"},
                {RT_PCB.TV6_Layer.eInternalPlane12, "InternalPlane12"},
                {RT_PCB.TV6_Layer.eInternalPlane13, "InternalPlane13"},
                {RT_PCB.TV6_Layer.eInternalPlane14, "InternalPlane14"},
                {RT_PCB.TV6_Layer.eInternalPlane15, "InternalPlane15"},
                {RT_PCB.TV6_Layer.eInternalPlane16, "InternalPlane16"},
                {RT_PCB.TV6_Layer.eDrillGuide, "DrillGuide"},
                {RT_PCB.TV6_Layer.eKeepOutLayer, "KeepOutLayer"},
                {RT_PCB.TV6_Layer.eMechanical1, "Mechanical1"},
                {RT_PCB.TV6_Layer.eMechanical2, "Mechanical2"},
                {RT_PCB.TV6_Layer.eMechanical3, "Mechanical3"},
                {RT_PCB.TV6_Layer.eMechanical4, "Mechanical4"},
                {RT_PCB.TV6_Layer.eMechanical5, "Mechanical5"},
                {RT_PCB.TV6_Layer.eMechanical6, "Mechanical6"},
                {RT_PCB.TV6_Layer.eMechanical7, "Mechanical7"},
                {RT_PCB.TV6_Layer.eMechanical8, "Mechanical8"},
                {RT_PCB.TV6_Layer.eMechanical9, "Mechanical9"},
                {RT_PCB.TV6_Layer.eMechanical10, "Mechanical10"},
                {RT_PCB.TV6_Layer.eMechanical11, "Mechanical11"},
                {RT_PCB.TV6_Layer.eMechanical12, "Mechanical12"},
                {RT_PCB.TV6_Layer.eMechanical13, "Mechanical13"},
                {RT_PCB.TV6_Layer.eMechanical14, "Mechanical14"},
                {RT_PCB.TV6_Layer.eMechanical15, "Mechanical15"},
                {RT_PCB.TV6_Layer.eMechanical16, "Mechanical16"},
                {RT_PCB.TV6_Layer.eDrillDrawing, "DrillDrawing"},
                {RT_PCB.TV6_Layer.eMultiLayer, "MultiLayer"},
                {RT_PCB.TV6_Layer.eConnectLayer, "ConnectLayer"},
                {RT_PCB.TV6_Layer.eBackGroundLayer, "BackGroundLayer"},
                {RT_PCB.TV6_Layer.eDRCErrorLayer, "DRCErrorLayer"},
                {RT_PCB.TV6_Layer.eHighlightLayer, "HighlightLayer"},
                {RT_PCB.TV6_Layer.eGridColor1, "GridColor1"},
                {RT_PCB.TV6_Layer.eGridColor10, "GridColor10"},
                {RT_PCB.TV6_Layer.ePadHoleLayer, "PadHoleLayer"},
                {RT_PCB.TV6_Layer.eViaHoleLayer, "ViaHoleLayer"},
            });

        /// <summary>
        /// All the component type mapped to the string they would appear in in the "Sort By Type" panel.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TComponentType, string> cComponentTypeStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TComponentType, string>(new System.Collections.Generic.Dictionary<TComponentType, string>
            {
                {TComponentType.ctBipolarTransistor, "BJT"},
                {TComponentType.ctCapacitor, "Capacitor"},
                {TComponentType.ctConnector, "Connector"},
                {TComponentType.ctDiode, "Diode"},
                {TComponentType.ctIntegratedCircuit, "IC"},
                {TComponentType.ctInductor, "Inductor"},
                {TComponentType.ctResistor, "Resistor"},
            });

        /// <summary>
        /// All the TextAutoposition kind mapped to the string they would appear in in a drop down.
        /// </summary>
        public static readonly System.Collections.Generic.IReadOnlyDictionary<TTextAutoposition, string> cTextAutopositionStrings =
            new System.Collections.ObjectModel.ReadOnlyDictionary<TTextAutoposition, string>(new System.Collections.Generic.Dictionary<TTextAutoposition, string>
            {
                {TTextAutoposition.eAutoPos_Manual, "Manual"},
                {TTextAutoposition.eAutoPos_LeftTop, "Left-Above"},
                {TTextAutoposition.eAutoPos_LeftCenter, "Left-Center"},
                {TTextAutoposition.eAutoPos_LeftBottom, "Left-Below"},
                {TTextAutoposition.eAutoPos_CenterTop, "Center-Above"},
                {TTextAutoposition.eAutoPos_CenterCenter, "Center"},
                {TTextAutoposition.eAutoPos_CenterBottom, "Center-Below"},
                {TTextAutoposition.eAutoPos_RightTop, "Right-Above"},
                {TTextAutoposition.eAutoPos_RightCenter, "Right-Center"},
                {TTextAutoposition.eAutoPos_RightBottom, "Right-Below"},
            });
    }
}
