/*
 * Declares the COM contract through which code on either side of the COM boundary reads and
 * changes a rectangular group object. The members cover its stored fields, container membership
 * and ordering, copy and original bookkeeping, parameters, drawing and error state, geometry, and
 * size. Because the interface is IUnknown-based, callers bind to each member by its vtable slot in
 * declaration order, not by name. Every bool, string and interface argument carries an explicit
 * marshalling rule. The interface holds no behaviour and enforces no call order; implementations
 * supply both.
 */
namespace SCHInterfaces {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Exposes the interface to COM even if the assembly's default visibility hides its types.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("FC84C44F-520C-4D6C-8221-F97D289B032D")]
    public interface IRectangularGroup : IParametrizedGroup, IGraphicalObject, IBasicContainer {
        
        /// <summary>
        /// This first member takes vtable slot 3, after QueryInterface, AddRef and Release in slots
        /// 0 to 2. Inserting a member anywhere above another shifts every later slot by one and
        /// breaks existing COM callers.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        /// <summary>
        /// This member takes slot 4. Like the field above, it is a 16-bit unsigned value, so the
        /// range 0 to 65535 is all that can cross.
        /// </summary>
        void SetState_GeneralField2(ushort argValue);

        /// <summary>
        /// The Long variants carry a 32-bit signed int instead of the 16-bit ushort of the plain
        /// fields.
        /// </summary>
        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// Marshalled as a raw COM interface pointer; a null reference crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// I1 makes the bool a single byte in which nonzero is true. Without it, COM interop would
        /// default to a two-byte VARIANT_BOOL and the caller would read the wrong width.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The string is copied into a BSTR for the call only and freed by the marshaller
        /// afterwards, so the callee must copy it if it keeps the text. A null string crosses as a
        /// null BSTR.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        /// <summary>
        /// The parameter name argS is used as it stands; the BSTR rules are the same as for
        /// SetState_Text.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        /// <summary>
        /// Without PreserveSig, each method's native form returns an HRESULT, and the managed
        /// return value becomes a trailing out parameter. A failing HRESULT surfaces here as an
        /// exception rather than as a return value. The struct's layout is part of the binary
        /// contract.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// An interface return arrives as a COM pointer that the marshaller wraps for managed use;
        /// a null pointer comes back as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Original();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Container();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();

        /// <summary>
        /// The name goes in as a BSTR freed after the call. The result is an interface pointer, so
        /// a lookup with no match can only be signalled by null or by a failing HRESULT, depending
        /// on the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// A returned BSTR is allocated by the callee, converted to a managed string, and then
        /// freed by the marshaller, so the caller never frees it by hand.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// The getters mirror the setters at the top with the same widths, so a value set as ushort
        /// is read back as ushort.
        /// </summary>
        ushort GetState_GeneralField();

        ushort GetState_GeneralField2();

        int GetState_LongGeneralField();

        int GetState_LongGeneralField2();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAccessible();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        int GetState_IndexInSheetForSave();

        int GetState_OwnerIndexForSave();

        /// <summary>
        /// This returns the same one-byte bool encoding that
        /// SetState_OwnerIndexForSaveAdditionalList accepts.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        int GetState_IndexAtDeletion();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();

        /// <summary>
        /// This setter sits in the vtable after its getter rather than with the earlier setters;
        /// the slot order is what callers rely on, not the grouping.
        /// </summary>
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// The three Replicate members take no arguments and hand back a container interface
        /// pointer as their result.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The [In] attribute limits marshalling to the caller-to-callee direction; the pointer is
        /// lent for the call, not returned.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// The int result comes back through the HRESULT retval mechanism like every other return
        /// here.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// The position goes in as a 32-bit signed int. The interface itself imposes no range
        /// check; any bound on it lives in the implementation.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The struct is passed by reference, as a pointer. [In] restricts copying to the inbound
        /// direction. If TObjectSet is blittable, the memory is pinned and the callee's writes are
        /// still visible; otherwise those writes are not copied back.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.InAttribute()] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The enum crosses by value as its underlying integer, followed by two one-byte bools.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading. The two AddParameter members occupy two consecutive slots, and
        /// type library export gives the second a decorated name, so COM callers reach them as
        /// distinct methods.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// Both strings go in as BSTRs; the new parameter comes back as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void RemoveParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchParameter argParameter);

