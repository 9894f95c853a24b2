/*
 * Declares the binary COM contract through which managed code calls a schematic library document
 * object, or exposes one to native callers. Its members cover container and ownership state,
 * drawing and selection flags, parameters, sheet and grid setup, navigation and zoom, template and
 * vault identity, and component-library management. Every call crosses the interop boundary.
 * Strings travel as BSTRs, bools as single bytes, object references as interface pointers, and
 * enums and structs by value. Because the interface is IUnknown-based, the order of the
 * declarations below is the vtable layout, so it must match the native implementation exactly. The
 * declaration itself keeps no state and enforces no call order.
 */
namespace SCHInterfaces
{
  using System;
  using System.Runtime.InteropServices;

  using RT_ClientServerInterface;
  using RT_SafeInterfaceList;
  using RT_SchDataModel;
  using RT_Workspace;
  using rt_basic;
    using Rt_Schematic;

    /// <summary>
    /// The Guid is the interface identifier that QueryInterface matches on. InterfaceIsIUnknown
    /// starts the vtable right after the three IUnknown slots, with no IDispatch slots, so only
    /// early binding can reach these members. COM interop adds no slots for members of the listed
    /// base interfaces; only the members declared in this body count, in declaration order.
    /// Inserting, removing or reordering any of them shifts every later slot and misroutes calls
    /// into an existing native implementation.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7A5E7C69-70B5-4FBA-9792-8F816AD21B90")]
    public interface ISchLib : ISchDocument, IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        #region Methods
        /// <summary>
        /// No member sets PreserveSig. Each method therefore maps to a native call that returns an
        /// HRESULT, and any managed return value travels through a trailing out-pointer. A failing
        /// HRESULT surfaces as an exception, not a return value. This ushort spans 0 to 65535,
        /// while the Long variants below take a signed 32-bit int.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// A null reference crosses as a null interface pointer. Otherwise the runtime unwraps an
        /// existing runtime callable wrapper, or builds a COM callable wrapper around a managed
        /// object, and passes the IGraphicalObject interface.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 sends the bool as one byte rather than the default interop boolean. The
        /// native signature must expect exactly one byte, or this argument and the ones after it
        /// are read at the wrong width. On the way back, any nonzero byte reads as true.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// For an [In] BStr the marshaler allocates a length-prefixed BSTR copy for the duration of
        /// the call and frees it afterwards. The callee must copy anything it keeps, and nothing it
        /// does to the buffer reaches the managed string.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// TObjectId is returned by value through the hidden retval pointer, so its managed layout
        /// must match the native one field for field.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper that holds a
        /// reference until it is released or collected. A null pointer becomes null, so test each
        /// result before calling through it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Original();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Container();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();

        /// <summary>
        /// The return-value I1 attribute applies the same one-byte rule to results that parameters
        /// follow.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();

        /// <summary>
        /// The name goes in as a BSTR, and the result is wrapped like every other returned
        /// interface. Nothing in the signature rules out a null result, so callers must handle one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// A returned BSTR is copied into a new managed string and the native buffer is freed by
        /// the marshaler, so the caller is left owning no native memory.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        ushort GetState_GeneralField();

        ushort GetState_GeneralField2();

        int GetState_LongGeneralField();

        int GetState_LongGeneralField2();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        int GetState_IndexInSheetForSave();

        int GetState_OwnerIndexForSave();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        int GetState_IndexAtDeletion();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();

        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// Interface arguments carry reference semantics: the callee reaches the caller's own
        /// object through its interface pointer, not a snapshot of it.
        /// </summary>
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// The index is a signed 32-bit int. InsertObjectAt and MoveObjectToIndex take positions of
        /// the same type, so values from one can be passed to the others without conversion.
        /// </summary>
        int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// TObjectSet crosses by pointer. For a blittable layout the callee works directly on the
        /// caller's pinned memory. For a layout the marshaler has to copy, [In] means the callee's
        /// changes are not written back.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// TUnitSystem crosses as its underlying integer, and each of the two bools as a single
        /// byte, in the order declared.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so the two AddParameter declarations occupy two separate vtable
        /// slots in this order. A type library export gives the second one a decorated name. The
        /// first takes no arguments. The second takes a parameter type followed by name and value
        /// BSTRs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        void PreProcess_Import_FromUser();

