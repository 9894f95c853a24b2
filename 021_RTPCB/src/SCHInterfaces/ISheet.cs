/*
 * Declares, under a fixed IID, the COM contract through which callers reach a schematic sheet
 * object and every value it carries. Each call goes through a vtable slot whose position follows
 * the declaration order in this interface, and each argument or result is converted by the
 * MarshalAs attribute on it, so the attributes and the order together form the binary layout. Most
 * members come in SetState_/GetState_ pairs over one shared value of the same type. Container
 * members pass object references as IBasicContainer pointers. Sheet-wide commands take no
 * arguments and act on state the object keeps between calls.
 */
namespace SCHInterfaces
{
    using rt_basic;
    using Rt_Schematic;
    using RT_Workspace;
    using RT_SafeInterfaceList;
    using RT_ClientServerInterface;
    using SCHInterfaces;
    using RT_SchDataModel;

    /// <summary>
    /// An IUnknown-based interface puts QueryInterface, AddRef and Release in the first three slots
    /// and these members after them, with no IDispatch, so late-bound callers cannot reach members
    /// by name. COM interop builds the vtable from this interface's own declarations only, not from
    /// the listed base interfaces, so every slot a native caller expects must be declared here.
    /// Inserting, removing or reordering a member shifts every later slot and makes existing
    /// callers invoke the wrong method. New members are only layout-safe when added at the end.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("0A6BA400-21BA-4B9C-B970-AFD4167679B2")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ISheet : ISchDocument, IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// U2 carries an unsigned 16-bit value, so the range is 0 to 65535 and the native side must
        /// declare a two-byte unsigned parameter. GetState_GeneralField returns the same U2 type,
        /// so a value set here can round-trip with no widening or sign change.
        /// </summary>
        void SetState_GeneralField([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] ushort argValue);

        /// <summary>
        /// Same U2 layout as SetState_GeneralField but a separate slot and value.
        /// GetState_GeneralField2 reads it back with a matching U2 return.
        /// </summary>
        void SetState_GeneralField2([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] ushort argValue);

