/*
 * Declares the COM view of a native straight-polygon object: container bookkeeping, graphical
 * state and vertex editing, all reached through one IUnknown vtable. Under .NET COM interop an
 * interface's vtable is built only from the members it declares itself. Every call the native
 * object offers through this IID is therefore listed here in one flat run, in native order, and
 * the base interface list adds no slots. Casting to one of those base types makes the runtime
 * query the object for that interface's own IID. Inserting, removing or reordering any member
 * shifts every later call onto a different native method.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the IID used when querying the native object. A changed value is asked for as a
    /// different interface, and the cast then fails.
    /// </summary>
    [ComVisible(true)]
    [Guid("B7AF7C3F-4088-4DF5-8711-7658EB041F38")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStraightPolygon : IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The setters in this first group come well before their matching getters further down, so
        /// a pair is not adjacent. Each half must stay at its own position.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        
        void SetState_GeneralField2(ushort argValue);
        
        void SetState_LongGeneralField(int argValue);
        
        void SetState_LongGeneralField2(int argValue);
        
        /// <summary>
        /// Interface-typed arguments cross as raw interface pointers. The callee sees the caller's
        /// object, not a copy, and a null reference goes across as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        
        /// <summary>
        /// UnmanagedType.I1 makes the bool one byte, 0 or 1, instead of the default four-byte Win32
        /// BOOL. Without it the native side would read or write the wrong width.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// With In and BStr, the string is converted to a BSTR for the call and released
        /// afterwards. Nothing the callee does to it is copied back, and a null string goes across
        /// as a null BSTR.
        /// </summary>
        void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetState_IndexInSheetForSave(int argValue);
        
        void SetState_OwnerIndexForSave(int argValue);
        
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_IndexAtDeletion(int argValue);
        
        void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
        
        /// <summary>
        /// The struct is returned by value, so its managed layout has to match the native one field
        /// for field, or every field after the first mismatch is misread.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        
        /// <summary>
        /// Interface results from these getters are wrapped for managed use. A null native pointer
        /// comes back as null, so callers must check before use.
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
        /// The name goes in as a BSTR, and the result comes back as an interface pointer that may
        /// be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
        
        int GetState_ParameterCount();
        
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
        
        /// <summary>
        /// This setter sits after GetState_IsEditable rather than among the other setters. Its
        /// position follows the native slot order, not the grouping by name.
        /// </summary>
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
        /// These copy methods receive the other container as an input-only interface pointer. Both
        /// objects are live native objects during the call.
        /// </summary>
        void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        
        void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        
        void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        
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
        /// The struct is passed by reference, so the callee gets a pointer to it. The In attribute
        /// tells the marshaller not to copy changes back whenever it has had to make a copy.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        
        /// <summary>
        /// The two enums cross as their underlying integer values, so their numbering must match
        /// the native definitions. The two flags are single bytes.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        
        /// <summary>
        /// The two AddParameter overloads take two consecutive slots, parameterless first, in the
        /// order written. Swapping them would swap which native method each one calls.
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
        /// The list is passed as an interface pointer, so the native side works on the caller's own
        /// list object. The same holds for the two save-list methods below.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        
        /// <summary>
        /// argDiffDescription is a by-reference BSTR. The caller's string is sent in, and whatever
        /// string the callee leaves there is converted back into the caller's variable after the
        /// call, alongside the int result.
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
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        
        void SetIndexAtDeletion(int argIndex);
        
        int GetIndexAtDeletion();
        
        /// <summary>
        /// TLocation crosses by value here and in the location, center, rotation, mirror and vertex
        /// members. One layout mismatch in that struct would corrupt all of them.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        
        /// <summary>
        /// Colors cross as plain 32-bit unsigned integers with no conversion, so callers must pack
        /// them in the native format. The error color below is handled the same way.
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
        
        byte GetState_OwnerPartDisplayMode();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        
        /// <summary>
        /// The error kind is an enum passed by its integer value, so the managed numbering has to
        /// match the native one.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        
        uint GetState_ErrorColor();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        
        byte GetState_SelectionMemoryFlags();
        
        /// <summary>
        /// The memory index is a plain int, and the managed declaration puts no bound on it. Any
        /// range check happens natively, if at all.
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
        
        /// <summary>
        /// The bounding rectangle is returned by value as a struct. HasOwnBoundingRectangle is a
        /// separate call, which callers can use to decide whether the rectangle is meaningful.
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
        /// The center is passed by value and the rotation step as an enum value, so both must match
        /// native layouts.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        
        void MoveByXY(int argX, int argY);
        
        void MoveToXY(int argX, int argY);
        
        void Mirror(rt_basic.TLocation argxis);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        
        void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        
        void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        
        /// <summary>
        /// A one-byte flag and a by-value location cross together; the location's struct layout
        /// applies here as well.
        /// </summary>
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
        /// Push returns nothing and Pop returns a one-byte bool. The result of Pop is the only
        /// success signal either of them gives.
        /// </summary>
        void PushOwnerContainer();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        
        /// <summary>
        /// Line width and line style cross by value as types from the same namespace as the other
        /// schematic structs. Their layouts and numbering must match natively.
        /// </summary>
        void SetState_LineWidth(Rt_Schematic.TSize argValue);
        
        void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
        
        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        void SetState_SelectedVertexIndex(int argValue);
        
        /// <summary>
        /// Vertices are addressed by an int index. The managed side sets no range, so out-of-range
        /// handling depends entirely on the native object.
        /// </summary>
        void SetState_Vertex(int argi, rt_basic.TLocation argLocation);
        
        void SetState_VerticesCount(int argValue);
        
        Rt_Schematic.TSize GetState_LineWidth();
        
        Rt_Schematic.TLineStyle GetState_LineStyle();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        
        int GetState_SelectedVertexIndex();
        
        /// <summary>
        /// The vertex comes back by value, so the caller gets a copy of the location. Changing it
        /// has no effect until it is passed to SetState_Vertex.
        /// </summary>
        rt_basic.TLocation GetState_Vertex(int argi);
        
        int GetState_VerticesCount();
        
        int GetState_SelectedVertexIndex2();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditing();
        
        void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool InsertVertex(int argIndex);
        
        /// <summary>
        /// The index is passed by reference. The native side can change the caller's variable, and
        /// the new value is visible after the call next to the bool result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex(ref int argIndex);
        
        /// <summary>
        /// These comparisons take an IPolygon. Passing an object of this interface makes the
        /// marshaller hand over that object's IPolygon pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs_Reverse([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool VerticesMatch([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        
        void ReverseVertices();
        
        void ClearAllVertices();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool ClearRedundantVertices();
        
        void CheckSelectedVertex();
        
        /// <summary>
        /// The int this returns has the type that GetState_HitVertex expects for its argHitSegment,
        /// so a hit segment can be found first and then passed on.
        /// </summary>
        int GetState_HitSegment(rt_basic.TLocation argHitLocation, int argTolerance);
        
        int GetState_HitVertex(rt_basic.TLocation argHitLocation, int argHitSegment);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex(int argVertexIndex);
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();
        
        void SynchronizeLocationCountFromInner();
        
        void SynchronizeLocationCountToInner();
        
        /// <summary>
        /// Last slot of the vtable. A member appended after it leaves every earlier slot number
        /// unchanged, while one added anywhere above shifts everything that follows.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckSelfIntersection();
    }
}
