/*
 * Defines only value types: byte-backed enumerations with every member numbered explicitly, a few
 * of which give one value two names, and structs whose marshalled layout is pinned by StructLayout
 * and MarshalAs. Nothing here holds state or runs logic, so there is no call order to respect.
 * Callers exchange the enum values as plain numbers and fill or read the structs field by field.
 * Because the numbers are written out, renumbering or reordering a member changes what any stored
 * or exchanged byte means.
 */
using System;
using System.Runtime.InteropServices;

namespace xPCBTypes
{
    /// <summary>
    /// Members run from 0 to 23 with no gaps. A field of this type that is never assigned holds 0,
    /// which is eAutorouteMode_Options rather than a start, stop or pause value.
    /// </summary>
    public enum TAutorouterMode : byte
    {
        eAutorouteMode_Options = 0,
        eAutorouteMode_Pause = 1,
        eAutorouteMode_Restart = 2,
        eAutorouteMode_Stop = 3,
        eAutorouteMode_Start = 4,
        eAutorouteMode_Guide = 5,
        eAutorouteMode_Connection = 6,
        eAutorouteMode_Component = 7,
        eAutorouteMode_OnSelectedComponents = 8,
        eAutorouteMode_BetweenSelectedComponents = 9,
        eAutorouteMode_SingleComponent = 10,
        eAutorouteMode_Area = 11,
        eAutorouteMode_Border = 12,
        eAutorouteMode_ToMouse = 13,
        eAutorouteMode_Net = 14,
        eAutorouteMode_Room = 15,
        eAutorouteMode_SingleRoom = 16,
        eAutorouteMode_Pad = 17,
        PowerPlaneNets = 18,
        SignalNets = 19,
        eAutorouteMode_ComponentClass = 20,
        eAutorouteMode_NetClass = 21,
        eAutorouteMode_ExportData = 22,
        eAutorouteMode_RecordTestResults = 23,
    }

    public enum TBidirectionMode : byte
    {
        eNone = 0,
        eInsideSelection = 1,
        eTouchingSelection = 2,
        eBidirectionalSelection = 3,
    }

    /// <summary>
    /// The thirty-three members are numbered 0 to 32 as sequential indexes, not bit values. OR-ing
    /// them together does not request several report sections at once.
    /// </summary>
    public enum TBoardReportOption : byte
    {
        eBoardReportOption_AppendFile = 0,
        eBoardReportOption_BoardSpecs = 1,
        eBoardReportOption_LayerInfo = 2,
        eBoardReportOption_LayerPair = 3,
        eBoardReportOption_NonPlatedHoles = 4,
        eBoardReportOption_PlatedHoles = 5,
        eBoardReportOption_NonPlatedSlots = 6,
        eBoardReportOption_PlatedSlots = 7,
        eBoardReportOption_NonPlatedSquareHoles = 8,
        eBoardReportOption_PlatedSquareHoles = 9,
        eBoardReportOption_AnnularRingsTopLayer = 10,
        eBoardReportOption_AnnularRingsMidLayer1 = 11,
        eBoardReportOption_AnnularRingsBottomLayer = 12,
        eBoardReportOption_PadSolderMask = 13,
        eBoardReportOption_PadPasteMask = 14,
        eBoardReportOption_PadPwrGndExpansion = 15,
        eBoardReportOption_PadReliefConductorWidth = 16,
        eBoardReportOption_PadReliefAirGap = 17,
        eBoardReportOption_PadReliefEntries = 18,
        eBoardReportOption_ViaSolderMask = 19,
        eBoardReportOption_ViaPwrGndExpansion = 20,
        eBoardReportOption_TrackWidth = 21,
        eBoardReportOption_ArcWidth = 22,
        eBoardReportOption_ArcRadius = 23,
        eBoardReportOption_ArcAngles = 24,
        eBoardReportOption_TextHeight = 25,
        eBoardReportOption_TextWidth = 26,
        eBoardReportOption_PolygonClearance = 27,
        eBoardReportOption_NetWidth = 28,
        eBoardReportOption_NetViaSize = 29,
        eBoardReportOption_RoutingInfo = 30,
        eBoardReportOption_SelectedObjects = 31,
        eBoardReportOption_CopperArea = 32,
    }

