/*
 * Declares a COM-visible, IUnknown-based interface for one object. Its paired GetState_ and
 * SetState_ accessors read and write that object's values, and its other operations pass other
 * objects in and out as COM interface pointers: containment, copying, ordering, parameters,
 * geometry, selection and list-filling calls. For an IUnknown-based interface the CLR builds the
 * vtable only from the members declared here, in declaration order, so each line fixes a slot that
 * the implementing side must match. When a call crosses the COM boundary, strings go as BSTRs,
 * booleans as single bytes and objects as interface pointers, as the attributes on each member
 * specify. The GUID, the member order and every marshaling attribute together form a binary
 * contract, so changing any of them breaks code built against the current layout.
 */
namespace SCHInterfaces
{
    using System.Runtime.InteropServices;
    using RT_SafeInterfaceList;
    using rt_basic;
    using Basic;
    using Rt_Schematic;
    using RT_SchDataModel;
    using RT_Workspace;

    /// <summary>
    /// InterfaceIsIUnknown puts the three IUnknown slots first and then these members, with no
    /// IDispatch layer. Callers therefore bind by slot position, not by name. The GUID below is the
    /// identity that QueryInterface matches, and ComVisible exposes the interface to COM clients.
    /// </summary>
    [global::System.Runtime.InteropServices.InterfaceTypeAttribute(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [global::System.Runtime.InteropServices.GuidAttribute("A878F5E1-F50F-4155-BDC4-CCB864943201")]
    [global::System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IFSMState : IParametrizedGroup, IGraphicalObject, IBasicContainer
    {

        // Methods:
        void SetState_GeneralField(ushort argValue);
        /// <summary>
        /// Each 2-suffixed accessor has its own slot next to its unsuffixed twin. The ushort
        /// crosses as a 16-bit unsigned value, so an unchecked cast of 70000 at the call site
        /// arrives as 4464 (70000 minus 65536).
        /// </summary>
        void SetState_GeneralField2(ushort argValue);
        /// <summary>
        /// The long variants use int, which is 32-bit signed on both sides of the call. They carry
        /// the range -2147483648 to 2147483647, which the 16-bit fields above cannot hold.
        /// </summary>
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// The object argument goes as a COM interface pointer. Passing null sends a null pointer
        /// straight to the implementer, and nothing on this side checks for it first.
        /// </summary>
        void SetState_GraphicalObjectField([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IGraphicalObject argValue);
        /// <summary>
        /// I1 makes the bool cross as one byte. Without it the default is a four-byte Win32 BOOL,
        /// and a callee expecting one byte would read the wrong width.
        /// </summary>
        void SetState_IsAccessible([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// In with BStr makes the marshaler allocate a BSTR copy for the duration of the call and
        /// free it afterwards. Nothing the callee does to that buffer flows back into the managed
        /// string, and a null string arrives as a null BSTR.
        /// </summary>
        void SetState_Text([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// These save-index setters and their getters further down match by name only, and their
        /// slots lie far apart. Each one must stay exactly where it is declared for callers to
        /// reach the intended entry.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// SetState_IndexAtDeletion is a separate vtable entry from the SetIndexAtDeletion declared
        /// much later. A caller reaches whichever one it names, and the signatures do not show
        /// whether the two share a value.
        /// </summary>
        void SetState_IndexAtDeletion(int argValue);
        /// <summary>
        /// The unique id goes in as a BSTR copy, the same way as the text setters.
        /// GetState_UniqueId further down hands one back as a callee-allocated BSTR.
        /// </summary>
        void SetState_UniqueId([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        TObjectId GetState_ObjectId();
        /// <summary>
        /// Return values marked Interface come back as COM interface pointers and reach managed
        /// code wrapped as objects. A null pointer comes back as null.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer GetState_Original();
        /// <summary>
        /// The container, original container, topmost and original topmost getters each occupy a
        /// separate slot and all return the same container interface type. Mixing them up at a call
        /// site therefore compiles without complaint.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer GetState_Container();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer GetState_OriginalContainer();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer GetState_TopMostContainer();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
        /// <summary>
        /// Boolean results use the same one-byte marshaling as the boolean arguments. Any nonzero
        /// byte, such as 2 or 255, reads as true in managed code.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
        /// <summary>
        /// The name goes in as a BSTR copy, and the matching parameter comes back as an interface
        /// pointer wrapped for managed use.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// String results marked BStr are allocated by the callee. The marshaler copies the BSTR
        /// into a managed string and then frees the BSTR, so callers never release it themselves.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
        /// <summary>
        /// These getters return the same 16-bit and 32-bit widths that the General setters near the
        /// top accept. A caller storing wider values must narrow them before the call.
        /// </summary>
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        /// <summary>
        /// The original-object variant returns the graphical interface type, not the container type
        /// returned by the other container getters above.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
        /// <summary>
        /// SetState_IgnoreOnLoad sits after GetState_IsEditable rather than beside its getter.
        /// Because slot position is the contract, getters and setters here cannot be regrouped into
        /// neat pairs without breaking the layout.
        /// </summary>
        void SetState_IgnoreOnLoad([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three I_Replicate_ calls take no arguments and each returns a container interface
        /// pointer. They differ only by slot, so the choice among them is made entirely by which
        /// name the call site uses.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// I_RestoreFromCopy and the two I_CopyTo_ calls take the other container as an In
        /// interface pointer. Only the pointer travels, so the callee works on the same object the
        /// caller holds, not a snapshot of it.
        /// </summary>
        void I_RestoreFromCopy([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argContainer);
        /// <summary>
        /// I_IndexOfObject returns a plain 32-bit int and has no separate found flag or out
        /// parameter. Its return value is the only result a caller gets.
        /// </summary>
        int I_IndexOfObject([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        void AddContainedObject([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        void RemoveContainedObject([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        /// <summary>
        /// InsertObjectAt takes the object first and the position second. The position is a signed
        /// 32-bit int, so the signature itself puts no range on it and accepts negative values.
        /// </summary>
        void InsertObjectAt([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// ref passes the address of the caller's TObjectSet rather than a copy of its value. The
        /// In attribute marks the data as flowing into the call.
        /// </summary>
        void RemoveAndFreeChildObjects([global::System.Runtime.InteropServices.InAttribute()] ref TObjectSet argObjectSet);
        /// <summary>
        /// SetState_Default takes the unit system and then two one-byte bools. Both bools have the
        /// same type, so swapping them at a call site compiles.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// The second overload takes a parameter type plus a name and a value as In BSTRs. For
        /// example, AddParameter(type, "A", "1") copies both strings into BSTRs that are freed when
        /// the call returns.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// RemoveParameter takes the same interface type that the AddParameter overloads return, so
        /// a caller can pass back an object it received from one of them.
        /// </summary>
        void RemoveParameter([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] ISchParameter argParameter);
        /// <summary>
        /// The Import_FromUser variants each report through a one-byte bool return.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();
        /// <summary>
        /// PreProcess_ and PostProcess_Import_FromUser are separate calls with no arguments.
        /// Nothing in the interface ties them to Import_FromUser, so any bracketing order rests
        /// with the caller.
        /// </summary>
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();
        /// <summary>
        /// IncrementString takes two In BSTRs and a one-byte bool, and it has no return value or
        /// out parameter. Any effect it has can only be seen through other members.
        /// </summary>
        void IncrementString([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        /// <summary>
        /// MoveObjectToIndex takes a signed 32-bit index with no range stated. The end and
        /// beginning variants need only the object.
        /// </summary>
        void MoveObjectToIndex([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        void MoveObjectToBeginning([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObject);
        /// <summary>
        /// The reference variants take the object to move first and the reference object second.
        /// Both have the same type, so swapping them compiles.
        /// </summary>
        void MoveObjectBehindReference([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObjectToMove, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argObjectToMove, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// GetIteratedObjects returns nothing, so its result can only come back through the list
        /// the caller passes in. The list crosses as an interface pointer, so the callee works on
        /// the caller's own list instance.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// AddAllToListForSave takes two lists of the same interface type, old then new. Passing
        /// them in the wrong order still compiles.
        /// </summary>
        void AddAllToListForSave([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// argG is marked Interface but not In. For an interface passed by value the pointer goes
        /// in only, so direction is the same as for the parameters that do carry In.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argG, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// ref string with BStr makes argDiffDescription an in/out BSTR. The current managed string
        /// is copied in, the callee may replace it, and the BSTR present at return is copied back
        /// into the caller's variable and freed. A caller passing null gets whatever the callee
        /// leaves, which may still be null.
        /// </summary>
        int ReportAttributesDifferences([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argG, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt both return document interface pointers from
        /// separate slots. The signatures do not show how their results relate.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IBasicContainer argSourceContainer);
        void DestroyObject();
        /// <summary>
        /// The data container type is fully qualified, so it comes from RT_SchDataModel even if
        /// another imported namespace has a type with the same name.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        global::RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion have their own slots, separate from the
        /// GetState_ and SetState_IndexAtDeletion pair earlier, though the int types match.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// Locations cross by value as rt_basic.TLocation. With no MarshalAs on them, the marshaler
        /// uses the type's own layout.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colors are uint, a full 32-bit unsigned value. For example, 0xFFFFFFFF, which would be
        /// negative as an int, fits here without conversion.
        /// </summary>
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selection();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Dimmed();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Thickened();
        int GetState_OwnerPartId();
        /// <summary>
        /// The owner part display mode is a single byte, so values run from 0 to 255.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        global::RT_Workspace.TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        /// <summary>
        /// The selection memory flags move as one byte (0 to 255). GetState_InSelectionMemory takes
        /// an int index whose range the signature does not limit.
        /// </summary>
        byte GetState_SelectionMemoryFlags();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The setters from here down mirror the getters above in type and width, but they occupy
        /// their own slots in their own order.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Disabled([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Thickened([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        void SetState_LiveHighlightValue([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(global::RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        /// <summary>
        /// SetState_InSelectionMemory takes the index first and the one-byte bool second, matching
        /// the getter's int index.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        /// <summary>
        /// SetEnableDraw has a slot separate from SetState_EnableDraw, even though both take a
        /// single one-byte bool.
        /// </summary>
        void SetEnableDraw([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// GetState_OwnBoundingRectangle returns a TCoordRect by value. HasOwnBoundingRectangle is
        /// a separate bool call, and the signatures leave it to the caller to consult it.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// RotateBy90 takes the pivot location first and the rotation value second, both by value.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
        /// <summary>
        /// MoveByXY and MoveToXY share an identical signature of two 32-bit ints, as
        /// ShiftPositionByXY does further down. A call site that names the wrong one still
        /// compiles.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// SetState_FromParameters takes the whole parameter text as one BSTR and reports through a
        /// one-byte bool. Without In, a string passed by value still goes in only.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess take the same graphical object
        /// pointer. The interface does not enforce calling them in that order.
        /// </summary>
        void InitiatePlacementProcess([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IGraphicalObject argGraphicalObject);
        /// <summary>
        /// SetState_SelectionFlag is a separate slot from SetState_Selection.
        /// SetSelectionWithHitLocation adds a location after its bool.
        /// </summary>
        void SetState_SelectionFlag([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        /// <summary>
        /// The three AfterUndoRedo calls take no arguments and return nothing.
        /// </summary>
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDelete();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        /// <summary>
        /// InvalidateBoundsRect takes a single one-byte bool for whether children are included.
        /// </summary>
        void InvalidateBoundsRect([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// PushOwnerContainer takes nothing, and PopOwnerContainer reports through a one-byte bool.
        /// The interface cannot check that pushes and pops balance, so that is up to callers.
        /// </summary>
        void PushOwnerContainer();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
        void RemoveAllParameters();
        /// <summary>
        /// GetState_AllParameters returns nothing and fills the caller-supplied list, as
        /// GetIteratedObjects does.
        /// </summary>
        void GetState_AllParameters([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::RT_SafeInterfaceList.ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();

        /// <summary>
        /// These are the last slots in the vtable. GetState_UniqueId_IFSMState is a separate slot
        /// from GetState_UniqueId above and returns its own callee-allocated BSTR.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId_IFSMState();
        int GetState_FontId();
        uint GetState_TextColor();
        TFSMStateShape GetState_Shape();
        /// <summary>
        /// Line width uses Rt_Schematic.TSize, written with its namespace so that any same-named
        /// type in another imported namespace is not picked up.
        /// </summary>
        Rt_Schematic.TSize GetState_LineWidth();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Transparent();
        /// <summary>
        /// The corner is a location passed by value, and the corner radius is a separate 32-bit
        /// int.
        /// </summary>
        rt_basic.TLocation GetState_Corner();
        int GetState_CornerRadius();
        /// <summary>
        /// GetState_Actions returns an IFSMNote interface pointer. SetActionsForLoad near the end
        /// takes the same type.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IFSMNote GetState_Actions();
        Rt_Schematic.THitTestResult GetState_HitTestResult();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsDefault();
        /// <summary>
        /// The three Actions_ getters return parameter objects from slots separate from
        /// GetState_Actions, which returns a note.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_Actions_VHDL();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_Actions_Verilog();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_Actions_Curr();
        int GetState_DelayedClock();
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DelayedEnable();
        void SetState_UniqueId_IFSMState([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// In on a by-value int, uint or struct changes nothing, since such values are copied into
        /// the call anyway. These setters carry it alongside the MarshalAs attributes.
        /// </summary>
        void SetState_FontId([global::System.Runtime.InteropServices.InAttribute()] int argValue);
        void SetState_TextColor([global::System.Runtime.InteropServices.InAttribute()] uint argValue);
        void SetState_Shape([global::System.Runtime.InteropServices.InAttribute()] TFSMStateShape argValue);
        void SetState_LineWidth([global::System.Runtime.InteropServices.InAttribute()] Rt_Schematic.TSize argValue);
        void SetState_IsSolid([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_Transparent([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_Corner([global::System.Runtime.InteropServices.InAttribute()] rt_basic.TLocation argValue);
        void SetState_CornerRadius([global::System.Runtime.InteropServices.InAttribute()] int argValue);
        /// <summary>
        /// SetState_HitTestResult and GetState_HitTestResult move Rt_Schematic.THitTestResult by
        /// value.
        /// </summary>
        void SetState_HitTestResult([global::System.Runtime.InteropServices.InAttribute()] Rt_Schematic.THitTestResult argValue);
        void SetState_IsDefault([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_DelayedClock([global::System.Runtime.InteropServices.InAttribute()] int argValue);
        void SetState_DelayedEnable([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// GetRadius and GetSecondaryRadius both return 32-bit ints and take no arguments.
        /// </summary>
        int GetRadius();
        int GetSecondaryRadius();
        /// <summary>
        /// GetPointOnBorderFromAngle takes the angle as a 64-bit double and returns a location by
        /// value. The signature does not fix the angle's unit.
        /// </summary>
        rt_basic.TLocation GetPointOnBorderFromAngle([global::System.Runtime.InteropServices.InAttribute()] double argngle);
        void SetActionsForLoad([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] global::SCHInterfaces.IFSMNote argActions);
        /// <summary>
        /// UpdateConnectedTransitions takes the previous id as a BSTR. A caller that changes the id
        /// through SetState_UniqueId_IFSMState would have to read the old value first in order to
        /// pass it here.
        /// </summary>
        void UpdateConnectedTransitions([global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string argOldUniqueId);
        /// <summary>
        /// GetListTransitions returns two interface pointers through out parameters and reports
        /// through a one-byte bool. The marshaler wraps whatever pointers the callee writes, and a
        /// null pointer comes back as null.
        /// </summary>
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetListTransitions([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] out global::Rt_Schematic.ISch_BasicContainer argContainer, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.Interface)] out global::Rt_Schematic.ISch_Iterator argIterator);
    }
}
