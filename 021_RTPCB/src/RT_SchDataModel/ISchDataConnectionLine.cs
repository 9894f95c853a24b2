/*
 * Declares the COM-visible contract through which code on either side of the interop boundary
 * works with a connection line object of the schematic data model. It covers the line's ownership
 * links, save-order indices and flags, handle, child list, part and selection fields, and drawing
 * geometry and style. For an IUnknown-based interface, .NET lays out the exported vtable only from
 * the members declared in that interface itself, in declaration order. For that reason the
 * object-level members of ISchDataContainer are repeated here in the same sequence, and the
 * line-specific members follow them. Each member's position is therefore part of the binary
 * contract with native callers.
 */
namespace RT_SchDataModel
{

    /// <summary>
    /// The GUID is the IID that COM callers pass to QueryInterface to obtain this interface. If it
    /// changes, existing callers asking for the old IID no longer get it. The IUnknown interface
    /// type means the vtable starts with the three IUnknown slots and exposes no IDispatch late
    /// binding.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("D40372CA-C7C0-47D8-AB6F-7F2EBA93E4E7")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface ISchDataConnectionLine : RT_SchDataModel.ISchDataLine
    {

        /// <summary>
        /// No member carries PreserveSigAttribute. Each exported native method therefore returns an
        /// HRESULT and hands its value back through a trailing out-retval pointer, and a managed
        /// exception thrown inside reaches a native caller as a failure HRESULT. Here that value is
        /// a raw ISch_BasicContainer interface pointer rather than an IUnknown or VARIANT.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwner();


        /// <summary>
        /// The In attribute marshals the container pointer from caller to callee only, so any
        /// changes the callee makes to what it points at are not copied back as an out value.
        /// </summary>
        void SetOwner([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOwnerContainer();


        void SetOwnerContainer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetOriginalContainer();


        void SetOriginalContainer([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argValue);


        /// <summary>
        /// MarshalAs I1 sends this bool as a single byte rather than the default four-byte Win32
        /// BOOL. Native code must read and write exactly one byte, and removing the attribute would
        /// change the slot's binary signature. Every bool in this interface carries the same
        /// attribute.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIsAccessible();


        void SetIsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        /// <summary>
        /// A plain int crosses the boundary as a 32-bit signed value with no conversion, so it
        /// needs no MarshalAs attribute.
        /// </summary>
        int GetIndexInSheetForSave();


        void SetIndexInSheetForSave(int argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetIgnoreOnLoad();


        void SetIgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        /// <summary>
        /// TObjectId comes back by value with no MarshalAs attribute, so its native form is
        /// whatever default marshaling that type has.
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
        /// The returned string is allocated as a BSTR and ownership passes to the caller. The .NET
        /// marshaler frees it on the managed side, while a native caller must free it itself.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetUniqueId();


        /// <summary>
        /// An incoming BSTR marked In is only read by the callee. The caller keeps ownership and
        /// frees it after the call.
        /// </summary>
        void SetUniqueId([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetTopMostContainer();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHandle();


        void SetHandle([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetDocumentOwner();


        void UpdateOwner([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);


        /// <summary>
        /// The copy is returned as the general ISchDataObject interface, not as
        /// ISchDataConnectionLine. A caller that needs the line members must query the result for
        /// this interface's IID.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject Replicate();


        void CopyFieldsTo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argDataObject);


        void SetDefault(Rt_Schematic.TUnitSystem argUnit);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HandleNeeded();


        void CreateHandle();


        void DestroyHandle();


        /// <summary>
        /// Add and AddEx have identical signatures, and so do Remove and RemoveEx further down. To
        /// a native caller they differ only by slot position, so swapping their order would
        /// silently swap which method runs.
        /// </summary>
        void Add([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void AddEx([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void Remove([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        void RemoveEx([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        /// <summary>
        /// The index is a plain 32-bit int, and the signature puts no range on it.
        /// </summary>
        void Insert([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild, int argIndex);


        int IndexOf([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argChild);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataObject GetAt(int argIndex);


        void Clear();


        int Count();


        int CountAllLevels();


        void MoveObjectToIndex([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, int argIdx);


        void MoveObjectToEnd([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void MoveObjectToBeginning([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        /// <summary>
        /// Both objects are interface pointers passed in, argObj first and argRef second. Native
        /// callers must pass them in that order, since nothing in the slot tells them apart by
        /// type.
        /// </summary>
        void MoveObjectBehindReference([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);


        void MoveObjectBeforeReference([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argRef);


        /// <summary>
        /// Both lists have the same interface type, so only argument order separates argBaseList
        /// from argAdditionalList.
        /// </summary>
        void AddToListForSave([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argBaseList, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argAdditionalList);


        void AddToAdditionalListForSave([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObjectList argList);


        int GetGeneralField();


        void SetGeneralField(int argValue);


        /// <summary>
        /// These four ownership methods all take one ISchDataObject pointer and return nothing. As
        /// with Add and AddEx, only their slot order distinguishes them.
        /// </summary>
        void SetOwnershipFields([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void ResetOwnershipFields([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void SetOwnerContainerOnly([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void ResetOwnerContainerOnly([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SchDataModel.ISchDataObject argObj);


        void SetOwnerContainerForFieldObjects();


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataParameter GetParameterByName([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);


        int GetOwnerPartId();


        void SetOwnerPartId(int argValue);


        /// <summary>
        /// byte and System.Byte are the same type and cross as one unsigned byte, so the part
        /// display mode and the selection flags that follow each hold 0 to 255.
        /// </summary>
        byte GetOwnerPartDisplayMode();


        void SetOwnerPartDisplayMode(System.Byte argValue);


        byte GetSelectionMemoryFlags();


        void SetSelectionMemoryFlags(System.Byte argValue);


        int GetUnionIndex();


        void SetUnionIndex(int argValue);


        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetGraphicallyLocked();


        void SetGraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);


        /// <summary>
        /// TLocation is passed and returned by value. The Corner pair below uses the same type, so
        /// both points share one layout.
        /// </summary>
        rt_basic.TLocation GetLocation();


        void SetLocation(rt_basic.TLocation argValue);


        /// <summary>
        /// Colors are 32-bit unsigned values. A value with the top bit set, such as 4294967295,
        /// stays positive here, but would read as -1 if a caller declared it as a signed int.
        /// </summary>
        uint GetColor();


        void SetColor(uint argValue);


        uint GetAreaColor();


        void SetAreaColor(uint argValue);


        void MarkFontEntryInFontTable();


        /// <summary>
        /// MoveByXY and MoveToXY both take two 32-bit ints in x, y order. A native caller reaches
        /// one or the other only by slot position.
        /// </summary>
        void MoveByXY(int argX, int argY);


        void MoveToXY(int argX, int argY);


        rt_basic.TLocation GetCorner();


        void SetCorner(rt_basic.TLocation argValue);


        /// <summary>
        /// TSize and TLineStyle cross by value with default marshaling and no MarshalAs attribute.
        /// </summary>
        Rt_Schematic.TSize GetLineWidth();


        void SetLineWidth(Rt_Schematic.TSize argValue);


        Rt_Schematic.TLineStyle GetLineStyle();


        /// <summary>
        /// SetLineStyle occupies the last slot. New members should go after it, because inserting
        /// one earlier shifts every following slot offset that native callers have compiled
        /// against.
        /// </summary>
        void SetLineStyle(Rt_Schematic.TLineStyle argValue);
    }
}
