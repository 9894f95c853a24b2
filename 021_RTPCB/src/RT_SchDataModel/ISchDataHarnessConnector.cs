/*
 * Declares the COM contract through which managed code drives a native harness connector object.
 * It covers ownership and container links, save and load bookkeeping, handles, child-list editing,
 * part and selection data, geometry and colors. It ends with the connector's type object, its
 * primary connection position and its side. Callers reach members by vtable slot, so the
 * declaration order here is the binary layout the native object must match. Members of the base
 * interfaces are declared again because .NET COM interop lays out a derived interface's vtable
 * only from the members that interface declares itself.
 */
using System.Runtime.InteropServices;
using Melnotro.Dxp.Interfaces;

namespace RT_SchDataModel
{
	
	/// <summary>
	/// ComVisible exposes the interface to COM, and the Guid is the IID that QueryInterface
	/// matches. InterfaceIsIUnknown means no IDispatch slots come before these members. Changing
	/// the Guid, or inserting, removing or reordering any member, shifts the slots so that calls
	/// land on the wrong native method.
	/// </summary>
	[ComVisible(true)]
	[Guid("540B8D11-0D03-45F2-B30A-586AAEAB2BFE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISchDataHarnessConnector : ISchDataRectangularEntryContainer, ISchDataRectangularGroup, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
	{
		/// <summary>
		/// Interface-typed returns and arguments cross as COM interface pointers, so the caller
		/// receives a runtime-callable wrapper around the native owner object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwner();
		
		void SetOwner([In, MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_BasicContainer argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOwnerContainer();
		
		void SetOwnerContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetOriginalContainer();
		
		void SetOriginalContainer([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argValue);

		/// <summary>
		/// UnmanagedType.I1 passes the bool as a single byte. Without it, COM interop would default
		/// to a two-byte VARIANT_BOOL and misread the native value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsAccessible();
		
		void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetIndexInSheetForSave();
		void SetIndexInSheetForSave(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIgnoreOnLoad();
		
		void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

		Rt_Schematic.TObjectId GetObjectID();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetInContainer();
		
		void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetOwnerIndexForSaveAdditionalList();
		
		void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetOwnerIndexForSave();
		void SetOwnerIndexForSave(int argValue);

		/// <summary>
		/// Strings cross the boundary as COM BSTRs both ways, and the marshaler converts them to
		/// and from managed strings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueId();
		
		void SetUniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetTopMostContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetTopMostContainerOwner();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOriginalTopMostContainerOwner();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHandle();
		
		void SetHandle([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerDocumentOwner();

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetDocumentOwner();

		void UpdateOwner([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject Replicate();

		void CopyFieldsTo([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argDataObject);

		void SetDefault(Rt_Schematic.TUnitSystem argUnit);

		[return: MarshalAs(UnmanagedType.Interface)]
		Rt_Schematic.ISch_BasicContainer GetOwnerContainerOwner();
		
		// Returns True if the element has its own handle.
		// Returns False if it shares with the group or sheet.
		// Newly created elements will have their own handle.
		// Call CreateHandle to assign it one if needed.
		[return: MarshalAs(UnmanagedType.I1)]
		bool HandleNeeded();
		
		void CreateHandle();
		void DestroyHandle();
		void Add([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void AddEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void Remove([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		void RemoveEx([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		/// <summary>
		/// None of these methods uses PreserveSig, so a failing HRESULT from the native call is
		/// thrown as an exception in managed code. One example is the native side rejecting an
		/// index passed to Insert or GetAt.
		/// </summary>
		void Insert([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild, int argIndex);
		
		int IndexOf([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argChild);
		
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataObject GetAt(int argIndex);
		
		void Clear();
		
		int Count();
		
		int CountAllLevels();
		
		void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, int argIdx);
		void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argRef);
		void AddToListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argBaseList, [In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argAdditionalList);
		void AddToAdditionalListForSave([In, MarshalAs(UnmanagedType.Interface)] ISchDataObjectList argList);
		int GetGeneralField();
		void SetGeneralField(int argValue);

		void SetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnershipFields([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void ResetOwnerContainerOnly([In, MarshalAs(UnmanagedType.Interface)] ISchDataObject argObj);
		void SetOwnerContainerForFieldObjects();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataParameter GetParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argValue);

		// Which part of the symbol this object belongs to
		int GetOwnerPartId();
		void SetOwnerPartId(int argValue);

		// Part display mode, a symbol can have multiple views of the same part
		byte GetOwnerPartDisplayMode();
		void SetOwnerPartDisplayMode(byte argValue);

		// Flags used to memorize which objects are selected in order to process them later
		byte GetSelectionMemoryFlags();
		void SetSelectionMemoryFlags(byte argValue);

		// Used by Edkif's output structure descriptor to print the alternate items
		// instead of the original ones
		int GetUnionIndex();
		void SetUnionIndex(int argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetGraphicallyLocked();
		
		void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

		rt_basic.TLocation GetLocation();
		void SetLocation(rt_basic.TLocation argValue);

		uint GetColor();
		void SetColor(uint argValue);

		uint GetAreaColor();
		void SetAreaColor(uint argValue);

		void MarkFontEntryInFontTable();

		void MoveByXY(int argX, int argY);
		void MoveToXY(int argX, int argY);
		
		int GetXSize();
		void SetXSize(int argValue);

		int GetYSize();
		void SetYSize(int argValue);

		Rt_Schematic.TSize GetLineWidth();
		void SetLineWidth(Rt_Schematic.TSize argValue);

		/// <summary>
		/// The connector's type is a separate object behind ISchDataHarnessConnectorType, which is
		/// a text-label interface. This getter returns a reference to that object, and the setter
		/// takes one.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataHarnessConnectorType GetConnectorType();
		
		void SetConnectorType([In, MarshalAs(UnmanagedType.Interface)] ISchDataHarnessConnectorType argValue);

		int GetPrimaryConnectionPosition();
		void SetPrimaryConnectionPosition(int argValue);

		/// <summary>
		/// Side is the last slot of this vtable. New members can only be appended after it if the
		/// existing slot positions are to stay unchanged.
		/// </summary>
		Rt_Schematic.TLeftRightSide GetSide();
		void SetSide(Rt_Schematic.TLeftRightSide argValue);
		
	}
}