        /// <summary>
        /// These import members report their outcome through a one-byte bool, on top of the HRESULT
        /// that every member carries.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        void PreProcess_Import_FromUser();

        void PostProcess_Import_FromUser();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();

        /// <summary>
        /// Three inputs: two BSTRs that are freed after the call, and a one-byte flag.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        /// <summary>
        /// The object to move is identified by its interface pointer and the target by a signed
        /// index.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Both the object to move and the reference object are passed as in-only interface
        /// pointers.
        /// </summary>
        void MoveObjectBehindReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The method returns nothing and the list is passed by value as an interface pointer. Any
        /// results must therefore be written into a list object the caller already owns, since the
        /// callee cannot hand back a different list.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Both lists are likewise caller-owned objects that the callee can only act on through
        /// their interface.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// The first argument has no [In] attribute, but a by-value interface parameter is
        /// marshalled inbound by default, so the direction matches the other interface arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is marshalled both ways. The callee may replace the string, in which
        /// case the old BSTR is released and the new one is converted back into the caller's
        /// variable.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        /// <summary>
        /// The return type comes from the data-model library rather than this namespace, but it is
        /// marshalled the same way as the other interface returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// This setter and the getter below are separate vtable slots from SetState_IndexAtDeletion
        /// and GetState_IndexAtDeletion. Whether they share storage is decided by the
        /// implementation.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// The location struct is returned by value through the retval parameter, so its field
        /// layout must match on both sides.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colours cross as 32-bit unsigned values, so no sign conversion happens at the boundary.
        /// </summary>
        uint GetState_Color();

        uint GetState_AreaColor();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selection();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Disabled();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Dimmed();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Thickened();

        int GetState_OwnerPartId();

        /// <summary>
        /// A byte carries the display mode, limiting it to the range 0 to 255.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// The flags travel as one byte, while InSelectionMemory below takes a separate int index
        /// and a bool.
        /// </summary>
        byte GetState_SelectionMemoryFlags();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        int GetState_UnionIndex();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        /// <summary>
        /// Geometry and state setters follow in the same order as the getters above; both halves of
        /// the contract depend on that order.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);

        void SetState_Color(uint argColor);

        void SetState_AreaColor(uint argColor);

        void SetState_Selection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_Disabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_Thickened([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId(int argValue);

        void SetState_OwnerPartDisplayMode(byte argValue);

        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags(byte argValue);

        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);

        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// This member takes no arguments, so any sizes it applies come from state the
        /// implementation already holds.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The rectangle struct is returned by value, and its layout is part of the contract.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The centre goes in as a location struct and the rotation as an enum value.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// X and Y are 32-bit signed offsets, so negative values cross unchanged.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// The parameter name argxis is used as it stands.
        /// </summary>
        void Mirror(rt_basic.TLocation argxis);

        /// <summary>
        /// The string has no [In] attribute, but by-value strings are marshalled inbound by
        /// default. The one-byte bool result is separate from the HRESULT.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// This member and FinalizePlacementProcess below each take one in-only graphical object
        /// pointer. The interface does not enforce any order between them.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);

        void ShiftPositionByXY(int argX, int argY);

        void UpdateHighlightedSpots();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        void AfterUndoRedoPlace();

        void AfterUndoRedoModify();

        void AfterUndoRedoDelete();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDelete();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();

        /// <summary>
        /// The single flag crosses as a one-byte bool.
        /// </summary>
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Push takes no arguments and returns nothing. Pop returns a one-byte bool, so only Pop
        /// can report an outcome to the caller.
        /// </summary>
        void PushOwnerContainer();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();

        void RemoveAllParameters();

        /// <summary>
        /// The parameters can only be delivered into the caller-supplied list, because the method
        /// returns nothing.
        /// </summary>
        void GetState_AllParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void ResetAllSchParametersPosition();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_Parameters();

        void OffsetParameters_Default();

        /// <summary>
        /// These size members close the vtable. Appending new members after the last one leaves
        /// every earlier slot where it is, unlike inserting in the middle.
        /// </summary>
        void SetState_XSize(int argValue);

        void SetState_YSize(int argValue);

        /// <summary>
        /// Sizes come back as 32-bit signed ints, the same width as the setters take.
        /// </summary>
        int GetState_XSize();

        int GetState_YSize();
    }
}
