/*
 * Declares the COM-visible, IUnknown-based interfaces through which schematic data objects are
 * reached across the interop boundary: one for a cross-sheet connector and five for events that
 * carry data objects. Each interface has a fixed GUID. Its methods become vtable slots in the
 * order they are declared, so that order is part of the binary contract with COM callers. Values
 * cross the boundary as interface pointers, BSTR strings, one-byte booleans, integers, and enum or
 * struct types from the referenced namespaces.
 */
using rt_basic;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Rt_Schematic;

#pragma warning disable 1591 // Missing XML comment - entity must/can have a comment
namespace RT_SchDataModel
{
  /// <summary>
  /// The GUID is the interface ID COM uses in QueryInterface, so changing it makes this a different
  /// interface to existing callers. With InterfaceIsIUnknown the interface is reached only through
  /// early-bound vtable calls, not through IDispatch.
  /// </summary>
  [Guid("FA8C7293-DC69-448B-B243-D1B71C29D004")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataCrossSheetConnector : ISchDataPower, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
  {
    /// <summary>
    /// The result is marshaled as a raw COM interface pointer, and the marshaler wraps it in a
    /// runtime-callable wrapper on the managed side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetOwner();

    /// <summary>
    /// The In attribute makes the argument flow one way, from caller to callee only.
    /// </summary>
    void SetOwner([MarshalAs(UnmanagedType.Interface), In] ISch_BasicContainer argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetOwnerContainer();

    void SetOwnerContainer([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetOriginalContainer();

    void SetOriginalContainer([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);

    /// <summary>
    /// I1 marshals the bool as a single byte. Without it, interop marshals bool as a four-byte
    /// Win32 BOOL, and the two sides would disagree on the size of the value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsAccessible();

    void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// Plain int crosses as a 32-bit signed value and needs no MarshalAs attribute.
    /// </summary>
    int GetIndexInSheetForSave();

    void SetIndexInSheetForSave(int argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIgnoreOnLoad();

    void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

    /// <summary>
    /// TObjectId uses the default interop marshaling for its type, because no MarshalAs attribute
    /// is given.
    /// </summary>
    TObjectId GetObjectID();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetInContainer();

    void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetOwnerIndexForSaveAdditionalList();

    void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

    int GetOwnerIndexForSave();

    void SetOwnerIndexForSave(int argValue);

    /// <summary>
    /// The returned BSTR is a length-prefixed COM string. The marshaler copies it into a managed
    /// string and frees the native buffer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetUniqueId();

    /// <summary>
    /// For an In BSTR, the marshaler allocates a temporary BSTR for the call and releases it
    /// afterwards, so the callee must not keep the pointer.
    /// </summary>
    void SetUniqueId([MarshalAs(UnmanagedType.BStr), In] string argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetTopMostContainer();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetTopMostContainerOwner();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetOriginalTopMostContainerOwner();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetHandle();

    void SetHandle([MarshalAs(UnmanagedType.BStr), In] string argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetOwnerDocumentOwner();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetDocumentOwner();

    void UpdateOwner([MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argList);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject Replicate();

    void CopyFieldsTo([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argDataObject);

    /// <summary>
    /// The enum argument is passed by value as its underlying integer type.
    /// </summary>
    void SetDefault(TUnitSystem argUnit);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISch_BasicContainer GetOwnerContainerOwner();

    [return: MarshalAs(UnmanagedType.I1)]
    bool HandleNeeded();

    void CreateHandle();

    void DestroyHandle();

    void Add([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild);

    void AddEx([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild);

    void Remove([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild);

    void RemoveEx([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild);

    void Insert([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild, int argIndex);

    int IndexOf([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argChild);

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetAt(int argIndex);

    void Clear();

    int Count();

    int CountAllLevels();

    void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj, int argIdx);

    void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    /// <summary>
    /// Both interface arguments are In-only, so neither reference is replaced by the call.
    /// </summary>
    void MoveObjectBehindReference(
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj,
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argRef);

    void MoveObjectBeforeReference(
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj,
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argRef);

    void AddToListForSave(
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argBaseList,
      [MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argAdditionalList);

    void AddToAdditionalListForSave([MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argList);

    int GetGeneralField();

    void SetGeneralField(int argValue);

    void SetOwnershipFields([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    void ResetOwnershipFields([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    void SetOwnerContainerOnly([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    void ResetOwnerContainerOnly([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

    void SetOwnerContainerForFieldObjects();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataParameter GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argValue);

    int GetOwnerPartId();

    void SetOwnerPartId(int argValue);

    /// <summary>
    /// The byte crosses as an unsigned 8-bit value, which limits it to 0 through 255.
    /// </summary>
    byte GetOwnerPartDisplayMode();

    void SetOwnerPartDisplayMode(byte argValue);

    byte GetSelectionMemoryFlags();

    void SetSelectionMemoryFlags(byte argValue);

    int GetUnionIndex();

    void SetUnionIndex(int argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetGraphicallyLocked();

    void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

    TLocation GetLocation();

    void SetLocation(TLocation argValue);

    /// <summary>
    /// The color crosses as an unsigned 32-bit value. No conversion is applied in either direction.
    /// </summary>
    uint GetColor();

    void SetColor(uint argValue);

    uint GetAreaColor();

    void SetAreaColor(uint argValue);

    void MarkFontEntryInFontTable();

    void MoveByXY(int argX, int argY);

    void MoveToXY(int argX, int argY);

    TRotationBy90 GetOrientation();

    void SetOrientation(TRotationBy90 argValue);

    int GetFontID();

    void SetFontID(int argValue);

    TTextJustification GetJustification();

    void SetJustification(TTextJustification argValue);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetText();

    void SetText([MarshalAs(UnmanagedType.BStr), In] string argValue);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetFormulaText();

    void SetFormulaText([MarshalAs(UnmanagedType.BStr), In] string argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsMirrored();

    void SetIsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetUrl();

    void SetUrl([MarshalAs(UnmanagedType.BStr), In] string argValue);

    /// <summary>
    /// The returned orientation depends on the one-byte boolean argument passed in.
    /// </summary>
    TRotationBy90 GetDisplayOrientation([MarshalAs(UnmanagedType.I1)] bool argDisplayAsRotated);

    void UpdateFontIDFromOrientation([MarshalAs(UnmanagedType.I1)] bool argDisplayAsRotated);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetIsCrossSheetConnector();

    void SetIsCrossSheetConnector([MarshalAs(UnmanagedType.I1)] bool argValue);

    TPowerObjectStyle GetStyle();

    void SetStyle(TPowerObjectStyle argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetShowNetName();

    void SetShowNetName([MarshalAs(UnmanagedType.I1)] bool argValue);
  }

  /// <summary>
  /// This event interface adds only two read-only accessors to ISchDataEvent. Receivers can inspect
  /// the data object and its owner but cannot replace either through this interface.
  /// </summary>
  [Guid("A188F1B1-9560-45AE-B08F-089F611A1829")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataDataObjectAlignEvent : ISchDataEvent
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDataObject();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDataObjectOwner();
  }

  /// <summary>
  /// The source object can only be read, while the destination has a setter, so the object carried
  /// out of the event can be supplied or replaced during handling.
  /// </summary>
  [Guid("EEEDE226-C684-442A-9586-A662BCAE7B61")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataDataObjectCloneForExportEvent : ISchDataEvent
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetSourceDataObject();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDestinationDataObject();

    void SetDestinationDataObject([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);
  }

  /// <summary>
  /// The carried data object is both readable and settable, so a handler can put a different object
  /// into the event. The unit system is exposed read-only alongside it.
  /// </summary>
  [Guid("F90BDC2D-4EA5-4C49-97DB-BC968B8E8F33")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataDataObjectCreatingEvent : ISchDataEvent
  {
    int GetBinCode();

    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDataObject();

    void SetDataObject([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);

    TUnitSystem GetUnitSystem();
  }

  /// <summary>
  /// This interface exposes the carried data object with a getter and a setter, the same pair the
  /// creating event has.
  /// </summary>
  [Guid("B283BED4-B340-44B0-9F66-42CAE890D9A3")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataDataObjectDestroyingEvent : ISchDataEvent
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDataObject();

    void SetDataObject([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);
  }

  /// <summary>
  /// The data object is settable here too, while the unit system and the integer from
  /// GetMinorVersion are exposed read-only.
  /// </summary>
  [Guid("CD3EAA51-20A7-4D1F-A13C-75325123A8A0")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface ISchDataDataObjectImportExportEvent : ISchDataEvent
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataObject GetDataObject();

    void SetDataObject([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);

    TUnitSystem GetUnitSystem();

    int GetMinorVersion();
  }
}
#pragma warning restore 1591