        /// <summary>
        /// I4 is a signed 32-bit integer, so negative values cross intact.
        /// GetState_LongGeneralField returns the same I4 type, giving a lossless round trip for the
        /// full int range.
        /// </summary>
        void SetState_LongGeneralField([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// Second signed 32-bit slot, read back through GetState_LongGeneralField2 with the same I4
        /// layout.
        /// </summary>
        void SetState_LongGeneralField2([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The argument crosses as a raw COM interface pointer rather than a copied value, so the
        /// callee works on the very object the caller holds, and a null reference crosses as a null
        /// pointer. GetState_GraphicalObjectField hands a reference back the same way.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);

        /// <summary>
        /// U1 forces a one-byte boolean. Without it, COM interop's default for bool is the two-byte
        /// VARIANT_BOOL, so dropping the attribute would change the parameter size the native side
        /// reads. Every bool in this interface carries U1 for the same reason.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// BStr marshals the string as a length-prefixed BSTR allocated for the call, so the callee
        /// receives its own buffer rather than the managed string. A null C# string crosses as a
        /// null BSTR. GetState_Text returns text the same way.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Kept apart from SetState_Text as its own slot and value; GetState_TextForFindReplace
        /// returns it as a BSTR.
        /// </summary>
        void SetState_TextForFindReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Signed 32-bit index paired with GetState_IndexInSheetForSave, which returns the same I4
        /// type.
        /// </summary>
        void SetState_IndexInSheetForSave([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// Signed 32-bit value paired with GetState_OwnerIndexForSave.
        /// SetState_OwnerIndexForSaveAdditionalList in the next slot is a separate one-byte flag.
        /// </summary>
        void SetState_OwnerIndexForSave([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// One-byte boolean read back by GetState_OwnerIndexForSaveAdditionalList.
        /// AddAllToListForSave_Additional is the member here that takes a single list for the
        /// additional case.
        /// </summary>
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// Signed 32-bit value read back by GetState_IndexAtDeletion. SetIndexAtDeletion and
        /// GetIndexAtDeletion later in the interface take and return the same 32-bit int, so both
        /// pairs share one wire layout even though the later getter has no MarshalAs.
        /// </summary>
        void SetState_IndexAtDeletion([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The identifier crosses as a BSTR and GetState_UniqueId returns it the same way. Related
        /// slots are GenerateUniqueID, which returns a new string, IsIDUnique, which takes a
        /// candidate string plus an object reference, ResetUniqueIds and CopyUniqueIds, which
        /// copies from a source container.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        /// <summary>
        /// The TObjectId enum has no MarshalAs, so it crosses as its underlying integer type, and
        /// the native enum must use the same size and values. GetAllObjectsOfKind,
        /// UnregisterAllObjectsOfKind and UnregisterAndFreeAllObjectsOfKind take this same type to
        /// pick objects.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// Returns an interface pointer or null. It belongs with I_Replicate_SetOriginal,
        /// I_Replicate_ForgetOriginal, I_Replicate_TransferOriginal and RestoreOriginal, which all
        /// deal with the relationship between an object and its original.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Original();

        /// <summary>
        /// Returns the enclosing container as an interface pointer; a null return crosses as null,
        /// so callers must check before use.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Container();

        /// <summary>
        /// Counterpart of GetState_Container that reports the container through the original rather
        /// than the object itself, with the same interface-pointer return.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalContainer();

        /// <summary>
        /// Returns an IBasicContainer like GetState_Container, but from the top of the containment
        /// chain.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_TopMostContainer();

        /// <summary>
        /// Combines the two previous lookups: the topmost container reached through the original,
        /// returned as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();

        /// <summary>
        /// One-byte boolean result; the U1 on the return matters as much as on parameters, because
        /// the caller reads exactly one byte of the return value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IsInContainer();

        /// <summary>
        /// The name goes in as a BSTR and the result comes back as an ISchParameter pointer. A
        /// lookup that finds nothing can only be signalled by a null pointer here, since there is
        /// no separate status value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);

        /// <summary>
        /// No MarshalAs is needed because int already marshals as a four-byte signed integer, the
        /// same layout as the explicit I4 used elsewhere.
        /// </summary>
        int GetState_ParameterCount();

        /// <summary>
        /// Returns all parameter text as a single BSTR. Per-object access goes through
        /// GetState_ParameterByName and GetState_AllParameters instead.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// U2 return matching SetState_GeneralField, so the 16-bit unsigned value comes back
        /// without sign extension.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        ushort GetState_GeneralField();

        /// <summary>
        /// U2 return matching SetState_GeneralField2.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        ushort GetState_GeneralField2();

        /// <summary>
        /// I4 return matching SetState_LongGeneralField.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_LongGeneralField();

        /// <summary>
        /// I4 return matching SetState_LongGeneralField2.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_LongGeneralField2();

        /// <summary>
        /// Returns the interface pointer stored through SetState_GraphicalObjectField, or null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();

        /// <summary>
        /// One-byte boolean matching SetState_IsAccessible. GetState_IsEditable and
        /// IsEditableInCurrentView are separate slots.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IsAccessible();

        /// <summary>
        /// Returns the text set by SetState_Text as a freshly allocated BSTR that the marshaler
        /// turns into a managed string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();

        /// <summary>
        /// Returns the value set by SetState_TextForFindReplace.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        /// <summary>
        /// I4 return matching SetState_IndexInSheetForSave.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_IndexInSheetForSave();

        /// <summary>
        /// I4 return matching SetState_OwnerIndexForSave.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_OwnerIndexForSave();

        /// <summary>
        /// One-byte boolean matching SetState_OwnerIndexForSaveAdditionalList.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        /// <summary>
        /// I4 return matching SetState_IndexAtDeletion.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_IndexAtDeletion();

        /// <summary>
        /// Returns IGraphicalObject rather than IBasicContainer, so it is a separate lookup from
        /// GetState_Container even though both report something enclosing the object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();

        /// <summary>
        /// Getter declared before its setter; the matching SetState_IgnoreOnLoad sits a few slots
        /// later. Slot order is fixed, so the pair cannot be moved together for readability.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IgnoreOnLoad();

        /// <summary>
        /// One-byte boolean with no setter of its own in this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IsEditable();

        /// <summary>
        /// One-byte boolean setter for the value GetState_IgnoreOnLoad reports.
        /// </summary>
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// Returns the identifier set by SetState_UniqueId, or produced for the object, as a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();

        /// <summary>
        /// Returns a BSTR rather than a numeric handle, so callers compare it as text.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// Takes no argument and returns an IBasicContainer pointer, so the object involved is
        /// whatever the callee produces or holds; the returned pointer can be null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();

        /// <summary>
        /// Same shape as I_Replicate_SetOriginal: no input, interface pointer out, in a slot of its
        /// own.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();

        /// <summary>
        /// Same shape as the two replicate slots before it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The argument is the copy to restore from, passed as an interface pointer that refers to
        /// the caller's live object, not a snapshot.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);

        /// <summary>
        /// Passes the destination container as an interface pointer. This slot and
        /// I_CopyTo_KeepOriginal differ only in name and position, not in signature.
        /// </summary>
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

        /// <summary>
        /// Same signature as I_CopyTo_ForgetOriginal.
        /// </summary>
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

        /// <summary>
        /// Returns an int without MarshalAs, which is already four bytes.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Adds by reference: the same object the caller holds is what the container receives,
        /// because interface pointers are not copied.
        /// </summary>
        void AddContainedObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Counterpart of AddContainedObject, taking the same interface pointer type.
        /// BeforeRemoveAsContainedObject is a separate, argument-less slot on the object itself.
        /// </summary>
        void RemoveContainedObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Takes the object and a signed 32-bit position argi. The interface declares no range, so
        /// the callee decides what negative or too-large positions do.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argi);

        /// <summary>
        /// No arguments and no result, so any failure cannot be reported through this slot's
        /// signature.
        /// </summary>
        void RestoreOriginal();

        /// <summary>
        /// One-byte boolean test against another container passed as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsContainedIn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Same signature as IsContainedIn, but a distinct slot and test.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Argument-less bulk operation. FreeAllContainedObjects and RemoveAndFreeChildObjects are
        /// separate slots with their own scope.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// Argument-less, like DeleteAll, in its own slot.
        /// </summary>
        void FreeAllContainedObjects();

        /// <summary>
        /// The set is passed by reference but marked In, so the marshaler guarantees only the
        /// inbound copy. Edits the callee makes reach the caller's variable only when the value is
        /// pinned rather than copied, which depends on whether TObjectSet is blittable.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The unit system enum crosses as its underlying integer, followed by two one-byte
        /// booleans. All three are In only, so nothing comes back through the arguments.
        /// </summary>
        void SetState_Default([System.Runtime.InteropServices.In] Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argIsNewObject, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argByDataObject);

        /// <summary>
        /// Parameterless overload of AddParameter. COM has no overloading, so each overload is a
        /// distinct vtable slot chosen by the caller's compiled signature, and the two must keep
        /// their relative order.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();

        /// <summary>
        /// Second AddParameter overload: a TParameterType enum and two BSTRs for name and value. It
        /// returns the new ISchParameter pointer like the parameterless form.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter([System.Runtime.InteropServices.In] Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Removes by object reference, not by name. Use GetState_ParameterByName first when only
        /// the name is known.
        /// </summary>
        void RemoveParameter([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);

        /// <summary>
        /// Each Import_FromUser variant reports its outcome only through a one-byte boolean.
        /// PreProcess_Import_FromUser and PostProcess_Import_FromUser are separate argument-less
        /// slots around this group.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser();

        /// <summary>
        /// Same one-byte boolean result as Import_FromUser, in a separate slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser_ReadOnly();

        /// <summary>
        /// Argument-less companion slot to the Import_FromUser group.
        /// </summary>
        void PreProcess_Import_FromUser();

        /// <summary>
        /// Argument-less companion slot to PreProcess_Import_FromUser.
        /// </summary>
        void PostProcess_Import_FromUser();

        /// <summary>
        /// Returns a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();

        /// <summary>
        /// Returns a BSTR in a separate slot from GetState_IdentifierString.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();

        /// <summary>
        /// Takes two BSTR inputs and a one-byte boolean, and returns nothing, so any change is made
        /// to the object's own state.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argRemoveLeadingZero);

        /// <summary>
        /// Argument-less counterpart of CopyUniqueIds, which takes a source container instead.
        /// </summary>
        void ResetUniqueIds();

        /// <summary>
        /// Plain int count with default four-byte marshaling. ObjectsCount_AllLevels is a separate
        /// slot with its own counting scope.
        /// </summary>
        int ObjectsCount();

        /// <summary>
        /// Same signature as ObjectsCount.
        /// </summary>
        int ObjectsCount_AllLevels();

        /// <summary>
        /// Takes the object and a signed 32-bit target index, with no range declared in the
        /// signature.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        /// <summary>
        /// Single-argument variant of MoveObjectToIndex.
        /// </summary>
        void MoveObjectToEnd([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Single-argument variant, same shape as MoveObjectToEnd.
        /// </summary>
        void MoveObjectToBeginning([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Takes the object to move and a reference object, both as interface pointers.
        /// </summary>
        void MoveObjectBehindReference([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        /// <summary>
        /// Same two-pointer signature as MoveObjectBehindReference.
        /// </summary>
        void MoveObjectBeforeReference([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        /// <summary>
        /// Argument-less; SetOwnerContainerFor takes an explicit container instead.
        /// </summary>
        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The list arrives marked In, but In governs only the pointer. The callee can still add
        /// items through the list's own methods, so this slot fills a caller-supplied list selected
        /// by TIterationDepth rather than returning one.
        /// </summary>
        void GetIteratedObjects([System.Runtime.InteropServices.In] Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Two caller-owned lists are passed as interface pointers; as with GetIteratedObjects, In
        /// does not stop the callee from filling them.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        /// <summary>
        /// Single-list variant of AddAllToListForSave.
        /// </summary>
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Compares against another container and takes a one-byte boolean to skip server
        /// parameters. The one-byte boolean result is the only output.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is ref without In, so it crosses both ways as a BSTR: the caller's
        /// string goes in, and whatever BSTR the callee leaves there replaces it on return. A null
        /// input crosses as a null BSTR. The I4 return is separate from that text.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int ReportAttributesDifferences([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);

        /// <summary>
        /// Argument-less slot with no result.
        /// </summary>
        void ExportToDebug();

        /// <summary>
        /// Container passed as an interface pointer; SetOwnerContainerForFieldObjects is the
        /// argument-less slot.
        /// </summary>
        void SetOwnerContainerFor([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);

        /// <summary>
        /// Argument-less slot on the object.
        /// </summary>
        void BeforeRemoveAsContainedObject();

        /// <summary>
        /// Returns ISchDocument as an interface pointer. GetOwnerDocumentExt has the same return
        /// type in its own slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();

        /// <summary>
        /// Same return type as GetDocument.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();

        /// <summary>
        /// The source container is passed by reference, not copied.
        /// </summary>
        void CopyUniqueIds([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);

        /// <summary>
        /// Argument-less slot with no result.
        /// </summary>
        void DestroyObject();

        /// <summary>
        /// Returns an interface from the RT_SchDataModel namespace rather than SCHInterfaces.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// Second setter for the value also written by SetState_IndexAtDeletion, with the same
        /// four-byte signed layout.
        /// </summary>
        void SetIndexAtDeletion([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argIndex);

        /// <summary>
        /// Plain int return, four bytes like the I4 in GetState_IndexAtDeletion.
        /// </summary>
        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is a struct returned by value with no MarshalAs, so its managed field layout
        /// must match the native struct exactly. SetState_Location takes the same type back.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// The colour is a 32-bit unsigned value. The interface does not fix how it packs channels,
        /// so pass through what GetState_Color returns rather than building values by hand.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        uint GetState_Color();

        /// <summary>
        /// Same 32-bit unsigned layout as GetState_Color, for a separate value set by
        /// SetState_AreaColor.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        uint GetState_AreaColor();

        /// <summary>
        /// One-byte boolean matching SetState_Selection. SetState_SelectionFlag and
        /// SetSelectionWithHitLocation are further separate setters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_Selection();

        /// <summary>
        /// One-byte boolean matching SetState_EnableDraw. SetEnableDraw is another setter with the
        /// same argument type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_EnableDraw();

        /// <summary>
        /// One-byte boolean matching SetState_Disabled. GetState_OwnDisableStatus is a distinct
        /// getter.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_Disabled();

        /// <summary>
        /// One-byte boolean matching SetState_Dimmed.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_Dimmed();

        /// <summary>
        /// One-byte boolean matching SetState_Thickened.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_Thickened();

        /// <summary>
        /// Signed 32-bit value matching SetState_OwnerPartId.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_OwnerPartId();

        /// <summary>
        /// Here U1 marshals a byte rather than a bool, so the full 0 to 255 range crosses
        /// unchanged. SetState_OwnerPartDisplayMode takes the same byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        byte GetState_OwnerPartDisplayMode();

        /// <summary>
        /// BSTR return matching SetState_LiveHighlightValue.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        /// <summary>
        /// BSTR return with no setter in this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();

        /// <summary>
        /// Enum from RT_Workspace marshaled as its underlying integer, matching SetState_ErrorKind.
        /// The error values each have getter and setter slots: ErrorKind, ErrorColor, DisplayError,
        /// ErrorString.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();

        /// <summary>
        /// 32-bit unsigned colour matching SetState_ErrorColor.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        uint GetState_ErrorColor();

        /// <summary>
        /// One-byte boolean matching SetState_DisplayError.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_DisplayError();

        /// <summary>
        /// BSTR matching SetState_ErrorString. ResetErrorFields is an argument-less slot in the
        /// same area.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();

        /// <summary>
        /// One-byte boolean matching SetState_CompilationMasked.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// The flags come back as one unsigned byte. GetState_InSelectionMemory and
        /// SetState_InSelectionMemory address entries by a 32-bit index instead, and the interface
        /// does not say how the two views relate.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// Takes a signed 32-bit memory index with no declared range and returns a one-byte
        /// boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_InSelectionMemory([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argMemoryIndex);

        /// <summary>
        /// One-byte boolean matching SetState_EnableAddToHotSpots.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_EnableAddToHotSpots();

        /// <summary>
        /// BSTR return with no setter here.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        /// <summary>
        /// Signed 32-bit value matching SetState_UnionIndex.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_UnionIndex();

        /// <summary>
        /// One-byte boolean matching SetState_GraphicallyLocked.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_GraphicallyLocked();

        /// <summary>
        /// Takes the TLocation struct by value, In only, so the callee cannot change the caller's
        /// copy.
        /// </summary>
        void SetState_Location([System.Runtime.InteropServices.In] rt_basic.TLocation argLocation);

        /// <summary>
        /// 32-bit unsigned colour, the counterpart of GetState_Color.
        /// </summary>
        void SetState_Color([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint argColor);

        /// <summary>
        /// 32-bit unsigned colour, the counterpart of GetState_AreaColor.
        /// </summary>
        void SetState_AreaColor([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint argColor);

        /// <summary>
        /// One-byte boolean; compare SetState_SelectionFlag and SetSelectionWithHitLocation, which
        /// set selection through other slots.
        /// </summary>
        void SetState_Selection([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        /// <summary>
        /// One-byte boolean counterpart of GetState_EnableDraw.
        /// </summary>
        void SetState_EnableDraw([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        /// <summary>
        /// One-byte boolean counterpart of GetState_Disabled; SetState_ObjectsDisableState takes
        /// the same type for a separate setting.
        /// </summary>
        void SetState_Disabled([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        void SetState_Dimmed([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        void SetState_Thickened([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        /// <summary>
        /// Signed 32-bit counterpart of GetState_OwnerPartId.
        /// </summary>
        void SetState_OwnerPartId([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// Byte counterpart of GetState_OwnerPartDisplayMode; U1 here is a byte, not a boolean.
        /// </summary>
        void SetState_OwnerPartDisplayMode([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] byte argValue);

        void SetState_LiveHighlightValue([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind([System.Runtime.InteropServices.In] RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint argValue);

        void SetState_DisplayError([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_ErrorString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_SelectionMemoryFlags([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] byte argValue);

        /// <summary>
        /// Takes the 32-bit index and a one-byte boolean, the counterpart of
        /// GetState_InSelectionMemory for one entry.
        /// </summary>
        void SetState_InSelectionMemory([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argMemoryIndex, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_UnionIndex([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_GraphicallyLocked([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// One-byte boolean result with no arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool ChangesEffectOwnerContainer();

        /// <summary>
        /// One-byte boolean, distinct from GetState_Disabled.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// Argument-less slot; any size it sets comes from the object's own state.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        /// <summary>
        /// Returns Basic.TCoordRect by value without MarshalAs, so its layout must match the native
        /// struct. HasOwnBoundingRectangle is the companion one-byte test.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool HasOwnBoundingRectangle();

        /// <summary>
        /// Argument-less; InvalidateBoundsRect takes a boolean that says whether children are
        /// included.
        /// </summary>
        void GraphicallyInvalidate();

        /// <summary>
        /// BSTR form of the location; GetState_Location returns the structured TLocation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();

        /// <summary>
        /// Returns a TLocation struct by value, like GetState_Location.
        /// </summary>
        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// Takes a TLocation centre by value and a TRotationBy90 enum crossing as its underlying
        /// integer.
        /// </summary>
        void RotateBy90([System.Runtime.InteropServices.In] rt_basic.TLocation argCenter, [System.Runtime.InteropServices.In] Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// Two signed 32-bit values, so negative offsets cross intact. MoveToXY has the identical
        /// signature, so only the slot tells the two apart.
        /// </summary>
        void MoveByXY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argX, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argY);

        /// <summary>
        /// Same two-int signature as MoveByXY and ShiftPositionByXY.
        /// </summary>
        void MoveToXY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argX, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argY);

        /// <summary>
        /// Takes a single TLocation by value.
        /// </summary>
        void Mirror([System.Runtime.InteropServices.In] rt_basic.TLocation argxis);

        /// <summary>
        /// The input is one BSTR and the only output is a one-byte boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Both placement slots take the same IGraphicalObject argument type.
        /// FinalizePlacementProcess is the companion slot.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);

        /// <summary>
        /// Same signature as InitiatePlacementProcess.
        /// </summary>
        void FinalizePlacementProcess([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        /// <summary>
        /// A one-byte boolean and a TLocation, both In.
        /// </summary>
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue, [System.Runtime.InteropServices.In] rt_basic.TLocation argLocation);

        /// <summary>
        /// Same two-int signature as MoveByXY.
        /// </summary>
        void ShiftPositionByXY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argX, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argY);

        void UpdateHighlightedSpots();

        /// <summary>
        /// One-byte boolean with no arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool CanDragWires();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsBusObject();

        /// <summary>
        /// Argument-less; MarkStyleEntryInStyleTable is the matching slot for styles.
        /// </summary>
        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// The three AfterUndoRedo slots have identical argument-less signatures, so only slot
        /// order distinguishes Place, Modify and Delete.
        /// </summary>
        void AfterUndoRedoPlace();

        void AfterUndoRedoModify();

        void AfterUndoRedoDelete();

        /// <summary>
        /// One-byte boolean; CanDeleteObject asks the same kind of question for an object passed
        /// in.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool CanDelete();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUserInPhysicalDocument();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsEditableInPhysicalDocument();

        /// <summary>
        /// The one-byte boolean selects whether children are included.
        /// </summary>
        void InvalidateBoundsRect([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argWithChildren);

        /// <summary>
        /// Returns a BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PopOwnerContainer is the companion slot and returns a one-byte boolean, so callers can
        /// check its outcome. This slot returns nothing.
        /// </summary>
        void PushOwnerContainer();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool PopOwnerContainer();

        /// <summary>
        /// Argument-less; RemoveParameter removes a single ISchParameter instead.
        /// </summary>
        void RemoveAllParameters();

        /// <summary>
        /// Fills a caller-supplied list, like GetIteratedObjects; the In marking covers only the
        /// pointer.
        /// </summary>
        void GetState_AllParameters([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void ResetAllSchParametersPosition();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser_Parameters();

        void OffsetParameters_Default();

        /// <summary>
        /// Enum argument crossing as its underlying integer, read back by
        /// GetState_DocumentBorderStyle. The sheet-setting setters from here on each have a getter
        /// later in the interface with the same wire type.
        /// </summary>
        void SetState_DocumentBorderStyle([System.Runtime.InteropServices.In] Rt_Schematic.TSheetDocumentBorderStyle argValue);

        /// <summary>
        /// BSTR counterpart of GetState_CustomSheetStyle. SetState_SheetStyle takes an enum for the
        /// non-custom setting.
        /// </summary>
        void SetState_CustomSheetStyle([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// TSheetStyle enum counterpart of GetState_SheetStyle.
        /// </summary>
        void SetState_SheetStyle([System.Runtime.InteropServices.In] Rt_Schematic.TSheetStyle argValue);

        /// <summary>
        /// TSheetOrientation enum counterpart of GetState_WorkspaceOrientation.
        /// </summary>
        void SetState_WorkspaceOrientation([System.Runtime.InteropServices.In] Rt_Schematic.TSheetOrientation argValue);

        void SetState_TitleBlockOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// Signed 32-bit counterpart of GetState_SheetNumberSpaceSize.
        /// </summary>
        void SetState_SheetNumberSpaceSize([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_ReferenceZonesOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// TSheetReferenceZoneStyle enum counterpart of GetState_ReferenceZoneStyle.
        /// </summary>
        void SetState_ReferenceZoneStyle([System.Runtime.InteropServices.In] Rt_Schematic.TSheetReferenceZoneStyle argValue);

        void SetState_BorderOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_UseCustomSheet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// The custom size and zone setters from here on all take signed 32-bit values with no
        /// declared range, each read back by the matching GetState_Custom getter.
        /// </summary>
        void SetState_CustomX([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_CustomY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_CustomXZones([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_CustomYZones([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_CustomMarginWidth([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// Each grid has an on/off boolean and a 32-bit size in separate slots: snap, visible and
        /// hotspot.
        /// </summary>
        void SetState_SnapGridOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_SnapGridSize([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_VisibleGridOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_VisibleGridSize([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// Name casing differs from GetState_HotspotGridOn. Callers bind by slot, not by name, so
        /// the casing does not affect the vtable pairing.
        /// </summary>
        void SetState_HotSpotGridOn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_HotSpotGridSize([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_ShowTemplateGraphics([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// BSTR counterpart of GetState_TemplateFileName.
        /// </summary>
        void SetState_TemplateFileName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// SheetSize and SheetZones setters take signed 32-bit values, separate from the Custom
        /// values set above.
        /// </summary>
        void SetState_SheetSizeX([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_SheetSizeY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_SheetZonesX([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_SheetZonesY([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        void SetState_SheetMarginWidth([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The font is passed as a 32-bit integer, not a name.
        /// </summary>
        void SetState_SystemFont([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// BSTR counterparts of GetState_LoadFormat and GetState_ActivePage follow.
        /// </summary>
        void SetState_LoadFormat([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_ActivePage([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_IsMasked([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// TUnit enum counterpart of GetState_Unit. GetState_UnitSystem returns a different enum,
        /// TUnitSystem.
        /// </summary>
        void SetState_Unit([System.Runtime.InteropServices.In] Rt_Schematic.TUnit argValue);

        void SetState_ModifiedInLoad([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// BSTR setter. Its getter is spelled GetState_ReleasevaultGUID; callers bind by slot, so
        /// only the position matters.
        /// </summary>
        void SetState_ReleaseVaultGUID([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// BSTR counterpart of GetState_DocumentName.
        /// </summary>
        void SetState_DocumentName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// One-byte booleans for SuccessfullyLoaded and InFileLoad, each with a getter later in the
        /// interface.
        /// </summary>
        void SetState_SuccessfullyLoaded([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        void SetState_InFileLoad([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argValue);

        /// <summary>
        /// Signed 32-bit counterpart of GetState_MinorVersion.
        /// </summary>
        void SetState_MinorVersion([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argValue);

        /// <summary>
        /// The sheet-setting getters start here and mirror the setters above with the same wire
        /// types.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DocumentName();

        Rt_Schematic.TSheetDocumentBorderStyle GetState_DocumentBorderStyle();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_CustomSheetStyle();

        Rt_Schematic.TSheetStyle GetState_SheetStyle();

        Rt_Schematic.TSheetOrientation GetState_WorkspaceOrientation();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_TitleBlockOn();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetNumberSpaceSize();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_ReferenceZonesOn();

        Rt_Schematic.TSheetReferenceZoneStyle GetState_ReferenceZoneStyle();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_BorderOn();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_UseCustomSheet();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_CustomX();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_CustomY();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_CustomXZones();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_CustomYZones();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_CustomMarginWidth();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_SnapGridOn();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SnapGridSize();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_VisibleGridOn();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_VisibleGridSize();

        /// <summary>
        /// Pairs with SetState_HotSpotGridOn despite the different casing.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_HotspotGridOn();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_HotspotGridSize();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_ShowTemplateGraphics();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TemplateFileName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetSizeX();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetSizeY();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetZonesX();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetZonesY();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SheetMarginWidth();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_SystemFont();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LoadFormat();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ActivePage();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IsMasked();

        Rt_Schematic.TUnit GetState_Unit();

        /// <summary>
        /// Returns an IViewNotifier pointer, or null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IViewNotifier GetState_ViewNotifier();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISelectedObjects GetState_SelectedObjects();

        /// <summary>
        /// Returns a raw pointer with no marshaling or reference counting by the runtime, so the
        /// caller must know the pointed-to type and how long it stays valid. GetExpressionManager
        /// returns a typed ISchExpressionManager instead.
        /// </summary>
        System.IntPtr GetState_ExpressionEngine();

        /// <summary>
        /// TUnitSystem enum, the same type SetState_Default takes.
        /// </summary>
        Rt_Schematic.TUnitSystem GetState_UnitSystem();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_InternalTolerance();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_ModifiedInLoad();

        /// <summary>
        /// Name casing differs from SetState_ReleaseVaultGUID; the slot position is what pairs
        /// them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ReleasevaultGUID();

        /// <summary>
        /// BSTR name with no setter; UpdateVaultNameFromGUID is an argument-less slot in the same
        /// area.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ReleaseVaultName();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_SuccessfullyLoaded();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_InFileLoad();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GetState_MinorVersion();

        /// <summary>
        /// Takes the object as an interface pointer; I_UnRegisterFromDocument is its counterpart
        /// with the same signature.
        /// </summary>
        void I_RegisterInDocument([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void I_UnRegisterFromDocument([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// One boolean applied through a single slot, distinct from SetState_Disabled.
        /// </summary>
        void SetState_ObjectsDisableState([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argDisable);

        void UpdateEnvironmentVariables();

        /// <summary>
        /// Returns ISCH_DocumentInterface; ServerDocumentBasic returns the RT_ClientServerInterface
        /// type, and SetOwner takes that same type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISCH_DocumentInterface ServerDocument();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_ClientServerInterface.IServerDocument ServerDocumentBasic();

        /// <summary>
        /// Returns an ITemplate pointer, or null; MoveTemplateToBeginning is the argument-less
        /// companion slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ITemplate GetTemplate();

        void MoveTemplateToBeginning();

        void SetState_HighlightedSpotsArrays([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argG);

        /// <summary>
        /// Takes an IHotSpotArray and a one-byte boolean, and returns TLocation by value.
        /// </summary>
        rt_basic.TLocation GetOffset_ForBestGrid([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IHotSpotArray argHotspotArray_Object, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argDoElectricalGrid);

        /// <summary>
        /// An ISchComponent plus the physical sheet name as a BSTR, with a one-byte boolean result.
        /// ChooseComponentAlternatePart takes the same two arguments and returns nothing.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool ToggleComponentFittedInPhysicalSheet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPhysicalSheetName);

        void ChooseComponentAlternatePart([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchComponent argSchComponent, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForCurrentSheet();

        /// <summary>
        /// Takes the physical sheet name as a BSTR, unlike UpdateDisplayForCurrentSheet and
        /// UpdateDisplayForLogicalSheet, which take none.
        /// </summary>
        void UpdateDisplayForChangedPhysicalSheet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argPhysicalSheetName);

        void UpdateDisplayForLogicalSheet();

        void Update_SheetStyle();

        void SetVirtualWorldToWorkspaceSize();

        void MoveNotesAndProbesToTop();

        /// <summary>
        /// Returns a list object as an interface pointer, selected by TObjectId.
        /// UnregisterAllObjectsOfKind takes such a list plus the kind, and
        /// UnregisterAndFreeAllObjectsOfKind takes only the kind.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SafeInterfaceList.ISafeInterfaceList GetAllObjectsOfKind([System.Runtime.InteropServices.In] Rt_Schematic.TObjectId argObjectID);

        void UnregisterAllObjectsOfKind([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList, [System.Runtime.InteropServices.In] Rt_Schematic.TObjectId argObjectID);

        void UnregisterAndFreeAllObjectsOfKind([System.Runtime.InteropServices.In] Rt_Schematic.TObjectId argObjectID);

        /// <summary>
        /// LockViewUpdate and UnLockViewUpdate are separate argument-less slots; neither returns a
        /// count or status.
        /// </summary>
        void LockViewUpdate();

        void UnLockViewUpdate();

        void SwitchToEditorView();

        /// <summary>
        /// One-byte boolean; SwitchToEditorView is the argument-less slot before it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsInEditorView();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsEditableInCurrentView([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argG);

        /// <summary>
        /// Takes a caller-owned list, a THighlightMethodSet, and a one-byte boolean, like the other
        /// Navigate_ slots that take argClearExisting.
        /// </summary>
        void Navigate_HighlightObjectList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [System.Runtime.InteropServices.In] RT_Workspace.THighlightMethodSet argHighlightMethods, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        void Navigate_ZoomOnList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        void Navigate_SelectList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        void Navigate_MaskList([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argObjectList, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        /// <summary>
        /// Argument-less slot next to the list-taking Navigate_ slots.
        /// </summary>
        void Navigate_Clear();

        void Zoom_Selected();

        /// <summary>
        /// The underline colour is a 32-bit unsigned value, the same type GetFirstUnderlinedWire
        /// takes and Get_UnderlineColorForDrawing returns.
        /// </summary>
        void Zoom_Underlined([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint argUnderlineColor);

        void Zoom_Filter();

        void Zoom_All();

        void Zoom_Document();

        void Mask_Selected();

        /// <summary>
        /// argItemsSelected is ref without In, so one byte goes in and the callee's value comes
        /// back into the caller's variable. The one-byte return is separate.
        /// FastCrossSelectPhysical has the identical signature.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool FastCrossSelectLogical([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISCHCrossSelectList argList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] ref bool argItemsSelected, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool FastCrossSelectPhysical([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISCHCrossSelectList argList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] ref bool argItemsSelected, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argClearExisting);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser_VisibleGrid();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser_SnapGrid();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Import_FromUser_ElectricalGrid();

        /// <summary>
        /// Signed 32-bit coordinate in and out; GridCoordinateClosest has the same signature in the
        /// next slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GridCoordinateUp([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argCoord);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        int GridCoordinateClosest([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int argCoord);

        /// <summary>
        /// Returns an IWire pointer, null when there is no result, selected by a 32-bit unsigned
        /// colour.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IWire GetFirstUnderlinedWire([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint argUnderlineColor);

        /// <summary>
        /// TCursorMove enum, a one-byte boolean and a graphical view interface pointer, all In.
        /// </summary>
        void MoveSelectionByIncrement([System.Runtime.InteropServices.In] Rt_Schematic.TCursorMove argDirection, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argShiftPressed, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISCH_GraphicalViewInterface argGraphicalInterface);

        void UpdateVaultNameFromGUID();

        /// <summary>
        /// Five BSTRs in a fixed order. GetTemplateVaultGUID through GetTemplateRevisionHRID return
        /// them one per slot in the same order.
        /// </summary>
        void SetTemplateInfo([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argVaultGUID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argItemGUID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionGUID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argVaultHRID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionHRID);

        /// <summary>
        /// Two BSTRs returned by GetPropsVaultGUID and GetPropsRevisionGUID.
        /// </summary>
        void SetPreferencesInfo([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argVaultGUID, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argRevisionGUID);

        void SetOwner([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argServerDocument);

        /// <summary>
        /// The Guid crosses by value as a 16-byte struct. argIntf is out, so whatever the caller
        /// passes is ignored and the variable is overwritten with the returned pointer, which may
        /// be null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool SupportsObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argUniqueId, [System.Runtime.InteropServices.In] System.Guid argIID, [System.Runtime.InteropServices.Out] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out Rt_Schematic.ISch_BasicContainer argIntf);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GenerateUniqueID();

        /// <summary>
        /// Takes the candidate string and an object reference and returns a one-byte boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool IsIDUnique([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argUniqueId, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argIntf);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateVaultGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateItemGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateRevisionGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateVaultHRID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateRevisionHRID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPropsVaultGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPropsRevisionGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISCH_GraphicalViewInterface GetGraphicalView();

        /// <summary>
        /// One-byte boolean for an object passed as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool CanDeleteObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetPopupMenuID();

        /// <summary>
        /// Returns a 32-bit unsigned colour for the object passed in; ResetNetColorsCache is a
        /// nearby argument-less slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        uint Get_UnderlineColorForDrawing([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void ResetNetColorsCache();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISch_SelectionFilter GetState_SelectionFilter();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchExpressionManager GetExpressionManager();

        /// <summary>
        /// One-byte boolean argument.
        /// </summary>
        void DocumentModifiedChanged([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argChanged);

        /// <summary>
        /// Returns an IImplementation pointer for a BSTR name, null when nothing matches.
        /// AddSourceSignal takes name and type strings, and RemoveSourceSignal takes only the name.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IImplementation GetSourceSignal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IImplementation AddSourceSignal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argType);

        void RemoveSourceSignal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);

        /// <summary>
        /// Returns all names as one BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetAvailableSourceSignalNames();

        /// <summary>
        /// Takes one BSTR and returns the placed IProbe pointer; PlaceSingleSource returns an
        /// ISchComponent for a library reference string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IProbe PlaceSingleProbe([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argMeasurementType);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchComponent PlaceSingleSource([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argLibReference);

        void SetState_ShowHiddenPins([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        void SetState_IsDeviceSheet([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool argB);

        void SetState_ReleaseItemGUID([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_ItemRevisionGUID([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_ShowHiddenPins();

        /// <summary>
        /// Returns IConnectionsArray as an interface pointer; GetState_BusConnections has the same
        /// return type in its own slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.IConnectionsArray GetState_WireConnections();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.IConnectionsArray GetState_BusConnections();

        /// <summary>
        /// One-byte boolean; Raise_HarnessDefinitionsChanged is an argument-less slot later on.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_HarnessDefinitionsChanged();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool GetState_IsDeviceSheet();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ReleaseItemGUID();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ItemRevisionGUID();

        void RegisterSystemParameters();

        void Raise_HarnessDefinitionsChanged();

        /// <summary>
        /// The TLocation has no In attribute, but a by-value struct is marshaled inward only by
        /// default, so the layout matches the In-marked TLocation parameters elsewhere.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ConnectionPopupString(rt_basic.TLocation argLocation);

        /// <summary>
        /// One-byte boolean with no arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool LinkToVault();

        void RemoveUnlockedJunctions();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ILocationArray GetState_OpenEndLocations();
    }
}