    public enum TCase : byte
    {
        eNoCase = 0,
        eUpperCase = 1,
        eAllCase = 2,
    }

    /// <summary>
    /// The numbers are sequential, not bit flags. OR-ing cCheckZAxisClearance (1) with cSkipPadHole
    /// (2) gives 3, which reads back as cTrueDistance. Holding several options therefore needs a
    /// collection of values, not one combined value.
    /// </summary>
    public enum TCheckOptions : byte
    {
        cCheckSolderMask = 0,
        cCheckZAxisClearance = 1,
        cSkipPadHole = 2,
        cTrueDistance = 3,
        cCheckPadsOnNonSignalLayers = 4,
        cIgnoreLayers = 5,
    }

    public enum TComponentModelPref : byte
    {
        ePreferBoth = 0,
        ePreferSimple = 1,
        ePreferSTEP = 2,
    }

    public enum TCursorOnHotSpotKind : byte
    {
        eNonElectrical = 0,
        eMajorHotSpot = 1,
        eMinorHotSpot = 2,
        eMinisculeHotSpot = 3,
    }

    public enum TDRCLayerType : byte
    {
        eLayerType_DRCError = 0,
        eLayerType_Violation = 1,
    }

    public enum TDisplayNetNamesOnTracksKind : byte
    {
        eNetNamesDisplay_DoNotDisplay = 0,
        eNetNamesDisplay_SingleAndCentered = 1,
        eNetNamesDisplay_Repeated = 2,
        // Names the callers use for these members.
        eDisplayNetNamesOnTracksKind_DoNotDisplay = eNetNamesDisplay_DoNotDisplay,
        /// <summary>
        /// Each of these three names shares the value of the member it names, so
        /// eDisplayNetNamesOnTracksKind_Repeated and eNetNamesDisplay_Repeated are both 2 and
        /// compare equal. Enum.ToString or Enum.GetName on such a value may return either name.
        /// </summary>
        eDisplayNetNamesOnTracksKind_Repeated = eNetNamesDisplay_Repeated,
        eDisplayNetNamesOnTracksKind_SingleAndCentered = eNetNamesDisplay_SingleAndCentered,
        // Names the callers use for these members.
        eShowNetNamesOnTracksKind_Repeated = 3,
        /// <summary>
        /// Unlike the aliases above, eShowNetNamesOnTracksKind_Repeated and
        /// eShowNetNamesOnTracksKind_Single are new values, 3 and 4. A switch that handles only 0
        /// to 2 does not cover them.
        /// </summary>
        eShowNetNamesOnTracksKind_Single = 4,
    }

    public enum TDrawGridMode : byte
    {
        dgLines = 0,
        dgDots = 1,
        dgDoNotDraw = 2,
    }

    public enum TDrawModeAction : byte
    {
        eDrawModeAction_DoNothing = 0,
        eDrawModeAction_DoAllPrimsOnLayer = 1,
        eDrawModeAction_DoThisPrimOnAllLayers = 2,
        eDrawModeAction_DoThisPrimOnThisLayerOnly = 3,
        eDrawModeAction_DoAllPrimsInsideSelectionArea = 4,
    }

    /// <summary>
    /// Zero is eFanoutMode_All, so a default-initialized field selects the widest scope. The
    /// numbering differs from TAutorouterMode: the net scope is 5 here but 14 there. Values
    /// therefore cannot be cast from one enum to the other.
    /// </summary>
    public enum TFanoutMode : byte
    {
        eFanoutMode_All = 0,
        eFanoutMode_Connection = 1,
        eFanoutMode_Component = 2,
        eFanoutMode_SelectedComponents = 3,
        eFanoutMode_SingleComponent = 4,
        eFanoutMode_Net = 5,
        eFanoutMode_Room = 6,
        eFanoutMode_SingleRoom = 7,
        eFanoutMode_Pad = 8,
        eFanoutMode_PowerPlaneNets = 9,
        eFanoutMode_SignalNets = 10,
    }

    public enum TFilterContrastAdjustment : byte
    {
        eFilterContrastAdjustment_Dimmer = 0,
        eFilterContrastAdjustment_Normal = 1,
        eFilterContrastAdjustment_Brighter = 2,
    }

