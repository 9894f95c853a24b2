/*
 * Declares the managed view of a COM interface for a schematic document, so .NET code can call an
 * unmanaged object through its vtable without late binding. The interface is IUnknown-based, so
 * calls bind by slot position, not by name, and the order of members below is the order of the
 * native vtable. Data crosses the boundary under the per-parameter marshaling attributes: strings
 * as BSTRs, booleans as single bytes, and object references as COM interface pointers wrapped for
 * managed use. Struct types from the Rt_Schematic, rt_basic, Basic and RT_Workspace namespaces
 * pass by value unless marked ref or out.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// Interface contract for the Schematic document. Multi-inherited.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("442F6722-2D44-4106-9C63-6D25B424BEE5")]
    [ComVisible(true)]
    public interface ISchDocument : IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The first declared member takes vtable slot 3, after the three IUnknown slots
        /// (QueryInterface, AddRef and Release) that the runtime adds implicitly. Each later member
        /// takes the next slot, so inserting, removing or reordering any declaration shifts every
        /// member after it. That would make calls land on the wrong native method. The CLR builds
        /// the slot list only from members declared in this interface, not from the listed base
        /// interfaces, so every method the native vtable expects must appear here in native order.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// An interface-typed parameter is passed as a COM interface pointer to the same object,
        /// not as a copy. A managed null arrives as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte. Without it, the default Win32 BOOL
        /// layout is four bytes, which would misread the argument on the native side.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// [In] with BStr makes the marshaler allocate a BSTR copy of the managed string for the
        /// call and release it afterwards. Changes the callee makes to that buffer are not copied
        /// back. A null string is passed as a null BSTR.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// The struct result is returned by value, so the managed side gets its own copy and no
        /// reference to native storage.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// For an Interface return, the marshaler wraps the returned pointer in a runtime callable
        /// wrapper that holds a COM reference. A null pointer comes back as null, so callers must
        /// check before use.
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

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();

        /// <summary>
        /// The name goes in as a temporary BSTR. The result is an interface reference that callers
        /// should test for null before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// For a BStr return, the marshaler copies the native BSTR into a managed string and frees
        /// the BSTR. The caller therefore never handles native string memory.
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

        /// <summary>
        /// The three I_Replicate_ methods each hand back a new interface reference through the same
        /// wrapping rules. They differ only in their native slot and in whatever the native side
        /// does to the original link.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The argument goes in as an interface pointer. Because it is an input, any replacement
        /// object the callee might create is not reflected back through this parameter.
        /// </summary>
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// Returns a plain 32-bit integer. The interop layer attaches no bound or sign rule to it,
        /// so any range check belongs to the caller.
        /// </summary>
        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// The position argument is a raw 32-bit integer. Nothing in the signature limits it, so
        /// its valid range is decided on the native side.
        /// </summary>
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// ref passes the struct by address, so the callee reads it in place. [In] limits
        /// marshaling to the inbound direction, which means a copied struct is not written back
        /// after the call.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// Each of the two flags is a one-byte boolean. The unit-system enum passes as its
        /// underlying integral value, so its numeric layout must match the native definition.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// The two AddParameter overloads are one C# name but two consecutive vtable slots. The
        /// parameterless one comes first, and their order must match the native interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// The enum goes in by value. Both strings are inbound BSTRs released after the call, and
        /// the new parameter comes back as a wrapped interface reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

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
        /// All three arguments are inbound. Because the method returns void, any incremented text
        /// stays on the native side and is not returned through these strings.
        /// </summary>
        void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// This method returns void, so any objects it produces can only come back through argList.
        /// The caller must supply that list before the call. The depth enum passes by value.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Both lists are supplied by the caller as interface pointers. The method has no return
        /// value, so its effect is visible only in those lists or in native state.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// ref string with BStr makes the parameter two-way. The current managed value goes in as a
        /// BSTR, and the callee may replace it. The marshaler then converts the final BSTR back
        /// into the managed variable and frees it.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// The location comes back as a value struct. Changing the returned copy does not move the
        /// object, which requires the matching setter or a move method.
        /// </summary>
        rt_basic.TLocation GetState_Location();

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

        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// The flags come back as a single unsigned byte. Their meaning is defined natively and is
        /// not interpreted by the interop layer.
        /// </summary>
        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The index is a plain integer passed by value. The signature sets no bounds on it.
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

        void SetState_Location(rt_basic.TLocation argLocation);

        void SetState_Color(uint argColor);

        void SetState_AreaColor(uint argColor);

        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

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

        /// <summary>
        /// Takes no arguments, so whatever it sets is derived from state the native object already
        /// holds.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The rectangle struct is returned by value. HasOwnBoundingRectangle, declared next,
        /// reports whether the object has such a rectangle.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(rt_basic.TLocation argxis);

        /// <summary>
        /// No [In] is given here, but string parameters are marshaled inbound by default. The BStr
        /// behaviour therefore matches the parameters marked [In] explicitly.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);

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

        /// <summary>
        /// PushOwnerContainer and PopOwnerContainer are separate slots with no link enforced by the
        /// interop layer. Pop reports a one-byte boolean result that callers can check.
        /// </summary>
        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        void RemoveAllParameters();

        /// <summary>
        /// Like GetIteratedObjects, this returns void and hands its results back through the
        /// caller's list instead of a return value.
        /// </summary>
        void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void ResetAllSchParametersPosition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();

        void OffsetParameters_Default();

        void SetState_DocumentBorderStyle(Rt_Schematic.TSheetDocumentBorderStyle argValue);

        void SetState_CustomSheetStyle([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SheetStyle(Rt_Schematic.TSheetStyle argValue);

        void SetState_WorkspaceOrientation(Rt_Schematic.TSheetOrientation argValue);

        void SetState_TitleBlockOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SheetNumberSpaceSize(int argValue);

        void SetState_ReferenceZonesOn([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ReferenceZoneStyle(Rt_Schematic.TSheetReferenceZoneStyle argValue);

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

        /// <summary>
        /// Sheet and document property setters from here on each take one value. Strings go as
        /// BSTRs, flags as one-byte booleans, and enums and sizes as integers.
        /// </summary>
        void SetState_LoadFormat([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ActivePage([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IsMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Unit(Rt_Schematic.TUnit argValue);

        void SetState_ModifiedInLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_DocumentName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SuccessfullyLoaded([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_InFileLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MinorVersion(int argValue);

        /// <summary>
        /// The getters below mirror the preceding setters in a separate block. Because binding is
        /// by slot and not by name, a getter's position relative to its setter is irrelevant, but
        /// its position in the list is not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DocumentName();

        Rt_Schematic.TSheetDocumentBorderStyle GetState_DocumentBorderStyle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomSheetStyle();

        Rt_Schematic.TSheetStyle GetState_SheetStyle();

        Rt_Schematic.TSheetOrientation GetState_WorkspaceOrientation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TitleBlockOn();

        int GetState_SheetNumberSpaceSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ReferenceZonesOn();

        Rt_Schematic.TSheetReferenceZoneStyle GetState_ReferenceZoneStyle();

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
        /// Slot binding ignores member names, so the spelling of this name has no effect on which
        /// native method is called.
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

        Rt_Schematic.TUnit GetState_Unit();

        [return: MarshalAs(UnmanagedType.Interface)]
        IViewNotifier GetState_ViewNotifier();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISelectedObjects GetState_SelectedObjects();

        /// <summary>
        /// An IntPtr return is handed over untouched. Unlike the interface returns, it gets no
        /// runtime callable wrapper and no reference counting from the marshaler, so its lifetime
        /// follows native rules only.
        /// </summary>
        IntPtr GetState_ExpressionEngine();

        Rt_Schematic.TUnitSystem GetState_UnitSystem();

        int GetState_InternalTolerance();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ModifiedInLoad();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ReleasevaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ReleaseVaultName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SuccessfullyLoaded();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InFileLoad();

        int GetState_MinorVersion();

        void I_RegisterInDocument([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void I_UnRegisterFromDocument([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void SetState_ObjectsDisableState([MarshalAs(UnmanagedType.I1)] bool argDisable);

        void UpdateEnvironmentVariables();

        /// <summary>
        /// The two server-document accessors occupy adjacent slots and return different interface
        /// types. Each result is wrapped separately.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISCH_DocumentInterface ServerDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IServerDocument ServerDocumentBasic();

        [return: MarshalAs(UnmanagedType.Interface)]
        ITemplate GetTemplate();

        void MoveTemplateToBeginning();

        void SetState_HighlightedSpotsArrays([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argG);

        rt_basic.TLocation GetOffset_ForBestGrid([MarshalAs(UnmanagedType.Interface)] IHotSpotArray argHotspotArray_Object, [MarshalAs(UnmanagedType.I1)] bool argDoElectricalGrid);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ToggleComponentFittedInPhysicalSheet([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argSchComponent, [In][MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void ChooseComponentAlternatePart([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argSchComponent, [In][MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForCurrentSheet();

        void UpdateDisplayForChangedPhysicalSheet([In][MarshalAs(UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForLogicalSheet();

        void Update_SheetStyle();

        void SetVirtualWorldToWorkspaceSize();

        void MoveNotesAndProbesToTop();

        /// <summary>
        /// The list is returned as a new interface reference. The object-id struct goes in by
        /// value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SafeInterfaceList.ISafeInterfaceList GetAllObjectsOfKind(Rt_Schematic.TObjectId argObjectID);

        void UnregisterAllObjectsOfKind([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList, Rt_Schematic.TObjectId argObjectID);

        void UnregisterAndFreeAllObjectsOfKind(Rt_Schematic.TObjectId argObjectID);

        /// <summary>
        /// LockViewUpdate and UnLockViewUpdate are independent slots. Nothing in the interop layer
        /// pairs or counts them, so balancing the calls is up to the caller.
        /// </summary>
        void LockViewUpdate();

        void UnLockViewUpdate();

        void SwitchToEditorView();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInEditorView();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInCurrentView([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argG);

        void Navigate_HighlightObjectList([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, RT_Workspace.THighlightMethodSet argHighlightMethods, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_ZoomOnList([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_SelectList([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_MaskList([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [MarshalAs(UnmanagedType.I1)] bool argClearExisting);

        void Navigate_Clear();

        void Zoom_Selected();

        void Zoom_Underlined(uint argUnderlineColor);

        void Zoom_Filter();

        void Zoom_All();

        void Zoom_Document();

        void Mask_Selected();

        /// <summary>
        /// argItemsSelected is a two-way one-byte boolean. Its value is sent in, and the callee's
        /// byte is copied back after the call. The method also returns its own one-byte boolean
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
        /// Both grid methods map one 32-bit coordinate to another by value. No rounding rule is
        /// visible at this level.
        /// </summary>
        int GridCoordinateUp(int argCoord);

        int GridCoordinateClosest(int argCoord);

        [return: MarshalAs(UnmanagedType.Interface)]
        IWire GetFirstUnderlinedWire(uint argUnderlineColor);

        /// <summary>
        /// The direction enum and shift flag pass by value, and the view is an inbound interface
        /// pointer.
        /// </summary>
        void MoveSelectionByIncrement(Rt_Schematic.TCursorMove argDirection, [MarshalAs(UnmanagedType.I1)] bool argShiftPressed, [MarshalAs(UnmanagedType.Interface)] ISCH_GraphicalViewInterface argGraphicalInterface);

        void UpdateVaultNameFromGUID();

        /// <summary>
        /// All five identifiers are inbound BSTRs released after the call. Their order must match
        /// the native signature, since they are positional strings of the same type.
        /// </summary>
        void SetTemplateInfo([In][MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [In][MarshalAs(UnmanagedType.BStr)] string argItemGUID, [In][MarshalAs(UnmanagedType.BStr)] string argRevisionGUID, [In][MarshalAs(UnmanagedType.BStr)] string argVaultHRID, [In][MarshalAs(UnmanagedType.BStr)] string argRevisionHRID);

        void SetPreferencesInfo([In][MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [In][MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);

        void SetOwner([In][MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argServerDocument);

        /// <summary>
        /// The Guid passes by value as a 16-byte struct, not as a pointer. argIntf is out-only:
        /// nothing is sent in, and the returned pointer is wrapped on return, or left null if the
        /// callee returns none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsObject([In][MarshalAs(UnmanagedType.BStr)] string argUniqueId, [In] Guid argIID, [MarshalAs(UnmanagedType.Interface)] out Rt_Schematic.ISch_BasicContainer argIntf);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateUniqueID();

        /// <summary>
        /// Both arguments are inbound. The answer comes back as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsIDUnique([In][MarshalAs(UnmanagedType.BStr)] string argUniqueId, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argIntf);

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
        bool CanDeleteObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPopupMenuID();

        /// <summary>
        /// The object goes in as an interface pointer. The color comes back as a raw 32-bit
        /// unsigned value with no conversion applied.
        /// </summary>
        uint Get_UnderlineColorForDrawing([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void ResetNetColorsCache();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_SelectionFilter GetState_SelectionFilter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchExpressionManager GetExpressionManager();

        void DocumentModifiedChanged([MarshalAs(UnmanagedType.I1)] bool argChanged);

        /// <summary>
        /// The name is an inbound BSTR. The result is a wrapped interface reference that may be
        /// null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation GetSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation AddSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argType);

        void RemoveSourceSignal([MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAvailableSourceSignalNames();

        [return: MarshalAs(UnmanagedType.Interface)]
        IProbe PlaceSingleProbe([MarshalAs(UnmanagedType.BStr)] string argMeasurementType);

        /// <summary>
        /// Being the last declared member, this is the only slot that can be followed by new
        /// members without shifting existing ones. Any member added must also exist at that
        /// position in the native vtable.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent PlaceSingleSource([MarshalAs(UnmanagedType.BStr)] string argLibReference);
    }
}
