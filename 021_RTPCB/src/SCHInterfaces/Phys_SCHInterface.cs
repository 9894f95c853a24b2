/*
 * Declares two COM interfaces, IBezier and IBits, that let managed code and a native host share
 * schematic drawing objects and a bit-set object through IUnknown-based vtables. IBezier inherits
 * four base interfaces but restates their members itself. .NET COM interop lays out a derived
 * interface's vtable only from the members it declares, so it cannot rely on inheritance for slot
 * order. Member order is therefore the binary contract with the other side, and so are the
 * marshaling attributes on each parameter. No code runs here; behaviour lives in whatever object
 * implements these interfaces.
 */
using System;
using System.Runtime.InteropServices;

using Basic;
using rt_basic;
using Rt_Schematic;
using RT_Workspace;
using RT_SchDataModel;
using RT_SafeInterfaceList;

namespace SCHInterfaces
{
    #region Interface IBezier
    /// <summary>
    /// The GUID is the interface identifier that QueryInterface matches on, so it must stay
    /// identical to the one the native side uses. InterfaceIsIUnknown means the vtable holds only
    /// the three IUnknown slots followed by the members below, with no IDispatch slots. Adding,
    /// removing or reordering any member shifts every later slot and breaks existing callers
    /// without a compile error.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("6D504A47-46FD-4A9C-891E-BE5578CED1C8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBezier : IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The plain ushort and int members need no MarshalAs because blittable integers cross the
        /// boundary unchanged in size and layout.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// UnmanagedType.Interface passes a raw COM interface pointer for the object, and a null
        /// reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAsAttribute(UnmanagedType.Interface)]IGraphicalObject argValue);
        /// <summary>
        /// Every bool in this interface is marked I1, so it crosses as a single byte rather than
        /// COM's default two-byte VARIANT_BOOL. A mismatch with the native signature would misread
        /// the value or the stack.
        /// </summary>
        void SetState_IsAccessible([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        /// <summary>
        /// [In] with BStr marshals the string one way only, allocating a BSTR for the call. Changes
        /// the callee makes are not copied back into the managed string.
        /// </summary>
        void SetState_Text([In][MarshalAsAttribute(UnmanagedType.BStr)]string argValue);
        void SetState_TextForFindReplace([In][MarshalAsAttribute(UnmanagedType.BStr)]string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In][MarshalAsAttribute(UnmanagedType.BStr)]string argS);
        /// <summary>
        /// No member carries PreserveSig, so by default each one is treated as returning an
        /// HRESULT. The declared return value travels as a trailing out parameter, and a failing
        /// HRESULT surfaces in managed code as an exception.
        /// </summary>
        TObjectId GetState_ObjectId();
        /// <summary>
        /// The returned interface pointer is wrapped as a managed reference, and a null pointer
        /// comes back as null.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer GetState_Original();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer GetState_Container();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer GetState_OriginalContainer();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer GetState_TopMostContainer();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IsInContainer();
        /// <summary>
        /// The name goes in as an inbound BSTR and the result comes back as an interface pointer. A
        /// null return is possible whenever the native side returns a null pointer.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchParameter GetState_ParameterByName([In][MarshalAsAttribute(UnmanagedType.BStr)]string argName);
        int GetState_ParameterCount();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IsAccessible();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_Text();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IgnoreOnLoad();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_UniqueId();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_Handle();
        /// <summary>
        /// The three Replicate variants each occupy their own slot and differ only in name, so the
        /// caller picks behaviour by which slot it calls.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// The copy container crosses as an inbound interface pointer; the callee receives the same
        /// native object rather than a marshaled clone.
        /// </summary>
        void I_RestoreFromCopy([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argContainer);
        /// <summary>
        /// Returns a plain int. Any not-found convention is defined by the implementation, not by
        /// this declaration.
        /// </summary>
        int I_IndexOfObject([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void AddContainedObject([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void RemoveContainedObject([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void InsertObjectAt([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool IsContainedIn([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool ContainsAsFieldObject([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// ref with [In] passes a pointer to the caller's TObjectSet, but with [In] the marshaler
        /// copies nothing back. Changes only reach the caller if the struct is blittable and pinned
        /// in place.
        /// </summary>
        void RemoveAndFreeChildObjects([In]ref TObjectSet argObjectSet);
        /// <summary>
        /// TUnitSystem is passed by value as declared, and the two flags each cross as one byte
        /// because of I1.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [MarshalAsAttribute(UnmanagedType.I1)]bool argIsNewObject, [MarshalAsAttribute(UnmanagedType.I1)]bool argByDataObject);
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchParameter AddParameter();
        /// <summary>
        /// This overload has its own vtable slot right after the parameterless AddParameter.
        /// Swapping the two declarations would swap which native method each call reaches.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchParameter AddParameter(TParameterType argParamType, [In][MarshalAsAttribute(UnmanagedType.BStr)]string argName, [In][MarshalAsAttribute(UnmanagedType.BStr)]string argValue);
        void RemoveParameter([In][MarshalAsAttribute(UnmanagedType.Interface)]ISchParameter argParameter);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool Import_FromUser();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_IdentifierString();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_DescriptionString();
        void IncrementString([In][MarshalAsAttribute(UnmanagedType.BStr)]string argIncStringA, [In][MarshalAsAttribute(UnmanagedType.BStr)]string argIncStringB, [MarshalAsAttribute(UnmanagedType.I1)]bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void MoveObjectToBeginning([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObject);
        void MoveObjectBehindReference([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer that the callee fills. The call returns
        /// nothing, so results are read from argList afterwards.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAsAttribute(UnmanagedType.Interface)]ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAsAttribute(UnmanagedType.Interface)]ISafeInterfaceList argOldObjectsList, [MarshalAsAttribute(UnmanagedType.Interface)]ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAsAttribute(UnmanagedType.Interface)]ISafeInterfaceList argList);
        /// <summary>
        /// Both arguments are marshaled inbound; the comparison result returns as a one-byte bool.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool ObjectAttributesSame([MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argG, [In][MarshalAsAttribute(UnmanagedType.I1)]bool argSkipServerParameters);
        /// <summary>
        /// ref string without [In] marshals in both directions. The caller's string goes out as a
        /// BSTR, and the callee may return a new BSTR that replaces it in argDiffDescription.
        /// </summary>
        int ReportAttributesDifferences([MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAsAttribute(UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [MarshalAsAttribute(UnmanagedType.BStr)]ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchDocument GetDocument();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In][MarshalAsAttribute(UnmanagedType.Interface)]IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAsAttribute(UnmanagedType.Interface)]ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        TLocation GetState_Location();
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_Selection();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_EnableDraw();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_Disabled();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_Dimmed();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_Thickened();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_LiveHighlightValue();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_DisplayError();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_ErrorString();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// argMemoryIndex is a plain int; any valid range is enforced, if at all, by the
        /// implementation.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_EnableAddToHotSpots();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_GraphicallyLocked();
        /// <summary>
        /// TLocation is passed by value, so the marshaled layout of that struct must match the
        /// native definition field for field.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetState_EnableDraw([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetState_Disabled([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetState_Dimmed([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetState_Thickened([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([MarshalAsAttribute(UnmanagedType.BStr)]string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_ErrorString([In][MarshalAsAttribute(UnmanagedType.BStr)]string argValue);
        void SetState_CompilationMasked([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        /// <summary>
        /// Pairs with GetState_InSelectionMemory above: the same int index addresses a memory slot
        /// in both directions.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool ChangesEffectOwnerContainer();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// Takes the rotation centre and a TRotationBy90 value, both by value, with no return.
        /// </summary>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// The single TLocation argument is passed by value like every other location parameter
        /// here.
        /// </summary>
        void Mirror(TLocation argxis);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool SetState_FromParameters([MarshalAsAttribute(UnmanagedType.BStr)]string argParameters);
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess take the same graphical-object
        /// argument. Their slots sit consecutively in this order.
        /// </summary>
        void InitiatePlacementProcess([In][MarshalAsAttribute(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In][MarshalAsAttribute(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAsAttribute(UnmanagedType.I1)]bool argB);
        void SetSelectionWithHitLocation([MarshalAsAttribute(UnmanagedType.I1)]bool argValue, TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool CanDragWires();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool CanDelete();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool Import_FromUserInPhysicalDocument();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAsAttribute(UnmanagedType.I1)]bool argWithChildren);
        [return: MarshalAsAttribute(UnmanagedType.BStr)]string GetHash();
        /// <summary>
        /// PushOwnerContainer and PopOwnerContainer are separate slots. Pop returns a one-byte bool
        /// and Push returns nothing.
        /// </summary>
        void PushOwnerContainer();
        /// <summary>
        /// Returns a one-byte bool as its only result.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool PopOwnerContainer();
        void SetState_LineWidth(TSize argValue);
        void SetState_LineStyle(TLineStyle argValue);
        void SetState_IsSolid([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_Transparent([MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        void SetState_SelectedVertexIndex(int argValue);
        /// <summary>
        /// The vertex index is a plain int and the location goes by value. Bounds checking, if any,
        /// happens in the implementation.
        /// </summary>
        void SetState_Vertex(int argi, TLocation argLocation);
        void SetState_VerticesCount(int argValue);
        TSize GetState_LineWidth();
        TLineStyle GetState_LineStyle();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IsSolid();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_Transparent();
        int GetState_SelectedVertexIndex();
        TLocation GetState_Vertex(int argi);
        int GetState_VerticesCount();
        int GetState_SelectedVertexIndex2();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetState_IsEditing();
        void SetState_IsEditing([MarshalAsAttribute(UnmanagedType.I1)]bool argState);
        /// <summary>
        /// Returns a one-byte bool; the index is passed by value, so the caller's variable is
        /// untouched.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool InsertVertex(int argIndex);
        /// <summary>
        /// ref int passes a pointer to the caller's index and copies it back after the call, so the
        /// implementation may leave the caller holding a different index than it passed.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool RemoveVertex(ref int argIndex);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool SameVerticesAs([MarshalAsAttribute(UnmanagedType.Interface)]IPolygon argP);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool SameVerticesAs_Reverse([MarshalAsAttribute(UnmanagedType.Interface)]IPolygon argP);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool VerticesMatch([MarshalAsAttribute(UnmanagedType.Interface)]IPolygon argP);
        void ReverseVertices();
        void ClearAllVertices();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool ClearRedundantVertices();
        void CheckSelectedVertex();
        /// <summary>
        /// Takes a hit location and an int tolerance and returns the int produced by the
        /// implementation. GetState_HitVertex below accepts a hit segment int as its second
        /// argument.
        /// </summary>
        int GetState_HitSegment(TLocation argHitLocation, int argTolerance);
        int GetState_HitVertex(TLocation argHitLocation, int argHitSegment);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool Import_FromUser_Vertex(int argVertexIndex);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool Import_FromUser_VertexReadOnly();
        /// <summary>
        /// SynchronizeLocationCountFromInner and SynchronizeLocationCountToInner are distinct slots
        /// with no arguments or results; their effect is entirely on the implementing object's
        /// state.
        /// </summary>
        void SynchronizeLocationCountFromInner();
        void SynchronizeLocationCountToInner();
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool IsSuitableForOptimization();
    }
    #endregion Interface IBezier

    #region Interface IBits
    /// <summary>
    /// A separate interface identified by its own GUID. It is also IUnknown-based, with only the
    /// five slots below after the IUnknown methods.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.Guid("D731BC03-64EB-4CF9-B6D8-6DACC18A72E5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBits
    {
        /// <summary>
        /// SetSize and GetSize exchange a plain int count with the implementation; nothing here
        /// constrains negative or zero values.
        /// </summary>
        void SetSize(int argValue);
        /// <summary>
        /// The value crosses as a one-byte bool and the index as a plain int. Both GetBit and
        /// SetBit leave index validation to the implementing object.
        /// </summary>
        void SetBit(int argIndex, [MarshalAsAttribute(UnmanagedType.I1)]bool argValue);
        [return: MarshalAsAttribute(UnmanagedType.I1)]bool GetBit(int argIndex);
        int GetSize();
        /// <summary>
        /// Returns a plain int computed by the implementation; the declaration takes no arguments.
        /// </summary>
        int OpenBit();
    }
    #endregion Interface IBits
}
