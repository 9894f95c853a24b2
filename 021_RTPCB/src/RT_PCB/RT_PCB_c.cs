/*
 * Declares the byte-sized enums, fixed-layout structs and one COM interface that managed code
 * shares with native code for PCB design settings: layers, rules, scopes, shapes, polygons,
 * routing, text and printing. Every enum is backed by a byte, so each member's number is what
 * crosses the interop boundary. Many enums add a second group of caller-facing names after the
 * original members. Some of these equal an original value, and others take new numbers of their
 * own. The structs fix their field order and packing so their memory image matches the native one.
 * The interface redeclares a base layer-set interface slot by slot.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
	/// <summary>
	/// Each enum here uses byte as its underlying type, so every member must stay within 0 to 255.
	/// Renumbering a member changes the value that native code receives, even when every name stays
	/// the same.
	/// </summary>
	public enum TParameterAppurtenance : byte {
		paUser = 0x0,
		paSystem = 0x1,
	}


	public enum TParity : byte {
		eParityNone = 0x0,
		eParityEven = 0x1,
		eParityOdd = 0x2,
		eParityMark = 0x3,
		eParitySpace = 0x4,
	}


	/// <summary>
	/// eDragNone is 0, so a zero-initialised field or a default(TPcbDragMode) reads as no dragging.
	/// </summary>
	public enum TPcbDragMode : byte {
		eDragNone = 0x0,
		eDragAllTracks = 0x1,
		eDragConnectedTracks = 0x2,
	}


	public enum TPlaceEdgeMode : byte {
		ePlaceEdgeAny = 0x0,
		ePlaceEdge4590 = 0x1,
		ePlaceEdge9045 = 0x2,
		ePlaceEdge45Arc90 = 0x3,
		ePlaceEdge90Arc45 = 0x4,
		ePlaceEdge90Vert90Horz = 0x5,
		ePlaceEdge90Horz90Vert = 0x6,
		ePlaceEdge90VertArc90Horz = 0x7,
		ePlaceEdge90HorzArc90Vert = 0x8,
	}


	public enum TPlaceRectangleCornerMode : byte {
		prcmRectangle = 0x0,
		prcmFillet = 0x1,
		prcmChamfer = 0x2,
	}


	public enum TPlaceTrackMode : byte {
		ePlaceTrackNone = 0x0,
		ePlaceTrackAny = 0x1,
		ePlaceTrack9090 = 0x2,
		ePlaceTrack4590 = 0x3,
		ePlaceTrack90Arc = 0x4,
	}


	public enum TPlaneConnectPrimitiveType : byte {
		ePlanePadAndVia = 0x0,
		ePlanePad = 0x1,
		ePlaneVia = 0x2,
	}


	/// <summary>
	/// Relief is 0, Direct is 1 and NoConnect is 2 here, while TPlaneConnectionStyle numbers them
	/// NoConnect 0, Relief 1 and Direct 2. Converting between the two needs a mapping by meaning. A
	/// plain cast turns eReliefConnectToPlane (0) into ePlaneNoConnect (0).
	/// </summary>
	public enum TPlaneConnectStyle : byte {
		eReliefConnectToPlane = 0x0,
		eDirectConnectToPlane = 0x1,
		eNoConnect = 0x2,
		// Names the callers use for these members.
		ePCS_Direct = eDirectConnectToPlane,
		ePCS_NoConnect = eNoConnect,
		ePCS_Relief = eReliefConnectToPlane,
		/// <summary>
		/// Each alias in this enum equals an original member's number. A switch therefore cannot
		/// list an alias and its original as separate case labels, because C# rejects duplicate
		/// case values.
		/// </summary>
		ePlaneConnectStyle_Direct = eDirectConnectToPlane,
		ePlaneConnectStyle_NoConnect = eNoConnect,
		ePlaneConnectStyle_Relief = eReliefConnectToPlane,
	}


	/// <summary>
	/// This is the numbering that TV6_PadCache.PlaneConnectionStyle carries. It is not
	/// interchangeable with TPlaneConnectStyle, for example eReliefConnect is 1 here but
	/// eReliefConnectToPlane is 0 there.
	/// </summary>
	public enum TPlaneConnectionStyle : byte {
		ePlaneNoConnect = 0x0,
		ePlaneReliefConnect = 0x1,
		ePlaneDirectConnect = 0x2,
		// Names the callers use for these members.
		eDirectConnect = ePlaneDirectConnect,
		eNoConnect = ePlaneNoConnect,
		ePlaneConnection_Direct = ePlaneDirectConnect,
		ePlaneConnection_NoConnect = ePlaneNoConnect,
		ePlaneConnection_Relief = ePlaneReliefConnect,
		eReliefConnect = ePlaneReliefConnect,
	}


	public enum TPlaneDrawMode : byte {
		ePlaneDrawoOutlineLayerColoured = 0x0,
		ePlaneDrawOutlineNetColoured = 0x1,
		ePlaneDrawInvertedNetColoured = 0x2,
		// Names the callers use for these members.
		ePlaneDrawMode_OutlinedLayerColored = ePlaneDrawoOutlineLayerColoured,
		ePlaneDrawMode_OutlinedNetColored = ePlaneDrawOutlineNetColoured,
		/// <summary>
		/// This member takes the new value 3 instead of aliasing ePlaneDrawInvertedNetColoured (2).
		/// The two never compare equal.
		/// </summary>
		ePlaneDrawMode_SolidNetColored = 3,
	}


	public enum TPlotterLanguage : byte {
		ePlotterLanguageHPGL = 0x0,
		ePlotterLanguageDMPL = 0x1,
	}
	#region TPlotterPen
	/// <summary>
	/// Two ints under sequential layout give Speed at offset 0, Thickness at offset 4 and a total
	/// size of 8 bytes. The Pack value adds no padding here.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct TPlotterPen {
		public int Speed;
		public int Thickness;
	}
	#endregion

	public enum TPolyEdgeEditMode : byte {
		eMoveVertex = 0x0,
		eInsertVertex = 0x1,
		eBreakSegment = 0x2,
		eSegmentToArc = 0x3,
		eMoveSegment = 0x4,
		eKillVertex = 0x5,
	}


	public enum TPolyHatchStyle : byte {
		ePolyHatch90 = 0x0,
		ePolyHatch45 = 0x1,
		ePolyVHatch = 0x2,
		ePolyHHatch = 0x3,
		ePolyNoHatch = 0x4,
		ePolySolid = 0x5,
		// Names the callers use for these members.
		ePolyHatch_45Degree = 6,
		ePolyHatch_90Degree = 7,
		ePolyHatch_Horizontal = 8,
		ePolyHatch_None = 9,
		ePolyHatch_Solid = ePolySolid,
		ePolyHatch_Vertical = 10,
	}
	#region TPolySegment
	/// <summary>
	/// Pack = 1 removes all padding. Kind is a one-byte enum at offset 0, vx at 1, vy at 5, cx at
	/// 9, cy at 13, Radius at 17, Angle1 at 21 and Angle2 at 29, giving a 37-byte struct.
	/// Reordering fields or changing Pack shifts every offset after the change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TPolySegment {
		/// <summary>
		/// This byte is a TPolySegmentType, so 0 marks a line segment and 1 an arc segment.
		/// </summary>
		public TPolySegmentType Kind;
		public int vx;
		public int vy;
		public int cx;
		public int cy;
		public int Radius;
		public double Angle1;
		public double Angle2;
	}
	#endregion

	/// <summary>
	/// This enum is declared after TPolySegment, which uses it. C# resolves the type regardless of
	/// declaration order.
	/// </summary>
	public enum TPolySegmentType : byte {
		ePolySegmentLine = 0x0,
		ePolySegmentArc = 0x1,
	}


	public enum TPolygonConnectPrimitiveType : byte {
		ePolyPadAndVia = 0x0,
		ePolyTHPad = 0x1,
		ePolySMDPad = 0x2,
		ePolyVia = 0x3,
	}


	public enum TPolygonNameTemplates : byte {
		eTemplate_NetNameLXXPXXX = 0x0,
		eTemplate_LXXNetNamePXXX = 0x1,
		eTemplate_NetNameLayerNamePXXX = 0x2,
		eTemplate_LayerNameNetNamePXXX = 0x3,
	}


	/// <summary>
	/// ePolygonPourOver_None is 0, so a zero-initialised value means no pour-over.
	/// </summary>
	public enum TPolygonPourOver : byte {
		ePolygonPourOver_None = 0x0,
		ePolygonPourOver_SameNet = 0x1,
		ePolygonPourOver_SameNetPolygons = 0x2,
	}


	public enum TPolygonReliefAngle : byte {
		ePolygonReliefAngle_45 = 0x0,
		ePolygonReliefAngle_90 = 0x1,
		ePolygonReliefAngle_0 = 0x2,
		ePolygonReliefAngle_135 = 0x3,
	}


	public enum TPolygonRepourMode : byte {
		eNeverRepour = 0x0,
		eAskRepour = 0x1,
		eAlwaysRepour = 0x2,
	}


	public enum TPolygonType : byte {
		eSignalLayerPolygon = 0x0,
		eSplitPlanePolygon = 0x1,
		eCoverlayOutlinePolygon = 0x2,
		// Names the callers use for these members.
		ePolygonType_Coverlay_Outline = eCoverlayOutlinePolygon,
		/// <summary>
		/// ePolygonType_Polygon gets the new value 3 and is not an alias of eSignalLayerPolygon
		/// (0). The other two caller names do alias their originals.
		/// </summary>
		ePolygonType_Polygon = 3,
		ePolygonType_Split_Plane = eSplitPlanePolygon,
	}


	public enum TPrinterBatch : byte {
		ePlotPerSheet = 0x0,
		ePanelize = 0x1,
	}


	public enum TPrinterComposite : byte {
		eColorComposite = 0x0,
		eMonoComposite = 0x1,
	}


	public enum TPushMode : byte {
		eIgnoreOthers = 0x0,
		eStopFirst = 0x1,
		ePushStopLocked = 0x2,
		ePushIgnoreLocked = 0x3,
	}


	public enum TRegionKind : byte {
		eRegionKind_Copper = 0x0,
		eRegionKind_Cutout = 0x1,
		eRegionKind_NamedRegion = 0x2,
		eRegionKind_BoardCutout = 0x3,
		eRegionKind_Cavity = 0x4,
	}


	/// <summary>
	/// The original members run 0 to 11 without gaps. In the alias group, eRouteLayer_Fan_Out is
	/// the new value 13 rather than eRLRouteFanout (10), and eRouteLayer_Any is the new value 12.
	/// Every other alias shares its original's number.
	/// </summary>
	public enum TRouteLayer : byte {
		eRLLayerNotUsed = 0x0,
		eRLRouteHorizontal = 0x1,
		eRLRouteVertical = 0x2,
		eRLRouteSingleLayer = 0x3,
		eRLRoute_1_OClock = 0x4,
		eRLRoute_2_OClock = 0x5,
		eRLRoute_4_OClock = 0x6,
		eRLRoute_5_OClock = 0x7,
		eRLRoute_45_Up = 0x8,
		eRLRoute_45_Down = 0x9,
		eRLRouteFanout = 0xA,
		eRLRouteAuto = 0xB,
		// Names the callers use for these members.
		eRouteLayer_1_OClock = eRLRoute_1_OClock,
		eRouteLayer_2_OClock = eRLRoute_2_OClock,
		eRouteLayer_45_Down = eRLRoute_45_Down,
		eRouteLayer_45_Up = eRLRoute_45_Up,
		eRouteLayer_4_OClock = eRLRoute_4_OClock,
		eRouteLayer_5_OClock = eRLRoute_5_OClock,
		eRouteLayer_Any = 12,
		eRouteLayer_Automatic = eRLRouteAuto,
		eRouteLayer_Fan_Out = 13,
		eRouteLayer_Horizontal = eRLRouteHorizontal,
		eRouteLayer_Not_Used = eRLLayerNotUsed,
		eRouteLayer_Vertical = eRLRouteVertical,
	}


	public enum TRouteVia : byte {
		eViaThruHole = 0x0,
		eViaBlindBuriedPair = 0x1,
		eViaBlindBuriedAny = 0x2,
		eViaNone = 0x3,
		// Names the callers use for these members.
		eRouteVia_Blind_Buried_Adjacent_Layers = 4,
		eRouteVia_Blind_Buried_Any_Layer_Pair = 5,
		eRouteVia_MicroVia = 6,
		eRouteVia_ThroughHole = 7,
	}


	public enum TRoutingCornerStyle : byte {
		eRoutingCornerStyle_90 = 0x0,
		eRoutingCornerStyle_45 = 0x1,
		eRoutingCornerStyle_Any = 0x2,
	}


	public enum TRoutingDiffPairGapMode : byte {
		eRoutingDiffPairGap_Min = 0x0,
		eRoutingDiffPairGap_Preferred = 0x1,
		eRoutingDiffPairGap_Max = 0x2,
	}


	public enum TRoutingWidthMode : byte {
		eRoutingWidth_Default = 0x0,
		eRoutingWidth_Min = 0x1,
		eRoutingWidth_Preferred = 0x2,
		eRoutingWidth_Max = 0x3,
	}


	/// <summary>
	/// The original kinds run without gaps from 0 to 0x42 (66). The two alias groups mix names
	/// equal to an original, such as eRule_Width equal to eRule_MaxMinWidth (2), with new numbers
	/// 67 to 88. For example eRule_CreepageDistance is 80 while eRule_Creepage is 65, so they are
	/// different kinds at the byte level.
	/// </summary>
	public enum TRuleKind : byte {
		eRule_Clearance = 0x0,
		eRule_ParallelSegment = 0x1,
		eRule_MaxMinWidth = 0x2,
		eRule_MaxMinLength = 0x3,
		eRule_MatchedLengths = 0x4,
		eRule_DaisyChainStubLength = 0x5,
		eRule_PowerPlaneConnectStyle = 0x6,
		eRule_RoutingTopology = 0x7,
		eRule_RoutingPriority = 0x8,
		eRule_RoutingLayers = 0x9,
		eRule_RoutingCornerStyle = 0xA,
		eRule_RoutingViaStyle = 0xB,
		eRule_PowerPlaneClearance = 0xC,
		eRule_SolderMaskExpansion = 0xD,
		eRule_PasteMaskExpansion = 0xE,
		eRule_ShortCircuit = 0xF,
		eRule_BrokenNets = 0x10,
		eRule_ViasUnderSMD = 0x11,
		eRule_MaximumViaCount = 0x12,
		eRule_MinimumAnnularRing = 0x13,
		eRule_PolygonConnectStyle = 0x14,
		eRule_AcuteAngle = 0x15,
		eRule_ConfinementConstraint = 0x16,
		eRule_SMDToCorner = 0x17,
		eRule_ComponentClearance = 0x18,
		eRule_ComponentRotations = 0x19,
		eRule_PermittedLayers = 0x1A,
		eRule_NetsToIgnore = 0x1B,
		eRule_SignalStimulus = 0x1C,
		eRule_Overshoot_FallingEdge = 0x1D,
		eRule_Overshoot_RisingEdge = 0x1E,
		eRule_Undershoot_FallingEdge = 0x1F,
		eRule_Undershoot_RisingEdge = 0x20,
		eRule_MaxMinImpedance = 0x21,
		eRule_SignalTopValue = 0x22,
		eRule_SignalBaseValue = 0x23,
		eRule_FlightTime_RisingEdge = 0x24,
		eRule_FlightTime_FallingEdge = 0x25,
		eRule_LayerStack = 0x26,
		eRule_MaxSlope_RisingEdge = 0x27,
		eRule_MaxSlope_FallingEdge = 0x28,
		eRule_SupplyNets = 0x29,
		eRule_MaxMinHoleSize = 0x2A,
		eRule_TestPointStyle = 0x2B,
		eRule_TestPointUsage = 0x2C,
		eRule_UnconnectedPin = 0x2D,
		eRule_SMDToPlane = 0x2E,
		eRule_SMDNeckDown = 0x2F,
		eRule_LayerPair = 0x30,
		eRule_FanoutControl = 0x31,
		eRule_MaxMinHeight = 0x32,
		eRule_DifferentialPairsRouting = 0x33,
		eRule_HoleToHoleClearance = 0x34,
		eRule_MinimumSolderMaskSliver = 0x35,
		eRule_SilkToSolderMaskClearance = 0x36,
		eRule_SilkToSilkClearance = 0x37,
		eRule_NetAntennae = 0x38,
		eRule_AssyTestPointStyle = 0x39,
		eRule_AssyTestPointUsage = 0x3A,
		eRule_SilkToBoardRegion = 0x3B,
		eRule_SMDPADEntry = 0x3C,
		eRule_None = 0x3D,
		eRule_ModifiedPolygon = 0x3E,
		eRule_BoardOutlineClearance = 0x3F,
		eRule_BackDrilling = 0x40,
		eRule_Creepage = 0x41,
		eRule_ReturnPath = 0x42,
		// Names the callers use for these members.
		eRule_AssemblyTestPointStyle = 67,
		eRule_AssemblyTestPointUsage = 68,
		eRule_ComponentOrientations = 69,
		eRule_FlightTimeFalling = eRule_FlightTime_FallingEdge,
		eRule_FlightTimeRising = eRule_FlightTime_RisingEdge,
		eRule_MaxMinHoleToHoleClearance = 70,
		eRule_OvershootFalling = eRule_Overshoot_FallingEdge,
		eRule_OvershootRising = eRule_Overshoot_RisingEdge,
		eRule_PCAD = 71,
		eRule_PlaneClearance = eRule_PowerPlaneClearance,
		eRule_PlaneConnect = eRule_PowerPlaneConnectStyle,
		eRule_PolygonConnect = eRule_PolygonConnectStyle,
		eRule_RoomDefinition = 72,
		eRule_RoutingCorners = eRule_RoutingCornerStyle,
		eRule_RoutingVias = eRule_RoutingViaStyle,
		eRule_SMDEntryControl = 73,
		eRule_SilkToSilkConstraint = 74,
		eRule_SilkToSolderMaskConstraint = 75,
		eRule_SlewRateFalling = 76,
		eRule_SlewRateRising = 77,
		eRule_UnRoutedNet = 78,
		eRule_UndershootFalling = eRule_Undershoot_FallingEdge,
		eRule_UndershootRising = eRule_Undershoot_RisingEdge,
		eRule_UnpouredPolygon = 79,
		// Names the callers use for these members.
		eRule_AssemblyTestpointStyle = eRule_AssemblyTestPointStyle,
		eRule_AssemblyTestpointUsage = eRule_AssemblyTestPointUsage,
		eRule_CreepageDistance = 80,
		eRule_DiffPairsRouting = eRule_DifferentialPairsRouting,
		eRule_FabricationTestpointStyle = 81,
		eRule_FabricationTestpointUsage = 82,
		eRule_Flight_Time_Falling_Edge = eRule_FlightTime_FallingEdge,
		eRule_Flight_Time_Rising_Edge = eRule_FlightTime_RisingEdge,
		eRule_Height = eRule_MaxMinHeight,
		eRule_ImpedanceConstraint = 83,
		eRule_Layer_Stack = eRule_LayerStack,
		eRule_Length = eRule_MatchedLengths,
		eRule_MatchedNetLengths = 84,
		eRule_MaxViaCount = eRule_MaximumViaCount,
		eRule_MinimizeSolderMaskSlivers = 85,
		eRule_PinHoleNotConnected = 86,
		eRule_Plane = 87,
		eRule_PlanePowerConnectStyle = eRule_PowerPlaneConnectStyle,
		eRule_SMDEntry = eRule_SMDPADEntry,
		eRule_Signal_Base_Value = eRule_SignalBaseValue,
		eRule_Signal_Top_Value = eRule_SignalTopValue,
		eRule_SilkToBoardRegionClearance = 88,
		eRule_Slope_Falling_Edge = eRule_MaxSlope_FallingEdge,
		eRule_Slope_Rising_Edge = eRule_MaxSlope_RisingEdge,
		eRule_Supply_Nets = eRule_SupplyNets,
		eRule_Testpoint = eRule_MaxMinHoleSize,
		eRule_Width = eRule_MaxMinWidth,
	}


	public enum TRuleLayerKind : byte {
		eRuleLayerKind_SameLayer = 0x0,
		eRuleLayerKind_AdjacentLayer = 0x1,
		// Names the callers use for these members.
		eRuleKind_AdjacentLayers = 2,
		eRuleKind_SameLayer = eRuleLayerKind_SameLayer,
	}


	public enum TSameNamePadstackReplacementMode : byte {
		eAskUser = 0x0,
		eReplaceOne = 0x1,
		eReplaceAll = 0x2,
		eRenameOne = 0x3,
		eRenameAll = 0x4,
		eKeepOneExisting = 0x5,
		eKeepAllExisting = 0x6,
	}


	public enum TScopeId : byte {
		eScope1 = 0x0,
		eScope2 = 0x1,
	}


	/// <summary>
	/// The members run without gaps from 0 to 0x28, 41 kinds in all. Combined scopes such as
	/// eScopeKindNetAndLayer are single values here, not bit combinations of the simpler kinds.
	/// </summary>
	public enum TScopeKind : byte {
		eScopeKindBoard = 0x0,
		eScopeKindLayerClass = 0x1,
		eScopeKindLayer = 0x2,
		eScopeKindObjectKind = 0x3,
		eScopeKindFootprint = 0x4,
		eScopeKindComponentClass = 0x5,
		eScopeKindComponent = 0x6,
		eScopeKindNetClass = 0x7,
		eScopeKindNet = 0x8,
		eScopeKindFromToClass = 0x9,
		eScopeKindFromTo = 0xA,
		eScopeKindPadClass = 0xB,
		eScopeKindPadSpec = 0xC,
		eScopeKindViaSpec = 0xD,
		eScopeKindFootprintPad = 0xE,
		eScopeKindPad = 0xF,
		eScopeKindRegion = 0x10,
		eScopeKindSignalClass = 0x11,
		eScopeKindLayerStackRegion = 0x12,
		eScopeKindDiffPair = 0x13,
		eScopeKindDiffPairClass = 0x14,
		eScopeKindPackage = 0x15,
		eScopeKindDrillPair = 0x16,
		eScopeKindInPolygon = 0x17,
		eScopeKindPadType = 0x18,
		eScopeKindWithinRoom = 0x19,
		eScopeKindNetAndLayer = 0x1A,
		eScopeKindNetAndFootPrint = 0x1B,
		eScopeKindLayerAndDiffPairClass = 0x1C,
		eScopeKindPackageAndComponentClass = 0x1D,
		eScopeKindFootPrintAndLayer = 0x1E,
		eScopeKindNetAndPadType = 0x1F,
		eScopeKindPolygonAndLayer = 0x20,
		eScopeKindPadClassAndLayer = 0x21,
		eScopeKindObjectKindAndLayer = 0x22,
		eScopeKindNetAndDrillPair = 0x23,
		eScopeKindNetClassAndDrillPair = 0x24,
		eScopeKindSignalClassAndLayer = 0x25,
		eScopeKindComponentAndLayer = 0x26,
		eScopeKindPackageAndLayer = 0x27,
		eScopeKindAdvanced = 0x28,
	}


	public enum TScopeObjectId : byte {
		eRuleObject_None = 0x0,
		eRuleObject_Wire = 0x1,
		eRuleObject_Pin = 0x2,
		eRuleObject_Smd = 0x3,
		eRuleObject_Via = 0x4,
		eRuleObject_Fill = 0x5,
		eRuleObject_Polygon = 0x6,
		eRuleObject_KeepOut = 0x7,
		// Names the callers use for these members.
		eScopeObjectFill = eRuleObject_Fill,
		eScopeObjectKeepOut = eRuleObject_KeepOut,
		eScopeObjectNone = eRuleObject_None,
		eScopeObjectPin = eRuleObject_Pin,
		eScopeObjectPolygon = eRuleObject_Polygon,
		eScopeObjectSmd = eRuleObject_Smd,
		eScopeObjectVia = eRuleObject_Via,
		eScopeObjectWire = eRuleObject_Wire,
	}
	#region TSerialParameters
	/// <summary>
	/// Sequential layout places Parity first, then DataBits, StopBits, Baud and HandShaking in that
	/// order. Native code reads them by position, so the order must not change.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct TSerialParameters {
		/// <summary>
		/// Parity is a one-byte TParity, so eParityNone (0) is what a zeroed struct carries.
		/// </summary>
		public TParity Parity;
		public TDataBits DataBits;
		public TStopBits StopBits;
		public TBaud Baud;
		public THandshaking HandShaking;
	}
	#endregion
	#region TSetOfPlotLayers
	
	/// <summary>
	/// The GUID is the identity native code and QueryInterface use for this interface.
	/// InterfaceIsIUnknown means only the three IUnknown slots precede the members below, with no
	/// IDispatch. In .NET COM interop a derived interface does not inherit its base's vtable slots,
	/// so every base member is redeclared here with new in the exact native slot order.
	/// </summary>
	[Guid("FDEB86B7-224D-4616-800C-D661E169A09E")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface TSetOfPlotLayers : IPCB_LayerSet
	{
		/// <summary>
		/// UnmanagedType.I1 marshals the result as a one-byte boolean instead of the default
		/// four-byte Win32 BOOL. This matches a native function that returns a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool Contains(Basic.TV7_Layer argL);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Include(Basic.TV7_Layer argL);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Include([MarshalAs(UnmanagedType.Interface)] IPCB_LayerIterator argL);
		#region IPCB_LayerSet.Include (Deprecated Do Not Use)

		
		/// <summary>
		/// This placeholder only occupies a vtable slot, and the number in its name equals its
		/// zero-based position among the declared members (Contains is 0). Removing or reordering
		/// any placeholder shifts every later slot, so calls would reach the wrong native function.
		/// </summary>
		void DoNotUse_Include_3();
		
		#endregion
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Include([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argL);
		
		/// <summary>
		/// The layer set is passed by reference, so native code receives a pointer to it. [In]
		/// limits marshaling to copying the value in, so changes made by native code are not copied
		/// back.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Include([In] ref TV6_LayerSet argLayerSet);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Include(TV6_Layer argL);
		#region IPCB_LayerSet.IncludeA (Deprecated Do Not Use)

		
		/// <summary>
		/// This placeholder holds slot 7, between the TV6_Layer overload of Include at slot 6 and
		/// Exclude at slot 8.
		/// </summary>
		void DoNotUse_IncludeA_7();
		
		#endregion
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Exclude(Basic.TV7_Layer argL);
		#region IPCB_LayerSet.ExcludeA (Deprecated Do Not Use)

		
		void DoNotUse_ExcludeA_9();
		
		#endregion
		#region IPCB_LayerSet.Exclude (Deprecated Do Not Use)

		
		void DoNotUse_Exclude_10();
		
		#endregion
		
		/// <summary>
		/// From here on the members fill slots 11 to 30 in declaration order. Inserting a new
		/// method anywhere before the end would renumber the methods after it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet ExcludeAllLayers();
		
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsFinite();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerIterator LayerIterator();
		/// <summary>
		/// This member has no MarshalAs attribute, so the layer value is returned with the default
		/// marshaling for its type.
		/// </summary>
		new Basic.TV7_Layer GetFirstLayer();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet ExcludeSignalLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet ExcludeMechanicalLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet ExcludeInternalPlaneLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeSignalLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeMiscLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeMechanicalLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeInternalPlaneLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeStandardLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet IncludeAllLayers();
		
		[return: MarshalAs(UnmanagedType.I1)]
		new bool ContainsInternalPlaneLayers();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Complement();
		
		/// <summary>
		/// Intersection and Union take another IPCB_LayerSet and return an interface reference.
		/// Whether that reference is the receiver or a new set is decided by the native
		/// implementation.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Intersection([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Union([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
		
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsAllLayers();
		
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsEmpty();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_LayerSet Replicate();
		#region IPCB_LayerSet.ToString (Deprecated Do Not Use)

		
		/// <summary>
		/// This placeholder holds slot 31. It is a plain void method, so calling it from managed
		/// code still invokes whatever native function sits at that position.
		/// </summary>
		void DoNotUse_ToString_31();
		
		#endregion
		
		/// <summary>
		/// The two EqualTo overloads fill consecutive slots 32 and 33. C# picks one by argument
		/// type at compile time, while native code tells them apart only by slot, so their order
		/// must stay as declared.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool EqualTo([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
		
		[return: MarshalAs(UnmanagedType.I1)]
		new bool EqualTo(TLayerPartitionSet argLayerSet);
		#region IPCB_LayerSet.SerializeToString (Deprecated Do Not Use)

		
		/// <summary>
		/// This placeholder holds slot 34, the last member, so it closes the vtable layout this
		/// interface expects.
		/// </summary>
		void DoNotUse_SerializeToString_34();
		
		#endregion
	} 
	#endregion
	
	public enum TSetOperation : byte {
		eSetOperation_Difference = 0x0,
		eSetOperation_Intersection = 0x1,
		eSetOperation_ExculsiveOr = 0x2,
		eSetOperation_Union = 0x3,
	}


	/// <summary>
	/// Every eShape_ name in the alias group equals an original member. For example eShape_Round
	/// shares 1 with eRounded, so either name may be used when setting or comparing shapes.
	/// </summary>
	public enum TShape : byte {
		eNoShape = 0x0,
		eRounded = 0x1,
		eRectangular = 0x2,
		eOctagonal = 0x3,
		eCircleShape = 0x4,
		eArcShape = 0x5,
		eTerminator = 0x6,
		eRoundRectShape = 0x7,
		eRotatedRectShape = 0x8,
		eRoundedRectangular = 0x9,
		// Names the callers use for these members.
		eShape_Arc = eArcShape,
		eShape_Circle = eCircleShape,
		eShape_NoShape = eNoShape,
		eShape_Octagonal = eOctagonal,
		eShape_Rectangular = eRectangular,
		eShape_RotatedRect = eRotatedRectShape,
		eShape_Round = eRounded,
		eShape_RoundRect = eRoundRectShape,
		eShape_RoundedRectangle = eRoundedRectangular,
		eShape_Terminator = eTerminator,
	}


	public enum TShowLockedTextureKind : byte {
		eShowLockedTexture_Never = 0x0,
		eShowLockedTexture_Always = 0x1,
		eShowLockedTexture_WhenHighlighting = 0x2,
	}


	public enum TSignalLevel : byte {
		eLowLevel = 0x0,
		eHighLevel = 0x1,
	}


	/// <summary>
	/// The modes run 0 to 3 with no aliases, and eSRIgnoreObstacle (0) is what a zero-initialised
	/// field holds.
	/// </summary>
	public enum TSmartRouteMode : byte {
		eSRIgnoreObstacle = 0x0,
		eSRAvoidObstacle = 0x1,
		eSRWalkAroundObstacle = 0x2,
		eSRPushObstacle = 0x3,
	}


	public enum TSmartUnionAlignmentType : byte {
		eBottom = 0x0,
		eTop = 0x1,
	}


	public enum TSmartUnionObjectType : byte {
		eUnknown = 0x0,
		eDrillTable = 0x1,
		eViaStitching = 0x2,
		eLayerStackTable = 0x3,
		eAccordion = 0x4,
		eMetaDataSmartUnion = 0x5,
		eViaShielding = 0x6,
		eMultilineText = 0x7,
		eAccordionDiffPair = 0x8,
		eRectangleSmartUnion = 0x9,
	}


	public enum TSnappingEntity : byte {
		eSnappingEntity_Axises = 0x0,
		eSnappingEntity_Grids = 0x1,
		eSnappingEntity_Guides = 0x2,
		eSnappingEntity_TrackArcsVertexes = 0x3,
		eSnappingEntity_TrackArcsLines = 0x4,
		eSnappingEntity_Intersections = 0x5,
		eSnappingEntity_PadCenters = 0x6,
		eSnappingEntity_PadVertexes = 0x7,
		eSnappingEntity_PadEdges = 0x8,
		eSnappingEntity_ViaCenters = 0x9,
		eSnappingEntity_RegionsPolygonsFills = 0xA,
		eSnappingEntity_BoardShape = 0xB,
		eSnappingEntity_FootprintOrigins = 0xC,
		eSnappingEntity_3DBodySnapPoints = 0xD,
		eSnappingEntity_Texts = 0xE,
		eSnappingEntity_ArcCenters = 0xF,
	}


	public enum TSortBy : byte {
		eSortByAXThenAY = 0x0,
		eSortByAXThenDY = 0x1,
		eSortByAYThenAX = 0x2,
		eSortByDYThenAX = 0x3,
		eSortByName = 0x4,
	}


	public enum TSpecialMaterials : byte {
		smPolygonCutoutOutline = 0x0,
		smViaPowerPlaneConnection = 0x1,
		smPadPowerPlaneConnection = 0x2,
		smComponentReferencePoint = 0x3,
		smComponentBodyReferencePoint = 0x4,
		smComponentBodySnapPoint = 0x5,
		smViaHoleShape2D = 0x6,
		smTHPadShape = 0x7,
		smViaNetName = 0x8,
		smPadNetName = 0x9,
		smTrackNetName = 0xA,
		smRoomName = 0xB,
		smComponentJumper = 0xC,
		smBoardRegionOutline = 0xD,
		smSplitPlane2DHighlight = 0xE,
		smDesignViewTitle = 0xF,
		smTextSpecialString = 0x10,
	}


	public enum TStimulusType : byte {
		eConstantLevel = 0x0,
		eSinglePulse = 0x1,
		ePeriodicPulse = 0x2,
	}


	public enum TStopBits : byte {
		eStopBits1 = 0x0,
		eStopBits1_5 = 0x1,
		eDataBits2 = 0x2,
	}
	#region TStrokeRecord
	/// <summary>
	/// Four ints in sequence give x1 at 0, y1 at 4, x2 at 8 and y2 at 12, 16 bytes in all with no
	/// padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 8)]
	public struct TStrokeRecord {
		public int x1;
		public int y1;
		public int x2;
		public int y2;
	}
	#endregion
	public enum TTargetLengthMode : byte {
		eTargetLength_Manual = 0x0,
		eTargetLength_FromNet = 0x1,
		eTargetLength_FromRules = 0x2,
		eTargetLength_FromDiffPairs = 0x3,
	}


	public enum TTestMode : byte {
		eBareBoardFabrication = 0x0,
		eInCircuitAssembly = 0x1,
	}


	public enum TTestpointAllowedSide : byte {
		eAllowTopSide = 0x0,
		eAllowBottomSide = 0x1,
		// Names the callers use for these members.
		eAllow_Bottom = eAllowBottomSide,
		eAllow_Top = eAllowTopSide,
	}


	public enum TTestpointValid : byte {
		eRequire = 0x0,
		eInvalid = 0x1,
		eIgnore = 0x2,
		eRequireAtLeafs = 0x3,
	}


	public enum TTextAlignment : byte {
		eNoneAlign = 0x0,
		eCentreAlign = 0x1,
		eLeftAlign = 0x2,
		eRightAlign = 0x3,
		eTopAlign = 0x4,
		eBottomAlign = 0x5,
	}


	/// <summary>
	/// Every alias reverses the word order of an original position and shares its number. For
	/// example eAutoPos_CenterTop and eAutoPos_TopCenter are both 4, so only the original nine
	/// values exist at the byte level.
	/// </summary>
	public enum TTextAutoposition : byte {
		eAutoPos_Manual = 0x0,
		eAutoPos_TopLeft = 0x1,
		eAutoPos_CenterLeft = 0x2,
		eAutoPos_BottomLeft = 0x3,
		eAutoPos_TopCenter = 0x4,
		eAutoPos_CenterCenter = 0x5,
		eAutoPos_BottomCenter = 0x6,
		eAutoPos_TopRight = 0x7,
		eAutoPos_CenterRight = 0x8,
		eAutoPos_BottomRight = 0x9,
		// Names the callers use for these members.
		eAutoPos_CenterBottom = eAutoPos_BottomCenter,
		eAutoPos_CenterTop = eAutoPos_TopCenter,
		eAutoPos_LeftBottom = eAutoPos_BottomLeft,
		eAutoPos_LeftCenter = eAutoPos_CenterLeft,
		eAutoPos_LeftTop = eAutoPos_TopLeft,
		eAutoPos_RightBottom = eAutoPos_BottomRight,
		eAutoPos_RightCenter = eAutoPos_CenterRight,
		eAutoPos_RightTop = eAutoPos_TopRight,
	}


	public enum TTextBorderSpaceType : byte {
		bstMargin = 0x0,
		bstOffset = 0x1,
	}


	public enum TTextKind : byte {
		eText_StrokeFont = 0x0,
		eText_TrueTypeFont = 0x1,
		eText_BarCode = 0x2,
	}


	/// <summary>
	/// The three e-prefixed names take new values 3 to 5 and alias none of trdRule, trdUser or
	/// trdDefault. For example eDefaultReliefProfile (3) does not equal trdDefault (2).
	/// </summary>
	public enum TThermalReliefDefinedType : byte {
		trdRule = 0x0,
		trdUser = 0x1,
		trdDefault = 0x2,
		// Names the callers use for these members.
		eDefaultReliefProfile = 3,
		eRuleDefinedReliefProfile = 4,
		eUserDefinedReliefProfile = 5,
	}


	public enum TTurnDirection : byte {
		eTurn_CounterClockWise = 0x0,
		eTurn_None = 0x1,
		eTurn_ClockWise = 0x2,
	}


	/// <summary>
	/// eUnit_mil (2) and eUnit_mm (3) are new values, while Imperial and Metric alias 1 and 0. Code
	/// checking for metric units must therefore test both eMetric and eUnit_mm, since a field may
	/// hold either.
	/// </summary>
	public enum TUnit : byte {
		eMetric = 0x0,
		eImperial = 0x1,
		// Names the callers use for these members.
		eUnit_mil = 2,
		eUnit_mm = 3,
		// Names the callers use for these members.
		Imperial = eImperial,
		Metric = eMetric,
	}


	public enum TUnitStyle : byte {
		eNoUnits = 0x0,
		eYesUnits = 0x1,
		eParenthUnits = 0x2,
	}


	/// <summary>
	/// Members cycle relief, direct and tagged for each of four power planes. Plane n relief is
	/// 3n−2, direct 3n−1 and tagged 3n: plane 3 gives relief 7, direct 8 and tagged 9.
	/// </summary>
	public enum TV3_PwrGnd : byte {
		eV3_NoConnection = 0x0,
		eV3_ReliefToPwr1 = 0x1,
		eV3_DirectToPwr1 = 0x2,
		eV3_TaggedToPwr1 = 0x3,
		eV3_ReliefToPwr2 = 0x4,
		eV3_DirectToPwr2 = 0x5,
		eV3_TaggedToPwr2 = 0x6,
		eV3_ReliefToPwr3 = 0x7,
		eV3_DirectToPwr3 = 0x8,
		eV3_TaggedToPwr3 = 0x9,
		eV3_ReliefToPwr4 = 0xA,
		eV3_DirectToPwr4 = 0xB,
		eV3_TaggedToPwr4 = 0xC,
	}


	/// <summary>
	/// The originals run without gaps from 0 to 0x52, 83 values. Mid layer n is n+1, so
	/// eV6_MidLayer10 is 11. Internal plane n is 0x26+n, so plane 1 is 39. Mechanical layer n is
	/// 0x38+n, so Mechanical16 is 72. eV6_BottomLayer (0x20) sits between the mid layers and the
	/// overlays.
	/// </summary>
	public enum TV6_Layer : byte {
		eV6_NoLayer = 0x0,
		eV6_TopLayer = 0x1,
		eV6_MidLayer1 = 0x2,
		eV6_MidLayer2 = 0x3,
		eV6_MidLayer3 = 0x4,
		eV6_MidLayer4 = 0x5,
		eV6_MidLayer5 = 0x6,
		eV6_MidLayer6 = 0x7,
		eV6_MidLayer7 = 0x8,
		eV6_MidLayer8 = 0x9,
		eV6_MidLayer9 = 0xA,
		eV6_MidLayer10 = 0xB,
		eV6_MidLayer11 = 0xC,
		eV6_MidLayer12 = 0xD,
		eV6_MidLayer13 = 0xE,
		eV6_MidLayer14 = 0xF,
		eV6_MidLayer15 = 0x10,
		eV6_MidLayer16 = 0x11,
		eV6_MidLayer17 = 0x12,
		eV6_MidLayer18 = 0x13,
		eV6_MidLayer19 = 0x14,
		eV6_MidLayer20 = 0x15,
		eV6_MidLayer21 = 0x16,
		eV6_MidLayer22 = 0x17,
		eV6_MidLayer23 = 0x18,
		eV6_MidLayer24 = 0x19,
		eV6_MidLayer25 = 0x1A,
		eV6_MidLayer26 = 0x1B,
		eV6_MidLayer27 = 0x1C,
		eV6_MidLayer28 = 0x1D,
		eV6_MidLayer29 = 0x1E,
		eV6_MidLayer30 = 0x1F,
		eV6_BottomLayer = 0x20,
		eV6_TopOverlay = 0x21,
		eV6_BottomOverlay = 0x22,
		eV6_TopPaste = 0x23,
		eV6_BottomPaste = 0x24,
		eV6_TopSolder = 0x25,
		eV6_BottomSolder = 0x26,
		eV6_InternalPlane1 = 0x27,
		eV6_InternalPlane2 = 0x28,
		eV6_InternalPlane3 = 0x29,
		eV6_InternalPlane4 = 0x2A,
		eV6_InternalPlane5 = 0x2B,
		eV6_InternalPlane6 = 0x2C,
		eV6_InternalPlane7 = 0x2D,
		eV6_InternalPlane8 = 0x2E,
		eV6_InternalPlane9 = 0x2F,
		eV6_InternalPlane10 = 0x30,
		eV6_InternalPlane11 = 0x31,
		eV6_InternalPlane12 = 0x32,
		eV6_InternalPlane13 = 0x33,
		eV6_InternalPlane14 = 0x34,
		eV6_InternalPlane15 = 0x35,
		eV6_InternalPlane16 = 0x36,
		eV6_DrillGuide = 0x37,
		eV6_KeepOutLayer = 0x38,
		eV6_Mechanical1 = 0x39,
		eV6_Mechanical2 = 0x3A,
		eV6_Mechanical3 = 0x3B,
		eV6_Mechanical4 = 0x3C,
		eV6_Mechanical5 = 0x3D,
		eV6_Mechanical6 = 0x3E,
		eV6_Mechanical7 = 0x3F,
		eV6_Mechanical8 = 0x40,
		eV6_Mechanical9 = 0x41,
		eV6_Mechanical10 = 0x42,
		eV6_Mechanical11 = 0x43,
		eV6_Mechanical12 = 0x44,
		eV6_Mechanical13 = 0x45,
		eV6_Mechanical14 = 0x46,
		eV6_Mechanical15 = 0x47,
		eV6_Mechanical16 = 0x48,
		eV6_DrillDrawing = 0x49,
		eV6_MultiLayer = 0x4A,
		eV6_ConnectLayer = 0x4B,
		eV6_BackGroundLayer = 0x4C,
		eV6_DRCErrorLayer = 0x4D,
		eV6_HighlightLayer = 0x4E,
		eV6_GridColor1 = 0x4F,
		eV6_GridColor10 = 0x50,
		eV6_PadHoleLayer = 0x51,
		eV6_ViaHoleLayer = 0x52,
		// Names the callers use for these members.
		eBackGroundLayer = eV6_BackGroundLayer,
		eBottomLayer = eV6_BottomLayer,
		eBottomOverlay = eV6_BottomOverlay,
		eBottomPaste = eV6_BottomPaste,
		eBottomSolder = eV6_BottomSolder,
		eConnectLayer = eV6_ConnectLayer,
		eDRCErrorLayer = eV6_DRCErrorLayer,
		eDrillDrawing = eV6_DrillDrawing,
		eDrillGuide = eV6_DrillGuide,
		eGridColor1 = eV6_GridColor1,
		eGridColor10 = eV6_GridColor10,
		eHighlightLayer = eV6_HighlightLayer,
		eInternalPlane1 = eV6_InternalPlane1,
		eInternalPlane10 = eV6_InternalPlane10,
		eInternalPlane11 = eV6_InternalPlane11,
		eInternalPlane12 = eV6_InternalPlane12,
		eInternalPlane13 = eV6_InternalPlane13,
		eInternalPlane14 = eV6_InternalPlane14,
		eInternalPlane15 = eV6_InternalPlane15,
		eInternalPlane16 = eV6_InternalPlane16,
		eInternalPlane2 = eV6_InternalPlane2,
		eInternalPlane3 = eV6_InternalPlane3,
		eInternalPlane4 = eV6_InternalPlane4,
		eInternalPlane5 = eV6_InternalPlane5,
		eInternalPlane6 = eV6_InternalPlane6,
		eInternalPlane7 = eV6_InternalPlane7,
		eInternalPlane8 = eV6_InternalPlane8,
		eInternalPlane9 = eV6_InternalPlane9,
		eKeepOutLayer = eV6_KeepOutLayer,
		eMechanical1 = eV6_Mechanical1,
		eMechanical10 = eV6_Mechanical10,
		eMechanical11 = eV6_Mechanical11,
		eMechanical12 = eV6_Mechanical12,
		eMechanical13 = eV6_Mechanical13,
		eMechanical14 = eV6_Mechanical14,
		eMechanical15 = eV6_Mechanical15,
		eMechanical16 = eV6_Mechanical16,
		eMechanical2 = eV6_Mechanical2,
		eMechanical3 = eV6_Mechanical3,
		eMechanical4 = eV6_Mechanical4,
		eMechanical5 = eV6_Mechanical5,
		eMechanical6 = eV6_Mechanical6,
		eMechanical7 = eV6_Mechanical7,
		eMechanical8 = eV6_Mechanical8,
		eMechanical9 = eV6_Mechanical9,
		eMidLayer1 = eV6_MidLayer1,
		eMidLayer10 = eV6_MidLayer10,
		eMidLayer11 = eV6_MidLayer11,
		eMidLayer12 = eV6_MidLayer12,
		eMidLayer13 = eV6_MidLayer13,
		eMidLayer14 = eV6_MidLayer14,
		eMidLayer15 = eV6_MidLayer15,
		eMidLayer16 = eV6_MidLayer16,
		eMidLayer17 = eV6_MidLayer17,
		eMidLayer18 = eV6_MidLayer18,
		eMidLayer19 = eV6_MidLayer19,
		eMidLayer2 = eV6_MidLayer2,
		eMidLayer20 = eV6_MidLayer20,
		eMidLayer21 = eV6_MidLayer21,
		eMidLayer22 = eV6_MidLayer22,
		eMidLayer23 = eV6_MidLayer23,
		eMidLayer24 = eV6_MidLayer24,
		eMidLayer25 = eV6_MidLayer25,
		eMidLayer26 = eV6_MidLayer26,
		eMidLayer27 = eV6_MidLayer27,
		eMidLayer28 = eV6_MidLayer28,
		eMidLayer29 = eV6_MidLayer29,
		eMidLayer3 = eV6_MidLayer3,
		eMidLayer30 = eV6_MidLayer30,
		eMidLayer4 = eV6_MidLayer4,
		eMidLayer5 = eV6_MidLayer5,
		eMidLayer6 = eV6_MidLayer6,
		eMidLayer7 = eV6_MidLayer7,
		eMidLayer8 = eV6_MidLayer8,
		eMidLayer9 = eV6_MidLayer9,
		eMultiLayer = eV6_MultiLayer,
		eNoLayer = eV6_NoLayer,
		ePadHoleLayer = eV6_PadHoleLayer,
		eTopLayer = eV6_TopLayer,
		eTopOverlay = eV6_TopOverlay,
		eTopPaste = eV6_TopPaste,
		eTopSolder = eV6_TopSolder,
		eViaHoleLayer = eV6_ViaHoleLayer,
		// Names the callers use for these members.
		eBackground = 83,
		eDRCErrorMarkers = 84,
		eSelectLayer = 85,
		eV6_KeepOut = 86,
		eV6_Melnotro_Layer_33 = 87,
		eV6_Melnotro_Layer_34 = 88,
		eV6_Melnotro_Layer_35 = 89,
		eV6_Melnotro_Layer_36 = 90,
		eV6_Melnotro_Layer_37 = 91,
		eV6_Melnotro_Layer_38 = 92,
		eVisibleGridOne = 93,
		eVisibleGridTwo = 94,
	}
	#region TV6_PadCache
	/// <summary>
	/// Pack = 1 removes padding. PlaneConnectionStyle is at 0, ReliefConductorWidth at 1,
	/// ReliefEntries (a short) at 5, ReliefAirGap at 7, PowerPlaneReliefExpansion at 11,
	/// PowerPlaneClearance at 15, PasteMaskExpansion at 19, SolderMaskExpansion at 23 and Planes at
	/// 27. The TCacheState flags follow from offset 29.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TV6_PadCache {
		/// <summary>
		/// This byte uses TPlaneConnectionStyle numbering, where 0 is no connect. It does not use
		/// TPlaneConnectStyle, where 0 is relief.
		/// </summary>
		public TPlaneConnectionStyle PlaneConnectionStyle;
		public int ReliefConductorWidth;
		public short ReliefEntries;
		public int ReliefAirGap;
		public int PowerPlaneReliefExpansion;
		public int PowerPlaneClearance;
		public int PasteMaskExpansion;
		public int SolderMaskExpansion;
		public ushort Planes;
		/// <summary>
		/// Each value above has a matching TCacheState flag, paired by name and not by position.
		/// PowerPlaneClearanceValid comes after SolderMaskExpansionValid even though its value
		/// precedes PasteMaskExpansion. Sorting the flags to mirror the values would move every
		/// offset after them.
		/// </summary>
		public TCacheState PlaneConnectionStyleValid;
		public TCacheState ReliefConductorWidthValid;
		public TCacheState ReliefEntriesValid;
		public TCacheState ReliefAirGapValid;
		public TCacheState PowerPlaneReliefExpansionValid;
		public TCacheState PasteMaskExpansionValid;
		public TCacheState SolderMaskExpansionValid;
		public TCacheState PowerPlaneClearanceValid;
		public TCacheState PlanesValid;
	}
	#endregion
}
