/*
 * A COM-visible interface for error-marker objects in the schematic data model, described only by
 * its method signatures. It inherits four data-model interfaces and repeats their members in its
 * own body, in the same order as ISchDataGraphicalObject. For an IUnknown-based interface the
 * interop vtable is built only from the members written in the body, so this repetition keeps the
 * slots aligned with the native object. The members are mostly getter/setter pairs, container
 * operations and save-order bookkeeping, and each carries explicit marshaling for interface
 * pointers, one-byte booleans and BSTR strings.
 */
using System;
using System.Runtime.InteropServices;

using rt_vcl;
using rt_basic;
using SchLib;
using Rt_Schematic;

namespace RT_SchDataModel
{
	/// <summary>
	/// The Guid is the interface identifier that COM matches on a QueryInterface, so changing it
	/// makes existing native callers unable to obtain this interface. InterfaceIsIUnknown means no
	/// IDispatch slots come before the methods below.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("CC1850D1-EB80-4615-AFA7-D23188CEF3F2")]
	public interface ISchDataErrorMarker : ISchDataDirective, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		/// <summary>
		/// Each Get/Set pair is two separate COM methods, not a C# property, so each one takes its
		/// own vtable slot in the order it is declared. Moving, inserting or removing a declaration
		/// shifts every later slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOwner();
		void SetOwner([MarshalAs(UnmanagedType.Interface), In] ISch_BasicContainer argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOwnerContainer();
		void SetOwnerContainer([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOriginalContainer();
		void SetOriginalContainer([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argValue);

		/// <summary>
		/// UnmanagedType.I1 marshals the bool as a single byte in both directions. Without it,
		/// interop would use a wider default boolean, and the two sides would read different sizes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsAccessible();
		void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Plain int and byte members need no MarshalAs, because blittable types cross the boundary
		/// unchanged.
		/// </summary>
		int GetIndexInSheetForSave();
		void SetIndexInSheetForSave(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIgnoreOnLoad();
		void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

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
		/// Strings cross as BSTRs, and the marshaler allocates and frees them. The In on the setter
		/// means the value is marshaled only toward the callee.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueId();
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

		/// <summary>
		/// Replicate takes no argument and returns a new ISchDataObject, while CopyFieldsTo writes
		/// into an object the caller already holds. A caller chooses between them by whether it
		/// needs a fresh object or an existing target.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject Replicate();

		void CopyFieldsTo([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argDataObject);
		void SetDefault(TUnitSystem argUnit);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetOwnerContainerOwner();


		[return: MarshalAs(UnmanagedType.I1)]
		bool HandleNeeded();
		void CreateHandle();
		void DestroyHandle();
		/// <summary>
		/// The container operations take children as ISchDataObject. Insert and MoveObjectToIndex
		/// take an int position, and IndexOf and GetAt convert between an object and its int
		/// position.
		/// </summary>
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
		void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj, [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argRef);
		void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj, [MarshalAs(UnmanagedType.Interface), In] ISchDataObject argRef);
		/// <summary>
		/// Both save-list methods take ISchDataObjectList arguments. AddToListForSave takes a base
		/// list and an additional list, while AddToAdditionalListForSave takes only one list.
		/// </summary>
		void AddToListForSave([MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argBaseList, [MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argAdditionalList);
		void AddToAdditionalListForSave([MarshalAs(UnmanagedType.Interface), In] ISchDataObjectList argList);


		int GetGeneralField();
		void SetGeneralField(int argValue);


		/// <summary>
		/// The Set/Reset pairs for ownership fields and owner container each take the same single
		/// object argument.
		/// </summary>
		void SetOwnershipFields([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);
		void ResetOwnershipFields([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

		void SetOwnerContainerOnly([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);
		void ResetOwnerContainerOnly([MarshalAs(UnmanagedType.Interface), In] ISchDataObject argObj);

		void SetOwnerContainerForFieldObjects();


		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataParameter GetParameterByName([MarshalAs(UnmanagedType.BStr), In] string argValue);


		int GetOwnerPartId();
		void SetOwnerPartId(int argValue);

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

		uint GetColor();
		void SetColor(uint argValue);

		uint GetAreaColor();
		void SetAreaColor(uint argValue);

		/// <summary>
		/// MarkFontEntryInFontTable and the two move methods close the vtable. A member added after
		/// them gets a new last slot without shifting the others.
		/// </summary>
		void MarkFontEntryInFontTable();

		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
	}
}
