/*
 * Declares a COM-visible contract, identified by a fixed interface ID, through which native and
 * .NET code read and change an open bus link object. The contract covers generic fields, container
 * membership, parameters, graphical attributes, polyline vertices and the two ports at the link's
 * ends. No code runs here: each call goes through an IUnknown-based vtable whose slots follow the
 * declaration order below, so that order is part of the binary contract with the implementation.
 * Values cross the boundary as BSTR strings, one-byte booleans, structs and interface pointers, as
 * each member's marshaling attributes dictate.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// The GUID is the interface identifier callers pass to QueryInterface, so changing it stops
    /// existing callers and implementations from finding this interface. InterfaceIsIUnknown means
    /// no IDispatch is exposed, so late-bound clients can't call these members. The .NET vtable
    /// gets slots only for members declared in this body, in this order, not for members of the
    /// listed base interfaces, so inserting, removing or reordering a member shifts every later
    /// slot.
    /// </summary>
    [Guid("CF937E46-DD21-4EEF-AF7C-23DAE892BD2F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IOpenBusLink : IBezier, IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// These setters take raw ushort and int values, and nothing in this declaration bounds
        /// them. Each has a matching GetState_ getter further down, which occupies its own separate
        /// vtable slot.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// UnmanagedType.Interface passes the object's COM interface pointer itself, and the
        /// runtime's wrappers handle reference counting on both sides.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 makes the bool travel as a single byte, with zero as false and non-zero
        /// as true. Without it, the COM default two-byte VARIANT_BOOL would not match a native side
        /// that reads one byte.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// [In] with BStr marshals the string one way, as a BSTR allocated for the call and freed
        /// after it. Any change the callee makes is not copied back to the caller.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// Without PreserveSig, every member is treated as returning an HRESULT, and a failing
        /// HRESULT surfaces in .NET as an exception. A declared return value, such as this struct,
        /// is really a hidden last out parameter, and the struct's managed layout must match its
        /// native definition.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// Returned interface pointers arrive as runtime-callable wrappers, and a null pointer
        /// arrives as null. Callers must check for null before using any of these containers.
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
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// A returned BSTR is allocated by the callee and freed by the marshaler once it has been
        /// converted to a .NET string. A null BSTR comes back as null rather than as an empty
        /// string.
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
        /// All three I_Replicate_ members return IBasicContainer rather than this interface, so a
        /// caller that needs link-specific members must query the result for IOpenBusLink.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The set struct is passed by reference, so the native side receives a pointer to the
        /// caller's struct rather than a copy on the stack.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The unit-system enum comes first, then two one-byte flags. Because both flags are bool,
        /// swapping them at a call site compiles but changes their meaning.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so the two AddParameter declarations occupy two consecutive
        /// vtable slots, the parameterless one first. A type library exported from this assembly
        /// gives the second one a decorated name such as AddParameter_2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType,
          [In][MarshalAs(UnmanagedType.BStr)] string argName,
          [In][MarshalAs(UnmanagedType.BStr)] string argValue);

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
        /// This method and the two AddAllToListForSave members return void, so any results can
        /// reach the caller only through the ISafeInterfaceList objects it supplies. The caller
        /// creates and keeps those lists.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The description is a by-reference BSTR: the caller's string goes in, and the callee may
        /// replace it with a new BSTR that is copied back into the caller's variable. The int
        /// result is returned separately from that text.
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

        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion are separate slots from
        /// SetState_IndexAtDeletion and GetState_IndexAtDeletion declared earlier. Both pairs must
        /// stay where they are for the later slots to line up.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();


        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors travel as 32-bit unsigned integers; the declaration fixes only their width, not
        /// how the bits are arranged.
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
        /// The memory index is a plain int, and this declaration puts no bound on it. The setter
        /// further down takes the same index followed by the value.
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

        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY all have the signature (int, int). Reordering
        /// them would still compile but would route each call to a different native method.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(rt_basic.TLocation argxis);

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

        void PushOwnerContainer();

        /// <summary>
        /// PopOwnerContainer reports a one-byte bool while PushOwnerContainer reports nothing, so a
        /// caller can see an outcome only for the pop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        void SetState_LineWidth(Rt_Schematic.TSize argValue);

        void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);

        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectedVertexIndex(int argValue);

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
        /// Vertices are addressed by an int index, and the count is read and written through the
        /// VerticesCount getter and setter; nothing here bounds the index against that count.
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
        /// The index is passed by reference, so the implementation can hand back a different value
        /// through the caller's own variable. The bool result is returned separately from it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex(ref int argIndex);

        /// <summary>
        /// SameVerticesAs, SameVerticesAs_Reverse and VerticesMatch share one signature, taking an
        /// IPolygon and returning a one-byte bool. Confusing them compiles without complaint.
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

        int GetState_HitSegment(rt_basic.TLocation argHitLocation, int argTolerance);

        int GetState_HitVertex(rt_basic.TLocation argHitLocation, int argHitSegment);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex(int argVertexIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();

        void SynchronizeLocationCountFromInner();

        void SynchronizeLocationCountToInner();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSuitableForOptimization();

        void SetState_PortOutId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        void SetState_PortInId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PortOutId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PortInId();

        /// <summary>
        /// The port is looked up by a BSTR id, and a null pointer from the native side arrives as
        /// null, so check the result before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IOpenBusPort GetPortById([In][MarshalAs(UnmanagedType.BStr)] string argnId);

        /// <summary>
        /// This slot must stay even though it passes and returns nothing. Removing it would move
        /// Update and every later member one slot earlier, so their calls would land on the wrong
        /// native methods.
        /// </summary>
        void DoNotUse_GetPortByIdInContainer_5();

        void Update();

        /// <summary>
        /// UpdateFromPorts and ConnectPorts both take the out port first and the in port second.
        /// Since both arguments are IOpenBusPort, passing them swapped compiles without any
        /// warning.
        /// </summary>
        void UpdateFromPorts([In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPortOut, [In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPortIn);

        /// <summary>
        /// The location struct and the TOpenBusLinkShape value are both passed by value. [In] on
        /// the struct restates that it is not copied back.
        /// </summary>
        void UpdateFromLocation([In] rt_basic.TLocation argLocation, TOpenBusLinkShape argLinkShape);

        void ConnectPorts([In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPortOut, [In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPortIn);

        /// <summary>
        /// This takes one location and a single port, whereas UpdateFromPorts and ConnectPorts take
        /// both the out and in ports.
        /// </summary>
        void UpdateFromLocationAndPort([In] rt_basic.TLocation argLocation, [In][MarshalAs(UnmanagedType.Interface)] IOpenBusPort argPort);
    }
}
