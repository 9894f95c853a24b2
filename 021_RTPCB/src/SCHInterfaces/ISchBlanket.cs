/*
 * Declares the managed view of a COM interface through which a schematic blanket object is read,
 * edited, moved and saved. Every call goes through an IUnknown-based vtable, so each method's slot
 * is fixed by where it appears in the declaration. Arguments are converted according to their
 * MarshalAs attributes: strings as BSTRs, booleans as single bytes, object references as COM
 * interface pointers, and structs and enums by value. Most members come as GetState_/SetState_
 * pairs that read or write one value. The rest cover container, parameter, transform, vertex and
 * collapse operations. The interface holds no state of its own, and every call is answered by
 * whatever object implements it.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using Rt_Schematic;
using rt_basic;
using RT_Workspace;
using RT_SafeInterfaceList;
using RT_SchDataModel;

namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the interface ID used by QueryInterface, so changing it makes casts of COM
    /// objects to this interface fail. InterfaceIsIUnknown gives early binding only, with no
    /// IDispatch. The vtable holds the three IUnknown slots followed by exactly the members
    /// declared in this body, in order. The base interfaces listed contribute no slots here.
    /// Inserting, removing or reordering a member therefore shifts every later slot, and calls
    /// would reach the wrong native method.
    /// </summary>
    [Guid("6D8F843D-EF86-4E0B-9B00-FFADF591D838")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchBlanket : ICollapsiblePolygon, IStraightPolygon, IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// No member carries PreserveSig, so each one is called as a native method that returns an
        /// HRESULT. A failing HRESULT is thrown as an exception, and a non-void managed return
        /// value arrives through a hidden trailing out parameter. Blittable values such as ushort
        /// and int are copied across unchanged.
        /// </summary>
        void SetState_GeneralField([In] ushort argValue);

        void SetState_GeneralField2([In] ushort argValue);

        void SetState_LongGeneralField([In] int argValue);

        void SetState_LongGeneralField2([In] int argValue);

        /// <summary>
        /// The argument crosses as a COM interface pointer for IGraphicalObject, so the callee
        /// works on the caller's object itself rather than on a copy.
        /// </summary>
        void SetState_GraphicalObjectField([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte rather than the default four-byte Win32
        /// BOOL. The native parameter must therefore be one byte wide, or neighbouring stack data
        /// would be misread.
        /// </summary>
        void SetState_IsAccessible([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The managed string is copied into a freshly allocated BSTR for the duration of the call,
        /// and the marshaler frees it afterwards. A null string is sent as a null BSTR.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave([In] int argValue);

        void SetState_OwnerIndexForSave([In] int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion([In] int argValue);

        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// TObjectId comes back by value, so its managed struct layout must match the native
        /// definition field for field.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// The returned interface pointer is wrapped for managed use. A null pointer from the
        /// callee becomes a null reference here.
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

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// The callee allocates the returned BSTR. The marshaler copies it into a managed string
        /// and then frees the BSTR, so the caller owns nothing to release.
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

        void SetState_IgnoreOnLoad([In, MarshalAs(UnmanagedType.I1)] bool argValue);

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

        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The ref passes a pointer to the caller's TObjectSet instead of a copy. The [In]
        /// attribute limits marshaling to the inbound direction.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        void SetState_Default([In] Rt_Schematic.TUnitSystem argUnit, [In, MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In, MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// This overload has its own vtable slot directly after the parameterless AddParameter. COM
        /// tells the two apart by slot, not by name, so the pairing works only while both keep
        /// their relative order. The enum argument crosses as its underlying integer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);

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
        /// The final bool has no [In] attribute, but by-value parameters marshal inbound by
        /// default, so it behaves like the two strings before it.
        /// </summary>
        void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argIndex);

        void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// argList also marshals inbound by default. It is an interface pointer, so anything the
        /// callee does through it acts on the caller's list object directly.
        /// </summary>
        void GetIteratedObjects([In] Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        void AddAllToListForSave([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([In, MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The current string goes in as a BSTR and the callee may replace it. After the call,
        /// whatever BSTR the callee left is converted back into argDiffDescription, so the caller's
        /// variable can change even though the method also returns an int.
        /// </summary>
        int ReportAttributesDifferences([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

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

        void SetIndexAtDeletion([In] int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation crosses by value, so its layout must agree with the native struct. The same
        /// applies to every TLocation parameter below.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colours are plain 32-bit unsigned values passed without conversion.
        /// </summary>
        UInt32 GetState_Color();

        UInt32 GetState_AreaColor();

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
        /// The display mode crosses as a single unsigned byte.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        UInt32 GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The memory index is a plain int with no range check at this level. Which indices are
        /// valid is decided by the implementing object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory([In] int argMemoryIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        int GetState_UnionIndex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        void SetState_Location([In] rt_basic.TLocation argLocation);

        void SetState_Color([In] UInt32 argColor);

        void SetState_AreaColor([In] UInt32 argColor);

        void SetState_Selection([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId([In] int argValue);

        void SetState_OwnerPartDisplayMode([In] byte argValue);

        void SetState_LiveHighlightValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind([In] RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor([In] UInt32 argValue);

        void SetState_DisplayError([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags([In] byte argValue);

        /// <summary>
        /// This is the write-side counterpart of GetState_InSelectionMemory and takes the same
        /// unchecked int index.
        /// </summary>
        void SetState_InSelectionMemory([In] int argMemoryIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex([In] int argValue);

        void SetState_GraphicallyLocked([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        void SetState_xSizeySize();

        void SetEnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// TCoordRect is returned by value and must match the native rectangle layout.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// TRotationBy90 crosses as its underlying integer, so the managed enum values must agree
        /// numerically with the native ones.
        /// </summary>
        void RotateBy90([In] rt_basic.TLocation argCenter, [In] Rt_Schematic.TRotationBy90 arg);

        void MoveByXY([In] int argX, [In] int argY);

        void MoveToXY([In] int argX, [In] int argY);

        void Mirror([In] rt_basic.TLocation argxis);

        /// <summary>
        /// The parameter text goes in as a BSTR. The single-byte bool result is the only outcome
        /// reported; no exception is implied unless the HRESULT fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In, MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([In, MarshalAs(UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([In, MarshalAs(UnmanagedType.I1)] bool argValue, [In] rt_basic.TLocation argLocation);

        void ShiftPositionByXY([In] int argX, [In] int argY);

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

        void InvalidateBoundsRect([In, MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// TSize and TLineStyle are passed by value, so both must match their native definitions in
        /// size and layout.
        /// </summary>
        void SetState_LineWidth([In] Rt_Schematic.TSize argValue);

        void SetState_LineStyle([In] Rt_Schematic.TLineStyle argValue);

        void SetState_IsSolid([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Transparent([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectedVertexIndex([In] int argValue);

        /// <summary>
        /// argi is an unchecked vertex index; the implementation decides how an out-of-range value
        /// is handled.
        /// </summary>
        void SetState_Vertex([In] int argi, [In] rt_basic.TLocation argLocation);

        void SetState_VerticesCount([In] int argValue);

        Rt_Schematic.TSize GetState_LineWidth();

        Rt_Schematic.TLineStyle GetState_LineStyle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();

        int GetState_SelectedVertexIndex();

        /// <summary>
        /// This reads the vertex at argi. Like SetState_Vertex, it does no bounds check in the
        /// interface itself.
        /// </summary>
        rt_basic.TLocation GetState_Vertex([In] int argi);

        int GetState_VerticesCount();

        int GetState_SelectedVertexIndex2();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditing();

        void SetState_IsEditing([In, MarshalAs(UnmanagedType.I1)] bool argState);

        [return: MarshalAs(UnmanagedType.I1)]
        bool InsertVertex([In] int argIndex);

        /// <summary>
        /// The caller's index is sent in, and whatever value the callee writes back replaces it
        /// after the call. The variable may therefore hold a different index on return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex([In, Out] ref int argIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs([In, MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs_Reverse([In, MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        [return: MarshalAs(UnmanagedType.I1)]
        bool VerticesMatch([In, MarshalAs(UnmanagedType.Interface)] IPolygon argP);

        void ReverseVertices();

        void ClearAllVertices();

        [return: MarshalAs(UnmanagedType.I1)]
        bool ClearRedundantVertices();

        void CheckSelectedVertex();

        /// <summary>
        /// Returns a segment index as a plain int, the same type GetState_HitVertex takes as its
        /// argHitSegment argument.
        /// </summary>
        int GetState_HitSegment([In] rt_basic.TLocation argHitLocation, [In] int argTolerance);

        int GetState_HitVertex([In] rt_basic.TLocation argHitLocation, [In] int argHitSegment);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex([In] int argVertexIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();

        void SynchronizeLocationCountFromInner();

        void SynchronizeLocationCountToInner();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckSelfIntersection();

        void SetState_Collapsed([In, MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Collapsed();

        /// <summary>
        /// This is the last vtable slot. New members can be appended after it without shifting any
        /// existing slot, but adding them anywhere earlier would break binary compatibility with
        /// the native implementation.
        /// </summary>
        Basic.TCoordRect GetState_CollapseButtonRectangle();
    }
}
