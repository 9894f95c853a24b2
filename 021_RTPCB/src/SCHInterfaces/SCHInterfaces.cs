/*
 * Declares two COM-visible interfaces through which managed and native code reach a schematic
 * polyline object: IPolyline, a large contract covering container membership, parameters, save and
 * undo hooks, drawing and error state, placement, and vertex editing, and
 * IPolylineCutterNotification, a small notification exposing a code and a graphical object. Both
 * are IUnknown-based, so a caller reaches each method by its position in declaration order after
 * the three IUnknown slots, not by its name. None of the methods carries PreserveSig, so each is
 * carried natively as an HRESULT, and any managed return value travels as a trailing out pointer.
 * The MarshalAs attributes fix how values cross: bools as one byte, strings as BSTRs, and object
 * references as interface pointers of the declared type.
 */
namespace SCHInterfaces
{

    /// <summary>
    /// ComVisible exposes the interface to COM, and InterfaceIsIUnknown gives it a plain vtable
    /// with no IDispatch late binding, so scripts cannot call it by name. The Guid is the IID that
    /// QueryInterface answers to. Members of the four base interfaces do not enter this interface's
    /// COM vtable; only the declarations in this body follow the IUnknown slots, in source order.
    /// Reordering, inserting or removing a member while keeping this IID leaves compiled native
    /// callers calling the wrong slots.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("FD6FB155-9F20-4211-BC1D-FF3E13DF46F5")]
    public interface IPolyline : IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// Slot arithmetic: IUnknown takes slots 0 to 2, so this is slot 3 and
        /// SetState_GeneralField2 is slot 4. On a 64-bit process each slot is 8 bytes, so this one
        /// sits at byte offset 24. A ushort carries only 0 to 65535 across the boundary.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        /// <summary>
        /// The Long variants take a signed 32-bit int, so they hold negative values and values
        /// above 65535 that the ushort pair above cannot.
        /// </summary>
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// UnmanagedType.Interface passes a pointer for IGraphicalObject specifically, obtained by
        /// QueryInterface for that IID, rather than a bare IUnknown or IDispatch. A null reference
        /// crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// I1 makes the bool a single byte, zero for false. Without it the COM default would be a
        /// two-byte VARIANT_BOOL, so a native implementer must read exactly one byte here.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// For an [In] BSTR the caller side allocates the string for the call and frees it
        /// afterwards. The callee must copy the text if it needs it after returning, and must not
        /// free it. A null string crosses as a null BSTR.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        /// <summary>
        /// The native form is an HRESULT with a pointer to a TObjectId written by the callee. A
        /// failing HRESULT from the implementation surfaces to a managed caller as an exception,
        /// not as a default struct.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// A returned interface pointer becomes a runtime-callable wrapper, or unwraps to the
        /// managed object if one stands behind it. A null pointer comes back as null.
        /// </summary>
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
        /// <summary>
        /// The name goes in as a caller-owned BSTR, and the result comes back as an ISchParameter
        /// pointer. What happens for a name with no match is left to the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// For a BSTR return the callee allocates the string, and the marshaler converts it to a
        /// managed string and then frees it. A native implementer must therefore hand back a
        /// freshly allocated BSTR, never one it still owns.
        /// </summary>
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
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three Replicate methods each hand back a new IBasicContainer reference through the
        /// retval pointer. The caller holds that reference, released when its wrapper is collected
        /// or explicitly released.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// Parameter order is object first, then index. A native implementation must declare them
        /// in that order, or the index is read from the interface pointer's position.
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
        /// Passed by reference, so the callee receives a pointer to the caller's TObjectSet. [In]
        /// tells the marshaler to copy only inward. Callee writes reach the caller only when the
        /// struct is blittable and pinned; when it needs conversion they are dropped.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// The TUnitSystem enum crosses as its underlying integer, followed by two one-byte bools
        /// in the order shown.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads occupy separate consecutive slots. When exported to a
        /// type library the second receives a decorated name, so native code tells them apart by
        /// slot position, not by name.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// Arguments cross as an enum integer and two caller-owned BSTRs. The returned
        /// ISchParameter is a new reference for the caller.
        /// </summary>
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
        /// Two caller-owned BSTRs and a one-byte bool, in that order. Nothing is returned, so any
        /// effect shows only through the object's later state.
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
        /// This method returns nothing and has no ref or out parameter. Through its signature it
        /// can hand objects back only by calling methods on argList, which the caller must supply
        /// as a live list.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Same pattern as GetIteratedObjects, but with two lists. Results reach the caller only
        /// through calls the implementation makes on argOldObjectsList and argNewObjectsList.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// The ref BSTR is in/out: the current text goes in, the callee may free it and store a new
        /// BSTR, and the marshaler converts that back into the caller's variable and frees it. The
        /// int result comes through the retval pointer.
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
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// Struct results such as TLocation are written by the callee into caller-provided memory
        /// behind the HRESULT, so the native struct layout must match the managed one field for
        /// field.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colours cross as unsigned 32-bit integers, passed through unchanged, with no conversion
        /// by the marshaler.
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
        /// <summary>
        /// A byte limits this value to 0 through 255.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        /// <summary>
        /// The TErrorKind enum comes back as its underlying integer. A value outside the defined
        /// members still arrives, unchecked.
        /// </summary>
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
        /// Takes the memory index as a signed 32-bit int. The matching setter,
        /// SetState_InSelectionMemory, takes that index before its one-byte bool value.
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
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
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
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Returns a TCoordRect by value through the retval pointer. HasOwnBoundingRectangle is a
        /// separate call, so nothing in this signature says whether the rectangle it returns is
        /// meaningful.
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
        /// The centre location goes in by value, followed by the TRotationBy90 enum as an integer.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        /// <summary>
        /// MoveByXY and MoveToXY share the signature of two signed 32-bit ints, so negative
        /// arguments cross unchanged. Only the slot chosen tells the implementation which one was
        /// called.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// A by-value string parameter marshals inward only, even without [In], so this behaves
        /// like the [In] BSTR parameters above.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess take the same typed interface
        /// pointer and sit in adjacent slots, so they must stay in this order.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The one-byte bool comes first and the TLocation second. A native implementer declaring
        /// them in the other order reads the wrong bytes.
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
        void PushOwnerContainer();
        /// <summary>
        /// Returns a one-byte bool through the retval pointer. What a false result means is left to
        /// the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
        void SetState_LineWidth(Rt_Schematic.TSize argValue);
        void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
        void SetState_IsSolid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_Transparent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_SelectedVertexIndex(int argValue);
        /// <summary>
        /// The vertex index comes first and the location by value second, mirroring
        /// GetState_Vertex, which takes the same index and returns a TLocation.
        /// </summary>
        void SetState_Vertex(int argi, rt_basic.TLocation argLocation);
        void SetState_VerticesCount(int argValue);
        Rt_Schematic.TSize GetState_LineWidth();
        Rt_Schematic.TLineStyle GetState_LineStyle();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Transparent();
        int GetState_SelectedVertexIndex();
        /// <summary>
        /// If the implementation reports a failing HRESULT, for example for an index it rejects, a
        /// managed caller sees an exception rather than a default TLocation.
        /// </summary>
        rt_basic.TLocation GetState_Vertex(int argi);
        int GetState_VerticesCount();
        int GetState_SelectedVertexIndex2();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditing();
        void SetState_IsEditing([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argState);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool InsertVertex(int argIndex);
        /// <summary>
        /// The int is passed by pointer and is blittable, so a value the callee writes lands
        /// directly in the caller's variable. The bool result travels separately through the retval
        /// pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool RemoveVertex(ref int argIndex);
        /// <summary>
        /// SameVerticesAs, SameVerticesAs_Reverse and VerticesMatch each take the other polyline as
        /// an IPolygon pointer, not an IPolyline one, so any object answering to IPolygon can be
        /// passed.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SameVerticesAs([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPolygon argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SameVerticesAs_Reverse([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPolygon argP);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool VerticesMatch([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPolygon argP);
        void ReverseVertices();
        void ClearAllVertices();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ClearRedundantVertices();
        void CheckSelectedVertex();
        /// <summary>
        /// The hit location goes in by value, and the tolerance as a signed int. The int result
        /// carries whatever segment index the implementation computes.
        /// </summary>
        int GetState_HitSegment(rt_basic.TLocation argHitLocation, int argTolerance);
        /// <summary>
        /// Takes an int segment argument of the same type GetState_HitSegment returns, alongside
        /// the same kind of hit location.
        /// </summary>
        int GetState_HitVertex(rt_basic.TLocation argHitLocation, int argHitSegment);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_Vertex(int argVertexIndex);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();
        void SynchronizeLocationCountFromInner();
        void SynchronizeLocationCountToInner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSuitableForOptimization();
        /// <summary>
        /// The start and end line-shape accessors pass TLineShape as an integer enum, and the
        /// shared size as a TSize struct by value. Each getter's slot directly precedes its
        /// setter's.
        /// </summary>
        Rt_Schematic.TLineShape GetState_StartLineShape();
        void SetState_StartLineShape(Rt_Schematic.TLineShape argValue);
        Rt_Schematic.TLineShape GetState_EndLineShape();
        void SetState_EndLineShape(Rt_Schematic.TLineShape argValue);
        Rt_Schematic.TSize GetState_LineShapeSize();
        void SetState_LineShapeSize(Rt_Schematic.TSize argValue);
    }

    /// <summary>
    /// A separate IUnknown-based interface with its own IID. Its vtable holds only the three
    /// methods declared in its body after the IUnknown slots: GetState_Code is slot 3,
    /// GetState_GraphicalObject slot 4 and DoNotUse_GetState_Document_0 slot 5.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("AEA03360-90FA-492D-A252-021F8C081D61")]
    public interface IPolylineCutterNotification : IEditObjectNotification, IAssistantNotification
    {
        /// <summary>
        /// Returns a signed 32-bit code through the retval pointer. What the values mean lies
        /// outside this interface.
        /// </summary>
        int GetState_Code();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObject();
        /// <summary>
        /// Natively an HRESULT method with no arguments. Its declaration fixes slot 5, and removing
        /// or moving it changes the layout that native implementers of this IID rely on.
        /// </summary>
        void DoNotUse_GetState_Document_0();
    }
}
