/*
 * Declares a COM interface, identified by its GUID, through which managed code drives a native
 * object: it reads and sets that object's state, manages the child objects it contains and its
 * parameters, changes its geometry, and fills caller-supplied lists. Every call crosses the COM
 * boundary under the marshaling attributes shown: strings travel as BSTR, bools as one byte,
 * object references as interface pointers, and structs and enums by value. No member sets
 * PreserveSig, so each one maps to a native method that returns an HRESULT and hands its result
 * back through a trailing out parameter; a failing HRESULT surfaces as an exception. Slot order
 * follows declaration order, so this declaration and the native implementation must agree member
 * for member.
 */
namespace SCHInterfaces
{
    /// <summary>
    /// IUnknown-based means the vtable holds the three IUnknown methods and then exactly the
    /// members below, in order; there is no IDispatch, so the interface cannot be called late-bound
    /// by name.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("AECA2F23-82BC-4CC8-A08D-59385056FE6B")]
    public interface ISchSheetSymbol : IRectangularEntryContainer, IRectangularGroup, IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// This is the first slot after IUnknown, and every later slot sits at a fixed offset from
        /// it, so inserting, removing or reordering any member shifts all the slots that follow it.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// UnmanagedType.Interface passes a raw interface pointer; the runtime wraps it so that
        /// reference counting is handled on both sides, and a null reference crosses as a null
        /// pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// Without I1 a bool would marshal as a four-byte Win32 BOOL. The native side expects one
        /// byte here, and a size mismatch would read or write the wrong width on that call.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// An in BSTR is allocated by the marshaler for the call and freed afterward, so native
        /// code must copy the text if it needs to keep it.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        /// <summary>
        /// The parameter is named argS here rather than argValue; only its position and type matter
        /// to the vtable, so renaming it has no binary effect.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        /// <summary>
        /// TObjectId is a struct returned through the hidden retval pointer, so its managed layout
        /// must match the native one field for field.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Original();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Container();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
        /// <summary>
        /// This setter sits among the getters. Moving it next to the other SetState members to tidy
        /// the list would shift its slot and every slot after it.
        /// </summary>
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// The [In] attributes on these interface arguments only tell the marshaler not to marshal
        /// the pointer back; the object the pointer refers to stays shared with the caller.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// argi is a plain 32-bit int. No range check exists on this side, so an out-of-range index
        /// reaches the native method unchanged.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The TObjectSet struct goes by pointer, but [In] tells the marshaler not to copy it back,
        /// so the caller should not rely on changes made by the callee.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// Enum arguments marshal as their underlying integral type, so the native enum must use
        /// the same size and values. The two bools each go as a single byte.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads occupy two consecutive slots, this one first. C# picks
        /// between them by arguments, and native code knows them only by position, so their order
        /// must match.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void RemoveParameter([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchParameter argParameter);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();
        /// <summary>
        /// Both strings go in as BSTRs and the bool as one byte. Nothing returns, so any result can
        /// only appear in the object's own state.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The method returns nothing, so its output can only arrive through the list object passed
        /// in; the caller creates that list and keeps ownership of it.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Two separate lists go in by interface pointer, and the signature gives no way to tell
        /// which items end up in which list. Callers must pass them in the declared order.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// The In attribute on the bool has no marshaling effect for a by-value parameter. It still
        /// keeps the one-byte I1 size, which the native side depends on.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// The description string is an in/out BSTR pointer: the caller's string goes in, and
        /// whatever BSTR the callee leaves there replaces it on return. The int comes back as the
        /// retval.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// These two methods are slots of their own, apart from SetState_IndexAtDeletion and
        /// GetState_IndexAtDeletion above. Both pairs must stay in place even where they look
        /// redundant.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// TLocation is a struct returned by value through retval; like TObjectId, its managed
        /// layout must match the native definition.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// The colors are bare 32-bit unsigned values and are passed through without any conversion
        /// on this side.
        /// </summary>
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selection();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Dimmed();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Thickened();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// argMemoryIndex is a plain int with no bounds enforced here; the same index type is used
        /// by the matching setter further down.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        /// <summary>
        /// The setters for the state read above begin here, in an order that differs from the
        /// getters. Each setter's slot is fixed by its own position, not by its getter's.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// SetEnableDraw further down is a separate slot from this one with the same argument type,
        /// so both must be kept.
        /// </summary>
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Disabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Thickened([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        /// <summary>
        /// SetEnableDraw has its own slot, separate from SetState_EnableDraw above. Calls through
        /// either one reach whichever native method sits at that offset.
        /// </summary>
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// TCoordRect comes from another namespace than TLocation, and both structs cross by value,
        /// so each must match its own native layout.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// RotateBy90 takes a center struct and an enum by value; the second parameter is simply
        /// named arg.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// By-value strings are marshaled in only even without [In], so this parameter behaves like
        /// the BStr inputs that carry the attribute.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess take the same interface argument
        /// and sit in adjacent slots; nothing on this side enforces the order in which they are
        /// called.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The bool and the TLocation struct cross together in one call, so the flag and the
        /// location reach the native side at the same time.
        /// </summary>
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDelete();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool
        /// through retval that the caller can test.
        /// </summary>
        void PushOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
        void RemoveAllParameters();
        /// <summary>
        /// Like the other list-taking methods, this returns nothing, so any parameters it gathers
        /// can only come back through argList.
        /// </summary>
        void GetState_AllParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();

        /// <summary>
        /// SetState_xSizeySize above takes no arguments and is a different slot from these two int
        /// setters.
        /// </summary>
        void SetState_XSize(int argValue);
        void SetState_YSize(int argValue);
        int GetState_XSize();
        int GetState_YSize();
        void SetState_LineWidth(Rt_Schematic.TSize argValue);
        Rt_Schematic.TSize GetState_LineWidth();
        int GetState_MinBorderGap();
        /// <summary>
        /// The list parameter here is named argL; it is filled the same way as the other
        /// caller-supplied lists.
        /// </summary>
        void GetState_AllSheetEntrys([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argL);
        /// <summary>
        /// This method and CalculateWidthToFit take a document interface as an explicit argument
        /// instead of getting one from GetDocument, so the caller chooses which document is used.
        /// </summary>
        void AdjustSizeToEncloseAllSheetEntries([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDocument argSchDocument);
        void ToggleIOType();
        void SetState_IsSolid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_ShowHiddenFields([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// ChangeSymbolType at the end of the interface takes the same enum type but has a separate
        /// slot, so the two cannot be merged without breaking the vtable.
        /// </summary>
        void SetState_SymbolType(Rt_Schematic.TSheetSymbolType argValue);
        void SetState_DesignItemId([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_SourceLibraryName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// The three GUID values cross as BSTR text, not as System.Guid, so no format is checked on
        /// this side.
        /// </summary>
        void SetState_VaultGUID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_ItemGUID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_RevisionGUID([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_ShowHiddenFields();
        Rt_Schematic.TSheetSymbolType GetState_SymbolType();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DesignItemId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SourceLibraryName();
        /// <summary>
        /// TLibIdentifierKind is an enum from another namespace, returned as its underlying integer
        /// through retval.
        /// </summary>
        RT_Library.TLibIdentifierKind GetState_LibIdentifierKind();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LibraryIdentifier();
        /// <summary>
        /// ISheetFileName and ISheetName come back as interface pointers, so the caller gets
        /// wrapped COM objects rather than strings.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISheetFileName GetState_SheetFileName();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISheetName GetState_SheetName();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_VaultGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ItemGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_RevisionGUID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SheetFileNamesAsText();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsMultichannel();
        /// <summary>
        /// The int result comes back through retval, and a failing HRESULT surfaces as an exception
        /// instead of a special return value.
        /// </summary>
        int CalculateWidthToFit([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDocument argSchDoc);
        /// <summary>
        /// This is the last slot. Adding new members after it keeps every earlier offset unchanged,
        /// but the native implementation must provide the same new slots.
        /// </summary>
        void ChangeSymbolType(Rt_Schematic.TSheetSymbolType argType);
    }
}
