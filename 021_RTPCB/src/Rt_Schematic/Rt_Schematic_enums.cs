namespace Rt_Schematic
{
    /// <summary>
    /// eBrowserAll is 0, so a browser mode that was never set shows every kind of object. The other
    /// values each narrow the view to one kind of object or one group of parameters.
    /// </summary>
    public enum TBrowserMode
    {
        eBrowserAll = 0,
        eBrowserBusEntry = 1,
        eBrowserBus = 2,
        eBrowserErrorMarker = 3,
        eBrowserImage = 4,
        eBrowserJunction = 5,
        eBrowserLabel = 6,
        eBrowserNetIdentifiers = 7,
        eBrowserNetLabel = 8,
        eBrowserLibRef = 9,
        eBrowserComponents = 10,
        eBrowserComponentParameters = 11,
        eBrowserSheetSymbolParameters = 12,
        eBrowserPortParameters = 13,
        eBrowserParameters = 14,
        eBrowserParameterSets = 15,
        eBrowserPinsAndParts = 16,
        eBrowserPins = 17,
        eBrowserHierarchyNets = 18,
        eBrowserPort = 19,
        eBrowserPowerObject = 20,
        eBrowserSheetEntry = 21,
        eBrowserSheetSymbol = 22,
        eBrowserSheetFileName = 23,
        eBrowserNoERC = 24,
        eBrowserTextFrame = 25,
        eBrowserWire = 26,
    }

    public enum TBusTextStyle
    {
        eBusTextStyle_Full = 0,
        eBusTextStyle_Prefix = 1,
    }

    public enum TChildOrMainWindow
    {
        eMainWindow = 0,
        eCurrentMDIChild = 1,
    }

    public enum TComponentDisplay
    {
        eCompBlock = 0,
        eCompDevice = 1,
        eCompPower = 2,
        eCompSymbol = 3,
    }

    public enum TComponentSearchScope
    {
        eComponentSearchScopeSpecifiedPath = 0,
        eComponentSearchScopeListedLibraries = 1,
        eComponentSearchScopeAllDrives = 2,
    }

    public enum TConnectionNodeType
    {
        eConnectionNode_IntraSheetLink = 0,
        eConnectionNode_InterSheetLink = 1,
        eConnectionNode_Hidden = 2,
    }

    public enum TConnectivityScope
    {
        eConnectivity_ConnectionOnly = 0,
        eConnectivity_WholeNet = 1,
    }

    public enum TConnectorKind
    {
        eConnectorKind_Poly = 0,
        eConnectorKind_Arrow = 1,
        eConnectorKind_Round = 2,
    }

    public enum TConnectorState
    {
        eConnectorState_Unknown = 0,
        eConnectorState_Male = 1,
        eConnectorState_Female = 2,
    }

    public enum TCrossRefLocationStyle
    {
        eCrossRefLocationNone = 0,
        eCrossRefLocationZone = 1,
        eCrossRefLocationXY = 2,
    }

    public enum TCrossRefSheetStyle
    {
        eCrossRefSheetNone = 0,
        eCrossRefSheetName = 1,
        eCrossRefSheetNumber = 2,
    }

    public enum TCrossSheetConnectorStyle
    {
        eCrossSheetLeft = 0,
        eCrossSheetRight = 1,
    }

    public enum TCursorMove
    {
        eCursorLeft = 0,
        eCursorRight = 1,
        eCursorTop = 2,
        eCursorBottom = 3,
    }

    public enum TCursorShape
    {
        eLargeCursor90 = 0,
        eSmallCursor90 = 1,
        eSmallCursor45 = 2,
        eTinyCursor45 = 3,
    }

    /// <summary>
    /// UpdateAdd at 2 names both actions together, updating existing entries and adding new ones.
    /// It is a separate value, not the combination of Add (0) and Update (1).
    /// </summary>
    public enum TDatabaseImportMode
    {
        eImportModeAdd = 0,
        eImportModeUpdate = 1,
        eImportModeUpdateAdd = 2,
    }

    /// <summary>
    /// Hidden is 2, after Full and Draft, so a drawing mode that was never set draws in full.
    /// </summary>
    public enum TDrawMode
    {
        eDrawFull = 0,
        eDrawDraft = 1,
        eDrawHidden = 2,
    }

    public enum TDrawQuality
    {
        eFullQuality = 0,
        eDraftQuality = 1,
    }

    public enum TEditingAction
    {
        eEditAction_DontCare = 0,
        eEditAction_Move = 1,
        eEditAction_Change = 2,
        eEditAction_Delete = 3,
        eEditAction_Select = 4,
    }

    /// <summary>
    /// These ids sit in a separate enum from TObjectId, and xNoObjectId is 0, so a field of this
    /// type that was never set reads as "no object".
    /// </summary>
    public enum TExtendedObjectId
    {
        xNoObjectId = 0,
        xIntelligentWire = 1,
        xReviewGraphicalObject = 2,
    }

    public enum TFSMStateShape
    {
        fsmEllipse = 0,
        fsmRectangle = 1,
        fsmRoundRect = 2,
        fsmParallelogram = 3,
        fsmDiamond = 4,
    }

    public enum TFSMTransitionShape
    {
        tsBezier = 0,
        tsLine = 1,
        tsPolyline = 2,
    }

    /// <summary>
    /// eUnknownFile is the last value at 13. A new format placed before it would shift that number,
    /// and any stored or exchanged value would then mean a different kind of file.
    /// </summary>
    public enum TFileKind
    {
        eCylelorDOSBinarySchematic = 0,
        eCylelorAsciiSchematicFile_v40 = 1,
        eCylelorAsciiSchematicFile_v50 = 2,
        eCylelorBinarySchematicFile_v40 = 3,
        eCylelorBinarySchematicFile_v50 = 4,
        eCylelorAsciiSchematicLibraryFile = 5,
        eCylelorBinarySchematicLibraryFile_v40 = 6,
        eCylelorBinarySchematicLibraryFile_v50 = 7,
        eCylelorAsciiOpenBusFile_v50 = 8,
        eCircuitStudioBinarySchematicFile_v50 = 9,
        eCylelorAsciiFSMFile_v50 = 10,
        eMelnotroJsonSchematicFile_v50 = 11,
        eMelnotroJsonSchematicLibraryFile_v50 = 12,
        /// <summary>
        /// This value is for files whose kind is not one of the formats listed above.
        /// </summary>
        eUnknownFile = 13,
    }

    public enum TFileRecordType
    {
        eFR_SavePrimDefaultFile = 0,
        eFR_OpenPrimDefaultFile = 1,
    }

    public enum TFindReplaceIdentifierScope
    {
        eFindReplace_AllIdentifiers = 0,
        eFindReplace_NetIdentifiersOnly = 1,
        eFindReplace_DesignatorsOnly = 2,
    }

    public enum TFindReplaceSelectionCriteria
    {
        eFindReplace_SelectedObjects = 0,
        eFindReplace_DeSelectedObjects = 1,
        eFindReplace_AllObjects = 2,
    }

    public enum TFindReplaceSheetScope
    {
        eFindReplace_CurrentDocument = 0,
        eFindReplace_ProjectDocuments = 1,
        eFindReplace_OpenDocuments = 2,
        eFindReplace_ProjectPhysicalDocuments = 3,
    }

    public enum TFloatingPointType
    {
        eFloatingPointType_Single = 0,
        eFloatingPointType_Double = 1,
    }

    public enum TGridPreset
    {
        eDXPPreset = 0,
        eCoarse2 = 1,
        eCoarse3 = 2,
        eFine2 = 3,
        eFine3 = 4,
        eElectrical = 5,
    }

    public enum THVOrientation
    {
        eHorizontal = 0,
        eVertical = 1,
    }

    public enum THighLevelCodeBusMode
    {
        eHighLevelCodeBusMode_ByteAddressing = 0,
        eHighLevelCodeBusMode_WordAddressing = 1,
    }

    public enum THighLevelCodeDataType
    {
        eHighLevelCodeDataType_SignedInteger = 0,
        eHighLevelCodeDataType_UnsignedInteger = 1,
        eHighLevelCodeDataType_FloatingPoint = 2,
        eHighLevelCodeDataType_Boolean = 3,
        eHighLevelCodeDataType_Void = 4,
    }

    public enum THighLevelCodeEntryRole
    {
        eHighLevelCodeEntryRole_Unknown = 0,
        eHighLevelCodeEntryRole_Input = 1,
        eHighLevelCodeEntryRole_Output = 2,
        eHighLevelCodeEntryRole_Address = 3,
        eHighLevelCodeEntryRole_Select = 4,
        eHighLevelCodeEntryRole_WriteEnable = 5,
    }

    public enum THighLevelCodeEntryType
    {
        eHighLevelCodeEntryType_Parameter = 0,
        eHighLevelCodeEntryType_Control = 1,
        eHighLevelCodeEntryType_Variable = 2,
    }

    public enum THighLevelCodeInterfaceMode
    {
        eHighLevelCodeInterfaceMode_Combinatorial = 0,
        eHighLevelCodeInterfaceMode_MultiCycle = 1,
        eHighLevelCodeInterfaceMode_Wishbone = 2,
        eHighLevelCodeInterfaceMode_ASP = 3,
    }

    public enum THighLevelCodeScope
    {
        eHighLevelCodeScope_Unknown = 0,
        eHighLevelCodeScope_Import = 1,
        eHighLevelCodeScope_Export = 2,
    }

    public enum THitTestMode
    {
        eHitTest_AllObjects = 0,
        eHitTest_OnlyAccessible = 1,
    }

    /// <summary>
    /// eHitTest_Fail is 0, so a result that was never set reads as a failed hit test, not as a hit
    /// that calls for no action.
    /// </summary>
    public enum THitTestResult
    {
        eHitTest_Fail = 0,
        eHitTest_NoAction = 1,
        eHitTest_Move = 2,
        eHitTest_InPlaceEdit = 3,
        eHitTest_CopyPaste = 4,
        /// <summary>
        /// The values from eHitTest_Resize_Any at 5 up to 27 all name a way of resizing. A check
        /// such as value &gt;= eHitTest_Resize_Any relies on every new resize kind going at the end
        /// of the enum.
        /// </summary>
        eHitTest_Resize_Any = 5,
        eHitTest_Resize_EndAngle = 6,
        eHitTest_Resize_StartAngle = 7,
        eHitTest_Resize_SecondaryRadius = 8,
        eHitTest_Resize_Radius = 9,
        eHitTest_Resize_CornerTopLeft = 10,
        eHitTest_Resize_CornerTopRight = 11,
        eHitTest_Resize_CornerBottomRight = 12,
        eHitTest_Resize_CornerBottomLeft = 13,
        eHitTest_Resize_SideLeft = 14,
        eHitTest_Resize_SideRight = 15,
        eHitTest_Resize_SideTop = 16,
        eHitTest_Resize_SideBottom = 17,
        eHitTest_Resize_Vertical = 18,
        eHitTest_Resize_Horizontal = 19,
        eHitTest_Resize_SE_NW = 20,
        eHitTest_Resize_SW_NE = 21,
        eHitTest_Resize_VerticalFromOrigin = 22,
        eHitTest_Resize_HorizontalFromOrigin = 23,
        /// <summary>
        /// Each of the four harness-connector values, 24 to 27, names one side of the primary
        /// connection, in the order left, right, top, bottom.
        /// </summary>
        eHitTest_Resize_HarnessConnectorPrimaryLeft = 24,
        eHitTest_Resize_HarnessConnectorPrimaryRight = 25,
        eHitTest_Resize_HarnessConnectorPrimaryTop = 26,
        eHitTest_Resize_HarnessConnectorPrimaryBottom = 27,
    }

    /// <summary>
    /// Centre alignment is 0 here, not left, so an alignment field that was never set reads as
    /// centred.
    /// </summary>
    public enum THorizontalAlign
    {
        eHorizontalCentreAlign = 0,
        eLeftAlign = 1,
        eRightAlign = 2,
    }

    /// <summary>
    /// eNoSymbol is 0, so a pin symbol field that was never set draws no IEEE symbol. Each pin
    /// carries four of these, one for each position in TIeeeSymbolPosition.
    /// </summary>
    public enum TIeeeSymbol
    {
        eNoSymbol = 0,
        eDot = 1,
        eRightLeftSignalFlow = 2,
        eClock = 3,
        eActiveLowInput = 4,
        eAnalogSignalIn = 5,
        eNotLogicConnection = 6,
        eShiftRight = 7,
        ePostPonedOutput = 8,
        eOpenCollector = 9,
        eHiz = 10,
        eHighCurrent = 11,
        ePulse = 12,
        eSchmitt = 13,
        eDelay = 14,
        eGroupLine = 15,
        eGroupBin = 16,
        eActiveLowOutput = 17,
        ePiSymbol = 18,
        eGreaterEqual = 19,
        eLessEqual = 20,
        eSigma = 21,
        eOpenCollectorPullUp = 22,
        eOpenEmitter = 23,
        eOpenEmitterPullUp = 24,
        eDigitalSignalIn = 25,
        eAnd = 26,
        eInvertor = 27,
        eOr = 28,
        eXor = 29,
        eShiftLeft = 30,
        eInputOutput = 31,
        eOpenCircuitOutput = 32,
        eLeftRightSignalFlow = 33,
        eBidirectionalSignalFlow = 34,
    }

    /// <summary>
    /// The positions run from inside the symbol body outward: inner, inner edge, outer edge, outer.
    /// </summary>
    public enum TIeeeSymbolPosition
    {
        eInner = 0,
        eInnerEdge = 1,
        eOuterEdge = 2,
        eOuter = 3,
    }

    /// <summary>
    /// The depth grows with the value: first level only, then the levels that pass the filter, then
    /// every level.
    /// </summary>
    public enum TIterationDepth
    {
        eIterateFirstLevel = 0,
        eIterateFilteredLevels = 1,
        eIterateAllLevels = 2,
    }

    public enum TJunctionConversionKind
    {
        jckLockAllAutoJunctions = 0,
        jckLockXJunctionsOnly = 1,
        jckConvertXJunctions = 2,
    }

    /// <summary>
    /// Despite the name, this enum also holds top and bottom, so code that handles only the left
    /// and right sides will get values 2 and 3 as well.
    /// </summary>
    public enum TLeftRightSide
    {
        eLeftSide = 0,
        eRightSide = 1,
        eTopSide = 2,
        eBottomSide = 3,
    }

    public enum TLibEditGlobalEditScope
    {
        eLibEditGlobalEditScopeCurrentComponent = 0,
        eLibEditGlobalEditScopeCurrentLibrary = 1,
        eLibEditGlobalEditScopeAllLibraries = 2,
    }

    public enum TLibraryAutoZoom
    {
        lazNoZoomChange = 0,
        lazRememberLast = 1,
        lazCenter = 2,
    }

    public enum TLibraryEditorPrinterBatch
    {
        eSingleComponent = 0,
        eWholeLibrary = 1,
    }

    public enum TLinePlaceMode
    {
        eLineAnyAngle = 0,
        eLine90Start = 1,
        eLine90End = 2,
        eLine45Start = 3,
        eLine45End = 4,
        eLineArcStart = 5,
        eLineArcEnd = 6,
        eAutoWire = 7,
    }

    public enum TLineShape
    {
        eLineShapeNone = 0,
        eLineShapeArrow = 1,
        eLineShapeSolidArrow = 2,
        eLineShapeTail = 3,
        eLineShapeSolidTail = 4,
        eLineShapeCircle = 5,
        eLineShapeSquare = 6,
    }

    public enum TLineStyle
    {
        eLineStyleSolid = 0,
        eLineStyleDashed = 1,
        eLineStyleDotted = 2,
        eLineStyleDashDotted = 3,
    }

    public enum TMemoryInterfaceType
    {
        eMemoryInterface_None = 0,
        eMemoryInterface_Wishbone = 1,
        eMemoryInterface_SinglePort = 2,
        eMemoryInterface_DualPort = 3,
        eMemoryInterface_TrueDualPort = 4,
    }

    /// <summary>
    /// Sequential layout with Pack = 8 fixes the field order, so the struct can be copied to and
    /// from native memory as six consecutive 32-bit integers; reordering, adding or removing fields
    /// changes that layout for every caller that marshals it.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
    public struct TMyRect
    {
        /// <summary>
        /// All six members are plain ints, so a default-constructed rectangle has every edge and
        /// both sizes at zero.
        /// </summary>
        public int Left;
        public int Right;
        public int Top;
        public int Bottom;
        /// <summary>
        /// Width and Height are stored as fields next to the edges, not computed from them, so
        /// nothing here keeps them in step with Left, Right, Top and Bottom; code that changes an
        /// edge must also set the matching size.
        /// </summary>
        public int Width;
        public int Height;
    }

    public enum TNetlistRunAction
    {
        eNetlistRunActionNone = 0,
        eNetlistRunActionAnalogSimulator = 1,
        eNetlistRunActionDigitalSimulator = 2,
        eNetlistRunActionMixedSignalSimulator = 3,
    }

    public enum TNoERCSymbol
    {
        eNoERCSymbolCrossThin = 0,
        eNoERCSymbolCrossThick = 1,
        eNoERCSymbolCrossSmall = 2,
        eNoERCSymbolCheckBox = 3,
        eNoERCSymbolTriangle = 4,
    }

    /// <summary>
    /// These numbers pick which attribute of a schematic object is read or written. Values that
    /// leave the process are stored or exchanged as the integer, so an existing member must keep
    /// its number; add new attributes after the last one.
    /// </summary>
    public enum TObjectAttribute
    {
        eObjectAttribute_ObjectId = 0,
        eObjectAttribute_DocumentName = 1,
        eObjectAttribute_Color = 2,
        eObjectAttribute_TextColor = 3,
        eObjectAttribute_AreaColor = 4,
        eObjectAttribute_LocationX = 5,
        eObjectAttribute_LocationY = 6,
        eObjectAttribute_CornerLocationX = 7,
        eObjectAttribute_CornerLocationY = 8,
        eObjectAttribute_OwnerPartId = 9,
        eObjectAttribute_OwnerPartDisplayMode = 10,
        eObjectAttribute_AutoSize = 11,
        eObjectAttribute_Width = 12,
        eObjectAttribute_Height = 13,
        eObjectAttribute_Radius = 14,
        eObjectAttribute_Solid = 15,
        eObjectAttribute_Transparent = 16,
        eObjectAttribute_StartAngle = 17,
        eObjectAttribute_EndAngle = 18,
        eObjectAttribute_SecondaryRadius = 19,
        eObjectAttribute_StringText = 20,
        eObjectAttribute_LongStringText = 21,
        eObjectAttribute_LineStyle = 22,
        eObjectAttribute_StartLineShape = 23,
        eObjectAttribute_EndLineShape = 24,
        eObjectAttribute_LineShapeSize = 25,
        eObjectAttribute_IsHidden = 26,
        eObjectAttribute_FontId = 27,
        eObjectAttribute_Font = 28,
        eObjectAttribute_Orientation = 29,
        eObjectAttribute_HorizontalJustification = 30,
        eObjectAttribute_VerticalJustification = 31,
        eObjectAttribute_TextHorizontalAnchor = 32,
        eObjectAttribute_TextVerticalAnchor = 33,
        eObjectAttribute_Alignment = 34,
        eObjectAttribute_BorderWidth = 35,
        eObjectAttribute_LineWidth = 36,
        eObjectAttribute_JunctionSize = 37,
        eObjectAttribute_Locked = 38,
        eObjectAttribute_Accessible = 39,
        eObjectAttribute_Name = 40,
        eObjectAttribute_OwnerName = 41,
        eObjectAttribute_Description = 42,
        eObjectAttribute_ShowName = 43,
        eObjectAttribute_IsMirrored = 44,
        eObjectAttribute_DesignatorLocked = 45,
        eObjectAttribute_PartIdLocked = 46,
        eObjectAttribute_PinsMoveable = 47,
        eObjectAttribute_FileName = 48,
        eObjectAttribute_FileNameRTF = 49,
        eObjectAttribute_TargetFileName = 50,
        eObjectAttribute_ImageKeepAspect = 51,
        eObjectAttribute_ImageEmbed = 52,
        eObjectAttribute_ParametersList = 53,
        eObjectAttribute_ParameterValue = 54,
        eObjectAttribute_ParameterName = 55,
        eObjectAttribute_ParameterType = 56,
        eObjectAttribute_ParameterReadOnlyState = 57,
        eObjectAttribute_ParameterAllowLibrarySynchronize = 58,
        eObjectAttribute_ParameterAllowDatabaseSynchronize = 59,
        eObjectAttribute_TextAutoposition = 60,
        eObjectAttribute_PinWidth = 61,
        eObjectAttribute_PinFormalType = 62,
        eObjectAttribute_PinDefaultValue = 63,
        eObjectAttribute_PinDesignator = 64,
        eObjectAttribute_PinHiddenNetName = 65,
        eObjectAttribute_PinShowDesignator = 66,
        eObjectAttribute_PinElectrical = 67,
        eObjectAttribute_PinLength = 68,
        eObjectAttribute_PinIeeeSymbolInner = 69,
        eObjectAttribute_PinIeeeSymbolOuter = 70,
        eObjectAttribute_PinIeeeSymbolInnerEdge = 71,
        eObjectAttribute_PinIeeeSymbolOuterEdge = 72,
        eObjectAttribute_PinSwapId_Pin = 73,
        eObjectAttribute_PinSwapId_Part = 74,
        eObjectAttribute_PinSwapId_PartPin = 75,
        eObjectAttribute_PinName_PositionMode = 76,
        eObjectAttribute_PinName_CustomPosition_Margin = 77,
        eObjectAttribute_PinName_CustomPosition_RotationRelative = 78,
        eObjectAttribute_PinName_CustomPosition_RotationAnchor = 79,
        eObjectAttribute_PinName_FontMode = 80,
        eObjectAttribute_PinName_CustomFontID = 81,
        eObjectAttribute_PinName_CustomFont = 82,
        eObjectAttribute_PinName_CustomColor = 83,
        eObjectAttribute_PinDesignator_PositionMode = 84,
        eObjectAttribute_PinDesignator_CustomPosition_Margin = 85,
        eObjectAttribute_PinDesignator_CustomPosition_RotationRelative = 86,
        eObjectAttribute_PinDesignator_CustomPosition_RotationAnchor = 87,
        eObjectAttribute_PinDesignator_FontMode = 88,
        eObjectAttribute_PinDesignator_CustomFontID = 89,
        eObjectAttribute_PinDesignator_CustomFont = 90,
        eObjectAttribute_PinDesignator_CustomColor = 91,
        eObjectAttribute_PortArrowStyle = 92,
        eObjectAttribute_PortIOType = 93,
        eObjectAttribute_PowerObjectStyle = 94,
        eObjectAttribute_PowerObjectShowNetName = 95,
        eObjectAttribute_CrossSheetConnectorStyle = 96,
        eObjectAttribute_RoundRectangleCornerRadiusX = 97,
        eObjectAttribute_RoundRectangleCornerRadiusY = 98,
        eObjectAttribute_SchComponentLibraryName = 99,
        eObjectAttribute_SchComponentLibReference = 100,
        eObjectAttribute_SchComponentDesignator = 101,
        eObjectAttribute_SchComponentDisplayMode = 102,
        eObjectAttribute_SchComponentPartId = 103,
        eObjectAttribute_SchComponentComment = 104,
        eObjectAttribute_SchComponentFootprint = 105,
        eObjectAttribute_SchComponentKind = 106,
        eObjectAttribute_ShowHiddenFields = 107,
        eObjectAttribute_ShowHiddenPins = 108,
        eObjectAttribute_ShowDesignator = 109,
        eObjectAttribute_SheetFileName = 110,
        eObjectAttribute_SheetName = 111,
        eObjectAttribute_SheetEntrySide = 112,
        eObjectAttribute_SheetEntryDistanceFromTop = 113,
        eObjectAttribute_IeeeSymbol = 114,
        eObjectAttribute_SymbolScaleFactor = 115,
        eObjectAttribute_TaskHolderProcess = 116,
        eObjectAttribute_TaskHolderInstanceName = 117,
        eObjectAttribute_TaskHolderConfiguration = 118,
        eObjectAttribute_TextFrameWordWrap = 119,
        eObjectAttribute_TextFrameShowBorder = 120,
        eObjectAttribute_TextFrameClipToRect = 121,
        eObjectAttribute_RichTextStream = 122,
        eObjectAttribute_Author = 123,
        eObjectAttribute_Collapsed = 124,
        eObjectAttribute_ErrorKind = 125,
        eObjectAttribute_SelectedVertex_X = 126,
        eObjectAttribute_SelectedVertex_Y = 127,
        eObjectAttribute_SelectedVertex2_X = 128,
        eObjectAttribute_SelectedVertex2_Y = 129,
        eObjectAttribute_UnionIndex = 130,
        eObjectAttribute_DatabaseTableName = 131,
        eObjectAttribute_SchComponentUseLibraryName = 132,
        eObjectAttribute_SchComponentUseDBTableName = 133,
        eObjectAttribute_DesignItemID = 134,
        eObjectAttribute_OpenBusComponentKind = 135,
        /// <summary>
        /// This member name starts with a lower-case "e", unlike its neighbours; code that refers
        /// to it must use the spelling as it stands.
        /// </summary>
        eobjectAttribute_PrimaryConnectionPosition = 136,
        eObjectAttribute_HarnessConnectorSide = 137,
        eObjectAttribute_HarnessType = 138,
        eObjectAttribute_HideHarnessConnectorType = 139,
        eObjectAttribute_BusTextStyle = 140,
        eObjectAttribute_ArrowKind = 141,
        eObjectAttribute_OpenBusPortType = 142,
        eObjectAttribute_OpenBusPortLink = 143,
        eObjectAttribute_OpenBusLinkMasterPort = 144,
        eObjectAttribute_OpenBusLinkSlavePort = 145,
        eObjectAttribute_CodeSymbolExportedRoutineName = 146,
        eObjectAttribute_CodeEntryName = 147,
        eObjectAttribute_OpenBusComponentInterfaceType = 148,
        eObjectAttribute_ParameterSetStyle = 149,
        eObjectAttribute_Vault = 150,
        eObjectAttribute_Item = 151,
        eObjectAttribute_Revision = 152,
        eObjectAttribute_SymbolVault = 153,
        eObjectAttribute_SymbolItem = 154,
        eObjectAttribute_SymbolRevision = 155,
        eObjectAttribute_SuppressSpecific = 156,
        eObjectAttribute_NoERCActive = 157,
        eObjectAttribute_NoERCSymbol = 158,
        eObjectAttribute_Url = 159,
        eObjectAttribute_PinIeeeSymbolLineWidth = 160,
        eObjectAttribute_FSMStateShape = 161,
        eObjectAttribute_FSMTransitionShape = 162,
        eObjectAttribute_FSMTransitionFromState = 163,
        eObjectAttribute_FSMTransitionToState = 164,
        eObjectAttribute_FSMStateAction = 165,
        eObjectAttribute_FSMStateDefault = 166,
        eObjectAttribute_FSMTransitionCondition = 167,
        eObjectAttribute_PinPackageLength = 168,
        eObjectAttribute_PinPropagationDelay = 169,
    }

    public enum TObjectCreationMode
    {
        eCreate_Default = 0,
        eCreate_GlobalCopy = 1,
    }

    /// <summary>
    /// The values run without gaps from eFirstObjectID at 0 to eLastObjectId at 78, so the two ends
    /// can bound a loop or size an array indexed by object id. A new kind of object must go before
    /// eLastObjectId, and eLastObjectId must grow by one, or such loops and arrays will leave it
    /// out.
    /// </summary>
    public enum TObjectId
    {
        /// <summary>
        /// eFirstObjectID is 0, which is also the default value of a TObjectId field that was never
        /// set.
        /// </summary>
        eFirstObjectID = 0,
        eClipBoardContainer = 1,
        eNote = 2,
        eProbe = 3,
        eRectangle = 4,
        eLine = 5,
        eConnectionLine = 6,
        eBusEntry = 7,
        eArc = 8,
        eEllipticalArc = 9,
        eRoundRectangle = 10,
        eImage = 11,
        ePie = 12,
        eTextFrame = 13,
        eRichTextDocument = 14,
        eEllipse = 15,
        eJunction = 16,
        ePolygon = 17,
        ePolyline = 18,
        eWire = 19,
        eBus = 20,
        eBezier = 21,
        eLabel = 22,
        eHyperlink = 23,
        eNetLabel = 24,
        eDesignator = 25,
        eSchComponent = 26,
        eParameter = 27,
        eParameterSet = 28,
        eParameterList = 29,
        eSheetName = 30,
        eSheetFileName = 31,
        eSheet = 32,
        eSchLib = 33,
        eSymbol = 34,
        eNoERC = 35,
        eErrorMarker = 36,
        ePin = 37,
        ePort = 38,
        ePowerObject = 39,
        eSheetEntry = 40,
        eSheetSymbol = 41,
        eTemplate = 42,
        eTaskHolder = 43,
        eMapDefiner = 44,
        eImplementationMap = 45,
        eImplementation = 46,
        eImplementationsList = 47,
        eCrossSheetConnector = 48,
        eCompileMask = 49,
        eOpenBusComponent = 50,
        eOpenBusLink = 51,
        eOpenBusDesignator = 52,
        eHarnessConnector = 53,
        eHarnessEntry = 54,
        eHarnessConnectorType = 55,
        eSignalHarness = 56,
        eOpenBusPort = 57,
        eHighLevelCodeSymbol = 58,
        eHighLevelCodeEntry = 59,
        eOpenBusPinGroup = 60,
        eBlanket = 61,
        eRTFLink = 62,
        eFSMState = 63,
        eFSMTransition = 64,
        eCommentThread = 65,
        eCommentThreadNote = 66,
        eFSMNote = 67,
        eDiagramModule = 68,
        eDiagramModuleName = 69,
        eDiagramModuleSource = 70,
        eDiagramConnector = 71,
        eDiagramBlock = 72,
        eDiagramHarness = 73,
        eDiagramHarnessName = 74,
        eDiagramHarnessSource = 75,
        eDiagramConnectorLink = 76,
        eDiagramPin = 77,
        /// <summary>
        /// eLastObjectId marks the end of the range. With the first id at 0, the range holds 79
        /// values, so an array indexed by object id needs 79 slots.
        /// </summary>
        eLastObjectId = 78,
    }

    public enum TOpenBusComponentInterfaceType
    {
        obcitPin = 0,
        obcitHarness = 1,
    }

    public enum TOpenBusComponentKind
    {
        obckProcessor = 0,
        obckArbiter = 1,
        obckInterconnect = 2,
        obckPeripheral = 3,
        obckMemory = 4,
        obckConnector = 5,
        obckTerminator = 6,
    }

    public enum TOpenBusInternalPinType
    {
        iptInterrupt = 0,
        iptReset = 1,
        iptClock = 2,
    }

    public enum TOpenBusInterruptExportType
    {
        ietNotExported = 0,
        ietInternal = 1,
        ietExportedAsOutput = 2,
        ietExportedAsInput = 3,
    }

    public enum TOpenBusInterruptKind
    {
        ikLevel = 0,
        ikEdge = 1,
    }

    public enum TOpenBusInterruptPolarity
    {
        ipNegative = 0,
        ipPositive = 1,
    }

    public enum TOpenBusPortKind
    {
        obpkPeripheralMaster = 0,
        obpkPeripheralSlave = 1,
        obpkArbiterMaster = 2,
        obpkArbiterSlave = 3,
        obpkInterconMaster = 4,
        obpkInterconSlave = 5,
        obpkConnectorMaster = 6,
        obpkConnectorSlave = 7,
    }

    /// <summary>
    /// The side order here is top, bottom, left, right. It differs from TLeftRightSide, which runs
    /// left, right, top, bottom, so a side cannot be turned from one enum into the other by its
    /// number.
    /// </summary>
    public enum TOpenBusPortSide
    {
        psTop = 0,
        psBottom = 1,
        psLeft = 2,
        psRight = 3,
    }

    public enum TOpenBusPortType
    {
        obptUnspecified = 0,
        obptMaster = 1,
        obptSlave = 2,
    }

    /// <summary>
    /// The first eight values, 0 to 7, name part fields 1 to 8, so a field number is the value plus
    /// 1. eIgnore at 8 means no field is used.
    /// </summary>
    public enum TOrcadFootPrint
    {
        ePartfield1 = 0,
        ePartfield2 = 1,
        ePartfield3 = 2,
        ePartfield4 = 3,
        ePartfield5 = 4,
        ePartfield6 = 5,
        ePartfield7 = 6,
        ePartfield8 = 7,
        eIgnore = 8,
    }

    public enum TParameterSetStyle
    {
        eParameterSetLarge = 0,
        eParameterSetTiny = 1,
    }

    public enum TParameterType
    {
        eParameterType_String = 0,
        eParameterType_Boolean = 1,
        eParameterType_Integer = 2,
        eParameterType_Float = 3,
    }

    /// <summary>
    /// The numbers act as flags: Name is 1, Value is 2, and NameAndValue is 3, which is the two
    /// combined, so (state &amp; eReadOnly_Value) != 0 tests the value part. The enum has no
    /// [Flags] attribute, so other combinations are not named.
    /// </summary>
    public enum TParameter_ReadOnlyState
    {
        eReadOnly_None = 0,
        eReadOnly_Name = 1,
        eReadOnly_Value = 2,
        eReadOnly_NameAndValue = 3,
    }

    public enum TPinItemMode
    {
        ePinItemMode_Default = 0,
        ePinItemMode_Custom = 1,
    }

    public enum TPinReportDialogRunMode
    {
        eCreateForm = 0,
        eAddString = 1,
        eRunDialog = 2,
    }

    public enum TPinTextRotationAnchor
    {
        raPin = 0,
        raComponent = 1,
    }

    public enum TPlacementMode
    {
        ePlacementMode_Single = 0,
        ePlacementMode_Multiple = 1,
    }

    /// <summary>
    /// The failure results come first, at 0 and 1, so a result that was never set reads as an
    /// aborted placement, not as success. "Successfull" is spelled that way in the member name and
    /// must be used as it stands.
    /// </summary>
    public enum TPlacementResult
    {
        eSingleObjectPlacementProcessAborted = 0,
        eWholeObjectPlacementAborted = 1,
        eObjectPlacementSuccessfull = 2,
        ePlacementProcessStarted = 3,
    }

    public enum TPolylineCutterMode
    {
        eCutterSnapToSegment = 0,
        eCutterGridSize = 1,
        eCutterFixedLength = 2,
    }

    /// <summary>
    /// The first four values, 0 to 3, describe a port drawn horizontally and the last four, 4 to 7,
    /// the vertical forms. Each group runs none, one end, the other end, both ends, so adding or
    /// subtracting 4 moves between the matching styles of the two groups.
    /// </summary>
    public enum TPortArrowStyle
    {
        ePortNone = 0,
        ePortLeft = 1,
        ePortRight = 2,
        ePortLeftRight = 3,
        ePortNoneVertical = 4,
        ePortTop = 5,
        ePortBottom = 6,
        ePortTopBottom = 7,
    }

    /// <summary>
    /// Origin is 1 and Extremity is 2, and Both is 3, which is the two combined. A test against 1
    /// or 2 with a bitwise AND also catches Both.
    /// </summary>
    public enum TPortConnectedEnd
    {
        ePortConnectedEnd_None = 0,
        ePortConnectedEnd_Origin = 1,
        ePortConnectedEnd_Extremity = 2,
        ePortConnectedEnd_Both = 3,
    }

    public enum TPortIO
    {
        ePortUnspecified = 0,
        ePortOutput = 1,
        ePortInput = 2,
        ePortBidirectional = 3,
    }

    /// <summary>
    /// The last four styles, 7 to 10, are GOST versions of earlier ones. Arrow, ground power, earth
    /// and bar each come in both forms.
    /// </summary>
    public enum TPowerObjectStyle
    {
        ePowerCircle = 0,
        ePowerArrow = 1,
        ePowerBar = 2,
        ePowerWave = 3,
        ePowerGndPower = 4,
        ePowerGndSignal = 5,
        ePowerGndEarth = 6,
        eGOSTPowerArrow = 7,
        eGOSTPowerGndPower = 8,
        eGOSTPowerGndEarth = 9,
        eGOSTPowerBar = 10,
    }

    public enum TPrintKind
    {
        ePrintKind_FullColor = 0,
        ePrintKind_GrayScale = 1,
        ePrintKind_Monochrome = 2,
    }

    public enum TPrintRange
    {
        ePrintRangeAll = 0,
        ePrintRangeSelected = 1,
        ePrintRangePages = 2,
    }

    public enum TPrinterBatch
    {
        ePrintSingleDocument = 0,
        ePrintAllDocuments = 1,
    }

    public enum TPrinterColorMode
    {
        ePrinterColorModeColor = 0,
        ePrinterColorModeMonochrome = 1,
    }

    public enum TProbeMethod
    {
        eProbeMethodAllNets = 0,
        eProbeMethodProbedNetsOnly = 1,
    }

    public enum TRectangleStyle
    {
        eRectangleHollow = 0,
        eRectangleSolid = 1,
    }

    public enum TRefactorDeviceSymbolTarget
    {
        eRefactorDeviceSymbol_Single = 0,
        eRefactorDeviceSymbol_Project = 1,
    }

    public enum TRefactorNormalSymbolTarget
    {
        eRefactorNormalSymbol_Single = 0,
        eRefactorNormalSymbol_Project = 1,
        eRefactorNormalSymbol_Workspace = 2,
    }
}
