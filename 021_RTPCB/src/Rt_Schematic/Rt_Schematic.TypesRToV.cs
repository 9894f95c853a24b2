/*
 * Defines the value types the schematic layer exchanges with unmanaged code: two sequential,
 * 8-byte-packed structs and many int-backed enums for rotation, commands, sheets, text placement,
 * layers, sizes and units. Every enum starts with consecutive base values from 0. Where an enum
 * has the callers' names comment, each later member is either an alias set equal to a base member
 * or a new name with its own value above all base values. An alias and its base are one number, so
 * comparisons and switch cases treat them as the same. A name with its own number never equals a
 * base member, even when the names read alike.
 */
namespace Rt_Schematic {
    
    
    /// <summary>
    /// Sequential layout with Pack=8 keeps the fields in declaration order, with no field aligned
    /// beyond 8 bytes. Replace crosses as a one-byte I1 bool, so ComponentSearchResult starts after
    /// that byte at the offset its own alignment, capped at 8, requires.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct TReplaceComponentResult {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        public bool Replace;
        
        public RT_ComponentSearch.TComponentSearchResult ComponentSearchResult;
    }
    
    public enum TRollOverExitState : int {
        
        eExitState_UserAbort = 0,
        
        eExitState_RolledOut = 1,
        
        eExitState_CtrlRolledOut = 2,
        
        eExitState_Success = 3,
        
        eExitState_Started = 4,
    }
    
    /// <summary>
    /// Base values 0 to 3 count quarter turns, so value times 90 gives degrees; for example,
    /// eRotate270 is 3, and 3 × 90 = 270. Most aliases share these four values, so Enum.ToString on
    /// 1 may return any of its names, such as R90 or T_90. Compare by value, never by name.
    /// </summary>
    public enum TRotationBy90 : int {
        
        eRotate0 = 0,
        
        eRotate90 = 1,
        
        eRotate180 = 2,
        
        eRotate270 = 3,
        // Names the callers use for these members.
        NO_ROTATION = eRotate0,
        R0 = eRotate0,
        R180 = eRotate180,
        R270 = eRotate270,
        R90 = eRotate90,
        ROTATE_BY_180_DEGREE = eRotate180,
        ROTATE_BY_270_DEGREE = eRotate270,
        ROTATE_BY_90_DEGREE = eRotate90,
        Rotate0 = eRotate0,
        RotateBy90_eRotate0 = eRotate0,
        Rotated0 = eRotate0,
        Rotated180 = eRotate180,
        Rotated270 = eRotate270,
        Rotated90 = eRotate90,
        SCH_ROTATE90_180 = eRotate180,
        SCH_ROTATE90_270 = eRotate270,
        SCH_ROTATE90_90 = eRotate90,
        T_180 = eRotate180,
        T_270 = eRotate270,
        T_90 = eRotate90,
        _R0 = eRotate0,
        _R180 = eRotate180,
        _R270 = eRotate270,
        _R90 = eRotate90,
        e0Degrees = eRotate0,
        e0Rotate = eRotate0,
        e180Degrees = eRotate180,
        e270Degrees = eRotate270,
        e90Degrees = eRotate90,
        /// <summary>
        /// These names have their own values, outside 0 to 3, so quarter-turn arithmetic does not
        /// apply to them. For example, wrapping 22 modulo 4 gives 2, which is eRotate180.
        /// </summary>
        eRotate90DegreesClockwise = 22,
        eRotate90DegreesCounterClockwise = 23,
        eRotateBy180 = eRotate180,
        eRotateBy180Degrees = eRotate180,
        eRotateBy270 = eRotate270,
        eRotateBy90 = eRotate90,
        /// <summary>
        /// The three CurrentPlus values run opposite to their suffixes: CurrentPlus180 is 25,
        /// CurrentPlus270 is 26 and CurrentPlus90 is 27.
        /// </summary>
        eRotateBy90_CurrentPlus180 = 25,
        eRotateBy90_CurrentPlus270 = 26,
        eRotateBy90_CurrentPlus90 = 27,
        e_Rotate0 = eRotate0,
        e_Rotate90 = eRotate90,
        r0 = eRotate0,
        r180 = eRotate180,
        smR0 = eRotate0,
        smR90 = eRotate90,
    }
    
    /// <summary>
    /// MOVE, eSchCommandTypeRouting and sctNone take the new values 11 to 13 after the eleven base
    /// commands. So sctNone is not 0, and a default-initialised field holds eRotateSelectedObjects.
    /// </summary>
    public enum TSchCommandType : int {
        
        eRotateSelectedObjects = 0,
        
        eClipboardPasteMoveObjects = 1,
        
        eMoveObjectsByDrag = 2,
        
        eAlignObjects = 3,
        
        eAlignObjectsToGrid = 4,
        
        eCreateWire = 5,
        
        eResizeEntryContainer = 6,
        
        eEditBasicEntryLocation = 7,
        
        eEditLocationCmd = 8,
        
        eComponentUpdate = 9,
        
        eFlipSheetSymbol = 10,
        // Names the callers use for these members.
        MOVE = 11,
        eSchCommandTypeRouting = 12,
        sctNone = 13,
    }
    
    /// <summary>
    /// eDropAction_None is 0, so it is also the value of an unset field.
    /// </summary>
    public enum TSchDropAction : int {
        
        eDropAction_None = 0,
        
        eDropAction_AskOpenOrInsertText = 1,
        
        eDropAction_WarnBinaryAsText = 2,
        
        eDropAction_OpenInEditor = 3,
        
        eDropAction_OpenAsText = 4,
        
        eDropAction_Insert = 5,
    }
    
    public enum TSchematicPrinterBatch : int {
        
        ePlotPerSheet = 0,
        
        eWholeProjectSheetPerPage = 1,
        
        eWholeProjectPanelize = 2,
    }
    
    public enum TSelectionMatch : int {
        
        eMatchSelected = 0,
        
        eMatchedNotSelected = 1,
        
        eMatchAnySelection = 2,
    }
    
    public enum TSelectionState : int {
        
        eSelectionState_None = 0,
        
        eSelectionState_FirstSelected = 1,
        
        eSelectionState_MultiSelected = 2,
        
        eSelectionState_VerticesSelected = 3,
    }
    
    /// <summary>
    /// All six names after the base pair have their own values, 2 to 7, so none equals
    /// eSheetStandard or eSheetAnsi.
    /// </summary>
    public enum TSheetDocumentBorderStyle : int {
        
        eSheetStandard = 0,
        
        eSheetAnsi = 1,
        // Names the callers use for these members.
        SDBS_BorderStyle = 2,
        SheetDocumentBorderStyle_MELNOTRO_A = 3,
        eBorderLine = 4,
        eBorderStyle_BothDigits = 5,
        eDocumentBorderStyle_BorderOnly = 6,
        eSheetBorder = 7,
    }
    
    /// <summary>
    /// SO_Landscape and eSheetOrientation_Landscape equal eLandscape, and eSheet_Portrait equals
    /// ePortrait. Orientation_90Degrees is 2 and eHORIZONTAL is 3, so neither matches either base
    /// value.
    /// </summary>
    public enum TSheetOrientation : int {
        
        eLandscape = 0,
        
        ePortrait = 1,
        // Names the callers use for these members.
        Orientation_90Degrees = 2,
        SO_Landscape = eLandscape,
        eHORIZONTAL = 3,
        eSheetOrientation_Landscape = eLandscape,
        eSheet_Portrait = ePortrait,
    }
    
    /// <summary>
    /// The three extra zone styles take their own values, 2 to 4, above the default and ASME
    /// styles.
    /// </summary>
    public enum TSheetReferenceZoneStyle : int {
        
        eSheetReferenceZone_Default = 0,
        
        eSheetReferenceZone_ASME = 1,
        // Names the callers use for these members.
        eRefZoneBorder = 2,
        eReferenceZoneStyle_ARdotA0dots20 = 3,
        eSheetReferenceZoneStyle_Zipzone = 4,
    }
    
    /// <summary>
    /// The ss names and the non-Ribbon cSheetStyle names alias base sizes; for example, ssA3 equals
    /// eSheetA3, which is 1. The Ribbon styles take 18 to 25, eSheetSizeA4 takes 26, and ssOrCadA
    /// to ssOrCadE take 27 to 31. So ssOrCadA (27) is not eSheetOrcadA (13), and eSheetSizeA4 (26)
    /// is not eSheetA4 (0).
    /// </summary>
    public enum TSheetStyle : int {
        
        eSheetA4 = 0,
        
        eSheetA3 = 1,
        
        eSheetA2 = 2,
        
        eSheetA1 = 3,
        
        eSheetA0 = 4,
        
        eSheetA = 5,
        
        eSheetB = 6,
        
        eSheetC = 7,
        
        eSheetD = 8,
        
        eSheetE = 9,
        
        eSheetLetter = 10,
        
        eSheetLegal = 11,
        
        eSheetTabloid = 12,
        
        eSheetOrcadA = 13,
        
        eSheetOrcadB = 14,
        
        eSheetOrcadC = 15,
        
        eSheetOrcadD = 16,
        
        eSheetOrcadE = 17,
        // Names the callers use for these members.
        cSheetStyleA = eSheetA,
        cSheetStyleARibbon = 18,
        cSheetStyleB = eSheetB,
        cSheetStyleBRibbon = 19,
        cSheetStyleC = eSheetC,
        cSheetStyleCRibbon = 20,
        cSheetStyleD = eSheetD,
        cSheetStyleDRibbon = 21,
        cSheetStyleE = eSheetE,
        cSheetStyleERibbon = 22,
        cSheetStyleFRibbon = 23,
        cSheetStyleGRibbon = 24,
        cSheetStyleHRibbon = 25,
        eSheetSizeA4 = 26,
        ssA = eSheetA,
        ssA0 = eSheetA0,
        ssA1 = eSheetA1,
        ssA2 = eSheetA2,
        ssA3 = eSheetA3,
        ssA4 = eSheetA4,
        ssB = eSheetB,
        ssC = eSheetC,
        ssD = eSheetD,
        ssE = eSheetE,
        ssLegal = eSheetLegal,
        ssLetter = eSheetLetter,
        ssOrCadA = 27,
        ssOrCadB = 28,
        ssOrCadC = 29,
        ssOrCadD = 30,
        ssOrCadE = 31,
        ssTabloid = eSheetTabloid,
    }
    
    /// <summary>
    /// Normal and eDeviceSheet alias base members, but the TSheetSymbolType_ names have their own
    /// values, 5 to 8. So TSheetSymbolType_Normal (7) differs from Normal (0), and
    /// TSheetSymbolType_DeviceSheet (5) differs from eDeviceSheet (1).
    /// </summary>
    public enum TSheetSymbolType : int {
        
        eSheetSymbolType_Normal = 0,
        
        eSheetSymbolType_DeviceSheet = 1,
        
        eSheetSymbolType_DesignItem = 2,
        // Names the callers use for these members.
        DEVICE_SHEET_SYMBOL = 3,
        IMAGE_SHEET_SYMBOL = 4,
        Normal = eSheetSymbolType_Normal,
        TSheetSymbolType_DeviceSheet = 5,
        TSheetSymbolType_ManagedSheet = 6,
        TSheetSymbolType_Normal = 7,
        TSheetSymbolType_TRegular = 8,
        eAsVaultManagedChildSheet = 9,
        eDeviceSheet = eSheetSymbolType_DeviceSheet,
        eDeviceSheet_Bold = 10,
        eVHRDL = 11,
        sstInvalid = 12,
    }
    
    /// <summary>
    /// This enum and TShowCutterMarkersMode number their members alike (0 never, 1 always, 2 on
    /// polyline), but they are distinct types, and converting between them needs a cast.
    /// </summary>
    public enum TShowCutterBoxMode : int {
        
        eBoxNever = 0,
        
        eBoxAlways = 1,
        
        eBoxOnPolyline = 2,
    }
    
    public enum TShowCutterMarkersMode : int {
        
        eMarkersNever = 0,
        
        eMarkersAlways = 1,
        
        eMarkersOnPolyline = 2,
    }
    
    /// <summary>
    /// Sides run left, bottom, right, top, so adding 2 modulo 4 pairs opposite sides. For example,
    /// eLeft 0 gives 2, which is eRight, and eBottom 1 gives 3, which is eTop.
    /// </summary>
    public enum TSide : int {
        
        eLeft = 0,
        
        eBottom = 1,
        
        eRight = 2,
        
        eTop = 3,
    }
    
    /// <summary>
    /// eMidSignalLayerN has the value N + 1, so eMidSignalLayer14 is 15, between eTopSignalLayer at
    /// 1 and eBottomSignalLayer at 16. The power layers follow at 18 to 21. BOTTOM_LAYER (22) and
    /// TOP_LAYER (23) are separate values and never equal eBottomSignalLayer or eTopSignalLayer.
    /// </summary>
    public enum TSignalLayer : int {
        
        eNoSignalLayer = 0,
        
        eTopSignalLayer = 1,
        
        eMidSignalLayer1 = 2,
        
        eMidSignalLayer2 = 3,
        
        eMidSignalLayer3 = 4,
        
        eMidSignalLayer4 = 5,
        
        eMidSignalLayer5 = 6,
        
        eMidSignalLayer6 = 7,
        
        eMidSignalLayer7 = 8,
        
        eMidSignalLayer8 = 9,
        
        eMidSignalLayer9 = 10,
        
        eMidSignalLayer10 = 11,
        
        eMidSignalLayer11 = 12,
        
        eMidSignalLayer12 = 13,
        
        eMidSignalLayer13 = 14,
        
        eMidSignalLayer14 = 15,
        
        eBottomSignalLayer = 16,
        
        eMultiSignalLayer = 17,
        
        ePowerLayer1 = 18,
        
        ePowerLayer2 = 19,
        
        ePowerLayer3 = 20,
        
        ePowerLayer4 = 21,
        // Names the callers use for these members.
        BOTTOM_LAYER = 22,
        TOP_LAYER = 23,
    }
    
    /// <summary>
    /// Most aliases fold onto the four base sizes; for example, Normal, Medium and sMedium all
    /// equal eMedium, which is 2. eJunctionMedium, eJunctionSmall and eNoSize take 5, 6 and 7, so
    /// eNoSize is not eZeroSize.
    /// </summary>
    public enum TSize : int {
        
        eZeroSize = 0,
        
        eSmall = 1,
        
        eMedium = 2,
        
        eLarge = 3,
        // Names the callers use for these members.
        Large = eLarge,
        Normal = eMedium,
        Small = eSmall,
        Smallest = eZeroSize,
        TSize_Small = eSmall,
        _Large = eLarge,
        _Medium = eMedium,
        _Small = eSmall,
        _Smallest = eZeroSize,
        eJunctionMedium = 5,
        eJunctionSmall = 6,
        eMediumSize = eMedium,
        eNoSize = 7,
        eSmallSize = eSmall,
        eZero = eZeroSize,
        sMedium = eMedium,
        eSize_Smallest = eZeroSize,
        eLargeSize = eLarge,
        smGeom = eSmall,
        ESZ10 = eSmall,
        Medium = eMedium,
    }
    
    /// <summary>
    /// eDoNothing and eNone have their own values, 4 and 5. eUnknownAction is 0, so it is what an
    /// unset field holds.
    /// </summary>
    public enum TSourceChangeAction : int {
        
        eUnknownAction = 0,
        
        eClear = 1,
        
        eSkip = 2,
        
        eSelectNew = 3,
        // Names the callers use for these members.
        eDoNothing = 4,
        eNone = 5,
    }
    
    /// <summary>
    /// The nine base members, 0 to 8, follow the order of the IEEE 1164 std_ulogic values U, X, 0,
    /// 1, Z, W, L, H and -. eStdLogic_U is 9 and does not equal eStdLogic_Unitialized, which is 0.
    /// </summary>
    public enum TStdLogicState : int {
        
        eStdLogic_Unitialized = 0,
        
        eStdLogic_ForcingUnknown = 1,
        
        eStdLogic_Forcing0 = 2,
        
        eStdLogic_Forcing1 = 3,
        
        eStdLogic_HiZ = 4,
        
        eStdLogic_WeakUnknown = 5,
        
        eStdLogic_Weak0 = 6,
        
        eStdLogic_Weak1 = 7,
        
        eStdLogic_DontCare = 8,
        // Names the callers use for these members.
        eStdLogic_U = 9,
    }
    
    public enum TStringIncrementStyle : int {
        
        eSIS_None = 0,
        
        eSIS_HorizontalFirst = 1,
        
        eSIS_VerticalFirst = 2,
    }
    
    /// <summary>
    /// eNotationMode_Proposed is a separate value, 3, beyond the three superscript modes.
    /// </summary>
    public enum TSuperscriptMode : int {
        
        eSuperScript_Never = 0,
        
        eSuperScript_Always = 1,
        
        eSuperScript_Smart = 2,
        // Names the callers use for these members.
        eNotationMode_Proposed = 3,
    }
    
    public enum TTemplateUpdateAction : int {
        
        eTemplateUpdate_DoNothing = 0,
        
        eTemplateUpdate_OnlyAddNewParameters = 1,
        
        eTemplateUpdate_OverrideAllParameters = 2,
        
        eTemplateUpdate_Auto = 3,
    }
    
    /// <summary>
    /// This struct uses the same sequential, 8-byte-packed layout as TReplaceComponentResult. The
    /// scope comes first, followed by the update action as its int value.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct TTemplateUpdateOptions {
        
        public rt_basic.TChosenDocumentScope DocumentScope;
        
        public TTemplateUpdateAction TemplateUpdateAction;
    }
    
    /// <summary>
    /// eLeftAnchor, eRightAnchor and eCenterAnchor also exist in TTextVertAnchor with other values.
    /// Here they are 2, 3 and 5; there they are 6, 7 and 4. Always qualify them with their enum
    /// type and never cast one enum to the other. eTextHAnchor_Left is 6, not eTextHorzAnchor_Left
    /// at 2.
    /// </summary>
    public enum TTextHorzAnchor : int {
        
        eTextHorzAnchor_None = 0,
        
        eTextHorzAnchor_Both = 1,
        
        eTextHorzAnchor_Left = 2,
        
        eTextHorzAnchor_Right = 3,
        // Names the callers use for these members.
        eBottomAnchor = 4,
        eCenterAnchor = 5,
        eHorzAnchorLeft = eTextHorzAnchor_Left,
        eLeftAnchor = eTextHorzAnchor_Left,
        eRightAnchor = eTextHorzAnchor_Right,
        eTextHAnchor_Left = 6,
    }
    
    /// <summary>
    /// Base values form a 3 × 3 grid, read bottom row first. Value / 3 gives the row (0 bottom, 1
    /// center, 2 top), and value % 3 gives the column (0 left, 1 center, 2 right). For example,
    /// eJustify_CenterRight is 5: 5 / 3 = 1, the center row, and 5 % 3 = 2, the right column. The
    /// aliases after the callers' names comment point back into this grid.
    /// </summary>
    public enum TTextJustification : int {
        
        eJustify_BottomLeft = 0,
        
        eJustify_BottomCenter = 1,
        
        eJustify_BottomRight = 2,
        
        eJustify_CenterLeft = 3,
        
        eJustify_Center = 4,
        
        eJustify_CenterRight = 5,
        
        eJustify_TopLeft = 6,
        
        eJustify_TopCenter = 7,
        
        eJustify_TopRight = 8,
        // Names the callers use for these members.
        eBottomCenter = eJustify_BottomCenter,
        eBottomLeft = eJustify_BottomLeft,
        /// <summary>
        /// This name has its own value, 9, outside the 0 to 8 grid, so the row arithmetic gives 3,
        /// which is no row. It does not equal eJustify_BottomLeft.
        /// </summary>
        eTextJustify_BottomLeft = 9,
        eLeftBottom = eJustify_BottomLeft,
        eCenterBottom = eJustify_BottomCenter,
        eRightBottom = eJustify_BottomRight,
        eLeftCenter = eJustify_CenterLeft,
        eCenterCenter = eJustify_Center,
        eRightCenter = eJustify_CenterRight,
        eLeftTop = eJustify_TopLeft,
        eCenterTop = eJustify_TopCenter,
        eRightTop = eJustify_TopRight,
    }
    
    /// <summary>
    /// All names after the four base members take new values, 4 to 9. So eTextVAnchor_Top is 8, not
    /// eTextVertAnchor_Top at 2.
    /// </summary>
    public enum TTextVertAnchor : int {
        
        eTextVertAnchor_None = 0,
        
        eTextVertAnchor_Both = 1,
        
        eTextVertAnchor_Top = 2,
        
        eTextVertAnchor_Bottom = 3,
        // Names the callers use for these members.
        eCenterAnchor = 4,
        eFullJustify = 5,
        eLeftAnchor = 6,
        eRightAnchor = 7,
        eTextVAnchor_Top = 8,
        eVertAnchorBaseline = 9,
    }
    
    /// <summary>
    /// Mils, cuMils, eUnit_MIL and eUnit_Mil alias eMil, and cuMm and eUnit_MM alias eMM. The
    /// imperial and metric names alias the auto modes, 6 and 7. eUnit_Inch is 9, not eIN at 2.
    /// eUnitAny, eUnit_None and the three eUnit_SI names take 8 and 10 to 13.
    /// </summary>
    public enum TUnit : int {
        
        eMil = 0,
        
        eMM = 1,
        
        eIN = 2,
        
        eCM = 3,
        
        eDXP = 4,
        
        eM = 5,
        
        eAutoImperial = 6,
        
        eAutoMetric = 7,
        // Names the callers use for these members.
        Mils = eMil,
        cuMils = eMil,
        cuMm = eMM,
        eImperial = eAutoImperial,
        eMetric = eAutoMetric,
        eUnitAny = 8,
        eUnit_AutoImperial = eAutoImperial,
        eUnit_DXP = eDXP,
        eUnit_IMPERIAL = eAutoImperial,
        eUnit_Inch = 9,
        eUnit_METRIC = eAutoMetric,
        eUnit_MIL = eMil,
        eUnit_MM = eMM,
        eUnit_Mil = eMil,
        eUnit_None = 10,
        eUnit_SI_FACTOR10 = 11,
        eUnit_SI_MILS = 12,
        eUnit_SI_TENTHS = 13,
    }
    
    /// <summary>
    /// Every alias here equals 0 or 1. TUnit.Mils is also 0, but it is a different type, and a cast
    /// between the two does not convert meaning.
    /// </summary>
    public enum TUnitSystem : int {
        
        eImperial = 0,
        
        eMetric = 1,
        // Names the callers use for these members.
        Mils = eImperial,
        cusImperial = eImperial,
        eUnitImperial = eImperial,
        eUnitMetric = eMetric,
        eUnitSystem_Imperial = eImperial,
        eUnitSystem_Metric = eMetric,
        eUnitSystem_mils = eImperial,
    }
    
    public enum TUpdatePartTarget : int {
        
        eContext = 0,
        
        eSelected = 1,
        
        eAll = 2,
    }
    
    public enum TUpperLowerCase : int {
        
        eUpperCase = 0,
        
        eLowerCase = 1,
        
        eAnyCase = 2,
    }
    
    public enum TVerticalAlign : int {
        
        eVerticalCentreAlign = 0,
        
        eTopAlign = 1,
        
        eBottomAlign = 2,
    }
    
    /// <summary>
    /// eVGridLines has its own value, 2, so it does not equal eLineGrid at 1.
    /// </summary>
    public enum TVisibleGrid : int {
        
        eDotGrid = 0,
        
        eLineGrid = 1,
        // Names the callers use for these members.
        eVGridLines = 2,
    }
}
