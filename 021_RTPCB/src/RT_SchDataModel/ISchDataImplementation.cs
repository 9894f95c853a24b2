/*
 * Declares a COM-visible, IUnknown-based interface through which native and managed code work on
 * one schematic data object. It covers the object's ownership links (owner, owner container,
 * original and top-most containers), save bookkeeping, handle, operations on its child list, and a
 * set of model attributes read and written through paired Get/Set methods. Every call crosses the
 * interop boundary with the marshaling written on each member: bools travel as single bytes,
 * strings as BSTRs and object references as COM interface pointers. Because the interface derives
 * from IUnknown, callers reach each method by its position in the vtable, so the declaration order
 * is part of the contract.
 */
using System;
using Rt_Schematic;
using System.Runtime.InteropServices;

namespace RT_SchDataModel
{
    /// <summary>
    /// The Guid is the interface ID that COM callers pass to QueryInterface. Changing it, or
    /// reordering, inserting or removing members below, makes existing callers and implementers
    /// bind to the wrong methods. Under .NET COM interop this vtable holds only the members
    /// declared in this body, in order, and inheriting ISchDataContainer and ISchDataObject adds
    /// none of their slots.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("7746DC5E-AD0E-43BF-92C8-A522A805B743")]
    public interface ISchDataImplementation : ISchDataContainer, ISchDataObject
    {
		/// <summary>
		/// Object references cross as COM interface pointers, and a null reference travels as a
		/// null pointer.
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
		/// <summary>
		/// UnmanagedType.I1 makes this bool a one-byte value. Without it the default is a four-byte
		/// Win32 BOOL, so the attribute has to agree with the signature on the other side.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsAccessible();
		void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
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
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUniqueId();
		/// <summary>
		/// The string goes in as a BSTR. [In] means nothing is marshaled back to the caller.
		/// </summary>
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
		/// <summary>
		/// The copy comes back typed only as ISchDataObject, so a caller that needs this interface
		/// has to cast, which performs a QueryInterface.
		/// </summary>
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
		/// <summary>
		/// Positions in the child list are plain int indices, and the signatures themselves put no
		/// bound on them.
		/// </summary>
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
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataModelDatafileLinkList GetDatafileLinkList();
		/// <summary>
		/// From here to the end, the members are Get/Set pairs for the model attributes. Each pair
		/// uses the same marshaling in both directions, so a value set as a BSTR or I1 bool comes
		/// back the same way.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();
		void SetDescription([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetUseComponentLibrary();
		void SetUseComponentLibrary([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelName();
		void SetModelName([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelType();
		void SetModelType([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsCurrent();
		void SetIsCurrent([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The GUID values are carried as BSTR strings, not as System.Guid, so whatever text is
		/// stored is returned as it is.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelVaultGUID();
		void SetModelVaultGUID([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelItemGUID();
		void SetModelItemGUID([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelRevisionGUID();
		void SetModelRevisionGUID([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIntegratedModel();
		void SetIntegratedModel([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetDatabaseModel();
		void SetDatabaseModel([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Here the location is a BSTR string, unlike ISchDataImplementationList, whose location is
		/// a TLocation value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLocation();
		void SetLocation([In]  [MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// The map is exchanged as a COM interface pointer to ISchDataImplementationMap.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISchDataImplementationMap GetMap();
		void SetMap([In]  [MarshalAs(UnmanagedType.Interface)] ISchDataImplementationMap argValue);
	}
}
