/*
 * Declares the COM-visible contract for a container object in the schematic data model. It covers
 * owner and original-container links, save indices and flags, a unique id and handle, replication,
 * and a child list with insertion, removal, reordering and counting. Although it extends
 * ISchDataObject, every member is declared again here, because an exported IUnknown-based vtable
 * takes its slots only from the interface's own members, in order. The member list matches the
 * opening block of ISchDataConnectionLine in the same sequence, so the two vtables agree slot for
 * slot over that range.
 */
namespace RT_SchDataModel
{

    /// <summary>
    /// This GUID is the container's own IID and differs from the line's IID, so QueryInterface
    /// tells the two apart even though their leading slots match.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("52E66D48-8554-4057-8D77-8836CB50F1BE")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ISchDataContainer : RT_SchDataModel.ISchDataObject
    {

        /// <summary>
        /// Under COM rules, an interface pointer handed back to a native caller has already been
        /// AddRef'd and must be Released by that caller. The .NET marshaler handles this for
        /// managed callers.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwner();


        void SetOwner([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOwnerContainer();


        /// <summary>
        /// The object pointer is marshaled in only, and the method has no result beyond the HRESULT
        /// added by the default signature transformation.
        /// </summary>
        void SetOwnerContainer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOriginalContainer();


        void SetOriginalContainer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argValue);


        /// <summary>
        /// Bools here also cross as one byte through MarshalAs I1, matching the layout the line
        /// interface uses for the same slots.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsAccessible();


        void SetIsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        int GetIndexInSheetForSave();


        void SetIndexInSheetForSave(int argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIgnoreOnLoad();


        void SetIgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        /// <summary>
        /// TObjectId has no setter in this interface, so callers can read the id through it but
        /// cannot assign one.
        /// </summary>
        Rt_Schematic.TObjectId GetObjectID();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetInContainer();


        void SetInContainer([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetOwnerIndexForSaveAdditionalList();


        void SetOwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        int GetOwnerIndexForSave();


        void SetOwnerIndexForSave(int argValue);


        /// <summary>
        /// The unique id is exchanged as a BSTR in both directions. On return the caller owns and
        /// frees it, and on input the callee only reads it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUniqueId();


        void SetUniqueId([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetTopMostContainer();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();


        /// <summary>
        /// The handle is exchanged as a BSTR string rather than an integer or pointer type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHandle();


        void SetHandle([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetDocumentOwner();


        /// <summary>
        /// UpdateOwner receives a whole ISchDataObjectList interface pointer rather than a single
        /// object.
        /// </summary>
        void UpdateOwner([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);


        /// <summary>
        /// Replicate returns the base ISchDataObject interface. A caller needing container members
        /// queries the result for this interface's IID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject Replicate();


        /// <summary>
        /// CopyFieldsTo takes one interface pointer in and returns nothing, so its effect can only
        /// show in the objects involved, not in a return value.
        /// </summary>
        void CopyFieldsTo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argDataObject);


        /// <summary>
        /// SetDefault takes a TUnitSystem by value with default marshaling.
        /// </summary>
        void SetDefault(Rt_Schematic.TUnitSystem argUnit);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();


        /// <summary>
        /// HandleNeeded reports a one-byte bool, and the CreateHandle and DestroyHandle slots that
        /// follow take no arguments.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HandleNeeded();


        void CreateHandle();


        void DestroyHandle();


        /// <summary>
        /// Add and AddEx, like Remove and RemoveEx, share one signature each. Native callers pick
        /// between them only by vtable position, so these slots must not be reordered.
        /// </summary>
        void Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void AddEx([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void Remove([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void RemoveEx([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        /// <summary>
        /// Insert takes the child first and the 32-bit position second. The signature itself sets
        /// no bounds on the position.
        /// </summary>
        void Insert([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild, int argIndex);


        int IndexOf([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        /// <summary>
        /// GetAt maps a 32-bit index to an ISchDataObject interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetAt(int argIndex);


        void Clear();


        int Count();


        int CountAllLevels();


        /// <summary>
        /// Each of the five reordering methods passes argObj first. The two reference variants add
        /// a second pointer of the same type, so argument order is the only thing that separates
        /// the moved object from the reference.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, int argIdx);


        void MoveObjectToEnd([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void MoveObjectToBeginning([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void MoveObjectBehindReference([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);


        void MoveObjectBeforeReference([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);


        /// <summary>
        /// The two list parameters share a type, so argBaseList must stay first and
        /// argAdditionalList second.
        /// </summary>
        void AddToListForSave([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argBaseList, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argAdditionalList);


        void AddToAdditionalListForSave([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);


        /// <summary>
        /// The general field is a plain 32-bit signed int in both directions.
        /// </summary>
        int GetGeneralField();


        void SetGeneralField(int argValue);


        void SetOwnershipFields([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void ResetOwnershipFields([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void SetOwnerContainerOnly([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void ResetOwnerContainerOnly([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void SetOwnerContainerForFieldObjects();


        /// <summary>
        /// GetParameterByName is the last slot of this interface and the point where the line
        /// interface adds its own members. Appending here is the only place a new member leaves
        /// existing offsets intact.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetParameterByName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    }
}