        void PostProcess_Import_FromUser();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();

        /// <summary>
        /// Both strings are [In] BSTR copies, and the trailing bool is a single byte. The two
        /// strings share a type, so the compiler cannot catch them being swapped.
        /// </summary>
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The list travels as an interface, so whatever the callee puts into it lands in the
        /// caller's own list object, not a copy. The caller supplies the list and therefore keeps
        /// ownership of it.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// The old-objects list comes first and the new-objects list second. Both have the same
        /// type, so a swapped call still compiles.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// Only the second parameter carries [In]. On a by-value bool this changes nothing, because
        /// value arguments already flow into the call only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is an in-out BSTR. The current string goes in, the callee may free it
        /// and hand back a different BSTR, and the marshaler converts the result back into the
        /// managed variable after the call. The int result is returned separately through the
        /// retval slot.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is returned by value, and SetState_Location takes one by value. Changing a
        /// copy has no effect until it is passed back through the setter.
        /// </summary>
        TLocation GetState_Location();

        /// <summary>
        /// Colours travel as unsigned 32-bit values. This declaration does not fix their channel
        /// order.
        /// </summary>
        uint GetState_Color();

        uint GetState_AreaColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Thickened();

        int GetState_OwnerPartId();

        /// <summary>
        /// A byte limits display modes to 0 through 255. SetState_OwnerPartDisplayMode and the
        /// current-component display-mode members use the same width.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The memory index is a plain int with no bounds stated in the signature.
        /// SetState_InSelectionMemory pairs the same index with a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        int GetState_UnionIndex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        void SetState_Location(TLocation argLocation);

        void SetState_Color(uint argColor);

        void SetState_AreaColor(uint argColor);

        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        /// <summary>
        /// This string has no explicit [In], but by-value BSTR parameters default to the in
        /// direction, so it marshals the same way as the [In] strings.
        /// </summary>
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags(byte argValue);

        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The centre location is passed by value, and the TRotationBy90 value as its underlying
        /// integer.
        /// </summary>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);

        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY share the same (x, y) pair of signed 32-bit
        /// ints, in that order.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(TLocation argxis);

        /// <summary>
        /// The parameters string goes in as a BSTR. Apart from an exception on a failing HRESULT,
        /// the one-byte bool is the only outcome this signature reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);

        void ShiftPositionByXY(int argX, int argY);

        void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        void AfterUndoRedoPlace();

        void AfterUndoRedoModify();

        void AfterUndoRedoDelete();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDelete();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();

        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        void RemoveAllParameters();

        void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void ResetAllSchParametersPosition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();

        void OffsetParameters_Default();

        /// <summary>
        /// Each sheet-setup setter from here through SetState_MinorVersion takes a single value.
        /// Enum values cross as their underlying integers, and strings as BSTR copies.
        /// </summary>
        void SetState_DocumentBorderStyle(TSheetDocumentBorderStyle argValue);