    public enum TGEAttributes_EmbeddedBoard : byte
    {
        eEmbeddedBoardRotation = 0,
        eEmbeddedBoardViewportScaleTR = 1,
        eEmbeddedBoardViewportScaleBL = 2,
        eEmbeddedBoardViewportScaleTL = 3,
        eEmbeddedBoardViewportScaleBR = 4,
        eEmbeddedBoardViewportMove = 5,
    }

    /// <summary>
    /// The eM… members take 0 to 3, the eB… and eT… members take 4 to 7, and eFillRotation takes 8;
    /// TGEAttributes_Text uses the same pattern. TGEAttributes_MultilineText puts rotation at 0 and
    /// its corner members at 1 to 4, so eBLLocation is 4 while eMultilineTextBLLocation is 1. These
    /// handle enums must not be cast into each other.
    /// </summary>
    public enum TGEAttributes_Fill : byte
    {
        eMLLocation = 0,
        eMTLocation = 1,
        eMRLocation = 2,
        eMBLocation = 3,
        eBLLocation = 4,
        eBRLocation = 5,
        eTLLocation = 6,
        eTRLocation = 7,
        eFillRotation = 8,
    }

    public enum TGEAttributes_MultilineText : byte
    {
        eMultilineTextRotation = 0,
        eMultilineTextBLLocation = 1,
        eMultilineTextBRLocation = 2,
        eMultilineTextTLLocation = 3,
        eMultilineTextTRLocation = 4,
        eMultilineTextLMLocation = 5,
        eMultilineTextTMLocation = 6,
        eMultilineTextRMLocation = 7,
        eMultilineTextBMLocation = 8,
    }

    public enum TGEAttributes_OLEMetadata : byte
    {
        eOLEMetadataBLLocation = 0,
        eOLEMetadataBRLocation = 1,
        eOLEMetadataTLLocation = 2,
        eOLEMetadataTRLocation = 3,
        eOLEMetadataViewportMove = 4,
        eOLEMetadataRotation = 5,
    }

    /// <summary>
    /// Zero here is eRectangleToolNone, so an unset field means no handle. In the other handle
    /// enums, 0 is a real handle.
    /// </summary>
    public enum TGEAttributes_RectangleTool : byte
    {
        eRectangleToolNone = 0,
        eRectangleToolBLLocation = 1,
        eRectangleToolBRLocation = 2,
        eRectangleToolTLLocation = 3,
        eRectangleToolTRLocation = 4,
        eRectangleToolMLLocation = 5,
        eRectangleToolMTLocation = 6,
        eRectangleToolMRLocation = 7,
        eRectangleToolMBLocation = 8,
        eRectangleToolViewportMove = 9,
        eRectangleToolRotation = 10,
    }

    /// <summary>
    /// Uses the same numbers as the first eight members of TGEAttributes_Fill but has no rotation
    /// member.
    /// </summary>
    public enum TGEAttributes_Room : byte
    {
        eMLLoc = 0,
        eMTLoc = 1,
        eMRLoc = 2,
        eMBLoc = 3,
        eBLLoc = 4,
        eBRLoc = 5,
        eTLLoc = 6,
        eTRLoc = 7,
    }

    /// <summary>
    /// Numbered 0 to 5 in the same order as TGEAttributes_EmbeddedBoard, member for member.
    /// </summary>
    public enum TGEAttributes_SmartUnionTable : byte
    {
        eSmartUnionTable_Rotation = 0,
        eSmartUnionTable_ScaleTR = 1,
        eSmartUnionTable_ScaleBL = 2,
        eSmartUnionTable_ScaleTL = 3,
        eSmartUnionTable_ScaleBR = 4,
        eSmartUnionTable_Move = 5,
    }

    public enum TGEAttributes_Text : byte
    {
        eTextMLLocation = 0,
        eTextMTLocation = 1,
        eTextMRLocation = 2,
        eTextMBLocation = 3,
        eTextBLLocation = 4,
        eTextBRLocation = 5,
        eTextTLLocation = 6,
        eTextTRLocation = 7,
        eTextRotation = 8,
    }

