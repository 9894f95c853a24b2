/*
 * Declares the COM contract for a polyline object in the schematic model. Callers use it through
 * paired SetState_/GetState_ accessors, container and parameter management, placement and
 * transform calls, and vertex editing. The interface is exposed to COM as an IUnknown-based
 * interface under a fixed GUID. Callers therefore bind by that GUID and by each method's position
 * in the vtable, not by name. Booleans cross as single bytes, strings as BSTRs, and object
 * arguments and results as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// ComVisible exposes the interface to COM, and the Guid is its interface ID, so a client that
    /// queries by the old ID would no longer find it if it changed. InterfaceIsIUnknown gives a
    /// plain vtable with no IDispatch, so late-bound callers cannot reach these methods, and
    /// declaration order is the binary layout.
    /// </summary>
    [ComVisible(true)]
    [Guid("D1AEC6F6-06A4-4BF7-9CFA-F87F8E1A70F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IBasicPolyline : IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The interop marshaler does not add inherited members to an IUnknown interface's vtable,
        /// so each slot a caller expects must be declared in this body in that order; inserting,
        /// removing or reordering any member shifts every later slot.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The string goes to the callee as a BSTR and is in-only, so any change the callee makes
        /// is not reflected in the caller's managed string.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);

        /// <summary>
        /// Returned as a struct value rather than an interface pointer, so the layout of
        /// Rt_Schematic.TObjectId must match on both sides of the boundary.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// A null interface pointer from the native side arrives as null here, so each of these
        /// container getters can yield null and callers should check before dereferencing.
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
        /// The name is passed as an in-only BSTR; the result is an interface pointer that arrives
        /// as null if none is returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);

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

        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// Each I_Replicate_ call returns an IBasicContainer interface pointer, so the caller
        /// receives a separate object reference to hold or release, not this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        /// <summary>
        /// Returns a plain int position, and the caller must interpret it; this interface defines
        /// no sentinel value for an object that is not found.
        /// </summary>
        int I_IndexOfObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void AddContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void RemoveContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        /// <summary>
        /// The object comes first and the index second, the reverse of the usual index-then-value
        /// order, so swapped arguments will not compile here, but a wrong int will.
        /// </summary>
        void InsertObjectAt([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// Passed by reference, so the callee receives the address of the caller's TObjectSet; [In]
        /// declares the direction as input only for marshaling.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// Both bools are single-byte values, and all three arguments are positional, so
        /// argIsNewObject and argByDataObject can be swapped without any compile error.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so the two AddParameter methods occupy separate vtable slots and
        /// native callers tell them apart by slot, not by name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue);

        void RemoveParameter([MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);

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
        /// Both strings are in-only BSTRs, and the trailing flag crosses as one byte.
        /// </summary>
        void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA, [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// Returns nothing, so any result can come back only through the caller-supplied argList,
        /// which the caller must create before the call.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Both lists are supplied by the caller, and the method returns void, so any output lands
        /// in those two lists.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is in/out: the caller's string goes in as a BSTR, and the reference
        /// may come back holding a different string. The int result is separate from that text.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// Location crosses as an rt_basic.TLocation struct value, the same type taken by
        /// SetState_Location, MoveTo-style calls and the vertex accessors.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors cross as unsigned 32-bit values; this interface does not define how they are
        /// packed.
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
        /// The getter and its setter, SetState_InSelectionMemory, take the same int memory index;
        /// this interface states no valid range for it.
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

        /// <summary>
        /// The setters from here on mirror the getters above one for one, taking the same struct,
        /// uint, byte or single-byte bool types.
        /// </summary>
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

        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);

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
        /// Takes no arguments, so whatever sizes it sets must come from the object's own state.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The rotation centre is passed explicitly rather than taken from the object's own
        /// location.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// MoveByXY and MoveToXY have identical (int, int) signatures, so calling one in place of
        /// the other compiles without complaint.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// The single TLocation argument is the only geometric input the mirror operation receives.
        /// </summary>
        void Mirror(rt_basic.TLocation argxis);

        /// <summary>
        /// The parameters arrive as a single BSTR, and a one-byte bool reports the outcome.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess take the same IGraphicalObject
        /// argument.
        /// </summary>
        void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);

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
        /// PushOwnerContainer returns nothing, while PopOwnerContainer returns a single-byte bool
        /// the caller can check.
        /// </summary>
        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// The polyline-specific accessors start here: line appearance crosses as
        /// Rt_Schematic.TSize and TLineStyle values.
        /// </summary>
        void SetState_LineWidth(Rt_Schematic.TSize argValue);

        void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);

        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Only the first selected-vertex index has a setter; GetState_SelectedVertexIndex2 further
        /// down has no matching SetState_ method.
        /// </summary>
        void SetState_SelectedVertexIndex(int argValue);

        /// <summary>
        /// Paired with GetState_Vertex below; both address a vertex by the int argi, and this
        /// interface defines no bounds for it.
        /// </summary>
        void SetState_Vertex(int argi, rt_basic.TLocation argLocation);

        /// <summary>
        /// The vertex count has its own setter, separate from InsertVertex and RemoveVertex, which
        /// report success as a bool.
        /// </summary>
        void SetState_VerticesCount(int argValue);

        Rt_Schematic.TSize GetState_LineWidth();

        Rt_Schematic.TLineStyle GetState_LineStyle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();

        int GetState_SelectedVertexIndex();

        rt_basic.TLocation GetState_Vertex(int argi);

        int GetState_VerticesCount();

        int GetState_SelectedVertexIndex2();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditing();

        void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);

        /// <summary>
        /// Returns a one-byte bool, so a caller can detect an insert that did not happen.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool InsertVertex(int argIndex);

        /// <summary>
        /// argIndex is passed by reference, so the callee can write back a different index; callers
        /// should read it after the call rather than reuse their own copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex(ref int argIndex);

        /// <summary>
        /// The three vertex comparisons take an IPolygon, not an IBasicContainer, so any polygon
        /// interface can be compared against.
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
        /// Takes a hit location and an int tolerance and returns an int segment.
        /// </summary>
        int GetState_HitSegment(rt_basic.TLocation argHitLocation, int argTolerance);

        /// <summary>
        /// argHitSegment has the same int type as GetState_HitSegment's result, so that result can
        /// be passed straight in.
        /// </summary>
        int GetState_HitVertex(rt_basic.TLocation argHitLocation, int argHitSegment);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex(int argVertexIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();

        /// <summary>
        /// These two methods take no arguments and return nothing, so the names alone give the
        /// direction of synchronisation.
        /// </summary>
        void SynchronizeLocationCountFromInner();

        void SynchronizeLocationCountToInner();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSuitableForOptimization();
    }
}
