/*
 * Declares two COM-visible interfaces of the schematic data model: one for a basic entry with
 * name, side, harness type and text styling, and one for a Bezier shape. Unmanaged callers reach
 * these objects through IUnknown-based vtables. Each interface re-declares, with the new modifier,
 * the whole member list it takes from its bases, and the order of declaration fixes each method's
 * vtable slot. The two interfaces share an identical leading run of ownership, save-ordering,
 * handle, child-list and graphical members. After that run the entry adds fourteen members of its
 * own, and the Bezier restates fill, line and vertex members.
 */
namespace RT_SchDataModel
{
    /// <summary>
    /// InterfaceIsIUnknown means COM sees the three IUnknown methods followed by exactly the
    /// members listed here, in this order. There is no IDispatch support, and base-interface
    /// members get no slots unless they are restated, which is why every inherited member appears
    /// again below. The Guid is the interface ID that QueryInterface is asked for. Changing it, or
    /// reordering, inserting or removing any member, moves or breaks the slots unmanaged callers
    /// depend on.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.Guid("D0156EFD-AC9F-427B-8695-A89F1E394A0A")]
    public interface ISchDataBasicEntry : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        /// <summary>
        /// Interface marshaling hands back an interface pointer that the runtime wraps as a managed
        /// reference. A null pointer arrives as null, so callers must allow for a missing owner.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwner();
        /// <summary>
        /// [In] limits marshaling to the call direction: the object reference goes to the callee
        /// and nothing is marshaled back after the call returns.
        /// </summary>
        new void SetOwner([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetOwnerContainer();
        new void SetOwnerContainer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetOriginalContainer();
        new void SetOriginalContainer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argValue);
        /// <summary>
        /// UnmanagedType.I1 makes the bool a single byte, where zero is false and any nonzero value
        /// is true, instead of the default COM VARIANT_BOOL. Every bool getter and setter in both
        /// interfaces uses this one-byte form, so the unmanaged side must read and write exactly
        /// one byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetIsAccessible();
        new void SetIsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Save indices are plain 32-bit ints passed by value with no marshaling attribute. Nothing
        /// in the declaration constrains their range, so negative values travel unchanged.
        /// </summary>
        new int GetIndexInSheetForSave();
        new void SetIndexInSheetForSave(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetIgnoreOnLoad();
        new void SetIgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// TObjectId is returned by value with no marshaling attribute, so its layout must match on
        /// both sides of the boundary.
        /// </summary>
        new Rt_Schematic.TObjectId GetObjectID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetInContainer();
        new void SetInContainer([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetOwnerIndexForSaveAdditionalList();
        new void SetOwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new int GetOwnerIndexForSave();
        new void SetOwnerIndexForSave(int argValue);
        /// <summary>
        /// BStr strings travel as length-prefixed BSTRs. On return the marshaler copies the text
        /// into a managed string and frees the BSTR. For an [In] argument it allocates a temporary
        /// BSTR and frees it after the call, so neither side keeps the other's buffer. A null
        /// managed string crosses as a null BSTR.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetUniqueId();
        new void SetUniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();
        /// <summary>
        /// The handle is exchanged as a BSTR, like the unique id, so its text is copied on each get
        /// and set rather than shared.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetHandle();
        new void SetHandle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetDocumentOwner();
        /// <summary>
        /// UpdateOwner receives a whole ISchDataObjectList through one interface pointer; the list
        /// itself is not copied by marshaling.
        /// </summary>
        new void UpdateOwner([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argList);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject Replicate();
        new void CopyFieldsTo([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argDataObject);
        new void SetDefault(Rt_Schematic.TUnitSystem argUnit);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool HandleNeeded();
        new void CreateHandle();
        new void DestroyHandle();
        /// <summary>
        /// Every child-list member takes ISchDataObject, so any data object can be passed, not only
        /// entries. Add, AddEx, Remove and RemoveEx have identical signatures, so nothing at the
        /// type level tells the plain and Ex variants apart.
        /// </summary>
        new void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void AddEx([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void Remove([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void RemoveEx([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        /// <summary>
        /// Insert, GetAt and MoveObjectToIndex take a plain int position. Nothing in the
        /// declaration bounds the index, so range rules rest with the implementation.
        /// </summary>
        new void Insert([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
        new int IndexOf([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetAt(int argIndex);
        new void Clear();
        /// <summary>
        /// Count and CountAllLevels both return 32-bit ints, with no attribute distinguishing one
        /// level from all levels; only the names tell them apart.
        /// </summary>
        new int Count();
        new int CountAllLevels();
        new void MoveObjectToIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
        new void MoveObjectToEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void MoveObjectToBeginning([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        /// <summary>
        /// The before and behind moves take the object and its reference as two separate interface
        /// pointers, in that order; swapping the arguments compiles but changes which object moves.
        /// </summary>
        new void MoveObjectBehindReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argRef);
        new void MoveObjectBeforeReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argRef);
        /// <summary>
        /// AddToListForSave receives a base list and an additional list as separate arguments,
        /// while AddToAdditionalListForSave receives only the second kind. The matching one-byte
        /// flag GetOwnerIndexForSaveAdditionalList is declared earlier.
        /// </summary>
        new void AddToListForSave([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argBaseList, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
        new void AddToAdditionalListForSave([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argList);
        new int GetGeneralField();
        new void SetGeneralField(int argValue);
        /// <summary>
        /// The ownership-field set and reset pairs, and the owner-container-only pairs, each take a
        /// single data object and return nothing.
        /// </summary>
        new void SetOwnershipFields([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void ResetOwnershipFields([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void SetOwnerContainerOnly([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void ResetOwnerContainerOnly([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void SetOwnerContainerForFieldObjects();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataParameter GetParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new int GetOwnerPartId();
        new void SetOwnerPartId(int argValue);
        /// <summary>
        /// Display mode and selection flags are single unsigned bytes, so only values 0 to 255 fit.
        /// Callers holding a wider value must narrow it before calling.
        /// </summary>
        new byte GetOwnerPartDisplayMode();
        new void SetOwnerPartDisplayMode(byte argValue);
        new byte GetSelectionMemoryFlags();
        new void SetSelectionMemoryFlags(byte argValue);
        new int GetUnionIndex();
        new void SetUnionIndex(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetGraphicallyLocked();
        new void SetGraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// TLocation is passed by value in both directions, so a get returns a copy and changing it
        /// has no effect until SetLocation is called.
        /// </summary>
        new rt_basic.TLocation GetLocation();
        new void SetLocation(rt_basic.TLocation argValue);
        /// <summary>
        /// Colors are unsigned 32-bit values passed unchanged in both directions. This declaration
        /// does not fix how channels are packed inside them.
        /// </summary>
        new uint GetColor();
        new void SetColor(uint argValue);
        new uint GetAreaColor();
        new void SetAreaColor(uint argValue);
        new void MarkFontEntryInFontTable();
        /// <summary>
        /// MoveByXY and MoveToXY take separate X and Y ints rather than a TLocation, so a caller
        /// holding a location passes its coordinates individually.
        /// </summary>
        new void MoveByXY(int argX, int argY);
        new void MoveToXY(int argX, int argY);
        /// <summary>
        /// This is the first member not marked new, so from here on the slots belong to this
        /// interface alone, placed after every restated inherited member. New members must be
        /// appended after the last one to keep all earlier slots stable.
        /// </summary>
        int GetDistanceFromTop();
        void SetDistanceFromTop(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHarnessType();
        void SetHarnessType([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetName();
        void SetName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        /// <summary>
        /// TLeftRightSide is passed by value with no attribute, so its underlying integer size must
        /// match on both sides.
        /// </summary>
        Rt_Schematic.TLeftRightSide GetSide();
        void SetSide(Rt_Schematic.TLeftRightSide argValue);
        /// <summary>
        /// Text color is an unsigned 32-bit value, like the inherited color and area color, but it
        /// is kept in a separate slot.
        /// </summary>
        uint GetTextColor();
        void SetTextColor(uint argValue);
        /// <summary>
        /// The font is referred to by an int id rather than by a font object.
        /// MarkFontEntryInFontTable is the related inherited member.
        /// </summary>
        int GetTextFontID();
        void SetTextFontID(int argValue);
        /// <summary>
        /// TextStyle is the final slot of this interface. Any member added later goes after this
        /// pair.
        /// </summary>
        Rt_Schematic.TBusTextStyle GetTextStyle();
        void SetTextStyle(Rt_Schematic.TBusTextStyle argValue);
    }

    /// <summary>
    /// Carries its own interface GUID, distinct from the entry's, so a QueryInterface for one never
    /// returns the other's vtable.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.Guid("5B1EC83F-1D5E-4B1C-8469-C249CBFAA46A")]
    public interface ISchDataBezier : ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwner();
        new void SetOwner([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetOwnerContainer();
        new void SetOwnerContainer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetOriginalContainer();
        new void SetOriginalContainer([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetIsAccessible();
        new void SetIsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new int GetIndexInSheetForSave();
        new void SetIndexInSheetForSave(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetIgnoreOnLoad();
        new void SetIgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new Rt_Schematic.TObjectId GetObjectID();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetInContainer();
        new void SetInContainer([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetOwnerIndexForSaveAdditionalList();
        new void SetOwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new int GetOwnerIndexForSave();
        new void SetOwnerIndexForSave(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetUniqueId();
        new void SetUniqueId([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        new string GetHandle();
        new void SetHandle([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetDocumentOwner();
        new void UpdateOwner([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argList);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject Replicate();
        new void CopyFieldsTo([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argDataObject);
        new void SetDefault(Rt_Schematic.TUnitSystem argUnit);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool HandleNeeded();
        new void CreateHandle();
        new void DestroyHandle();
        new void Add([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void AddEx([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void Remove([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void RemoveEx([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        new void Insert([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
        new int IndexOf([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argChild);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataObject GetAt(int argIndex);
        new void Clear();
        new int Count();
        new int CountAllLevels();
        new void MoveObjectToIndex([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
        new void MoveObjectToEnd([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void MoveObjectToBeginning([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void MoveObjectBehindReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argRef);
        new void MoveObjectBeforeReference([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argRef);
        new void AddToListForSave([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argBaseList, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
        new void AddToAdditionalListForSave([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObjectList argList);
        new int GetGeneralField();
        new void SetGeneralField(int argValue);
        new void SetOwnershipFields([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void ResetOwnershipFields([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void SetOwnerContainerOnly([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void ResetOwnerContainerOnly([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchDataObject argObj);
        new void SetOwnerContainerForFieldObjects();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataParameter GetParameterByName([System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        new int GetOwnerPartId();
        new void SetOwnerPartId(int argValue);
        new byte GetOwnerPartDisplayMode();
        new void SetOwnerPartDisplayMode(byte argValue);
        new byte GetSelectionMemoryFlags();
        new void SetSelectionMemoryFlags(byte argValue);
        new int GetUnionIndex();
        new void SetUnionIndex(int argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetGraphicallyLocked();
        new void SetGraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        new rt_basic.TLocation GetLocation();
        new void SetLocation(rt_basic.TLocation argValue);
        new uint GetColor();
        new void SetColor(uint argValue);
        new uint GetAreaColor();
        new void SetAreaColor(uint argValue);
        new void MarkFontEntryInFontTable();
        new void MoveByXY(int argX, int argY);
        new void MoveToXY(int argX, int argY);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetIsSolid();
        new void SetIsSolid([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        new bool GetTransparent();
        new void SetTransparent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// TSize and TLineStyle are passed by value with no marshaling attribute, so their layouts
        /// must match on both sides.
        /// </summary>
        new Rt_Schematic.TSize GetLineWidth();
        new void SetLineWidth(Rt_Schematic.TSize argValue);
        new Rt_Schematic.TLineStyle GetLineStyle();
        new void SetLineStyle(Rt_Schematic.TLineStyle argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        new ISchDataVertices GetVertices();
    }
}