    /// <summary>
    /// Thirty-five members numbered 0 to 34. The default value is eNoGlobalObj.
    /// </summary>
    public enum TGlobalObjId : byte
    {
        eNoGlobalObj = 0,
        eGlobalPad = 1,
        eGlobalTrack = 2,
        eGlobalVia = 3,
        eGlobalArc = 4,
        eGlobalFill = 5,
        eGlobalText = 6,
        eGlobalComp = 7,
        eGlobalCoordinate = 8,
        eGlobalOriginalDimension = 9,
        eGlobalPolygon = 10,
        eGlobalLinearDimension = 11,
        eGlobalAngularDimension = 12,
        eGlobalRadialDimension = 13,
        eGlobalLeaderDimension = 14,
        eGlobalDatumDimension = 15,
        eGlobalBaselineDimension = 16,
        eGlobalCenterDimension = 17,
        eGlobalLinearDiameterDimension = 18,
        eGlobalRadialDiameterDimension = 19,
        eGlobalRegion = 20,
        eGlobalBoardRegion = 21,
        eGlobalComponentBody = 22,
        eGlobalDrillTable = 23,
        eGlobalLayerStackTable = 24,
        eGlobalViewPort = 25,
        eGlobalKeepoutTrack = 26,
        eGlobalKeepoutArc = 27,
        eGlobalKeepoutFill = 28,
        eGlobalKeepoutRegion = 29,
        eGlobalRectangleTool = 30,
        eGlobalExcellObject = 31,
        eGlobalDifferentialPair = 32,
        eGlobalRoom = 33,
        eGlobalEmbeddedBoard = 34,
    }

    public enum TGraphicalEditorHighlightMode : byte
    {
        hmDefault = 0,
        hmForceDimedNotMask = 1,
        hmForceHighlight = 2,
    }

    /// <summary>
    /// Zero is eHitTest_Fail, so a result that was never set reads as a failed hit test.
    /// </summary>
    public enum THitTestResult : byte
    {
        eHitTest_Fail = 0,
        eHitTest_NoAction = 1,
        eHitTest_Move = 2,
        eHitTest_Break = 3,
        eHitTest_Rotate = 4,
        eHitTest_Resize_Any = 5,
        eHitTest_Resize_Vertical = 6,
        eHitTest_Resize_Horizontal = 7,
        eHitTest_Resize_SE_NW = 8,
        eHitTest_Resize_SW_NE = 9,
        eHitTest_SmartMove = 10,
        eHitTest_SmartResize_Vertical = 11,
        eHitTest_SmartResize_Horizontal = 12,
        eHitTest_SmartResize_SE_NW = 13,
        eHitTest_SmartResize_SW_NE = 14,
        eHitTest_SmartBreak_Vertical = 15,
        eHitTest_SmartBreak_Horizontal = 16,
        eHitTest_SmartBreak_SE_NW = 17,
        eHitTest_SmartBreak_SW_NE = 18,
        eHitTest_MoveBendingLine = 19,
        eHitTest_MoveSplitBoardRegionLine = 20,
        eHitTest_OtherAction = 21,
    }

    public enum TLayerPair : byte
    {
        ePairTopBottom = 0,
        ePairTopMid1 = 1,
        ePairMid2Mid3 = 2,
        ePairMid4Mid5 = 3,
        ePairMid6Mid7 = 4,
        ePairMid8Mid9 = 5,
        ePairMid10Mid11 = 6,
        ePairMid12Mid13 = 7,
        ePairMid14Mid15 = 8,
        ePairMid16Mid17 = 9,
        ePairMid18Mid19 = 10,
        ePairMid20Mid21 = 11,
        ePairMid22Mid23 = 12,
        ePairMid24Mid25 = 13,
        ePairMid26Mid27 = 14,
        ePairMid28Mid29 = 15,
        ePairMid30Bottom = 16,
    }

    public enum TLibData : byte
    {
        eLibNone = 0,
        eLibArc = 1,
        eLibFill = 2,
        eLibPadPrePadstack = 3,
        eLibPadName = 4,
        eLibTrack = 5,
        eLibTxt = 6,
        eLibTxtDat = 7,
        eLibVia = 8,
        eLibPad = 9,
        eLibLongName = 10,
    }