        void SetState_CustomSheetStyle([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SheetStyle(TSheetStyle argValue);

        void SetState_WorkspaceOrientation(TSheetOrientation argValue);

        void SetState_TitleBlockOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SheetNumberSpaceSize(int argValue);

        void SetState_ReferenceZonesOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ReferenceZoneStyle(TSheetReferenceZoneStyle argValue);

        void SetState_BorderOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UseCustomSheet([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_CustomX(int argValue);

        void SetState_CustomY(int argValue);

        void SetState_CustomXZones(int argValue);

        void SetState_CustomYZones(int argValue);

        void SetState_CustomMarginWidth(int argValue);

        void SetState_SnapGridOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SnapGridSize(int argValue);

        void SetState_VisibleGridOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_VisibleGridSize(int argValue);

        void SetState_HotSpotGridOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_HotSpotGridSize(int argValue);

        void SetState_ShowTemplateGraphics([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_TemplateFileName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SheetSizeX(int argValue);

        void SetState_SheetSizeY(int argValue);

        void SetState_SheetZonesX(int argValue);

        void SetState_SheetZonesY(int argValue);

        void SetState_SheetMarginWidth(int argValue);

        void SetState_SystemFont(int argValue);

        void SetState_LoadFormat([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ActivePage([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IsMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Unit(TUnit argValue);

        void SetState_ModifiedInLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_DocumentName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SuccessfullyLoaded([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_InFileLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MinorVersion(int argValue);

        /// <summary>
        /// The sheet-setup getters that follow return the same types their setters take, so a value
        /// read here can be passed straight back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DocumentName();

        TSheetDocumentBorderStyle GetState_DocumentBorderStyle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomSheetStyle();

        TSheetStyle GetState_SheetStyle();

        TSheetOrientation GetState_WorkspaceOrientation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TitleBlockOn();

        int GetState_SheetNumberSpaceSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ReferenceZonesOn();

        TSheetReferenceZoneStyle GetState_ReferenceZoneStyle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_BorderOn();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseCustomSheet();

        int GetState_CustomX();

        int GetState_CustomY();

        int GetState_CustomXZones();

        int GetState_CustomYZones();

        int GetState_CustomMarginWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SnapGridOn();

        int GetState_SnapGridSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_VisibleGridOn();

        int GetState_VisibleGridSize();

        /// <summary>
        /// This getter spells Hotspot with a lower-case s, while the matching setter uses HotSpot.
        /// Managed binding is case sensitive, so each name must be used exactly as written.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HotspotGridOn();

        int GetState_HotspotGridSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowTemplateGraphics();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TemplateFileName();

        int GetState_SheetSizeX();

        int GetState_SheetSizeY();

        int GetState_SheetZonesX();

        int GetState_SheetZonesY();

        int GetState_SheetMarginWidth();

        int GetState_SystemFont();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LoadFormat();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ActivePage();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMasked();

        TUnit GetState_Unit();

        [return: MarshalAs(UnmanagedType.Interface)]
        IViewNotifier GetState_ViewNotifier();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISelectedObjects GetState_SelectedObjects();

        /// <summary>
        /// IntPtr crosses as a raw pointer. The runtime neither wraps it nor counts references on
        /// it, and the signature says nothing of its lifetime.
        /// </summary>
        IntPtr GetState_ExpressionEngine();

        TUnitSystem GetState_UnitSystem();

        int GetState_InternalTolerance();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ModifiedInLoad();

        /// <summary>
        /// The getter spells vault with a lower-case v, unlike SetState_ReleaseVaultGUID. Both
        /// spellings must be kept as they are.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ReleasevaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ReleaseVaultName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SuccessfullyLoaded();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InFileLoad();

        int GetState_MinorVersion();

        void I_RegisterInDocument([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void I_UnRegisterFromDocument([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void SetState_ObjectsDisableState([MarshalAs(UnmanagedType.I1)] bool argDisable);

        void UpdateEnvironmentVariables();

        /// <summary>
        /// ServerDocument and ServerDocumentBasic return different interface types. Each result is
        /// wrapped as its own declared interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCH_DocumentInterface ServerDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerDocument ServerDocumentBasic();

        [return: MarshalAs(UnmanagedType.Interface)]
        ITemplate GetTemplate();

        void MoveTemplateToBeginning();

        void SetState_HighlightedSpotsArrays([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argG);

        /// <summary>
        /// The hot-spot array goes in as an interface and the grid choice as one byte. The offset
        /// comes back by value as a TLocation.
        /// </summary>
        TLocation GetOffset_ForBestGrid([MarshalAs(UnmanagedType.Interface)] IHotSpotArray argHotspotArray_Object, [MarshalAs(UnmanagedType.I1)] bool argDoElectricalGrid);

        /// <summary>
        /// The component travels as an interface and the sheet name as a BSTR copy.
        /// ChooseComponentAlternatePart takes the same pair but returns nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ToggleComponentFittedInPhysicalSheet([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argSchComponent, [In, MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void ChooseComponentAlternatePart([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argSchComponent, [In, MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForCurrentSheet();

        void UpdateDisplayForChangedPhysicalSheet([In, MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForLogicalSheet();

        void Update_SheetStyle();

        void SetVirtualWorldToWorkspaceSize();

        void MoveNotesAndProbesToTop();

        /// <summary>
        /// GetAllObjectsOfKind returns a wrapped list interface. UnregisterAllObjectsOfKind instead
        /// takes a caller-supplied list together with the same TObjectId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISafeInterfaceList GetAllObjectsOfKind(TObjectId argObjectID);

        void UnregisterAllObjectsOfKind([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList, TObjectId argObjectID);

        void UnregisterAndFreeAllObjectsOfKind(TObjectId argObjectID);

        void LockViewUpdate();

        void UnLockViewUpdate();

        void SwitchToEditorView();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInEditorView();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInCurrentView([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argG);

        /// <summary>
        /// THighlightMethodSet is passed by value. The four Navigate members share the list-first,
        /// clear-flag-last argument order.
        /// </summary>
        void Navigate_HighlightObjectList([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argObjectList, THighlightMethodSet argHighlightMethods, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_ZoomOnList([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_SelectList([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_MaskList([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_Clear();

        void Zoom_Selected();

        void Zoom_Underlined(uint argUnderlineColor);

        void Zoom_Filter();

        void Zoom_All();

        void Zoom_Document();

        void Mask_Selected();

        /// <summary>
        /// ref bool with I1 sends one byte into the call and copies the possibly changed byte back
        /// into argItemsSelected afterwards. That value is separate from the method's own bool
        /// result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool FastCrossSelectLogical([MarshalAs(UnmanagedType.Interface)] ISCHCrossSelectList argList, [MarshalAs(UnmanagedType.I1)] ref bool argItemsSelected, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        [return: MarshalAs(UnmanagedType.I1)]
        bool FastCrossSelectPhysical([MarshalAs(UnmanagedType.Interface)] ISCHCrossSelectList argList, [MarshalAs(UnmanagedType.I1)] ref bool argItemsSelected, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VisibleGrid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_SnapGrid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ElectricalGrid();

        /// <summary>
        /// GridCoordinateUp and GridCoordinateClosest each take one signed 32-bit coordinate and
        /// return another.
        /// </summary>
        int GridCoordinateUp(int argCoord);

        int GridCoordinateClosest(int argCoord);

        [return: MarshalAs(UnmanagedType.Interface)]
        IWire GetFirstUnderlinedWire(uint argUnderlineColor);

        void MoveSelectionByIncrement(TCursorMove argDirection, [MarshalAs(UnmanagedType.I1)] bool argShiftPressed, [MarshalAs(UnmanagedType.Interface)] ISCH_GraphicalViewInterface argGraphicalInterface);

        void UpdateVaultNameFromGUID();

        /// <summary>
        /// All five arguments are BSTRs of the same type in a fixed order, so swapped GUID and HRID
        /// arguments still compile and cross unchanged.
        /// </summary>
        void SetTemplateInfo([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)] string argItemGUID, [In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID, [In, MarshalAs(UnmanagedType.BStr)] string argVaultHRID, [In, MarshalAs(UnmanagedType.BStr)] string argRevisionHRID);

        void SetPreferencesInfo([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);

        void SetOwner([In, MarshalAs(UnmanagedType.Interface)] IServerDocument argServerDocument);

        /// <summary>
        /// The IID crosses by value as a 16-byte Guid. The callee writes an interface pointer that
        /// the marshaler wraps into argIntf, and a null pointer leaves argIntf null. Check argIntf
        /// together with the bool result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsObject([In, MarshalAs(UnmanagedType.BStr)] string argUniqueId, [In] Guid argIID, [MarshalAs(UnmanagedType.Interface), Out] out Rt_Schematic.ISch_BasicContainer argIntf);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateUniqueID();

        /// <summary>
        /// The id crosses as a BSTR copy and the object as an interface pointer. The answer comes
        /// back as a single byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsIDUnique([In, MarshalAs(UnmanagedType.BStr)] string argUniqueId, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argIntf);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateVaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateRevisionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateVaultHRID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateRevisionHRID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropsVaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropsRevisionGUID();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISCH_GraphicalViewInterface GetGraphicalView();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDeleteObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPopupMenuID();

        /// <summary>
        /// The object is passed as an interface, and the colour returns as an unsigned 32-bit
        /// value, like the other colours here.
        /// </summary>
        uint Get_UnderlineColorForDrawing([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void ResetNetColorsCache();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_SelectionFilter GetState_SelectionFilter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchExpressionManager GetExpressionManager();

        void DocumentModifiedChanged([MarshalAs(UnmanagedType.I1)] bool argChanged);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation GetSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Both strings are BSTR copies, the name first and the type second. The added item comes
        /// back as a wrapped IImplementation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation AddSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argType);

        void RemoveSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAvailableSourceSignalNames();

        [return: MarshalAs(UnmanagedType.Interface)]
        IProbe PlaceSingleProbe([MarshalAs(UnmanagedType.BStr)] string argMeasurementType);

        /// <summary>
        /// The library reference goes in as a BSTR, and the placed component returns wrapped as an
        /// ISchComponent.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent PlaceSingleSource([MarshalAs(UnmanagedType.BStr)] string argLibReference);

        void SetState_ShowHiddenPins([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_NewComponentCount(int argValue);

        void SetState_Description([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CurrentSchComponent([MarshalAs(UnmanagedType.Interface)] ISchComponent argValue);

        void SetState_AlwaysShowCD([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowHiddenPins();

        int GetState_NewComponentCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent GetState_CurrentSchComponent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AlwaysShowCD();

        /// <summary>
        /// These four members take no arguments, so whatever they act on must already be held by
        /// the object itself.
        /// </summary>
        void SetState_CurrentSchComponentAddPart();

        void SetState_CurrentSchComponentAddDisplayMode();

        void SetState_CurrentSchComponentRemovePart();

        void SetState_CurrentSchComponentRemoveDisplayMode();

        /// <summary>
        /// Part ids are signed 32-bit ints, while display modes below are single bytes.
        /// </summary>
        void SetState_CurrentSchComponentPartId(int argPartId);

        int GetState_CurrentSchComponentPartId();

        void SetState_CurrentSchComponentDisplayMode(byte argDisplayMode);

        byte GetState_CurrentSchComponentDisplayMode();

        void SetState_FolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FolderGUID();

        void SetState_LifeCycleDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LifeCycleDefinitionGUID();

        void SetState_RevisionNamingSchemeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RevisionNamingSchemeGUID();

        /// <summary>
        /// Each component member from here through NameUniquelyInLibrary receives the component as
        /// an interface pointer to the caller's own object.
        /// </summary>
        void AddComponent([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void RemoveComponent([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void RegisterComponentWithComponentLibrary([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void CancelComponentLibraryRegistration([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void NameUniquelyInLibrary([In, MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent GetState_ComponentByLibRef([MarshalAs(UnmanagedType.BStr)] string argLibRef);

        /// <summary>
        /// The caller supplies the list, and the components are added into that same object.
        /// </summary>
        void GetComponentsList([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void TransferComponentsPrimitivesBackFromEditor();

        void TransferComponentsPrimitivesToEditor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool LibIsEmpty();

        void ReloadObjectsInEditor();

        /// <summary>
        /// ComponentCount returns a signed 32-bit count, like ObjectsCount and
        /// ObjectsCount_AllLevels.
        /// </summary>
        int ComponentCount();

        [return: MarshalAs(UnmanagedType.I1)]
        bool LinkToVault();

        [return: MarshalAs(UnmanagedType.Interface)]
        ILocationArray GetState_OpenEndLocations();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSingleComponentMode();

        void SetState_IsSingleComponentMode([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The return type is namespace-qualified, and the validator comes back wrapped as that
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        Rt_Schematic.ISch_LibraryValidator CreateLibraryValidator();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSimpleDesignMode();

        void SetState_IsSimpleDesignMode([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The parameter is passed as an interface, so the callee reaches the caller's
        /// ISchParameter object rather than a copy.
        /// </summary>
        void SynchronizeLibraryParameters([MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        #endregion
    }
}
