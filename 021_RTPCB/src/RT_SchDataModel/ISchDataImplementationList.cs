/*
 * Declares the COM-visible, IUnknown-based interface for a list object that is at once a data
 * object, a container and a graphical object. It first repeats, with identical signatures and in
 * the same order, the ownership, save, handle and child-list members of ISchDataImplementation. It
 * then appends graphical members: owner part fields, selection flags, union index, lock state,
 * location, colours, font-table marking and moves. Callers address each member by its vtable
 * position, so this order is fixed by the contract.
 */
using rt_basic;
using Rt_Schematic;
using System.Runtime.InteropServices;

namespace RT_SchDataModel
{
    /// <summary>
    /// This Guid differs from ISchDataImplementation's, so COM hands out the two interfaces
    /// separately. As there, the vtable holds only the members declared in this body, and the three
    /// base interfaces contribute no slots.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("394A68F5-7C92-4CE1-A599-EF2CA3C44FC1")]
    public interface ISchDataImplementationList : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		/// <summary>
		/// From GetOwner through GetParameterByName, the members match ISchDataImplementation one
		/// for one and sit in the same vtable positions.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOwner();
		void SetOwner([In]  [MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOwnerContainer();
		void SetOwnerContainer([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOriginalContainer();
		void SetOriginalContainer([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsAccessible();
		void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
		int GetIndexInSheetForSave();
		void SetIndexInSheetForSave(int argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIgnoreOnLoad();
		void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
		TObjectId GetObjectID();
		/// <summary>
		/// I1 marshals each of these bools as one byte, not as the four-byte BOOL that is the
		/// default.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetInContainer();
		void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetOwnerIndexForSaveAdditionalList();
		void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
		int GetOwnerIndexForSave();
		void SetOwnerIndexForSave(int argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueId();
		void SetUniqueId([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetTopMostContainer();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetTopMostContainerOwner();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOriginalTopMostContainerOwner();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHandle();
		void SetHandle([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOwnerDocumentOwner();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetDocumentOwner();
		void UpdateOwner([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject Replicate();
		void CopyFieldsTo([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argDataObject);
		void SetDefault(TUnitSystem argUnit);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOwnerContainerOwner();
		[return: MarshalAs(UnmanagedType.I1)]
		bool HandleNeeded();
		void CreateHandle();
		void DestroyHandle();
		void Add([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void AddEx([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void Remove([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void RemoveEx([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void Insert([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
		int IndexOf([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetAt(int argIndex);
		void Clear();
		int Count();
		int CountAllLevels();
		void MoveObjectToIndex([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
		void MoveObjectToEnd([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectToBeginning([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectBehindReference([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void MoveObjectBeforeReference([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void AddToListForSave([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argBaseList, [In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
		void AddToAdditionalListForSave([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
		int GetGeneralField();
		void SetGeneralField(int argValue);
		void SetOwnershipFields([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnershipFields([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerOnly([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnerContainerOnly([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerForFieldObjects();
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataParameter GetParameterByName([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// This is where the two interfaces diverge. ISchDataImplementation continues with
		/// GetDatafileLinkList, and this interface continues with graphical members, so the slots
		/// from here on are not interchangeable.
		/// </summary>
		int GetOwnerPartId();
		void SetOwnerPartId(int argValue);
		/// <summary>
		/// The display mode and selection flags cross as raw unsigned bytes with no conversion, so
		/// at most eight flag bits fit in SelectionMemoryFlags.
		/// </summary>
		byte GetOwnerPartDisplayMode();
		void SetOwnerPartDisplayMode(byte argValue);
		byte GetSelectionMemoryFlags();
		void SetSelectionMemoryFlags(byte argValue);
		int GetUnionIndex();
		void SetUnionIndex(int argValue);
		/// <summary>
		/// This bool is also marshaled as a single byte, for the same reason as the other I1
		/// members.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetGraphicallyLocked();
		void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The location is a TLocation passed by value, not the BSTR string that
		/// ISchDataImplementation uses for its location.
		/// </summary>
		TLocation GetLocation();
		void SetLocation(TLocation argValue);
		/// <summary>
		/// Both colours are 32-bit unsigned integers, passed through unchanged.
		/// </summary>
		uint GetColor();
		void SetColor(uint argValue);
		uint GetAreaColor();
		void SetAreaColor(uint argValue);
		void MarkFontEntryInFontTable();
		/// <summary>
		/// Both move methods take two signed 32-bit ints, so negative values can be passed.
		/// </summary>
		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
	}
}
