/*
 * Declares COM-visible interfaces through which native code and .NET share EDMS records and
 * asynchronous query results. Four result interfaces follow one shape: the async members inherited
 * from IEDM_AsyncBasicResult and IEDM_AsyncResult, a record result list with a getter and setter,
 * and a typed IInterfaceList payload. IULB_Operation is a record that nests sub-operations and
 * parameters of its own type, so an operation tree can be built and walked through this contract
 * alone. All members pass strings as BSTR, flags as one-byte booleans and objects as COM interface
 * pointers, so both sides must agree on these layouts exactly.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;
namespace Rt_EDMS
{
    /// <summary>
    /// The Guid is the interface identity that native callers query for, so changing it breaks
    /// binding to existing clients. Being IUnknown-based, callers reach methods by vtable slot,
    /// which follows declaration order here.
    /// </summary>
    [ComVisible(true), Guid("EFA8D9C6-885B-4D7C-988B-C16176EB0800"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IULB_LifeCycleStateChangesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
	{
		/// <summary>
		/// I1 marshals the bool as a single byte instead of the four-byte Win32 BOOL that interop
		/// uses by default, so the native signature must return a one-byte boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDone();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_AsyncContext GetContext();
		/// <summary>
		/// Members already declared on the base interfaces are listed again because .NET does not
		/// merge base COM interfaces into a derived vtable, and the slots must line up with the
		/// native layout.
		/// </summary>
		void CancelCallback();
		[return: MarshalAs(UnmanagedType.I1)]
		bool WaitUntilDone(int argSeconds);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_Result GetOutput();
		[return: MarshalAs(UnmanagedType.BStr)]
		string VaultGUID();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_RecordResultList GetResult();
		/// <summary>
		/// The result list is both readable and writable through this interface, so either side of
		/// the boundary may fill it.
		/// </summary>
		void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);
		/// <summary>
		/// The states come back as an untyped IInterfaceList, and each element must be cast to
		/// IULB_LifeCycleStateChange by the caller; the two getters below return typed items
		/// directly.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetLifeCycleStateChanges();
		void SetLifeCycleStateChanges([MarshalAs(UnmanagedType.Interface)] IInterfaceList argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_LifeCycleStateChange GetFirstLifeCycleStateChange();
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_LifeCycleStateChange GetLifeCycleStateChangeByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
	}
    /// <summary>
    /// Same member layout as IULB_LifeCycleStateChangesResult; only the payload accessors differ,
    /// and they sit in the final slots.
    /// </summary>
    [ComVisible(true), Guid("6C45301C-8C41-4A0D-9CFC-3287D3AFD13F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IULB_LifeCycleStatesResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDone();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_AsyncContext GetContext();
		void CancelCallback();
		[return: MarshalAs(UnmanagedType.I1)]
		bool WaitUntilDone(int argSeconds);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_Result GetOutput();
		[return: MarshalAs(UnmanagedType.BStr)]
		string VaultGUID();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_RecordResultList GetResult();
		void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetLifeCycleStates();
		void SetLifeCycleStates([MarshalAs(UnmanagedType.Interface)] IInterfaceList argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_LifeCycleState GetFirstLifeCycleState();
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_LifeCycleState GetLifeCycleStateByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
	}
    /// <summary>
    /// Record interface whose members occupy vtable slots after those of IEDM_ShareableRecord,
    /// IEDM_Record and IEDM_Object, which are repeated first.
    /// </summary>
    [ComVisible(true), Guid("DB497060-238C-4ABD-A078-6EDC0A33B00C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IULB_Operation : IEDM_ShareableRecord, IEDM_Record, IEDM_Object
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_Object Replicate();
		void CopyTo([MarshalAs(UnmanagedType.Interface)] IEDM_Object argObject);
		/// <summary>
		/// Dates cross the boundary as plain doubles, with no conversion on the .NET side of this
		/// declaration.
		/// </summary>
		void SetLastModifiedDate([In] double argValue);
		void SetLastModifiedByName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetLastModifiedByGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetCreatedDate([In] double argValue);
		void SetCreatedByName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetCreatedByGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetHRID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		double GetLastModifiedDate();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLastModifiedByName();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLastModifiedByGUID();
		double GetCreatedDate();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreatedByName();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCreatedByGUID();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHRID();

        //EdmRecordPermission
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCanRead();
		/// <summary>
		/// Each permission has its own getter and setter pair, so the four flags are read and
		/// written independently rather than as one combined value.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCanUpdate();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCanCreate();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCanDelete();
		void SetCanRead([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetCanUpdate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetCanCreate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetCanDelete([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetDescription([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetSharedName([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetIsShared([In, MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetParentOperationGUID([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// Sharing control and attributes are passed as raw ints; this interface gives their values
		/// no meaning.
		/// </summary>
		void SetSharingControl([In] int argValue);
		void SetAttributes([In] int argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDescription();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSharedName();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsShared();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParentOperationGUID();
		int GetSharingControl();
		int GetAttributes();
		/// <summary>
		/// Sub-operations are addressed by integer index, so the count bounds the index passed to
		/// GetSubOperation, SetSubOperation and DeleteSubOperation.
		/// </summary>
		int GetSubOperationCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_Operation GetSubOperation(int argIndex);
		/// <summary>
		/// Sub-operations have the type IULB_Operation themselves, which lets an operation hold
		/// children to any depth.
		/// </summary>
		void SetSubOperation(int argIndex, [MarshalAs(UnmanagedType.Interface)] IULB_Operation argRecord);
		void DeleteSubOperation(int argIndex);
		void AddSubOperation([MarshalAs(UnmanagedType.Interface)] IULB_Operation argRecord);
		void ClearSubOperations();
		/// <summary>
		/// Parameters can be reached by index, bounded by this count, or by GUID; removal is by
		/// GUID only.
		/// </summary>
		int GetParameterCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_OperationParameter GetParameter(int argi);
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_OperationParameter GetParameterByGUID([MarshalAs(UnmanagedType.BStr)] string argGUID);
		void AddOperationParameter([In, MarshalAs(UnmanagedType.Interface)] IULB_OperationParameter argParameter);
		void RemoveOperationParameter([MarshalAs(UnmanagedType.BStr)] string argGUID);
		void RemoveAllParameters();
		/// <summary>
		/// The content types travel as a single BSTR, so any list of types must be packed into one
		/// string by the caller.
		/// </summary>
		void FilterOperationTree([In, MarshalAs(UnmanagedType.BStr)] string argContentTypes);
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_Operation FindOperation([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
	}
    /// <summary>
    /// Mirrors the other result interfaces, with the payload accessors typed to IULB_Operation.
    /// </summary>
    [ComVisible(true), Guid("DBDFAD3F-893F-46DC-8EC6-40690CE912DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IULB_OperationsResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDone();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_AsyncContext GetContext();
		void CancelCallback();
		[return: MarshalAs(UnmanagedType.I1)]
		bool WaitUntilDone(int argSeconds);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_Result GetOutput();
		[return: MarshalAs(UnmanagedType.BStr)]
		string VaultGUID();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_RecordResultList GetResult();
		void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetOperations();
		void SetOperations([MarshalAs(UnmanagedType.Interface)] IInterfaceList argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_Operation GetFirstOperation();
		[return: MarshalAs(UnmanagedType.Interface)]
		IULB_Operation GetOperationByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);
	}
    /// <summary>
    /// Unlike the other result interfaces, this one exposes only the raw parameter list, with no
    /// typed first-item or lookup-by-GUID accessors.
    /// </summary>
    [ComVisible(true), Guid("00728B09-AE20-41E6-902B-9DD4E3BA5B8D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IULB_ParametersResult : IEDM_AsyncBasicResult, IEDM_AsyncResult
	{
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsDone();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_AsyncContext GetContext();
		void CancelCallback();
		[return: MarshalAs(UnmanagedType.I1)]
		bool WaitUntilDone(int argSeconds);
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_Result GetOutput();
		[return: MarshalAs(UnmanagedType.BStr)]
		string VaultGUID();
		[return: MarshalAs(UnmanagedType.Interface)]
		IEDM_RecordResultList GetResult();
		void SetResult([MarshalAs(UnmanagedType.Interface)] IEDM_RecordResultList argValue);
		/// <summary>
		/// Elements of this list must be cast by the caller, since it carries no typed accessors.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IInterfaceList GetParameters();
		void SetParameters([MarshalAs(UnmanagedType.Interface)] IInterfaceList argValue);
	}
}