    public enum TMatch : byte
    {
        eMatchNone = 0,
        eMustMatch = 1,
        eMustNotMatch = 2,
        eMatchAny = 3,
    }

    public enum TNormalMaskDimKind : byte
    {
        eGraphicalView_Normal = 0,
        eGraphicalView_Masked = 1,
        eGraphicalView_Dim = 2,
        // Names the callers use for these members.
        eMaskHighlightKind_Dim = 3,
        /// <summary>
        /// These three take new values, 3 to 5, in a different order from 0 to 2.
        /// eMaskHighlightKind_Normal (5) does not equal eGraphicalView_Normal (0), and
        /// eMaskHighlightKind_Mask (4) does not equal eGraphicalView_Masked (1).
        /// </summary>
        eMaskHighlightKind_Mask = 4,
        eMaskHighlightKind_Normal = 5,
        /// <summary>
        /// NORMAL and MASK are aliases of 0 and 1. Enum.ToString on 0 may print either NORMAL or
        /// eGraphicalView_Normal.
        /// </summary>
        NORMAL = eGraphicalView_Normal,
        MASK = eGraphicalView_Masked,
    }

    /// <summary>
    /// The success value is 2 and 0 is an abort value. A result left at its default therefore reads
    /// as an aborted placement, not a success.
    /// </summary>
    public enum TPlacementResult : byte
    {
        eSingleObjectPlacementProcessAborted = 0,
        eWholeObjectPlacementAborted = 1,
        eObjectPlacementSuccessfull = 2,
    }

    /// <summary>
    /// Sequential layout keeps the fields in declaration order when marshalled. MarshalAs(I1) makes
    /// each bool one byte instead of the default four-byte Win32 BOOL. The three fields sit at
    /// offsets 0, 1 and 2, so Marshal.SizeOf gives 3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TBoardOutlineCreationResult
    {
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean HidePart;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean SetPartHeight;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean OnTop;
    }

    /// <summary>
    /// Most fields are four-byte Int32s. SurfaceMount is marshalled as a single byte, so three
    /// padding bytes follow it and CenterOfPadsX starts on a four-byte boundary.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TCalculatedComponentFields
    {
        public RT_PCB.TComponentStyle ComponentStyle;
        public System.Int32 PadCount;
        public System.Int32 PadCount_Surface;
        public System.Int32 PadCount_Top;
        public System.Int32 PadCount_Bottom;
        public System.Int32 PadCount_ThruHole;
        public System.Int32 PadCount_Internal;
        public System.Int32 ColumnCount;
        public System.Int32 RowCount;
        public System.Int32 BigColumnCount;
        public System.Int32 BigRowCount;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean SurfaceMount;
        public System.Int32 CenterOfPadsX;
        public System.Int32 CenterOfPadsY;
        public System.Int32 CenterOfComponentX;
        public System.Int32 CenterOfComponentY;
    }

    /// <summary>
    /// The object and string fields make this struct non-blittable, so passing it to unmanaged code
    /// requires marshaling. In a default instance both reference fields are null and Layer holds
    /// its type's default value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TDRCLayerColorMapItem
    {
        public RT_PCB.TLayerPartition Layer;
        public System.Object DoNotUse_ColorType;
        public System.String DoNotUse_PairTitle;
    }

    /// <summary>
    /// Min and Max are typed as object, so a value stored in them is boxed and must be cast back to
    /// its own type when read. Nothing in the struct relates the two, and both start as null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct THeightRange
    {
        public System.Object Min;
        public System.Object Max;
    }

    /// <summary>
    /// Under Pack = 8, the four one-byte bools take offsets 0 to 3. AreaThreshold is aligned to
    /// offset 8 after four padding bytes, ArcApproximation sits at 16, RemoveNecks at 20, and
    /// NeckWidth is aligned to 24. The size is rounded up from 28 to 32 so the double stays aligned
    /// in arrays.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TPolygonConversionParameters
    {
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean SelectedOnly;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean ExpandOutline;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean UpdateAttributes;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean RemoveIslands;
        public System.Double AreaThreshold;
        public System.Int32 ArcApproximation;
        [MarshalAs(UnmanagedType.I1)]
        public System.Boolean RemoveNecks;
        public System.Int32 NeckWidth;
    }
}
